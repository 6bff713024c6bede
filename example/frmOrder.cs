/*
 * Makes the Order maintenance form: SetDefaultValues picks the Order data service, GetAllRecord
 * gives the Order table's OrderDate column a default of today once the base method has run, and
 * InitializeComponent puts a label and an edit control for each column into pnlBody.
 */
using WelreLix.BaseForm;
using WelreLix.Interface;

namespace WelreLix.Example
{
    /// <summary>
    /// The Order maintenance form: an edt control for each column of the Order table.
    /// </summary>
    public class frmOrder : FBaseB1
    {
        private System.Windows.Forms.Label lblOrderNo;
        private System.Windows.Forms.TextBox edtOrderNo;
        private System.Windows.Forms.Label lblCustomer;
        private System.Windows.Forms.TextBox edtCustomer;
        private System.Windows.Forms.Label lblOrderDate;
        private System.Windows.Forms.DateTimePicker edtOrderDate;

        public frmOrder()
        {
            InitializeComponent();
        }

        protected override void SetDefaultValues()
        {
            base.SetDefaultValues();
            // Assigned after the base call, so it replaces any service type the base sets.
            this._ServiceType = DataServiceType.Order;
        }

        protected override void GetAllRecord()
        {
            base.GetAllRecord();
            // A new order is dated today, so the date picker never meets an empty date.
            this.MasterXmlDataSet.Tables["Order"].Columns["OrderDate"].DefaultValue = System.DateTime.Today;
        }

        private void InitializeComponent()
        {
            this.lblOrderNo = new System.Windows.Forms.Label();
            this.edtOrderNo = new System.Windows.Forms.TextBox();
            this.lblCustomer = new System.Windows.Forms.Label();
            this.edtCustomer = new System.Windows.Forms.TextBox();
            this.lblOrderDate = new System.Windows.Forms.Label();
            this.edtOrderDate = new System.Windows.Forms.DateTimePicker();
            this.pnlBody.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.lblOrderNo);
            this.pnlBody.Controls.Add(this.edtOrderNo);
            this.pnlBody.Controls.Add(this.lblCustomer);
            this.pnlBody.Controls.Add(this.edtCustomer);
            this.pnlBody.Controls.Add(this.lblOrderDate);
            this.pnlBody.Controls.Add(this.edtOrderDate);
            // 
            // lblOrderNo
            // 
            this.lblOrderNo.Location = new System.Drawing.Point(24, 24);
            this.lblOrderNo.Name = "lblOrderNo";
            this.lblOrderNo.Size = new System.Drawing.Size(80, 21);
            this.lblOrderNo.Text = "订单编号";
            // 
            // edtOrderNo
            // 
            this.edtOrderNo.Location = new System.Drawing.Point(110, 21);
            this.edtOrderNo.Name = "edtOrderNo";
            this.edtOrderNo.Size = new System.Drawing.Size(200, 21);
            this.edtOrderNo.TabIndex = 0;
            // 
            // lblCustomer
            // 
            this.lblCustomer.Location = new System.Drawing.Point(24, 60);
            this.lblCustomer.Name = "lblCustomer";
            this.lblCustomer.Size = new System.Drawing.Size(80, 21);
            this.lblCustomer.Text = "客户";
            // 
            // edtCustomer
            // 
            this.edtCustomer.Location = new System.Drawing.Point(110, 57);
            this.edtCustomer.Name = "edtCustomer";
            this.edtCustomer.Size = new System.Drawing.Size(200, 21);
            this.edtCustomer.TabIndex = 1;
            // 
            // lblOrderDate
            // 
            this.lblOrderDate.Location = new System.Drawing.Point(24, 96);
            this.lblOrderDate.Name = "lblOrderDate";
            this.lblOrderDate.Size = new System.Drawing.Size(80, 21);
            this.lblOrderDate.Text = "订单日期";
            // 
            // edtOrderDate
            // 
            this.edtOrderDate.Location = new System.Drawing.Point(110, 93);
            this.edtOrderDate.Name = "edtOrderDate";
            this.edtOrderDate.Size = new System.Drawing.Size(200, 21);
            this.edtOrderDate.TabIndex = 2;
            // 
            // frmOrder
            // 
            this.Name = "frmOrder";
            this.Text = "订单";
            this.pnlBody.ResumeLayout(false);
            this.pnlBody.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
