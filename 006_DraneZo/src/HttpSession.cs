/// <summary>
/// Holds the settings used for HTTP requests: options, proxy, headers, timeout, credentials,
/// cookies, a keep-alive flag and a StreamBase handler, each exposed through getters and setters.
/// Of these, only the handler is released on disposal.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute(CompatibilityLevel.Full)]
internal class HttpSession : System.IDisposable {
    private wif headers;
    private yjd proxy;
    private IPattern options;
    private StreamBase handler;
    private System.TimeSpan timeout;
    private System.Net.ICredentials credentials;
    private System.Net.CookieContainer cookies;
    private bool keepAlive;
    /// <summary>
    /// Options are set first and the timeout defaults to 100 seconds. Every other setting starts as
    /// null or false until it is set.
    /// </summary>
    public HttpSession(IPattern options) {
        SetOptions(options);
        SetTimeout(System.TimeSpan.FromSeconds(100d));
    }
    public yjd GetProxy() {
        return proxy;
    }
    public void SetProxy(yjd value) {
        proxy = value;
    }
    public IPattern GetOptions() {
        return options;
    }
    public void SetOptions(IPattern value) {
        options = value;
    }
    /// <summary>
    /// Headers are created on the first request, and the same instance is returned afterwards, so
    /// callers change them in place.
    /// </summary>
    public wif GetHeaders() {
        if (headers == null) {
            headers = new wif();
        }
        return headers;
    }
    public StreamBase GetHandler() {
        return handler;
    }
    public void SetHandler(StreamBase value) {
        handler = value;
    }
    public System.TimeSpan GetTimeout() {
        return timeout;
    }
    public void SetTimeout(System.TimeSpan value) {
        timeout = value;
    }
    public System.Net.ICredentials GetCredentials() {
        return credentials;
    }
    public void SetCredentials(System.Net.ICredentials value) {
        credentials = value;
    }
    public System.Net.CookieContainer GetCookies() {
        return cookies;
    }
    public void SetCookies(System.Net.CookieContainer value) {
        cookies = value;
    }
    public bool GetKeepAlive() {
        return keepAlive;
    }
    public void SetKeepAlive(bool value) {
        keepAlive = value;
    }
    /// <summary>
    /// Only the handler is disposed, only when disposing is true, and a null handler is skipped.
    /// Overrides can release more by following the same disposing rule.
    /// </summary>
    protected virtual void DisposeCore(bool disposing) {
        if (!disposing) {
            return;
        }
        if (GetHandler() == null) {
            return;
        }
        GetHandler().Dispose();
    }
    /// <summary>
    /// Finalization is suppressed after cleanup, so the collector does not run a finalizer for this
    /// object.
    /// </summary>
    public void Dispose() {
        DisposeCore(true);
        System.GC.SuppressFinalize((object)this);
    }
}
