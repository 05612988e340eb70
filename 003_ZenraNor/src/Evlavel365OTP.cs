/*
 * A dialog asks for a one-time passcode, shows the phone number it was sent to, and posts the code
 * with a token and user name to a web service. The constructor stores the service base address,
 * token and user name and presets Cancelled to true. AuthenticateOTP builds a JSON body, sends it
 * as an HTTP POST and reads the whole reply as text. On success it sets ResponseString, clears
 * Cancelled and closes the window. Its early exits on failure leave the window open with Cancelled
 * still true, but a failure while reading the body still closes it with an empty ResponseString.
 * Outtahere closes without touching either property, and activation moves focus to the code box.
 */
#pragma warning disable 1591

namespace ZenraNor {
    
    
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class Evlavel365OTP : global::System.Windows.Window {
        
        /// <summary>
        /// The endpoint path is appended here with no separator, so this value needs its trailing
        /// slash.
        /// </summary>
        private string msAzureMaster;
        
        /// <summary>
        /// Supplied by the caller and sent back unchanged as OTPAccessToken in the request body.
        /// </summary>
        private string msOTPToken;
        
        private string msUserName;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _Cancelled;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _ResponseString;

        /// <summary>
        /// Starts true in the constructor and becomes false only when AuthenticateOTP gets a
        /// response and closes the window.
        /// </summary>
        public bool Cancelled { get => _Cancelled; set => _Cancelled = value; }

        /// <summary>
        /// Holds the raw response body, unparsed; it stays empty unless AuthenticateOTP gets a
        /// response.
        /// </summary>
        public string ResponseString { get => _ResponseString; set => _ResponseString = value; }

        public Evlavel365OTP(string sAzureMaster, string sOTPToken, string sUserName, string sPhoneNo) {
            this.Activated += new global::System.EventHandler(this.Evlavel365OTP_Activated);
            // Defaulting to cancelled means that closing the window any other way reports no
            // result.
            this.Cancelled = true;
            this.ResponseString = string.Empty;
            // rPhoneNumber and tbOTP exist only after InitializeComponent, so the phone number is
            // assigned after it; sPhoneNo is only displayed, never sent.
            this.InitializeComponent();
            this.rPhoneNumber.Text = sPhoneNo;
            msAzureMaster = sAzureMaster;
            msOTPToken = sOTPToken;
            msUserName = sUserName;
        }
        
        /// <summary>
        /// This runs synchronously on the UI thread, so the window does not respond until the
        /// server replies or the request fails.
        /// </summary>
        private void AuthenticateOTP(object sender, global::System.Windows.RoutedEventArgs e) {
            string sURL;
            sURL = msAzureMaster + "api/Account/AuthVerifyOTPForKEYHM";
            
            global::System.Uri u;
            u = null;
            try {
                // A malformed base address makes the Uri constructor throw, and the handler then
                // returns with nothing sent.
                u = new global::System.Uri(sURL);
            } catch (global::System.Exception ex) {
                // These calls set and then clear the Visual Basic runtime's error state for the
                // caught exception; the exception itself is discarded.
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                global::System.Exception ex2 = ex;
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                return;
            }
            
            global::System.Net.HttpWebRequest req;
            req = null;
            try {
                // The as-cast yields null for a non-HTTP scheme, and the check below turns that
                // into a silent return.
                req = global::System.Net.WebRequest.Create(u) as global::System.Net.HttpWebRequest;
            } catch (global::System.Exception ex) {
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                global::System.Exception ex2 = ex;
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }
            
            if (req == null) return;
            try {
                req.Method = "POST";
                req.ContentType = "application/json";
            } catch (global::System.Exception ex) {
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                global::System.Exception ex3 = ex;
                try {
                    req = null;
                } catch (global::System.Exception ex2) {
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex2);
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                }
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                return;
            }
            
            // The body carries the constructor's token and user name plus whatever is typed in
            // tbOTP; an empty box is not rejected here and still gets posted.
            AzureLogonDTO q;
            q = new AzureLogonDTO();
            q.OTPAccessToken = msOTPToken;
            q.Username = msUserName;
            q.OTPCode = tbOTP.Text;
            
            global::System.Web.Script.Serialization.JavaScriptSerializer jscript;
            jscript = new global::System.Web.Script.Serialization.JavaScriptSerializer();
            
            string jsonData;
            // JavaScriptSerializer writes the object's public properties as a JSON object.
            jsonData = jscript.Serialize(q);
            
            var PostData = global::System.Text.Encoding.UTF8.GetBytes(jsonData);
            
            // ContentLength is the UTF-8 byte count, not the character count; a non-ASCII
            // character takes two or more bytes. It must be set before GetRequestStream is called.
            req.ContentLength = PostData.Length;
            
            global::System.IO.Stream streamPost;
            streamPost = null;
            try {
                streamPost = req.GetRequestStream();
                streamPost.Write(PostData, 0, PostData.Length);
            } catch (global::System.Exception ex) {
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                global::System.Exception ex3 = ex;
                // If the stream opened but the write failed, it is released and the handler
                // returns. If GetRequestStream itself threw, streamPost is null and execution
                // continues to GetResponse.
                if (streamPost != null) {
                    try {
                        streamPost.Close();
                    } catch (global::System.Exception ex2) {
                        global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex2);
                        global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                    }
                    try {
                        streamPost.Dispose();
                    } catch (global::System.Exception ex2) {
                        global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex2);
                        global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                    }
                    streamPost = null;
                    req = null;
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                    return;
                }
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }
            
            // The request stream is closed before GetResponse is called.
            if (streamPost != null) {
                try {
                    streamPost.Close();
                } catch (global::System.Exception ex) {
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                }
                try {
                    streamPost.Dispose();
                } catch (global::System.Exception ex) {
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                }
            }
            
            global::System.Net.HttpWebResponse resp;
            resp = null;
            
            global::System.Net.HttpStatusCode attempts;
            // Defaults to Unauthorized and takes the real status code once a response object
            // arrives.
            attempts = global::System.Net.HttpStatusCode.Unauthorized;
            
            try {
                // GetResponse throws WebException for error statuses such as 401 or 500. A
                // rejected code therefore ends here: any error response is closed and the window
                // stays open with Cancelled true.
                resp = req.GetResponse() as global::System.Net.HttpWebResponse;
            } catch (global::System.Exception ex) {
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                global::System.Exception ex3 = ex;
                (ex as global::System.Net.WebException)?.Response?.Close();
                req = null;
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                return;
            }
            
            if (resp != null) attempts = resp.StatusCode;
            
            global::System.IO.Stream streamResponse;
            try {
                streamResponse = resp.GetResponseStream();
            } catch (global::System.Exception ex) {
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                global::System.Exception ex3 = ex;
                try {
                    resp.Close();
                } catch (global::System.Exception ex2) {
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex2);
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                }
                try {
                    resp.Dispose();
                } catch (global::System.Exception ex2) {
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex2);
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                }
                resp = null;
                req = null;
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                return;
            }
            
            // A null response stream is handled like a failure: the response is released and the
            // handler returns.
            if (streamResponse == null) {
                try {
                    resp.Close();
                } catch (global::System.Exception ex) {
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                }
                try {
                    resp.Dispose();
                } catch (global::System.Exception ex) {
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                }
                resp = null;
                req = null;
                return;
            }
            
            global::System.IO.StreamReader streamReader;
            try {
                // Constructed this way, the reader decodes as UTF-8 unless a byte-order mark says
                // otherwise; it ignores any charset the server declares.
                streamReader = new global::System.IO.StreamReader(streamResponse);
            } catch (global::System.Exception ex) {
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                global::System.Exception ex3 = ex;
                try {
                    streamResponse.Close();
                } catch (global::System.Exception ex2) {
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex2);
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                }
                try {
                    streamResponse.Dispose();
                } catch (global::System.Exception ex2) {
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex2);
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                }
                try {
                    resp.Close();
                } catch (global::System.Exception ex2) {
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex2);
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                }
                try {
                    resp.Dispose();
                } catch (global::System.Exception ex2) {
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex2);
                    global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                }
                resp = null;
                req = null;
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                return;
            }
            
            string strResponse;
            strResponse = string.Empty;
            try {
                // A failed read leaves strResponse empty but does not return, so the dialog still
                // closes as successful with an empty ResponseString.
                strResponse = streamReader.ReadToEnd();
            } catch (global::System.Exception ex) {
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                global::System.Exception ex3 = ex;
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }
            
            // Resources are released innermost first: the reader, then the response stream, then
            // the response.
            try {
                streamReader.Close();
            } catch (global::System.Exception ex) {
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }
            try {
                streamReader.Dispose();
            } catch (global::System.Exception ex) {
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }
            streamReader = null;
            try {
                streamResponse.Close();
            } catch (global::System.Exception ex) {
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }
            try {
                streamResponse.Dispose();
            } catch (global::System.Exception ex) {
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }
            streamResponse = null;
            try {
                resp.Close();
            } catch (global::System.Exception ex) {
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }
            try {
                resp.Dispose();
            } catch (global::System.Exception ex) {
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                global::Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }
            resp = null;
            req = null;
            // Results are published only here, for any status GetResponse returned without
            // throwing. The body is stored as-is, and any verdict it contains is left to whoever
            // reads ResponseString.
            this.ResponseString = strResponse;
            this.Cancelled = false;
            // GetWindow(this) resolves to this dialog itself, since the class is the Window.
            global::System.Windows.Window.GetWindow(this).Close();
        }
        
        /// <summary>
        /// Closes without touching Cancelled or ResponseString, so the caller sees the constructor
        /// defaults.
        /// </summary>
        private void Outtahere(object sender, global::System.Windows.RoutedEventArgs e) {
            global::System.Windows.Window.GetWindow(this).Close();
        }
        
        private void Evlavel365OTP_Activated(object sender, global::System.EventArgs e) {
            // Every activation, including returning from another application, puts focus back in
            // the code box.
            tbOTP.Focus();
        }
    }
}

#pragma warning restore 1591
