using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using System.Xml.Serialization;

using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Scripting;

using Newtonsoft.Json;
using System.Text;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
		/// <summary>
		/// The structure of the OAuth2 token JSON object returned by the
		/// Azure OAuth 2.0 endpoint
		/// </summary>
		public class OAuth2TokenInfo
		{
				#region Public Properties

				/// <summary>
				/// The value of the expires_in field in the JSON
				/// </summary>
				public double ExpiresIn
				{
						get;
						set;
				}

				/// <summary>
				/// The value of the access_token field in the JSON
				/// </summary>
				public string AccessToken
				{
						get;
						set;
				}

				/// <summary>
				/// The value of the refresh_token field in the JSON
				/// </summary>
				public string RefreshToken
				{
						get;
						set;
				}

				/// <summary>
				/// The expiry date time of the access token, computed from the expires_in field
				/// </summary>
				public string ExpiresOn
				{
						get;
						set;
				}

				#endregion Public Properties
		}

		/// <summary>
		/// The structure of the error JSON object returned by the
		/// Azure OAuth 2.0 endpoint
		/// </summary>
		public class OAuth2TokenErrorInfo
		{
				#region Public Properties

				/// <summary>
				/// The value of the error field in the JSON
				/// </summary>
				public string Error
				{
						get;
						set;
				}

				/// <summary>
				/// The value of the error_description field in the JSON
				/// </summary>
				public string ErrorDescription
				{
						get;
						set;
				}

				#endregion Public Properties
		}
}

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
		/// <summary>
		/// OAuth2TokenManager to request tokens from Azure OAuth 2.0 endpoint, decode them,
		/// add, retrieve them from cache and validate for expiry
		/// </summary>
		public class OAuth2TokenManager
		{
				#region Data Members

				private Galtarix.Common.DORVOLINLog.Logger _logger = Galtarix.Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(OAuth2TokenManager));
				private System.Net.WebProxy _WebProxy;
				public const string _DateTimeOffsetFormat = "yyyy-MM-ddTHH:mm:ss";

				#endregion Data Members

				#region Public Methods

				/// <summary>
				/// Acquire the oauth token for client credentials flow
				/// Add acquired token into the token cache
				/// </summary>
				/// <param name="configuredUserName">configured email id</param>
				/// <param name="configuredProtocol">configured mailbox protocol</param>
				/// <param name="clientId">application id from AAD</param>
				/// <param name="clientSecret">application secret from AAD</param>
				/// <param name="scopes">permission scopes</param>
				/// <param name="tokenEndPointUri">OAuth 2.0 token endpoint to request token for</param>
				/// <returns>A tuple containing either an OAuth2TokenInfo object or an OAuth2TokenErrorInfo object</returns>
				public async System.Threading.Tasks.Task<System.Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo>> AcquireAndStoreOAuth2TokensUsingClientCredentials(string configuredUserName, string configuredProtocol, string clientId, string clientSecret, string scopes, string tokenEndPointUri, bool isCertificateBasedAuthentication, string clientAssertion = null)
				{
						System.Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo> result = null;

						try
						{
								string tokenRequestBody = string.Empty;

								if (!isCertificateBasedAuthentication)
								{
										tokenRequestBody = string.Format("grant_type=client_credentials&client_id={0}&client_secret={1}&scope={2}",
												clientId,
												Uri.EscapeDataString(clientSecret),
												Uri.EscapeDataString(scopes));

								}
								else
								{
										string clientAssertionType = "urn:ietf:params:oauth:client-assertion-type:jwt-bearer";

										tokenRequestBody = string.Format("grant_type=client_credentials&client_id={0}&client_assertion_type={1}&client_assertion={2}&scope={3}",
												clientId,
												clientAssertionType,
												clientAssertion,
												Uri.EscapeDataString(scopes));
								}

								result = await SendOAuth2TokenRequest(tokenEndPointUri, tokenRequestBody);
								if (result != null)
								{
										if (result.Item1 != null)
										{
												//write the token info in to memory cache
												Tuple<bool, string> successAndError = OAuth2TokenCacheHelper.AddOrUpdateTokenCache(OAuth2TokenCacheHelper.ConstructTokenCacheKey(configuredUserName, clientId, configuredProtocol.ToString()), result.Item1);
												if (successAndError != null && !successAndError.Item1)
												{
														OAuth2TokenErrorInfo errorMsg = new OAuth2TokenErrorInfo();
														errorMsg.Error = successAndError.Item2;
														// A cache write failure keeps the token in Item1 and
														// reports the cache error in Item2, so callers can
														// see both a token and an error in one result.
														result = new Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo>(result.Item1, errorMsg);
												}
										}
								}
						}
						catch (Exception e)
						{
								OAuth2TokenErrorInfo errorInfo = new OAuth2TokenErrorInfo();
								errorInfo.Error = Convert.ToString(e.HResult);
								errorInfo.ErrorDescription = e.Message;

								result = new Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo>(null, errorInfo);
						}

						return result;
				}

				/// <summary>
				/// Acquire all tokens using the authorization/authentication code
				/// received from redirect URL
				/// </summary>
				/// <param name="configuredUserName">configured email id</param>
				/// <param name="configuredProtocol">configured mailbox protocol</param>
				/// <param name="clientId">application id from AAD</param>
				/// <param name="clientSecret">application secret from AAD</param>
				/// <param name="redirectUri">valid redirect URI configured in AAD for the application</param>
				/// <param name="authorizationCode">authorization code received from endpoint upon user login</param>
				/// <param name="authorizationCodeVerifier">code verifier as used in the authorize endpoint request</param>
				/// <param name="tokenEndPointUri">OAuth 2.0 token endpoint to request token for</param>
				/// <returns>a tuple containing either an OAuth2TokenInfo object or an OAuth2TokenErrorInfo object</returns>
				public async System.Threading.Tasks.Task<System.Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo>> AcquireAndStoreOAuth2Tokens(string configuredUserName, string configuredProtocol, string clientId, string clientSecret, string redirectUri, string authorizationCode, string authorizationCodeVerifier, string tokenEndPointUri, bool isCertificateBasedAuthentication, string clientAssertion)
				{
						System.Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo> result = null;

						try
						{
								string tokenRequestBody = string.Empty;

								if (!isCertificateBasedAuthentication)
								{
										tokenRequestBody = string.Format("grant_type=authorization_code&code={0}&client_id={1}&redirect_uri={2}&code_verifier={3}",
												authorizationCode,
												clientId,
												Uri.EscapeDataString(redirectUri),
												authorizationCodeVerifier);
										if (!string.IsNullOrEmpty(clientSecret))
										{
												tokenRequestBody = tokenRequestBody + "&client_secret=" + Uri.EscapeDataString(clientSecret);
										}
								}
								else
								{
										string clientAssertionType = "urn:ietf:params:oauth:client-assertion-type:jwt-bearer";

										tokenRequestBody = string.Format("grant_type=authorization_code&code={0}&client_id={1}&redirect_uri={2}&code_verifier={3}&client_assertion_type={4}&client_assertion={5}",
												authorizationCode,
												clientId,
												Uri.EscapeDataString(redirectUri),
												authorizationCodeVerifier,
												clientAssertionType,
												clientAssertion);
								}

								result = await SendOAuth2TokenRequest(tokenEndPointUri, tokenRequestBody);
								if (result != null)
								{
										if (result.Item1 != null)
										{
												//write the token info in to memory cache
												Tuple<bool, string> successAndError = OAuth2TokenCacheHelper.AddOrUpdateTokenCache(OAuth2TokenCacheHelper.ConstructTokenCacheKey(configuredUserName, clientId, configuredProtocol), result.Item1);
												if (successAndError != null && !successAndError.Item1)
												{
														OAuth2TokenErrorInfo errorMsg = new OAuth2TokenErrorInfo();
														errorMsg.Error = successAndError.Item2;
														result = new Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo>(result.Item1, errorMsg);
												}
										}
								}
						}
						catch (Exception e)
						{
								OAuth2TokenErrorInfo errorInfo = new OAuth2TokenErrorInfo();
								errorInfo.Error = Convert.ToString(e.HResult);
								errorInfo.ErrorDescription = e.Message;

								result = new Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo>(null, errorInfo);
						}

						return result;
				}

				/// <summary>
				/// Refresh the tokens using the refresh token
				/// </summary>
				/// <param name="configuredUserName">configured email id</param>
				/// <param name="configuredProtocol">configured mailbox protocol</param>
				/// <param name="clientId">application id from AAD</param>
				/// <param name="clientSecret">application secret from AAD</param>
				/// <param name="refreshToken">refresh token received as part of the initial token request</param>
				/// <param name="tokenEndPointUri">OAuth 2.0 token endpoint to request token for</param>
				/// <returns>a tuple containing either an OAuth2TokenInfo object or an OAuth2TokenErrorInfo object</returns>
				public async System.Threading.Tasks.Task<System.Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo>> RefreshAndStoreOAuth2Tokens(string configuredUserName, string configuredProtocol, string clientId, string clientSecret, string refreshToken, string tokenEndPointUri, bool isCertificateBasedAuthentication, string clientAssertion = null)
				{
						System.Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo> result = null;

						try
						{
								string tokenRequestBody = string.Empty;

								if (!isCertificateBasedAuthentication)
								{
										tokenRequestBody = string.Format("grant_type=refresh_token&refresh_token={0}&client_id={1}",
												Uri.EscapeDataString(refreshToken),
												clientId);
										if (!string.IsNullOrEmpty(clientSecret))
										{
												tokenRequestBody = tokenRequestBody + "&client_secret=" + Uri.EscapeDataString(clientSecret);
										}
								}
								else
								{
										string clientAssertionType = "urn:ietf:params:oauth:client-assertion-type:jwt-bearer";

										tokenRequestBody = string.Format("grant_type=refresh_token&refresh_token={0}&client_id={1}&client_assertion_type={2}&client_assertion={3}",
												Uri.EscapeDataString(refreshToken),
												clientId,
												clientAssertionType,
												clientAssertion);
								}

								result = await SendOAuth2TokenRequest(tokenEndPointUri, tokenRequestBody);
								if (result != null)
								{
										if (result.Item1 != null)
										{
												//response did not include refresh token , set it to older value
												if (string.IsNullOrEmpty(result.Item1.RefreshToken))
												{
														// The token endpoint may omit refresh_token on
														// refresh; the previous one is kept so the cached
														// entry can still be refreshed next time.
														result.Item1.RefreshToken = refreshToken;
												}

												//write the token info in to memory cache
												Tuple<bool, string> successAndError = OAuth2TokenCacheHelper.AddOrUpdateTokenCache(OAuth2TokenCacheHelper.ConstructTokenCacheKey(configuredUserName, clientId, configuredProtocol), result.Item1);
												if (successAndError != null && !successAndError.Item1)
												{
														OAuth2TokenErrorInfo errorMsg = new OAuth2TokenErrorInfo();
														errorMsg.Error = successAndError.Item2;
														result = new Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo>(result.Item1, errorMsg);
												}
										}
								}
						}
						catch (Exception e)
						{
								OAuth2TokenErrorInfo errorInfo = new OAuth2TokenErrorInfo();
								errorInfo.Error = e.Message;
								errorInfo.ErrorDescription = e.InnerException != null ? e.InnerException.Message : "";
								result = new Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo>(null, errorInfo);
						}

						return result;
				}

				/// <summary>
				/// Sends a HTTP POST request to the Azure OAuth 2.0
				/// endpoint and parses the response
				/// </summary>
				/// <param name="tokenEndPointUri">OAuth 2.0 token endpoint to request the token</param>
				/// <param name="tokenRequestBody">string containing the body for the POST request</param>
				/// <returns>a tuple containing either an OAuth2TokenInfo object or an OAuth2TokenErrorInfo object</returns>
				private async System.Threading.Tasks.Task<System.Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo>> SendOAuth2TokenRequest(string tokenEndPointUri, string tokenRequestBody)
				{
						System.Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo> result = null;

						try
						{
								var tokenRequestMessage = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, tokenEndPointUri);
								// The body is form-encoded; the StringContent media type is
								// replaced on the next line, so the "application/json" argument
								// never reaches the wire.
								tokenRequestMessage.Content = new System.Net.Http.StringContent(tokenRequestBody, System.Text.Encoding.UTF8, "application/json");
								tokenRequestMessage.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded")
								{
										CharSet = "UTF-8"
								};

								System.Net.Http.HttpClient httpClient = null;

								if (_WebProxy != null)
								{
										httpClient = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler { Proxy = _WebProxy, UseProxy = true });
								}
								else
								{
										httpClient = new System.Net.Http.HttpClient();
								}
								// A 60 second limit applies to the whole token request; a timeout
								// surfaces as an exception that the public acquire and refresh
								// methods turn into an error result.
								httpClient.Timeout = TimeSpan.FromSeconds(60);

								httpClient.DefaultRequestHeaders.Accept.Clear();
								httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
								httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));

								System.Net.Http.HttpResponseMessage response = null;
								try
								{
										response = await httpClient.SendAsync(tokenRequestMessage).ConfigureAwait(false);
								}
								finally
								{
										httpClient.Dispose();
								}

								result = ExtractOAuth2TokenInfoFromResponse(response);
						}
						catch (Exception ex)
						{
								throw ex;
						}

						return result;
				}

				/// <summary>
				/// Parses the response content from the OAuth2
				/// endpoint into OAuth2TokenInfo structure
				/// </summary>
				/// <param name="responseContent">content from response received from the endpoint</param>
				/// <returns>a tuple containing either an OAuth2TokenInfo object or an OAuth2TokenErrorInfo object</returns>
				private System.Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo> ExtractOAuth2TokenInfoFromResponse(System.Net.Http.HttpResponseMessage responseContent)
				{
						OAuth2TokenInfo tokenInfo = null;
						OAuth2TokenErrorInfo tokenErrorInfo = null;
						Newtonsoft.Json.Linq.JObject jsonObject = GetJSONObjectFromResponse(responseContent);

						// A null JSON object covers a null response, a body that is not JSON, and
						// a read failure; the HTTP status is then the only detail available.
						if (jsonObject == null)
						{
								//the endpoint may not be reachable or username password may be empty/invalid
								tokenErrorInfo = new OAuth2TokenErrorInfo();
								tokenErrorInfo.Error = responseContent.StatusCode.ToString();
								tokenErrorInfo.ErrorDescription = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.ErrorMessageTokenEndpointURLInvalid;
						}
						else if (responseContent.IsSuccessStatusCode)
						{
								//structure as per the OAuth 2.0 specification for success
								tokenInfo = new OAuth2TokenInfo();
								if (jsonObject.ContainsKey("access_token"))
								{
										tokenInfo.AccessToken = jsonObject["access_token"].ToString();
								}
								if (jsonObject.ContainsKey("expires_in"))
								{
										//set expiry date time since we are going to store the tokens in cache
										tokenInfo.ExpiresIn = Convert.ToDouble(jsonObject["expires_in"].ToString());
										// ExpiresOn is an absolute UTC time with no offset suffix,
										// e.g. expires_in 3599 read at 10:00:00 gives
										// "...T10:59:59". ValidateTokenExpiration parses it back
										// with the same format.
										tokenInfo.ExpiresOn = System.DateTimeOffset.UtcNow.AddSeconds(tokenInfo.ExpiresIn).ToString(_DateTimeOffsetFormat);
								}
								if (jsonObject.ContainsKey("refresh_token"))
								{
										//response may not contain refresh token
										if (!string.IsNullOrEmpty(jsonObject["refresh_token"].ToString()))
										{
												tokenInfo.RefreshToken = jsonObject["refresh_token"].ToString();
										}
								}
						}
						else
						{
								//structure as per the OAuth 2.0 specification for failure
								if (jsonObject.ContainsKey("error") || jsonObject.ContainsKey("error_description"))
								{
										tokenErrorInfo = new OAuth2TokenErrorInfo();
										if (jsonObject.ContainsKey("error"))
										{
												tokenErrorInfo.Error = jsonObject["error"].ToString();
										}
										if (jsonObject.ContainsKey("error_description"))
										{
												tokenErrorInfo.ErrorDescription = ExtractAzureExactError(jsonObject["error_description"].ToString());
										}
								}
								else //structure is not as per the OAuth 2.0 specification for failure
								{
										tokenErrorInfo = new OAuth2TokenErrorInfo();
										tokenErrorInfo.Error = responseContent.StatusCode.ToString();
										// Used when the failure body is JSON but carries neither
										// error nor error_description.
										tokenErrorInfo.ErrorDescription = responseContent.ReasonPhrase.ToString();
								}
						}
						return new Tuple<OAuth2TokenInfo, OAuth2TokenErrorInfo>(tokenInfo, tokenErrorInfo);
				}

				/// <summary>
				/// Sets the WebProxy object to be used by HttpClient for making requests.
				/// </summary>
				/// <param name="proxyServerAddress">Proxy server address.</param>
				/// <param name="proxyUserName">Username to access proxy server, if needed.</param>
				/// <param name="proxyPassword">Password to access proxy server.</param>
				/// <returns>string: If there is any error occurred while setting proxy paramaters.</returns>
				public string SetProxyParameters(string proxyServerAddress, string proxyUserName, string proxyPassword)
				{
						string errorMessage = string.Empty;

						try
						{
								if (!string.IsNullOrEmpty(proxyServerAddress))
								{
										_logger.Info(string.Format("Proxy details:: Server Address = {0}, Username = {1}.", proxyServerAddress, proxyUserName));

										// The address must be "host:port"; a missing port makes
										// serverInfo[1] throw, and the message is returned to the
										// caller instead of being raised.
										string[] serverInfo = proxyServerAddress.Split(':');
										_WebProxy = new System.Net.WebProxy(serverInfo[0], Convert.ToInt32(serverInfo[1]));

										//This is for applications that use integrated Windows Authentication to do the authentication when communicating with the ISA server.
										if (proxyUserName.Trim().Length == 0)
										{
												_WebProxy.UseDefaultCredentials = true;
										}
										else
										{
												_WebProxy.Credentials = new System.Net.NetworkCredential(proxyUserName, proxyPassword);
										}
								}
						}
						catch (Exception exe)
						{
								_logger.Error("Exception occured while configuring proxy details. Exception message is: '{0}'.", exe.Message);
								errorMessage = "Proxy server address: " + exe.Message;
						}
						return errorMessage;
				}

				/// <summary>
				/// Validates if token is still valid for more than the given seconds
				/// </summary>
				/// <param name="expirationDateTime">time in string format</param>
				/// <param name="expiresInSeconds">duration in seconds with which token needs to be validated against</param>
				/// <returns>boolean. If token expires later than the given seconds from now return true else false</returns>
				public static bool ValidateTokenExpiration(string expirationDateTime, double expiresInSeconds = 0)
				{
						string timeString = expirationDateTime;
						string currentDateTime = System.DateTimeOffset.UtcNow.ToString(_DateTimeOffsetFormat);
						// Both timestamps are written by _DateTimeOffsetFormat without a zone, so
						// they parse as the same Kind and the difference is a plain UTC interval.
						// Adding a zone suffix to either string would shift one of them by the
						// local offset.
						DateTime expiryDate = Convert.ToDateTime(timeString);
						DateTime todayDate = Convert.ToDateTime(currentDateTime);
						DateTimeOffset objExpiryDate = (DateTimeOffset)expiryDate;
						DateTimeOffset objTodayDate = (DateTimeOffset)todayDate;
						// Strictly greater: a token with exactly expiresInSeconds left counts as
						// expired, so callers can pass a safety margin such as 300 to refresh five
						// minutes early.
						if (objExpiryDate.Subtract(objTodayDate).TotalSeconds > expiresInSeconds)
						{
								return true;
						}
						return false;
				}

				/// <summary>
				/// replace the tenant id templated string within the endpoint URL
				/// with actual tenantId value if and only if a non empty tenantId is provided.
				/// do nothing otherwise
				/// </summary>
				/// <param name="tenantId">actual tenantId GUID value</param>
				/// <param name="endpointUrl">endpoint URL retrieved from config</param>
				public static void FixTemplatedUrl(string tenantId, ref string endpointUrl)
				{
						if (!string.IsNullOrEmpty(tenantId) && !string.IsNullOrEmpty(endpointUrl) &&
								endpointUrl.Contains('<') &&
								endpointUrl.Contains('>'))
						{
								// Only the first <...> placeholder is located, but Replace
								// substitutes every occurrence of that exact text, e.g.
								// "/<TENANT_ID>/oauth2" becomes "/contoso-guid/oauth2".
								int from = endpointUrl.IndexOf('<');
								int to = endpointUrl.IndexOf('>', from + 1);
								// +1 below because to dictates the index of char whereas
								// Substring signature's second overload expects the length of string
								// that you are interested in
								string replaceString = endpointUrl.Substring(from, (to - from) + 1);
								endpointUrl = endpointUrl.Replace(replaceString, tenantId);
						}
				}

				/// <summary>
				/// Function to extract Azure Exact error from error description
				/// </summary>
				/// <param name="errorDescription"> Error description retrieved from error</param>
				/// <returns>Exact Error</returns>
				public static string ExtractAzureExactError(string errorDescription)
				{
						string description = errorDescription;
						// Splitting on CRLF isolates lines; only the first line containing "AAD"
						// is reduced to the text after its first colon.
						string[] splitString = description.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
						if (splitString != null && splitString.Length > 0)
						{
								foreach (string innerPart in splitString)
								{
										if (innerPart.Contains("AAD"))
										{
												string[] colonSplitString = innerPart.Split(':');
												if (colonSplitString.Length > 1)
												{
														description = string.Empty;
														// The colon-separated pieces after the first are
														// joined with no separator, so colons inside the
														// message are dropped, e.g. "AADSTS1: a: b" becomes
														// "ab".
														for (int index = 1; index < colonSplitString.Length; index++)
														{
																description += colonSplitString[index].TrimStart();
														}
												}
												break;
										}
								}
						}
						return description;
				}

				/// <summary>
				/// Convert response content to JSON Object
				/// </summary>
				/// <returns> JSON Object</returns>
				private static Newtonsoft.Json.Linq.JObject GetJSONObjectFromResponse(System.Net.Http.HttpResponseMessage response)
				{
						Newtonsoft.Json.Linq.JObject jsonObject = null;
						string responseContent = string.Empty;
						try
						{
								if (response == null)
								{
										return null;
								}
								// Reading synchronously is acceptable here because SendAsync has
								// already completed with the response headers; the body is read in
								// full before parsing.
								responseContent = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();

								jsonObject = Newtonsoft.Json.Linq.JObject.Parse(responseContent);
								//Ensure that the response gets disposed as we know that we are done with it.
								response.Dispose();
						}
						catch (Exception)
						{
								return null;
						}
						return jsonObject ?? null;
				}
				#endregion Public Methods
		}
}

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
		#region Data Structures

		public class OAuthServer
		{
				/// <summary>
				/// OAuth Server Authorize API URL
				/// </summary>
				public string AuthCodeURL
				{
						get;
						set;
				}

				/// <summary>
				/// OAuth Server Token API URL
				/// </summary>
				public string TokenURL
				{
						get;
						set;
				}

				/// <summary>
				/// Dictionary containing all protocols and respective permission scopes
				/// </summary>
				public Dictionary<string, string> ProtocolScopes
				{
						get;
						set;
				}
		}

		#endregion Data Structures

		/// <summary>
		/// Exposed class to configure OAuth Server Properties
		/// </summary>
		public class OAuthServerConfig
		{
				#region Data Members

				private static Galtarix.Common.DORVOLINLog.Logger _logger = Galtarix.Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(frmEditOAuthLogin));

				private static Dictionary<string, OAuthServer> _OAuthServers;

				private static string _OAuthServersFilePath = string.Empty;

				private static readonly string _OAuthServersFileName = "OAuthServerInfo.json";

				//Microsoft specific constants
				public const string _MicrosoftOAuthServerName = "MICROSOFT";
				public const string _MicrosoftAuthorizeEndPointURL = @"https://login.microsoftonline.com/<TENANT_ID>/oauth2/v2.0/authorize";
				public const string _MicrosoftTokenEndPointURL = @"https://login.microsoftonline.com/<TENANT_ID>/oauth2/v2.0/token";
				public const string _MicrosoftGraphScopes = @"User.Read Mail.ReadWrite Mail.ReadWrite.Shared offline_access";
				public const string _MicrosoftIMAPScopes = @"https://outlook.office.com/IMAP.AccessAsUser.All IMAP.AccessAsUser.All offline_access";
				public const string _MicrosoftPOP3Scopes = @"https://outlook.office.com/POP.AccessAsUser.All POP.AccessAsUser.All offline_access";
				public const string _MicrosoftSMTPScopes = @"https://outlook.office.com/SMTP.Send SMTP.Send offline_access";
				#endregion Data Members

				#region Public Methods

				/// <summary>
				/// Gets entire OAuth Server list in Dictionary<string,OAuthServer> format
				/// </summary>
				/// <returns>OAuth Server list if success else null</returns>
				public static Dictionary<string, OAuthServer> GetAuthServersList()
				{
						return _OAuthServers ?? null;
				}

				/// <summary>
				/// Gets list of OAuth Server names
				/// </summary>
				/// <returns>OAuth Server names list if success else null</returns>
				public static List<string> GetAllOAuthServerNames()
				{
						return _OAuthServers?.Keys.Cast<string>().ToList();
				}

				/// <summary>
				/// Gets OAuth Server for the input name
				/// </summary>
				/// <param name="serverName">OAuth Server name</param>
				/// <returns>OAuth Server</returns>
				public static OAuthServer GetOAuthServer(string serverName)
				{
						OAuthServer oAuthServer = null;
						//added extra check to ensure that _OAuthServers is not null
						if (!string.IsNullOrEmpty(serverName) && null != _OAuthServers && _OAuthServers.ContainsKey(serverName.ToUpper()))
						{
								_OAuthServers.TryGetValue(serverName.ToUpper(), out oAuthServer);
						}
						return oAuthServer;
				}

				/// <summary>
				/// Gets OAuth Protocol Scopes
				/// </summary>
				/// <param name="oAuthServer">OAuthServer class instance</param>
				/// <param name="protocolName">Protocol name</param>
				/// <returns>Scope for the OAuth server and Protocol</returns>
				public static string GetOAuthProtocolScopes(OAuthServer oAuthServer, string protocolName)
				{
						string scopes = string.Empty;
						// Protocol keys are stored upper-cased (see PreLoadOAuthServers), so the
						// protocol name is upper-cased before lookup. Returns empty when either
						// name is missing.
						if (null != oAuthServer && !string.IsNullOrEmpty(protocolName) && oAuthServer.ProtocolScopes != null && oAuthServer.ProtocolScopes.ContainsKey(protocolName.ToUpper()))
						{
								oAuthServer.ProtocolScopes.TryGetValue(protocolName.ToUpper(), out scopes);
						}
						return scopes;
				}

				/// <summary>
				/// Gets OAuth Protocol Scopes
				/// </summary>
				/// <param name="serverName">OAuth Server name</param>
				/// <param name="protocolName">Protocol name</param>
				/// <returns>Scope for the OAuth server and Protocol</returns>
				public static string GetOAuthProtocolScopes(string serverName, string protocolName)
				{
						string scopes = string.Empty;
						if (!string.IsNullOrEmpty(serverName) && !string.IsNullOrEmpty(protocolName) && _OAuthServers != null && _OAuthServers.ContainsKey(serverName.ToUpper()))
						{
								OAuthServer oAuthServer = null;
								if (_OAuthServers.TryGetValue(serverName.ToUpper(), out oAuthServer))
								{
										if (oAuthServer.ProtocolScopes != null && oAuthServer.ProtocolScopes.ContainsKey(protocolName.ToUpper()))
										{
												oAuthServer.ProtocolScopes.TryGetValue(protocolName.ToUpper(), out scopes);
										}
								}
						}
						return scopes;
				}

				/// <summary>
				/// Sets configuration file path based on the Brand
				/// </summary>
				private static void SetOAuthServersFilePath()
				{
						string passDataPath = System.IO.Path.GetDirectoryName(BrandProviderRegistry.Instance().GetConfigFilePath());
						_OAuthServersFilePath = System.IO.Path.Combine(passDataPath, _OAuthServersFileName);
				}

				/// <summary>
				/// Function to serialize the Dictionary containing OAuth server information
				/// to Json file
				/// </summary>
				private static void SerializeOAuthServersToFile()
				{
						try
						{
								if (!System.IO.File.Exists(_OAuthServersFilePath))
								{
										System.IO.File.Create(_OAuthServersFilePath).Close();
								}
								// An empty dictionary is written as well, so removing the last
								// server is persisted to the file.
								if (_OAuthServers != null)
								{
										string serializedJson = Newtonsoft.Json.JsonConvert.SerializeObject(_OAuthServers, Newtonsoft.Json.Formatting.Indented);
										System.IO.File.WriteAllText(_OAuthServersFilePath, serializedJson);
								}
						}
						catch (Exception e)
						{
								throw e;
						}
				}

				/// <summary>
				/// Pre-loads Microsoft OAuth provider details into _OAuthServers
				/// </summary>
				private static void PreLoadOAuthServers()
				{
						try
						{
								//Add Microsoft details
								OAuthServer microsoftOAuthServer = new OAuthServer();
								microsoftOAuthServer.AuthCodeURL = _MicrosoftAuthorizeEndPointURL;
								microsoftOAuthServer.TokenURL = _MicrosoftTokenEndPointURL;
								microsoftOAuthServer.ProtocolScopes = new Dictionary<string, string>();
								microsoftOAuthServer.ProtocolScopes.Add(Pop3MailBox.eProtocol.MSGraph.ToString().ToUpper(), _MicrosoftGraphScopes);
								microsoftOAuthServer.ProtocolScopes.Add(Pop3MailBox.eProtocol.IMAP.ToString().ToUpper(), _MicrosoftIMAPScopes);
								microsoftOAuthServer.ProtocolScopes.Add(Pop3MailBox.eProtocol.POP3.ToString().ToUpper(), _MicrosoftPOP3Scopes);
								microsoftOAuthServer.ProtocolScopes.Add(Pop3MailBox.eProtocol.SMTPOUTBOUND.ToString().ToUpper(), _MicrosoftSMTPScopes);

								AddOrUpdateOAuthServer(_MicrosoftOAuthServerName, microsoftOAuthServer);
								SerializeOAuthServersToFile();
						}
						catch (Exception ex)
						{
								throw ex;
						}
				}

				/// <summary>
				/// Load entire OAuth Login Provider details from Json file to _OAuthServers
				/// </summary>
				/// <returns>true if loading succeeded else false</returns>
				public static bool LoadOAuthServers()
				{
						SetOAuthServersFilePath();
						bool success = true;
						try
						{
								if (_OAuthServers == null)
								{
										_OAuthServers = new Dictionary<string, OAuthServer>();
								}
								else
								{
										_OAuthServers.Clear();
								}

								// A missing or empty file is seeded with the built-in Microsoft
								// entry, which is also written back to disk.
								if (!System.IO.File.Exists(_OAuthServersFilePath))
								{
										System.IO.File.Create(_OAuthServersFilePath).Close();
										PreLoadOAuthServers();
								}
								else
								{
										string jsonFileData = System.IO.File.ReadAllText(_OAuthServersFilePath);
										if (jsonFileData.Length > 0)
										{
												// Deserialization replaces the dictionary instance;
												// keys come from the file as written, and lookups
												// that upper-case the name only match entries saved
												// in upper case.
												_OAuthServers = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, OAuthServer>>(jsonFileData);
										}
										else
										{
												PreLoadOAuthServers();
										}
								}
						}
						catch (Exception e)
						{
								success = false;
								System.Windows.Forms.MessageBox.Show(string.Format("Exception occured inside LoadOAuthServers. Message is '{0}'", e.Message));
						}
						return success;
				}

				/// <summary>
				/// Add or Update OAuth Server internally
				/// this changes only the in-memory value in _OAuthServers, not the backing JSON file
				/// Function used for synchronization process
				/// The exposed method AddOrUpdateOAuthServer will overwrite entire values
				/// </summary>
				/// <param name="oAuthServerName">OAuth Server Name</param>
				/// <param name="authCodeUrl">OAuth Server Authorize API URL</param>
				/// <param name="tokenUrl">OAuth Server Token API URL to update</param>
				/// <param name="protocolName">Protocol Name to update the scopes</param>
				/// <param name="scopes">Scope to update the protocol against</param>
				public static void AddOrUpdateOAuthServerInternally(string oAuthServerName, string authCodeUrl, string tokenUrl, string protocolName, string scopes)
				{
						try
						{
								if (_OAuthServers == null)
								{
										_OAuthServers = new Dictionary<string, OAuthServer>();
								}

								string authServerName = oAuthServerName.ToUpper();
								//the server entry or its ProtocolScopes may be null, so check before updating
								if (_OAuthServers.ContainsKey(authServerName) && _OAuthServers[authServerName] != null && _OAuthServers[authServerName].ProtocolScopes != null && _OAuthServers[authServerName].ProtocolScopes.ContainsKey(protocolName))
								{
										_OAuthServers[authServerName].AuthCodeURL = authCodeUrl;
										_OAuthServers[authServerName].TokenURL = tokenUrl;
										_OAuthServers[authServerName].ProtocolScopes[protocolName] = scopes;
								}
						}
						catch (Exception e)
						{
								System.Windows.Forms.MessageBox.Show(string.Format("Exception occured inside AddOrUpdateOAuthServerInternally. Message is: '{0}'", e.Message));
						}
				}

				/// <summary>
				/// Add or Update OAuth Login Provder details to _OAuthServers and the backing JSON file
				/// </summary>
				/// <param name="serverName">OAuth Server name</param>
				/// <param name="oAuthServer">OAuthServer class instance</param>
				public static void AddOrUpdateOAuthServer(string serverName, OAuthServer oAuthServer)
				{
						try
						{
								if (_OAuthServers == null)
								{
										_OAuthServers = new Dictionary<string, OAuthServer>();
								}
								// Names are normalised to upper case here, which is the form every
								// lookup in this class expects.
								string authServerName = serverName.ToUpper();
								if (_OAuthServers.ContainsKey(authServerName))
								{
										_OAuthServers[authServerName] = oAuthServer;
								}
								else
								{
										_OAuthServers.Add(authServerName, oAuthServer);
								}

								SerializeOAuthServersToFile();
						}
						catch (Exception e)
						{
								System.Windows.Forms.MessageBox.Show(string.Format("Exception occured inside AddOAuthServer. Message is '{0}'", e.Message));
						}
				}

				/// <summary>
				/// Remove OAuth Provider details for the input server name
				/// </summary>
				/// <param name="serverName">OAuth Server name</param>
				public static void RemoveOAuthServer(string serverName)
				{
						if (!string.IsNullOrEmpty(serverName) && _OAuthServers != null && _OAuthServers.ContainsKey(serverName.ToUpper()))
						{
								_OAuthServers.Remove(serverName.ToUpper());
								SerializeOAuthServersToFile();
						}
				}

				#endregion Public Methods
		}
}

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
		public abstract class ReRoutingScript : IReRouteScript
		{
				/// <summary>
				/// XML documents a split script made; the provider builds one sub-message from each.
				/// </summary>
				protected List<XmlDocument> xmlDocuments = new List<XmlDocument>();

				public abstract eMessageScriptCode ReRoute(Message message, Object extension);

				public void GetXMLDocuments(out List<XmlDocument> documents)
				{
						documents = xmlDocuments;
				}

				protected bool convertToXML(string rootxml, string custType, Attachment msg, out string xmlfile)
				{
						bool success = false;
						bool notFound = true;
						bool customFound = false;
						xmlfile = null;

						// Custom mapping types named "<root>_<custType>" take precedence; the
						// plain root type is searched only when no custom match exists.
						XmlMapping.XmlTypes types = Config.XmlMapping.XmlTypes.Load();
						if (custType != null)
						{
								string xmlRootForReg = rootxml + "_" + custType;
								// check custom first
								foreach (XmlMapping.XmlTypes.XmlTypeItem ci in types.GetDataSource())
								{
										if (ci.RootElement.Equals(xmlRootForReg))
										{
												LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Custom xml type found {0} ", xmlRootForReg);
												customFound = true;
												string ecp = ci.Path;

												notFound = false;
												var ehp = Path.Combine(ecp, "Mapping.exe");

												// The temp folder is per service and message
												// position; each conversion still writes a fresh
												// GUID-named file, so repeated calls never overwrite
												// earlier output.
												string tempFolderName = BrandProviderRegistry.Instance().GetServiceName() + "_A_" + msg.HierarchicalPosition;

												string tempFolder = Path.Combine(System.IO.Path.GetTempPath(), tempFolderName);
												if (!Directory.Exists(tempFolder))
												{
														Directory.CreateDirectory(tempFolder);
												}

												string tempFileName = Path.Combine(tempFolder, Guid.NewGuid().ToString() + ".xml");

												CmdLineExeHost exeHost = new CmdLineExeHost(new EDIMappingXmlExe(msg.FilePath, tempFileName, ehp));

												string outmsg;
												// The converter's output text is not checked, so
												// success here means only that the mapping tool ran,
												// not that the XML is valid.
												exeHost.Execute(out outmsg);

												//convert EDI to XML
												xmlfile = tempFileName;
												success = true;
												LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Edi file: {0} converted to xml {1}", msg.FilePath, tempFileName);
												break;
										}
								}
						}

						if (!customFound)
						{
								LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Custom xml type {0} not found.Looking for {1} ", rootxml + "_" + custType, rootxml);
								// now look for standard
								foreach (XmlMapping.XmlTypes.XmlTypeItem ci in types.GetDataSource())
								{
										if (ci.RootElement.Equals(rootxml))
										{
												string ecp = ci.Path;

												notFound = false;
												var ehp = Path.Combine(ecp, "Mapping.exe");

												string tempFolderName = BrandProviderRegistry.Instance().GetServiceName() + "_A_" + msg.HierarchicalPosition;

												string tempFolder = Path.Combine(System.IO.Path.GetTempPath(), tempFolderName);
												if (!Directory.Exists(tempFolder))
												{
														Directory.CreateDirectory(tempFolder);
												}

												string tempFileName = Path.Combine(tempFolder, Guid.NewGuid().ToString() + ".xml");

												CmdLineExeHost exeHost = new CmdLineExeHost(new EDIMappingXmlExe(msg.FilePath, tempFileName, ehp));

												string outmsg;
												exeHost.Execute(out outmsg);

												//convert EDI to XML
												xmlfile = tempFileName;
												success = true;
												LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Edi file: {0} converted to xml {1}", msg.FilePath, tempFileName);
												break;
										}
								}
						}

						// No matching mapping type means there is no converter to run, and the
						// script fails with a ScriptException rather than returning false.
						if ((notFound == true))
						{
								LogRegistry.GetLoggerInstance().LogInfo(GetType(), "rootXmlType '{0}' not found", rootxml);
								throw new ScriptException(string.Format("rootXmlType '{0}' not found", rootxml));
						}

						return success;
				}

				protected void ChangeDestination(Message message, string destinationName)
				{
						// Only records the new destination on the message; routing uses it later.
						message.changedDestinationName = destinationName;
				}
		}
}

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
		public class MessagePart
		{
				public string Filename
				{ get; set; }

				public string ContentID
				{ get; set; }

				/// <summary>
				/// ContentType is serialized with the part, while MetaInfo and the Content fields
				/// are excluded from XML serialization.
				/// </summary>
				public string ContentType = null;

				[XmlIgnore]
				public Dictionary<string, string> MetaInfo = null;
		}

		public class XmlPart : MessagePart
		{
				[XmlIgnore]
				public XmlDocument Content = null;
		}

		public class BinaryPart : MessagePart
		{
				[XmlIgnore]
				public byte[] Content = null;
		}

		// Always ensure child classes of MessagePart are also included below.
		// Otherwise an exception is thrown on serialization.
		[XmlInclude(typeof(BinaryPart))]
		[XmlInclude(typeof(XmlPart))]

		public class MsgSubdivision
		{
				public string Address { get; set; }

				[XmlIgnore]
				public Dictionary<string, string> MetaInfo;

				/// <summary>
				/// !! BinaryParts only in subdivisions !!
				/// </summary>
				[XmlArray("BinaryParts")]
				public List<MessagePart> BinaryParts = null;
		}
}
