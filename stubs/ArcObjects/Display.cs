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
    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IColor
    {
        int RGB { get; set; }
        byte Transparency { get; set; }
        bool NullColor { get; set; }
    }

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRgbColor : IColor
    {
        int Red { get; set; }
        int Green { get; set; }
        int Blue { get; set; }
    }

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(RgbColorClass))]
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

        public override string ToString()
        {
            return NullColor ? "none" : Red + "," + Green + "," + Blue;
        }
    }

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICmykColor : IColor
    {
        int Cyan { get; set; }
        int Magenta { get; set; }
        int Yellow { get; set; }
        int Black { get; set; }
        int CMYK { get; set; }
    }

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(CmykColorClass))]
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

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISymbol
    {
    }

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMarkerSymbol
    {
        double Size { get; set; }
        IColor Color { get; set; }
        double Angle { get; set; }
        double XOffset { get; set; }
        double YOffset { get; set; }
    }

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILineSymbol
    {
        double Width { get; set; }
        IColor Color { get; set; }
    }

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFillSymbol
    {
        IColor Color { get; set; }
        ILineSymbol Outline { get; set; }
    }

    public enum esriSimpleMarkerStyle
    {
        esriSMSCircle,
        esriSMSSquare,
        esriSMSDiamond
    }

    public enum esriSimpleLineStyle
    {
        esriSLSSolid
    }

    public enum esriSimpleFillStyle
    {
        esriSFSSolid
    }

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimpleMarkerSymbol : IMarkerSymbol
    {
        esriSimpleMarkerStyle Style { get; set; }
    }

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimpleLineSymbol : ILineSymbol
    {
        esriSimpleLineStyle Style { get; set; }
    }

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimpleFillSymbol : IFillSymbol
    {
        esriSimpleFillStyle Style { get; set; }
    }

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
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

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(SimpleMarkerSymbolClass))]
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

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(SimpleLineSymbolClass))]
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

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(SimpleFillSymbolClass))]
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

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(CharacterMarkerSymbolClass))]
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

    public enum esriTextHorizontalAlignment
    {
        esriTHALeft
    }

    public enum esriTextVerticalAlignment
    {
        esriTVABottom
    }

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITextSymbol
    {
        double Size { get; set; }
        double Angle { get; set; }
        IColor Color { get; set; }
        stdole.IFontDisp Font { get; set; }
        esriTextHorizontalAlignment HorizontalAlignment { get; set; }
        esriTextVerticalAlignment VerticalAlignment { get; set; }
    }

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimpleTextSymbol : ITextSymbol
    {
        double XOffset { get; set; }
        double YOffset { get; set; }
    }

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICharacterOrientation
    {
        bool CJKCharactersRotation { get; set; }
    }

    [ComImport, Guid("@"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(TextSymbolClass))]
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
