using System.Data;
using System.Windows.Forms;

namespace WelreLix.Lib.CommonLib
{
    public static class DataLib
    {
        /// <summary>
        /// The DataTable that the binding source shows.
        /// </summary>
        public static DataTable GetDataTable(BindingSource ABindingSource)
        {
            return ((DataView)ABindingSource.List).Table;
        }
    }
}
