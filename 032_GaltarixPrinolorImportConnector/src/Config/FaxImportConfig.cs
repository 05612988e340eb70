using System.Collections.Generic;
using Galtarix.PRINOLOR.ImportConnector.Config.albin;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
  /// <summary>
  /// Fax server import input; the host defaults to localhost and the server type to CYROTO.
  /// </summary>
  public class FaxImportConfig : PassiveInput
  {
    public WindowsCredentials WindowsLogin = new WindowsCredentials();
    private List<FaxFilter> faxFilter = new List<FaxFilter>();
    private string host = "localhost";
    public string Host
    {
      get
      {
        return host;
      }

      set
      {
        host = value;
      }
    }
    public List<FaxFilter> FaxFilterList
    {
      get
      {
        return faxFilter;
      }
      // The list is replaced by reference, and null is stored as given.
      set
      {
        faxFilter = value;
      }
    }
    public ServerInfoTypeType ServerType = ServerInfoTypeType.CYROTO;
    public ServerInfoTypeMode ServerMode;
  }
}
