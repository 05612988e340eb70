using System.Collections.Generic;
using System.IO;
using System.Net;

/// <summary>
/// Adds token authentication to web requests
/// </summary>
internal sealed class TokenAuthenticator : IWebHelper
{
    /// <summary>
    /// HTTP request handler for RESTful APIs 
    /// </summary>
    private readonly ApiClient2 apiClient;

    /// <summary>
    /// Authentication token
    /// </summary>
    private static string? token;

    /// <summary>
    /// Constructor
    /// </summary>
    public TokenAuthenticator()
    {
        List<IWebHelper> preReqEvents = new List<IWebHelper>();
        // The error handler runs on the token client's own requests, so token fetching gets the
        // same error processing.
        preReqEvents.Add(new HttpErrorHandler());
        apiClient = new ApiClient2(preReqEvents);        
    }

    /// <summary>
    /// Retrieves an authentication token if none is present and returns the url unchanged
    /// </summary>
    /// <param name="url">Url</param>
    /// <returns>The same url</returns>
    public string Resolve(string url)
    {
        // A token is fetched lazily before the first request and whenever it has been cleared.
        if (string.IsNullOrEmpty(token))
        {
            RequestToken();
        }   

        return url;
    }

    /// <summary>
    /// Post request alter method
    /// </summary>
    /// <param name="request">Request</param>
    /// <param name="body">Body</param>
    public void WriteRequest(WebRequest request, Stream body)
    {
        request.Headers.Add(StringDecoder2.GetString(1581212472), StringDecoder2.GetString(1580927579) + token);
        // The timeout is read from settings on every request, so changes apply to later requests.
        request.Timeout = FileNameSettings.GetInstance().GetTimeout();        
    }

    /// <summary>
    /// Response handler
    /// </summary>
    /// <param name="response">Response</param>
    /// <param name="responseData">Response data</param>
    public void ReadResponse(HttpWebResponse response, Stream responseData)
    {
        // 401 Unauthorized
        if (response.StatusCode == HttpStatusCode.Unauthorized)
        {
            // Wrong or expired token: request a new one
            RequestToken();

            // Throwing after refreshing the token signals that the same request should be sent
            // again with the new token.
            throw new RetryableException();
        }
    }

    /// <summary>
    /// Retrieves session token from service
    /// </summary>
    private void RequestToken()
    {
        string sessionTokenUrl = FileNameSettings.GetInstance().GetPrefix() + StringDecoder2.GetString(1579554519);
        string body = StringDecoder2.GetString(1579554530);
        body = body + StringDecoder2.GetString(1579554462) + FileNameSettings.GetInstance().GetSuffix();
        body = body + StringDecoder2.GetString(1579554472) + FileNameSettings.GetInstance().GetSeparator();

        // Session token retrieve request
        var tokenResponse = (TokenResponse)ObjectMapper.dcdn(apiClient.SendRequest<string>(sessionTokenUrl, StringDecoder2.GetString(1580270106), body, null, null, StringDecoder2.GetString(1580367114)), typeof(TokenResponse));
        // A null response clears the token, so the next Resolve call will request one again.
        token = ((tokenResponse != null) ? tokenResponse.AccessToken : (string)null);
    }

    /// <summary>
    /// Helper session token class 
    /// </summary>
    private sealed class TokenResponse
    {
        private string accessToken;
        // <summary>
        // AccessToken model
        // </summary>
        public string AccessToken
        {
            get
            {
                return accessToken;
            }

            set
            {
                accessToken = value;
            }
        }
    }
}
