/*
 * A master-data form: on Load it reads one dataset from an encrypted XML pair chosen by
 * _ServiceType and points bdsMaster at its first table. It then walks the control tree, binding
 * each TextBox or ComboBox named with an edt prefix to the matching column. The layout is a button
 * panel docked at the top above a split container that fills the rest.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using WelreLix.Lib.SystemLib;
using WelreLix.Interface;

namespace WelreLix.BaseForm
{
    public class frmBaseM : frmBase0
    {
        protected System.Windows.Forms.Panel pnlMainBtns;
        protected System.Windows.Forms.SplitContainer splitContainer1;
        protected System.Data.DataSet MasterXmlDataSet;
        private System.ComponentModel.IContainer components = null;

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
            this.pnlMainBtns = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMainBtns
            // 
            this.pnlMainBtns.BackColor = System.Drawing.SystemColors.Control;
            this.pnlMainBtns.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMainBtns.Location = new System.Drawing.Point(0, 0);
            this.pnlMainBtns.Name = "pnlMainBtns";
            this.pnlMainBtns.Size = new System.Drawing.Size(538, 54);
            this.pnlMainBtns.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 54);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new System.Drawing.Size(538, 354);
            this.splitContainer1.SplitterDistance = 179;
            this.splitContainer1.TabIndex = 1;
            // 
            // frmBaseM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(538, 408);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.pnlMainBtns);
            this.Name = "frmBaseM";
            this.Load += new System.EventHandler(this.frmBaseM_Load);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion
        public frmBaseM()
        {
            InitializeComponent();
        }

        #region protected Method
        protected override void SetDefaultValues()
        {
            base.SetDefaultValues();
        }
        #endregion
        private void frmBaseM_Load(object sender, EventArgs e)
        {
            // Must run before SetDataBinding, because the bindings resolve their columns through
            // bdsMaster's DataMember.
            GetAllRecord();
            SetDataBinding(this);
        }
        #region virtual function
        /// <summary>
        /// 获取所有记录集
        /// </summary>
        protected virtual void GetAllRecord()
        {
            if (!DesignMode)
            {
                MasterXmlDataSet = new DataSet();
                // If _ServiceType's text is X, this gives XmlSchemaPath plus \X.xml, and the data
                // file uses the same name under XmlUserDataPath.
                string SchemaFile = GlobalVar.AppInfo.XmlSchemaPath + string.Format(@"\{0}", _ServiceType.ToString())+".xml";
                string DataFile = GlobalVar.AppInfo.XmlUserDataPath + string.Format(@"\{0}", _ServiceType.ToString())+".xml";
                MasterXmlDataSet = ServiceProvider.GetSysDataService().GetXmlEncryptData(SchemaFile,DataFile);

                // Marks all loaded rows as unchanged, so later RowState checks only see edits made
                // on this form.
                MasterXmlDataSet.AcceptChanges();

                bdsMaster.Add(MasterXmlDataSet);
                bdsMaster.DataSource = MasterXmlDataSet;
                // Only the first table is shown; a dataset with no tables throws here, and
                // GetAllRecord does not catch it.
                bdsMaster.DataMember = MasterXmlDataSet.Tables[0].TableName;
            }
            
        }
        /// <summary>
        /// 表格控件赋值函数 ： 把名称以 edt 开头的 TextBox、ComboBox 的 Text 绑定到 bdsMaster 的同名字段；
        ///     递归处理所有子控件；
        /// </summary>
        /// <param name="MCtrl">Control:要遍历的父控件；</param>
        protected virtual void SetDataBinding(Control MCtrl)
        {
            // An exception is told to the user and skips only the control that raised it; the walk
            // goes on with the next one.
            foreach (Control ctrl in MCtrl.Controls)
            {
                try
                {
                    if ((ctrl is TextBox) || (ctrl is ComboBox))
                    {
                        if (ctrl.Name.Length >= 3 && ctrl.Name.Substring(0, 3).ToLower() == "edt")
                        {
                            // The column is the name without its prefix, so edtCity binds Text to
                            // City. The prefix test ignores case, so EdtCity matches as well.
                            ctrl.DataBindings.Add(new Binding("Text", bdsMaster, ctrl.Name.Substring(3, ctrl.Name.Length - 3), true));
                            
                        }
                    }
                    // Recurses into every child, not only matched ones, so edt controls inside
                    // panels or the split container are found.
                    SetDataBinding(ctrl);
                }
                catch (Exception exception)
                {
                    ShowMsg("资料绑定过程中发生错误，讯息如下：" + exception.Message);
                }
            }
        }
        #endregion
    }
}
