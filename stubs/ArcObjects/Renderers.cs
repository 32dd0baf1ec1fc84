/*
 * Stand-in for the feature renderers of the ArcObjects Carto assembly and the renderer property
 * pages of CartoUI: they keep what the add-in sets and describe themselves in ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Carto
{
    public enum esriSymbolRotationType
    {
        esriRotateSymbolGeographic,
        esriRotateSymbolArithmetic
    }

    [Flags]
    public enum esriSymbolRotation3DFlags
    {
        esriSymbolRotation3DNone = 0,
        esriSymbolRotation3DUseExpression = 4
    }

    [ComImport, Guid("22CDCDAF-3FB1-40F5-B029-6DCC546D035E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFeatureRenderer
    {
        ISymbol get_SymbolByFeature(IFeature feature);
    }

    [ComImport, Guid("9A395A85-2F78-4186-934A-453999734315"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRotationRenderer
    {
        string RotationField { get; set; }
        esriSymbolRotationType RotationType { get; set; }
    }

    [ComImport, Guid("188F13A5-F6A8-4FBB-B14A-A310EF4387EA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRotationRenderer2
    {
        esriSymbolRotationType SymbolRotation3DRotationTypeZ { get; set; }
        void SetSymbolRotation3DFlags(esriSymbolRotation3DFlags flagX, esriSymbolRotation3DFlags flagY, esriSymbolRotation3DFlags flagZ);
        void GetSymbolRotation3DFlags(out esriSymbolRotation3DFlags flagX, out esriSymbolRotation3DFlags flagY, out esriSymbolRotation3DFlags flagZ);
        void SetSymbolRotation3DExpressions(string expressionX, string expressionY, string expressionZ);
        void GetSymbolRotation3DExpressions(out string expressionX, out string expressionY, out string expressionZ);
    }

    /// <summary>The rotation settings that both renderers keep, and their description.</summary>
    public abstract class RotationRenderer : IRotationRenderer, IRotationRenderer2
    {
        private esriSymbolRotation3DFlags[] flags = new esriSymbolRotation3DFlags[3];
        private string[] expressions = { "", "", "" };

        public string RotationField { get; set; }
        public esriSymbolRotationType RotationType { get; set; }
        public esriSymbolRotationType SymbolRotation3DRotationTypeZ { get; set; }

        /// <summary>
        /// The heading is ignored here, whereas ArcObjects files the value under it. The label
        /// starts as the value itself and the symbol is keyed by the value, so a repeated value is
        /// listed twice but keeps one label and one symbol.
        /// </summary>
        public void SetSymbolRotation3DFlags(esriSymbolRotation3DFlags flagX, esriSymbolRotation3DFlags flagY, esriSymbolRotation3DFlags flagZ)
        {
            flags = new[] { flagX, flagY, flagZ };
        }

        public void GetSymbolRotation3DFlags(out esriSymbolRotation3DFlags flagX, out esriSymbolRotation3DFlags flagY, out esriSymbolRotation3DFlags flagZ)
        {
            flagX = flags[0];
            flagY = flags[1];
            flagZ = flags[2];
        }

        public void SetSymbolRotation3DExpressions(string expressionX, string expressionY, string expressionZ)
        {
            expressions = new[] { expressionX, expressionY, expressionZ };
        }

        public void GetSymbolRotation3DExpressions(out string expressionX, out string expressionY, out string expressionZ)
        {
            expressionX = expressions[0];
            expressionY = expressions[1];
            expressionZ = expressions[2];
        }

        protected string RotationText()
        {
            string text = "";
            if (!string.IsNullOrEmpty(RotationField))
            {
                text += ", rotated by " + RotationField + " (" + RotationType.ToString().Substring(16) + ")";
            }
            if (flags[2] != esriSymbolRotation3DFlags.esriSymbolRotation3DNone)
            {
                text += ", rotated by " + expressions[2] + " (" + SymbolRotation3DRotationTypeZ.ToString().Substring(16) + ")";
            }
            return text;
        }
    }

    [ComImport, Guid("79FF4FF4-64BB-4C66-AFE7-F06769BA2C7D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimpleRenderer
    {
        ISymbol Symbol { get; set; }
    }

    [ComImport, Guid("B7204828-CE0B-4C2C-8ECB-8877FA566CE9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(SimpleRendererClass))]
    public interface SimpleRenderer : ISimpleRenderer
    {
    }

    public class SimpleRendererClass : RotationRenderer, SimpleRenderer, ISimpleRenderer, IFeatureRenderer
    {
        public ISymbol Symbol { get; set; }

        public ISymbol get_SymbolByFeature(IFeature feature)
        {
            return Symbol;
        }

        /// <summary>
        /// ArcObjects renderers give no such description; this one reads "single symbol: ", then
        /// the symbol or "none", then RotationText, e.g. ", rotated by ANGLE (Geographic)", where
        /// Substring(16) drops the "esriRotateSymbol" prefix.
        /// </summary>
        public override string ToString()
        {
            return "single symbol: " + (Symbol == null ? "none" : Symbol.ToString()) + RotationText();
        }
    }

    [ComImport, Guid("271794CD-DA68-409D-A23A-4C414A5D10BB"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUniqueValueRenderer
    {
        int FieldCount { get; set; }
        string get_Field(int index);
        void set_Field(int index, string name);
        string FieldDelimiter { get; set; }
        ISymbol DefaultSymbol { get; set; }
        bool UseDefaultSymbol { get; set; }
        void AddValue(string value, string heading, ISymbol symbol);
        int ValueCount { get; }
        string get_Value(int index);
        string get_Label(string value);
        void set_Label(string value, string label);
        ISymbol get_Symbol(string value);
        void set_Symbol(string value, ISymbol symbol);
    }

    [ComImport, Guid("3632545C-F12F-4457-9A02-E68C98B41F57"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(UniqueValueRendererClass))]
    public interface UniqueValueRenderer : IUniqueValueRenderer
    {
    }

    public class UniqueValueRendererClass : RotationRenderer, UniqueValueRenderer, IUniqueValueRenderer, IFeatureRenderer
    {
        private string[] fields = new string[0];
        private readonly List<string> values = new List<string>();
        private readonly Dictionary<string, string> labels = new Dictionary<string, string>();
        private readonly Dictionary<string, ISymbol> symbols = new Dictionary<string, ISymbol>();

        public string FieldDelimiter { get; set; } = ",";
        public ISymbol DefaultSymbol { get; set; }
        public bool UseDefaultSymbol { get; set; }
        public int ValueCount { get { return values.Count; } }

        public int FieldCount
        {
            get { return fields.Length; }
            set { Array.Resize(ref fields, value); }
        }

        public string get_Field(int index)
        {
            return fields[index];
        }

        public void set_Field(int index, string name)
        {
            fields[index] = name;
        }

        public void AddValue(string value, string heading, ISymbol symbol)
        {
            values.Add(value);
            labels[value] = value;
            symbols[value] = symbol;
        }

        public string get_Value(int index)
        {
            return values[index];
        }

        public string get_Label(string value)
        {
            return labels[value];
        }

        public void set_Label(string value, string label)
        {
            labels[value] = label;
        }

        public ISymbol get_Symbol(string value)
        {
            return symbols[value];
        }

        public void set_Symbol(string value, ISymbol symbol)
        {
            symbols[value] = symbol;
        }

        public ISymbol get_SymbolByFeature(IFeature feature)
        {
            string key = string.Join(FieldDelimiter, fields.Select(f => Convert.ToString(feature.get_Value(feature.Class.FindField(f)))));
            ISymbol symbol;
            return symbols.TryGetValue(key, out symbol) ? symbol : UseDefaultSymbol ? DefaultSymbol : null;
        }

        public override string ToString()
        {
            return "unique values on " + string.Join(FieldDelimiter, fields) + ", " + values.Count + " values"
                + (UseDefaultSymbol && DefaultSymbol != null ? ", default " + DefaultSymbol : "") + RotationText();
        }
    }
}

namespace ESRI.ArcGIS.CartoUI
{
    [ComImport, Guid("EA11F3E1-ED5B-4D59-A195-2A1E847B5AB0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRendererPropertyPage
    {
        UID ClassID { get; }
    }

    [ComImport, Guid("A067DCA7-32AA-429F-84F5-96AE76891D2C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(UniqueValuePropertyPageClass))]
    public interface UniqueValuePropertyPage : IRendererPropertyPage
    {
    }

    public class UniqueValuePropertyPageClass : UniqueValuePropertyPage, IRendererPropertyPage
    {
        public UID ClassID { get { return new UIDClass { Value = "{67EF4051-A333-440B-A57A-8EF56AA1D991}" }; } }
    }

    [ComImport, Guid("B481BAB5-AD16-4F17-9985-EF38668C35B6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(CombiUniqueValuePropertyPageClass))]
    public interface CombiUniqueValuePropertyPage : IRendererPropertyPage
    {
    }

    public class CombiUniqueValuePropertyPageClass : CombiUniqueValuePropertyPage, IRendererPropertyPage
    {
        public UID ClassID { get { return new UIDClass { Value = "{182142FE-E012-4BAF-BD1D-08800BDEA2D0}" }; } }
    }

    [ComImport, Guid("BF3FB059-AB75-477B-AAD5-094F8173C0FE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(SingleSymbolPropertyPageClass))]
    public interface SingleSymbolPropertyPage : IRendererPropertyPage
    {
    }

    public class SingleSymbolPropertyPageClass : SingleSymbolPropertyPage, IRendererPropertyPage
    {
        public UID ClassID { get { return new UIDClass { Value = "{A236E54C-CEFA-42BE-A65A-D3368DCA64E3}" }; } }
    }
}
