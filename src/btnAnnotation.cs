/*
 * Labels every valid, visible feature layer in the focus map from a field picked in DlgAnno, using
 * either the Maplex or the basic label engine. OnClick reads the dialog, sets the map's reference
 * scale, switches the map's annotation engine if needed, and then calls AnnotationAllLayers. That
 * method sends each layer to the Maplex or basic builder and hides the layer's own symbols. The
 * builders clone the shared m_pDefaultSym, so it must be set before any of them runs. If the
 * horizontal/vertical field exists, each layer gets four label classes filtered by that field's
 * values 0 to 3. Otherwise it gets one class, which may be rotated by a rotation field.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Geoprocessing;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Maplex;

namespace GalvaLin
{
    public class btnAnnotation : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        /// <summary>
        /// Text symbol chosen in the dialog and assigned in OnClick. Every builder clones it, so
        /// per-class changes such as the Y offset or CJK rotation never touch this shared instance.
        /// If it is still null, the clone throws, and the builder's catch returns null.
        /// </summary>
        private ITextSymbol m_pDefaultSym = null;

        /// <summary>
        /// Builds one Maplex label class for strAnnoField in mode isVert, where 0 to 3 match the
        /// four class names used by LabelLayer_Maplex. It returns null on an empty field name or on
        /// any exception. The rotation field is used only in mode 0 and only when it is non-empty.
        /// Any other isVert value keeps the Maplex default point placement.
        /// </summary>
        private ILabelEngineLayerProperties2 LabelLayer_Maplex_HV(string strAnnoField, int isVert,string strRotationField)
        {
            if (strAnnoField.Length <= 0)
            {
                return null;
            }

            ILabelEngineLayerProperties2 pLabelEngineLayerProperties = new MaplexLabelEngineLayerProperties() as ILabelEngineLayerProperties2;
            try
            {
                // For a field NAME the expression is "[NAME]". Marking it simple lets the engine
                // read the field value directly instead of evaluating a script.
                string strExpr = "[" + strAnnoField + "]";          //读取待标注字段
                pLabelEngineLayerProperties.Expression = strExpr;
                pLabelEngineLayerProperties.IsExpressionSimple = true;
                pLabelEngineLayerProperties.Offset = 0;

                IClone cloneTextSym = (m_pDefaultSym as IClone).Clone();
                ITextSymbol pTextsymbol = cloneTextSym as ITextSymbol;

                //try using with maplex labeling engine
                IMaplexOverposterLayerProperties pMaplexOverposterLayerProperties = new MaplexOverposterLayerProperties();
                ISimpleTextSymbol txtSymBase;
                IMaplexRotationProperties pRotationProperties;
                IMaplexRotationProperties2 pRotationProperties2;
                ICharacterOrientation pCharacterOrientationVert,pCharacterOrientationHori;
                if (isVert == 0) 
                {
                    //横排
                    pMaplexOverposterLayerProperties.PointPlacementMethod = esriMaplexPointPlacementMethod.esriMaplexOffsetFromPoint;
                    if (strRotationField.Length > 0)
                    {
                        txtSymBase = pTextsymbol as ISimpleTextSymbol;
                        // Raises the cloned text by half its size: a size of 12 gives a Y offset
                        // of 6. This happens only when rotation is applied.
                        txtSymBase.YOffset = txtSymBase.Size * 0.5;

                        // Each label's angle is read from strRotationField and interpreted by
                        // pubMap.Type_RotationOfAnno, with the label aligned to that angle.
                        pRotationProperties = new MaplexRotationProperties();
                        pRotationProperties.Enable = true;
                        pRotationProperties.RotationType = pubMap.Type_RotationOfAnno;
                        pRotationProperties.RotationField = strRotationField;
                        pRotationProperties.AlignLabelToAngle = true;
                        // The alignment type is set through a second interface on the same
                        // rotation object, so it must follow the new MaplexRotationProperties
                        // above.
                        pRotationProperties2 = pRotationProperties as IMaplexRotationProperties2;
                        pRotationProperties2.AlignmentType = esriMaplexRotationAlignmentType.esriMaplexAlignToLabelClassAngle;
                        pMaplexOverposterLayerProperties.RotationProperties = pRotationProperties;
                    }
                }
                else if (isVert == 1)
                {
                    //竖排
                    pMaplexOverposterLayerProperties.PointPlacementMethod = esriMaplexPointPlacementMethod.esriMaplexOffsetCurved;
                    // Modes 1 and 3 end up with identical settings in this builder. Mode 2 differs
                    // from them only because it leaves CJK characters unrotated.
                    pCharacterOrientationVert = pTextsymbol as ICharacterOrientation;
                    pCharacterOrientationVert.CJKCharactersRotation = true;
                }
                else if (isVert==2)
                {
                    //横排，简图面向图
                    pMaplexOverposterLayerProperties.PointPlacementMethod = esriMaplexPointPlacementMethod.esriMaplexOffsetCurved;
                }
                else if (isVert == 3)
                {
                    //竖排，简图面向图
                    pMaplexOverposterLayerProperties.PointPlacementMethod = esriMaplexPointPlacementMethod.esriMaplexOffsetCurved;
                    pCharacterOrientationHori = pTextsymbol as ICharacterOrientation;
                    pCharacterOrientationHori.CJKCharactersRotation = true;
                }

                // These settings are shared by all modes: zero offsets in map units, shifting
                // allowed, labels never removed and never stacked.
                pMaplexOverposterLayerProperties.CanShiftPointLabel = true;
                pMaplexOverposterLayerProperties.PrimaryOffset = 0;
                pMaplexOverposterLayerProperties.PrimaryOffsetUnit = esriMaplexUnit.esriMaplexUnitMapUnits;
                pMaplexOverposterLayerProperties.SecondaryOffset = 0;
                pMaplexOverposterLayerProperties.NeverRemoveLabel = true;
                pMaplexOverposterLayerProperties.CanStackLabel = false;

                // More settings go through the version 2 and version 4 interfaces of the same
                // overposter object. The secondary offset is enabled but pinned to 0 by equal
                // minimum and maximum values.
                IMaplexOverposterLayerProperties2 pMaplexOverposterLayerProperties2 = pMaplexOverposterLayerProperties as IMaplexOverposterLayerProperties2;
                pMaplexOverposterLayerProperties2.IsOffsetFromFeatureGeometry = true;
                pMaplexOverposterLayerProperties2.EnableSecondaryOffset = true;
                pMaplexOverposterLayerProperties2.SecondaryOffsetMinimum = 0;
                pMaplexOverposterLayerProperties2.SecondaryOffsetMaximum = 0;

                IMaplexOverposterLayerProperties4 pMaplexOverposterLayerProperties4 = pMaplexOverposterLayerProperties as IMaplexOverposterLayerProperties4;
                // Spaces and line breaks in field values are kept exactly as stored.
                pMaplexOverposterLayerProperties4.RemoveExtraWhiteSpace = false;
                pMaplexOverposterLayerProperties4.RemoveExtraLineBreaks = false;

                pLabelEngineLayerProperties.Symbol = pTextsymbol;
                // The returned object also implements IAnnotateLayerProperties, which is the
                // interface callers cast it to before adding it to a layer.
                pLabelEngineLayerProperties.OverposterLayerProperties = pMaplexOverposterLayerProperties as IOverposterLayerProperties;
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user and logged. The null return makes callers skip
                // this label class instead of adding a half-built one.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                LogHelper.WriteLog(ex.Message, ex);
                return null;
            }

            return pLabelEngineLayerProperties;
        }

        /// <summary>
        /// Replaces a layer's label classes with Maplex classes. A null layer or a missing label
        /// field returns before Clear, so the layer keeps whatever label classes it already had.
        /// </summary>
        private void LabelLayer_Maplex(IGeoFeatureLayer pGFLyr, string strAnnoField,string strFieldVert,string strRotationField)
        {
            if (pGFLyr == null)
            {
                return;
            }

            int iFieldIndex = pGFLyr.FeatureClass.FindField(strAnnoField);          //查找待标注字段
            if (iFieldIndex == -1)
            {
                return;
            }

            //属性注释集合
            IAnnotateLayerPropertiesCollection pAnnLyrs = pGFLyr.AnnotationProperties;
            // Clearing first keeps repeated runs from piling up duplicate classes in the
            // collection.
            pAnnLyrs.Clear();

            int iFieldVert = pGFLyr.FeatureClass.FindField(strFieldVert);              //查找横竖排判定字段
            int iFieldRotate= pGFLyr.FeatureClass.FindField(strRotationField);          
            // With no horizontal/vertical field, the layer gets one class with no where clause, so
            // every feature is labelled.
            if (iFieldVert < 0)
            {
                //只有一种横排注记方式
                if (iFieldRotate < 0)
                {
                    // An empty rotation name makes LabelLayer_Maplex_HV skip its rotation block.
                    // Apart from this, the two branches pass identical arguments.
                    strRotationField = "";
                    ILabelEngineLayerProperties2 pLabelEngineLayerProperties = LabelLayer_Maplex_HV(strAnnoField, 0, strRotationField);
                    if (pLabelEngineLayerProperties != null)
                    {
                        IAnnotateLayerProperties pAnnLyrProps = pLabelEngineLayerProperties as IAnnotateLayerProperties;
                        pAnnLyrs.Add(pAnnLyrProps);
                    }
                }
                else
                { 
                    ILabelEngineLayerProperties2 pLabelEngineLayerProperties = LabelLayer_Maplex_HV(strAnnoField, 0, strRotationField);
                    if (pLabelEngineLayerProperties != null)
                    {
                        IAnnotateLayerProperties pAnnLyrProps = pLabelEngineLayerProperties as IAnnotateLayerProperties;
                        pAnnLyrs.Add(pAnnLyrProps);
                    }
                }
            }
            else
            {
                // Clears the rotation name when the rotation field is missing, so the mode 0 class
                // below is built without rotation.
                if (iFieldRotate < 0)
                {
                    strRotationField = "";
                }
                //横排注记
                ILabelEngineLayerProperties2 pLabelEngineLayerProperties1 = LabelLayer_Maplex_HV(strAnnoField, 0,strRotationField);
                if (pLabelEngineLayerProperties1 != null)
                {
                    IAnnotateLayerProperties pAnnLyrProps1 = pLabelEngineLayerProperties1 as IAnnotateLayerProperties;
                    pAnnLyrProps1.WhereClause = strFieldVert + "= 0";
                    pAnnLyrProps1.Class = "横排";
                    pAnnLyrs.Add(pAnnLyrProps1);
                }

                //竖排注记
                ILabelEngineLayerProperties2 pLabelEngineLayerProperties2 = LabelLayer_Maplex_HV(strAnnoField, 1,strRotationField);
                if (pLabelEngineLayerProperties2 != null)
                {
                    IAnnotateLayerProperties pAnnLyrProps2 = pLabelEngineLayerProperties2 as IAnnotateLayerProperties;
                    pAnnLyrProps2.WhereClause = strFieldVert + "= 1";
                    pAnnLyrProps2.Class = "竖排";
                    pAnnLyrs.Add(pAnnLyrProps2);
                }

                //横排注记，简图面向图
                ILabelEngineLayerProperties2 pLabelEngineLayerProperties3 = LabelLayer_Maplex_HV(strAnnoField, 2, strRotationField);
                if (pLabelEngineLayerProperties3 != null)
                {
                    IAnnotateLayerProperties pAnnLyrProps3 = pLabelEngineLayerProperties3 as IAnnotateLayerProperties;
                    pAnnLyrProps3.WhereClause = strFieldVert + "= 2";
                    pAnnLyrProps3.Class = "版面横排";
                    pAnnLyrs.Add(pAnnLyrProps3);
                }

                //竖排注记，简图面向图
                ILabelEngineLayerProperties2 pLabelEngineLayerProperties4 = LabelLayer_Maplex_HV(strAnnoField, 3, strRotationField);
                if (pLabelEngineLayerProperties4 != null)
                {
                    IAnnotateLayerProperties pAnnLyrProps4 = pLabelEngineLayerProperties4 as IAnnotateLayerProperties;
                    pAnnLyrProps4.WhereClause = strFieldVert + "= 3";
                    pAnnLyrProps4.Class = "版面竖排";
                    pAnnLyrs.Add(pAnnLyrProps4);
                }
            }
        }

        /// <summary>
        /// Finds all annotation layers, including those inside group layers. For each annotation
        /// feature class it reads only the first relationship class and deletes that class's origin
        /// class dataset. Classes with no relationship class are left alone.
        /// </summary>
        private void DeleteOldAnnotationLayers(IMap pMap)
        {
            //从地图中查找所有的注记图层
            UIDClass pUID = new UIDClass();
            pUID.Value = "{4AEDC069-B599-424B-A374-49602ABAD308}";     //IAnnotationLayer uid
            IEnumLayer pAnnoLayers = pMap.get_Layers((UID)pUID, true);
            pAnnoLayers.Reset();
            ILayer pLayer = null;
            while ((pLayer = pAnnoLayers.Next()) != null)
            {
                if (pLayer is IFeatureLayer)
                {
                    IFeatureClass pFC = ((IFeatureLayer)pLayer).FeatureClass;
                    if (pFC.FeatureType == esriFeatureType.esriFTAnnotation)
                    {
                        IEnumRelationshipClass pEnumRel = pFC.get_RelationshipClasses(esriRelRole.esriRelRoleAny);
                        pEnumRel.Reset();
                        IRelationshipClass pRelClass = pEnumRel.Next();
                        if (pRelClass != null)
                        {
                            IObjectClass pBaseFeatClass = pRelClass.OriginClass;
                            IDataset pDS = pBaseFeatClass as IDataset;
                            // IDataset.Delete removes the dataset from its workspace, not just its
                            // layer from the map.
                            pDS.Delete();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets each annotation class's alias to the alias of the origin class in its first
        /// relationship class. Every feature layer in the enumeration must have a relationship
        /// class, because pRelClass is used without a null check.
        /// </summary>
        private void ChangeAnnotationLayerAliasName(IEnumLayer pAnnoLayers)
        {
            pAnnoLayers.Reset();
            ILayer pLayer=null;
            while((pLayer=pAnnoLayers.Next())!=null)
            {
                if (pLayer is IFeatureLayer)
                {
                    IFeatureClass pFC = ((IFeatureLayer)pLayer).FeatureClass;
                    IEnumRelationshipClass pEnumRel = pFC.get_RelationshipClasses(esriRelRole.esriRelRoleAny);
                    pEnumRel.Reset();
                    IRelationshipClass pRelClass = pEnumRel.Next();
                    IObjectClass pBaseFeatClass = pRelClass.OriginClass;
                    IClassSchemaEdit pClassSchemaEdit = (IClassSchemaEdit)pFC;
                    // AlterAliasName changes the schema stored in the geodatabase, not just the
                    // layer's display name.
                    pClassSchemaEdit.AlterAliasName(pBaseFeatClass.AliasName);
                }
            }
        }

        /// <summary>
        /// Writes the labels of valid, visible, label-displaying layers into database annotation
        /// classes inside each layer's feature dataset. It then renames those classes and adds
        /// their layers to the map. A progress dialog linked to a cancel tracker runs during the
        /// conversion.
        /// </summary>
        private void ConvertAnnotationLayers(IMap pMap, string strAnnoField)
        {
            //将注记输出到数据库
            ITrackCancel pTrackCancel = new CancelTrackerClass();
            IProgressDialogFactory pProDialogFactory = new ESRI.ArcGIS.Framework.ProgressDialogFactoryClass();
            int hWnd = ArcMap.Application.hWnd;
            IStepProgressor pStepPro = pProDialogFactory.Create(pTrackCancel, hWnd);
            pStepPro.MinRange = Int32.MinValue;
            pStepPro.MaxRange = Int32.MaxValue;
            pStepPro.StepValue = 1;
            IProgressDialog2 pProDialog2 = (IProgressDialog2)pStepPro;
            pProDialog2.CancelEnabled = true;
            pProDialog2.Description = "正在将注释信息存入数据库...";
            pProDialog2.Title = "存储注释信息";
            pProDialog2.Animation = esriProgressAnimationTypes.esriProgressGlobe;

            //converting map to annotation
            IConvertLabelsToAnnotation pConvertLabelsToAnnotation = new ConvertLabelsToAnnotationClass();
            // Database storage of all features is chosen here. The tracker passed in lets the
            // dialog's cancel button stop the conversion.
            pConvertLabelsToAnnotation.Initialize(pMap, esriAnnotationStorageType.esriDatabaseAnnotation, esriLabelWhichFeatures.esriAllFeatures, true, pTrackCancel, null);
            // The class name is the source dataset name plus this suffix. Dataset Roads with field
            // NAME gives RoadsNAME; with an empty field name it gives Roads_Anno.
            string strAnnoClassSuf = "_Anno";
            if (strAnnoField.Length > 0)
            {
                strAnnoClassSuf = strAnnoField;
            }
            try
            {
                UIDClass pUID = new UIDClass();
                pUID.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";        //IFeatureLayer uid
                IEnumLayer pEnumlayer = pMap.get_Layers((UID)pUID, true);
                pEnumlayer.Reset();
                ILayer pLayer = null;
                while ((pLayer = pEnumlayer.Next()) != null)
                {
                    IGeoFeatureLayer pGFLyr = pLayer as IGeoFeatureLayer;
                    if (pGFLyr.Valid && pGFLyr.Visible && pGFLyr.DisplayAnnotation)
                    {
                        IFeatureClass pFC = pGFLyr.FeatureClass;
                        IFeatureDataset pFDS = pFC.FeatureDataset;
                        // The workspace comes from the feature class's feature dataset, and the
                        // new annotation class is created inside that same dataset.
                        IFeatureWorkspace pFWS = pFDS.Workspace as IFeatureWorkspace;
                        string ipFCName = ((IDataset)pFC).Name + strAnnoClassSuf;
                        pConvertLabelsToAnnotation.AddFeatureLayer(pGFLyr, ipFCName, pFWS, pFDS, true, false, false, true, true, "");
                        //deal with progress
                        pStepPro.Step();
                    }
                }

                // Conversion starts only after every qualifying layer is queued. Aliases are
                // changed before the annotation layers are added to the map.
                pConvertLabelsToAnnotation.ConvertLabels();
                ChangeAnnotationLayerAliasName(pConvertLabelsToAnnotation.AnnoLayers);
                pMap.AddLayers(pConvertLabelsToAnnotation.AnnoLayers, true);
            }
            catch
            {
                // On failure the converter's own ErrorInfo is shown and the tracker is cancelled.
                // The exception is not rethrown, so the cleanup below still runs.
                System.Windows.Forms.MessageBox.Show(pConvertLabelsToAnnotation.ErrorInfo);
                pTrackCancel.Cancel();
            }

            //deal with progresses,close the dialog
            pStepPro = null;
            // Hides the dialog and releases the COM objects created here, on both the success path
            // and the failure path.
            pProDialog2.HideDialog();
            pProDialog2 = null;
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pConvertLabelsToAnnotation);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pTrackCancel);
            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(pProDialogFactory);
        
        }

        /// <summary>
        /// Replaces the layer's renderer with a single-symbol renderer whose character marker has
        /// size 1 and a null color, so the features themselves draw nothing visible while their
        /// labels still show.
        /// </summary>
        private void HideAnnotationSymbol(IGeoFeatureLayer pGFLyr)
        {
            //set symbol of the feature layer to hide the annotation label
            IRgbColor pColor = new RgbColor();
            pColor.NullColor = true;

            stdole.IFontDisp pFontDisp = new stdole.StdFont() as stdole.IFontDisp;
            pFontDisp.Name = "ESRI Default Marker";
            pFontDisp.Size = 1;

            ICharacterMarkerSymbol pCS = new CharacterMarkerSymbol();
            pCS.Angle = 0;
            pCS.Size = 1;
            pCS.XOffset = 0;
            pCS.YOffset = 0;
            pCS.CharacterIndex = 32;
            pCS.Color = pColor;
            pCS.Font = pFontDisp;

            ISimpleRenderer simpleRenderer = new SimpleRenderer();
            simpleRenderer.Symbol = pCS as ESRI.ArcGIS.Display.ISymbol;
            pGFLyr.Renderer = simpleRenderer as IFeatureRenderer;
            // Matches the renderer's property page to the simple renderer, so the layer's
            // symbology tab opens on the single-symbol page.
            IRendererPropertyPage pSymPropPage = new SingleSymbolPropertyPage();
            pGFLyr.RendererPropertyPageClassID = pSymPropPage.ClassID;
            
        }

        public btnAnnotation()
        {
        }

        /// <summary>
        /// Basic-engine counterpart of LabelLayer_Maplex_HV. It returns null on an empty field name
        /// or on any exception, and it keeps one label per name and generates unplaced labels.
        /// </summary>
        private ILabelEngineLayerProperties LabelLayer_Basic_HV(string strAnnoField, int isVert)
        {
            //txtSymbol
            if (strAnnoField.Length <= 0)
            {
                return null;
            }

            ILabelEngineLayerProperties pLabelEngineLayerProperties = new LabelEngineLayerProperties();
            try
            {
                string strExpr = "[" + strAnnoField + "]";          //读取待标注字段
                pLabelEngineLayerProperties.Expression = strExpr;
                pLabelEngineLayerProperties.IsExpressionSimple = true;
                //basicOverposter
                IBasicOverposterLayerProperties4 pOverposterLayerProps = new BasicOverposterLayerProperties() as IBasicOverposterLayerProperties4;
                pOverposterLayerProps.NumLabelsOption = esriBasicNumLabelsOption.esriOneLabelPerName;
                pOverposterLayerProps.GenerateUnplacedLabels = true;

                IClone cloneTextSym = (m_pDefaultSym as IClone).Clone();
                ITextSymbol pTextSym = cloneTextSym as ITextSymbol;
                // Modes 0 and 2 place labels around the point with only one position given
                // priority 1: above right for mode 0 and below right for mode 2. A zero priority
                // rules a position out.
                if (isVert == 0)
                {
                    //横排
                    pOverposterLayerProps.PointPlacementMethod = esriOverposterPointPlacementMethod.esriAroundPoint;
                    IPointPlacementPriorities pPriorities = new PointPlacementPriorities();
                    pPriorities.AboveLeft = 0;
                    pPriorities.AboveCenter = 0;
                    pPriorities.CenterLeft = 0;
                    pPriorities.CenterRight = 0;
                    pPriorities.BelowLeft = 0;
                    pPriorities.BelowCenter = 0;
                    pPriorities.AboveRight = 1;
                    pPriorities.BelowRight = 0;

                    pOverposterLayerProps.PointPlacementPriorities = pPriorities;
                }
                else if (isVert == 1)
                {
                    //竖排
                    pOverposterLayerProps.PointPlacementMethod = esriOverposterPointPlacementMethod.esriSpecifiedAngles;
                    // Modes 1 and 3 share identical settings: a single fixed placement angle of
                    // 270 degrees.
                    double[] angles = { 270 };
                    pOverposterLayerProps.PointPlacementAngles = angles;
                }
                else if (isVert == 2)
                {
                    //横排简图面向图
                    pOverposterLayerProps.PointPlacementMethod = esriOverposterPointPlacementMethod.esriAroundPoint;
                    IPointPlacementPriorities pPriorities = new PointPlacementPriorities();
                    pPriorities.AboveLeft = 0;
                    pPriorities.AboveCenter = 0;
                    pPriorities.CenterLeft = 0;
                    pPriorities.CenterRight = 0;
                    pPriorities.BelowLeft = 0;
                    pPriorities.BelowCenter = 0;
                    pPriorities.AboveRight = 0;
                    pPriorities.BelowRight = 1;
                    pOverposterLayerProps.PointPlacementPriorities = pPriorities;
                }
                else if (isVert == 3)
                {
                    //竖排简图面向图
                    pOverposterLayerProps.PointPlacementMethod = esriOverposterPointPlacementMethod.esriSpecifiedAngles;
                    double[] angles = { 270 };
                    pOverposterLayerProps.PointPlacementAngles = angles;
                }

                IOverposterLayerProperties2 pOverposterLayerProps2 = pOverposterLayerProps as IOverposterLayerProperties2;
                pOverposterLayerProps2.TagUnplaced = false;
                pLabelEngineLayerProperties.Symbol = pTextSym;
                pLabelEngineLayerProperties.BasicOverposterLayerProperties = pOverposterLayerProps as IBasicOverposterLayerProperties;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                LogHelper.WriteLog(ex.Message, ex);
                return null;
            }

            return pLabelEngineLayerProperties;
        }

        /// <summary>
        /// Builds one basic-engine class that places each label at the angle read from
        /// strFieldRotation, interpreted by pubMap.Type_RotationOfAnno. It returns null if either
        /// field name is empty or if any step throws.
        /// </summary>
        private ILabelEngineLayerProperties LabelLayer_Basic_Rotation(string strAnnoField, string strFieldRotation)
        {
            //txtSymbol
            if (strAnnoField.Length <= 0)
            {
                return null;
            }
            if (strFieldRotation.Length <= 0)
            {
                return null;
            }

            ILabelEngineLayerProperties pLabelEngineLayerProperties = new LabelEngineLayerProperties();
            try
            {
                string strExpr = "[" + strAnnoField + "]";          //读取待标注字段
                pLabelEngineLayerProperties.Expression = strExpr;
                pLabelEngineLayerProperties.IsExpressionSimple = true;
                //basicOverposter
                IBasicOverposterLayerProperties4 pOverposterLayerProps = new BasicOverposterLayerProperties() as IBasicOverposterLayerProperties4;
                pOverposterLayerProps.NumLabelsOption = esriBasicNumLabelsOption.esriOneLabelPerName;
                pOverposterLayerProps.GenerateUnplacedLabels = true;
                pOverposterLayerProps.PointPlacementMethod = esriOverposterPointPlacementMethod.esriRotationField; 
                //rotation
                pOverposterLayerProps.RotationType = pubMap.Type_RotationOfAnno;
                pOverposterLayerProps.RotationField = strFieldRotation;
                // With this false, labels are not set perpendicular to the angle from the field.
                pOverposterLayerProps.PerpendicularToAngle = false;

                IOverposterLayerProperties2 pOverposterLayerProps2 = pOverposterLayerProps as IOverposterLayerProperties2;
                pOverposterLayerProps2.TagUnplaced = false;
                pLabelEngineLayerProperties.Symbol = (m_pDefaultSym as IClone).Clone() as ITextSymbol;
                pLabelEngineLayerProperties.BasicOverposterLayerProperties = pOverposterLayerProps as IBasicOverposterLayerProperties;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                LogHelper.WriteLog(ex.Message, ex);
                return null;
            }

            return pLabelEngineLayerProperties;
        }

        /// <summary>
        /// Replaces a layer's label classes with basic-engine classes. Unlike the Maplex version,
        /// the horizontal/vertical field wins outright: when it exists, rotation is ignored.
        /// Otherwise the rotation field gives one rotated class, and with neither field there is
        /// one horizontal class. A null layer or a missing label field returns before Clear.
        /// </summary>
        private void LabelLayer_Basic(IGeoFeatureLayer pGFLyr, string strAnnoField, string strFieldVert,string strRotationField)
        { 
            //属性注释集合
            if (pGFLyr == null)
            {
                return;
            }

            int iFieldIndex = pGFLyr.FeatureClass.FindField(strAnnoField);          //查找待标注字段
            if(iFieldIndex==-1)
            {
                return;
            }

            //属性注释集合
            IAnnotateLayerPropertiesCollection pAnnLyrs = pGFLyr.AnnotationProperties;
            // Clearing first keeps repeated runs from piling up duplicate classes.
            pAnnLyrs.Clear();

            int iFieldVert = pGFLyr.FeatureClass.FindField(strFieldVert);              //查找横竖排判定字段
            int iFieldRotate=pGFLyr.FeatureClass.FindField(strRotationField);
            if(iFieldVert>=0)
            {
                //横排
                ILabelEngineLayerProperties pLabelEngineLayerProperties = LabelLayer_Basic_HV(strAnnoField,0);
                if (pLabelEngineLayerProperties != null)
                {
                    IAnnotateLayerProperties pAnnLyrProps = pLabelEngineLayerProperties as IAnnotateLayerProperties;
                    // For a field VERT the four clauses read "VERT= 0" to "VERT= 3". Features with
                    // other values or nulls get no label.
                    pAnnLyrProps.WhereClause = strFieldVert + "= 0";
                    pAnnLyrProps.Class = "横排";
                    pAnnLyrs.Add(pAnnLyrProps);
                }

                //竖排
                ILabelEngineLayerProperties pLabelEngineLayerProperties1 = LabelLayer_Basic_HV(strAnnoField, 1);
                if (pLabelEngineLayerProperties1 != null)
                {
                    IAnnotateLayerProperties pAnnLyrProps1 = pLabelEngineLayerProperties1 as IAnnotateLayerProperties;
                    pAnnLyrProps1.WhereClause = strFieldVert + "= 1";
                    pAnnLyrProps1.Class = "竖排";
                    pAnnLyrs.Add(pAnnLyrProps1);
                }

                //横排,简图面向图
                ILabelEngineLayerProperties pLabelEngineLayerProperties2 = LabelLayer_Basic_HV(strAnnoField, 2);
                if (pLabelEngineLayerProperties2 != null)
                {
                    IAnnotateLayerProperties pAnnLyrProps2 = pLabelEngineLayerProperties2 as IAnnotateLayerProperties;
                    pAnnLyrProps2.WhereClause = strFieldVert + "= 2";
                    pAnnLyrProps2.Class = "版面横排";
                    pAnnLyrs.Add(pAnnLyrProps2);
                }

                //竖排,简图，面向图
                ILabelEngineLayerProperties pLabelEngineLayerProperties3 = LabelLayer_Basic_HV(strAnnoField, 3);
                if (pLabelEngineLayerProperties3 != null)
                {
                    IAnnotateLayerProperties pAnnLyrProps3 = pLabelEngineLayerProperties3 as IAnnotateLayerProperties;
                    pAnnLyrProps3.WhereClause = strFieldVert + "= 3";
                    pAnnLyrProps3.Class = "版面竖排";
                    pAnnLyrs.Add(pAnnLyrProps3);
                }
            }
            else if(iFieldRotate>=0)
            {
                ILabelEngineLayerProperties pLabelEngineLayerProperties = LabelLayer_Basic_Rotation(strAnnoField, strRotationField);
                if (pLabelEngineLayerProperties != null)
                {
                    IAnnotateLayerProperties pAnnLyrProps = pLabelEngineLayerProperties as IAnnotateLayerProperties;
                    pAnnLyrs.Add(pAnnLyrProps);
                }
            }
            else
            {
                ILabelEngineLayerProperties pLabelEngineLayerProperties = LabelLayer_Basic_HV(strAnnoField, 0);
                if (pLabelEngineLayerProperties != null)
                {
                    IAnnotateLayerProperties pAnnLyrProps = pLabelEngineLayerProperties as IAnnotateLayerProperties;
                    pAnnLyrs.Add(pAnnLyrProps);
                }
            }
        }

        /// <summary>
        /// Visits every feature layer, including those inside group layers, with the same layer UID
        /// used in ConvertAnnotationLayers. Each layer that is labelled is counted, and a message
        /// appears when none were.
        /// </summary>
        private void AnnotationAllLayers(IMap pMap, string strLabelEngine, string strAnnoField,string strVertField,string strRotationField)
        {
            //Annotation
            UIDClass pFeatUID = new UIDClass();
            pFeatUID.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";
            int iFindResult = 0;
            IEnumLayer pEnumLayer = pMap.get_Layers(pFeatUID, true);
            pEnumLayer.Reset();
            ILayer pLyr = null;
            while ((pLyr = pEnumLayer.Next()) != null)
            {
                IGeoFeatureLayer pGFLyr = pLyr as IGeoFeatureLayer;
                if (pGFLyr.Valid && pGFLyr.Visible)
                {
                    IFeatureClass pFC = pGFLyr.FeatureClass;
                    if (pFC.FindField(strAnnoField) >= 0)
                    {
                        // The engine is picked by looking for "Maplex" in the combo text.
                        // ChangeMaplexEngine uses the same test, so the label classes built here
                        // match the engine the map now uses.
                        if (strLabelEngine.Contains("Maplex"))
                        {
                            LabelLayer_Maplex(pGFLyr, strAnnoField,strVertField,strRotationField);
                        }
                        else
                        {
                            LabelLayer_Basic(pGFLyr, strAnnoField, strVertField, strRotationField);
                        }
                        //去掉图层本身的原始符号
                        HideAnnotationSymbol(pGFLyr);
                        //设置显示注记
                        pGFLyr.DisplayAnnotation = true;
                        iFindResult += 1;
                    }
                }
            }

            if(iFindResult==0)
            {
                System.Windows.Forms.MessageBox.Show("所有可标注图层中均未发现待标注字段[" + strAnnoField + "]！", "智能标注", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// pAnnotateMap holds the engine as it was before any switch, so both tests read the
        /// original engine's name. For example, a basic engine with "Maplex" chosen switches to
        /// Maplex, and the second test stays false. At most one switch happens, and none when the
        /// map already uses the chosen engine.
        /// </summary>
        private void ChangeMaplexEngine(IMap pMap,string strLabelEngine)
        {
            //标注引擎切换
            IAnnotateMap pAnnotateMap = pMap.AnnotationEngine;
            if (!pAnnotateMap.Name.Contains("Maplex"))
            {
                if (strLabelEngine.Contains("Maplex"))
                {
                    IMaplexAnnotateMap pMaplexAnnotateMap = new MaplexAnnotateMap();
                    pMap.AnnotationEngine = pMaplexAnnotateMap as IAnnotateMap;
                }
            }
            if (pAnnotateMap.Name.Contains("Maplex"))
            {
                if(!strLabelEngine.Contains("Maplex"))
                {
                    IAnnotateMap pAnnotateMap1 = new AnnotateMapClass();
                    pMap.AnnotationEngine = pAnnotateMap1;
                }
            }
        }

        protected override void OnClick()
        {
            IMap pCurrentMap = ArcMap.Document.FocusMap;

            // Returns early on an empty map. OnUpdate also disables the button in that case.
            if (pCurrentMap.LayerCount <= 0)
            {
                return;
            }

            DlgAnno dlgOption = new DlgAnno();
            // Nothing changes unless the dialog returns OK.
            if (dlgOption.ShowOption(pCurrentMap) == System.Windows.Forms.DialogResult.OK)
            {
                //进度条
                IStatusBar pStatusBar = ArcMap.Application.StatusBar;
                pStatusBar.set_Message(0, "正在设置注释样式...");
                pStatusBar.ProgressAnimation.Show();
                pStatusBar.PlayProgressAnimation(true);

                // Drawing and events are held back while many layers change, then released and
                // followed by one refresh.
                pCurrentMap.DelayDrawing(true);
                pCurrentMap.DelayEvents(true);


                // Must be assigned before AnnotationAllLayers, because every label builder clones
                // this symbol.
                m_pDefaultSym = dlgOption.pDefaultSym;          //默认符号
                string strScale = dlgOption.cmbScale.Text;      //读取比例尺
                string strScaleValue = "1";
                // For "1:5000" the colon is at index 1, so the scale becomes 5000. Text without a
                // colon, or with the colon first, keeps the value "1".
                int iPos = strScale.IndexOf(":");
                if (iPos > 0)
                {
                    strScaleValue = strScale.Substring(iPos + 1);
                }
                pCurrentMap.ReferenceScale = Convert.ToDouble(strScaleValue);       //参考比例尺
                string strLabelEngine = dlgOption.cmbEngine.Text;                   //标注引擎

                // The engine is switched before labelling so the new label classes belong to the
                // engine that will draw them.
                ChangeMaplexEngine(pCurrentMap, strLabelEngine);                    //标注引擎切换。必要时候进行切换
                string strAnnoField = dlgOption.cmbAnnField.Text;                   //待标注字段
                string strAnnoFieldVert = dlgOption.cmbFieldVert.Text;              //横竖排定位字段
                string strAnnoFieldRotation = dlgOption.cmbFieldRotate.Text;        //方位角字段
                AnnotationAllLayers(pCurrentMap,strLabelEngine, strAnnoField, strAnnoFieldVert, strAnnoFieldRotation);  //标注可标注图层

                pCurrentMap.DelayEvents(false);
                pCurrentMap.DelayDrawing(false);
                ArcMap.Document.ActiveView.Refresh();

                //停止进度条
                pStatusBar.PlayProgressAnimation(false);
                pStatusBar.ProgressAnimation.Hide();
                pStatusBar.set_Message(0, "完成自动注释");
            }
        }
        #region Overrides
        protected override void OnUpdate()
        {
            IMap pCurrentMap = ArcMap.Document.FocusMap;
            // Enabled is re-evaluated on every UI update, so the button turns on as soon as the
            // focus map has at least one layer.
            Enabled = pCurrentMap.LayerCount > 0;
        }
        #endregion
    }
}
