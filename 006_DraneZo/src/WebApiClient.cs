using System;
using System.Collections.Generic;
using System.Net;
using System.IO;

/// <summary>
/// Sends HTTP requests; every filter sees the buffered request body before it is sent and the
/// buffered response after it arrives.
/// </summary>
internal sealed class WebApiClient
{
    private readonly List<IHttpTransport> filters;
    private readonly Dictionary<string, string> defaultHeaders =
        new Dictionary<string, string>();

    public WebApiClient(List<IHttpTransport> postProcesses)
    {
        filters = postProcesses;
    }

    /// <summary>
    /// With more than one parameter the body is multipart, parts separated by CRLF and ending in
    /// the closing boundary. With one parameter the raw value is written, byte arrays as is and
    /// strings without JSON quoting.
    /// </summary>
    private static byte[] BuildBody(
        Dictionary<string, object> parameters, string boundary)
    {
        Stream ms = new MemoryStream();
        bool fromFirst = false;
        if (parameters.Count > 1)
        {
            foreach (KeyValuePair<string, object> param in parameters)
            {
                if (fromFirst)
                {
                    ms.Write(System.Text.Encoding.UTF8.GetBytes("\r\n"), 0,
                        System.Text.Encoding.UTF8.GetByteCount("\r\n"));
                }

                fromFirst = true;
                if (param.Value is KeyMaterial)
                {
                    KeyMaterial src =
                        (KeyMaterial)param.Value;
                    string header = string.Format(
                        "--{0}\r\nContent-Disposition: form-data;" +
                        " name=\"{1}\"\r\nContent-Type: {2}\r\n\r\n",
                        boundary, param.Key, src.GetTag());
                    ms.Write(System.Text.Encoding.UTF8.GetBytes(header), 0,
                        System.Text.Encoding.UTF8.GetByteCount(header));
                    // Key material is written with its own content type; other values are
                    // JSON-serialised as a plain form field.
                    ms.Write(src.GetPayload(), 0, src.GetPayload().Length);
                }
                else
                {
                    string v = JsonSerializer2.Serialize(param.Value);
                    string header = string.Format(
                        "--{0}\r\nContent-Disposition: form-data;" +
                        " name=\"{1}\"\r\n\r\n{2}",
                        boundary, param.Key, v);
                    ms.Write(System.Text.Encoding.UTF8.GetBytes(header), 0,
                        System.Text.Encoding.UTF8.GetByteCount(header));
                }
            }

            string tail = "\r\n--" + boundary + "--\r\n";
            ms.Write(System.Text.Encoding.UTF8.GetBytes(tail), 0,
                System.Text.Encoding.UTF8.GetByteCount(tail));
        }
        else
        {
            foreach (KeyValuePair<string, object> param in parameters)
            {
                if (param.Value is KeyMaterial)
                {
                    KeyMaterial src =
                        (KeyMaterial)param.Value;
                    ms.Write(src.GetPayload(), 0, src.GetPayload().Length);
                }
                else if (param.Value is byte[])
                {
                    ms.Write((byte[])param.Value, 0,
                        ((byte[])param.Value).Length);
                }
                else
                {
                    string v;
                    if (param.Value is string)
                    {
                        v = (string)param.Value;
                    }
                    else
                    {
                        v = JsonSerializer2.Serialize(param.Value);
                    }

                    ms.Write(System.Text.Encoding.UTF8.GetBytes(v), 0,
                        System.Text.Encoding.UTF8.GetByteCount(v));
                }
            }
        }

        ms.Position = 0;
        byte[] tmpBuffer = new byte[ms.Length];
        ms.Read(tmpBuffer, 0, tmpBuffer.Length);
        ms.Close();

        return tmpBuffer;
    }

