/*
 * Stand-in for the ArcObjects Geodatabase assembly: feature classes held in memory, laid out like a
 * shapefile's (FID and Shape first, then the attribute fields). There is no geodatabase behind them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    public enum esriFeatureType
    {
        esriFTSimple,
        esriFTAnnotation
    }

    public enum esriFieldType
    {
        esriFieldTypeInteger,
        esriFieldTypeDouble,
        esriFieldTypeString,
        esriFieldTypeOID,
        esriFieldTypeGeometry
    }

    public enum esriRelRole
    {
        esriRelRoleAny
    }

    [ComImport, Guid("E61A87FD-6CBA-4455-AFDF-12E5E060E48E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IQueryFilter
    {
    }

    [ComImport, Guid("DEBB663B-E6EF-4012-91E7-369F8CF14DE8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectClass
    {
        string AliasName { get; }
        int FindField(string name);
    }

    [ComImport, Guid("0C8B9D2D-AE2B-4C66-85AF-0A0E47CC3079"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFeatureClass : IObjectClass
    {
        esriGeometryType ShapeType { get; }
        esriFeatureType FeatureType { get; }
        IFeatureDataset FeatureDataset { get; }
        int FeatureCount(IQueryFilter filter);
        IFeatureCursor Search(IQueryFilter filter, bool recycling);
        IEnumRelationshipClass get_RelationshipClasses(esriRelRole role);
    }

    [ComImport, Guid("1F3C7B13-D5C5-4D9C-9172-5B131CA62AD8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFeature
    {
        IObjectClass Class { get; }
        object get_Value(int index);
        void set_Value(int index, object value);
        void Store();
    }

    [ComImport, Guid("C0A9B213-EEC5-4F45-8A55-36579414C089"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFeatureCursor
    {
        IFeature NextFeature();
    }

    /// <summary>Only the type of the COM wrapper that Search hands out.</summary>
    [ComImport, Guid("40C6EAC2-1C58-4723-A51E-82C6EFB7BC5F")]
    public class FeatureCursorClass
    {
    }

    [ComImport, Guid("46A90918-0DD8-4A5D-BC5C-F21AB08242BB"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDataset
    {
        string Name { get; }
        void Delete();
    }

    [ComImport, Guid("28527466-2A0F-426C-87E9-5EF0FEA8DC7D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IClassSchemaEdit
    {
        void AlterAliasName(string name);
    }

    [ComImport, Guid("754EDFE9-64FE-44F9-899A-44B9CBB87CCD"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRelationshipClass
    {
        IObjectClass OriginClass { get; }
    }

    [ComImport, Guid("860A5089-C87E-49C8-A022-E732A19C93B3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumRelationshipClass
    {
        void Reset();
        IRelationshipClass Next();
    }

    [ComImport, Guid("5C42EFBF-4504-4531-8C48-7DD5BAD4398E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWorkspace
    {
    }

    [ComImport, Guid("28970AA3-2F33-454C-AF3E-DA1A12D6CD3E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFeatureWorkspace
    {
    }

    [ComImport, Guid("80DE7B74-034D-4CA0-A7A4-6FA62773B1A2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFeatureDataset
    {
        IWorkspace Workspace { get; }
    }

    public class InMemoryFeatureClass : IFeatureClass, IDataset, IClassSchemaEdit
    {
        private readonly List<string> fieldNames = new List<string> { "FID", "Shape" };
        private readonly List<esriFieldType> fieldTypes = new List<esriFieldType> { esriFieldType.esriFieldTypeOID, esriFieldType.esriFieldTypeGeometry };
        private readonly List<Feature> features = new List<Feature>();

        public InMemoryFeatureClass(string name, esriGeometryType shapeType)
        {
            Name = name;
            ShapeType = shapeType;
        }

        public string Name { get; private set; }
        public string AliasName { get { return Name; } }
        public esriGeometryType ShapeType { get; private set; }
        public esriFeatureType FeatureType { get { return esriFeatureType.esriFTSimple; } }
        public IFeatureDataset FeatureDataset { get { return null; } }

        public int AddField(string name, esriFieldType type)
        {
            fieldNames.Add(name);
            fieldTypes.Add(type);
            foreach (Feature feature in features)
            {
                feature.Values.Add(DBNull.Value);
            }
            return fieldNames.Count - 1;
        }

        public IFeature AddFeature(params object[] attributeValues)
        {
            if (attributeValues == null)
            {
                attributeValues = new object[1];
            }
            Feature feature = new Feature(this);
            feature.Values.Add(features.Count);
            feature.Values.Add(DBNull.Value);
            for (int i = 2; i < fieldNames.Count; i++)
            {
                feature.Values.Add(i - 2 < attributeValues.Length ? attributeValues[i - 2] ?? DBNull.Value : DBNull.Value);
            }
            features.Add(feature);
            return feature;
        }

        public int FindField(string name)
        {
            return fieldNames.FindIndex(f => string.Equals(f, name, StringComparison.OrdinalIgnoreCase));
        }

        public int FeatureCount(IQueryFilter filter)
        {
            // The filter is ignored, as in Search below: every feature counts, where ArcObjects
            // counts only the features the filter matches.
            return features.Count;
        }

        public IFeatureCursor Search(IQueryFilter filter, bool recycling)
        {
            // filter and recycling are both ignored: the cursor walks a snapshot of all features
            // taken at this call, and each row is its own object rather than one recycled feature.
            return (IFeatureCursor)ESRI.ArcGIS.Framework.StyleGalleryClass.ComWrapper(new FeatureCursor(features.ToArray()), typeof(IFeatureCursor), typeof(FeatureCursorClass));
        }

        public IEnumRelationshipClass get_RelationshipClasses(esriRelRole role)
        {
            return new EnumRelationshipClass();
        }

        /// <summary>
        /// Delete and AlterAliasName always throw here, where ArcObjects deletes the dataset or
        /// renames its alias.
        /// </summary>
        public void Delete()
        {
            throw new NotSupportedException("the stand-in has no geodatabase");
        }

        public void AlterAliasName(string name)
        {
            throw new NotSupportedException("the stand-in has no geodatabase");
        }

        private class Feature : IFeature
        {
            public readonly List<object> Values = new List<object>();

            public Feature(IObjectClass featureClass)
            {
                Class = featureClass;
            }

            public IObjectClass Class { get; private set; }

            public object get_Value(int index)
            {
                return Values[index];
            }

            public void set_Value(int index, object value)
            {
                Values[index] = value ?? DBNull.Value;
            }

            /// <summary>set_Value keeps each value at once, so nothing is left to write.</summary>
            public void Store()
            {
            }
        }

        private class FeatureCursor : IFeatureCursor
        {
            private readonly Feature[] features;
            private int next;

            public FeatureCursor(Feature[] features)
            {
                this.features = features;
            }

            public IFeature NextFeature()
            {
                return next < features.Length ? features[next++] : null;
            }
        }

        private class EnumRelationshipClass : IEnumRelationshipClass
        {
            public void Reset()
            {
            }

            public IRelationshipClass Next()
            {
                return null;
            }
        }
    }
}
