/*
 * Declares seven master-record events for forms built on frmBase0: before append, new record,
 * before edit, before save, after save, before cancel and after cancel. Each event keeps its
 * handlers in the component's Events list under its own static key object. A matching protected
 * virtual Do method looks that key up and invokes whatever handlers are attached. Handlers for the
 * new-record and before-save events receive the DataRowView concerned; the others take no
 * arguments. An event is raised by calling its Do method, and an override can add its own steps
 * and call base to keep raising it.
 */
using System.Windows.Forms;
using System.Data;
using WelreLix.Lib.SystemLib;
using System.ComponentModel;

namespace WelreLix.BaseForm
{
    public class frmBaseB0 : frmBase0
    {
        #region event
        public delegate void MasterBeforeAppend();
        /// <summary>
        /// One static key per event is shared by all instances, but the handlers live in each
        /// form's own Events list, so subscribing on one form does not affect another.
        /// </summary>
        private static object _OnMasterBeforeAppend = new object();
        [Category("DALVEVIO")]
        public event MasterBeforeAppend OnMasterBeforeAppend
        {
            // Adding the same handler twice makes it run twice; remove takes off one occurrence.
            add { Events.AddHandler(_OnMasterBeforeAppend, value); }
            remove { Events.RemoveHandler(_OnMasterBeforeAppend, value); }
        }
        protected virtual void DoMasterBeforeAppend()
        {
            // Events returns null for a key that never had a handler or whose handlers were all
            // removed, hence the check; otherwise the combined delegate runs each handler in the
            // order it was added.
            MasterBeforeAppend masterBeforeAppend = (MasterBeforeAppend)Events[_OnMasterBeforeAppend];
            if (masterBeforeAppend != null)
                masterBeforeAppend();
        }
        //
        public delegate void MasterNewRecord(DataRowView ADataRowView);
        private static object _OnMasterNewRecord = new object();
        [Category("DALVEVIO")]
        public event MasterNewRecord OnMasterNewRecord
        {
            add { Events.AddHandler(_OnMasterNewRecord, value); }
            remove { Events.RemoveHandler(_OnMasterNewRecord, value); }
        }
        protected virtual void DoMasterNewRecord(DataRowView ADataRowView)
        {
            // The same DataRowView goes to every handler, so each one sees the row together with
            // any edits that earlier handlers made to it.
            MasterNewRecord masterNewRecord = (MasterNewRecord)Events[_OnMasterNewRecord];
            if (masterNewRecord != null)
                masterNewRecord(ADataRowView);
        }
        //
        public delegate void MasterBeforeEdit();
        private static object _OnMasterBeforeEdit = new object();
        [Category("DALVEVIO")]
        public event MasterBeforeEdit OnMasterBeforeEdit
        {
            add { Events.AddHandler(_OnMasterBeforeEdit, value); }
            remove { Events.RemoveHandler(_OnMasterBeforeEdit, value); }
        }
        protected virtual void DoMasterBeforeEdit()
        {
            MasterBeforeEdit masterBeforeEdit = (MasterBeforeEdit)Events[_OnMasterBeforeEdit];
            if (masterBeforeEdit != null)
                masterBeforeEdit();
        }
        //
        public delegate void MasterBeforeSave(DataRowView ADataRowView);
        private static object _OnMasterBeforeSave = new object();
        [Category("DALVEVIO")]
        public event MasterBeforeSave OnMasterBeforeSave
        {
            add { Events.AddHandler(_OnMasterBeforeSave, value); }
            remove { Events.RemoveHandler(_OnMasterBeforeSave, value); }
        }
        protected virtual void DoMasterBeforeSave(DataRowView ADataRowView)
        {
            // Handlers run one after another on the same row; if one throws, the later ones do not
            // run and the exception reaches the caller of DoMasterBeforeSave.
            MasterBeforeSave masterBeforeSave = (MasterBeforeSave)Events[_OnMasterBeforeSave];
            if (masterBeforeSave != null)
                masterBeforeSave(ADataRowView);
        }
        //
        public delegate void MasterAfterSave();
        private static object _OnMasterAfterSave = new object();
        [Category("DALVEVIO")]
        public event MasterAfterSave OnMasterAfterSave
        {
            add { Events.AddHandler(_OnMasterAfterSave, value); }
            remove { Events.RemoveHandler(_OnMasterAfterSave, value); }
        }
        protected virtual void DoMasterAfterSave()
        {
            MasterAfterSave masterAfterSave = (MasterAfterSave)Events[_OnMasterAfterSave];
            if (masterAfterSave != null)
                masterAfterSave();
        }
        //
        public delegate void MasterBeforeCancel();
        private static object _OnMasterBeforeCancel = new object();
        [Category("DALVEVIO")]
        public event MasterBeforeCancel OnMasterBeforeCancel
        {
            add { Events.AddHandler(_OnMasterBeforeCancel, value); }
            remove { Events.RemoveHandler(_OnMasterBeforeCancel, value); }
        }
        protected virtual void DoMasterBeforeCancel()
        {
            MasterBeforeCancel masterBeforeCancel = (MasterBeforeCancel)Events[_OnMasterBeforeCancel];
            if (masterBeforeCancel != null)
                masterBeforeCancel();
        }
        //
        public delegate void MasterAfterCancel();
        private static object _OnMasterAfterCancel = new object();
        [Category("DALVEVIO")]
        public event MasterAfterCancel OnMasterAfterCancel
        {
            add { Events.AddHandler(_OnMasterAfterCancel, value); }
            remove { Events.RemoveHandler(_OnMasterAfterCancel, value); }
        }
        protected virtual void DoMasterAfterCancel()
        {
            MasterAfterCancel masterAfterCancel = (MasterAfterCancel)Events[_OnMasterAfterCancel];
            if (masterAfterCancel != null)
                masterAfterCancel();
        }
        #endregion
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
            this.SuspendLayout();
            // 
            // frmBase0
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "frmBase0";
            this.ResumeLayout(false);

        }

        #endregion

        public frmBaseB0()
        {
            InitializeComponent();
        }
    }
}
