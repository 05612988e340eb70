using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Foundation.UriResolver.RequestResponses;

namespace Aspose.Foundation.UriResolver
{
    /// <summary>
    /// Base class for UriResolver classes.
    /// </summary>
    public abstract class UriResolver
	{
        /// <summary>
        /// Resolves uri location
        /// </summary>
        /// <param name="baseUri">Base URI</param>
        /// <param name="relativeUri">Relative URI</param>
        /// <returns>System.Uri</returns>
        public virtual Uri ResolveUri(Uri baseUri, string relativeUri)
        {
            // With no usable base, the relative string stands alone. If it is relative, it is
            // rooted at the current working directory.
            if ((baseUri == null) || (!baseUri.IsAbsoluteUri && baseUri.OriginalString.Length == 0))
            {
                Uri _uri = new Uri(relativeUri, UriKind.RelativeOrAbsolute);
                if (!_uri.IsAbsoluteUri)
                {
                    // An empty string is returned as an empty relative Uri, not turned into the
                    // working directory.
                    if (_uri.OriginalString.Length > 0)
                    {
                        _uri = new Uri(Path.GetFullPath(relativeUri));
                    }
                }
                return _uri;
            }
            // A null or empty relative part returns the base unchanged.
            if (string.IsNullOrEmpty(relativeUri))
                return baseUri;

            if (!baseUri.IsAbsoluteUri)
            {
                // A relative base is first made absolute against the working directory. The
                // recursion then ends because the new base is absolute.
                return ResolveUri(new Uri(Path.GetFullPath(baseUri.OriginalString)), relativeUri);
            }
            return new Uri(baseUri, relativeUri);
        }
        /// <summary>
        /// Returns a response given a base URI, relative URI and a list of HTTP headers
        /// </summary>
        /// <param name="baseUri">Base URI</param>
        /// <param name="relativeUri">Relative URI</param>
        /// <param name="requestHeaders">Request headers</param>
        /// <returns>Resource stream</returns>
        public RequestResponses.Response GetResource(Uri baseUri, string relativeUri, RequestHeaderCollection requestHeaders)
        {
            // Data URIs are decoded inline and never resolved against the base. A decoding failure
            // becomes an exception response instead of propagating.
            if (relativeUri != null && relativeUri.StartsWith("data:"))
            {
                try
                {
                    return ReadBase64Resource(relativeUri, requestHeaders);
                }
                catch (Exception ex)
                {
                    return CreateResponse(ex);
                }
            }
            else
            {
                return GetResource(this.ResolveUri(baseUri, relativeUri), requestHeaders);
            }
        }
        /// <summary>
        /// Gets a resource (filestream, webstream, embedded resource stream, etc) from an absolute URI
        /// </summary>
        /// <param name="absoluteUri">Absolute URI to resource</param>
        /// <param name="requestHeaders">The HTTP headers that will be included in the request. Ignored if this class doesn't use HTTP.</param>
        /// <returns>Response</returns>
        protected virtual RequestResponses.Response GetResource(Uri absoluteUri, RequestHeaderCollection requestHeaders)
        {
            try
            {
                byte[] data = null;
                string contentType = null;

                // Schemes not listed leave data null, which gives a response with no data and no
                // exception.
                switch (absoluteUri.Scheme)
                {
                    case "file":
                        data = ReadLocalFileResource(absoluteUri, ref contentType);
                        break;
                    case "http":
                    case "https":
                        // Web responses return here, so the extension-based type fallback below
                        // never applies to them.
                        return ReadWebResource(absoluteUri, requestHeaders);
                    case "res":
                        data = ReadEmbeddedResource(absoluteUri, ref contentType);
                        break;
                }
                // Only .xsl gets a fallback type. Any other extension leaves the content type
                // null.
                if (contentType == null)
                {
                    switch (Path.GetExtension(absoluteUri.AbsoluteUri))
                    {
                        case ".xsl":
                            contentType = "text/xml";
                            break;
                    }
                }
                return CreateResponse(data, null, contentType);
            }
            catch (Exception exception)
            {
                // Read failures from any scheme are returned inside the response, so this method
                // does not throw for them.
                return CreateResponse(exception);
            }
        }
        /// <summary>
        /// Creates a request web request
        /// </summary>
        /// <param name="uri">The uri to create the request for</param>
        /// <param name="requestHeaders">Additional request headers to apply to the web request</param>
        /// <returns>WebRequest</returns>
        protected virtual WebRequest CreateWebRequest(Uri uri, RequestHeaderCollection requestHeaders)
        {
            WebRequest _wr = WebRequest.Create(uri);
            // Sends the credentials of the current security context so that servers asking for
            // integrated authentication can be answered.
            _wr.Credentials = CredentialCache.DefaultCredentials;
            if (requestHeaders != null)
            {
                // Headers are applied by the handler chosen for this request's concrete type.
                WebRequestAdapter.GetInstance().GetHandler(_wr).ApplyHeaders(_wr, requestHeaders);
            }
            return _wr;
        }
        /// <summary>
        /// Create a web request for the absolute uri
        /// </summary>
        /// <param name="uri">Absolute URI</param>
        /// <param name="requestHeaders">Request headers</param>
        /// <returns>Response</returns>
        protected virtual RequestResponses.Response ReadWebResource(Uri uri, RequestHeaderCollection requestHeaders)
        {
            WebRequest _request = CreateWebRequest(uri, requestHeaders);
            // GetResponse throws on failure, for example a WebException for an HTTP error status.
            // When reached through GetResource, that exception becomes an exception response.
            return CreateResponse(_request.GetResponse());
        }
        /// <summary>
        /// Read an embedded (in assembly) resource
        /// </summary>
        /// <param name="uri">URI to the assembly resource</param>
        /// <param name="contentType">MIME type of the content</param>
        /// <returns>Bytes of the resource</returns>
        protected virtual byte[] ReadEmbeddedResource(Uri uri, ref string contentType)
        {
            // The base class has no embedded resource support. Returning null makes res: URIs
            // produce a response without data.
            return null;
        }
        /// <summary>
        /// The type is a media type, optionally followed by one parameter. The base64 flag is
        /// optional, and the content is everything after the comma. For example,
        /// "data:image/png;base64,AAAA" gives type image/png with the flag present.
        /// </summary>
        static readonly Regex base64Rx = new Regex("data:(?<type>[a-zA-Z0-9+/]+|[a-zA-Z0-9+/]+;[a-zA-Z]+=[a-zA-Z0-9-]+)(?<base64>;base64)?,(?<content>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Read inline data:// Base64 Uri
        /// </summary>
        /// <param name="uri">The data uri to read</param>
        /// <param name="requestHeaders">Request headers</param>
        /// <returns>Response holding the decoded data</returns>
        protected virtual RequestResponses.Response ReadBase64Resource(string uri, RequestHeaderCollection requestHeaders)
        {
            var _m = base64Rx.Match(uri);
            if (!_m.Success)
                throw new FormatException(string.Format("{0} is not a valid base64 data uri.", uri));

            var _type = _m.Groups["type"].Value;

            // Convert.FromBase64String throws FormatException on malformed content. The caller
            // turns it into an exception response.
            if (_m.Groups["base64"].Success)
                return CreateResponse(Convert.FromBase64String(_m.Groups["content"].Value), _type);

            // Data URIs without the base64 flag are not decoded. The response has no data and no
            // content type.
            return CreateResponse(null, null, null);
        }
        /// <summary>
        /// Creates a response for the given exception
        /// </summary>
        /// <param name="exception">The exception that was caught</param>
        /// <returns>Response with an exception</returns>
        protected Response CreateResponse(Exception exception)
        {
            return new Response(exception);
        }
        /// <summary>
        /// Creates a response for the given data
        /// </summary>
        /// <param name="data">The data to create the response for</param>
        /// <returns>Response</returns>
        protected Response CreateResponse(byte[] data)
        {
            return CreateResponse(data, null, null);
        }
        /// <summary>
        /// Creates a response for the given data
        /// </summary>
        /// <param name="data">The data to create the response for.</param>
        /// <param name="encoding">The encoding to apply.</param>
        /// <returns>Response</returns>
        protected Response CreateResponse(byte[] data, Encoding encoding)
        {
            return CreateResponse(data, encoding, null);
        }
        /// <summary>
        /// Creates a response for the given data
        /// </summary>
        /// <param name="data">The data to create the response for</param>
        /// <param name="contentType">The content type to apply</param>
        /// <returns>Response</returns>
        protected Response CreateResponse(byte[] data, string contentType)
        {
            return CreateResponse(data, null, contentType);
        }
        /// <summary>
        /// Creates a response for the given data
        /// </summary>
        /// <param name="data">The data to create the response for</param>
        /// <param name="encoding">The encoding to apply.</param>
        /// <param name="contentType">The content type to apply</param>
        /// <returns>Response</returns>
        protected virtual Response CreateResponse(byte[] data, Encoding encoding, string contentType)
        {
            // A null encoding falls back to Encoding.Default, which is the system ANSI code page
            // on .NET Framework.
            return new InMemoryResponse(data, encoding == null ? System.Text.Encoding.Default : encoding, contentType);
        }
        /// <summary>
        /// Construct a response object from a Web Request
        /// </summary>
        /// <param name="webResponse">A Web Response</param>
        /// <returns>Response</returns>
        protected Response CreateResponse(System.Net.WebResponse webResponse)
        {
            return CreateResponse(webResponse, null);
        }
        /// <summary>
        /// Creates a response wrapping the given HTTP, FTP or file web response
        /// </summary>
        /// <param name="webResponse">Web Response</param>
        /// <param name="defaultEncoding">The default encoding to use if the response doesn't specify one</param>
        /// <returns>Response</returns>
        protected virtual Response CreateResponse(System.Net.WebResponse webResponse, Encoding defaultEncoding)
        {
            if (defaultEncoding == null)
            {
                defaultEncoding = Encoding.Default;
            }

            // Only HTTP, FTP and file responses are supported. Any other type throws, and the
            // exception becomes an exception response when reached through GetResource.
            var _httpResponse = webResponse as System.Net.HttpWebResponse;
            if (_httpResponse != null)
                return new HttpResponseWrapper(_httpResponse, defaultEncoding);

            var _ftpResponse = webResponse as System.Net.FtpWebResponse;
            if (_ftpResponse != null)
                return new FtpResponseWrapper(_ftpResponse, defaultEncoding);

            var _fileResponse = webResponse as System.Net.FileWebResponse;
            if (_fileResponse != null)
                return new FileResponseWrapper(_fileResponse, defaultEncoding);

            throw new System.ArgumentException("Unsupported Web Response type:" + webResponse.GetType());

        }
        /// <summary>
        /// Returns bytes of the local file resource
        /// </summary>
        /// <param name="uri">The uri of the resource</param>
        /// <param name="contentType">The content type to specify</param>
        /// <returns>Bytes of the source </returns>
        protected abstract byte[] ReadLocalFileResource(Uri uri, ref string contentType);
    }
}
