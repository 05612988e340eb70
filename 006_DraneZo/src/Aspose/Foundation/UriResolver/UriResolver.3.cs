using System;
using System.Net;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Foundation.UriResolver.RequestResponses;

namespace Aspose.Foundation.UriResolver
{
    /// <summary>
    /// Resolves <see cref="Uri"/> from resource path
    /// </summary>
    public abstract class UriResolver
    {
        /// <summary>
        /// The data URI scheme: data:[mediaType][;base64],&lt;data&gt;
        /// </summary>
        private static readonly Regex dataUriRegex = new Regex(
            @"^data\:(?<mimetype>[\w/\-\.]+);base64,(?<data>.*)$",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Reads local file resource using <paramref name="uri"/> and gets content type (MIME) in
        /// <paramref name="contentType"/> (type/subtype).<br/>
        /// This method is only invoked if <paramref name="uri"/> specifies the local file path
        /// or if the caller doesn't override the <see cref="GetResource(Uri, RequestHeaderCollection)"/>
        /// method.
        /// </summary>
        /// <param name="uri">The local path.</param>
        /// <param name="contentType">The content type.</param>
        /// <returns>The loaded resource.</returns>
        protected abstract byte[] ReadLocalFileResource(Uri uri, ref string contentType);

        /// <summary>
        /// Resolves <see cref="Uri"/> by <paramref name="relativeUri"/> and <paramref name="baseUri"/>
        /// </summary>
        /// <param name="baseUri">The base <see cref="Uri"/></param>
        /// <param name="relativeUri">The relative uri.</param>
        /// <returns>The <see cref="Uri"/></returns>
        public virtual Uri ResolveUri(Uri baseUri, string relativeUri)
        {
            // With no usable base, relativeUri is resolved on its own. An empty relative base
            // counts the same as a null base.
            if (baseUri is null || (!baseUri.IsAbsoluteUri && baseUri.OriginalString.Length == 0))
            {
                var result = new Uri(relativeUri, UriKind.RelativeOrAbsolute);
                if (!result.IsAbsoluteUri)
                {
                    if (result.OriginalString.Length > 0)
                    {
                        result = new Uri(Path.GetFullPath(relativeUri));
                    }
                }
                return result;
            }
            // An empty or null relative part means the base itself is the target.
            if (string.IsNullOrEmpty(relativeUri))
            {
                return baseUri;
            }
            // A relative base is first anchored at the current directory. The recursive call then
            // takes the final branch, because the base is absolute by then.
            if (!baseUri.IsAbsoluteUri)
            {
                return ResolveUri(new Uri(Path.GetFullPath(baseUri.OriginalString)), relativeUri);
            }
            return new Uri(baseUri, relativeUri);
        }

        /// <summary>
        /// Resolves <see cref="Uri"/> by <paramref name="relativeUri"/> and reads the
        /// relative resource.
        /// </summary>
        /// <param name="baseUri">The base uri.</param>
        /// <param name="relativeUri">The relative uri.</param>
        /// <param name="requestHeaders">The request headers.</param>
        /// <returns>The response.</returns>
        public Response GetResource(Uri baseUri, string relativeUri, RequestHeaderCollection requestHeaders)
        {
            // base64 data
            if (relativeUri != null && relativeUri.StartsWith("data:"))
            {
                // A malformed data URI or bad base64 is returned as an error Response rather than
                // thrown.
                try
                {
                    return ReadBase64Resource(relativeUri, requestHeaders);
                }
                catch (Exception e)
                {
                    return CreateResponse(e);
                }
            }

            // Every non-data address is resolved against the base before loading.
            return GetResource(ResolveUri(baseUri, relativeUri), requestHeaders);
        }

        /// <summary>
        /// Gets the resource by absolute uri.
        /// </summary>
        /// <param name="absoluteUri">The absolute uri.</param>
        /// <param name="requestHeaders">The request headers.</param>
        /// <returns>The response.</returns>
        protected virtual Response GetResource(Uri absoluteUri, RequestHeaderCollection requestHeaders)
        {
            // Any failure in a reader, including web errors, becomes an error Response, so callers
            // never see an exception here.
            try
            {
                byte[]? data = null;
                string? contentType = null;

                // Uri.Scheme is lowercase, so these literals match regardless of how the address
                // was typed. Other schemes leave data null and still produce a BinaryResponse.
                switch (absoluteUri.Scheme)
                {
                    case "file":
                        data = ReadLocalFileResource(absoluteUri, ref contentType);
                        break;
                    case "http":
                    case "https":
                        // Web responses return directly and skip the .css content-type fallback
                        // below.
                        return ReadWebResource(absoluteUri, requestHeaders);
                    case "embedded":
                        // The base implementation returns null, so an embedded address yields a
                        // response with no data unless a subclass overrides this.
                        data = ReadEmbeddedResource(absoluteUri, ref contentType);
                        break;
                }

                // The fallback applies only when the reader left contentType unset. The extension
                // check is case-sensitive, so ".CSS" is not matched.
                if (contentType is null && Path.GetExtension(absoluteUri.AbsoluteUri) == ".css")
                    contentType = "text/css";

                return CreateResponse(data, null, contentType);
            }
            catch (Exception e)
            {
                return CreateResponse(e);
            }
        }

        /// <summary>
        /// Creates the web request.
        /// </summary>
        /// <param name="uri">The uri.</param>
        /// <param name="requestHeaders">The request headers.</param>
        /// <returns>The <see cref="WebRequest"/>.</returns>
        protected virtual WebRequest CreateWebRequest(Uri uri, RequestHeaderCollection requestHeaders)
        {
            WebRequest request = WebRequest.Create(uri);
            // Null headers mean the request goes out with defaults.
            requestHeaders?.InitializeRequest(request);
            return request;
        }

        /// <summary>
        /// Reads the web resource.
        /// </summary>
        /// <param name="uri">The uri.</param>
        /// <param name="requestHeaders">The request headers.</param>
        /// <returns>The response.</returns>
        protected virtual Response ReadWebResource(Uri uri, RequestHeaderCollection requestHeaders)
        {
            WebRequest request = CreateWebRequest(uri, requestHeaders);
            // HttpWebRequest.GetResponse throws WebException for non-success HTTP statuses. The
            // exception is caught by GetResource and turned into an error Response.
            var response = request.GetResponse();
            return CreateResponse(response);
        }

        /// <summary>
        /// Reads the embedded resource.<br/>
        /// This methods is only invoked for the root <see cref="GetResource(Uri, RequestHeaderCollection)"/>,
        /// but not for the sub-resource requests, unless the caller overrides this method.
        /// </summary>
        /// <param name="uri">The embebbed path.</param>
        /// <param name="contentType">The content type.</param>
        /// <returns>The loaded resource.</returns>
        protected virtual byte[] ReadEmbeddedResource(Uri uri, ref string contentType)
        {
            return null;
        }

        /// <summary>
        /// Reads the data from embedded resource uri.
        /// </summary>
        /// <param name="uri">The uri.</param>
        /// <param name="requestHeaders">The request headers</param>
        /// <returns>The response.</returns>
        protected virtual Response ReadBase64Resource(string uri, RequestHeaderCollection requestHeaders)
        {
            // The pattern requires both a media type and ";base64,". Plain-text data URIs, or ones
            // without a media type, raise FormatException.
            Match match = dataUriRegex.Match(uri);
            if (!match.Success)
                throw new FormatException("The specified data URI is in wrong format: " + uri);

            string mimetype = match.Groups["mimetype"].Value;
            // An empty payload decodes to an empty array. Invalid base64 makes
            // Convert.FromBase64String throw FormatException.
            if (match.Groups["data"].Success)
                return CreateResponse(Convert.FromBase64String(match.Groups["data"].Value), mimetype);
            else
                return CreateResponse(null, null, null);
        }

        /// <summary>
        /// Creates the response for specified <paramref name="exception"/>.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <returns>The <see cref="Response"/>.</returns>
        protected Response CreateResponse(Exception exception)
        {
            return new Response(exception);
        }

        /// <summary>
        /// Creates the response for <paramref name="data"/>.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>The <see cref="Response"/>.</returns>
        protected Response CreateResponse(byte[] data)
        {
            return CreateResponse(data, null, null);
        }

        /// <summary>
        /// Creates the response for <paramref name="data"/> and <paramref name="encoding"/>.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="encoding">The encoding.</param>
        /// <returns>The <see cref="Response"/>.</returns>
        protected Response CreateResponse(byte[] data, Encoding encoding)
        {
            return CreateResponse(data, encoding, null);
        }

        /// <summary>
        /// Creates the response for <paramref name="data"/> and <paramref name="contentType"/>.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="contentType">The content type.</param>
        /// <returns>The <see cref="Response"/>.</returns>
        protected Response CreateResponse(byte[] data, string? contentType)
        {
            return CreateResponse(data, null, contentType);
        }

        /// <summary>
        /// Creates the response for <paramref name="data"/> with <paramref name="encoding"/>
        /// and <paramref name="contentType"/>.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="encoding">The encoding.</param>
        /// <param name="contentType">The content type.</param>
        /// <returns>The <see cref="Response"/>.</returns>
        protected virtual Response CreateResponse(byte[] data, Encoding? encoding, string? contentType)
        {
            // A null encoding falls back to Encoding.Default, which is UTF-8 on .NET.
            return new BinaryResponse(data, encoding ?? Encoding.Default, contentType);
        }

        /// <summary>
        /// Creates the response for specified <paramref name="webResponse"/>.
        /// </summary>
        /// <param name="webResponse">The web response.</param>
        /// <returns>The <see cref="Response"/>.</returns>
        protected Response CreateResponse(WebResponse webResponse)
        {
            return CreateResponse(webResponse, null);
        }

        /// <summary>
        /// Creates the response for specified <paramref name="webResponse"/>.
        /// </summary>
        /// <param name="webResponse">The web response.</param>
        /// <param name="defaultEncoding">The encoding.</param>
        /// <returns>The <see cref="Response"/>.</returns>
        protected virtual Response CreateResponse(WebResponse webResponse, Encoding? defaultEncoding)
        {
            // Every response kind gets the same fallback encoding when none is given.
            Encoding encoding = defaultEncoding ?? Encoding.Default;
            if (webResponse is HttpWebResponse httpWebResponse)
                return new HttpResponse(httpWebResponse, encoding);
            if (webResponse is FtpWebResponse ftpWebResponse)
                return new FtpResponse(ftpWebResponse, encoding);
            if (webResponse is FileWebResponse fileWebResponse)
                return new FileResponse2(fileWebResponse, encoding);
            // Other WebResponse types are rejected. Under ReadWebResource this surfaces as an
            // error Response.
            throw new ArgumentException("Unsupported response type: " + webResponse.GetType());
        }
    }
}
