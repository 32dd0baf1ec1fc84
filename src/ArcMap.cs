/*
 * The running ArcMap application and its document, for the add-in's code. The log4net settings
 * beside the add-in's assembly are loaded once, before the first use.
 */
using System.IO;
using System.Reflection;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;

namespace GalvaLin
{
    public static class ArcMap
    {
        static ArcMap()
        {
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            LogHelper.SetConfig(new FileInfo(Path.Combine(dir, "log4net.config")));
        }

        public static IApplication Application
        {
            get { return new AppRefClass() as IApplication; }
        }

        public static IMxDocument Document
        {
            get { return Application.Document as IMxDocument; }
        }
    }
}
