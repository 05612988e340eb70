using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using EvlavelCloudApi;
using Xunit;

namespace ZenraNor.Tests
{
    /// <summary>
    /// The login window cannot be shown here (WPF), so these tests send the window's requests, built
    /// from its own request types as it builds them, to the stand-in API and read the replies into
    /// its reply types.
    /// </summary>
    public class LoginExchangeTests : IDisposable
    {
        private readonly StringWriter moOutbox = new StringWriter();
        private readonly CloudApiServer moServer;
        private readonly JavaScriptSerializer moJson = new JavaScriptSerializer();
        private const string Connection = "Server=tcp:127.0.0.1,1433;Initial Catalog=KH;User ID=kh;Password=khpass";

        public LoginExchangeTests()
        {
            var oAccounts = new AccountList();
            var oAccount = new Account { Username = "user@example.com", Password = "secret", PhoneNo = "+353 1 555 0100", RequireOTP = true };
            oAccount.Tenants.Add(new Tenant { Name = "old", IsActive = false, ConnectionString = "Server=old" });
            oAccount.Tenants.Add(new Tenant { Name = "demo", IsActive = true, ConnectionString = Connection });
            oAccounts.Accounts.Add(oAccount);
            moServer = new CloudApiServer(oAccounts, moOutbox);
            var oProbe = new TcpListener(IPAddress.Loopback, 0);
            oProbe.Start();
            int nPort = ((IPEndPoint)oProbe.LocalEndpoint).Port;
            oProbe.Stop();
            moServer.Start(nPort);
        }

        public void Dispose()
        {
            moServer.Dispose();
        }

