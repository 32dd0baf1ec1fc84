/*
 * The symbol tool dialogs' common form: a title and a close button; DlgSymColor, DlgSymTTF and
 * DlgSymSprite give it their name and title.
 */
using System.Windows.Forms;

namespace GalvaLin
{
    public class DlgSymTool : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button buttonClose;

        /// <summary>
        /// The constructor is protected, so only subclasses create this form. Name and Text are set
        /// after InitializeComponent, which sets neither, from the pair each subclass passes.
        /// </summary>
        protected DlgSymTool(string name, string title)
        {
            InitializeComponent();
            this.Name = name;
            this.Text = title;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Setting CancelButton makes Escape act like buttonClose, closing the form with
        /// DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonClose = new Button();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(177, 96);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(80, 30);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "关闭";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // DlgSymTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(274, 141);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
