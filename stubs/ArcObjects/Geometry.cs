/*
 * Stand-in for the ArcObjects Geometry assembly: the shape types of feature classes.
 */
namespace ESRI.ArcGIS.Geometry
{
    public enum esriGeometryType
    {
        esriGeometryPoint,
        esriGeometryPolyline,
        esriGeometryPolygon
    }
}
