/*
 * Stand-in for the symbol selector of the ArcObjects DisplayUI assembly: a WinForms font dialog
 * (with colour) for the text symbol the add-in hands it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.Display;

namespace ESRI.ArcGIS.DisplayUI
{
    [ComImport, Guid("80A45CD6-0A12-46CD-AF47-9C09DCE5B742"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISymbolSelector
    {
        void AddSymbol(ISymbol symbol);
        bool SelectSymbol(int hWnd);
        ISymbol GetSymbolAt(int index);
    }

    [ComImport, Guid("0B6A296A-29B5-430C-B204-2817FB6B97C4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(SymbolSelectorClass))]
    public interface SymbolSelector : ISymbolSelector
    {
    }

    public class SymbolSelectorClass : SymbolSelector, ISymbolSelector
    {
        private readonly List<ISymbol> symbols = new List<ISymbol>();

        public void AddSymbol(ISymbol symbol)
        {
            symbols.Add(symbol);
        }

        public ISymbol GetSymbolAt(int index)
        {
            return symbols[index];
        }

        /// <summary>
        /// This stub ignores hWnd and opens a font dialog with no owner, where ArcObjects parents
        /// its selector to that window; it handles only a TextSymbolClass at index 0, which OK
        /// replaces with an edited clone.
        /// </summary>
        public bool SelectSymbol(int hWnd)
        {
            TextSymbolClass symbol = (TextSymbolClass)symbols[0];
            stdole.IFontDisp font = symbol.Font;
            FontStyle style = (font.Bold ? FontStyle.Bold : 0) | (font.Italic ? FontStyle.Italic : 0)
                | (font.Underline ? FontStyle.Underline : 0) | (font.Strikethrough ? FontStyle.Strikeout : 0);
            using (FontDialog dialog = new FontDialog())
            {
                dialog.ShowColor = true;
                dialog.Font = new Font(font.Name, (float)symbol.Size, style);
                dialog.Color = ColorTranslator.FromOle(symbol.Color.RGB);
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                TextSymbolClass chosen = (TextSymbolClass)symbol.Clone();
                chosen.Size = dialog.Font.SizeInPoints;
                chosen.Font = new stdole.StdFont
                {
                    Name = dialog.Font.Name,
                    Size = (decimal)dialog.Font.SizeInPoints,
                    Bold = dialog.Font.Bold,
                    Italic = dialog.Font.Italic,
                    Underline = dialog.Font.Underline,
                    Strikethrough = dialog.Font.Strikeout
                };
                chosen.Color = new RgbColorClass { Red = dialog.Color.R, Green = dialog.Color.G, Blue = dialog.Color.B };
                symbols[0] = chosen;
                return true;
            }
        }
    }
}