    private WebRequest CreateRequest(string url,
        string method,
        Dictionary<string, object> parameters,
        Dictionary<string, string> headers,
        string content,
        string contentType)
    {
        WebRequest request = WebRequest.Create(url);
        request.Method = method;
        ((HttpWebRequest)request).UserAgent =
            ToggleState2.GetName();
        byte[] buffer = null;
        // Parameters take precedence over the contentType argument, whose value is used only when
        // there are none.
        if (parameters.Count > 0)
        {
            if (parameters.Count > 1)
            {
                string boundary = Guid.NewGuid().ToString("N");
                request.ContentType =
                    "multipart/form-data; boundary=" + boundary;
                buffer = BuildBody(parameters, boundary);
            }
            else
            {
                request.ContentType = "application/x-www-form-urlencoded";
                buffer = BuildBody(parameters, string.Empty);
            }

            request.ContentLength = buffer.Length;
        }
        else
        {
            request.ContentType = contentType;
        }

        foreach (KeyValuePair<string, string> header in headers)
        {
            request.Headers.Add(header.Key, header.Value);
        }

        // Caller headers override default headers with the same name.
        foreach (KeyValuePair<string, string> item in defaultHeaders)
        {
            if (!headers.ContainsKey(item.Key))
            {
                request.Headers.Add(item.Key, item.Value);
            }
        }

        MemoryStream stream = null;
        try
        {
            // Only PUT, POST and PATCH get a body; GET is sent bodiless, and every other method is
            // rejected before any filter runs.
            if (method == "PUT" ||
                method == "POST" ||
                method == "PATCH")
            {
                stream = new MemoryStream();
                if (buffer != null)
                {
                    stream.Write(buffer, 0, buffer.Length);
                }

                if (content != null)
                {
                    // The content string is appended after any parameter body. The writer is
                    // flushed but not disposed, so the stream stays open for the filters and the
                    // copy.
                    StreamWriter sw = new StreamWriter(stream);
                    sw.Write(content);
                    sw.Flush();
                }
            }
            else if (method != "GET")
            {
                throw new ServiceException(
                    "error: Unsupportedmethod_client:" +
                    method, ErrorDescriptors.UnsupportedOperation);
            }

            // Filters run before the body is copied, so they can change headers and body; the
            // stream is null for GET.
            filters.ForEach(
                delegate (IHttpTransport postProcess)
                {
                    postProcess.WriteRequest(request, stream);
                });
            if (stream != null)
            {
                using (Stream output = request.GetRequestStream())
                {
                    StreamCopier4.Copy(stream, output);
                }
            }
        }
        finally
        {
            if (stream != null)
            {
                stream.Dispose();
            }
        }

        return request;
    }

    /// <summary>
    /// The response is fully buffered before filters run. The type parameter selects what is
    /// returned: the response, the buffered stream, its UTF-8 text, or the deserialised text.
    /// </summary>
    private T GetResult<T>(WebRequest request) where T : class
    {
        HttpWebResponse response =
            GetResponse(request) as HttpWebResponse;
        MemoryStream ms = new MemoryStream();
        if (response != null)
        {
            Stream stream = response.GetResponseStream();
            if (stream != null)
            {
                StreamCopier4.Copy(stream, ms);
            }
        }

        try
        {
            filters.ForEach(delegate (IHttpTransport postProcess)
            {
                postProcess.ReadResponse(response, ms);
            });
            ms.Position = 0;

            if (typeof(T) == typeof(HttpWebResponse))
            {
                return response as T;
            }

            if (typeof(T) == typeof(Stream))
            {
                return ms as T;
            }

            string responseContent =
                System.Text.Encoding.UTF8.GetString(ms.ToArray());

            if (typeof(T) == typeof(string))
            {
                return responseContent as T;
            }

            return TextDeserializer.Deserialize(responseContent, typeof(T)) as T;
        }
        catch (System.Exception)
        {
            ms.Dispose();

            throw;
        }
    }

    private WebResponse GetResponse(WebRequest request)
    {
        try
        {
            return request.GetResponse();
        }
        catch (WebException webEx)
        {
            if (webEx.Response != null)
            {
                return webEx.Response;
            }

            throw;
        }
    }
}
