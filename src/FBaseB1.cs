/*
 * A base data-entry form that loads one table from an XML data file into bdsMaster, binds child
 * controls to its columns by name, and moves between the None, Browse, Insert and Update states
 * through five toolbar buttons. Loading runs GetAllRecord, then SetDataBinding, then sets Browse.
 * Append and Edit set the state, and Save or Cancel end it. Save commits the row and writes the
 * whole DataSet back through SysApplyUpdates and ApplyUpdates. Cancel rejects all changes and
 * returns to the state SetStatus recorded in _OriginalState. Closing while Save is enabled asks
 * the user first.
 */
namespace WelreLix.BaseForm
{
    using WelreLix.Components;
    using WelreLix.Interface;
    using WelreLix.Lib.CommonLib;
    using WelreLix.Lib.SystemLib;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Derived forms change behaviour by overriding the virtual steps below and the DoMasterBefore
    /// and DoMasterAfter hooks inherited from frmBaseB0.
    /// </summary>
    public class FBaseB1 : frmBaseB0
    {
        protected Panel pnlBody;
        protected Panel pnlMainBtns;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set to true by append or edit, and cleared only by a successful save or by a cancel.
        /// </summary>
        protected bool _IgnoreCurrentChangedEvent;
        internal SysLib.MasterState _MasterState;
        /// <summary>
        /// The state a cancel returns to, written only by SetStatus: None after Insert and Browse
        /// after Update.
        /// </summary>
        private SysLib.MasterState _OriginalState;
        protected Button btnAppend;
        protected Button btnCancel;
        protected Button btnEdit;
        protected Button btnExit;
        protected Button btnSave;
        /// <summary>
        /// Holds the data set that GetAllRecord loads, which becomes bdsMaster's data source.
        /// </summary>
        protected DataSet MasterXmlDataSet;

        public FBaseB1()
        {
            this.InitializeComponent();
        }

        protected SysLib.MasterState MasterState
        {
            get
            {
                return this._MasterState;
            }
            set
            {
                this._MasterState = value;
            }
        }

