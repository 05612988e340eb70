/*
 * Logs in by sending a PUT request with a JSON body of user_id and password to the server's
 * network-login path, and parses the reply into a cIM2Authentication. That session is kept in a
 * static field shared by all instances. Login also stores the server, user and password in static
 * fields. The static CurrentAuthentication getter uses them to log in again whenever the cached
 * session is missing or has reached its logoff time. Errors are not thrown to callers: they leave
 * the shared session null and save a message for GetErrorText. Until Login has been called once,
 * CurrentAuthentication returns null because no server is stored.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using Microsoft.VisualBasic;

namespace PeldeLin
{
    public class cIM2Login
    {
        /// <summary>
        /// The session shared by every instance. Each successful Login replaces it, and each failed
        /// one sets it to null.
        /// </summary>
        private static cIM2Authentication moCurrentAuthentication;
        /// <summary>
        /// These three hold the values from the most recent Login call and are reused when
        /// CurrentAuthentication logs in again.
        /// </summary>
        private static string msCurrentServer;
        private static string msCurrentUser;
        private static string msCurrentPassword;
        private string _user_id;
        private string _password;
        private string msErrorText;

        public cIM2Login()
        {
        }

        public static cIM2Authentication CurrentAuthentication
        {
            get
            {
                cIM2Login oLogin;
                cIM2Authentication oResult;
                // Logs in again when there is no session or when the logoff time is now or
                // earlier, since a comparison result of 0 or less means already expired.
                if (moCurrentAuthentication == null || (DateTime.Compare(moCurrentAuthentication.GetLogoffTime(), DateTime.Now) <= 0))
                {
                    try
                    {
                        // With no stored server, Login has never run, so there is nothing to log
                        // in with.
                        if (msCurrentServer == null)
                        {
                            oResult = null;
                        }
                        else
                        {
                            oLogin = new cIM2Login();
                            oLogin.user_id = msCurrentUser;
                            oLogin.password = msCurrentPassword;
                            // Login writes its result into the static moCurrentAuthentication, not
                            // into oLogin. If that login fails the field is null, the next call
                            // throws, and the empty catch absorbs the exception.
                            oLogin.Login(msCurrentServer);
                            moCurrentAuthentication.SetServer(msCurrentServer);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Checks again after the attempt, so the caller gets either a session that has
                    // not expired or null, and never an exception.
                    if (moCurrentAuthentication == null || (DateTime.Compare(moCurrentAuthentication.GetLogoffTime(), DateTime.Now) <= 0))
                    {
                        oResult = null;
                    }
                    else
                    {
                        oResult = moCurrentAuthentication;
                    }
                }
                else
                {
                    oResult = moCurrentAuthentication;
                }
                return oResult;
            }
        }

        public string user_id
        {
            get
            {
                return _user_id;
            }

            set
            {
                _user_id = value;
            }
        }

        public string password
        {
            get
            {
                return _password;
            }

            set
            {
                _password = value;
            }
        }

        /// <summary>
        /// msErrorText is written only on failure, so after a success it still holds any earlier
        /// message.
        /// </summary>
        public string GetErrorText()
        {
            string oResult;
            if (string.IsNullOrEmpty(msErrorText)) oResult = "unknown error"; else oResult = msErrorText;
            return oResult;
        }

        /// <summary>
        /// Results are reported through side effects only: the shared session on success, or a null
        /// session plus msErrorText on failure.
        /// </summary>
        public void Login(string sServer)
        {
            HttpWebRequest oServerWebRequest;
            HttpWebResponse oServerWebResponse = null;
            JavaScriptSerializer oJavaScriptSerializer;
            cIM2Authentication oAuthentication = null;
            // Stored before the request, so a later renewal uses these values even if this attempt
            // fails.
            msCurrentServer = sServer;
            msCurrentUser = user_id;
            msCurrentPassword = password;

            // Start - Allow TLS 1.0, 1.1 and 1.2 (Previously Tls12)
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // End - Allow TLS 1.0, 1.1 and 1.2 (Previously Tls12)

            try
            {
                // perform login
                oServerWebRequest = (HttpWebRequest)WebRequest.Create(sServer + "/api/v1/session/network-login");
                // The credentials go in the request body as JSON.
                oServerWebRequest.Method = "PUT";
                oJavaScriptSerializer = new JavaScriptSerializer();
                string sPost;
                // JavaScriptSerializer writes the public instance properties, so the body takes
                // the form {"user_id":"…","password":"…"}. The static CurrentAuthentication is not
                // included.
                cIM2Login oLogin = new cIM2Login();
                oLogin.user_id = this.user_id;
                oLogin.password = this.password;
                sPost = oJavaScriptSerializer.Serialize(oLogin);
                byte[] byteArray = Encoding.UTF8.GetBytes(sPost);
                // ContentLength is the UTF-8 byte count, which can exceed the character count, and
                // it must be set before the request stream is opened.
                oServerWebRequest.ContentLength = byteArray.Length;
                oServerWebRequest.ContentType = "application/json";
                Stream dataStream = oServerWebRequest.GetRequestStream();
                dataStream.Write(byteArray, 0, byteArray.Length);
                dataStream.Close();
                try
                {
                    // A WebException here, for example from an error HTTP status, has its error
                    // response closed to free the connection. The response then stays null and
                    // parsing is skipped.
                    oServerWebResponse = (HttpWebResponse)oServerWebRequest.GetResponse();
                }
                catch (Exception ex)
                {
                    WebException wex = ex as WebException;
                    if (wex != null && wex.Response != null)
                    {
                        wex.Response.Close();
                    }
                    moCurrentAuthentication = null;
                    msErrorText = "Error performing request: " + ex.Message;
                }
                if (oServerWebResponse != null)
                {
                    StreamReader sr = new StreamReader(oServerWebResponse.GetResponseStream());
                    string sJSON = sr.ReadToEnd();
                    sr.Dispose();
                    // "X-Auth-Token" cannot be a C# property name, so the key is renamed in the
                    // raw text so the serializer maps it onto XAuthToken. The replace also affects
                    // any value containing that text. Deserialize builds the object through its
                    // parameterless constructor, so the session clock starts at this point.
                    sJSON = sJSON.Replace("X-Auth-Token", "XAuthToken");
                    oAuthentication = oJavaScriptSerializer.Deserialize<cIM2Authentication>(sJSON);
                }
            }
            catch (Exception ex)
            {
                // Catches any other failure, such as a bad URL, a network error or malformed JSON.
                moCurrentAuthentication = null;
                msErrorText = ex.Message;
            }
            finally
            {
                // Each close or dispose step has its own try, so one failure does not skip the
                // steps after it.
                if (oServerWebResponse != null)
                {
                    try
                    {
                        oServerWebResponse.Close();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        if (oServerWebResponse.GetResponseStream() != null)
                        {
                            try
                            {
                                oServerWebResponse.GetResponseStream().Close();
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                oServerWebResponse.GetResponseStream().Dispose();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        object o = oServerWebResponse;
                        try
                        {
                            // Dispose is called by name through late binding.
                            Interaction.CallByName(o, "Dispose", CallType.Method);
                        }
                        catch (Exception)
                        {
                        }
                        o = null;
                    }
                    catch (Exception)
                    {
                    }
                    oServerWebResponse = null;
                }
            }
            // Only a parsed response replaces the shared session. The failure paths have already
            // set it to null.
            if (oAuthentication != null)
            {
                moCurrentAuthentication = oAuthentication;
                try
                {
                    // Records the server so the session's Server and BaseURL can return it.
                    moCurrentAuthentication.SetServer(msCurrentServer);
                }
                catch (Exception ex)
                {
                    moCurrentAuthentication = null;
                    msErrorText = ex.Message;
                }
            }
        }

    }
}
