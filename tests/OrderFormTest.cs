/*
 * Tests the example Order form and Order view end to end: each test writes an encrypted Order data
 * file into a fresh temporary folder, opens a form through StartService, and drives it by clicking
 * buttons and typing into text boxes found by name. Private state such as the record state and the
 * master binding source is read by reflection, and message boxes are answered by a polling timer
 * that also records their texts. Every form a test opens is kept in a list and disposed in
 * TearDown before the folder is deleted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using WelreLix.Example;
using WelreLix.Interface;
using WelreLix.Lib.SystemLib;

namespace WelreLix.BaseForm.Tests
{
    /// <summary>
    /// The example's Order form and Order view, driven through their buttons.
    /// </summary>
    [TestFixture]
    public class OrderFormTest
    {
        /// <summary>
        /// Every form a test creates, so TearDown can dispose it even when an assertion fails
        /// partway through the test.
        /// </summary>
        private List<Form> _Forms = new List<Form>();

        [SetUp]
        public void SetUp()
        {
            // Schemas come from the test output folder shared with SysDataServiceTest, while data
            // goes to a new GUID-named temporary folder, so each test starts with no data file.
            GlobalVar.AppInfo.XmlSchemaPath = SysDataServiceTest.SchemaPath;
            GlobalVar.AppInfo.XmlUserDataPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(GlobalVar.AppInfo.XmlUserDataPath);
        }

        [TearDown]
        public void TearDown()
        {
            foreach (Form form in this._Forms)
            {
                form.Dispose();
            }
            // Recursive, because SaveErrorIsToldAndKeepsInsert leaves a subfolder inside the data
            // folder.
            Directory.Delete(GlobalVar.AppInfo.XmlUserDataPath, true);
        }

        /// <summary>
        /// Appends one row per customer to whatever the data file already holds and writes
        /// everything back; rows are numbered and dated by position, so two customers give A000 on
        /// day 1 and A001 on day 2 of the same month.
        /// </summary>
        private void SaveOrders(params string[] ACustomers)
        {
            string dataFile = GlobalVar.AppInfo.XmlUserDataPath + @"\Order.xml";
            DataSet dataSet = ServiceProvider.GetSysDataService().GetXmlEncryptData(SysDataServiceTest.SchemaFile, dataFile);
            for (int i = 0; i < ACustomers.Length; i++)
            {
                dataSet.Tables["Order"].Rows.Add("A00" + i, ACustomers[i], new DateTime(2026, 1, 1 + i));
            }
            ServiceProvider.GetSysDataService().SaveXmlData(dataSet, dataFile);
        }

        /// <summary>
        /// Follows the same order as Program.Main, StartService before showing; DoEvents then
        /// processes the queued messages so load and binding work is done before the test reads any
        /// control.
        /// </summary>
        private T Open<T>() where T : frmBase0, new()
        {
            T form = new T();
            this._Forms.Add(form);
            form.StartService();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Searches nested containers by control name and takes the first match; a name that is not
        /// found throws at the index instead of returning null.
        /// </summary>
        private static T Find<T>(Form AForm, string AName) where T : Control
        {
            return (T)AForm.Controls.Find(AName, true)[0];
        }

        private static void Click(Form AForm, string AButton)
        {
            Find<Button>(AForm, AButton).PerformClick();
        }

        /// <summary>
        /// Bindings push a control's value into the row on validation by default, so
        /// ValidateChildren stands in for the user leaving the box.
        /// </summary>
        private static void Type(Form AForm, string AEdit, string AText)
        {
            Find<TextBox>(AForm, AEdit).Text = AText;
            AForm.ValidateChildren();
        }

        private static SysLib.MasterState State(frmOrder AForm)
        {
            // Looked up on FBaseB1 itself, because GetField with NonPublic does not return private
            // fields declared on a base class when asked through a derived type.
            return (SysLib.MasterState)typeof(FBaseB1).GetField("_MasterState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AForm);
        }

        private static BindingSource Master(Form AForm)
        {
            // Same lookup on frmBase0, the class that declares bdsMaster.
            return (BindingSource)typeof(frmBase0).GetField("bdsMaster", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AForm);
        }

        /// <summary>
        /// Each flag covers a pair of buttons, so true asserts both are enabled and false only
        /// asserts that at least one is disabled; edtCustomer's ReadOnly is the sample for field
        /// editability.
        /// </summary>
        private static void AssertButtons(Form AForm, bool AAppendEdit, bool ASaveCancel, bool AReadOnly)
        {
            Assert.AreEqual(AAppendEdit, Find<Button>(AForm, "btnAppend").Enabled && Find<Button>(AForm, "btnEdit").Enabled);
            Assert.AreEqual(ASaveCancel, Find<Button>(AForm, "btnSave").Enabled && Find<Button>(AForm, "btnCancel").Enabled);
            Assert.AreEqual(AReadOnly, Find<TextBox>(AForm, "edtCustomer").ReadOnly);
        }

        /// <summary>
        /// Answers each message box that opens while it lives with the named button, and keeps its text
        /// (Mono's message box holds it in msgbox_text).
        /// </summary>
        private class MessageAnswer : IDisposable
        {
            public List<string> Texts = new List<string>();
            /// <summary>
            /// Boxes already handled, so a box still visible on the next tick is neither recorded
            /// nor clicked twice.
            /// </summary>
            private List<Form> _Answered = new List<Form>();
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread, and a modal message box keeps that
            /// thread's message loop running, so ticks still arrive while MessageBox.Show blocks
            /// the test.
            /// </summary>
            private Timer _Timer = new Timer();

            public MessageAnswer(string AButton)
            {
                this._Timer.Interval = 10;
                this._Timer.Tick += delegate
                {
                    // Copied to an array first, because clicking a button closes the box and would
                    // change OpenForms while it is being enumerated.
                    Form[] forms = new Form[Application.OpenForms.Count];
                    ((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
                    foreach (Form form in forms)
                    {
                        // Mono's message box window is a class nested inside MessageBox, which is
                        // how it is recognised here.
                        if (form.GetType().DeclaringType == typeof(MessageBox) && form.Visible && !this._Answered.Contains(form))
                        {
                            this._Answered.Add(form);
                            this.Texts.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                            foreach (Control control in form.Controls)
                            {
                                // Matched by caption, so the argument must be the button's exact
                                // text, such as OK, Yes or No.
                                if (control.Text == AButton)
                                {
                                    ((Button)control).PerformClick();
                                }
                            }
                        }
                    }
                };
                this._Timer.Start();
            }

            public void Dispose()
            {
                // Disposing stops the timer, so boxes opening after the using block ends are left
                // unanswered.
                this._Timer.Dispose();
            }
        }

        [Test]
        public void OpensOnFirstOrderInBrowse()
        {
            this.SaveOrders("张三", "李四");
            frmOrder form = this.Open<frmOrder>();
            Assert.AreEqual(2, Master(form).Count);
            Assert.AreEqual("张三", Find<TextBox>(form, "edtCustomer").Text);
            Assert.AreEqual(new DateTime(2026, 1, 1), Find<DateTimePicker>(form, "edtOrderDate").Value);
            Assert.AreEqual(SysLib.MasterState.Browse, State(form));
            // Append and Edit enabled, Save and Cancel disabled and fields read-only make up the
            // Browse layout.
            AssertButtons(form, true, false, true);
        }

        [Test]
        public void OpensEmptyWithoutDataFile()
        {
            // With no data file the DataSet comes from the schema alone, so the binding still
            // points at the Order table, just with zero rows.
            frmOrder form = this.Open<frmOrder>();
            Assert.AreEqual(0, Master(form).Count);
            Assert.AreEqual("Order", Master(form).DataMember);
        }

        [Test]
        public void AppendFiresEventsAndEntersInsert()
        {
            this.SaveOrders("张三");
            frmOrder form = this.Open<frmOrder>();
            // Handlers are attached after Open, so only events raised by this click are recorded.
            List<string> fired = new List<string>();
            form.OnMasterBeforeAppend += delegate { fired.Add("BeforeAppend"); };
            form.OnMasterNewRecord += delegate(DataRowView ARow)
            {
                fired.Add("NewRecord");
                // The row handed to NewRecord must already be the binding source's current row.
                Assert.AreSame(Master(form).Current, ARow);
            };
            Click(form, "btnAppend");
            CollectionAssert.AreEqual(new[] { "BeforeAppend", "NewRecord" }, fired);
            // The unsaved new row already counts in the binding source: one saved order plus the
            // appended one gives 2.
            Assert.AreEqual(2, Master(form).Count);
            Assert.AreEqual("", Find<TextBox>(form, "edtCustomer").Text);
            Assert.AreEqual(SysLib.MasterState.Insert, State(form));
            AssertButtons(form, false, true, false);
        }

        [Test]
        public void EditOnEmptyListAsksForAppendFirst()
        {
            frmOrder form = this.Open<frmOrder>();
            bool fired = false;
            form.OnMasterBeforeEdit += delegate { fired = true; };
            // Created before the click, because the modal box blocks Click until it is answered.
            using (MessageAnswer answer = new MessageAnswer("OK"))
            {
                Click(form, "btnEdit");
                CollectionAssert.AreEqual(new[] { "请先新增" }, answer.Texts);
            }
            Assert.IsFalse(fired);
            Assert.AreEqual(SysLib.MasterState.Browse, State(form));
        }

        [Test]
        public void EditWithRecordEntersUpdate()
        {
            this.SaveOrders("张三");
            frmOrder form = this.Open<frmOrder>();
            bool fired = false;
            form.OnMasterBeforeEdit += delegate { fired = true; };
            Click(form, "btnEdit");
            Assert.IsTrue(fired);
            Assert.AreEqual(SysLib.MasterState.Update, State(form));
            AssertButtons(form, false, true, false);
        }

        [Test]
        public void SavedOrderShowsInFormOpenedAfterwards()
        {
            // No data file first, so after saving, the order typed here must be the only row the
            // next form loads.
            frmOrder form = this.Open<frmOrder>();
            List<string> fired = new List<string>();
            form.OnMasterBeforeSave += delegate(DataRowView ARow) { fired.Add("BeforeSave " + ARow["Customer"]); };
            form.OnMasterAfterSave += delegate { fired.Add("AfterSave"); };
            Click(form, "btnAppend");
            Type(form, "edtOrderNo", "B001");
            Type(form, "edtCustomer", "王五");
            Click(form, "btnSave");
            // BeforeSave already sees the typed customer in the row, which shows that Type pushed
            // it into the data before the save.
            CollectionAssert.AreEqual(new[] { "BeforeSave 王五", "AfterSave" }, fired);
            Assert.AreEqual(SysLib.MasterState.Browse, State(form));
            form.Close();

            // A new form instance loads the file again, so this checks that the save reached the
            // disk and not only the first form's DataSet.
            frmOrder next = this.Open<frmOrder>();
            Assert.AreEqual(1, Master(next).Count);
            Assert.AreEqual("B001", Find<TextBox>(next, "edtOrderNo").Text);
            Assert.AreEqual("王五", Find<TextBox>(next, "edtCustomer").Text);
        }

        [Test]
        public void SaveWithoutChangesTellsAndBrowses()
        {
            this.SaveOrders("张三");
            frmOrder form = this.Open<frmOrder>();
            bool saved = false;
            form.OnMasterAfterSave += delegate { saved = true; };
            Click(form, "btnEdit");
            using (MessageAnswer answer = new MessageAnswer("OK"))
            {
                Click(form, "btnSave");
                CollectionAssert.AreEqual(new[] { "您没有修改任何资料" }, answer.Texts);
            }
            // Even with nothing changed, AfterSave still fires and the form goes back to Browse
            // once the message is answered.
            Assert.IsTrue(saved);
            Assert.AreEqual(SysLib.MasterState.Browse, State(form));
            AssertButtons(form, true, false, true);
        }

        [Test]
        public void SaveErrorIsToldAndKeepsInsert()
        {
            frmOrder form = this.Open<frmOrder>();
            Click(form, "btnAppend");
            Type(form, "edtCustomer", "王五");
            // A folder in the data file's place makes the write fail.
            Directory.CreateDirectory(Path.Combine(GlobalVar.AppInfo.XmlUserDataPath, "Order.XML"));
            using (MessageAnswer answer = new MessageAnswer("OK"))
            {
                Click(form, "btnSave");
                Assert.AreEqual(1, answer.Texts.Count);
                StringAssert.StartsWith("储存过程中发生错误，讯息如下：", answer.Texts[0]);
            }
            // The failed write keeps the form in Insert instead of returning it to Browse.
            Assert.AreEqual(SysLib.MasterState.Insert, State(form));
        }

        [Test]
        public void CancelAfterAppendDropsNewRow()
        {
            this.SaveOrders("张三");
            frmOrder form = this.Open<frmOrder>();
            List<string> fired = new List<string>();
            form.OnMasterBeforeCancel += delegate { fired.Add("BeforeCancel " + Master(form).Count); };
            form.OnMasterAfterCancel += delegate { fired.Add("AfterCancel " + Master(form).Count); };
            Click(form, "btnAppend");
            Type(form, "edtCustomer", "王五");
            Click(form, "btnCancel");
            // The counts show that BeforeCancel runs while the appended row still exists and
            // AfterCancel runs after it is gone: 2 rows, then 1.
            CollectionAssert.AreEqual(new[] { "BeforeCancel 2", "AfterCancel 1" }, fired);
            Assert.AreEqual("张三", Find<TextBox>(form, "edtCustomer").Text);
            // Cancelling an append leaves the state at None, while cancelling an edit returns it
            // to Browse.
            Assert.AreEqual(SysLib.MasterState.None, State(form));
        }

        [Test]
        public void CancelAfterEditRestoresValues()
        {
            this.SaveOrders("张三");
            frmOrder form = this.Open<frmOrder>();
            Click(form, "btnEdit");
            Type(form, "edtCustomer", "王五");
            Click(form, "btnCancel");
            Assert.AreEqual("张三", Find<TextBox>(form, "edtCustomer").Text);
            // Both the text box and the underlying row are checked, so the restore has to reach
            // the data and not only the control.
            Assert.AreEqual("张三", ((DataRowView)Master(form).Current)["Customer"]);
            Assert.AreEqual(SysLib.MasterState.Browse, State(form));
            AssertButtons(form, true, false, true);
        }

        [Test]
        public void ClosingFreshFormAsksNothing()
        {
            this.SaveOrders("张三");
            frmOrder form = this.Open<frmOrder>();
            using (MessageAnswer answer = new MessageAnswer("No"))
            {
                Click(form, "btnExit");
                Assert.IsEmpty(answer.Texts);
            }
            // Closing a modeless form that has been shown disposes it, so IsDisposed shows the
            // close was not held back.
            Assert.IsTrue(form.IsDisposed);
        }

        [Test]
        public void ClosingDuringEditAsks()
        {
            this.SaveOrders("张三");
            frmOrder form = this.Open<frmOrder>();
            Click(form, "btnEdit");
            Type(form, "edtCustomer", "王五");
            // Kept so that the row's value can still be checked after the form is disposed.
            DataRowView row = (DataRowView)Master(form).Current;
            // Answering No cancels the close, leaving the form undisposed with its typed text and
            // Update state intact.
            using (MessageAnswer answer = new MessageAnswer("No"))
            {
                Click(form, "btnExit");
                CollectionAssert.AreEqual(new[] { "资料尚未保存，确定离开？" }, answer.Texts);
            }
            Assert.IsFalse(form.IsDisposed);
            Assert.AreEqual("王五", Find<TextBox>(form, "edtCustomer").Text);
            Assert.AreEqual(SysLib.MasterState.Update, State(form));
            // Answering Yes lets the close go ahead, and the captured row ends up with its old
            // customer, so leaving discards the edit.
            using (MessageAnswer answer = new MessageAnswer("Yes"))
            {
                form.Close();
                Assert.AreEqual(1, answer.Texts.Count);
            }
            Assert.IsTrue(form.IsDisposed);
            Assert.AreEqual("张三", row["Customer"]);
        }

        [Test]
        public void ViewShowsFirstOrderInSplitPanels()
        {
            this.SaveOrders("张三", "李四");
            frmOrderView form = this.Open<frmOrderView>();
            Assert.AreEqual("A000", Find<TextBox>(form, "edtOrderNo").Text);
            Assert.AreEqual("张三", Find<TextBox>(form, "edtCustomer").Text);
            // The customer box sits in a SplitterPanel, so binding has to reach controls nested
            // inside the split container.
            Assert.IsInstanceOf<SplitterPanel>(Find<TextBox>(form, "edtCustomer").Parent);
        }

        /// <summary>
        /// Adds a text box whose name matches no Order column, placed at index 0 of Panel2's
        /// controls so that it comes before the customer and date boxes.
        /// </summary>
        private class ViewWithUnknownField : frmOrderView
        {
            public ViewWithUnknownField()
            {
                TextBox edtUnknown = new TextBox();
                edtUnknown.Name = "edtUnknown";
                this.splitContainer1.Panel2.Controls.Add(edtUnknown);
                this.splitContainer1.Panel2.Controls.SetChildIndex(edtUnknown, 0);
            }
        }

        [Test]
        public void UnknownFieldIsToldAndOthersStillBind()
        {
            this.SaveOrders("张三");
            ViewWithUnknownField form;
            using (MessageAnswer answer = new MessageAnswer("OK"))
            {
                form = this.Open<ViewWithUnknownField>();
                // The unknown name raises exactly one message during Open, and the customer box in
                // the same panel is still bound afterwards.
                Assert.AreEqual(1, answer.Texts.Count);
            }
            Assert.AreEqual("张三", Find<TextBox>(form, "edtCustomer").Text);
        }

        private class StartProbe : frmOrder
        {
            /// <summary>
            /// Counts SetDefaultValues calls, so the test can call StartService directly, without
            /// showing the form, and check that the method runs exactly once.
            /// </summary>
            public int Calls;

            protected override void SetDefaultValues()
            {
                base.SetDefaultValues();
                this.Calls++;
            }
        }

        [Test]
        public void StartServiceRunsSetDefaultValues()
        {
            StartProbe form = new StartProbe();
            this._Forms.Add(form);
            form.StartService();
            Assert.AreEqual(1, form.Calls);
        }
    }
}
