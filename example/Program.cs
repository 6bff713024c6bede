using System;
using System.IO;
using System.Windows.Forms;
using WelreLix.BaseForm;
using WelreLix.Lib.SystemLib;

namespace WelreLix.Example
{
    /// <summary>
    /// The application's part: sets the data folders, readies a form through StartService and runs it.
    /// Started with the argument "view", it opens the Order view instead of the Order form.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            GlobalVar.AppInfo.XmlSchemaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema");
            GlobalVar.AppInfo.XmlUserDataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            Directory.CreateDirectory(GlobalVar.AppInfo.XmlUserDataPath);
            Application.EnableVisualStyles();
            frmBase0 form = (args.Length > 0 && args[0] == "view") ? (frmBase0)new frmOrderView() : new frmOrder();
            form.StartService();
            Application.Run(form);
        }
    }
}
