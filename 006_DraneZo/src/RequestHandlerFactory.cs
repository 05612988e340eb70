/*
 * Picks a request handler from the runtime type of a WebRequest, through one lazily created
 * instance.
 */
using System.Net;

/// <summary>
/// Creates the request handler that matches the kind of a web request.
/// </summary>
internal sealed class RequestHandlerFactory
{
    private static RequestHandlerFactory instance;

    private RequestHandlerFactory()
    {
    }

    /// <summary>
    /// Creates the instance on the first call and reuses it afterwards; the private constructor
    /// makes this the only way to get one.
    /// </summary>
    public static RequestHandlerFactory GetInstance()
    {
        var value = instance;
        if (value==null)
        {
            value = new RequestHandlerFactory();
            instance = value;
        }
        return value;
    }

    public AbstractHeaderWriter CreateHandler(WebRequest webRequest)
    {
        if (webRequest is HttpWebRequest)
            return new HttpRequestHandler();
        if (webRequest is FtpWebRequest)
            return new FtpRequestHandler();
        if (webRequest is FileWebRequest)
            return new FileRequestHandler();
        // Any other WebRequest subclass ends here, with its type appended to the message.
        throw new System.ArgumentException(StringTable3.GetString(-1479959042) + webRequest.GetType());
    }
}
