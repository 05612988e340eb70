// The request and reply bodies of the Evlavel 365 web API, as the login window serializes and reads
// them with JavaScriptSerializer (property names are the JSON keys).
namespace ZenraNor
{
    /// <summary>api/Account/AuthToken with e-mail address and password.</summary>
    public class AzureLogin
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    /// <summary>api/Account/AuthToken with the PIN set earlier for this device.</summary>
    public class AzurePINAuthentication
    {
        public string Username { get; set; }
        public string DeviceId { get; set; }
        public string Pin { get; set; }
    }

    /// <summary>api/Account/SetPINAuthToken: the new PIN for this device.</summary>
    public class AzureLogonSetPinToken
    {
        public string DeviceId { get; set; }
        public string NewPIN { get; set; }
    }

    /// <summary>The one-time-code step: the token from a 202 reply, the user and the typed code.</summary>
    public class AzureLogonDTO
    {
        public string OTPAccessToken { get; set; }
        public string Username { get; set; }
        public string OTPCode { get; set; }
    }

    /// <summary>The 202 reply of api/Account/AuthToken: a one-time code is needed.</summary>
    public class AzureLogonDTOResponse
    {
        public AzureLogonDTO result { get; set; }
    }

    public class AzureLogonDTOSent
    {
        public string PhoneNo { get; set; }
    }

    /// <summary>The reply of api/Account/AuthRequestOTPForKEYHM: where the code was sent.</summary>
    public class AzureLogonDTOSentResponse
    {
        public AzureLogonDTOSent result { get; set; }
    }

    public class AzureLogonResult
    {
        public string AccessToken { get; set; }
    }

    /// <summary>A successful sign-in (api/Account/AuthToken or AuthVerifyOTPForKEYHM).</summary>
    public class AzureLogonResponse
    {
        public AzureLogonResult result { get; set; }
    }

    public class AzureGetTenantResult
    {
        public string WebApiUrl { get; set; }
        public bool IsActive { get; set; }
    }

    /// <summary>The reply of api/Account/GetTenantAppDetails: the user's tenants.</summary>
    public class AzureGetTenantResponse
    {
        public AzureGetTenantResult[] result { get; set; }
    }

    /// <summary>The reply of the tenant's api/Account/GetTenantDetails.</summary>
    public class AzureGetTenantConnectionStringResponse
    {
        public string ConnectionString { get; set; }
    }
}
