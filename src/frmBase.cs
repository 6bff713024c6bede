/*
 * Base form that sends message-box calls to WelreLix.Components.MessageDlg and turns its own
 * FormClosing event into the virtual DoFormClosing hook, so subclasses handle closing by
 * overriding rather than subscribing.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace WelreLix.BaseForm
{
    public class frmBase : WelreLix.Components.frmBase
    {
        private System.ComponentModel.IContainer components = null;
        #region protected Method
        protected DialogResult ShowMsg(WelreLix.Components.MsgType AType, string AText)
        {
            return WelreLix.Components.MessageDlg.ShowMsg(AType, AText);
        }
        protected void ShowMsg(string AText)
        {
            WelreLix.Components.MessageDlg.ShowMsg(AText);
        }
        /// <summary>
        /// Empty by default; because it runs inside FormClosing, an override can set e.Cancel to
        /// keep the form open.
        /// </summary>
        protected virtual void DoFormClosing(FormClosingEventArgs e)
        {
        }
        #endregion

        public frmBase()
        {
            InitializeComponent();
        }

        private void frmBase_FormClosing(object sender, FormClosingEventArgs e)
        {
            DoFormClosing(e);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBase));
            this.SuspendLayout();
            // 
            // frmBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmBase";
            this.Text = "基底窗体";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBase_FormClosing);
            this.ResumeLayout(false);

        }
    }
}
