namespace Galtarix.PRINOLOR.ImportConnector.Config.cyroto
{
    /// <summary>
    /// Versions found by a connection test: this connector, the server's message interface (TWS)
    /// and its admin interface (CYROTO). IsValid is cleared by a check that fails.
    /// </summary>
    public class InterfaceVersion
    {
        public bool IsValid;
        public string KcConnectorVersion;
        public string TwsVersion;
        public string CyrotoVersion;

        /// <summary>
        /// Lowest server versions this connector works with.
        /// </summary>
        public static InterfaceVersion GetMin()
        {
            InterfaceVersion min = new InterfaceVersion();
            min.IsValid = true;
            min.TwsVersion = "3.10";
            min.CyrotoVersion = "3.10";
            return min;
        }
    }
}
