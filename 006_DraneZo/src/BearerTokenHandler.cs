sealed partial class BearerTokenHandler : IHttpEndpoint
{
    readonly EndpointChain endpointChain;
    /// <summary>
    /// Static, so one token is shared by every handler instance.
    /// </summary>
    static string accessToken;

    public BearerTokenHandler()
    {
        var authenticationDelegationTokenProviders = new System.Collections.Generic.List<IHttpEndpoint>
        {
            new TokenEndpoint()
        };
        endpointChain = new EndpointChain(authenticationDelegationTokenProviders);
    }

    public string Encode(string authenticationString)
    {
        // Encode returns its input unchanged; its only effect is to fetch a token when none is
        // held yet.
        if (System.String.IsNullOrEmpty(accessToken))
        {
            RefreshAccessToken();
        }

        return authenticationString;
    }

    public void PrepareRequest(System.Net.WebRequest request, System.IO.Stream stream)
    {
        // The header value is a looked-up prefix followed by the token; a null token adds nothing
        // after the prefix.
        request.Headers.Add(StringTable5.Lookup(-844312119), StringTable5.Lookup(-843608880) + accessToken);
        request.Timeout = ServerConfig.GetInstance().GetTimeout();
    }

    public void ReadResponse(System.Net.HttpWebResponse response, System.IO.Stream stream)
    {
        if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
        {
            // The token is refreshed for later requests, but this response still ends in
            // AuthenticationRequiredException.
            RefreshAccessToken();
            throw new AuthenticationRequiredException();
        }
    }

    sealed class TokenHolder
    {
        public string AccessToken { get; set; }
    }
}
