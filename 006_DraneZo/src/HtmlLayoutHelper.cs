/*
 * Loads HTML from a stream into a Document. The file also has helpers that resolve a base path,
 * gather font folders and in-memory font bytes, and copy page margins into a profile set. For
 * single-page output the HTML is loaded twice: the first pass counts pages, the page height is
 * stretched to hold them all, the pages are deleted, and the same text is loaded again. A nested
 * BindingHost subclass answers resource requests: it hands two URL prefixes to Dispatch and
 * fetches other URLs itself only when their scheme and authority pass a host list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using DraneZo;
using DraneZo.Text;

internal sealed partial class HtmlLayoutHelper : PdfConversionHelper
{
    internal static IList<PointF> LayoutHtml(Stream stream, Document document, HtmlLoadOptions options)
    {
        return LayoutHtmlWithBasePath(stream, document, options, string.Empty);
    }

    /// <summary>
    /// An empty BasePath becomes the current directory with a trailing separator, and an absolute
    /// URI is kept as written. Anything else, such as a relative folder name, is expanded against
    /// the current directory by Path.GetFullPath.
    /// </summary>
    private static string ResolveBasePath(HtmlLoadOptions options)
    {
        string basePath = options.BasePath;
        if (string.IsNullOrEmpty(basePath))
        {
            basePath = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar;
        }
        else if (!Uri.IsWellFormedUriString(basePath, UriKind.Absolute))
        {
            basePath = Path.GetFullPath(basePath);
        }
        return basePath;
    }

    /// <summary>
    /// System sources add every platform font folder and folder sources add their own path; all
    /// other source kinds are skipped, so an empty collection gives an empty array.
    /// </summary>
    private static string[] CollectFontFolders(FontSourceCollection fontSources)
    {
        var folders = new List<string>();
        foreach (FontSource source in fontSources)
        {
            if (source is SystemFontSource)
            {
                folders.AddRange(CommonHelpers.GetFontFolders());
                continue;
            }

            if (source is FolderFontSource folderSource)
            {
                folders.Add(folderSource.FolderPath);
            }
        }
        return folders.ToArray();
    }

    private static Dictionary<string, byte[]> CollectFontData(FontSourceCollection fontSources)
    {
        // Stays null unless a memory or file source is found, so callers get null rather than an
        // empty dictionary.
        Dictionary<string, byte[]> fonts = null;
        foreach (FontSource source in fontSources)
        {
            if (!(source is MemoryFontSource) && !(source is FileFontSource))
            {
                continue;
            }

            if (fonts == null)
            {
                fonts = new Dictionary<string, byte[]>();
            }

            if (source is MemoryFontSource memorySource)
            {
                // Only the first font file's name keys the entry, and a second source with the
                // same name makes Dictionary.Add throw.
                string fontName = memorySource.GetFontFiles()[0].GetFontName();
                fonts.Add(fontName, memorySource.FontBytes);
            }

            if (source is FileFontSource fileSource)
            {
                string fontName = fileSource.GetFontFiles()[0].GetFontName();
                using (var fileStream = new FileStream(fileSource.FilePath, FileMode.Open, FileAccess.Read))
                using (var memoryStream = new MemoryStream())
                {
                    fileStream.CopyTo(memoryStream);
                    fonts.Add(fontName, memoryStream.ToArray());
                }
            }
        }
        return fonts;
    }

    /// <summary>
    /// Reads the whole stream as text, then makes it readable again. A seekable stream is rewound;
    /// a non-seekable one is disposed and replaced through the ref parameter by a UTF-8
    /// MemoryStream of the text.
    /// </summary>
    private static string ReadAndRewind(ref Stream stream)
    {
        string text = new StreamReader(stream).ReadToEnd();
        if (stream.CanSeek)
        {
            stream.Seek(0L, SeekOrigin.Begin);
        }
        else
        {
            stream.Dispose();
            stream = new MemoryStream(Encoding.UTF8.GetBytes(text));
        }
        return text;
    }

    internal static IList<PointF> LayoutHtmlWithBasePath(Stream stream, Document document, HtmlLoadOptions options, string basePath)
    {
        // A non-seekable stream is swapped for a seekable in-memory copy before the first load,
        // because the single-page path must read it again afterwards.
        if (options.IsRenderToSinglePage && !stream.CanSeek)
        {
            ReadAndRewind(ref stream);
        }
        LoadHtml(stream, document, options, basePath);
        if (options.IsRenderToSinglePage)
        {
            ReadAndRewind(ref stream);
            // The height becomes the usable height times the first pass's page count, so a
            // PureHeight of 800 across 3 pages gives 2400 for the second pass.
            options.PageInfo.Height = options.PageInfo.PureHeight * document.Pages.Count;
            // Pages are removed one at a time from index 1 until none remain, so the second load
            // starts from an empty document.
            while (document.Pages.Count > 0)
            {
                document.Pages.Delete(1);
            }
            LoadHtml(stream, document, options, basePath);
        }
        return new List<PointF>();
    }

    /// <summary>
    /// Top, left, right and bottom go to the primary, quaternary, secondary and tertiary entries,
    /// each cast to float first.
    /// </summary>
    private static void ApplyMargins(MarginInfo margin, ProfileSet margins)
    {
        margins.GetPrimary().Initialize(Measurement.CreateHzmSixth((float)margin.Top));
        margins.GetQuaternary().Initialize(Measurement.CreateHzmSixth((float)margin.Left));
        margins.GetSecondary().Initialize(Measurement.CreateHzmSixth((float)margin.Right));
        margins.GetTertiary().Initialize(Measurement.CreateHzmSixth((float)margin.Bottom));
    }

    private sealed class SafeRedirectHandler : BindingHost
    {
        /// <summary>
        /// Hosts are matched against Uri.Authority ignoring case, and the authority includes any
        /// non-default port. While the set is empty, every request outside the two prefixes is
        /// refused.
        /// </summary>
        private static readonly HashSet<string> AllowedHosts = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        private static ResponseWrapper CreateForbiddenResponse()
        {
            var response = new ResponseWrapper(HttpStatusCode.Forbidden);
            response.SetContent(new ByteContent(Array.Empty<byte>()));
            return response;
        }

        public override void Accept(RequestContext2 context)
        {
            string href = context.GetRequest().GetUrl().Href;
            if (href.StartsWith(StringDecoder2.GetString(1580271860)) || href.StartsWith(StringDecoder2.GetString(1580484351)))
            {
                Dispatch(context);
                return;
            }

            // Refuses when no hosts are listed, the href is not an absolute URI, its scheme is
            // neither accepted value, or its authority is not listed.
            if (AllowedHosts.Count == 0
                || !Uri.TryCreate(href, UriKind.Absolute, out Uri uri)
                || (uri.Scheme != StringDecoder2.GetString(1580694207) && uri.Scheme != StringDecoder2.GetString(1580484339))
                || !AllowedHosts.Contains(uri.Authority))
            {
                context.Respond(CreateForbiddenResponse());
                return;
            }

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(uri);
                // Redirects are not followed, so a 3xx reply lands in the non-2xx branch below and
                // is refused.
                request.AllowAutoRedirect = false;
                request.UseDefaultCredentials = false;
                request.Method = StringDecoder2.GetString(1580590655);

                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    int statusCode = (int)response.StatusCode;
                    if (statusCode < 200 || statusCode > 299)
                    {
                        context.Respond(CreateForbiddenResponse());
                        return;
                    }

                    byte[] content;
                    using (Stream responseStream = response.GetResponseStream())
                    using (var memoryStream = new MemoryStream())
                    {
                        if (responseStream != null)
                        {
                            var buffer = new byte[16384];
                            int bytesRead;
                            while ((bytesRead = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                memoryStream.Write(buffer, 0, bytesRead);
                            }
                        }
                        content = memoryStream.ToArray();
                    }

                    var result = new ResponseWrapper(response.StatusCode);
                    result.SetContent(new ByteContent(content));
                    result.SetResult(context.GetRequest().GetUrl());
                    result.SetRequest(context.GetRequest());
                    context.Respond(result);
                }
            }
            catch (WebException)
            {
                // A WebException from GetResponse, as raised for error statuses and network
                // failures, gets the same empty 403 reply.
                context.Respond(CreateForbiddenResponse());
            }
        }
    }
}
