/*
 * Stands in for the ArcMap application: starts the running application, loads a map folder into
 * its focus map and shows the add-in's toolbar. Usage: ArcMap.exe ADDIN_FOLDER MAP_FOLDER
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;

namespace ArcMapHost
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: ArcMap.exe ADDIN_FOLDER MAP_FOLDER");
                return 2;
            }
            Application.EnableVisualStyles();
            IApplication app = StandInHost.Start();
            MapFolder.Load(((IMxDocument)app.Document).FocusMap, args[1]);
            Application.Run(new MainForm(app, args[0], args[1]));
            return 0;
        }
    }
}