        private HttpStatusCode Send(string sUrl, string sMethod, object oBody, string sToken, out string sReply)
        {
            var oRequest = (HttpWebRequest)WebRequest.Create(new Uri(sUrl));
            oRequest.Method = sMethod;
            if (sToken != null)
                oRequest.Headers.Add("Authorization", "Bearer " + sToken);
            if (oBody != null)
            {
                oRequest.ContentType = "application/json";
                byte[] aBytes = Encoding.UTF8.GetBytes(moJson.Serialize(oBody));
                oRequest.ContentLength = aBytes.Length;
                using (Stream oStream = oRequest.GetRequestStream())
                    oStream.Write(aBytes, 0, aBytes.Length);
            }
            try
            {
                using (var oResponse = (HttpWebResponse)oRequest.GetResponse())
                using (var oReader = new StreamReader(oResponse.GetResponseStream()))
                {
                    sReply = oReader.ReadToEnd();
                    return oResponse.StatusCode;
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                sReply = string.Empty;
                return ((HttpWebResponse)ex.Response).StatusCode;
            }
        }

        [Fact]
        public void PasswordThenOneTimeCodeGivesActiveTenantConnectionAndSetsPin()
        {
            string sMaster = moServer.BaseUrl;
            string sReply;

            var oLogin = new AzureLogin { Username = "user@example.com", Password = "secret" };
            Assert.Equal(HttpStatusCode.Accepted, Send(sMaster + "api/Account/AuthToken", "POST", oLogin, null, out sReply));
            var oOtpNeeded = moJson.Deserialize<AzureLogonDTOResponse>(sReply);
            Assert.False(string.IsNullOrEmpty(oOtpNeeded.result.OTPAccessToken));

            Assert.Equal(HttpStatusCode.OK, Send(sMaster + "api/Account/AuthRequestOTPForKEYHM", "POST", oOtpNeeded.result, null, out sReply));
            Assert.Equal("+353 1 555 0100", moJson.Deserialize<AzureLogonDTOSentResponse>(sReply).result.PhoneNo);
            string sCode = Regex.Match(moOutbox.ToString(), @"OTP (\d{6})").Groups[1].Value;

            var oWrongCode = new AzureLogonDTO { OTPAccessToken = oOtpNeeded.result.OTPAccessToken, Username = "user@example.com", OTPCode = sCode == "000000" ? "111111" : "000000" };
            Assert.Equal(HttpStatusCode.Unauthorized, Send(sMaster + "api/Account/AuthVerifyOTPForKEYHM", "POST", oWrongCode, null, out sReply));
            var oCode = new AzureLogonDTO { OTPAccessToken = oOtpNeeded.result.OTPAccessToken, Username = "user@example.com", OTPCode = sCode };
            Assert.Equal(HttpStatusCode.OK, Send(sMaster + "api/Account/AuthVerifyOTPForKEYHM", "POST", oCode, null, out sReply));
            string sToken = moJson.Deserialize<AzureLogonResponse>(sReply).result.AccessToken;

            Assert.Equal(HttpStatusCode.OK, Send(sMaster + "api/Account/GetTenantAppDetails", "GET", null, sToken, out sReply));
            AzureGetTenantResult oActive = null;
            foreach (AzureGetTenantResult oItem in moJson.Deserialize<AzureGetTenantResponse>(sReply).result)
                if (oItem.IsActive) oActive = oItem;
            string sTenant = oActive.WebApiUrl.Trim();
            if (!sTenant.EndsWith("/")) sTenant += "/";
            Assert.Equal(HttpStatusCode.OK, Send(sTenant + "api/Account/GetTenantDetails", "GET", null, sToken, out sReply));
            Assert.Equal(Connection, moJson.Deserialize<AzureGetTenantConnectionStringResponse>(sReply).ConnectionString);

            // The PIN is set for this device (RegCode's id), and then signs in with the device id.
            var oSetPin = new AzureLogonSetPinToken { DeviceId = RegCode.AzureDeviceID, NewPIN = "4321" };
            Assert.Equal(HttpStatusCode.OK, Send(sMaster + "api/Account/SetPINAuthToken", "POST", oSetPin, sToken, out sReply));
            var oPin = new AzurePINAuthentication { Username = "user@example.com", DeviceId = RegCode.AzureDeviceID, Pin = "4321" };
            Assert.Equal(HttpStatusCode.Accepted, Send(sMaster + "api/Account/AuthToken", "POST", oPin, null, out sReply));
            oPin.Pin = "9999";
            Assert.Equal(HttpStatusCode.Unauthorized, Send(sMaster + "api/Account/AuthToken", "POST", oPin, null, out sReply));
        }

        [Fact]
        public void WrongPasswordAndMissingTokenAreRefused()
        {
            string sReply;
            Assert.Equal(HttpStatusCode.Unauthorized, Send(moServer.BaseUrl + "api/Account/AuthToken", "POST", new AzureLogin { Username = "user@example.com", Password = "nope" }, null, out sReply));
            Assert.Equal(HttpStatusCode.Unauthorized, Send(moServer.BaseUrl + "api/Account/GetTenantAppDetails", "GET", null, "made-up", out sReply));
        }
    }

    public class RegistryAndResourceTests
    {
        [Fact]
        public void DeviceIdIsAGuidKeptEncryptedUnderRO()
        {
            string sId = RegCode.AzureDeviceID;

            Assert.True(Guid.TryParse(sId, out _));
            using (var oKey = RegCode.GetAppRegistryKey())
            {
                string sStored = Convert.ToString(oKey.GetValue("RO", ""));
                Assert.NotEqual(sId, sStored);
                Assert.Equal(sId, Encryption.Decrypt(sStored));
            }
            Assert.Equal(sId, RegCode.AzureDeviceID);
        }

        [Fact]
        public void ResourceStringsFillPlaceholdersAndMissingOnesAreEmpty()
        {
            Assert.Equal("The PIN is not valid. 2 attempt(s) left.", ResCode.GetResourceString("InvalidPin", "2"));
            Assert.False(string.IsNullOrEmpty(ResCode.GetResourceString("CannotProceed")));
            Assert.Equal("", ResCode.GetResourceString("NoSuchString"));
            Assert.Equal("", ResCode.GetResourceString(""));
        }
    }
}
