/*
 * Clicks each symbol button on a fresh map and checks that exactly one dialog of the matching type
 * opens.
 */
using System;
using System.Linq;
using Xunit;

namespace GalvaLin.Tests
{
    public class SymDialogTests
    {
        [Theory]
        [InlineData(typeof(btnSymColor), typeof(DlgSymColor))]
        [InlineData(typeof(btnSymTTF), typeof(DlgSymTTF))]
        [InlineData(typeof(btnSymSprite), typeof(DlgSymSprite))]
        public void SymButtonOpensItsDialog(Type button, Type dialog)
        {
            Host.NewMap();
            Ui ui = Ui.Click((ESRI.ArcGIS.Desktop.AddIns.Button)Activator.CreateInstance(button));
            // Single fails if no dialog or more than one opened.
            Assert.IsType(dialog, ui.Dialogs.Single());
        }
    }
}
