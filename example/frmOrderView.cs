/*
 * Makes the Order view on frmBaseM: SetDefaultValues picks the Order data service, and
 * InitializeComponent puts the order number in splitContainer1's first panel and the customer and
 * date in the second, each shown in a read-only text box.
 */
using WelreLix.BaseForm;
using WelreLix.Interface;

namespace WelreLix.Example
{
    /// <summary>
    /// The Order view: edt text boxes for the Order columns in the split panels.
    /// </summary>
    public class frmOrderView : frmBaseM
    {
        private System.Windows.Forms.Label lblOrderNo;
        private System.Windows.Forms.TextBox edtOrderNo;
        private System.Windows.Forms.Label lblCustomer;
        private System.Windows.Forms.TextBox edtCustomer;
        private System.Windows.Forms.Label lblOrderDate;
        private System.Windows.Forms.TextBox edtOrderDate;

        public frmOrderView()
        {
            InitializeComponent();
        }

        protected override void SetDefaultValues()
        {
            base.SetDefaultValues();
            this._ServiceType = DataServiceType.Order;
        }

        private void InitializeComponent()
        {
            this.lblOrderNo = new System.Windows.Forms.Label();
            this.edtOrderNo = new System.Windows.Forms.TextBox();
            this.lblCustomer = new System.Windows.Forms.Label();
            this.edtCustomer = new System.Windows.Forms.TextBox();
            this.lblOrderDate = new System.Windows.Forms.Label();
            this.edtOrderDate = new System.Windows.Forms.TextBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lblOrderNo);
            this.splitContainer1.Panel1.Controls.Add(this.edtOrderNo);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lblCustomer);
            this.splitContainer1.Panel2.Controls.Add(this.edtCustomer);
            this.splitContainer1.Panel2.Controls.Add(this.lblOrderDate);
            this.splitContainer1.Panel2.Controls.Add(this.edtOrderDate);
            // 
            // lblOrderNo
            // 
            this.lblOrderNo.Location = new System.Drawing.Point(12, 24);
            this.lblOrderNo.Name = "lblOrderNo";
            this.lblOrderNo.Size = new System.Drawing.Size(150, 21);
            this.lblOrderNo.Text = "订单编号";
            // 
            // edtOrderNo
            // 
            this.edtOrderNo.Location = new System.Drawing.Point(12, 48);
            this.edtOrderNo.Name = "edtOrderNo";
            this.edtOrderNo.ReadOnly = true;
            this.edtOrderNo.Size = new System.Drawing.Size(150, 21);
            // 
            // lblCustomer
            // 
            this.lblCustomer.Location = new System.Drawing.Point(12, 24);
            this.lblCustomer.Name = "lblCustomer";
            this.lblCustomer.Size = new System.Drawing.Size(80, 21);
            this.lblCustomer.Text = "客户";
            // 
            // edtCustomer
            // 
            this.edtCustomer.Location = new System.Drawing.Point(98, 21);
            this.edtCustomer.Name = "edtCustomer";
            this.edtCustomer.ReadOnly = true;
            this.edtCustomer.Size = new System.Drawing.Size(200, 21);
            // 
            // lblOrderDate
            // 
            this.lblOrderDate.Location = new System.Drawing.Point(12, 60);
            this.lblOrderDate.Name = "lblOrderDate";
            this.lblOrderDate.Size = new System.Drawing.Size(80, 21);
            this.lblOrderDate.Text = "订单日期";
            // 
            // edtOrderDate
            // 
            this.edtOrderDate.Location = new System.Drawing.Point(98, 57);
            this.edtOrderDate.Name = "edtOrderDate";
            this.edtOrderDate.ReadOnly = true;
            this.edtOrderDate.Size = new System.Drawing.Size(200, 21);
            // 
            // frmOrderView
            // 
            this.Name = "frmOrderView";
            this.Text = "订单查询";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
