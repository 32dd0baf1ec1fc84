/*
 * Stands in for ArcMap opening a map document: loads a map folder into the focus map. Each *.txt
 * file is a feature layer and each sub-folder a group layer, in name order; the *.style files of
 * the folder fill the style gallery. Formats: see README.md.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ArcMapHost
{
    /// <summary>
    /// Layers are added in the order LoadLayers yields them, with files and sub-folders interleaved
    /// by name. Each style line becomes an item in a gallery object that Load does not keep after
    /// it returns.
    /// </summary>
    static class MapFolder
    {
        public static void Load(IMap map, string folder)
        {
            foreach (ILayer layer in LoadLayers(folder))
            {
                map.AddLayer(layer);
            }
            IStyleGallery gallery = new StyleGalleryClass();
            foreach (string file in Directory.GetFiles(folder, "*.style").OrderBy(f => f, StringComparer.Ordinal))
            {
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8).Where(l => l.Trim().Length > 0))
                {
                    gallery.AddItem(LoadStyleItem(line.Split('\t')));
                }
            }
        }

        static IEnumerable<ILayer> LoadLayers(string folder)
        {
            var entries = Directory.GetFiles(folder, "*.txt").Concat(Directory.GetDirectories(folder))
                .OrderBy(p => Path.GetFileNameWithoutExtension(p), StringComparer.Ordinal);
            foreach (string path in entries)
            {
                if (Directory.Exists(path))
                {
                    GroupLayerClass group = new GroupLayerClass();
                    group.Name = Path.GetFileName(path);
                    foreach (ILayer child in LoadLayers(path))
                    {
                        group.Add(child);
                    }
                    yield return group;
                }
                else
                {
                    FeatureLayerClass layer = new FeatureLayerClass();
                    layer.Name = Path.GetFileNameWithoutExtension(path);
                    layer.FeatureClass = LoadFeatureClass(layer.Name, path);
                    yield return layer;
                }
            }
        }

        // Line 1 the shape type, line 2 the fields (NAME:Type), then one feature a line; blank
        // lines are skipped, an empty value is null.
        static IFeatureClass LoadFeatureClass(string name, string path)
        {
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            var shapeType = (esriGeometryType)Enum.Parse(typeof(esriGeometryType), "esriGeometry" + lines[0].Trim());
            InMemoryFeatureClass fc = new InMemoryFeatureClass(name, shapeType);
            string[] fields = lines.Length > 1 && lines[1].Trim().Length > 0 ? lines[1].Split('\t') : new string[0];
            string[] types = new string[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                int colon = fields[i].LastIndexOf(':');
                types[i] = fields[i].Substring(colon + 1).Trim();
                fc.AddField(fields[i].Substring(0, colon), (esriFieldType)Enum.Parse(typeof(esriFieldType), "esriFieldType" + types[i]));
            }
            foreach (string line in lines.Skip(2).Where(l => l.Length > 0))
            {
                string[] cells = line.Split('\t');
                object[] values = new object[types.Length];
                for (int i = 0; i < types.Length && i < cells.Length; i++)
                {
                    values[i] = ParseValue(cells[i], types[i]);
                }
                fc.AddFeature(values);
            }
            return fc;
        }

        static object ParseValue(string cell, string type)
        {
            if (cell.Length == 0)
            {
                return null;
            }
            if (type == "Integer")
            {
                return int.Parse(cell, CultureInfo.InvariantCulture);
            }
            if (type == "Double")
            {
                return double.Parse(cell, CultureInfo.InvariantCulture);
            }
            return cell;
        }

        // Category<TAB>name<TAB>size or width<TAB>R,G,B
        static IStyleGalleryItem LoadStyleItem(string[] cells)
        {
            string[] rgb = cells[3].Split(',');
            IRgbColor color = new RgbColorClass();
            color.Red = int.Parse(rgb[0], CultureInfo.InvariantCulture);
            color.Green = int.Parse(rgb[1], CultureInfo.InvariantCulture);
            color.Blue = int.Parse(rgb[2], CultureInfo.InvariantCulture);
            double size = double.Parse(cells[2], CultureInfo.InvariantCulture);
            object symbol;
            if (cells[0] == "Marker Symbols")
            {
                ISimpleMarkerSymbol marker = new SimpleMarkerSymbolClass();
                marker.Size = size;
                marker.Color = color;
                symbol = marker;
            }
            else if (cells[0] == "Line Symbols")
            {
                ISimpleLineSymbol line = new SimpleLineSymbolClass();
                line.Width = size;
                line.Color = color;
                symbol = line;
            }
            else if (cells[0] == "Fill Symbols")
            {
                ISimpleFillSymbol fill = new SimpleFillSymbolClass();
                fill.Color = color;
                symbol = fill;
            }
            else
            {
                throw new FormatException("unknown style class: " + cells[0]);
            }
            // Every item gets the category Default and a simple symbol in the listed colour. A
            // fill item ignores the size cell, and any other category throws.
            IStyleGalleryItem item = new ServerStyleGalleryItemClass();
            item.Name = cells[1];
            item.Category = "Default";
            item.Item = symbol;
            return item;
        }
    }
}
