/*
 * Gives the visible feature layers of the focus map the symbols from legend files. After the
 * options dialog returns OK, each layer with a matching LayerName.AVL file in the chosen folder
 * gets the first legend in that file as its renderer. That renderer can optionally be rotated by a
 * field. Drawing and events are delayed while the status bar shows progress, and the table of
 * contents and view are refreshed at the end.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.esriSystem;
using System;
using System.Windows.Forms;
namespace GalvaLin
{
    public class btnRepAvl : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public btnRepAvl()
        {
        }

        protected override void OnClick()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            if (pMap.LayerCount <= 0) { return; }

            DlgRepAvl dlg = new DlgRepAvl();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                IStatusBar pColl = ArcMap.Application.StatusBar;
                pColl.set_Message(0, "正在设置图层样式...");
                pColl.ProgressAnimation.Show();
                pColl.PlayProgressAnimation(true);
                // Delaying drawing and events stops each renderer change from causing its own
                // redraw. Both are switched back on before UpdateContents and Refresh.
                pMap.DelayDrawing(true);
                pMap.DelayEvents(true);
                // 读取值
                string pathOfAVL = dlg.tbPathAvl.Text;
                string sRepField = dlg.tbRepField.Text;
                string sRotateField = dlg.cmbFieldAngle.Text;
                this.RenderAllLayersAVL(pMap, pathOfAVL, sRepField, sRotateField);
                pMap.DelayEvents(false);
                pMap.DelayDrawing(false);
                ArcMap.Document.UpdateContents();
                ArcMap.Document.ActiveView.Refresh();
                pColl.PlayProgressAnimation(false);
                pColl.ProgressAnimation.Hide();
                pColl.set_Message(0, "完成样式配置");
            }
        }

        protected override void OnUpdate() 
        {
            IMap pMap = ArcMap.Document.FocusMap;
            this.Enabled = (pMap.LayerCount > 0);
        }

        private void RenderLayerWithAVL(IGeoFeatureLayer pGFLyr, string pathOfAVL, string sRotateField)
        {
            IAVObjectConverter pAVConv = new AVObjectConverterClass();
            // 读取为AVObjectCollection
            pAVConv.ReadObjects(pathOfAVL);
            pAVConv.Reset();

            try
            {
                // 找到第一个图例。
                IAVObject pAVObj = pAVConv.NextObject();
                // Objects before the first one of type Legend are skipped. If there is no legend,
                // the layer keeps its current renderer.
                while (pAVObj != null && pAVObj.Type != "Legend")
                {
                    pAVObj = pAVConv.NextObject();
                }
                // 如果找到，则进行符号化
                if (pAVObj != null)
                {
                    // 转换为图层渲染器
                    IFeatureRenderer pFRender = pAVConv.ConvertLegend(pAVObj);
                    // 符号旋转
                    if (sRotateField == "[空]")
                    {
                        sRotateField = ""; // 设置为空，不做符号旋转
                    } 
                    // Rotation is applied only when a field name remains, the layer has that field
                    // (FindField returns -1 otherwise), and the converted renderer supports
                    // IRotationRenderer2.
                    if (sRotateField.Length > 0 && pGFLyr.FeatureClass.FindField(sRotateField) >= 0)
                    {
                        IRotationRenderer2 pRotSymR = pFRender as IRotationRenderer2;
                        if (pRotSymR != null)
                        {
                            // The field is wrapped as an expression, so M2S_ANGLE becomes
                            // [M2S_ANGLE]. It is set only for the Z axis, using the rotation type
                            // held in pubMap.
                            string expStr = "[" + sRotateField + "]";
                            pRotSymR.SymbolRotation3DRotationTypeZ = pubMap.Type_Rotation;
                            pRotSymR.SetSymbolRotation3DFlags(0, 0, (esriSymbolRotation3DFlags)4);
                            pRotSymR.SetSymbolRotation3DExpressions("", "", expStr);
                        }
                    }
                    // 赋值
                    pGFLyr.Renderer = pFRender;
                }
            }
            catch (Exception pEx)
            {
                MessageBox.Show(pEx.Message);
                LogHelper.WriteLog(pEx.Message, pEx);
                return;
            }
            finally
            {
                // The converter is released in every case, including after the error return.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pAVConv);
            }
        }

        private void RenderAllLayersAVL(IMap pMap, string pathOfAVL, string sRepField, string sRotateField)
        {
            // 针对每个图层匹配图例
            UID pUID = new UIDClass();
            pUID.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";
            int count = 0;
            // The layers are filtered by the UID above and enumerated recursively into group
            // layers.
            IEnumLayer pEnumLyr = pMap.get_Layers(pUID, true);
            pEnumLyr.Reset();
            ILayer pLayer = null;
            while ((pLayer = pEnumLyr.Next()) != null)
            {
                IGeoFeatureLayer pGFLyr = pLayer as IGeoFeatureLayer;
                if (pGFLyr.Valid && pGFLyr.Visible)
                {
                    // The path is built as folder, backslash, layer name and .AVL, so a layer
                    // named Roads in folder X is looked for as X\Roads.AVL.
                    string sAVLFilePath = pathOfAVL + "\\" + pGFLyr.Name + ".AVL";
                    if (System.IO.File.Exists(sAVLFilePath))
                    {
                        // 符号化
                        RenderLayerWithAVL(pGFLyr, sAVLFilePath, sRotateField);
                        // The count goes up for each file found, even if rendering it then fails,
                        // so the message below appears only when no layer had a file.
                        count += 1;
                    }
                }
            }
            if (count == 0)
            {
                MessageBox.Show("未发现匹配AVL图例文件！", "AVL符号化",
                    MessageBoxButtons.OK, MessageBoxIcon.Information );
            }
        }
    }
}
