using System.Net;

/// <summary>
/// Provides http request commands.
/// </summary>
sealed internal class HttpRequestClient
{
    private HttpWebRequest webrequest;
    private RequestSettings settings;

    /// <summary>
    /// Initializes a new instance of the <see cref="HttpRequestClient" /> class.
    /// </summary>
    /// <param name="settings">The request settings.</param>
    public HttpRequestClient(RequestSettings settings)
    {
        // Only stores the settings; no request is created here.
        this.settings = settings;
    }
}
