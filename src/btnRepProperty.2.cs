using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using System.Collections.Generic;

using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.Desktop.AddIns;

using ESRI.ArcGIS.ADF.CATIDs;

using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.CartoUI;

using AE = ESRI.ArcGIS.Display;


namespace GalvaLin
{
    /// <summary>
    /// This is the code that wires in the button to the ArcMap Application.
    /// </summary>
    public class btnRepProperty : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        private Dictionary<string, string> dicMarkSymbol = new Dictionary<string, string>();
        private Dictionary<string, string> dicLineSymbol = new Dictionary<string, string>();
        private Dictionary<string, string> dicFillSymbol = new Dictionary<string, string>();

        public btnRepProperty()
        {
        }

        protected override void OnClick()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            if (pMap.LayerCount <= 0)
                return;
            // This click only checks for layers and clears the maps; the save routines below are
            // not called from it.
            dicMarkSymbol.Clear();
            dicLineSymbol.Clear();
            dicFillSymbol.Clear();
            return;
        }

        protected override void OnUpdate()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            Enabled = (pMap.LayerCount>0);
        }

		#region		//标准字段渲染属性


        private bool SaveSymbolProperty(IGeoFeatureLayer pGeoLyr, string sRepField, string sSizeField,string sColorField, string sRotateField)
		{
			if(pGeoLyr==null)
			    return false;
            int RepIndex = pGeoLyr.FeatureClass.FindField(sRepField);
            int SizeIndex = pGeoLyr.FeatureClass.FindField(sSizeField);
            int ColorIndex = pGeoLyr.FeatureClass.FindField(sColorField);
            int RotateIndex = pGeoLyr.FeatureClass.FindField(sRotateField);

			IFeatureCursor pFeatureCursor=pGeoLyr.FeatureClass.Search(null,true);
			IFeature pFeature=null;

			try
			{
				while((pFeature=pFeatureCursor.NextFeature())!=null)
				{
					// Takes the symbol the current renderer would draw for this feature.
					ISymbol pSymbol=pGeoLyr.Renderer.get_SymbolByFeature(pFeature);
					if(pSymbol is IMarkerSymbol)
					{
						IMarkerSymbol pMarkerSymbol=pSymbol as IMarkerSymbol;
                        // Only marker sizes are written, and only if the size field exists;
                        // colour, rotation and code fields are looked up but unused.
                        if (SizeIndex >= 0)
                        {
                            double iPointSize = pMarkerSymbol.Size;
                            // The value goes into the feature buffer only; pFeature.Store is never
                            // called.
                            pFeature.set_Value(SizeIndex, iPointSize);
                        }
					}
				}
			}
			catch(Exception)
			{
				return false;
			}
			finally
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatureCursor);
			}
			return true;
		}

        private void SaveAllLayersProperty(IMap pMap, string sRepField, string sSizeField, string sColorField, string sRotateField)
        {
			//为相应方法准备UID
			UID uid=new UIDClass();
			uid.Value="{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";

			int iRenderCount=0;
			IEnumLayer pEnumLayer=pMap.get_Layers(uid,true);
			pEnumLayer.Reset();
			ILayer pLayer=null;

			while((pLayer=pEnumLayer.Next())!=null)
			{
				IGeoFeatureLayer pGeoLyr=pLayer as IGeoFeatureLayer;
				// Short-circuits so invalid or hidden layers are never opened for saving.
				if(pGeoLyr.Valid && pGeoLyr.Visible&&SaveSymbolProperty(pGeoLyr,sRepField,sSizeField,sColorField,sRotateField))
				{
					iRenderCount++;
				}
			}
			if(iRenderCount==0)
			{
				MessageBox.Show("所有可见图层中均未发现指定的参数编码字段[" + sRepField + "]！","编码符号化",MessageBoxButtons.OK,MessageBoxIcon.Information);
                System.Diagnostics.Process.Start("http://www.mapconverter.example");
            }
        }

        #endregion		//标准字段渲染属性
    }
}
