/*
 * Adds a master BindingSource, two image lists loaded from resources with the same three keyed
 * icons, and a service type that subclasses use to pick their data. StartService is the public
 * entry point and runs the virtual SetDefaultValues hook, which does nothing at this level.
 */
using System.Windows.Forms;
using WelreLix.Lib.SystemLib;
using WelreLix.Interface;
using System.ComponentModel;

namespace WelreLix.BaseForm
{
    public class frmBase0 : frmBase
    {
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.BindingSource bdsMaster;
        protected System.Windows.Forms.ImageList manImageList;
        protected System.Windows.Forms.ImageList smallManList;
        /// <summary>
        /// Not assigned in this class; frmBaseM uses its ToString() text as the schema and data
        /// file names.
        /// </summary>
        protected DataServiceType _ServiceType;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBase0));
            this.bdsMaster = new System.Windows.Forms.BindingSource(this.components);
            this.manImageList = new System.Windows.Forms.ImageList(this.components);
            this.smallManList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bdsMaster)).BeginInit();
            this.SuspendLayout();
            // 
            // manImageList
            // 
            this.manImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("manImageList.ImageStream")));
            this.manImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.manImageList.Images.SetKeyName(0, "undefine.ico");
            this.manImageList.Images.SetKeyName(1, "boy.ico");
            this.manImageList.Images.SetKeyName(2, "girl.ico");
            // 
            // smallManList
            // 
            this.smallManList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallManList.ImageStream")));
            this.smallManList.TransparentColor = System.Drawing.Color.Transparent;
            this.smallManList.Images.SetKeyName(0, "undefine.ico");
            this.smallManList.Images.SetKeyName(1, "boy.ico");
            this.smallManList.Images.SetKeyName(2, "girl.ico");
            // 
            // frmBase0
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "frmBase0";
            ((System.ComponentModel.ISupportInitialize)(this.bdsMaster)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public frmBase0()
        {
            InitializeComponent();
        }
        public virtual void StartService()
        {
            SetDefaultValues();
        }
        protected virtual void SetDefaultValues()
        {
        }
    }
}
