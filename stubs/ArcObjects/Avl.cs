/*
 * Stand-in for the ArcView 3 legend converter of ArcObjects (Carto): reads the ODB text of an .avl
 * file and converts its legend into a renderer. The add-in creates it with `new` and releases it
 * with Marshal.ReleaseComObject, so it is a COM class whose instances Mono makes through the
 * creation callback registered by the module initializer below.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Display;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace ESRI.ArcGIS.Carto
{
    [ComImport, Guid("5E57B9CF-777B-4124-9890-ADB83D8EF85F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAVObject
    {
        string Type { get; }
    }

    [ComImport, Guid("3677F67E-BDF7-476E-BBD5-0CD2F2DE3C5A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAVObjectConverter
    {
        void ReadObjects(string path);
        void Reset();
        IAVObject NextObject();
        IFeatureRenderer ConvertLegend(IAVObject legend);
    }

    [ComImport, Guid("FC02A9F2-FA36-4D8A-966A-4121E3FB3909"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(AVObjectConverterClass))]
    public interface AVObjectConverter : IAVObjectConverter
    {
    }

    [ComImport, Guid("3554952D-DBCB-4982-8A27-B2FA8B11512F"), ClassInterface(ClassInterfaceType.None)]
    public class AVObjectConverterClass : AVObjectConverter, IAVObjectConverter
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void ReadObjects(string path);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Reset();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern IAVObject NextObject();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern IFeatureRenderer ConvertLegend(IAVObject legend);
    }

    internal static class AVObjectConverterFactory
    {
        [ModuleInitializer]
        internal static void Register()
        {
            Hashtable table = (Hashtable)typeof(ExtensibleClassFactory)
                .GetField("hashtable", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Unlike the real ArcObjects class, which COM creates from its registered class, each
            // `new AVObjectConverterClass()` here gets a new managed AVLegendReader behind the
            // IAVObjectConverter interface, and the outer argument is ignored.
            table[typeof(AVObjectConverterClass)] = (ObjectCreationDelegate)(outer =>
                Marshal.GetComInterfaceForObject(new AVLegendReader(), typeof(IAVObjectConverter)));
        }
    }

    /// <summary>One ODB object: `(Type.Number`, then `Name: value` lines, then `)`.</summary>
    internal class AVObject : IAVObject
    {
        internal readonly List<KeyValuePair<string, string>> Entries = new List<KeyValuePair<string, string>>();

        public string Type { get; internal set; }

        internal IEnumerable<string> All(string name)
        {
            return Entries.Where(e => e.Key == name).Select(e => e.Value);
        }

        internal string Get(string name)
        {
            return All(name).FirstOrDefault();
        }
    }

    /// <summary>The managed converter behind AVObjectConverterClass.</summary>
    internal class AVLegendReader : IAVObjectConverter
    {
        private readonly List<AVObject> objects = new List<AVObject>();
        private readonly Dictionary<long, AVObject> byNumber = new Dictionary<long, AVObject>();
        private int next;

        public void ReadObjects(string path)
        {
            AVObject current = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int colon = line.IndexOf(':');
                if (line.StartsWith("(") && line.Contains("."))
                {
                    int dot = line.LastIndexOf('.');
                    current = new AVObject { Type = line.Substring(1, dot - 1) };
                    objects.Add(current);
                    byNumber[(long)Number(line.Substring(dot + 1))] = current;
                }
                else if (line == ")")
                {
                    current = null;
                }
                else if (current != null && colon > 0)
                {
                    string value = line.Substring(colon + 1).Trim();
                    if (value.Length >= 2 && value.StartsWith("\"") && value.EndsWith("\""))
                    {
                        value = value.Substring(1, value.Length - 2);
                    }
                    current.Entries.Add(new KeyValuePair<string, string>(line.Substring(0, colon).Trim(), value));
                }
            }
        }

        public void Reset()
        {
            next = 0;
        }

        public IAVObject NextObject()
        {
            return next < objects.Count ? objects[next++] : null;
        }

        public IFeatureRenderer ConvertLegend(IAVObject legend)
        {
            AVObject avLegend = (AVObject)legend;
            AVObject fieldNames = Reference(avLegend, "FieldNames");
            string field = fieldNames == null ? null : fieldNames.Get("S");
            List<AVObject> classes = Children(Reference(avLegend, "ClassList"));
            List<ISymbol> symbols = Children(Reference(avLegend, "SymbolList")).Select(Symbol).ToList();
            if (string.IsNullOrEmpty(field) || classes.Count == 0)
            {
                return new SimpleRendererClass { Symbol = symbols.FirstOrDefault() };
            }
            UniqueValueRendererClass renderer = new UniqueValueRendererClass { FieldCount = 1 };
            renderer.set_Field(0, field);
            for (int i = 0; i < classes.Count; i++)
            {
                string value = classes[i].Get("MinStr") ?? "";
                renderer.AddValue(value, "", i < symbols.Count ? symbols[i] : null);
                renderer.set_Label(value, classes[i].Get("Label") ?? value);
            }
            return renderer;
        }

        private static double Number(string text)
        {
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? Convert.ToInt64(text.Substring(2), 16) : double.Parse(text, CultureInfo.InvariantCulture);
        }

        private AVObject Reference(AVObject owner, string name)
        {
            string number = owner == null ? null : owner.Get(name);
            AVObject target;
            return number != null && byNumber.TryGetValue((long)Number(number), out target) ? target : null;
        }

        private List<AVObject> Children(AVObject list)
        {
            return list == null ? new List<AVObject>()
                : list.All("Child").Select(c => byNumber[(long)Number(c)]).ToList();
        }

        private ISymbol Symbol(AVObject symbol)
        {
            AVObject tclr = Reference(symbol, "Color");
            IColor color = new RgbColorClass
            {
                Red = Channel(tclr, "Red"),
                Green = Channel(tclr, "Green"),
                Blue = Channel(tclr, "Blue")
            };
            switch (symbol.Type)
            {
                case "BMkSym":
                    return new SimpleMarkerSymbolClass { Size = Number(symbol.Get("Size") ?? "8"), Color = color };
                case "BLnSym":
                    return new SimpleLineSymbolClass { Width = Number(symbol.Get("Width") ?? "1"), Color = color };
                case "BShSym":
                    return new SimpleFillSymbolClass { Color = color };
                default:
                    return null;
            }
        }

        /// <summary>A TClr channel, 0 to 0xFFFF, as 0 to 255.</summary>
        private static int Channel(AVObject tclr, string name)
        {
            string value = tclr == null ? null : tclr.Get(name);
            return value == null ? 0 : (int)Math.Round(Number(value) / 257);
        }
    }
}
