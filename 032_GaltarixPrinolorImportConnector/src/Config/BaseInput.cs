/*
 * Defines the configuration records for import inputs. A shared base holds the id, display name,
 * description and an active flag. The active-import variant adds only a connector type, and the
 * passive-input variant carries polling, OAuth2, proxy and certificate settings. The secret fields
 * hold whatever ConfigInfo.EncryptPassword returns. Each Set method encrypts plain text into its
 * field, and each Get method returns the ConfigInfo.DecryptPassword result as a
 * GaltarixSecureString. WindowsCredentials follows the same pattern for a separate user name and
 * password.
 */
using System;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
  public class ActiveImport : BaseInput
  {
    public eActiveImportType Connector;
  }

  public class BaseInput
  {
    public int Id;
    public string DisplayName;
    public string Description;
    /// <summary>
    /// A newly created input counts as active unless this is cleared.
    /// </summary>
    public bool IsActive = true;
    public override string ToString()
    {
      // Lists and combo boxes that display the object through ToString show its display name.
      return DisplayName;
    }
  }

  public class PassiveInput : BaseInput
  {
    public string UserName;
    /// <summary>
    /// Holds DateTime.MinValue until SetPreviousErrorTime stores a time.
    /// </summary>
    public DateTime PreviousErrorTime = DateTime.MinValue;
    public DateTime GetPreviousErrorTime()
    {
      return PreviousErrorTime;
    }
    public void SetPreviousErrorTime(DateTime errTime)
    {
      PreviousErrorTime = errTime;
    }
    public GaltarixSecureString GetProxyPassword()
    {
      return ConfigInfo.DecryptPassword(ProxyPassword);
    }
    public void SetProxyPassword(string proxyPassword)
    {
      ProxyPassword = ConfigInfo.EncryptPassword(proxyPassword);
    }
    public GaltarixSecureString GetPassword()
    {
      return ConfigInfo.DecryptPassword(Password);
    }
    public void SetPassword(string password)
    {
      Password = ConfigInfo.EncryptPassword(password);
    }
    public GaltarixSecureString GetClientSecret()
    {
      return ConfigInfo.DecryptPassword(ClientSecret);
    }
    public void SetClientSecret(string clientSecret)
    {
      ClientSecret = ConfigInfo.EncryptPassword(clientSecret);
    }
    /// <summary>
    /// Assign this through SetPassword so that GetPassword receives a value produced by
    /// EncryptPassword.
    /// </summary>
    public string Password;
    public int PollCycle = 60;
    public string ClientId;
    public string TenantId;
    public string ClientSecret;
    public string RedirectUri;
    public string PassiveInputId;
    public bool EnableOAuth2;
    public frmEditOAuthLogin.GrantType GrantType;
    public string AuthCodeUrl;
    public string TokenUrl;
    public string Scopes;
    public string AuthorizationServer = "MICROSOFT";
    public string ProxyServerAddress;
    public string ProxyUserName;
    public string ProxyPassword;
    public frmEditOAuthLogin.AuthenticationMode AuthenticationMode;
    public string Thumbprint;
  }

  public class WindowsCredentials
  {
    public string UserName;
    public string Password;
    public string ClientId;

    public GaltarixSecureString GetPassword()
    {
      return ConfigInfo.DecryptPassword(Password);
    }
    public void SetPassword(string password)
    {
      Password = ConfigInfo.EncryptPassword(password);
    }
  }
}
