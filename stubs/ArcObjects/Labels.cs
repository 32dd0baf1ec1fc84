/*
 * Stand-in for the labelling part of the ArcObjects Carto assembly (label classes, the standard
 * label engine and its overposter properties, label-to-annotation conversion) and for the Maplex
 * engine's types: property bags that keep what the add-in sets.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Carto
{
    public enum esriLabelRotationType
    {
        esriRotateLabelGeographic,
        esriRotateLabelArithmetic
    }

    public enum esriBasicNumLabelsOption
    {
        esriOneLabelPerName
    }

    public enum esriOverposterPointPlacementMethod
    {
        esriAroundPoint,
        esriSpecifiedAngles,
        esriRotationField
    }

    public enum esriAnnotationStorageType
    {
        esriDatabaseAnnotation
    }

    public enum esriLabelWhichFeatures
    {
        esriAllFeatures
    }

    [ComImport, Guid("F8873E83-4028-4805-94C1-3C571480CCB7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAnnotateMap
    {
        string Name { get; }
    }

    [ComImport, Guid("DBC02067-36A7-4D6A-AD15-F73A5FB3640A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(AnnotateMapClass))]
    public interface AnnotateMap : IAnnotateMap
    {
    }

    public class AnnotateMapClass : AnnotateMap, IAnnotateMap
    {
        public string Name { get { return "Standard Label Engine"; } }
    }

    [ComImport, Guid("1F9DF9EB-0BC3-477A-8B72-1E8EB6FFD9EA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAnnotateLayerProperties
    {
        string WhereClause { get; set; }
        string Class { get; set; }
    }

    [ComImport, Guid("960E1777-E130-4986-98B4-06A4820D2B6B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAnnotateLayerPropertiesCollection
    {
        void Clear();
        void Add(IAnnotateLayerProperties item);
        int Count { get; }
        IAnnotateLayerProperties get_Properties(int index);
    }

    [ComImport, Guid("19C91FF8-E437-411A-AE05-BA4BA7F3E98C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(AnnotateLayerPropertiesCollectionClass))]
    public interface AnnotateLayerPropertiesCollection : IAnnotateLayerPropertiesCollection
    {
    }

    public class AnnotateLayerPropertiesCollectionClass : AnnotateLayerPropertiesCollection, IAnnotateLayerPropertiesCollection
    {
        private readonly List<IAnnotateLayerProperties> items = new List<IAnnotateLayerProperties>();

        public int Count { get { return items.Count; } }

        public void Clear()
        {
            items.Clear();
        }

        public void Add(IAnnotateLayerProperties item)
        {
            items.Add(item);
        }

        public IAnnotateLayerProperties get_Properties(int index)
        {
            return items[index];
        }
    }

    [ComImport, Guid("E8BF446E-9EBE-443F-A8FC-6B1B8AB5977A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOverposterLayerProperties
    {
    }

    [ComImport, Guid("08442599-7E47-4050-A4D3-EDE31A638CDF"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOverposterLayerProperties2 : IOverposterLayerProperties
    {
        bool TagUnplaced { get; set; }
    }

    [ComImport, Guid("BBA14F4B-9E34-493B-BC26-9904EDB91320"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPointPlacementPriorities
    {
        int AboveLeft { get; set; }
        int AboveCenter { get; set; }
        int AboveRight { get; set; }
        int CenterLeft { get; set; }
        int CenterRight { get; set; }
        int BelowLeft { get; set; }
        int BelowCenter { get; set; }
        int BelowRight { get; set; }
    }

    [ComImport, Guid("B4C1B31F-36A3-44D6-BFBF-4F32D66956D2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(PointPlacementPrioritiesClass))]
    public interface PointPlacementPriorities : IPointPlacementPriorities
    {
    }

    public class PointPlacementPrioritiesClass : PointPlacementPriorities, IPointPlacementPriorities
    {
        public int AboveLeft { get; set; }
        public int AboveCenter { get; set; }
        public int AboveRight { get; set; }
        public int CenterLeft { get; set; }
        public int CenterRight { get; set; }
        public int BelowLeft { get; set; }
        public int BelowCenter { get; set; }
        public int BelowRight { get; set; }
    }

    [ComImport, Guid("23D01163-C40C-4A28-9C00-01AD78D866EB"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBasicOverposterLayerProperties
    {
        esriBasicNumLabelsOption NumLabelsOption { get; set; }
        bool GenerateUnplacedLabels { get; set; }
        esriOverposterPointPlacementMethod PointPlacementMethod { get; set; }
        IPointPlacementPriorities PointPlacementPriorities { get; set; }
        double[] PointPlacementAngles { get; set; }
        esriLabelRotationType RotationType { get; set; }
        string RotationField { get; set; }
        bool PerpendicularToAngle { get; set; }
    }

    [ComImport, Guid("563E421F-10C6-4416-BCFB-2C6FF5FC442F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBasicOverposterLayerProperties4 : IBasicOverposterLayerProperties
    {
    }

    [ComImport, Guid("1B7A588C-708B-4FDE-96F8-0951223FA547"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(BasicOverposterLayerPropertiesClass))]
    public interface BasicOverposterLayerProperties : IBasicOverposterLayerProperties
    {
    }

    /// <summary>
    /// Like the other property classes in this file, this one only keeps what is set; unlike in
    /// ArcObjects, nothing here places or draws labels.
    /// </summary>
    public class BasicOverposterLayerPropertiesClass : BasicOverposterLayerProperties, IBasicOverposterLayerProperties4, IBasicOverposterLayerProperties, IOverposterLayerProperties2, IOverposterLayerProperties
    {
        public esriBasicNumLabelsOption NumLabelsOption { get; set; }
        public bool GenerateUnplacedLabels { get; set; }
        public esriOverposterPointPlacementMethod PointPlacementMethod { get; set; }
        public IPointPlacementPriorities PointPlacementPriorities { get; set; }
        public double[] PointPlacementAngles { get; set; }
        public esriLabelRotationType RotationType { get; set; }
        public string RotationField { get; set; }
        public bool PerpendicularToAngle { get; set; }
        public bool TagUnplaced { get; set; }
    }

    [ComImport, Guid("FD407BB6-5FB7-48BE-88D0-9EFF4FDB35FD"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILabelEngineLayerProperties
    {
        string Expression { get; set; }
        bool IsExpressionSimple { get; set; }
        double Offset { get; set; }
        ITextSymbol Symbol { get; set; }
        IBasicOverposterLayerProperties BasicOverposterLayerProperties { get; set; }
    }

    [ComImport, Guid("DBF6D299-3B4C-4756-85EB-5ECF4C253DF4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILabelEngineLayerProperties2 : ILabelEngineLayerProperties
    {
        IOverposterLayerProperties OverposterLayerProperties { get; set; }
    }

    [ComImport, Guid("C93DC738-6316-4D1C-80E7-8B14D15822A6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(LabelEngineLayerPropertiesClass))]
    public interface LabelEngineLayerProperties : ILabelEngineLayerProperties
    {
    }

    public class LabelEngineLayerPropertiesClass : LabelEngineLayerProperties, ILabelEngineLayerProperties2, ILabelEngineLayerProperties, IAnnotateLayerProperties
    {
        public string Expression { get; set; }
        public bool IsExpressionSimple { get; set; }
        public double Offset { get; set; }
        public ITextSymbol Symbol { get; set; } = new TextSymbolClass();
        public IBasicOverposterLayerProperties BasicOverposterLayerProperties { get; set; } = new BasicOverposterLayerPropertiesClass();

        public IOverposterLayerProperties OverposterLayerProperties
        {
            get { return (IOverposterLayerProperties)BasicOverposterLayerProperties; }
            set { BasicOverposterLayerProperties = (IBasicOverposterLayerProperties)value; }
        }

        public string WhereClause { get; set; } = "";
        public string Class { get; set; } = "Default";
    }

    [ComImport, Guid("F1F5920E-90F7-466C-891D-E348162EB290"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IConvertLabelsToAnnotation
    {
        void Initialize(IMap map, esriAnnotationStorageType storageType, esriLabelWhichFeatures whichFeatures, bool generateUnplaced, ITrackCancel trackCancel, object editorHost);
        void AddFeatureLayer(IGeoFeatureLayer layer, string name, IFeatureWorkspace workspace, IFeatureDataset dataset, bool featureLinked,
            bool autoCreate, bool updateOnShapeChange, bool useOutput, bool useSameStyle, string styleName);
        void ConvertLabels();
        IEnumLayer AnnoLayers { get; }
        string ErrorInfo { get; }
    }

    [ComImport, Guid("85850504-B611-44A5-8E90-55BA748300E8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(ConvertLabelsToAnnotationClass))]
    public interface ConvertLabelsToAnnotation : IConvertLabelsToAnnotation
    {
    }

    /// <summary>Annotation is stored in a geodatabase, which the stand-in does not have.</summary>
    public class ConvertLabelsToAnnotationClass : ConvertLabelsToAnnotation, IConvertLabelsToAnnotation
    {
        /// <summary>
        /// Every member, the two properties included, throws NotSupportedException, where
        /// ArcObjects converts the map's labels and reports the annotation layers and any error
        /// text.
        /// </summary>
        public IEnumLayer AnnoLayers { get { throw NoGeodatabase(); } }
        public string ErrorInfo { get { throw NoGeodatabase(); } }

        public void Initialize(IMap map, esriAnnotationStorageType storageType, esriLabelWhichFeatures whichFeatures, bool generateUnplaced, ITrackCancel trackCancel, object editorHost)
        {
            throw NoGeodatabase();
        }

        public void AddFeatureLayer(IGeoFeatureLayer layer, string name, IFeatureWorkspace workspace, IFeatureDataset dataset, bool featureLinked,
            bool autoCreate, bool updateOnShapeChange, bool useOutput, bool useSameStyle, string styleName)
        {
            throw NoGeodatabase();
        }

        public void ConvertLabels()
        {
            throw NoGeodatabase();
        }

        private static Exception NoGeodatabase()
        {
            return new NotSupportedException("the stand-in has no geodatabase");
        }
    }
}

namespace ESRI.ArcGIS.Maplex
{
    public enum esriMaplexPointPlacementMethod
    {
        esriMaplexOffsetFromPoint,
        esriMaplexOffsetCurved
    }

    public enum esriMaplexUnit
    {
        esriMaplexUnitMapUnits
    }

    public enum esriMaplexRotationAlignmentType
    {
        esriMaplexAlignToLabelClassAngle
    }

    [ComImport, Guid("D9D40E4B-1A38-4353-A998-D0738CE845DF"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMaplexAnnotateMap
    {
    }

    [ComImport, Guid("F1FA5731-56F4-45DF-A361-4CF9F53564F4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(MaplexAnnotateMapClass))]
    public interface MaplexAnnotateMap : IMaplexAnnotateMap
    {
    }

    public class MaplexAnnotateMapClass : MaplexAnnotateMap, IMaplexAnnotateMap, Carto.IAnnotateMap
    {
        public string Name { get { return "Maplex Label Engine"; } }
    }

    [ComImport, Guid("F23D16B0-5F07-4B9A-AB32-599F52187F7B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMaplexRotationProperties
    {
        bool Enable { get; set; }
        Carto.esriLabelRotationType RotationType { get; set; }
        string RotationField { get; set; }
        bool AlignLabelToAngle { get; set; }
    }

    [ComImport, Guid("E1328E48-0685-4348-869D-BB9F7573C0DA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMaplexRotationProperties2
    {
        esriMaplexRotationAlignmentType AlignmentType { get; set; }
    }

    [ComImport, Guid("DAFC0B71-9E56-48DF-A551-E98CA7616445"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(MaplexRotationPropertiesClass))]
    public interface MaplexRotationProperties : IMaplexRotationProperties
    {
    }

    public class MaplexRotationPropertiesClass : MaplexRotationProperties, IMaplexRotationProperties, IMaplexRotationProperties2
    {
        public bool Enable { get; set; }
        public Carto.esriLabelRotationType RotationType { get; set; }
        public string RotationField { get; set; }
        public bool AlignLabelToAngle { get; set; }
        public esriMaplexRotationAlignmentType AlignmentType { get; set; }
    }

    [ComImport, Guid("A799846F-8CA7-45BD-B42A-A633160E295C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMaplexOverposterLayerProperties
    {
        esriMaplexPointPlacementMethod PointPlacementMethod { get; set; }
        IMaplexRotationProperties RotationProperties { get; set; }
        bool CanShiftPointLabel { get; set; }
        double PrimaryOffset { get; set; }
        esriMaplexUnit PrimaryOffsetUnit { get; set; }
        double SecondaryOffset { get; set; }
        bool NeverRemoveLabel { get; set; }
        bool CanStackLabel { get; set; }
    }

    [ComImport, Guid("880FDAFB-A49F-47EA-BB90-C05DC0327B3B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMaplexOverposterLayerProperties2
    {
        bool IsOffsetFromFeatureGeometry { get; set; }
        bool EnableSecondaryOffset { get; set; }
        double SecondaryOffsetMinimum { get; set; }
        double SecondaryOffsetMaximum { get; set; }
    }

    [ComImport, Guid("A7030C46-4884-45FA-8A49-08A96E1A3185"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMaplexOverposterLayerProperties4
    {
        bool RemoveExtraWhiteSpace { get; set; }
        bool RemoveExtraLineBreaks { get; set; }
    }

    [ComImport, Guid("BBAD95BA-3C0F-4311-8D18-E7B040CD5C3F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(MaplexOverposterLayerPropertiesClass))]
    public interface MaplexOverposterLayerProperties : IMaplexOverposterLayerProperties
    {
    }

    public class MaplexOverposterLayerPropertiesClass : MaplexOverposterLayerProperties, IMaplexOverposterLayerProperties,
        IMaplexOverposterLayerProperties2, IMaplexOverposterLayerProperties4, Carto.IOverposterLayerProperties2, Carto.IOverposterLayerProperties
    {
        public esriMaplexPointPlacementMethod PointPlacementMethod { get; set; }
        public IMaplexRotationProperties RotationProperties { get; set; } = new MaplexRotationPropertiesClass();
        public bool CanShiftPointLabel { get; set; }
        public double PrimaryOffset { get; set; }
        public esriMaplexUnit PrimaryOffsetUnit { get; set; }
        public double SecondaryOffset { get; set; }
        public bool NeverRemoveLabel { get; set; }
        public bool CanStackLabel { get; set; }
        public bool IsOffsetFromFeatureGeometry { get; set; }
        public bool EnableSecondaryOffset { get; set; }
        public double SecondaryOffsetMinimum { get; set; }
        public double SecondaryOffsetMaximum { get; set; }
        public bool RemoveExtraWhiteSpace { get; set; }
        public bool RemoveExtraLineBreaks { get; set; }
        public bool TagUnplaced { get; set; }
    }

    [ComImport, Guid("2299CCA9-94F2-4FD0-B353-FFBEF90C6739"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), CoClass(typeof(MaplexLabelEngineLayerPropertiesClass))]
    public interface MaplexLabelEngineLayerProperties : Carto.ILabelEngineLayerProperties2
    {
    }

    public class MaplexLabelEngineLayerPropertiesClass : MaplexLabelEngineLayerProperties, Carto.ILabelEngineLayerProperties2,
        Carto.ILabelEngineLayerProperties, Carto.IAnnotateLayerProperties
    {
        public string Expression { get; set; }
        public bool IsExpressionSimple { get; set; }
        public double Offset { get; set; }
        public ITextSymbol Symbol { get; set; } = new TextSymbolClass();
        public Carto.IBasicOverposterLayerProperties BasicOverposterLayerProperties { get; set; }
        public Carto.IOverposterLayerProperties OverposterLayerProperties { get; set; } = new MaplexOverposterLayerPropertiesClass();
        public string WhereClause { get; set; } = "";
        public string Class { get; set; } = "Default";
    }
}
