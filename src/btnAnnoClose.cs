/*
 * Hides labels on feature layers, and separately deletes data linked to annotation feature
 * classes. The click handler turns off label display on every valid, visible geo feature layer of
 * the focus map. A private routine finds annotation feature classes and deletes the origin class
 * of their first relationship class. Both walk the layers recursively, so layers inside group
 * layers are included, and both refresh the active view at the end.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using System;
using System.Windows.Forms;
namespace GalvaLin
{
    public class btnAnnoClose : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public btnAnnoClose()
        {
        }

        /// <summary>
        /// The button is greyed out whenever the focus map has no layers.
        /// </summary>
        protected override void OnUpdate()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            this.Enabled = (pMap.LayerCount > 0);
        }
        protected override void OnClick()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            // 设置注释图层不显示
            IEnumLayer pEnumLyr = pMap.get_Layers(null, true);
            pEnumLyr.Reset();

            ILayer pLayer = null;
            while ((pLayer = pEnumLyr.Next()) != null)
            {
                if (pLayer is IGeoFeatureLayer)
                {
                    IGeoFeatureLayer pGeoLyr = pLayer as IGeoFeatureLayer;
                    // Invalid and hidden layers keep their setting. Only DisplayAnnotation is
                    // switched off; the layer's label classes stay in place.
                    if (pGeoLyr.Valid && pGeoLyr.Visible)
                    {
                        pGeoLyr.DisplayAnnotation = false;
                    }
                }
            }
            // 刷新
            ArcMap.Document.ActiveView.Refresh();
        }

        private void DeleteAnnotationLayers()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            try
            {
                // 删除Annotation图层和注释图层
                IEnumLayer pEnumLyr = pMap.get_Layers(null, true);
                pEnumLyr.Reset();

                ILayer pLayer = null;
                while ((pLayer = pEnumLyr.Next()) != null)
                {
                    if (pLayer is IFeatureLayer)
                    {
                        IFeatureLayer pFeatureLayer = pLayer as IFeatureLayer;
                        if (pFeatureLayer != null)
                        {
                            IFeatureClass pClass = pFeatureLayer.FeatureClass;
                            // Only annotation-type feature classes are handled. For each one, only
                            // the first relationship class in any role is used, and the origin
                            // class's dataset is deleted rather than the annotation class itself.
                            if (pClass.FeatureType == esriFeatureType.esriFTAnnotation)
                            {
                                IEnumRelationshipClass pEnumRelClass = pClass.get_RelationshipClasses(esriRelRole.esriRelRoleAny);
                                pEnumRelClass.Reset();
                                IRelationshipClass pRelClass = pEnumRelClass.Next();
                                if (pRelClass != null)
                                {
                                    IObjectClass pObjClass = pRelClass.OriginClass;
                                    IDataset pDataSet = pObjClass as IDataset;
                                    pDataSet.Delete();
                                }
                            }
                        }
                    }
                }

                // 刷新
                ArcMap.Document.ActiveView.Refresh();
            }
            catch (Exception pEx)
            {
                // A failure ends the scan at that layer and is shown and logged; anything deleted
                // before it stays deleted.
                MessageBox.Show(pEx.Message);
                LogHelper.WriteLog(pEx.Message, pEx);
            }
        }


    }
    

}
