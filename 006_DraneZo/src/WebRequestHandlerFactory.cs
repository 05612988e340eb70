using System;

using System.Net;

/// <summary>
///     The builder for <see cref="Transport"/>.
/// </summary>
internal sealed class WebRequestHandlerFactory
{
    private static WebRequestHandlerFactory instance;

    /// <summary>
    ///     Gets the shared instance of <see cref="WebRequestHandlerFactory"/>.
    /// </summary>
    public static WebRequestHandlerFactory GetInstance()
    {
        // Without a lock, two threads may each create an instance; the factory has no state, so
        // either one works.
        WebRequestHandlerFactory factory = instance;
        // Lazy
        if (factory == null)
        {
            factory = new WebRequestHandlerFactory();
            instance = factory;
        }

        return factory;
    }

    /// <summary>
    ///     Creates the handler for the given request.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns><see cref="Transport"/>.</returns>
    public Transport CreateHandler(System.Net.WebRequest request)
    {
        // The concrete request type picks the handler; a subclass matches its base type's handler.
        if (request is System.Net.HttpWebRequest)
            return new RequestHeaderCopier2();

        if (request is System.Net.FtpWebRequest)
            return new FtpRequestConfigurator();

        if (request is System.Net.FileWebRequest)
            return new FileRequestHeaderHandler();

        // Any other request type fails with an ArgumentException naming that type.
        throw new ArgumentException(StringDecoder2.GetString(1580484551) + request.GetType()?.ToString());
    }
}
