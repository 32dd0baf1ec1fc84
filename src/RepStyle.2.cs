using System;
using System.Runtime.InteropServices;


using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.Desktop.AddIns;

using ESRI.ArcGIS.ADF.CATIDs;

using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.ArcMapUI;

namespace GalvaLin
{
    public class RepStyle
    {
        /// <summary>
        /// Builds a colour from a packed integer according to pubMap.Type_ColorModel; any other
        /// model yields black RGB.
        /// </summary>
        public static IColor GetColor(int iColor)
        {
            //必须实现为接口类型
            IColor pColor = (IColor)(new RgbColorClass());
            ((IRgbColor)pColor).RGB = 0;
            if (pubMap.Type_ColorModel == m2sColorModel.m2sColorRgba)
            {
                IRgbColor pColor1 = (IRgbColor)(new RgbColorClass());
                pColor1.RGB = iColor;
                // Transparency 255 makes the RGB colour fully opaque.
                pColor1.Transparency = (byte)255;
                pColor = pColor1 as IColor;
            }
            else if (pubMap.Type_ColorModel == m2sColorModel.m2sColorCMYK)
            {
                ICmykColor pColor2 = new CmykColorClass();
                pColor2.CMYK = iColor;
                pColor = (IColor)pColor2;
            }
            return pColor;
        }
        /// <summary>
        /// Same as btnRepCode.GetSymbol, but failures are not logged.
        /// </summary>
        public static ISymbol GetSymbol(IStyleGallery pStyleGaller, string sGalleryClassName, string symbolName)
        {
            try
            {
                ISymbol pSymbol = null;
                IEnumStyleGalleryItem pEnumStyle = pStyleGaller.get_Items(sGalleryClassName, "", "");
                pEnumStyle.Reset();
                IStyleGalleryItem pItem = pEnumStyle.Next();
                while (null != pItem)
                {
                    if (pItem.Name == symbolName)
                    {
                        pSymbol = (pItem.Item as ISymbol);
                        break;
                    }
                    pItem = pEnumStyle.Next();
                }
                Marshal.ReleaseComObject(pEnumStyle);
                return pSymbol;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
