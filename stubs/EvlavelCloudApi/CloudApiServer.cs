// Stand-in for the Evlavel 365 master web API and its tenant APIs, as called by 003_ZenraNor's login
// window (api/Account/AuthToken, AuthRequestOTPForKEYHM, AuthVerifyOTPForKEYHM, GetTenantAppDetails,
// SetPINAuthToken, and the tenant's GetTenantDetails). It listens on 127.0.0.1 only. Accounts
// (e-mail, password, phone, whether a one-time code is needed, tenants with their connection
// strings) come from a JSON file; tokens, one-time codes and device PINs are made and checked here.
// One-time codes are "sent" by writing them to the outbox writer (the console), in place of a text
// message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace EvlavelCloudApi
{
    public class Tenant
    {
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public string ConnectionString { get; set; }
    }

    public class Account
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string PhoneNo { get; set; }
        public bool RequireOTP { get; set; }
        public List<Tenant> Tenants { get; set; } = new List<Tenant>();
    }

    public class AccountList
    {
        public List<Account> Accounts { get; set; } = new List<Account>();
    }

    public class CloudApiServer : IDisposable
    {
        private readonly Dictionary<string, Account> moAccounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> moAccessTokens = new Dictionary<string, string>();
        private readonly Dictionary<string, string[]> moOtpTokens = new Dictionary<string, string[]>();
        private readonly Dictionary<string, string> moPins = new Dictionary<string, string>();
        private readonly TextWriter moOutbox;
        private readonly JavaScriptSerializer moJson = new JavaScriptSerializer();
        private readonly object moLock = new object();
        private HttpListener moListener;
        private Thread moThread;

        public CloudApiServer(AccountList oAccounts, TextWriter oOutbox)
        {
            foreach (Account oAccount in oAccounts.Accounts)
                moAccounts[oAccount.Username] = oAccount;
            moOutbox = oOutbox;
        }

        /// <summary>The master API address ("http://127.0.0.1:port/"), the value the login window is given.</summary>
        public string BaseUrl { get; private set; }

        public void Start(int nPort)
        {
            BaseUrl = "http://127.0.0.1:" + nPort + "/";
            moListener = new HttpListener();
            moListener.Prefixes.Add(BaseUrl);
            moListener.Start();
            moThread = new Thread(Serve) { IsBackground = true, Name = "EvlavelCloudApi" };
            moThread.Start();
        }

        public void Dispose()
        {
            try { moListener?.Stop(); } catch (Exception) { }
            try { moListener?.Close(); } catch (Exception) { }
        }

        private void Serve()
        {
            while (moListener.IsListening)
            {
                HttpListenerContext oContext;
                try { oContext = moListener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(oContext); }
                catch (Exception ex) { Reply(oContext, 500, ex.Message); }
            }
        }

        private void Handle(HttpListenerContext oContext)
        {
            string sPath = oContext.Request.Url.AbsolutePath.TrimEnd('/');
            string sBody;
            using (var oReader = new StreamReader(oContext.Request.InputStream, Encoding.UTF8))
                sBody = oReader.ReadToEnd();
            string sMethod = oContext.Request.HttpMethod;

            if (sMethod == "POST" && sPath == "/api/Account/AuthToken")
                AuthToken(oContext, moJson.Deserialize<Dictionary<string, object>>(sBody));
            else if (sMethod == "POST" && sPath == "/api/Account/AuthRequestOTPForKEYHM")
                RequestOtp(oContext, moJson.Deserialize<Dictionary<string, object>>(sBody));
            else if (sMethod == "POST" && sPath == "/api/Account/AuthVerifyOTPForKEYHM")
                VerifyOtp(oContext, moJson.Deserialize<Dictionary<string, object>>(sBody));
            else if (sMethod == "GET" && sPath == "/api/Account/GetTenantAppDetails")
                TenantAppDetails(oContext);
            else if (sMethod == "POST" && sPath == "/api/Account/SetPINAuthToken")
                SetPin(oContext, moJson.Deserialize<Dictionary<string, object>>(sBody));
            else if (sMethod == "GET" && sPath.StartsWith("/tenant/") && sPath.EndsWith("/api/Account/GetTenantDetails"))
                TenantDetails(oContext, sPath.Substring("/tenant/".Length).Split('/')[0]);
            else
                Reply(oContext, 404, "Not found");
        }

        private void AuthToken(HttpListenerContext oContext, Dictionary<string, object> oBody)
        {
            string sUser = Text(oBody, "Username");
            Account oAccount;
            bool bOk = false;
            lock (moLock)
            {
                if (moAccounts.TryGetValue(sUser, out oAccount))
                {
                    if (oBody.ContainsKey("Pin"))
                    {
                        string sPin;
                        bOk = moPins.TryGetValue(PinKey(sUser, Text(oBody, "DeviceId")), out sPin) && sPin == Text(oBody, "Pin");
                    }
                    else
                        bOk = oAccount.Password == Text(oBody, "Password");
                }
            }
            if (!bOk)
            {
                Reply(oContext, 401, "Unauthorized");
                return;
            }
            if (oAccount.RequireOTP)
            {
                string sOtpToken = NewToken();
                lock (moLock)
                    moOtpTokens[sOtpToken] = new[] { oAccount.Username, null };
                ReplyJson(oContext, 202, new { result = new { OTPAccessToken = sOtpToken, Username = oAccount.Username } });
                return;
            }
            ReplyJson(oContext, 200, new { result = new { AccessToken = IssueAccessToken(oAccount.Username) } });
        }

        private void RequestOtp(HttpListenerContext oContext, Dictionary<string, object> oBody)
        {
            string sOtpToken = Text(oBody, "OTPAccessToken");
            string sCode;
            Account oAccount;
            lock (moLock)
            {
                string[] aOtp;
                if (!moOtpTokens.TryGetValue(sOtpToken, out aOtp) || !moAccounts.TryGetValue(aOtp[0], out oAccount))
                {
                    Reply(oContext, 401, "Unauthorized");
                    return;
                }
                sCode = RandomDigits(6);
                aOtp[1] = sCode;
            }
            lock (moOutbox)
            {
                moOutbox.WriteLine("OTP " + sCode + " to " + oAccount.PhoneNo + " for " + oAccount.Username);
                moOutbox.Flush();
            }
            ReplyJson(oContext, 200, new { result = new { PhoneNo = oAccount.PhoneNo } });
        }

        private void VerifyOtp(HttpListenerContext oContext, Dictionary<string, object> oBody)
        {
            string sOtpToken = Text(oBody, "OTPAccessToken");
            string sUser;
            lock (moLock)
            {
                string[] aOtp;
                if (!moOtpTokens.TryGetValue(sOtpToken, out aOtp) || aOtp[1] == null || aOtp[1] != Text(oBody, "OTPCode").Trim())
                {
                    Reply(oContext, 401, "Unauthorized");
                    return;
                }
                moOtpTokens.Remove(sOtpToken);
                sUser = aOtp[0];
            }
            ReplyJson(oContext, 200, new { result = new { AccessToken = IssueAccessToken(sUser) } });
        }

        private void TenantAppDetails(HttpListenerContext oContext)
        {
            Account oAccount = Bearer(oContext);
            if (oAccount == null)
                return;
            var aResult = new List<object>();
            foreach (Tenant oTenant in oAccount.Tenants)
                aResult.Add(new { WebApiUrl = BaseUrl + "tenant/" + Uri.EscapeDataString(oTenant.Name), oTenant.IsActive });
            ReplyJson(oContext, 200, new { result = aResult });
        }

        private void TenantDetails(HttpListenerContext oContext, string sTenant)
        {
            Account oAccount = Bearer(oContext);
            if (oAccount == null)
                return;
            sTenant = Uri.UnescapeDataString(sTenant);
            Tenant oFound = oAccount.Tenants.Find(t => t.Name == sTenant);
            if (oFound == null)
            {
                Reply(oContext, 404, "No such tenant");
                return;
            }
            ReplyJson(oContext, 200, new { ConnectionString = oFound.ConnectionString });
        }

        private void SetPin(HttpListenerContext oContext, Dictionary<string, object> oBody)
        {
            Account oAccount = Bearer(oContext);
            if (oAccount == null)
                return;
            string sPin = Text(oBody, "NewPIN");
            if (sPin.Length < 4)
            {
                Reply(oContext, 400, "PIN too short");
                return;
            }
            lock (moLock)
                moPins[PinKey(oAccount.Username, Text(oBody, "DeviceId"))] = sPin;
            ReplyJson(oContext, 200, new { result = "success" });
        }

        private Account Bearer(HttpListenerContext oContext)
        {
            string sHeader = oContext.Request.Headers["Authorization"] ?? string.Empty;
            string sUser = null;
            Account oAccount = null;
            if (sHeader.StartsWith("Bearer "))
            {
                lock (moLock)
                {
                    if (moAccessTokens.TryGetValue(sHeader.Substring(7), out sUser))
                        moAccounts.TryGetValue(sUser, out oAccount);
                }
            }
            if (oAccount == null)
                Reply(oContext, 401, "Unauthorized");
            return oAccount;
        }

        private string IssueAccessToken(string sUser)
        {
            string sToken = NewToken();
            lock (moLock)
                moAccessTokens[sToken] = sUser;
            return sToken;
        }

        private static string PinKey(string sUser, string sDevice)
        {
            return sUser.ToLowerInvariant() + "|" + sDevice;
        }

        private static string Text(Dictionary<string, object> oBody, string sName)
        {
            object oValue;
            return oBody != null && oBody.TryGetValue(sName, out oValue) && oValue != null ? oValue.ToString() : string.Empty;
        }

        private static string NewToken()
        {
            byte[] aBytes = new byte[32];
            using (var oRandom = RandomNumberGenerator.Create())
                oRandom.GetBytes(aBytes);
            return Convert.ToBase64String(aBytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        private static string RandomDigits(int nCount)
        {
            byte[] aBytes = new byte[nCount];
            using (var oRandom = RandomNumberGenerator.Create())
                oRandom.GetBytes(aBytes);
            var oText = new StringBuilder();
            foreach (byte b in aBytes)
                oText.Append((char)('0' + b % 10));
            return oText.ToString();
        }

        private void ReplyJson(HttpListenerContext oContext, int nStatus, object oValue)
        {
            oContext.Response.ContentType = "application/json";
            Reply(oContext, nStatus, moJson.Serialize(oValue));
        }

        private static void Reply(HttpListenerContext oContext, int nStatus, string sText)
        {
            try
            {
                byte[] aBytes = Encoding.UTF8.GetBytes(sText);
                oContext.Response.StatusCode = nStatus;
                oContext.Response.ContentLength64 = aBytes.Length;
                oContext.Response.OutputStream.Write(aBytes, 0, aBytes.Length);
                oContext.Response.OutputStream.Close();
            }
            catch (Exception) { }
        }
    }
}
