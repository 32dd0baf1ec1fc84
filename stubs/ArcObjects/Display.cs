/*
 * Stand-in for the colours and symbols of the ArcObjects Display assembly: property bags that keep
 * what is set, copy deeply on IClone.Clone and describe themselves in ToString.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Display
{
    [ComImport, Guid("F6AD66AC-0F24-43F1-A5CB-A40443347360"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IColor
    {
        int RGB { get; set; }
        byte Transparency { get; set; }
        bool NullColor { get; set; }
    }

    [ComImport, Guid("16A05259-A9DA-4350-8588-EA73CD95B827"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRgbColor : IColor
    {
        int Red { get; set; }
        int Green { get; set; }
        int Blue { get; set; }
    }

    [ComImport, Guid("BA3E2C49-F04B-4E88-AEB5-E10460F823D9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(RgbColorClass))]
    public interface RgbColor : IRgbColor
    {
    }

    public class RgbColorClass : RgbColor, IRgbColor, IColor, IClone
    {
        public int Red { get; set; }
        public int Green { get; set; }
        public int Blue { get; set; }
        public byte Transparency { get; set; } = 255;
        public bool NullColor { get; set; }

        public int RGB
        {
            get { return Red + Green * 256 + Blue * 65536; }
            set { Red = value & 0xFF; Green = (value >> 8) & 0xFF; Blue = (value >> 16) & 0xFF; }
        }

        public IClone Clone()
        {
            return (IClone)MemberwiseClone();
        }

        /// <summary>
        /// An ArcObjects colour gives only its type name from ToString. This stub describes the
        /// colour instead: "none" when NullColor is set, otherwise "red,green,blue", for example
        /// "255,0,0".
        /// </summary>
        public override string ToString()
        {
            return NullColor ? "none" : Red + "," + Green + "," + Blue;
        }
    }

    [ComImport, Guid("16C1CBF7-A7EB-4D61-B1C1-9DCF1C7A133D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICmykColor : IColor
    {
        int Cyan { get; set; }
        int Magenta { get; set; }
        int Yellow { get; set; }
        int Black { get; set; }
        int CMYK { get; set; }
    }

    [ComImport, Guid("D714AFD4-9751-40BF-8EAF-372F32EF6630"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(CmykColorClass))]
    public interface CmykColor : ICmykColor
    {
    }

    /// <summary>Cyan, magenta, yellow and black as percentages; CMYK packs them as 0xCCMMYYKK.</summary>
    public class CmykColorClass : CmykColor, ICmykColor, IColor, IClone
    {
        public int Cyan { get; set; }
        public int Magenta { get; set; }
        public int Yellow { get; set; }
        public int Black { get; set; }
        public byte Transparency { get; set; } = 255;
        public bool NullColor { get; set; }

        public int CMYK
        {
            get { return unchecked((Cyan & 0xFF) << 24 | (Magenta & 0xFF) << 16 | (Yellow & 0xFF) << 8 | (Black & 0xFF)); }
            set { Cyan = (value >> 24) & 0xFF; Magenta = (value >> 16) & 0xFF; Yellow = (value >> 8) & 0xFF; Black = value & 0xFF; }
        }

        public int RGB
        {
            get { return Channel(Cyan) + Channel(Magenta) * 256 + Channel(Yellow) * 65536; }
            set
            {
                Cyan = 100 - (value & 0xFF) * 100 / 255;
                Magenta = 100 - ((value >> 8) & 0xFF) * 100 / 255;
                Yellow = 100 - ((value >> 16) & 0xFF) * 100 / 255;
                Black = 0;
            }
        }

        private int Channel(int part)
        {
            return (int)Math.Round(255 * (1 - Math.Min(part, 100) / 100.0) * (1 - Math.Min(Black, 100) / 100.0));
        }

        public IClone Clone()
        {
            return (IClone)MemberwiseClone();
        }

        public override string ToString()
        {
            int rgb = RGB;
            return NullColor ? "none" : (rgb & 0xFF) + "," + ((rgb >> 8) & 0xFF) + "," + (rgb >> 16)
                + " (CMYK " + Cyan + "," + Magenta + "," + Yellow + "," + Black + ")";
        }
    }

    /// <summary>
    /// ISymbol has no members in this stub. In ArcObjects it carries the drawing calls (SetupDC,
    /// Draw, ResetDC, QueryBoundary and ROP2), so no symbol made from these classes can be drawn or
    /// measured.
    /// </summary>
    [ComImport, Guid("418615E6-34F5-49E1-B9E7-F5CCB70C71AC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISymbol
    {
    }

    [ComImport, Guid("98B2012C-EA20-430F-86F2-3B7364A8BD57"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMarkerSymbol
    {
        double Size { get; set; }
        IColor Color { get; set; }
        double Angle { get; set; }
        double XOffset { get; set; }
        double YOffset { get; set; }
    }

    [ComImport, Guid("168B48FB-3BD9-4EDB-B9FE-4048D48B6230"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILineSymbol
    {
        double Width { get; set; }
        IColor Color { get; set; }
    }

    [ComImport, Guid("81DC16E3-50E0-407C-9149-662BA8990AD4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFillSymbol
    {
        IColor Color { get; set; }
        ILineSymbol Outline { get; set; }
    }

    /// <summary>
    /// Only three styles are declared, and esriSMSDiamond has the value 2. ArcObjects also has
    /// esriSMSCross and esriSMSX between Square and Diamond, so there Diamond is 4. A style stored
    /// as a number therefore means something different here.
    /// </summary>
    public enum esriSimpleMarkerStyle
    {
        esriSMSCircle,
        esriSMSSquare,
        esriSMSDiamond
    }

    /// <summary>
    /// Only the solid style exists in this stub. ArcObjects also has the dash, dot, dash-dot,
    /// dash-dot-dot, null and inside-frame line styles, which cannot be set or read here.
    /// </summary>
    public enum esriSimpleLineStyle
    {
        esriSLSSolid
    }

    /// <summary>
    /// Only the solid style exists in this stub. ArcObjects also has null, hollow and the hatched
    /// fill styles (horizontal, vertical, the two diagonals, cross and diagonal cross).
    /// </summary>
    public enum esriSimpleFillStyle
    {
        esriSFSSolid
    }

    [ComImport, Guid("24D3B246-89AB-407F-A2CB-60C3CD4F9DDC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimpleMarkerSymbol : IMarkerSymbol
    {
        esriSimpleMarkerStyle Style { get; set; }
    }

    [ComImport, Guid("FFEB639D-6BCF-41B9-874A-8B6A4B64EA9F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimpleLineSymbol : ILineSymbol
    {
        esriSimpleLineStyle Style { get; set; }
    }

    [ComImport, Guid("FF90161B-6F4D-47BB-AB56-17DFF07B5D5C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimpleFillSymbol : IFillSymbol
    {
        esriSimpleFillStyle Style { get; set; }
    }

    [ComImport, Guid("149CE6A3-99C3-4118-95B9-6ED73A831CC7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICharacterMarkerSymbol : IMarkerSymbol
    {
        int CharacterIndex { get; set; }
        stdole.IFontDisp Font { get; set; }
    }

    internal static class Describe
    {
        /// <summary>The gallery item each symbol was read from, kept off the symbols' public members.</summary>
        private static readonly ConditionalWeakTable<object, string> galleryItems = new ConditionalWeakTable<object, string>();

        internal static T Copy<T>(T source) where T : class
        {
            return source == null ? null : (T)((IClone)source).Clone();
        }

        internal static string GalleryItem(object symbol)
        {
            string name;
            return galleryItems.TryGetValue(symbol, out name) ? name : null;
        }

        internal static IClone Tagged(IClone symbol, string galleryItem)
        {
            galleryItems.Remove(symbol);
            if (galleryItem != null)
            {
                galleryItems.Add(symbol, galleryItem);
            }
            return symbol;
        }

        internal static string Symbol(string kind, IColor color, object symbol)
        {
            string galleryItem = GalleryItem(symbol);
            return kind + ", colour " + (color == null ? "none" : color.ToString())
                + (galleryItem == null ? "" : ", from '" + galleryItem + "'");
        }
    }

    [ComImport, Guid("83DF6F79-94D7-4013-BC9F-E2E5429F8EF5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(SimpleMarkerSymbolClass))]
    public interface SimpleMarkerSymbol : ISimpleMarkerSymbol
    {
    }

    public class SimpleMarkerSymbolClass : SimpleMarkerSymbol, ISimpleMarkerSymbol, IMarkerSymbol, ISymbol, IClone
    {
        public double Size { get; set; } = 8;
        public IColor Color { get; set; } = new RgbColorClass();
        public double Angle { get; set; }
        public double XOffset { get; set; }
        public double YOffset { get; set; }
        public esriSimpleMarkerStyle Style { get; set; }

        public IClone Clone()
        {
            SimpleMarkerSymbolClass copy = (SimpleMarkerSymbolClass)MemberwiseClone();
            copy.Color = Describe.Copy(Color);
            return Describe.Tagged(copy, Describe.GalleryItem(this));
        }

        public override string ToString()
        {
            return Describe.Symbol("simple marker " + Style.ToString().Substring(7) + ", size " + Size.ToString("0.###"), Color, this);
        }
    }

    [ComImport, Guid("A48CFAE3-3E1F-4B49-A0B7-0953304881E1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(SimpleLineSymbolClass))]
    public interface SimpleLineSymbol : ISimpleLineSymbol
    {
    }

    public class SimpleLineSymbolClass : SimpleLineSymbol, ISimpleLineSymbol, ILineSymbol, ISymbol, IClone
    {
        public double Width { get; set; } = 1;
        public IColor Color { get; set; } = new RgbColorClass();
        public esriSimpleLineStyle Style { get; set; }

        public IClone Clone()
        {
            SimpleLineSymbolClass copy = (SimpleLineSymbolClass)MemberwiseClone();
            copy.Color = Describe.Copy(Color);
            return Describe.Tagged(copy, Describe.GalleryItem(this));
        }

        public override string ToString()
        {
            return Describe.Symbol("simple line " + Style.ToString().Substring(7) + ", width " + Width.ToString("0.###"), Color, this);
        }
    }

    [ComImport, Guid("D622EB20-36EF-47A6-9BC3-6D7615E07FFA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(SimpleFillSymbolClass))]
    public interface SimpleFillSymbol : ISimpleFillSymbol
    {
    }

    public class SimpleFillSymbolClass : SimpleFillSymbol, ISimpleFillSymbol, IFillSymbol, ISymbol, IClone
    {
        public IColor Color { get; set; } = new RgbColorClass();
        public ILineSymbol Outline { get; set; } = new SimpleLineSymbolClass();
        public esriSimpleFillStyle Style { get; set; }

        public IClone Clone()
        {
            SimpleFillSymbolClass copy = (SimpleFillSymbolClass)MemberwiseClone();
            copy.Color = Describe.Copy(Color);
            copy.Outline = Describe.Copy(Outline);
            return Describe.Tagged(copy, Describe.GalleryItem(this));
        }

        public override string ToString()
        {
            return Describe.Symbol("simple fill " + Style.ToString().Substring(7), Color, this)
                + ", outline " + (Outline == null ? "none" : Outline.Width.ToString("0.###") + " " + Outline.Color);
        }
    }

    [ComImport, Guid("79147F96-3432-49BB-BEEF-E2C8A8F3BF2E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(CharacterMarkerSymbolClass))]
    public interface CharacterMarkerSymbol : ICharacterMarkerSymbol
    {
    }

    public class CharacterMarkerSymbolClass : CharacterMarkerSymbol, ICharacterMarkerSymbol, IMarkerSymbol, ISymbol, IClone
    {
        public double Size { get; set; } = 8;
        public IColor Color { get; set; } = new RgbColorClass();
        public double Angle { get; set; }
        public double XOffset { get; set; }
        public double YOffset { get; set; }
        public int CharacterIndex { get; set; }
        public stdole.IFontDisp Font { get; set; } = new stdole.StdFont();

        public IClone Clone()
        {
            CharacterMarkerSymbolClass copy = (CharacterMarkerSymbolClass)MemberwiseClone();
            copy.Color = Describe.Copy(Color);
            copy.Font = stdole.StdFont.Copy(Font);
            return Describe.Tagged(copy, Describe.GalleryItem(this));
        }

        public override string ToString()
        {
            return Describe.Symbol("character marker " + CharacterIndex + " of " + Font.Name + ", size " + Size.ToString("0.###"), Color, this);
        }
    }

    /// <summary>
    /// Only left alignment exists in this stub. ArcObjects also has centre, right and full
    /// alignment.
    /// </summary>
    public enum esriTextHorizontalAlignment
    {
        esriTHALeft
    }

    /// <summary>
    /// Bottom is the only member and has the value 0. In ArcObjects the order is top, centre,
    /// baseline and bottom, so bottom is 3 there, and 0 means top.
    /// </summary>
    public enum esriTextVerticalAlignment
    {
        esriTVABottom
    }

    [ComImport, Guid("056F6D9D-23A8-4DBA-A148-7D6D38C171BC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITextSymbol
    {
        double Size { get; set; }
        double Angle { get; set; }
        IColor Color { get; set; }
        stdole.IFontDisp Font { get; set; }
        esriTextHorizontalAlignment HorizontalAlignment { get; set; }
        esriTextVerticalAlignment VerticalAlignment { get; set; }
    }

    [ComImport, Guid("3FC9AFAE-28E0-4316-A765-5F313A6357F3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimpleTextSymbol : ITextSymbol
    {
        double XOffset { get; set; }
        double YOffset { get; set; }
    }

    [ComImport, Guid("5503C245-BFDD-4B49-BE51-A08BED2C446E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICharacterOrientation
    {
        bool CJKCharactersRotation { get; set; }
    }

    [ComImport, Guid("464029BE-F4E5-4DDE-AE16-33AB313FA3DC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(TextSymbolClass))]
    public interface TextSymbol : ITextSymbol
    {
    }

    public class TextSymbolClass : TextSymbol, ITextSymbol, ISimpleTextSymbol, ICharacterOrientation, ISymbol, IClone
    {
        public double Size { get; set; } = 8;
        public double Angle { get; set; }
        public IColor Color { get; set; } = new RgbColorClass();
        public stdole.IFontDisp Font { get; set; } = new stdole.StdFont();
        public esriTextHorizontalAlignment HorizontalAlignment { get; set; }
        public esriTextVerticalAlignment VerticalAlignment { get; set; }
        public double XOffset { get; set; }
        public double YOffset { get; set; }
        public bool CJKCharactersRotation { get; set; }

        public IClone Clone()
        {
            TextSymbolClass copy = (TextSymbolClass)MemberwiseClone();
            copy.Color = Describe.Copy(Color);
            copy.Font = stdole.StdFont.Copy(Font);
            return Describe.Tagged(copy, Describe.GalleryItem(this));
        }

        public override string ToString()
        {
            return Describe.Symbol("text " + Font.Name + (Font.Bold ? " bold" : "") + (Font.Italic ? " italic" : "")
                + ", size " + Size.ToString("0.###") + (YOffset != 0 ? ", y offset " + YOffset.ToString("0.###") : "")
                + (CJKCharactersRotation ? ", CJK rotated" : ""), Color, this);
        }
    }

    public struct tagRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
