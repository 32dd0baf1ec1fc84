/*
 * Shows the caller's symbol match rules (MapGIS number to ArcGIS symbol name) by category, clears
 * them or loads them from a .mch file as DlgRepCode does, and asks whether matched symbols keep
 * the old colour and size. The dictionaries are the caller's, shared by reference.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace GalvaLin
{
    public class DlgMatchSymbol : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Dictionary<string, string> dicMarkSymbol;
        private Dictionary<string, string> dicLineSymbol;
        private Dictionary<string, string> dicFillSymbol;
        private GroupBox groupBox1;
        private ToolStrip toolStrip1;
        private ToolStripLabel toolStripLabel1;
        public ToolStripComboBox toolStripCmbStyles;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripBtnClear;
        private ToolStripButton toolStripBtnLoad;
        private ListView listGlyphs;
        private ColumnHeader headID;
        private ColumnHeader headSymName;
        public CheckBox checkParam;
        private Button buttonCancel;
        private Button buttonOK;

        public DlgMatchSymbol(Dictionary<string, string> dicMark, Dictionary<string, string> dicLine, Dictionary<string, string> dicFill)
        {
            InitializeComponent();

            dicMarkSymbol = dicMark;
            dicLineSymbol = dicLine;
            dicFillSymbol = dicFill;
        }

        private void DlgMatchSymbol_Load(object sender, EventArgs e)
        {
            toolStripCmbStyles.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads the MarkSymbols, LineSymbols and FillSymbols sections of the match file into the
        /// dictionaries, as DlgRepCode.LoadMatchFile does.
        /// </summary>
        private void LoadMatchFile(string strMatchPath)
        {
            IniFileHelper iniFile = new IniFileHelper(strMatchPath);
            LoadMatchSection(iniFile, "MarkSymbols", dicMarkSymbol);
            LoadMatchSection(iniFile, "LineSymbols", dicLineSymbol);
            LoadMatchSection(iniFile, "FillSymbols", dicFillSymbol);
        }

        private static void LoadMatchSection(IniFileHelper iniFile, string strSection, Dictionary<string, string> dicSymbol)
        {
            StringBuilder sb = new StringBuilder(50);
            dicSymbol.Clear();
            foreach (string strKey in iniFile.ReadKeys(strSection))
            {
                iniFile.GetIniString(strSection, strKey, "Pingo", sb, sb.Capacity);
                if (!dicSymbol.ContainsKey(strKey))
                {
                    dicSymbol.Add(strKey, sb.ToString());
                }
            }
        }

        /// <summary>
        /// Lists the rules of one category; an unknown category shows the marker rules.
        /// </summary>
        private void listSymbolGallery(string strSymbolType)
        {
            Dictionary<string, string> dicSymbol = dicMarkSymbol;
            if (strSymbolType == "线型符号")
            {
                dicSymbol = dicLineSymbol;
            }
            else if (strSymbolType == "图案符号")
            {
                dicSymbol = dicFillSymbol;
            }

            listGlyphs.Items.Clear();
            foreach (KeyValuePair<string, string> kvp in dicSymbol)
            {
                listGlyphs.Items.Add(new ListViewItem(new string[] { kvp.Key, kvp.Value }));
            }
        }

        private void toolStripCmbStyles_SelectedIndexChanged(object sender, EventArgs e)
        {
            listSymbolGallery(toolStripCmbStyles.Text);
        }

        private void toolStripBtnLoad_Click(object sender, EventArgs e)
        {
            if (pubMap.CheckDogStatus() > 0)
            {
                MessageBox.Show("需要安装软件狗，才能运行高级功能！", "安装软件狗", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            OpenFileDialog ofDlg = new OpenFileDialog();
            ofDlg.Filter = "符号库匹配规则文件(*.mch)|*.mch";
            ofDlg.CheckFileExists = true;
            ofDlg.RestoreDirectory = true;
            if (ofDlg.ShowDialog() == DialogResult.OK)
            {
                LoadMatchFile(ofDlg.FileName);
                listSymbolGallery(toolStripCmbStyles.Text);
            }
        }

        private void toolStripBtnClear_Click(object sender, EventArgs e)
        {
            dicMarkSymbol.Clear();
            dicLineSymbol.Clear();
            dicFillSymbol.Clear();
            listGlyphs.Items.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.toolStrip1 = new ToolStrip();
            this.toolStripLabel1 = new ToolStripLabel();
            this.toolStripCmbStyles = new ToolStripComboBox();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripBtnClear = new ToolStripButton();
            this.toolStripBtnLoad = new ToolStripButton();
            this.listGlyphs = new ListView();
            this.headID = new ColumnHeader();
            this.headSymName = new ColumnHeader();
            this.checkParam = new CheckBox();
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.toolStrip1);
            this.groupBox1.Controls.Add(this.listGlyphs);
            this.groupBox1.Location = new Point(8, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(381, 309);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.Text = "符号匹配";
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripCmbStyles,
            this.toolStripSeparator1,
            this.toolStripBtnClear,
            this.toolStripBtnLoad});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabIndex = 0;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Text = "符号类别：";
            this.toolStripCmbStyles.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toolStripCmbStyles.Items.AddRange(new object[] {
            "子图符号",
            "线型符号",
            "图案符号"});
            this.toolStripCmbStyles.Name = "toolStripCmbStyles";
            this.toolStripCmbStyles.Size = new Size(80, 25);
            this.toolStripCmbStyles.SelectedIndexChanged += new EventHandler(this.toolStripCmbStyles_SelectedIndexChanged);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripBtnClear.Alignment = ToolStripItemAlignment.Right;
            this.toolStripBtnClear.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripBtnClear.Name = "toolStripBtnClear";
            this.toolStripBtnClear.Text = "清除规则";
            this.toolStripBtnClear.Click += new EventHandler(this.toolStripBtnClear_Click);
            this.toolStripBtnLoad.Alignment = ToolStripItemAlignment.Right;
            this.toolStripBtnLoad.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripBtnLoad.Name = "toolStripBtnLoad";
            this.toolStripBtnLoad.Text = "加载匹配规则";
            this.toolStripBtnLoad.Click += new EventHandler(this.toolStripBtnLoad_Click);
            // 
            // listGlyphs
            // 
            this.listGlyphs.Columns.AddRange(new ColumnHeader[] {
            this.headID,
            this.headSymName});
            this.listGlyphs.Dock = DockStyle.Bottom;
            this.listGlyphs.FullRowSelect = true;
            this.listGlyphs.GridLines = true;
            this.listGlyphs.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listGlyphs.MultiSelect = false;
            this.listGlyphs.Name = "listGlyphs";
            this.listGlyphs.Size = new Size(375, 263);
            this.listGlyphs.TabIndex = 1;
            this.listGlyphs.UseCompatibleStateImageBehavior = false;
            this.listGlyphs.View = View.Details;
            this.headID.Text = "MapGIS序号";
            this.headID.Width = 72;
            this.headSymName.Text = "ArcGIS符号名称";
            this.headSymName.Width = 273;
            // 
            // checkParam
            // 
            this.checkParam.AutoSize = true;
            this.checkParam.Checked = true;
            this.checkParam.CheckState = CheckState.Checked;
            this.checkParam.Location = new Point(14, 328);
            this.checkParam.Name = "checkParam";
            this.checkParam.TabIndex = 1;
            this.checkParam.Text = "保留原有颜色和大小参数";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(306, 355);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(80, 30);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "取消";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(201, 355);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(80, 30);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "确定";
            // 
            // DlgMatchSymbol
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(397, 395);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.checkParam);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgMatchSymbol";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "符号匹配设置";
            this.Load += new EventHandler(this.DlgMatchSymbol_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
