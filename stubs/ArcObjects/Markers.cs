/*
 * Stand-in for ArcObjects assemblies that the add-in imports but takes nothing from: one marker type
 * in each namespace, so that the imports resolve.
 */
namespace ESRI.ArcGIS.Catalog { public static class NamespaceMarker { } }
namespace ESRI.ArcGIS.CatalogUI { public static class NamespaceMarker { } }
namespace ESRI.ArcGIS.Geoprocessing { public static class NamespaceMarker { } }
namespace ESRI.ArcGIS.Geoprocessor { public static class NamespaceMarker { } }
namespace ESRI.ArcGIS.CartographyTools { public static class NamespaceMarker { } }
namespace ESRI.ArcGIS.DataSourcesFile { public static class NamespaceMarker { } }
namespace ESRI.ArcGIS.SystemUI { public static class NamespaceMarker { } }
namespace ESRI.ArcGIS.ADF.BaseClasses { public static class NamespaceMarker { } }
namespace ESRI.ArcGIS.ADF.CATIDs { public static class NamespaceMarker { } }