        private void btnAppend_Click(object sender, EventArgs e)
        {
            // The before-hook runs first, so a derived form can prepare before the new row exists.
            this.DoMasterBeforeAppend();
            this.DoMasterAppend();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DoMasterBeforeCancel();
            this.DoMasterCancel();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Editing needs at least one row, so an empty list shows a message and stays in its
            // current state.
            if (this.bdsMaster.Count < 1)
            {
                this.ShowMsg("请先新增");
            }
            else
            {
                this.DoMasterBeforeEdit();
                this.DoMasterEdit();
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // If there is no current row, Current is null and the hook receives null.
            this.DoMasterBeforeSave((DataRowView) this.bdsMaster.Current);
            this.DoMasterSave();
        }

        protected virtual bool ApplyUpdates()
        {
            // The whole DataSet is written to the user data file named after _ServiceType, for
            // example an Order service type writes "\Order.XML" under XmlUserDataPath. An error
            // goes up to SysApplyUpdates, which tells the user and keeps the form in Insert or Update.
            ServiceProvider.GetSysDataService().SaveXmlData((DataSet) this.bdsMaster.DataSource, GlobalVar.AppInfo.XmlUserDataPath + string.Format(@"\{0}.XML", this._ServiceType.ToString()));
            ((DataSet) this.bdsMaster.DataSource).Tables[this.bdsMaster.DataMember].AcceptChanges();
            return true;
        }

        protected virtual void CancelUpdates()
        {
            // With validation off, leaving a control that holds an invalid value cannot block the
            // cancel. DoMasterCancel turns validation back on.
            this.AutoValidate = AutoValidate.Disable;
            this.bdsMaster.CancelEdit();
            // RejectChanges reverts every row in the bound table to its last accepted values, and
            // rows added since then are removed.
            DataTable dataTable = DataLib.GetDataTable(this.bdsMaster);
            dataTable.RejectChanges();
            // Passing false refreshes only the values, so bound controls show the reverted data
            // without re-reading the schema.
            this.bdsMaster.ResetBindings(false);
            if (this.bdsMaster.Current != null)
            {
                ((DataRowView) this.bdsMaster.Current).Row.RowError = string.Empty;
            }
        }

        protected override void DoFormClosing(FormClosingEventArgs e)
        {
            base.DoFormClosing(e);
            // Save is enabled only in Insert or Update, so leaving from Browse closes without a
            // prompt.
            if (this.btnSave.Visible && this.btnSave.Enabled)
            {
                this.Activate();
                if (this.ShowMsg(MsgType.QuestionYesNo, "资料尚未保存，确定离开？") == DialogResult.Yes)
                {
                    // Clicking Cancel runs the full cancel path, hooks included. In Insert and
                    // Update, Cancel is enabled exactly when Save is.
                    this.btnCancel.PerformClick();
                    if (this.Modal)
                    {
                        // A caller that showed this form modally sees Cancel as the result.
                        this.DialogResult = DialogResult.Cancel;
                    }
                }
                else
                {
                    // Answering No keeps the form open with its edits.
                    e.Cancel = true;
                }
            }
        }

        protected virtual void DoMasterAppend()
        {
            this._IgnoreCurrentChangedEvent = true;
            this.bdsMaster.AddNew();
            // AddNew does not always make the new row current, so MoveLast selects it before the
            // new-record hook reads Current.
            this.bdsMaster.MoveLast();
            this._MasterState = SysLib.MasterState.Insert;
            this.DoMasterNewRecord((DataRowView) this.bdsMaster.Current);
            // SetStatus records None as the state to return to, so cancelling an insert leaves
            // Append as the only enabled button.
            this.SetStatus(this._MasterState);
        }

        protected virtual void DoMasterCancel()
        {
            this.CancelUpdates();
            // The state that SetStatus saved on entry is restored, for example Update goes back to
            // Browse.
            this._MasterState = this._OriginalState;
            this.SetStatus(this._MasterState);
            this._IgnoreCurrentChangedEvent = false;
            this.AutoValidate = AutoValidate.EnableAllowFocusChange;
            this.DoMasterAfterCancel();
            // Focus moves to the button panel, away from the editors that were just reverted.
            this.pnlMainBtns.Focus();
        }

        protected virtual void DoMasterEdit()
        {
            this._IgnoreCurrentChangedEvent = true;
            this._MasterState = SysLib.MasterState.Update;
            this.SetStatus(this._MasterState);
        }

        protected virtual void DoMasterSave()
        {
            // EndEdit pushes the pending edit into the DataTable, so HasChanges in SysApplyUpdates
            // can see it.
            this.bdsMaster.EndEdit();
            // On failure the state stays Insert or Update, so the user can retry or cancel.
            if (this.SysApplyUpdates())
            {
                this._MasterState = SysLib.MasterState.Browse;
                this._IgnoreCurrentChangedEvent = false;
                this.DoMasterAfterSave();
                this.SetStatus(this._MasterState);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FBaseB1_Load(object sender, EventArgs e)
        {
            // Data must load before binding, because every binding names a column of the
            // DataMember table.
            this.GetAllRecord();
            this.SetDataBinding(this);
            this._MasterState = SysLib.MasterState.Browse;
            this.SetStatus(this._MasterState);
        }

        protected virtual void GetAllRecord()
        {
            // In the designer no files are read.
            if (!this.DesignMode)
            {
                // For example, service type Order reads XmlSchemaPath\Order.xml as the schema and
                // XmlUserDataPath\Order.xml as the data.
                string path = GlobalVar.AppInfo.XmlSchemaPath + string.Format(@"\{0}", this._ServiceType.ToString()) + ".xml";
                string xmlFile = GlobalVar.AppInfo.XmlUserDataPath + string.Format(@"\{0}", this._ServiceType.ToString()) + ".xml";
                this.MasterXmlDataSet = new DataSet();
                this.MasterXmlDataSet = ServiceProvider.GetSysDataService().GetXmlEncryptData(path, xmlFile);
                // Loaded rows are marked unchanged; otherwise Save would see changes at once and
                // Cancel's RejectChanges would treat the loaded rows as added.
                this.MasterXmlDataSet.AcceptChanges();
                this.bdsMaster.Add(this.MasterXmlDataSet);
                this.bdsMaster.DataSource = this.MasterXmlDataSet;
                // If the data set has no table named after the service type, Tables returns null
                // and this line throws.
                this.bdsMaster.DataMember = this.MasterXmlDataSet.Tables[this._ServiceType.ToString()].TableName;
            }
        }

        /// <summary>
        /// Layout: five 57-pixel buttons docked left in a 54-pixel top panel, from Append at x=0 to
        /// Exit at x=228, with pnlBody filling the rest.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FBaseB1));
            this.pnlMainBtns = new Panel();
            this.btnExit = new Button();
            this.btnCancel = new Button();
            this.btnSave = new Button();
            this.btnEdit = new Button();
            this.btnAppend = new Button();
            this.pnlBody = new Panel();
            ((ISupportInitialize) this.bdsMaster).BeginInit();
            this.pnlMainBtns.SuspendLayout();
            this.SuspendLayout();
            this.pnlMainBtns.BackColor = SystemColors.Control;
            this.pnlMainBtns.Controls.Add(this.btnExit);
            this.pnlMainBtns.Controls.Add(this.btnCancel);
            this.pnlMainBtns.Controls.Add(this.btnSave);
            this.pnlMainBtns.Controls.Add(this.btnEdit);
            this.pnlMainBtns.Controls.Add(this.btnAppend);
            this.pnlMainBtns.Dock = DockStyle.Top;
            this.pnlMainBtns.Location = new Point(0, 0);
            this.pnlMainBtns.Name = "pnlMainBtns";
            this.pnlMainBtns.Size = new Size(489, 54);
            this.pnlMainBtns.TabIndex = 1;
            this.btnExit.BackColor = Color.White;
            this.btnExit.BackgroundImageLayout = ImageLayout.None;
            this.btnExit.Dock = DockStyle.Left;
            this.btnExit.Image = (Image) resources.GetObject("btnExit.Image");
            this.btnExit.ImageAlign = ContentAlignment.TopCenter;
            this.btnExit.Location = new Point(228, 0);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(57, 54);
            this.btnExit.TabIndex = 20;
            this.btnExit.TabStop = false;
            this.btnExit.Text = "离开";
            this.btnExit.TextAlign = ContentAlignment.BottomCenter;
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            this.btnCancel.BackColor = Color.White;
            this.btnCancel.BackgroundImageLayout = ImageLayout.None;
            this.btnCancel.Dock = DockStyle.Left;
            this.btnCancel.Image = (Image) resources.GetObject("btnCancel.Image");
            this.btnCancel.ImageAlign = ContentAlignment.TopCenter;
            this.btnCancel.Location = new Point(171, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(57, 54);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "放弃";
            this.btnCancel.TextAlign = ContentAlignment.BottomCenter;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnSave.BackColor = Color.White;
            this.btnSave.BackgroundImageLayout = ImageLayout.None;
            this.btnSave.Dock = DockStyle.Left;
            this.btnSave.Image = (Image) resources.GetObject("btnSave.Image");
            this.btnSave.ImageAlign = ContentAlignment.TopCenter;
            this.btnSave.Location = new Point(114, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(57, 54);
            this.btnSave.TabIndex = 18;
            this.btnSave.TabStop = false;
            this.btnSave.Text = "保存";
            this.btnSave.TextAlign = ContentAlignment.BottomCenter;
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnEdit.BackColor = Color.White;
            this.btnEdit.BackgroundImageLayout = ImageLayout.None;
            this.btnEdit.Dock = DockStyle.Left;
            this.btnEdit.Image = (Image) resources.GetObject("btnEdit.Image");
            this.btnEdit.ImageAlign = ContentAlignment.TopCenter;
            this.btnEdit.Location = new Point(57, 0);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(57, 54);
            this.btnEdit.TabIndex = 17;
            this.btnEdit.TabStop = false;
            this.btnEdit.Text = "修改";
            this.btnEdit.TextAlign = ContentAlignment.BottomCenter;
            this.btnEdit.UseVisualStyleBackColor = false;
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            this.btnAppend.BackColor = Color.White;
            this.btnAppend.Dock = DockStyle.Left;
            this.btnAppend.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnAppend.Image = (Image) resources.GetObject("btnAppend.Image");
            this.btnAppend.ImageAlign = ContentAlignment.TopCenter;
            this.btnAppend.Location = new Point(0, 0);
            this.btnAppend.Name = "btnAppend";
            this.btnAppend.Size = new Size(57, 54);
            this.btnAppend.TabIndex = 16;
            this.btnAppend.TabStop = false;
            this.btnAppend.Text = "新增";
            this.btnAppend.TextAlign = ContentAlignment.BottomCenter;
            this.btnAppend.UseVisualStyleBackColor = false;
            this.btnAppend.Click += new EventHandler(this.btnAppend_Click);
            this.pnlBody.BackColor = SystemColors.Control;
            this.pnlBody.Dock = DockStyle.Fill;
            this.pnlBody.Location = new Point(0, 54);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new Size(489, 332);
            this.pnlBody.TabIndex = 2;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(489, 386);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlMainBtns);
            this.Name = "FBaseB1";
            this.Load += new EventHandler(this.FBaseB1_Load);
            ((ISupportInitialize) this.bdsMaster).EndInit();
            this.pnlMainBtns.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected virtual void SetButtonStatus(SysLib.MasterState AState)
        {
            // In Browse, Append and Edit are enabled, and in None only Append is. In Insert and
            // Update, only Save and Cancel are enabled. Exit is never changed here.
            this.btnAppend.Enabled = (AState == SysLib.MasterState.Browse) || (AState == SysLib.MasterState.None);
            this.btnEdit.Enabled = AState == SysLib.MasterState.Browse;
            this.btnSave.Enabled = (AState == SysLib.MasterState.Insert) || (AState == SysLib.MasterState.Update);
            this.btnCancel.Enabled = (AState == SysLib.MasterState.Insert) || (AState == SysLib.MasterState.Update);
        }

        protected virtual void SetDataBinding(Control MCtrl)
        {
            // Controls are matched by name prefix. After the three-letter prefix, the rest of
            // the name is the column, for example edtName binds to column Name. Combo boxes
            // prefixed "edi" bind SelectedValue and those prefixed "edt" bind Text.
            // An exception is told to the user and skips only the control that raised it.
            foreach (Control control in MCtrl.Controls)
            {
                try
                {
                    if (control is TextBox)
                    {
                        // The length check keeps Substring from throwing on names shorter than
                        // three characters.
                        if (control.Name.Length >= 3 && control.Name.Substring(0, 3).ToLower() == "edt")
                        {
                            control.DataBindings.Add(new Binding("Text", this.bdsMaster, control.Name.Substring(3, control.Name.Length - 3), true));
                        }
                    }
                    else if (control is DateTimePicker)
                    {
                        if (control.Name.Length >= 3 && control.Name.Substring(0, 3).ToLower() == "edt")
                        {
                            control.DataBindings.Add(new Binding("Value", this.bdsMaster, control.Name.Substring(3, control.Name.Length - 3), true));
                        }
                    }
                    else if (control is CheckBox)
                    {
                        if (control.Name.Length >= 3 && control.Name.Substring(0, 3).ToLower() == "edt")
                        {
                            control.DataBindings.Add(new Binding("CheckState", this.bdsMaster, control.Name.Substring(3, control.Name.Length - 3), true));
                        }
                    }
                    else if (control is ComboBox)
                    {
                        if (control.Name.Length >= 3 && control.Name.Substring(0, 3).ToLower() == "edi")
                        {
                            control.DataBindings.Add(new Binding("SelectedValue", this.bdsMaster, control.Name.Substring(3, control.Name.Length - 3), true));
                        }
                        if (control.Name.Length >= 3 && control.Name.Substring(0, 3).ToLower() == "edt")
                        {
                            control.DataBindings.Add(new Binding("Text", this.bdsMaster, control.Name.Substring(3, control.Name.Length - 3), true));
                        }
                    }
                    // The method recurses into every child, bound or not, so controls nested at
                    // any depth are reached.
                    this.SetDataBinding(control);
                }
                catch (Exception exception)
                {
                    this.ShowMsg("资料绑定过程中发生错误，讯息如下：" + exception.Message);
                }
            }
        }

        protected virtual void SetStatus(SysLib.MasterState AState)
        {
            // Besides the current state, this records the state a cancel returns to.
            switch (AState)
            {
                case SysLib.MasterState.None:
                    this._OriginalState = AState;
                    break;

                case SysLib.MasterState.Browse:
                    this._OriginalState = AState;
                    break;

                case SysLib.MasterState.Insert:
                    this._OriginalState = SysLib.MasterState.None;
                    break;

                case SysLib.MasterState.Update:
                    this._OriginalState = SysLib.MasterState.Browse;
                    break;
            }
            // Buttons and editors are updated from the requested state, not from _OriginalState.
            this.SetButtonStatus(AState);
            this.SetTextBoxStatus(AState);
        }

        protected virtual void SetTextBoxStatus(SysLib.MasterState AState)
        {
            this.SetTextEditEnabled(this, AState);
        }

        protected void SetTextEditEnabled(Control AControl, SysLib.MasterState AState)
        {
            foreach (Control control in AControl.Controls)
            {
                // Only these containers are searched. TabPage derives from Panel, so controls on
                // tab pages are reached too.
                if ((control is Panel) || (control is GroupBox) || (control is TabControl))
                {
                    this.SetTextEditEnabled(control, AState);
                    continue;
                }
                if (control is TextBox)
                {
                    // Any state other than Browse, None included, makes text boxes editable.
                    if (AState == SysLib.MasterState.Browse)
                    {
                        ((TextBox) control).ReadOnly = true;
                    }
                    else
                    {
                        ((TextBox) control).ReadOnly = false;
                    }
                    continue;
                }
                // ComboBox has no ReadOnly, so it is disabled instead. DateTimePicker and CheckBox
                // are left as they are.
                if (control is ComboBox)
                {
                    if (AState == SysLib.MasterState.Browse)
                    {
                        control.Enabled = false;
                    }
                    else
                    {
                        control.Enabled = true;
                    }
                }
            }
        }

        protected virtual bool SysApplyUpdates()
        {
            try
            {
                // A data source that is not a DataSet fails quietly, with no message.
                if (!(this.bdsMaster.DataSource is DataSet))
                {
                    return false;
                }
                if (!((DataSet) this.bdsMaster.DataSource).HasChanges())
                {
                    // Returning true here lets DoMasterSave return to Browse even though nothing
                    // was written.
                    this.ShowMsg("您没有修改任何资料");
                    return true;
                }
                return this.ApplyUpdates();
            }
            catch (Exception exception)
            {
                // Errors from ApplyUpdates end here, and returning false keeps the form in Insert
                // or Update.
                this.ShowMsg("储存过程中发生错误，讯息如下：" + exception.Message);
            }
            return false;
        }
    }
}
