/*
 * Applies per-layer AVL legend files to the feature layers of the focus map. OnClick takes a
 * folder and a rotation field from DlgRepAvl, holds back drawing and events, and calls
 * RenderAllLayersAVL. That method looks in the folder for a file named after each visible, valid
 * layer and passes each match to RenderLayerWithAVL. RenderLayerWithAVL turns the file's first
 * Legend object into the layer's renderer, with point rotation taken from pubMap.Type_Rotation.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.SystemUI;


namespace GalvaLin
{
    /// <summary>
    /// Add-in button that applies AVL legend files to the visible feature layers of the map.
    /// </summary>
    public partial class btnRepAvl : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        protected override void OnClick()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            // An empty map returns before the dialog is shown.
            if (pMap.LayerCount <= 0)
            {
                return;
            }

            //  获取符号化AVL图例参数
            DlgRepAvl pDlg = new DlgRepAvl();
            if (pDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            IStatusBar pStatusBar = ArcMap.Application.StatusBar;
            pStatusBar.set_Message(0, "正在设置图层样式...");
            pStatusBar.ProgressAnimation.Show();
            pStatusBar.PlayProgressAnimation(true);

            // Renderer changes are batched while drawing and events are delayed; both are turned
            // back on below before the refresh.
            pMap.DelayDrawing(true);
            pMap.DelayEvents(true);

            string PathAvl = pDlg.tbPathAvl.Text;
            string field = pDlg.cmbFieldAngle.Text;
            RenderAllLayersAVL(pMap, PathAvl, field);

            pMap.DelayEvents(false);
            pMap.DelayDrawing(false);

            ArcMap.Document.UpdateContents();
            ArcMap.Document.ActiveView.Refresh();

            pStatusBar.PlayProgressAnimation(false);
            pStatusBar.ProgressAnimation.Hide();
            pStatusBar.set_Message(0, "完成样式配置");
        }

        private void RenderLayerWithAVL(IGeoFeatureLayer pGFLyr, string pathOfAVL, string sRotateField)
        {
            IAVObjectConverter pAVCreateLegend = new AVObjectConverter() as IAVObjectConverter;
            try
            {
                // 读取为AVObjectCollection
                pAVCreateLegend.ReadObjects(pathOfAVL);
                pAVCreateLegend.Reset();
                // 找到第一个图例。
                IAVObject pAVObj = pAVCreateLegend.NextObject();
                // Objects of other types are skipped; a file with no Legend object leaves the
                // layer's renderer unchanged.
                while (pAVObj != null && pAVObj.Type != "Legend")
                {
                    pAVObj = pAVCreateLegend.NextObject();
                }

                if (pAVObj != null)
                {
                    // 转换为图层渲染器
                    IFeatureRenderer pRender = pAVCreateLegend.ConvertLegend(pAVObj);
                    // The placeholder "[空]" means no rotation field, so it becomes an empty string
                    // and the rotation step is skipped.
                    if (sRotateField == "[空]")
                    {
                        sRotateField = "";
                    }
                    // Rotation is set only on point layers, only when the renderer supports
                    // IRotationRenderer, and only when FindField locates the field (it returns -1
                    // when the field is missing).
                    if (sRotateField.Length > 0 && pGFLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPoint)
                    {
                        IRotationRenderer pRotRenderer = pRender as IRotationRenderer;
                        if (pRotRenderer != null && pGFLyr.FeatureClass.FindField(sRotateField) >=0)
                        {
                            pRotRenderer.RotationType = pubMap.Type_Rotation;
                            pRotRenderer.RotationField = sRotateField;
                        }
                    }

                    // 赋值
                    pGFLyr.Renderer = pRender;
                }
            }
            catch (Exception ex)
            {
                // The error is shown and logged for this layer only; the layer keeps its old
                // renderer, and the caller still counts it as matched.
                MessageBox.Show(ex.Message);
                LogHelper.WriteLog(ex.Message, ex);
                return;
            }
            finally
            {
                // Runs on success and failure, so the converter is released once per call.
                Marshal.ReleaseComObject(pAVCreateLegend); // Trigger a COM release
            }
        }

        private void RenderAllLayersAVL(IMap pMap, string pathOfAVL, string sRotateField)
        {
            // 针对每个图层匹配图例
            ESRI.ArcGIS.esriSystem.UID pFeatLayerUID = new UIDClass();
            pFeatLayerUID.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}"; // FeatureLayer

            int count = 0;
            // Passing true makes the enumeration include feature layers nested in group layers.
            IEnumLayer pEnumLyr = pMap.get_Layers(pFeatLayerUID, true);
            pEnumLyr.Reset();
            ILayer pLayer = null;
            while ((pLayer = pEnumLyr.Next()) != null)
            {
                IGeoFeatureLayer pGFLyr = pLayer as IGeoFeatureLayer;
                if (!pGFLyr.Valid || !pGFLyr.Visible)
                {
                    continue;
                }
                // For example, folder C:\avl and layer Roads give C:\avl\Roads.AVL.
                string avl = pathOfAVL + @"\" + pGFLyr.Name + ".AVL";
                if (System.IO.File.Exists(avl))
                {
                    // 符号化
                    RenderLayerWithAVL(pGFLyr, avl, sRotateField);
                    count++;
                }
            }
            // The message appears only when no visible layer had a matching file.
            if (count == 0)
            {
                MessageBox.Show("所有可见图层均未发现匹配AVL图例文件！", "Avl符号化", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
