/*
 * Static colour and symbol helpers that take their colour model from pubMap.Type_ColorModel rather
 * than from an argument. The integer GetColor hands a packed value straight to an RGB or CMYK
 * colour, the string GetColor parses hex text like btnRepStyle.GetColor, and GetSymbol finds a
 * style-gallery symbol by exact name. Both colour methods start from a fallback colour, returned
 * when neither model branch applies or the string has the wrong length.
 */
using System;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Geodatabase;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.Display;
using dog_net_windows;
using ESRI.ArcGIS.Geometry;




namespace GalvaLin
{
    public class RepStyle
    {
        /// <summary>
        /// 解析颜色值方法
        /// Builds a colour from a packed integer according to pubMap.Type_ColorModel; any other
        /// model yields black RGB.
        /// </summary>
        /// <param name="sColor">颜色值</param>
        /// <returns></returns>
        public static IColor GetColor(int sColor)
        {
            IColor pColor = null;
            IRgbColor pTmpColor = new RgbColor();
            pTmpColor.RGB = (int)0;

            pColor = pTmpColor as IColor;
            if (pubMap.Type_ColorModel == m2sColorModel.m2sColorRGB)
            {
                IRgbColor pRGBColor = new RgbColor();
                // The whole integer becomes the packed RGB value; Transparency 255 keeps it fully
                // opaque.
                pRGBColor.RGB = sColor;
                pRGBColor.Transparency = 255;
                pColor = pRGBColor as IColor;
            }
            else if (pubMap.Type_ColorModel == m2sColorModel.m2sColorCMYK)
            {
                ICmykColor pCMYKColor = new CmykColor();
                // The whole integer becomes the packed CMYK value.
                pCMYKColor.CMYK = sColor;
                pColor = pCMYKColor as IColor;
            }
            return pColor;
        }

        /// <summary>
        /// 解析颜色值方法
        /// </summary>
        /// <param name="sColor">颜色值</param>
        /// <returns></returns>
        public static IColor GetColor(string sColor)
        {
            IColor pColor = null;
            IRgbColor pTmpColor = new RgbColor();
            pTmpColor.RGB = (int)0;

            pColor = pTmpColor as IColor;
            if (pubMap.Type_ColorModel == m2sColorModel.m2sColorRGB)
            {
                if (sColor.Length == 8)//8位
                {
                    IRgbColor pRGBColor = new RgbColorClass();

                    // '00336699' gives red 153, green 102 and blue 51; the first two characters
                    // are ignored.
                    pRGBColor.Red = Convert.ToInt32(sColor.Substring(6, 2), 16);
                    pRGBColor.Green = Convert.ToInt32(sColor.Substring(4, 2), 16);
                    pRGBColor.Blue = Convert.ToInt32(sColor.Substring(2, 2), 16);
                    pRGBColor.Transparency = 255;

                    pColor = pRGBColor as IColor;
                }
            }
            else if (pubMap.Type_ColorModel == m2sColorModel.m2sColorCMYK)
            {
                if (sColor.Length == 10)//10位
                {
                    ICmykColor pCMYKColor = new CmykColorClass();

                    // '0010203040' gives cyan 16, magenta 32, yellow 48 and black 64; a non-hex
                    // pair makes Convert.ToInt32 throw, and nothing in this method catches it.
                    pCMYKColor.Cyan = Convert.ToInt32(sColor.Substring(2, 2), 16);
                    pCMYKColor.Magenta = Convert.ToInt32(sColor.Substring(4, 2), 16);
                    pCMYKColor.Yellow = Convert.ToInt32(sColor.Substring(6, 2), 16);
                    pCMYKColor.Black = Convert.ToInt32(sColor.Substring(8, 2), 16);

                    pColor = pCMYKColor as IColor;
                }
            }
            return pColor;
        }

        /// <summary>
        /// 从Style文件中获取符号
        /// </summary>
        /// <param name="pStyleGaller"></param>
        /// <param name="sGalleryClassName"></param>
        /// <param name="symbolName"></param>
        /// <returns></returns>
        public static ISymbol GetSymbol(IStyleGallery pStyleGaller, string sGalleryClassName, string symbolName)
        {
            try
            {
                ISymbol pSymbol = null;
                IEnumStyleGalleryItem pEnumItem = pStyleGaller.get_Items(sGalleryClassName, "", "");
                pEnumItem.Reset();
                IStyleGalleryItem pStyleGaleItem = pEnumItem.Next();

                while (pStyleGaleItem != null)
                {
                    if (pStyleGaleItem.Name == symbolName)
                    {
                        pSymbol = pStyleGaleItem.Item as ISymbol;
                        break;
                    }
                    pStyleGaleItem = pEnumItem.Next();
                }

                System.Runtime.InteropServices.Marshal.ReleaseComObject(pEnumItem);

                return pSymbol;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(e.Message, e);
                return null;
            }
        }
    }
}
