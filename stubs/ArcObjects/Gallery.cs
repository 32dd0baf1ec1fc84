/*
 * Stand-in for the style gallery of ArcObjects (Display and Framework assemblies): the running
 * application's loaded style items in one shared store, read back as fresh copies.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Display
{
    [ComImport, Guid("699B894A-5434-4F9F-A162-FD9EECF5BBEF"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStyleGalleryItem
    {
        string Name { get; set; }
        string Category { get; set; }
        object Item { get; set; }
    }

    [ComImport, Guid("AA522390-88E1-4FC3-86CC-53D3A975B147"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(ServerStyleGalleryItemClass))]
    public interface ServerStyleGalleryItem : IStyleGalleryItem
    {
    }

    public class ServerStyleGalleryItemClass : ServerStyleGalleryItem, IStyleGalleryItem
    {
        public string Name { get; set; }
        public string Category { get; set; }
        public object Item { get; set; }
    }

    [ComImport, Guid("56075650-6448-41C1-83DE-2B974E470BE3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumStyleGalleryItem
    {
        void Reset();
        IStyleGalleryItem Next();
    }

    [ComImport, Guid("87A50068-5F37-435F-AF9E-6B51C441D2AA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStyleGalleryClass
    {
        string Name { get; }
        void Preview(object galleryItem, int hDC, ref tagRECT rectangle);
    }

    [ComImport, Guid("DF32BF81-CA46-45B3-8D1A-4FC75F1DEC9E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStyleGallery
    {
        int ClassCount { get; }
        IStyleGalleryClass get_Class(int index);
        IEnumStyleGalleryItem get_Items(string className, string styleSet, string category);
        void AddItem(IStyleGalleryItem item);
    }

    [ComImport, Guid("548DE2CB-EFB0-473C-9175-12BBE2883411"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(MarkerSymbolStyleGalleryClassClass))]
    public interface MarkerSymbolStyleGalleryClass : IStyleGalleryClass
    {
    }

    public class MarkerSymbolStyleGalleryClassClass : MarkerSymbolStyleGalleryClass, IStyleGalleryClass
    {
        public string Name { get { return "Marker Symbols"; } }

        /// <summary>
        /// Preview draws nothing in this stub, as with the line and fill classes below; ArcObjects
        /// draws the item into the device context.
        /// </summary>
        public void Preview(object galleryItem, int hDC, ref tagRECT rectangle)
        {
        }
    }

    [ComImport, Guid("B3EC5473-6547-4BE0-8E01-F3879658E9DA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(LineSymbolStyleGalleryClassClass))]
    public interface LineSymbolStyleGalleryClass : IStyleGalleryClass
    {
    }

    public class LineSymbolStyleGalleryClassClass : LineSymbolStyleGalleryClass, IStyleGalleryClass
    {
        public string Name { get { return "Line Symbols"; } }

        public void Preview(object galleryItem, int hDC, ref tagRECT rectangle)
        {
        }
    }

    [ComImport, Guid("AFF8E462-B890-4999-8388-2E507494387D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(FillSymbolStyleGalleryClassClass))]
    public interface FillSymbolStyleGalleryClass : IStyleGalleryClass
    {
    }

    public class FillSymbolStyleGalleryClassClass : FillSymbolStyleGalleryClass, IStyleGalleryClass
    {
        public string Name { get { return "Fill Symbols"; } }

        public void Preview(object galleryItem, int hDC, ref tagRECT rectangle)
        {
        }
    }
}

namespace ESRI.ArcGIS.Framework
{
    [ComImport, Guid("BEF7C188-610B-48CE-A0D7-6920F948D57F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(StyleGalleryClass))]
    public interface StyleGallery : IStyleGallery
    {
    }

    public class StyleGalleryClass : StyleGallery, IStyleGallery
    {
        private static readonly List<IStyleGalleryItem> store = new List<IStyleGalleryItem>();

        /// <summary>Empties the store of loaded style items that every StyleGallery reads.</summary>
        public static void ResetStore()
        {
            store.Clear();
        }

        /// <summary>
        /// The stub offers only the marker, line and fill classes, where ArcObjects has more;
        /// get_Class gives the fill class for any index other than 0 or 1 instead of failing.
        /// </summary>
        public int ClassCount { get { return 3; } }

        public IStyleGalleryClass get_Class(int index)
        {
            IStyleGalleryClass galleryClass = index == 0 ? new MarkerSymbolStyleGalleryClassClass()
                : index == 1 ? (IStyleGalleryClass)new LineSymbolStyleGalleryClassClass() : new FillSymbolStyleGalleryClassClass();
            return (IStyleGalleryClass)ComWrapper(galleryClass, typeof(IStyleGalleryClass), typeof(GalleryClassWrapper));
        }

        /// <summary>
        /// styleSet and category are ignored here, unlike ArcObjects, which filters by them; an
        /// item is picked only by which symbol interface its Item has.
        /// </summary>
        public IEnumStyleGalleryItem get_Items(string className, string styleSet, string category)
        {
            List<IStyleGalleryItem> items = new List<IStyleGalleryItem>();
            foreach (IStyleGalleryItem item in store)
            {
                if (ClassOf(item.Item) == className)
                {
                    items.Add(new ServerStyleGalleryItemClass
                    {
                        Name = item.Name,
                        Category = item.Category,
                        Item = Describe.Tagged(((IClone)item.Item).Clone(), item.Name)
                    });
                }
            }
            return (IEnumStyleGalleryItem)ComWrapper(new EnumStyleGalleryItem(items), typeof(IEnumStyleGalleryItem), typeof(EnumStyleGalleryItemWrapper));
        }

        public void AddItem(IStyleGalleryItem item)
        {
            store.Add(item);
        }

        private static string ClassOf(object symbol)
        {
            return symbol is IMarkerSymbol ? "Marker Symbols" : symbol is ILineSymbol ? "Line Symbols" : symbol is IFillSymbol ? "Fill Symbols" : null;
        }

        /// <summary>A COM wrapper around a managed object, so that Marshal.ReleaseComObject accepts it.</summary>
        internal static object ComWrapper(object target, Type face, Type wrapper)
        {
            return Marshal.GetTypedObjectForIUnknown(Marshal.GetComInterfaceForObject(target, face), wrapper);
        }

        private class EnumStyleGalleryItem : IEnumStyleGalleryItem
        {
            private readonly List<IStyleGalleryItem> items;
            private int next;

            public EnumStyleGalleryItem(List<IStyleGalleryItem> items)
            {
                this.items = items;
            }

            public void Reset()
            {
                next = 0;
            }

            public IStyleGalleryItem Next()
            {
                return next < items.Count ? items[next++] : null;
            }
        }

        [ComImport, Guid("AD35449C-8526-4874-A551-D80E9D2E5959")]
        private class EnumStyleGalleryItemWrapper
        {
        }

        [ComImport, Guid("8D30DC5A-41B7-4A68-8BD4-4B97F8A84258")]
        private class GalleryClassWrapper
        {
        }
    }
}
