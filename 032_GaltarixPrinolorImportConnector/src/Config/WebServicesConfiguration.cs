/*
 * Holds web service settings: an SSL flag, port 8001 by default, and an empty ThumbPrint.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    // local configuration class
    public class WebServicesConfiguration
    {
        public bool UseSSL;
        public int Port = 8001;
        public string ThumbPrint = "";
    }
}
