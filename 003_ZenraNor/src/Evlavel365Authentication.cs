/*
 * A WPF dialog that signs a user in against a web service, resolves the active tenant and obtains
 * a connection string, which it exposes through public properties along with the outcome. The
 * constructor reads registry values to prefill the email and password and to choose between the
 * full form and a PIN-only form. The Authenticate button disables itself and starts a 100 ms
 * DispatcherTimer, and the timer's Tick handler then runs the whole request chain synchronously on
 * the UI thread. That chain posts credentials or a PIN to AuthToken and, when the reply is 202
 * Accepted, detours through a modal OTP dialog. It then fetches tenant app details, stores the
 * active tenant's firewall endpoint and token in static fields for AuthenticateIPAddress, and
 * fetches tenant details. On success it may save remembered values and register a PIN, then sets
 * Cancelled to false and closes; most failures call AzureAuthenticationFailed, which shows a
 * message and re-enables the button.
 */
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace ZenraNor
{
	public partial class Evlavel365Authentication : System.Windows.Window
	{
		/// <summary>
		/// Starts true and is set to false only at the end of a fully successful chain, just before
		/// the window closes. A caller that sees the dialog closed by Cancel or the title bar
		/// therefore reads true.
		/// </summary>
		public bool Cancelled { get; set; } = true;

		/// <summary>
		/// Copied from the email box at the start of each attempt, before any request is sent, so
		/// it holds the last attempted value even when that attempt fails.
		/// </summary>
		public string EmailAddress { get; set; } = string.Empty;

		/// <summary>
		/// Taken from the password box alongside EmailAddress. In PIN-only mode the box is hidden
		/// but still holds whatever the constructor decrypted from the registry, so that value is
		/// what gets copied here.
		/// </summary>
		public string Password { get; set; } = string.Empty;

		/// <summary>
		/// Assigned from the logon response as soon as it parses, before the tenant lookups, so it
		/// can be non-empty even when a later step fails and Cancelled stays true.
		/// </summary>
		public string AccessToken { get; set; } = string.Empty;

		/// <summary>
		/// Filled only from the tenant-details reply. A non-empty value is the last gate before the
		/// optional remember-me saving and the successful close.
		/// </summary>
		public string ConnectionString { get; set; } = string.Empty;

		private string msAzureMaster = string.Empty;
		/// <summary>
		/// Remaining tries for PIN-only sign-in on this dialog instance; it is reset only by the
		/// constructor. Trace: a first rejected PIN makes it 2 and reports 2, and a second makes it
		/// 1 and reports 1. On a third rejection the value is not greater than 1, so the form falls
		/// back to full email and password sign-in.
		/// </summary>
		private int mnPinAttempts = 3;
		/// <summary>
		/// Both fields are static, so every instance shares them, and they are set only once an
		/// active tenant has been found during sign-in. This one holds the tenant's firewall
		/// endpoint and the next one holds the bearer token. Before that point the null address
		/// makes the Uri constructor throw inside AuthenticateIPAddress, which then returns false.
		/// </summary>
		private static string msActiveTenantFirewall;
		private static string msActiveTenantFirewallLoggedOnAccessToken;


		/// <summary>
		/// Posts one IP address to the tenant firewall endpoint saved by the last sign-in, using
		/// the saved bearer token. It returns true only when the reply body contains "success" in
		/// any letter case. Any exception along the way (a bad address, a network error, or an HTTP
		/// error status, which GetResponse raises as WebException) makes it return false.
		/// </summary>
		public static bool AuthenticateIPAddress(string sIPAddress)
		{
			bool result;
			Uri url = null;
			HttpWebRequest httpWebRequest = null;
			WebResponse webResponse = null;
			Stream requestStream = null;
			StreamReader streamReader = null;
			string sResponse = string.Empty;
			// The catch returns false, but the finally block still runs before that return, so the
			// reader, stream and response opened so far are closed on every path.
			try
			{
				string uriString = msActiveTenantFirewall;
				sIPAddress = "\"" + sIPAddress + "\"";
				byte[] bytes = Encoding.UTF8.GetBytes(sIPAddress);
				url = new Uri(uriString);
				httpWebRequest = (WebRequest.Create(url) as HttpWebRequest);
				httpWebRequest.Method = "POST";
				httpWebRequest.Headers.Add("Authorization", "Bearer " + msActiveTenantFirewallLoggedOnAccessToken);
				httpWebRequest.ContentType = "application/json";
				httpWebRequest.ContentLength = bytes.Length;
				requestStream = httpWebRequest.GetRequestStream();
				requestStream.Write(bytes, 0, bytes.Length);
				// The request stream must be closed before GetResponse so the body counts as
				// complete. The same variable is then reused for the response stream, so the
				// finally block only has to release that one.
				requestStream.Close();
				requestStream.Dispose();
				webResponse = httpWebRequest.GetResponse();
				requestStream = webResponse.GetResponseStream();
				streamReader = new StreamReader(requestStream);
				sResponse = streamReader.ReadToEnd();
			}
			catch (Exception ex)
			{
				// Each SetProjectError and ClearProjectError pair records and then clears the
				// Visual Basic error state. The net effect throughout this class is that the
				// exception is swallowed and execution goes on as the surrounding code directs.
				ProjectData.SetProjectError(ex);
				result = false;
				ProjectData.ClearProjectError();
				return result;
			}
			finally
			{
				// Cleanup runs in the order reader, stream, response. Each Close and Dispose has
				// its own try so that one failure does not skip the remaining releases.
				if (streamReader != null)
				{
					try
					{
						streamReader.Close();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					try
					{
						streamReader.Dispose();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					streamReader = null;
				}
				if (requestStream != null)
				{
					try
					{
						requestStream.Close();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					try
					{
						requestStream.Dispose();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					requestStream = null;
				}
				if (webResponse != null)
				{
					try
					{
						webResponse.Close();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					try
					{
						webResponse.Dispose();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					webResponse = null;
				}
				if (httpWebRequest != null)
				{
					httpWebRequest = null;
				}
				if (url != null)
				{
					url = null;
				}
			}
			// This is a substring test that ignores case, so a body such as {"status":"Success"}
			// yields true. An empty body, which is what remains if ReadToEnd produced nothing,
			// yields false.
			if (sResponse.IndexOf("success", 0, StringComparison.CurrentCultureIgnoreCase) > -1)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
		/// <summary>
		/// Takes the service base address, then rebuilds the form from the registry. Failures to
		/// open or read the key are swallowed, leaving the controls as the markup defines them.
		/// </summary>
		public Evlavel365Authentication(string sAzureMaster)
		{
			Activated += Evlavel365Authentication_Activated;
			msAzureMaster = string.Empty;
			Cancelled = true;
			EmailAddress = string.Empty;
			Password = string.Empty;
			AccessToken = string.Empty;
			ConnectionString = string.Empty;
			mnPinAttempts = 3;
			msAzureMaster = sAzureMaster;
			// InitializeComponent must run before the code below, because the named controls such
			// as cbRememberMe are only assigned by it.
			InitializeComponent();
			RegistryKey rk = null;
			try
			{
				rk = RegCode.GetAppRegistryKey();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			if (rk != null)
			{
				string rememberMe = string.Empty;
				try
				{
					// GetValue falls back to an empty string when "RM" is absent, so a missing
					// value skips the whole visibility block below.
					rememberMe = Conversions.ToString(rk.GetValue("RM", string.Empty));
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					ProjectData.ClearProjectError();
				}
				// When "RM" exists, the remember-me and PIN controls are hidden first and shown
				// again only if the value decrypts to the machine name plus "_Yes". On a machine
				// named PC1 it must decrypt to "PC1_Yes". A value that fails to decrypt, or that
				// was written for another machine name, leaves the controls hidden.
				if (!string.IsNullOrEmpty(rememberMe))
				{
					cbRememberMe.Visibility = Visibility.Collapsed;
					lblPin.Visibility = Visibility.Collapsed;
					tbPIN.Visibility = Visibility.Collapsed;
					try
					{
						if (Operators.CompareString(Encryption.Decrypt(rememberMe), Environment.MachineName + "_Yes", false) == 0)
						{
							cbRememberMe.Visibility = Visibility.Visible;
							cbRememberMe.IsChecked=true;
							lblPin.Visibility = Visibility.Visible;
							tbPIN.Visibility = Visibility.Visible;
						}
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
				}
				// This branch depends on the checkbox's current visibility. It therefore runs
				// after a valid "RM" and also when "RM" is absent and the markup leaves the
				// checkbox visible.
				if (cbRememberMe.Visibility == Visibility.Visible)
				{
					string storedValue = string.Empty;
					try
					{
						// "RN" is read in the same format that the success path writes at its end:
						// encrypted text of the machine name, an underscore and the email.
						// Decrypting "PC1_name@host" on PC1 leaves "name@host". If Decrypt throws,
						// the still-encrypted text will not start with that prefix, so the box is
						// cleared instead.
						storedValue = Conversions.ToString(rk.GetValue("RN", string.Empty));
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					if (!string.IsNullOrEmpty(storedValue))
					{
						try
						{
							storedValue = Encryption.Decrypt(storedValue);
						}
						catch (Exception ex)
						{
							ProjectData.SetProjectError(ex);
							ProjectData.ClearProjectError();
						}
						if (storedValue.IndexOf(Environment.MachineName + "_") == 0)
						{
							storedValue = storedValue.Substring((Environment.MachineName + "_").Length);
						}
						else
						{
							storedValue = string.Empty;
						}
						tbEmailAddress.Text = storedValue;
					}
					storedValue = string.Empty;
					try
					{
						// "RL" is the password counterpart of "RN": it is written with the same
						// machine-name prefix and stripped the same way before filling the
						// password box.
						storedValue = Conversions.ToString(rk.GetValue("RL", string.Empty));
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					if (!string.IsNullOrEmpty(storedValue))
					{
						try
						{
							storedValue = Encryption.Decrypt(storedValue);
						}
						catch (Exception ex)
						{
							ProjectData.SetProjectError(ex);
							ProjectData.ClearProjectError();
						}
						if (storedValue.IndexOf(Environment.MachineName + "_") == 0)
						{
							storedValue = storedValue.Substring((Environment.MachineName + "_").Length);
						}
						else
						{
							storedValue = string.Empty;
						}
						tbPassword.Password = storedValue;
					}
					storedValue = string.Empty;
					try
					{
						// "RK" is compared with a binary, case-sensitive match, so only the exact
						// string "True" counts; the success path writes it after a PIN is entered
						// with remember-me checked. In that case the email and password rows are
						// hidden, which makes the dialog PIN-only and offers Forgot PIN. Any other
						// value keeps the full form, and the PIN tooltip invites setting a PIN.
						storedValue = Conversions.ToString(rk.GetValue("RK", string.Empty));
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					if (Operators.CompareString(storedValue, "True", false) == 0)
					{
						lblEmailAddress.Visibility = Visibility.Collapsed;
						tbEmailAddress.Visibility = Visibility.Collapsed;
						lblPassword.Visibility = Visibility.Collapsed;
						tbPassword.Visibility = Visibility.Collapsed;
						tbPIN.ToolTip = ResCode.GetResourceString("EnterPin");
						btnForgotPin.Visibility = Visibility.Visible;
					}
					else
					{
						tbPIN.ToolTip = ResCode.GetResourceString("SetPin");
					}
				}
				try
				{
					// The key is released once reading is done; every later use opens a fresh one
					// through RegCode.GetAppRegistryKey.
					rk.Dispose();
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					ProjectData.ClearProjectError();
				}
				rk = null;
			}
		}
		/// <summary>
		/// Shows the failure message and re-enables the button that the click handler disabled. It
		/// neither returns nor closes anything, so each caller decides whether to return. Where a
		/// caller goes on instead, the following code still runs.
		/// </summary>
		private void AzureAuthenticationFailed()
		{
			MessageBox.Show(ResCode.GetResourceString("AzureAuthenticationFailure"), ResCode.GetResourceString("CannotProceed"), MessageBoxButton.OK, MessageBoxImage.Hand);
			try
			{
				btnAuthenticate.IsEnabled = true;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}
		/// <summary>
		/// Backing field for the timer property below; it is only set through that property so that
		/// the Tick wiring stays consistent.
		/// </summary>
		private DispatcherTimer _mdtAuthenticateEmailAddress;


		private DispatcherTimer mdtAuthenticateEmailAddress
		{
			get
			{
				return _mdtAuthenticateEmailAddress;
			}
			// The synchronized setter unhooks the Tick handler from the old timer and hooks it to
			// the new one. Replacing the timer this way leaves only the newest instance wired to
			// mdtAuthenticateEmailAddress_Tick.
			[MethodImpl(MethodImplOptions.Synchronized)] set
			{
				EventHandler handler = mdtAuthenticateEmailAddress_Tick;
				DispatcherTimer mdtAuthenticateEmailAddressTimer = _mdtAuthenticateEmailAddress;
				if (mdtAuthenticateEmailAddressTimer != null)
				{
					mdtAuthenticateEmailAddressTimer.Tick -= handler;
				}
				_mdtAuthenticateEmailAddress = value;
				mdtAuthenticateEmailAddressTimer = _mdtAuthenticateEmailAddress;
				if (mdtAuthenticateEmailAddressTimer != null)
				{
					mdtAuthenticateEmailAddressTimer.Tick += handler;
				}
			}
		}

		/// <summary>
		/// Runs the entire sign-in chain once per button press. Because the work happens in a timer
		/// tick rather than inside the click handler, the click returns first and the dispatcher
		/// can handle queued work before the blocking network calls start.
		/// </summary>
		private void mdtAuthenticateEmailAddress_Tick(object sender, EventArgs e)
		{
			// The timer is stopped and swapped for an unstarted one, so this tick cannot fire
			// again while the long synchronous chain below is running.
			if (mdtAuthenticateEmailAddress != null)
			{
				try
				{
					mdtAuthenticateEmailAddress.Stop();
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					ProjectData.ClearProjectError();
				}
				mdtAuthenticateEmailAddress = new DispatcherTimer();
			}
			BusyOrNot.SetBusy();
			// A PIN shorter than 4 characters is rejected only while the email row is visible,
			// meaning a new PIN is being chosen. For example, "123" stops here and "1234" passes.
			// An empty PIN skips the check, and in PIN-only mode a short PIN goes on to the
			// server.
			if (!string.IsNullOrEmpty(tbPIN.Password))
			{
				if (tbPIN.Password.Length < 4)
				{
					if (lblEmailAddress.Visibility == Visibility.Visible)
					{
						MessageBox.Show(ResCode.GetResourceString("PinTooShort"), ResCode.GetResourceString("CannotProceed"), MessageBoxButton.OK, MessageBoxImage.Hand);
						try
						{
							btnAuthenticate.IsEnabled = true;
						}
						catch (Exception ex)
						{
							ProjectData.SetProjectError(ex);
							ProjectData.ClearProjectError();
						}
						return;
					}
				}
			}
			RegistryKey rk = null;
			try
			{
				rk = RegCode.GetAppRegistryKey();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			string password;
			if (rk != null)
			{
				// Only an explicit false counts, so a null (indeterminate) checkbox keeps the
				// stored values. "RL", "RM" and "RN" are deleted before the sign-in is even tried,
				// while "RK" is left alone. The "*none*" default separates a missing value from a
				// present one, because DeleteValue without a throw flag raises an error for a
				// missing name.
				if (cbRememberMe.IsChecked == false)
				{
					try
					{
						if (Operators.ConditionalCompareObjectNotEqual(rk.GetValue("RL", "*none*"), "*none*", false))
						{
							rk.DeleteValue("RL");
						}
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					try
					{
						if (Operators.ConditionalCompareObjectNotEqual(rk.GetValue("RM", "*none*"), "*none*", false))
						{
							rk.DeleteValue("RM");
						}
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					try
					{
						if (Operators.ConditionalCompareObjectNotEqual(rk.GetValue("RN", "*none*"), "*none*", false))
						{
							rk.DeleteValue("RN");
						}
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
				}
				try
				{
					rk.Dispose();
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					ProjectData.ClearProjectError();
				}
				rk = null;
			}
			// This assignment changes the allowed protocols for the whole process, so it affects
			// every later request, including AuthenticateIPAddress.
			ServicePointManager.SecurityProtocol = (SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12);
			EmailAddress = tbEmailAddress.Text;
			Password = tbPassword.Password;
			password = tbPIN.Password;
			string uriString = msAzureMaster + "api/Account/AuthToken";

			Uri url = null;
			// A malformed base address ends the attempt here, with the failure message and the
			// button re-enabled.
			try
			{
				url = new Uri(uriString);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				AzureAuthenticationFailed();
				ProjectData.ClearProjectError();
				return;
			}
			HttpWebRequest httpWebRequest = null;
			try
			{
				httpWebRequest = (WebRequest.Create(url) as HttpWebRequest);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			AzureLogin azureLogin;
			AzurePINAuthentication azurePinAuthentication;
			JavaScriptSerializer javaScriptSerializer;
			string json;
			byte[] bytes;
			Stream requestStream;
			HttpWebResponse httpWebResponse;
			HttpStatusCode statusCode;
			StreamReader streamReader;
			string sResponse;
			// If the request could not be created, the failure is shown and control falls past the
			// else block to the end of the method.
			if (httpWebRequest == null)
			{
				AzureAuthenticationFailed();
			}
			else
			{
				try
				{
					httpWebRequest.Method = "POST";
					httpWebRequest.ContentType = "application/json";
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					try
					{
						httpWebRequest = null;
					}
					catch (Exception inner)
					{
						ProjectData.SetProjectError(inner);
						ProjectData.ClearProjectError();
					}
					AzureAuthenticationFailed();
					ProjectData.ClearProjectError();
					return;
				}
				azureLogin = new AzureLogin();
				azureLogin.Username = EmailAddress;
				azureLogin.Password = Password;
				azurePinAuthentication = new AzurePINAuthentication();
				azurePinAuthentication.Username = EmailAddress;
				azurePinAuthentication.DeviceId = RegCode.AzureDeviceID;
				azurePinAuthentication.Pin = tbPIN.Password;
				javaScriptSerializer = new JavaScriptSerializer();
				json = string.Empty;
				// The body depends on which form is showing. The full form sends the username and
				// password. PIN-only mode sends the username, the device ID and the PIN, and its
				// username comes from the hidden email box that the constructor prefilled.
				if (tbEmailAddress.Visibility == Visibility.Visible)
				{
					json = javaScriptSerializer.Serialize(azureLogin);
				}
				else
				{
					json = javaScriptSerializer.Serialize(azurePinAuthentication);
				}
				bytes = Encoding.UTF8.GetBytes(json);
				// ContentLength has to be set before GetRequestStream is called; HttpWebRequest
				// does not accept it after the stream is open.
				httpWebRequest.ContentLength = bytes.Length;
				requestStream = null;
				// If the stream opened but the write failed, it is closed and the attempt ends. If
				// GetRequestStream itself threw, the stream is null, the error is cleared and
				// execution goes on to GetResponse with nothing written.
				try
				{
					requestStream = httpWebRequest.GetRequestStream();
					requestStream.Write(bytes, 0, bytes.Length);
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					if (requestStream != null)
					{
						try
						{
							requestStream.Close();
						}
						catch (Exception inner)
						{
							ProjectData.SetProjectError(inner);
							ProjectData.ClearProjectError();
						}
						try
						{
							requestStream.Dispose();
						}
						catch (Exception inner)
						{
							ProjectData.SetProjectError(inner);
							ProjectData.ClearProjectError();
						}
						requestStream = null;
						httpWebRequest = null;
						AzureAuthenticationFailed();
						ProjectData.ClearProjectError();
						return;
					}
					ProjectData.ClearProjectError();
				}
				if (requestStream != null)
				{
					try
					{
						requestStream.Close();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					try
					{
						requestStream.Dispose();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
				}
				httpWebResponse = null;
				// Unauthorized is only a starting value; it is overwritten from a real response.
				// HttpWebRequest raises 4xx and 5xx replies as WebException, so rejected
				// credentials land in the catch below rather than in a status check.
				statusCode = HttpStatusCode.Unauthorized;
				try
				{
					httpWebResponse = (httpWebRequest.GetResponse() as HttpWebResponse);
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					(ex as WebException)?.Response?.Close();
					// In PIN-only mode, each rejection while more than one try remains decrements
					// the counter, reports the tries left and returns with the form unchanged. On
					// the final rejection the prefilled email and password are wiped. In both
					// modes the code then shows the full form, clears the PIN and writes "RK" as
					// "False", so the next dialog also opens in full mode.
					if (lblEmailAddress.Visibility == Visibility.Collapsed)
					{
						if (mnPinAttempts > 1)
						{
							mnPinAttempts = checked(mnPinAttempts - 1);
							MessageBox.Show(ResCode.GetResourceString("InvalidPin", new string[]
							{
								mnPinAttempts.ToString()
							}), ResCode.GetResourceString("CannotProceed"), MessageBoxButton.OK, MessageBoxImage.Hand);
							try
							{
								btnAuthenticate.IsEnabled = true;
							}
							catch (Exception inner)
							{
								ProjectData.SetProjectError(inner);
								ProjectData.ClearProjectError();
							}
							ProjectData.ClearProjectError();
							return;
						}
						tbEmailAddress.Text = string.Empty;
						tbPassword.Password = string.Empty;
					}
					lblEmailAddress.Visibility = Visibility.Visible;
					tbEmailAddress.Visibility = Visibility.Visible;
					lblPassword.Visibility = Visibility.Visible;
					tbPassword.Visibility = Visibility.Visible;
					tbPIN.Password = string.Empty;
					tbPIN.ToolTip = ResCode.GetResourceString("SetPin");
					btnForgotPin.Visibility = Visibility.Collapsed;
					try
					{
						rk = RegCode.GetAppRegistryKey();
					}
					catch (Exception inner)
					{
						ProjectData.SetProjectError(inner);
						ProjectData.ClearProjectError();
					}
					if (rk != null)
					{
						rk.SetValue("RK", "False");
						rk.Dispose();
						rk = null;
					}
					httpWebRequest = null;
					AzureAuthenticationFailed();
					ProjectData.ClearProjectError();
					return;
				}
				// If GetResponse returned something other than an HttpWebResponse, the variable is
				// null and the GetResponseStream call below throws. That failure is handled by its
				// catch.
				if (httpWebResponse != null)
				{
					statusCode = httpWebResponse.StatusCode;
				}
				try
				{
					requestStream = httpWebResponse.GetResponseStream();
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					try
					{
						httpWebResponse.Close();
					}
					catch (Exception inner)
					{
						ProjectData.SetProjectError(inner);
						ProjectData.ClearProjectError();
					}
					try
					{
						httpWebResponse.Dispose();
					}
					catch (Exception inner)
					{
						ProjectData.SetProjectError(inner);
						ProjectData.ClearProjectError();
					}
					httpWebResponse = null;
					httpWebRequest = null;
					AzureAuthenticationFailed();
					ProjectData.ClearProjectError();
					return;
				}
				if (requestStream == null)
				{
					try
					{
						httpWebResponse.Close();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					try
					{
						httpWebResponse.Dispose();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					httpWebResponse = null;
					httpWebRequest = null;
					AzureAuthenticationFailed();
				}
				else
				{
					try
					{
						streamReader = new StreamReader(requestStream);
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						try
						{
							requestStream.Close();
						}
						catch (Exception inner)
						{
							ProjectData.SetProjectError(inner);
							ProjectData.ClearProjectError();
						}
						try
						{
							requestStream.Dispose();
						}
						catch (Exception inner)
						{
							ProjectData.SetProjectError(inner);
							ProjectData.ClearProjectError();
						}
						try
						{
							httpWebResponse.Close();
						}
						catch (Exception inner)
						{
							ProjectData.SetProjectError(inner);
							ProjectData.ClearProjectError();
						}
						try
						{
							httpWebResponse.Dispose();
						}
						catch (Exception inner)
						{
							ProjectData.SetProjectError(inner);
							ProjectData.ClearProjectError();
						}
						httpWebResponse = null;
						httpWebRequest = null;
						AzureAuthenticationFailed();
						ProjectData.ClearProjectError();
						return;
					}
					sResponse = string.Empty;
					try
					{
						// A failed read leaves the body empty. The empty check further down then
						// reports it as a failure, unless the 202 path replaces the body first.
						sResponse = streamReader.ReadToEnd();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					try
					{
						streamReader.Close();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					try
					{
						streamReader.Dispose();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					streamReader = null;
					// The reader, stream and response are all released before the status is
					// examined, so the branches below work only from sResponse and statusCode.
					try
					{
						requestStream.Close();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					try
					{
						requestStream.Dispose();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					requestStream = null;
					try
					{
						httpWebResponse.Close();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					try
					{
						httpWebResponse.Dispose();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}
					httpWebResponse = null;
					httpWebRequest = null;
					// A 202 Accepted reply starts a second-factor step: the reply carries an OTP
					// token, an OTP request is posted, and the OTP dialog supplies the final logon
					// body. Any other success status, for example 200 OK, skips this block, and
					// its body is parsed directly as the logon response.
					if (statusCode == HttpStatusCode.Accepted)
					{
						AzureLogonDTOResponse azureLogonDTOResponse = null;
						try
						{
							azureLogonDTOResponse = javaScriptSerializer.Deserialize<AzureLogonDTOResponse>(sResponse);
						}
						catch (Exception ex)
						{
							ProjectData.SetProjectError(ex);
							ProjectData.ClearProjectError();
						}
						if (azureLogonDTOResponse != null)
						{
							// An empty OTP token reports failure and raises the
							// catastrophic-failure call. The code does not return afterwards, so
							// execution continues below if that call comes back.
							if (string.IsNullOrEmpty(azureLogonDTOResponse.result.OTPAccessToken))
							{
								AzureAuthenticationFailed();
								AzureAuthentication.RaiseCatastrophicFailure();
							}
							// The username is taken from the email box, and the whole result
							// object, including every field the server returned, is posted back to
							// AuthRequestOTPForKEYHM.
							azureLogonDTOResponse.result.Username = tbEmailAddress.Text;
							uriString = msAzureMaster + "api/Account/AuthRequestOTPForKEYHM";

							url = null;
							try
							{
								url = new Uri(uriString);
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								AzureAuthenticationFailed();
								ProjectData.ClearProjectError();
								return;
							}

							httpWebRequest = null;
							try
							{
								httpWebRequest = (WebRequest.Create(url) as HttpWebRequest);
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								ProjectData.ClearProjectError();
							}
							if (httpWebRequest == null)
							{
								AzureAuthenticationFailed();
								return;
							}
							try
							{
								httpWebRequest.Method = "POST";
								httpWebRequest.ContentType = "application/json";
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								try
								{
									httpWebRequest = null;
								}
								catch (Exception inner)
								{
									ProjectData.SetProjectError(inner);
									ProjectData.ClearProjectError();
								}
								AzureAuthenticationFailed();
								ProjectData.ClearProjectError();
								return;
							}

							json = javaScriptSerializer.Serialize(azureLogonDTOResponse.result);
							bytes = Encoding.UTF8.GetBytes(json);
							httpWebRequest.ContentLength = bytes.Length;
							requestStream = null;
							try
							{
								requestStream = httpWebRequest.GetRequestStream();
								requestStream.Write(bytes, 0, bytes.Length);
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								if (requestStream != null)
								{
									try
									{
										requestStream.Close();
									}
									catch (Exception inner)
									{
										ProjectData.SetProjectError(inner);
										ProjectData.ClearProjectError();
									}
									try
									{
										requestStream.Dispose();
									}
									catch (Exception inner)
									{
										ProjectData.SetProjectError(inner);
										ProjectData.ClearProjectError();
									}
									requestStream = null;
									httpWebRequest = null;
									AzureAuthenticationFailed();
									ProjectData.ClearProjectError();
									return;
								}
								ProjectData.ClearProjectError();
							}
							if (requestStream != null)
							{
								try
								{
									requestStream.Close();
								}
								catch (Exception ex)
								{
									ProjectData.SetProjectError(ex);
									ProjectData.ClearProjectError();
								}
								try
								{
									requestStream.Dispose();
								}
								catch (Exception ex)
								{
									ProjectData.SetProjectError(ex);
									ProjectData.ClearProjectError();
								}
							}
							try
							{
								httpWebResponse = (httpWebRequest.GetResponse() as HttpWebResponse);
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								httpWebRequest = null;
								AzureAuthenticationFailed();
								ProjectData.ClearProjectError();
								return;
							}
							if (httpWebResponse != null)
							{
								statusCode = httpWebResponse.StatusCode;
							}
							try
							{
								requestStream = httpWebResponse.GetResponseStream();
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								try
								{
									httpWebResponse.Close();
								}
								catch (Exception inner)
								{
									ProjectData.SetProjectError(inner);
									ProjectData.ClearProjectError();
								}
								try
								{
									httpWebResponse.Dispose();
								}
								catch (Exception inner)
								{
									ProjectData.SetProjectError(inner);
									ProjectData.ClearProjectError();
								}
								httpWebResponse = null;
								httpWebRequest = null;
								AzureAuthenticationFailed();
								ProjectData.ClearProjectError();
								return;
							}
							if (requestStream == null)
							{
								try
								{
									httpWebResponse.Close();
								}
								catch (Exception ex)
								{
									ProjectData.SetProjectError(ex);
									ProjectData.ClearProjectError();
								}
								try
								{
									httpWebResponse.Dispose();
								}
								catch (Exception ex)
								{
									ProjectData.SetProjectError(ex);
									ProjectData.ClearProjectError();
								}
								httpWebResponse = null;
								httpWebRequest = null;
								AzureAuthenticationFailed();
								return;
							}
							try
							{
								streamReader = new StreamReader(requestStream);
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								try
								{
									requestStream.Close();
								}
								catch (Exception inner)
								{
									ProjectData.SetProjectError(inner);
									ProjectData.ClearProjectError();
								}
								try
								{
									requestStream.Dispose();
								}
								catch (Exception inner)
								{
									ProjectData.SetProjectError(inner);
									ProjectData.ClearProjectError();
								}
								try
								{
									httpWebResponse.Close();
								}
								catch (Exception inner)
								{
									ProjectData.SetProjectError(inner);
									ProjectData.ClearProjectError();
								}
								try
								{
									httpWebResponse.Dispose();
								}
								catch (Exception inner)
								{
									ProjectData.SetProjectError(inner);
									ProjectData.ClearProjectError();
								}
								httpWebResponse = null;
								httpWebRequest = null;
								AzureAuthenticationFailed();
								ProjectData.ClearProjectError();
								return;
							}
							sResponse = string.Empty;
							try
							{
								sResponse = streamReader.ReadToEnd();
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								ProjectData.ClearProjectError();
							}
							try
							{
								streamReader.Close();
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								ProjectData.ClearProjectError();
							}
							try
							{
								streamReader.Dispose();
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								ProjectData.ClearProjectError();
							}
							streamReader = null;
							try
							{
								requestStream.Close();
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								ProjectData.ClearProjectError();
							}
							try
							{
								requestStream.Dispose();
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								ProjectData.ClearProjectError();
							}
							requestStream = null;
							try
							{
								httpWebResponse.Close();
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								ProjectData.ClearProjectError();
							}
							try
							{
								httpWebResponse.Dispose();
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								ProjectData.ClearProjectError();
							}
							httpWebResponse = null;
							httpWebRequest = null;
							// This reply supplies the phone number for the OTP dialog. A null
							// reply or a null result triggers the failure calls, and the code
							// continues past them.
							AzureLogonDTOSentResponse azureLogonDTOSentResponse = null;
							try
							{
								azureLogonDTOSentResponse = javaScriptSerializer.Deserialize<AzureLogonDTOSentResponse>(sResponse);
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								ProjectData.ClearProjectError();
							}
							if (azureLogonDTOSentResponse == null)
							{
								AzureAuthenticationFailed();
								AzureAuthentication.RaiseCatastrophicFailure();
							}
							if (azureLogonDTOSentResponse.result == null)
							{
								AzureAuthenticationFailed();
								AzureAuthentication.RaiseCatastrophicFailure();
							}
							Evlavel365OTP evlavel365OTP = null;
							try
							{
								// The OTP window receives the base address, the OTP token, the
								// username and the phone number. It is shown modally with this
								// window as owner, and cancelling it ends the attempt.
								evlavel365OTP = new Evlavel365OTP(msAzureMaster, azureLogonDTOResponse.result.OTPAccessToken, azureLogonDTOResponse.result.Username, azureLogonDTOSentResponse.result.PhoneNo);
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								ProjectData.ClearProjectError();
							}
							evlavel365OTP.Owner = Window.GetWindow(this);
							evlavel365OTP.ShowDialog();
							if (evlavel365OTP.Cancelled)
							{
								AzureAuthenticationFailed();
								return;
							}
							// The OTP dialog's response string takes the place of the logon body,
							// so both the 202 path and the direct path reach the same
							// logon-response parsing below.
							sResponse = evlavel365OTP.ResponseString;
							evlavel365OTP = null;
						}
						else
						{
							AzureAuthenticationFailed();
							AzureAuthentication.RaiseCatastrophicFailure();
						}
					}
					// An empty body here, whether from the direct reply or the OTP dialog, ends
					// the attempt as a failure.
					if (string.IsNullOrEmpty(sResponse))
					{
						AzureAuthenticationFailed();
					}
					else
					{
						AzureLogonResponse azureLogonResponse = null;
						try
						{
							azureLogonResponse = javaScriptSerializer.Deserialize<AzureLogonResponse>(sResponse);
						}
						catch (Exception ex)
						{
							ProjectData.SetProjectError(ex);
							ProjectData.ClearProjectError();
						}
						if (azureLogonResponse == null)
						{
							AzureAuthenticationFailed();
						}
						else
						{
							sResponse = string.Empty;
							// The logon response's access token is sent as the bearer credential
							// on this GET and on every later call in the chain.
							uriString = msAzureMaster + "api/Account/GetTenantAppDetails";
							try
							{
								url = new Uri(uriString);
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								ProjectData.ClearProjectError();
							}
							try
							{
								httpWebRequest = (WebRequest.Create(url) as HttpWebRequest);
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								ProjectData.ClearProjectError();
							}
							if (httpWebRequest == null)
							{
								AzureAuthenticationFailed();
							}
							else
							{
								// AccessToken is published before the tenant lookups, so a failure
								// after this point leaves it set while Cancelled remains true.
								AccessToken = azureLogonResponse.result.AccessToken;
								try
								{
									httpWebRequest.Method = "GET";
									httpWebRequest.Headers.Add("Authorization", "Bearer " + azureLogonResponse.result.AccessToken);
								}
								catch (Exception ex)
								{
									ProjectData.SetProjectError(ex);
									try
									{
										httpWebRequest = null;
									}
									catch (Exception inner)
									{
										ProjectData.SetProjectError(inner);
										ProjectData.ClearProjectError();
									}
									AzureAuthenticationFailed();
									ProjectData.ClearProjectError();
									return;
								}
								try
								{
									httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
								}
								catch (Exception ex)
								{
									ProjectData.SetProjectError(ex);
									try
									{
										httpWebRequest = null;
									}
									catch (Exception inner)
									{
										ProjectData.SetProjectError(inner);
										ProjectData.ClearProjectError();
									}
									AzureAuthenticationFailed();
									ProjectData.ClearProjectError();
									return;
								}
								try
								{
									requestStream = httpWebResponse.GetResponseStream();
								}
								catch (Exception ex)
								{
									ProjectData.SetProjectError(ex);
									try
									{
										httpWebResponse.Close();
									}
									catch (Exception inner)
									{
										ProjectData.SetProjectError(inner);
										ProjectData.ClearProjectError();
									}
									try
									{
										httpWebResponse.Dispose();
									}
									catch (Exception inner)
									{
										ProjectData.SetProjectError(inner);
										ProjectData.ClearProjectError();
									}
									httpWebResponse = null;
									httpWebRequest = null;
									AzureAuthenticationFailed();
									ProjectData.ClearProjectError();
									return;
								}
								if (requestStream == null)
								{
									try
									{
										httpWebResponse.Close();
									}
									catch (Exception ex)
									{
										ProjectData.SetProjectError(ex);
										ProjectData.ClearProjectError();
									}
									try
									{
										httpWebResponse.Dispose();
									}
									catch (Exception ex)
									{
										ProjectData.SetProjectError(ex);
										ProjectData.ClearProjectError();
									}
									httpWebResponse = null;
									httpWebRequest = null;
									AzureAuthenticationFailed();
								}
								else
								{
									try
									{
										streamReader = new StreamReader(requestStream);
									}
									catch (Exception ex)
									{
										ProjectData.SetProjectError(ex);
										try
										{
											requestStream.Close();
										}
										catch (Exception inner)
										{
											ProjectData.SetProjectError(inner);
											ProjectData.ClearProjectError();
										}
										try
										{
											requestStream.Dispose();
										}
										catch (Exception inner)
										{
											ProjectData.SetProjectError(inner);
											ProjectData.ClearProjectError();
										}
										try
										{
											httpWebResponse.Close();
										}
										catch (Exception inner)
										{
											ProjectData.SetProjectError(inner);
											ProjectData.ClearProjectError();
										}
										try
										{
											httpWebResponse.Dispose();
										}
										catch (Exception inner)
										{
											ProjectData.SetProjectError(inner);
											ProjectData.ClearProjectError();
										}
										httpWebResponse = null;
										httpWebRequest = null;
										AzureAuthenticationFailed();
										ProjectData.ClearProjectError();
										return;
									}
									sResponse = string.Empty;
									try
									{
										sResponse = streamReader.ReadToEnd();
									}
									catch (Exception ex)
									{
										ProjectData.SetProjectError(ex);
										ProjectData.ClearProjectError();
									}
									try
									{
										streamReader.Close();
									}
									catch (Exception ex)
									{
										ProjectData.SetProjectError(ex);
										ProjectData.ClearProjectError();
									}
									try
									{
										streamReader.Dispose();
									}
									catch (Exception ex)
									{
										ProjectData.SetProjectError(ex);
										ProjectData.ClearProjectError();
									}
									streamReader = null;
									try
									{
										requestStream.Close();
									}
									catch (Exception ex)
									{
										ProjectData.SetProjectError(ex);
										ProjectData.ClearProjectError();
									}
									try
									{
										requestStream.Dispose();
									}
									catch (Exception ex)
									{
										ProjectData.SetProjectError(ex);
										ProjectData.ClearProjectError();
									}
									requestStream = null;
									try
									{
										httpWebResponse.Close();
									}
									catch (Exception ex)
									{
										ProjectData.SetProjectError(ex);
										ProjectData.ClearProjectError();
									}
									try
									{
										httpWebResponse.Dispose();
									}
									catch (Exception ex)
									{
										ProjectData.SetProjectError(ex);
										ProjectData.ClearProjectError();
									}
									httpWebResponse = null;
									httpWebRequest = null;

									if (string.IsNullOrEmpty(sResponse))
									{
										AzureAuthenticationFailed();
									}
									else
									{
										AzureGetTenantResponse azureGetTenantResponse = null;
										try
										{
											azureGetTenantResponse = javaScriptSerializer.Deserialize<AzureGetTenantResponse>(sResponse);
										}
										catch (Exception ex)
										{
											ProjectData.SetProjectError(ex);
											ProjectData.ClearProjectError();
										}
										if (azureGetTenantResponse == null)
										{
											AzureAuthenticationFailed();
										}
										else
										{
											AzureGetTenantResult azureGetTenantResult = null;
											// The loop keeps the last item whose IsActive is set.
											// For [A inactive, B active, C active], C is chosen.
											// If no item is active, the attempt fails.
											AzureGetTenantResult[] result = azureGetTenantResponse.result;

											foreach (AzureGetTenantResult item in result)
											{
												if (item.IsActive) azureGetTenantResult = item;
											}

											if (azureGetTenantResult == null)
												AzureAuthenticationFailed();
											else
											{
												sResponse = string.Empty;
												uriString = azureGetTenantResult.WebApiUrl.ToString().Trim();
												if (uriString.Substring(uriString.Length - 1, 1) != "/")
													uriString += "/";

												// The firewall endpoint and token are stored in the
												// shared static fields before the tenant details are
												// fetched. AuthenticateIPAddress can therefore use
												// them even if a later step of this attempt fails.
												msActiveTenantFirewall = uriString;
												msActiveTenantFirewall += "api/Account/AddFirewallRule";
												msActiveTenantFirewallLoggedOnAccessToken = azureLogonResponse.result.AccessToken;

												// The tenant-details GET goes to the tenant's own
												// address and uses the same bearer token.
												uriString += "api/Account/GetTenantDetails";
												try
												{
													url = new Uri(uriString);
												}
												catch (Exception ex)
												{
													ProjectData.SetProjectError(ex);
													AzureAuthenticationFailed();
													ProjectData.ClearProjectError();
													return;
												}
												try
												{
													httpWebRequest = (WebRequest.Create(url) as HttpWebRequest);
												}
												catch (Exception ex)
												{
													ProjectData.SetProjectError(ex);
													ProjectData.ClearProjectError();
												}
												if (httpWebRequest == null) { AzureAuthenticationFailed(); return; }
												try
												{
													httpWebRequest.Method = "GET";
													httpWebRequest.Headers.Add("Authorization", "Bearer " + azureLogonResponse.result.AccessToken);
												}
												catch (Exception ex)
												{
													ProjectData.SetProjectError(ex);
													try
													{
														httpWebRequest = null;
													}
													catch (Exception inner)
													{
														ProjectData.SetProjectError(inner);
														ProjectData.ClearProjectError();
													}
													AzureAuthenticationFailed();
													ProjectData.ClearProjectError();
													return;
												}
												try
												{
													httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
												}
												catch (Exception ex)
												{
													ProjectData.SetProjectError(ex);
													try
													{
														httpWebRequest = null;
													}
													catch (Exception inner)
													{
														ProjectData.SetProjectError(inner);
														ProjectData.ClearProjectError();
													}
													AzureAuthenticationFailed();
													ProjectData.ClearProjectError();
													return;
												}
												try
												{
													requestStream = httpWebResponse.GetResponseStream();
												}
												catch (Exception ex)
												{
													ProjectData.SetProjectError(ex);
													try
													{
														httpWebResponse.Close();
													}
													catch (Exception inner)
													{
														ProjectData.SetProjectError(inner);
														ProjectData.ClearProjectError();
													}
													try
													{
														httpWebResponse.Dispose();
													}
													catch (Exception inner)
													{
														ProjectData.SetProjectError(inner);
														ProjectData.ClearProjectError();
													}
													httpWebResponse = null;
													httpWebRequest = null;
													AzureAuthenticationFailed();
													ProjectData.ClearProjectError();
													return;
												}
												if (requestStream == null)
												{
													try
													{
														httpWebResponse.Close();
													}
													catch (Exception ex)
													{
														ProjectData.SetProjectError(ex);
														ProjectData.ClearProjectError();
													}
													try
													{
														httpWebResponse.Dispose();
													}
													catch (Exception ex)
													{
														ProjectData.SetProjectError(ex);
														ProjectData.ClearProjectError();
													}
													httpWebResponse = null;
													httpWebRequest = null;
													AzureAuthenticationFailed();
												}
												else
												{
													try
													{
														streamReader = new StreamReader(requestStream);
													}
													catch (Exception ex)
													{
														ProjectData.SetProjectError(ex);
														try
														{
															requestStream.Close();
														}
														catch (Exception inner)
														{
															ProjectData.SetProjectError(inner);
															ProjectData.ClearProjectError();
														}
														try
														{
															requestStream.Dispose();
														}
														catch (Exception inner)
														{
															ProjectData.SetProjectError(inner);
															ProjectData.ClearProjectError();
														}
														try
														{
															httpWebResponse.Close();
														}
														catch (Exception inner)
														{
															ProjectData.SetProjectError(inner);
															ProjectData.ClearProjectError();
														}
														try
														{
															httpWebResponse.Dispose();
														}
														catch (Exception inner)
														{
															ProjectData.SetProjectError(inner);
															ProjectData.ClearProjectError();
														}
														httpWebResponse = null;
														httpWebRequest = null;
														AzureAuthenticationFailed();
														ProjectData.ClearProjectError();
														return;
													}
													sResponse = string.Empty;
													try
													{
														sResponse = streamReader.ReadToEnd();
													}
													catch (Exception ex)
													{
														ProjectData.SetProjectError(ex);
														ProjectData.ClearProjectError();
													}
													try
													{
														streamReader.Close();
													}
													catch (Exception ex)
													{
														ProjectData.SetProjectError(ex);
														ProjectData.ClearProjectError();
													}
													try
													{
														streamReader.Dispose();
													}
													catch (Exception ex)
													{
														ProjectData.SetProjectError(ex);
														ProjectData.ClearProjectError();
													}
													streamReader = null;
													try
													{
														requestStream.Close();
													}
													catch (Exception ex)
													{
														ProjectData.SetProjectError(ex);
														ProjectData.ClearProjectError();
													}
													try
													{
														requestStream.Dispose();
													}
													catch (Exception ex)
													{
														ProjectData.SetProjectError(ex);
														ProjectData.ClearProjectError();
													}
													requestStream = null;
													try
													{
														httpWebResponse.Close();
													}
													catch (Exception ex)
													{
														ProjectData.SetProjectError(ex);
														ProjectData.ClearProjectError();
													}
													try
													{
														httpWebResponse.Dispose();
													}
													catch (Exception ex)
													{
														ProjectData.SetProjectError(ex);
														ProjectData.ClearProjectError();
													}
													httpWebResponse = null;
													httpWebRequest = null;
													if (string.IsNullOrEmpty(sResponse))
														AzureAuthenticationFailed();
													else
													{
														AzureGetTenantConnectionStringResponse azureGetTenantConnectionStringResponse = null;
														try
														{
															azureGetTenantConnectionStringResponse = javaScriptSerializer.Deserialize<AzureGetTenantConnectionStringResponse>(sResponse);
														}
														catch (Exception ex)
														{
															ProjectData.SetProjectError(ex);
															ProjectData.ClearProjectError();
														}
														// ConnectionString is only assigned when the reply
														// parses. A reply that fails to parse, or that lacks
														// the value, leaves it empty and ends the attempt as
														// a failure.
														if (azureGetTenantConnectionStringResponse != null)
															ConnectionString = azureGetTenantConnectionStringResponse.ConnectionString;
														if (string.IsNullOrEmpty(ConnectionString))
															AzureAuthenticationFailed();
														else
														{
															try
															{
																rk = RegCode.GetAppRegistryKey();
															}
															catch (Exception ex)
															{
																ProjectData.SetProjectError(ex);
																ProjectData.ClearProjectError();
															}
															// Saving happens only after a connection string has
															// been obtained, and only when the remember-me box
															// is both visible and checked. Otherwise the attempt
															// goes straight to the successful close.
															if (rk != null)
															{
																if (cbRememberMe.Visibility == Visibility.Visible)
																{
																	if (cbRememberMe.IsChecked==true)
																	{
																		// Values are saved as the machine name, an
																		// underscore and the text, then encrypted, which
																		// matches the prefix check the constructor applies
																		// when reading them. On PC1 the email is saved as
																		// the encryption of "PC1_" plus the email.
																		string encrypted = Environment.MachineName + "_" + tbEmailAddress.Text;
																		encrypted = Encryption.Encrypt(encrypted);
																		try
																		{
																			rk.SetValue("RN", encrypted);
																		}
																		catch (Exception ex)
																		{
																			ProjectData.SetProjectError(ex);
																			ProjectData.ClearProjectError();
																		}
																		encrypted = Environment.MachineName + "_" + tbPassword.Password;
																		encrypted = Encryption.Encrypt(encrypted);
																		try
																		{
																			rk.SetValue("RL", encrypted);
																		}
																		catch (Exception ex)
																		{
																			ProjectData.SetProjectError(ex);
																			ProjectData.ClearProjectError();
																		}
																		// A non-empty PIN sets "RK" to "True" and registers
																		// the PIN with SetPINAuthToken for this device ID.
																		// In PIN-only sign-in the PIN box still holds the
																		// entered PIN, so a successful PIN login registers
																		// the same PIN again.
																		if (!string.IsNullOrEmpty(tbPIN.Password))
																		{
																			try
																			{
																				rk.SetValue("RK", "True");
																			}
																			catch (Exception ex)
																			{
																				ProjectData.SetProjectError(ex);
																				ProjectData.ClearProjectError();
																			}
																			// The key is disposed here and again after this
																			// block. A repeated Dispose on a RegistryKey has no
																			// further effect, and no registry call is made
																			// between the two.
																			rk.Dispose();
																			uriString = msAzureMaster + "api/Account/SetPINAuthToken";
																			try
																			{
																				url = new Uri(uriString);
																			}
																			catch (Exception ex)
																			{
																				ProjectData.SetProjectError(ex);
																				ProjectData.ClearProjectError();
																			}
																			try
																			{
																				httpWebRequest = (WebRequest.Create(url) as HttpWebRequest);
																			}
																			catch (Exception ex)
																			{
																				ProjectData.SetProjectError(ex);
																				ProjectData.ClearProjectError();
																			}
																			if (httpWebRequest == null)
																			{
																				AzureAuthenticationFailed();
																				return;
																			}
																			try
																			{
																				httpWebRequest.Method = "POST";
																				httpWebRequest.ContentType = "application/json";
																				httpWebRequest.Headers.Add("Authorization", "Bearer " + azureLogonResponse.result.AccessToken);
																			}
																			catch (Exception ex)
																			{
																				ProjectData.SetProjectError(ex);
																				try
																				{
																					httpWebRequest = null;
																				}
																				catch (Exception inner)
																				{
																					ProjectData.SetProjectError(inner);
																					ProjectData.ClearProjectError();
																				}
																				AzureAuthenticationFailed();
																				ProjectData.ClearProjectError();
																				return;
																			}
																			AzureLogonSetPinToken azureLogonSetPinToken = new AzureLogonSetPinToken();
																			azureLogonSetPinToken.DeviceId = RegCode.AzureDeviceID;
																			azureLogonSetPinToken.NewPIN = tbPIN.Password;
																			javaScriptSerializer = new JavaScriptSerializer();
																			json = javaScriptSerializer.Serialize(azureLogonSetPinToken);
																			bytes = Encoding.UTF8.GetBytes(json);
																			httpWebRequest.ContentLength = bytes.Length;
																			requestStream = null;
																			try
																			{
																				requestStream = httpWebRequest.GetRequestStream();
																				requestStream.Write(bytes, 0, bytes.Length);
																			}
																			catch (Exception ex)
																			{
																				ProjectData.SetProjectError(ex);
																				if (requestStream != null)
																				{
																					try
																					{
																						requestStream.Close();
																					}
																					catch (Exception inner)
																					{
																						ProjectData.SetProjectError(inner);
																						ProjectData.ClearProjectError();
																					}
																					try
																					{
																						requestStream.Dispose();
																					}
																					catch (Exception inner)
																					{
																						ProjectData.SetProjectError(inner);
																						ProjectData.ClearProjectError();
																					}
																					requestStream = null;
																					httpWebRequest = null;
																					AzureAuthenticationFailed();
																					ProjectData.ClearProjectError();
																					return;
																				}
																				ProjectData.ClearProjectError();
																			}
																			if (requestStream != null)
																			{
																				try
																				{
																					requestStream.Close();
																				}
																				catch (Exception ex)
																				{
																					ProjectData.SetProjectError(ex);
																					ProjectData.ClearProjectError();
																				}
																				try
																				{
																					requestStream.Dispose();
																				}
																				catch (Exception ex)
																				{
																					ProjectData.SetProjectError(ex);
																					ProjectData.ClearProjectError();
																				}
																			}
																			try
																			{
																				httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
																			}
																			catch (Exception ex)
																			{
																				ProjectData.SetProjectError(ex);
																				try
																				{
																					httpWebRequest = null;
																				}
																				catch (Exception inner)
																				{
																					ProjectData.SetProjectError(inner);
																					ProjectData.ClearProjectError();
																				}
																				AzureAuthenticationFailed();
																				ProjectData.ClearProjectError();
																				return;
																			}
																			try
																			{
																				requestStream = httpWebResponse.GetResponseStream();
																			}
																			catch (Exception ex)
																			{
																				ProjectData.SetProjectError(ex);
																				try
																				{
																					httpWebResponse.Close();
																				}
																				catch (Exception inner)
																				{
																					ProjectData.SetProjectError(inner);
																					ProjectData.ClearProjectError();
																				}
																				try
																				{
																					httpWebResponse.Dispose();
																				}
																				catch (Exception inner)
																				{
																					ProjectData.SetProjectError(inner);
																					ProjectData.ClearProjectError();
																				}
																				httpWebResponse = null;
																				httpWebRequest = null;
																				AzureAuthenticationFailed();
																				ProjectData.ClearProjectError();
																				return;
																			}
																			if (requestStream == null)
																			{
																				try
																				{
																					httpWebResponse.Close();
																				}
																				catch (Exception ex)
																				{
																					ProjectData.SetProjectError(ex);
																					ProjectData.ClearProjectError();
																				}
																				try
																				{
																					httpWebResponse.Dispose();
																				}
																				catch (Exception ex)
																				{
																					ProjectData.SetProjectError(ex);
																					ProjectData.ClearProjectError();
																				}
																				httpWebResponse = null;
																				httpWebRequest = null;
																				AzureAuthenticationFailed();
																				return;
																			}
																			try
																			{
																				streamReader = new StreamReader(requestStream);
																			}
																			catch (Exception ex)
																			{
																				ProjectData.SetProjectError(ex);
																				try
																				{
																					requestStream.Close();
																				}
																				catch (Exception inner)
																				{
																					ProjectData.SetProjectError(inner);
																					ProjectData.ClearProjectError();
																				}
																				try
																				{
																					requestStream.Dispose();
																				}
																				catch (Exception inner)
																				{
																					ProjectData.SetProjectError(inner);
																					ProjectData.ClearProjectError();
																				}
																				try
																				{
																					httpWebResponse.Close();
																				}
																				catch (Exception inner)
																				{
																					ProjectData.SetProjectError(inner);
																					ProjectData.ClearProjectError();
																				}
																				try
																				{
																					httpWebResponse.Dispose();
																				}
																				catch (Exception inner)
																				{
																					ProjectData.SetProjectError(inner);
																					ProjectData.ClearProjectError();
																				}
																				httpWebResponse = null;
																				httpWebRequest = null;
																				AzureAuthenticationFailed();
																				ProjectData.ClearProjectError();
																				return;
																			}
																			sResponse = string.Empty;
																			try
																			{
																				sResponse = streamReader.ReadToEnd();
																			}
																			catch (Exception ex)
																			{
																				ProjectData.SetProjectError(ex);
																				ProjectData.ClearProjectError();
																			}
																			try
																			{
																				streamReader.Close();
																			}
																			catch (Exception ex)
																			{
																				ProjectData.SetProjectError(ex);
																				ProjectData.ClearProjectError();
																			}
																			try
																			{
																				streamReader.Dispose();
																			}
																			catch (Exception ex)
																			{
																				ProjectData.SetProjectError(ex);
																				ProjectData.ClearProjectError();
																			}
																			streamReader = null;
																			try
																			{
																				requestStream.Close();
																			}
																			catch (Exception ex)
																			{
																				ProjectData.SetProjectError(ex);
																				ProjectData.ClearProjectError();
																			}
																			try
																			{
																				requestStream.Dispose();
																			}
																			catch (Exception ex)
																			{
																				ProjectData.SetProjectError(ex);
																				ProjectData.ClearProjectError();
																			}
																			requestStream = null;
																			try
																			{
																				httpWebResponse.Close();
																			}
																			catch (Exception ex)
																			{
																				ProjectData.SetProjectError(ex);
																				ProjectData.ClearProjectError();
																			}
																			try
																			{
																				httpWebResponse.Dispose();
																			}
																			catch (Exception ex)
																			{
																				ProjectData.SetProjectError(ex);
																				ProjectData.ClearProjectError();
																			}
																			httpWebResponse = null;
																			httpWebRequest = null;
																			// The reply content is not parsed. Only an empty
																			// body counts as failure, and that ends the attempt
																			// without closing the dialog, leaving Cancelled
																			// true.
																			if (string.IsNullOrEmpty(sResponse))
																			{
																				AzureAuthenticationFailed();
																				return;
																			}
																		}
																		else
																		{
																			// With no PIN entered, "RK" becomes "False", so the
																			// next dialog opens with the full email and password
																			// form.
																			rk.SetValue("RK", "False");
																		}
																	}
																}
																try
																{
																	rk.Dispose();
																}
																catch (Exception ex)
																{
																	ProjectData.SetProjectError(ex);
																	ProjectData.ClearProjectError();
																}
																rk = null;
															}
															// This is the only point that marks success:
															// Cancelled becomes false and the window containing
															// this control closes.
															Cancelled = false;
															Window.GetWindow(this).Close();
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Any existing timer is stopped and replaced, and then a fresh timer is assigned again,
		/// given a 100 ms interval and started. Both assignments go through the property setter, so
		/// only the started timer carries the Tick handler.
		/// </summary>
		private void DoAuthenticateEmailAddress()
		{
			if (mdtAuthenticateEmailAddress != null)
			{
				try
				{
					mdtAuthenticateEmailAddress.Stop();
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					ProjectData.ClearProjectError();
				}
				mdtAuthenticateEmailAddress = new DispatcherTimer();
			}
			mdtAuthenticateEmailAddress = new DispatcherTimer();
			mdtAuthenticateEmailAddress.Interval = TimeSpan.FromMilliseconds(100.0);
			mdtAuthenticateEmailAddress.Start();
		}
		/// <summary>
		/// Click handler for Authenticate. The button stays disabled until
		/// AzureAuthenticationFailed or the short-PIN path re-enables it, or until a successful
		/// sign-in closes the window.
		/// </summary>
		private void AuthenticateEmailAddress(object sender, RoutedEventArgs e)
		{
			try
			{
				btnAuthenticate.IsEnabled = false;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			DoAuthenticateEmailAddress();
		}
		/// <summary>
		/// Cancel handler. It marks the dialog as cancelled and closes the window that contains the
		/// clicked control.
		/// </summary>
		private void Outtahere(object sender, RoutedEventArgs e)
		{
			Cancelled = true;
			Window.GetWindow((DependencyObject)sender).Close();
		}
		/// <summary>
		/// Returns the dialog to the full email and password form with those fields cleared. The
		/// registry is not changed here, the PIN box keeps its text and the PIN try counter is not
		/// reset.
		/// </summary>
		private void ForgotPin(object sender, RoutedEventArgs e)
		{
			tbEmailAddress.Text = string.Empty;
			tbPassword.Password = string.Empty;
			btnForgotPin.Visibility = Visibility.Collapsed;
			lblEmailAddress.Visibility = Visibility.Visible;
			tbEmailAddress.Visibility = Visibility.Visible;
			lblPassword.Visibility = Visibility.Visible;
			tbPassword.Visibility = Visibility.Visible;
			tbPIN.ToolTip = ResCode.GetResourceString("SetPin");
			try
			{
				tbEmailAddress.Focus();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}
		/// <summary>
		/// Activated fires each time the window regains focus, for example after the modal OTP
		/// dialog closes. Each time, focus moves to the email box if it is visible, otherwise to
		/// the PIN box.
		/// </summary>
		private void Evlavel365Authentication_Activated(object sender, EventArgs e)
		{
			if (tbEmailAddress.Visibility == Visibility.Visible)
				tbEmailAddress.Focus();
			else if (tbPIN.Visibility == Visibility.Visible)
				tbPIN.Focus();
		}
	}
}
