/*
 * Collects the code field and an optional rotation-angle field for code-based symbolization.
 * OK stores the rotation type in pubMap.Type_Rotation and refuses an empty code field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Printing;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;

using ESRI.ArcGIS.Framework;

using ESRI.ArcGIS.esriSystem;
using System.Runtime.InteropServices;

namespace GalvaLin
{
    public partial class DlgRepCode : Form
    {
        private Dictionary<string, string> dicMarkSymbol;
        private Dictionary<string, string> dicLineSymbol;
        private Dictionary<string, string> dicFillSymbol;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
        private int LVM_SETICONSPACING = 0x1035;	//LVM_SETICONSPACING 

        public DlgRepCode( Dictionary<string,string> dicMark,Dictionary<string,string> dicLine, Dictionary<string,string> dicFill)
        {
            InitializeComponent();

            dicMarkSymbol = dicMark;
            dicLineSymbol = dicLine;
            dicFillSymbol = dicFill;
        }
      
        private void DlgRep_Load(object sender, EventArgs e)
        {
            // A nonzero dongle status leaves the angle box disabled, showing its default "[空]".
            if (DogCheck.CheckDogStatus() > 0u)
            {
                this.cmbFieldAngle.Enabled = false;
            }

            if (pubMap.Type_Rotation == esriSymbolRotationType.esriRotateSymbolGeographic)
            {
                radioRotationGeo.Checked = true;
            }
            else
            {
                radioRotationArith.Checked = true;
            }
            
           
            toolStripCmbType.SelectedIndex = 0;

            //紧凑型布局显示 
            SendMessage(listGlyphs.Handle, LVM_SETICONSPACING, 0, (int)((84 << 16) | 72)); 
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The rotation mode is written back to pubMap before the code field is checked, so it
            // sticks even when the empty-field message returns without closing the dialog.
            if (radioRotationGeo.Checked)
            {
                pubMap.Type_Rotation =esriSymbolRotationType.esriRotateSymbolGeographic;
            }
            else
            {
                pubMap.Type_Rotation = esriSymbolRotationType.esriRotateSymbolArithmetic;
            }
           

            // An empty code field keeps the dialog open; DialogResult is set only once this check
            // passes.
            if (tbRepField.Text.Length <= 0)
            {
                MessageBox.Show("参数编码字段不能为空！", "编码字段", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The three dictionaries belong to the caller and are shared with it by reference, so
            // clearing them here empties the caller's match rules. That happens whenever
            // CheckDogStatus returns a value above zero, the same condition that blocks loading in
            // toolStripBtnLoad_Click.
            if ( pubMap.CheckDogStatus()>0)
            {
                this.dicMarkSymbol.Clear();
                this.dicLineSymbol.Clear();
                this.dicFillSymbol.Clear();
            }

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Reads the MarkSymbols, LineSymbols and FillSymbols sections of an INI-style match file
        /// into the shared dictionaries, mapping each key to a target symbol name.
        /// </summary>
        private void LoadMatchFile(string strMatchPath)
        {
            IniFileHelper iniFile = new IniFileHelper(strMatchPath);

            StringBuilder sb = new StringBuilder(50);

            //子图符号
            dicMarkSymbol.Clear();
            List<string> keysPoint = iniFile.ReadKeys("MarkSymbols");
            for (int i = 0; i < keysPoint.Count; i++)
            {
                // The buffer is reused for every key and caps each value at its 50-character
                // capacity. Where a key has no value the default "Pingo" is stored.
                iniFile.GetIniString("MarkSymbols", keysPoint[i], "Pingo", sb, sb.Capacity);
                // For a key that repeats within a section, only the first value is kept.
                if (!dicMarkSymbol.ContainsKey(keysPoint[i]))
                {
                    dicMarkSymbol.Add(keysPoint[i], sb.ToString());
                }
            }

            //线型符号
            dicLineSymbol.Clear();
            List<string> keysLine = iniFile.ReadKeys("LineSymbols");
            for (int i = 0; i < keysLine.Count; i++)
            {
                iniFile.GetIniString("LineSymbols", keysLine[i], "Pingo", sb, sb.Capacity);
                if ( !dicLineSymbol.ContainsKey(keysLine[i]))
                {
                    dicLineSymbol.Add(keysLine[i], sb.ToString());
                }
            }

            //图案符号
            dicFillSymbol.Clear();
            List<string> keysFill = iniFile.ReadKeys("FillSymbols");
            for (int i = 0; i < keysFill.Count; i++)
            {
                iniFile.GetIniString("FillSymbols", keysFill[i], "Pingo", sb, sb.Capacity);
                if ( !dicFillSymbol.ContainsKey(keysFill[i]))
                {
                    dicFillSymbol.Add(keysFill[i], sb.ToString());
                }
            }

        }

        /// <summary>
        /// Renders a gallery item into a new bitmap through a GDI device context. The HDC has to be
        /// released before the Graphics object is disposed. The caller owns the returned bitmap.
        /// </summary>
        private Bitmap PreviewSymbol(IStyleGalleryClass pStyleGalleryClass, object galleryItem, int imgWidth, int imgHeight)
        {
            Bitmap bmpPreview = new Bitmap(imgWidth, imgHeight);
            Graphics graphics = Graphics.FromImage(bmpPreview);
            tagRECT exportRECT = new tagRECT();
            exportRECT.right = bmpPreview.Width;
            exportRECT.bottom = bmpPreview.Height;
            IntPtr hdc = graphics.GetHdc();
            // The rectangle starts at 0,0, so the preview fills the whole bitmap.
            pStyleGalleryClass.Preview(galleryItem, (int)hdc, ref exportRECT);
            graphics.ReleaseHdc(hdc);
            graphics.Dispose();
            return bmpPreview;
        }
        /// <summary>
        /// 获取指定符号库中指定名称的符号
        /// </summary>
        private ISymbol GetSymbol(IStyleGallery pStyleGaller, string sGalleryClassName, string symbolName)
        {
            try
            {
                ISymbol pSym = null;
                IEnumStyleGalleryItem pEnumStyleGalleryItem = null;
                IStyleGalleryItem pStyleGalleryItem = null;
                IStyleGalleryClass pStyleGalleryClass = null;
                

                // Scans the gallery classes for the one named sGalleryClassName, then walks its
                // items for the first whose name equals symbolName. Returns null when nothing
                // matches or when any exception is thrown.
                for (int i = 0; i < pStyleGaller.ClassCount; i++)
                {
                    if (pSym != null)
                    {
                        break;
                    }

                    pStyleGalleryClass = pStyleGaller.get_Class(i);
                    if (pStyleGalleryClass.Name != sGalleryClassName)
                    {
                        continue;
                    }

                    pEnumStyleGalleryItem = pStyleGaller.get_Items(sGalleryClassName, "", "");

                    pEnumStyleGalleryItem.Reset();
                    pStyleGalleryItem = pEnumStyleGalleryItem.Next();

                    while (pStyleGalleryItem != null)
                    {
                        if (pStyleGalleryItem.Name == symbolName)
                        {
                             pSym = pStyleGalleryItem.Item as ISymbol;
                            break;
                        }
                        else
                        {
                            pStyleGalleryItem = pEnumStyleGalleryItem.Next();
                        }
                    }
                    if (pSym != null)
                    {
                        break;
                    }
                }

                Marshal.ReleaseComObject(pEnumStyleGalleryItem);
                Marshal.ReleaseComObject(pStyleGalleryClass);
                return pSym;
            }
            catch (Exception )
            {
                return null;
            }

        }

        /// <summary>
        /// 加载符号库符号到ListView
        /// </summary>
        private void listSymbolGallery(string strSymbolType)
        {
            ListViewItem lvItem = null;
            this.imageListLarge.Images.Clear();
            this.listGlyphs.Items.Clear();
            
            IStyleGallery pStyleGallery = new StyleGalleryClass();
            IStyleGalleryClass pStyleGalleryClass = null;
            
            // A type string that matches none of the three labels falls back to the marker rules.
            Dictionary<string, string> dicSymbol = dicMarkSymbol;

            if (strSymbolType == "子图符号")
            {
                dicSymbol = dicMarkSymbol;
                pStyleGalleryClass = new MarkerSymbolStyleGalleryClassClass();
            }
            else if (strSymbolType == "线型符号")
            {
                dicSymbol = dicLineSymbol;
                pStyleGalleryClass = new LineSymbolStyleGalleryClassClass();
            }
            else if (strSymbolType == "图案符号")
            {
                dicSymbol = dicFillSymbol;
                pStyleGalleryClass = new FillSymbolStyleGalleryClassClass();
            }

            // Each row shows the source key with its target name as a sub-item. The rows carry no
            // image index.
            foreach (KeyValuePair<string, string> kvp in dicSymbol)
            {
                lvItem = new ListViewItem();
                lvItem.Text = kvp.Key;
                lvItem.SubItems.Add(kvp.Value);
                listGlyphs.Items.Add(lvItem);
            }
            
        }

        private void toolStripCmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string txt = toolStripCmbType.Text;
            listSymbolGallery(txt);
        }

        private void toolStripBtnDetail_Click(object sender, EventArgs e)
        {
            // A click on the view already shown changes nothing.
            if (this.toolStripBtnDetail.Checked) return;
            // The two buttons toggle each other, so exactly one stays checked as long as they
            // start in opposite states, as the designer sets them.
            this.toolStripBtnDetail.Checked = !this.toolStripBtnDetail.Checked;
            this.toolStripBtnTile.Checked = !this.toolStripBtnTile.Checked;

            this.listGlyphs.View = View.Details;
        }

        private void toolStripBtnTile_Click(object sender, EventArgs e)
        {
            if (this.toolStripBtnTile.Checked) return;
            this.toolStripBtnDetail.Checked = !this.toolStripBtnDetail.Checked;
            this.toolStripBtnTile.Checked = !this.toolStripBtnTile.Checked;
            this.listGlyphs.View = View.LargeIcon;
        }

        private void toolStripBtnLoad_Click(object sender, EventArgs e)
        {            
            // The file dialog opens only when CheckDogStatus returns zero or less.
            if (pubMap.CheckDogStatus() >0)
            {
                MessageBox.Show("需要安装软件狗，才能运行高级功能！", "安装软件狗", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;  
            }

            System.Windows.Forms.OpenFileDialog ofDlg = new System.Windows.Forms.OpenFileDialog();
            ofDlg.Filter = "符号库匹配规则文件(*.mch)|*.mch";
            ofDlg.Multiselect = false;
            ofDlg.CheckFileExists = true;
            ofDlg.RestoreDirectory = true;
            if (ofDlg.ShowDialog() == DialogResult.OK)
            {
                LoadMatchFile(ofDlg.FileName);
                // The list is refreshed for the category currently selected, so newly loaded rules
                // show up straight away.
                string strType = toolStripCmbType.Text;
               listSymbolGallery(strType);
            }
        }

        private void toolStripBtnClear_Click(object sender, EventArgs e)
        {

            dicMarkSymbol.Clear();
            dicLineSymbol.Clear();
            dicFillSymbol.Clear();

            // The list goes back to the marker category even if the combo box still shows a
            // different one.
            listSymbolGallery("子图符号");
        }
      
    }
}
