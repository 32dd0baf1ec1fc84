/*
 * Removes every feature layer in the focus map whose feature class holds no features, including
 * layers inside group layers. It then refreshes the table of contents and the map and reports how
 * many layers were removed.
 */
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geodatabase;

namespace GalvaLin
{
    public class btnM2SClearEmpty : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public btnM2SClearEmpty()
        {
        }

        protected override void OnClick()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            IContentsView pContents = ArcMap.Document.CurrentContentsView;
            // Table of contents events stay off while layers are deleted and are turned back on
            // before its Refresh, so the view redraws once.
            pContents.ProcessEvents = false;
            IEnumLayer pLayers=pMap.get_Layers(null,true);
            pLayers.Reset();
            ILayer pLayer ;
            int rem_count = 0;
            while (( pLayer= pLayers.Next())!=null)
            {
                if ( pLayer is IGeoFeatureLayer)
                {
                    IGeoFeatureLayer pGFLyr = pLayer as IGeoFeatureLayer;
                    if (pGFLyr.Valid)
                    {
                        IFeatureClass pFc = pGFLyr.FeatureClass;
                        // FeatureCount with a null filter counts every row; layers with an invalid
                        // data source or a missing feature class are kept.
                        if (pFc != null && pFc.FeatureCount(null) <= 0)
                        {
                            pMap.DeleteLayer(pLayer);
                            rem_count++;
                        }
                    }
                }
            }
            pContents.ProcessEvents = true;
            pContents.Refresh(null);
            ArcMap.Document.ActiveView.Refresh();

            MessageBox.Show("共清理[" + rem_count + "]个空图层！", "清理空图层",
                MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        protected override void OnUpdate()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            this.Enabled = pMap.LayerCount > 0;
        }
    }
}
