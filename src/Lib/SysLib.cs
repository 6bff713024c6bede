namespace WelreLix.Lib.SystemLib
{
    public static class SysLib
    {
        /// <summary>
        /// The record states of a maintenance form; None is a fresh form's value.
        /// </summary>
        public enum MasterState
        {
            None,
            Browse,
            Insert,
            Update
        }
    }

    public static class GlobalVar
    {
        /// <summary>
        /// The folders that the program sets at its start: the XML schemas and the user's data files.
        /// </summary>
        public static class AppInfo
        {
            public static string XmlSchemaPath { get; set; }
            public static string XmlUserDataPath { get; set; }
        }
    }
}
