/*
 * Settings shared by the dialogs and the buttons for as long as the add-in is loaded: the label
 * symbol, fields and rotation of the last labelling, the symbol rotation type, the colour model and
 * the symbol-name dictionaries; also the symbol copy and the licence check that they all use.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;

namespace GalvaLin
{
    public static class pubMap
    {
        // Null until DlgAnno makes the default label symbol.
        public static ITextSymbol Symbol_pDefAnno = null;
        public static esriLabelRotationType Type_RotationOfAnno = esriLabelRotationType.esriRotateLabelGeographic;
        public static string Field_LabelOfAnno = "M2S_LABEL";
        public static string Field_AlignOfAnno = "[空]";
        public static string Field_AngleOfAnno = "[空]";

        public static esriSymbolRotationType Type_Rotation = esriSymbolRotationType.esriRotateSymbolArithmetic;
        public static m2sColorModel Type_ColorModel = m2sColorModel.m2sColorRGB;

        // Symbol-name rules (source symbol name to gallery name): loaded by DlgRepCode and DlgMatchSymbol,
        // read through their own fields by btnRepCode, btnRepStyleLine/Poly/Point and btnRepStyleMatch,
        // emptied by 清理缓存 (btnRepProperty).
        public static Dictionary<string, string> dicMarkSymbol = new Dictionary<string, string>();
        public static Dictionary<string, string> dicLineSymbol = new Dictionary<string, string>();
        public static Dictionary<string, string> dicFillSymbol = new Dictionary<string, string>();

        /// <summary>
        /// A copy of the symbol through IClone, so that changing it leaves the original alone; null
        /// stays null.
        /// </summary>
        public static ISymbol DupSymbol(ISymbol pSymbol)
        {
            if (pSymbol == null)
            {
                return null;
            }
            return (ISymbol)((IClone)pSymbol).Clone();
        }

        public static uint CheckDogStatus()
        {
            return DogCheck.CheckDogStatus();
        }
    }
}
