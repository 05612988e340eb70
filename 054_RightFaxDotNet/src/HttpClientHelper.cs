/*
 * Extension methods that run JSON GET, binary GET, POST, PUT and DELETE requests on an HttpClient.
 * Each turns the outcome into a return value plus a caller-supplied ErrorResponse instead of
 * letting request exceptions escape. IsSuccess fills in the status code and a server or
 * reason-phrase message for non-2xx responses. Each catch block flattens the exception chain into
 * the message. Newtonsoft.Json serializes and parses the bodies, and the enableRFaxMsgDump flag
 * adds request and response traces. CreateClient builds the client: it sets Basic credentials, an
 * optional proxy, a certificate callback that ValidateServerCertificateMain decides, and the
 * process-wide security protocol.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System;
using System.Security;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace RightFaxDotNet
{
    public static class HttpClientHelper
    {
        /// <summary>
        /// Returns default(T) on any failure. errorResponse.StatusCode always ends up as the HTTP
        /// status (for example 200 or 404), or 0 after an exception, which includes a JSON error on
        /// a 2xx body. Message is written only on failure, so on success it keeps whatever the
        /// caller passed in.
        /// </summary>
        public static async Task<T> Get<T>(this HttpClient client, string url, ErrorResponse errorResponse, bool enableRFaxMsgDump)
        {
            T respData = default(T);
            int httpStatusCode = 0;
            string reasonPhrase = string.Empty;
            bool jsonOk = false;
            bool isSuccess = false;
            string respContent = string.Empty;

            try
            {
                if (enableRFaxMsgDump)
                {
                    Trace.WriteRequestDump("GET", url, null);
                }

                HttpResponseMessage response = await client.GetAsync(url);

                httpStatusCode = (int)response.StatusCode;
                reasonPhrase = response.ReasonPhrase;

                isSuccess = HttpClientHelper.IsSuccess(response, errorResponse);

                // The body is read whatever the status, because the response dump needs it as well
                // as deserialization.
                respContent = await response.Content.ReadAsStringAsync();

                if (isSuccess)
                {
                    respData = JsonConvert.DeserializeObject<T>(respContent);
                    jsonOk = true;
                }
                else
                {
                    Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.Get<T> error: Url={0} Message={1} HttpStatusCode={2}", url, errorResponse.Message, errorResponse.StatusCode);
                }

                if (enableRFaxMsgDump)
                {
                    Trace.WriteResponseDump(response, respContent);
                }
            }
            catch (Exception ex)
            {
                httpStatusCode = 0;
                string exceptionMessage = GetAllErrorMessages(ex);
                errorResponse.Message = exceptionMessage;
                Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.Get<T> exception: Url={0} Message={1}", url, errorResponse.Message);
            }
            // Placed after the catch so it also runs after an exception, when httpStatusCode has
            // been reset to 0.
            errorResponse.StatusCode = httpStatusCode;

            return respData;
        }

        /// <summary>
        /// Joins the message of the exception and of each inner exception, outermost first and one
        /// per line, recursing until InnerException is null.
        /// </summary>
        public static string GetAllErrorMessages(Exception ex)
        {
            string message = ex.Message;
            if(ex.InnerException != null)
            {
                message += Environment.NewLine + GetAllErrorMessages(ex.InnerException);
            }

            return message;
        }

        /// <summary>
        /// Returns the raw body, or null. Unlike Get&lt;T&gt;, errorResponse is written only on
        /// failure: IsSuccess fills it for non-2xx responses and the catch sets status 0. A
        /// successful call leaves both fields as the caller passed them.
        /// </summary>
        public static async Task<byte[]> GetBinary(this HttpClient client, string url, ErrorResponse errorResponse, bool enableRFaxMsgDump)
        {
            byte[] byteArray = null;
            int binContentLength = 0;

            try
            {
                if (enableRFaxMsgDump)
                {
                    Trace.WriteRequestDump("GET", url, null);
                }

                HttpResponseMessage response = await client.GetAsync(url);

                if (HttpClientHelper.IsSuccess(response, errorResponse))
                {
                    byteArray = await response.Content.ReadAsByteArrayAsync();
                    if(byteArray != null)
                    {
                        binContentLength = byteArray.Length;
                    }
                }
                else
                {
                    Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.GetBinary error: Url={0} Message={1} HttpStatusCode={2}", url, errorResponse.Message, errorResponse.StatusCode);
                }

                if (enableRFaxMsgDump)
                {
                    // Only the length is traced, and it stays 0 when the request did not succeed.
                    Trace.WriteResponseDump(string.Format("Binary content length={0}", binContentLength), false, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                byteArray = null;
                string exceptionMessage = GetAllErrorMessages(ex);
                errorResponse.Message = exceptionMessage;
                errorResponse.StatusCode = 0;
                Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.GetBinary exception: Url={0} Message={1}", url, errorResponse.Message);
            }

            return byteArray;
        }

        /// <summary>
        /// Not async. A serialization failure is reported as a completed Task of false and nothing
        /// is sent; otherwise the task of the content overload is returned as is. Null properties
        /// are left out of the JSON. The dump flag goes no further, because the content overload
        /// has no dump step.
        /// </summary>
        public static Task<bool> PostX(this HttpClient client, string url, object instance, ErrorResponse errorResponse, bool enableRFaxMsgDump)
        {
            StringContent content = null;

            try
            {
                content = new StringContent(JsonConvert.SerializeObject(instance, Formatting.Indented,
                    new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    }), Encoding.UTF8, "application/json");
            }
            catch(Exception ex)
            {
                string exceptionMessage = GetAllErrorMessages(ex);
                errorResponse.Message = exceptionMessage;
                errorResponse.StatusCode = 0;
                Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.Post SerializeObject exception: Url={0} Message={1}", url, errorResponse.Message);
                return Task.FromResult(false);
            }
            return HttpClientHelper.PostX(client, url, content, errorResponse);
        }

        /// <summary>
        /// True only for 2xx. On non-2xx, IsSuccess has already filled errorResponse. After an
        /// exception the status is 0 unless the response had already arrived. Success leaves
        /// errorResponse untouched.
        /// </summary>
        public static async Task<bool> PostX(this HttpClient client, string url, HttpContent content, ErrorResponse errorResponse)
        {
            bool retVal = false;
            int httpStatusCode = 0;

            try
            {
                HttpResponseMessage response = await client.PostAsync(url, content);

                httpStatusCode = (int)response.StatusCode;

                retVal = HttpClientHelper.IsSuccess(response, errorResponse);

                if (!retVal)
                {
                    Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.Post error: Url={0} Message={1} HttpStatusCode={2}", url, errorResponse.Message, errorResponse.StatusCode);
                    return retVal;
                }

                Trace.WriteStr(Trace.TraceIds.General_40, "\nPOST: {0}\nResponse {1}", url, response.StatusCode);
            }
            catch (Exception ex)
            {
                string exceptionMessage = GetAllErrorMessages(ex);
                errorResponse.Message = exceptionMessage;
                errorResponse.StatusCode = httpStatusCode;

                Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.Post exception: Url={0} Message={1} HttpStatusCode={2}", url, errorResponse.Message, httpStatusCode);
            }

            return retVal;
        }

        /// <summary>
        /// Same serialize-then-delegate pattern as PostX, but the dump flag is passed on.
        /// </summary>
        public static Task<bool> Put(this HttpClient client, string url, object instance, ErrorResponse errorResponse, bool enableRFaxMsgDump)
        {
            StringContent content = null;

            try
            {
                content = new StringContent(JsonConvert.SerializeObject(instance, Formatting.Indented, 
                    new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    }), Encoding.UTF8, "application/json");
            }
            catch (Exception ex)
            {
                string exceptionMessage = GetAllErrorMessages(ex);
                errorResponse.Message = exceptionMessage;
                errorResponse.StatusCode = 0;
                Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.Put SerializeObject exception: Url={0} Message={1}", url, errorResponse.Message);
                return Task.FromResult(false);
            }

            return HttpClientHelper.Put(client, url, content, errorResponse, enableRFaxMsgDump);
        }

        public static async Task<bool> Put(this HttpClient client, string url, HttpContent content, ErrorResponse errorResponse, bool enableRFaxMsgDump)
        {
            bool retVal = false;
            int httpStatusCode = 0;

            try
            {
                if (enableRFaxMsgDump)
                {
                    // For the dump, the content is read, parsed and re-indented before sending.
                    // Content that isn't JSON makes this throw; the catch reports it and no PUT is
                    // sent.
                    string msg = JsonConvert.SerializeObject(JsonConvert.DeserializeObject(await content.ReadAsStringAsync()), Formatting.Indented);
                    Trace.WriteRequestDump("PUT", url, msg);
                }

                HttpResponseMessage response = await client.PutAsync(url, content);

                httpStatusCode = (int)response.StatusCode;

                retVal = HttpClientHelper.IsSuccess(response, errorResponse);

                if (!retVal)
                {
                    Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.Put error: Url={0} Message={1} HttpStatusCode={2}", url, errorResponse.Message, errorResponse.StatusCode);
                }

                if (enableRFaxMsgDump)
                {
                    string respContent = await response.Content.ReadAsStringAsync();
                    Trace.WriteResponseDump(response, respContent);
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = GetAllErrorMessages(ex);
                errorResponse.Message = exceptionMessage;
                errorResponse.StatusCode = httpStatusCode;

                Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.Put exception: Url={0} Message={1} HttpStatusCode={2}", url, errorResponse.Message, httpStatusCode);
            }

            return retVal;
        }

        /// <summary>
        /// Same result rules as the content overload of PostX: true only for 2xx, status 0 if the
        /// failure came before any response.
        /// </summary>
        public static async Task<bool> Delete(this HttpClient client, string url, ErrorResponse errorResponse, bool enableRFaxMsgDump)
        {
            bool retVal = false;
            int httpStatusCode = 0;

            try
            {
                if(enableRFaxMsgDump)
                {
                    Trace.WriteRequestDump("DELETE", url, null);
                }

                HttpResponseMessage response = await client.DeleteAsync(url);

                httpStatusCode = (int) response.StatusCode;

                retVal = HttpClientHelper.IsSuccess(response, errorResponse);

                if (!retVal)
                {
                    Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper. Delete error: Url={0} Message={1} HttpStatusCode={2}", url, errorResponse.Message, errorResponse.StatusCode);
                }

                if (enableRFaxMsgDump)
                {
                    string respContent = await response.Content.ReadAsStringAsync();
                    Trace.WriteResponseDump(response, respContent);
                }
            }
            catch(Exception ex)
            {
                string exceptionMessage = GetAllErrorMessages(ex);
                errorResponse.Message = exceptionMessage;
                errorResponse.StatusCode = httpStatusCode;

                Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.Delete exception: Url={0} Message={1} HttpStatusCode={2}", url, errorResponse.Message, httpStatusCode);
            }

            return retVal;
        }

        /// <summary>
        /// Returns IsSuccessStatusCode and writes errorResponse only for non-2xx. The body is read
        /// by blocking on .Result and parsed as ErrorResponse to take the server's Message. A parse
        /// error, or a body that deserializes to null so that respData.Message throws, falls back
        /// to ReasonPhrase. Only the first 4096 characters of the body are traced; a 5000-character
        /// body loses its last 904.
        /// </summary>
        private static bool IsSuccess(HttpResponseMessage response, ErrorResponse errorResponse)
        {
            bool retVal = false;
            if (response.IsSuccessStatusCode)
            {
                retVal = true;
            }
            else
            {
                ErrorResponse respData;
                string errContent = string.Empty;

                try
                {
                    // Set before reading so the status survives a read or parse failure.
                    errorResponse.StatusCode = (int)response.StatusCode;
                    errContent = response.Content.ReadAsStringAsync().Result;
                    respData = JsonConvert.DeserializeObject<ErrorResponse>(errContent);
                    errorResponse.Message = respData.Message;
                }
                catch (Exception ex)
                {
                    errorResponse.Message = response.ReasonPhrase;
                    string errContentSubstr = "";
                    if (errContent.Length > 4096)
                    {
                        errContentSubstr = errContent.Substring(0, 4096);
                    }
                    else
                    {
                        errContentSubstr = errContent;
                    }

                    Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.IsSuccess DeserializeObject exception: Message={0} Content={1}", ex.Message, errContentSubstr);
                }

                // Also covers JSON that parsed but had no message.
                if (string.IsNullOrEmpty(errorResponse.Message))
                {
                    errorResponse.Message = response.ReasonPhrase;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Credentials go to the handler as a NetworkCredential with PreAuthenticate, and also into
        /// an explicit Basic Authorization header.
        /// </summary>
        public static HttpClient CreateClient(string username, SecureString password, string proxyUrl, bool proxyBypassOnLocal, bool ignoreCertError, int securityProtocol, ErrorResponse errorResponse, bool enableRFaxMsgDump)
        {
            HttpClient client = null;

            HttpClientHandler httpClientHandler = new HttpClientHandler
            {
                Credentials = new NetworkCredential(username, password),
                PreAuthenticate = true
            };

            // A proxy is used only when a URL is given.
            if(!string.IsNullOrEmpty(proxyUrl))
            {
                httpClientHandler.Proxy = new WebProxy(proxyUrl, proxyBypassOnLocal);
                httpClientHandler.UseProxy = true;
            }

            client = new HttpClient(httpClientHandler);
            client.DefaultRequestHeaders.Accept.Clear();

            // The header is the base64 of the "username:password" bytes in Encoding.Default, sent
            // on every request.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(
                "Basic", Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(username + ":" + Utils.SecureStringToString(password))));

            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // The callback is set on the handler after the HttpClient wraps it. That works only
            // because no request has been sent yet; a handler refuses property changes once it has
            // started.
            if (ignoreCertError)
            {
                Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.CreateClient, ignoreCertificateError activated");
                httpClientHandler.ServerCertificateCustomValidationCallback = HttpClientHelper.IgnoreCertificateValidation;
            }
            else
            {
                httpClientHandler.ServerCertificateCustomValidationCallback = HttpClientHelper.CertificateValidation;
            }

            // 0 means no protocol was given, so the mask below is used.
            if(securityProtocol == 0)
            {
                // assign default security protocol: TLS 1.1, TLS 1.2 and TLS 1.3
                securityProtocol = 0x3F00;
            }

            try
            {
                // ServicePointManager.SecurityProtocol is a process-wide static, not a property of
                // this client. An unsupported value throws and is traced, and the client is still
                // returned.
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)securityProtocol;
            }
            catch(Exception ex)
            {
                Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.CreateClient, set SecurityProtocol exception: SecurityProtocolValue={0} Message={1}", securityProtocol, ex.Message);
            }

            return client;
        }

        /// <summary>
        /// Callback used when ignoreCertError is true.
        /// </summary>
        public static bool IgnoreCertificateValidation(Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return ValidateServerCertificateMain(sender, certificate, chain, sslPolicyErrors, true);
        }

        /// <summary>
        /// Callback used by default.
        /// </summary>
        public static bool CertificateValidation(Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return ValidateServerCertificateMain(sender, certificate, chain, sslPolicyErrors, false);
        }

        /// <summary>
        /// No policy errors means accept. Chain errors mean each X509ChainStatus is examined, and
        /// the first failing status rejects the certificate unless ignoreCertError is set, in which
        /// case that status is skipped. Any other policy error, such as a name mismatch, rejects
        /// the certificate unless ignoreCertError is set.
        /// </summary>
        private static bool ValidateServerCertificateMain(Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors, bool ignoreCertError)
        {
            // If the certificate is a valid, signed certificate, return true.
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.CertificateValidation OK (cert.subject={0}, cert.issuer={1})", certificate.Subject, certificate.Issuer);
                return true;
            }

            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateChainErrors) != 0)
            {
                Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.CertificateValidation, RemoteCertificateChainErrors, still check each cert. in chain ... ");

                if (chain != null && chain.ChainStatus != null)
                {
                    foreach (X509ChainStatus chainstatus in chain.ChainStatus)
                    {
                        // self-signed certificate with untrusted root
                        if ((certificate.Subject == certificate.Issuer) && (chainstatus.Status == X509ChainStatusFlags.UntrustedRoot))
                        {
                            Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.CertificateValidation self-signed cert. in chain with untrusted root, issuer={0}", certificate.Issuer);
                            if (ignoreCertError)
                            {
                                continue;
                            }

                            return false;
                        }

                        // verify any other error in certificate chain
                        if (chainstatus.Status != X509ChainStatusFlags.NoError)
                        {
                            Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.CertificateValidation error in cert. chain={0}", chainstatus.Status);
                            if (ignoreCertError)
                            {
                                continue;
                            }

                            return false;
                        }
                    }
                }

                // when verification process was successful - end with return true
                return true;
            }

            // any error - return false (unless ignoreCertError is true)
            Trace.WriteStr(Trace.TraceIds.Trace_Always, "RFaxNet.HttpClientHelper.ValidateServerCertificate error={0}", sslPolicyErrors);

            if (ignoreCertError)
            {
                return true;
            }

            return false;
        }
    }
}
