/*
 * Stand-in for the map and layer part of the ArcObjects Carto assembly: an in-memory map of feature
 * and group layers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Carto
{
    [ComImport, Guid("59C58DC0-FFBA-4241-B7AA-AC04EF26308F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IActiveView
    {
        void Refresh();
    }

    [ComImport, Guid("828229D0-2B9B-45EA-B077-992A1B4ACCEC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMap
    {
        string Name { get; set; }
        int LayerCount { get; }
        IEnumLayer get_Layers(UID uid, bool recursive);
        void AddLayer(ILayer layer);
        void AddLayers(IEnumLayer newLayers, bool autoArrange);
        void DeleteLayer(ILayer layer);
        IAnnotateMap AnnotationEngine { get; set; }
        double ReferenceScale { get; set; }
        void DelayDrawing(bool delay);
        void DelayEvents(bool delay);
    }

    public class MapClass : IMap
    {
        private readonly List<ILayer> layers = new List<ILayer>();

        public MapClass()
        {
            AnnotationEngine = new AnnotateMapClass();
        }

        public string Name { get; set; }
        public int LayerCount { get { return layers.Count; } }
        public IAnnotateMap AnnotationEngine { get; set; }
        public double ReferenceScale { get; set; }

        public IEnumLayer get_Layers(UID uid, bool recursive)
        {
            Guid? iid = uid == null ? (Guid?)null : new Guid(Convert.ToString(uid.Value));
            List<ILayer> found = new List<ILayer>();
            Collect(layers, iid, recursive, found);
            return new EnumLayer(found);
        }

        private static void Collect(List<ILayer> source, Guid? iid, bool recursive, List<ILayer> found)
        {
            foreach (ILayer layer in source)
            {
                if (iid == null || layer.GetType().GetInterfaces().Any(i => i.GUID == iid.Value))
                {
                    found.Add(layer);
                }
                GroupLayerClass group = layer as GroupLayerClass;
                if (recursive && group != null)
                {
                    Collect(group.Layers, iid, true, found);
                }
            }
        }

        public void AddLayer(ILayer layer)
        {
            layers.Add(layer);
        }

        /// <summary>
        /// The autoArrange argument is ignored. Each layer from the enumeration is appended after
        /// the existing top-level layers, in enumeration order. In ArcObjects, passing true lets
        /// the map arrange the new layers among the existing ones by layer type.
        /// </summary>
        public void AddLayers(IEnumLayer newLayers, bool autoArrange)
        {
            newLayers.Reset();
            ILayer layer;
            while ((layer = newLayers.Next()) != null)
            {
                AddLayer(layer);
            }
        }

        public void DeleteLayer(ILayer layer)
        {
            Remove(layers, layer);
        }

        private static bool Remove(List<ILayer> source, ILayer layer)
        {
            return source.Remove(layer) || source.OfType<GroupLayerClass>().Any(g => Remove(g.Layers, layer));
        }

        /// <summary>
        /// This does nothing in this stub. In ArcObjects, passing true suspends drawing of the map
        /// until it is called again with false.
        /// </summary>
        public void DelayDrawing(bool delay)
        {
        }

        /// <summary>
        /// This does nothing in this stub. In ArcObjects, passing true holds back the map's events
        /// until it is called again with false.
        /// </summary>
        public void DelayEvents(bool delay)
        {
        }
    }

    [ComImport, Guid("21FEB86A-81DF-4A28-8B48-05FCCA30D85C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumLayer
    {
        void Reset();
        ILayer Next();
    }

    internal class EnumLayer : IEnumLayer
    {
        private readonly List<ILayer> layers;
        private int next;

        public EnumLayer(List<ILayer> layers)
        {
            this.layers = layers;
        }

        public void Reset()
        {
            next = 0;
        }

        public ILayer Next()
        {
            return next < layers.Count ? layers[next++] : null;
        }
    }

    [ComImport, Guid("7D92ADDA-0AE7-4714-919F-0AB07880992A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILayer
    {
        string Name { get; set; }
        bool Valid { get; }
        bool Visible { get; set; }
    }

    [ComImport, Guid("E2EE00DD-5B96-4605-AB11-1AFB15A31ACF"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFeatureLayer : ILayer
    {
        IFeatureClass FeatureClass { get; set; }
    }

    [ComImport, Guid("E156D7E5-22AF-11D3-9F99-00C04F6BC78E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGeoFeatureLayer : IFeatureLayer
    {
        IFeatureRenderer Renderer { get; set; }
        UID RendererPropertyPageClassID { get; set; }
        IAnnotateLayerPropertiesCollection AnnotationProperties { get; set; }
        bool DisplayAnnotation { get; set; }
    }

    [ComImport, Guid("4AEDC069-B599-424B-A374-49602ABAD308"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAnnotationLayer
    {
    }

    public class FeatureLayerClass : ILayer, IFeatureLayer, IGeoFeatureLayer
    {
        public FeatureLayerClass()
        {
            Visible = true;
            Renderer = new SimpleRendererClass();
            AnnotationProperties = new AnnotateLayerPropertiesCollectionClass();
        }

        public string Name { get; set; }
        public bool Valid { get { return FeatureClass != null; } }
        public bool Visible { get; set; }
        public IFeatureClass FeatureClass { get; set; }
        public IFeatureRenderer Renderer { get; set; }
        public UID RendererPropertyPageClassID { get; set; }
        public IAnnotateLayerPropertiesCollection AnnotationProperties { get; set; }
        public bool DisplayAnnotation { get; set; }
    }

    [ComImport, Guid("C9ECE64B-17CC-4C48-B5E7-002D450EA1D9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICompositeLayer
    {
        int Count { get; }
        ILayer get_Layer(int index);
    }

    [ComImport, Guid("E85B37F6-0DCD-4048-B2E8-A201B6C097C1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGroupLayer : ILayer
    {
        void Add(ILayer layer);
    }

    public class GroupLayerClass : ILayer, ICompositeLayer, IGroupLayer
    {
        internal readonly List<ILayer> Layers = new List<ILayer>();

        public GroupLayerClass()
        {
            Visible = true;
        }

        public string Name { get; set; }
        public bool Valid { get { return true; } }
        public bool Visible { get; set; }
        public int Count { get { return Layers.Count; } }

        public ILayer get_Layer(int index)
        {
            return Layers[index];
        }

        public void Add(ILayer layer)
        {
            Layers.Add(layer);
        }
    }
}
