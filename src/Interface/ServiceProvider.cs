namespace WelreLix.Interface
{
    /// <summary>
    /// Each service type names its schema and data file, and the table that they hold.
    /// </summary>
    public enum DataServiceType
    {
        Order
    }

    public static class ServiceProvider
    {
        private static SysDataService _SysDataService = new SysDataService();

        public static SysDataService GetSysDataService()
        {
            return _SysDataService;
        }
    }
}
