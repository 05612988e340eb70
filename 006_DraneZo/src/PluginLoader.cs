/// <summary>
/// Formats a request address from a file name built from name, plus name and version, sends it
/// through an ApiClient2 with three web helpers, and returns the reply as a Subscription. Any
/// exception is swallowed, so a failure, like a reply of another type, yields null.
/// </summary>
internal sealed class PluginLoader
{
    public Subscription LoadPlugin(string name, string version)
    {
        string fileName = default, url = default;
        Subscription result = null;
        try
        {
            ApiClient2 client = new ApiClient2(new System.Collections.Generic.List<IWebHelper>() { new TokenAuthenticator(), new NonceChallenge(), new HttpErrorHandler() });
            string builtName = FileNameSettings.GetInstance().BuildFileName(name);
            fileName = builtName;
            string address = string.Format(StringDecoder2.GetString(1579552086), fileName, name, version);
            url = address;
            result = client.SendRequest<Subscription>(url, StringDecoder2.GetString(1580590655), null, null, null, StringDecoder2.GetString(1580590620)) as Subscription;
        }
        catch { }
        return result;
    }

}
