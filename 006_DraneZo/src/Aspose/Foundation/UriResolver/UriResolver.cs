/*
 * Turns a base URI and a reference string into a Response, either by decoding an inline base64
 * payload or by resolving an absolute URI and fetching it. GetResource checks the reference for an
 * inline prefix first and otherwise resolves it with ResolveUri and picks a reader by scheme.
 * Local-file reading is left to derived classes, and embedded reading returns null unless
 * overridden. Web reads go through WebRequest and are wrapped by concrete response type. Failures
 * inside the reading paths come back as a Response holding the exception rather than being thrown.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Foundation.UriResolver.RequestResponses;

namespace Aspose.Foundation.UriResolver
{
    public abstract class UriResolver
    {
        /// <summary>
        /// Built once and shared by all instances. Its named groups are read by ReadBase64Resource.
        /// </summary>
        private static readonly Regex DataUriRegex = new Regex(StringDecoder2.GetString(1580484176), RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// A relative base is made absolute against the current directory with Path.GetFullPath and
        /// then resolved again; the recursion ends because that Uri is absolute. For example, base
        /// "docs/a.html" with "b.png" becomes a file URI for the a.html path, and b.png is resolved
        /// beside it.
        /// </summary>
        public virtual Uri ResolveUri(Uri baseUri, string relativeUri)
        {
            // A base counts only if it is absolute or has non-empty text; otherwise the reference
            // is resolved on its own.
            if (baseUri != null && (baseUri.IsAbsoluteUri || baseUri.OriginalString.Length > 0))
            {
                if (string.IsNullOrEmpty(relativeUri))
                {
                    return baseUri;
                }
                else if (!baseUri.IsAbsoluteUri)
                {
                    return ResolveUri(new Uri(Path.GetFullPath(baseUri.OriginalString)), relativeUri);
                }
                else
                {
                    return new Uri(baseUri, relativeUri);
                }
            }
            else
            {
                // A null relativeUri with no usable base throws here.
                Uri uri = new Uri(relativeUri, UriKind.RelativeOrAbsolute);
                // An empty reference stays an empty relative Uri instead of being expanded to a
                // path.
                if (!uri.IsAbsoluteUri && uri.OriginalString.Length > 0)
                {
                    uri = new Uri(Path.GetFullPath(relativeUri));
                }
                return uri;
            }
        }

        public Response GetResource(Uri baseUri, string relativeUri, RequestHeaderCollection requestHeaders)
        {
            Response response;
            // References with this prefix skip URI resolution entirely, and any parse or decode
            // error becomes an error Response.
            if (relativeUri != null && relativeUri.StartsWith(StringDecoder2.GetString(1580484351)))
            {
                try
                {
                    response = ReadBase64Resource(relativeUri, requestHeaders);
                }
                catch (Exception ex)
                {
                    response = CreateResponse(ex);
                }
            }
            else
            {
                // Exceptions thrown by ResolveUri are not caught here and reach the caller.
                response = GetResource(ResolveUri(baseUri, relativeUri), requestHeaders);
            }
            return response;
        }

        protected virtual Response GetResource(Uri absoluteUri, RequestHeaderCollection requestHeaders)
        {
            // For a scheme that matches none of the branches, data stays null and a Response with
            // no data is returned.
            byte[] data = null;
            string contentType = null;
            try
            {
                string scheme = absoluteUri.Scheme;
                if (scheme == StringDecoder2.GetString(1580696739))
                {
                    data = ReadLocalFileResource(absoluteUri, ref contentType);
                }
                else if (scheme == StringDecoder2.GetString(1580694207) || scheme == StringDecoder2.GetString(1580484339))
                {
                    // Returns early, so the extension-based content type fallback below never
                    // applies to web resources.
                    return ReadWebResource(absoluteUri, requestHeaders);
                }
                else if (scheme == StringDecoder2.GetString(1580484231))
                {
                    data = ReadEmbeddedResource(absoluteUri, ref contentType);
                }
                // The fallback applies only when the reader left contentType null and the URI's
                // extension matches.
                if (contentType == null && Path.GetExtension(absoluteUri.AbsoluteUri) == StringDecoder2.GetString(1580484249))
                {
                    contentType = StringDecoder2.GetString(1580698802);
                }

                return CreateResponse(data, null, contentType);
            }
            catch (Exception ex)
            {
                return CreateResponse(ex);
            }
        }

        protected abstract byte[] ReadLocalFileResource(Uri uri, ref string contentType);

        protected virtual WebRequest CreateWebRequest(Uri uri, RequestHeaderCollection requestHeaders)
        {
            WebRequest wr = WebRequest.Create(uri);
            // The request uses the current process's default credentials.
            wr.Credentials = CredentialCache.DefaultCredentials;
            if (requestHeaders != null)
            {
                // The factory picks a handler for this request type, which applies the caller's
                // headers. With no headers, this step is skipped.
                WebRequestHandlerFactory.GetInstance().CreateHandler(wr).Invoke(wr, requestHeaders);
            }
            return wr;
        }

        protected virtual Response ReadWebResource(Uri uri, RequestHeaderCollection requestHeaders)
        {
            WebRequest request = CreateWebRequest(uri, requestHeaders);
            // GetResponse can throw. When this is called from GetResource, that exception becomes
            // an error Response.
            return CreateResponse(request.GetResponse());
        }

        /// <summary>
        /// Intended to be implemented in a derived class.
        /// </summary>
        protected virtual byte[] ReadEmbeddedResource(Uri uri, ref string contentType)
        {
            return null;
        }


        /// <summary>
        /// A string the regex rejects throws FormatException. A match without the payload group
        /// yields an empty Response and drops the parsed content type.
        /// </summary>
        protected virtual Response ReadBase64Resource(string uri, RequestHeaderCollection requestHeaders)
        {
            Match match = DataUriRegex.Match(uri);
            if (!match.Success)
            {
                throw new FormatException(string.Format(StringDecoder2.GetString(1580484242), uri));
            }
            string contentType = match.Groups[StringDecoder2.GetString(1580482888)].Value;
            if (match.Groups[StringDecoder2.GetString(1580482909)].Success)
            {
                // Convert.FromBase64String throws FormatException on malformed base64.
                return CreateResponse(Convert.FromBase64String(match.Groups[StringDecoder2.GetString(1580704294)].Value), contentType);
            }
            return CreateResponse(null, null, null);
        }

        protected Response CreateResponse(Exception exception)
        {
            return new Response(exception);
        }
        protected Response CreateResponse(byte[] data)
        {
            return CreateResponse(data, null, null);
        }
        protected Response CreateResponse(byte[] data, Encoding encoding)
        {
            return CreateResponse(data, encoding, null);
        }
        protected Response CreateResponse(byte[] data, string contentType)
        {
            return CreateResponse(data, null, contentType);
        }
        /// <summary>
        /// Every byte-array overload funnels here, and a null encoding becomes Encoding.Default.
        /// </summary>
        protected virtual Response CreateResponse(byte[] data, Encoding encoding, string contentType)
        {
            return new BufferedResponse(data, encoding ?? Encoding.Default, contentType);
        }

        protected Response CreateResponse(WebResponse webResponse)
        {
            return CreateResponse(webResponse, null);
        }
        /// <summary>
        /// Chooses a wrapper by the response's runtime type. Any type other than HTTP, FTP or file
        /// responses throws ArgumentException.
        /// </summary>
        protected virtual Response CreateResponse(WebResponse webResponse, Encoding defaultEncoding)
        {
            defaultEncoding = defaultEncoding ?? Encoding.Default;

            HttpWebResponse httpWebResponse = webResponse as HttpWebResponse;
            if (httpWebResponse != null)
            {
                return new HttpResponseWrapper(httpWebResponse, defaultEncoding);
            }

            FtpWebResponse ftpWebResponse = webResponse as FtpWebResponse;
            if (ftpWebResponse != null)
            {
                return new FtpResponseWrapper(ftpWebResponse, defaultEncoding);
            }

            FileWebResponse fileWebResponse = webResponse as FileWebResponse;
            if (fileWebResponse != null)
            {
                return new FileResponseWrapper(fileWebResponse, defaultEncoding);
            }

            throw new ArgumentException(StringDecoder2.GetString(1580482896) + webResponse.GetType());
        }
    }
}
