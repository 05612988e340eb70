/// <summary>
/// Loads documents from a path or a stream and saves them to an output path. Path overloads resolve
/// the path against the working directory, fetch it through a session's network call, fail on a
/// non-success status, and pass the response stream to LoadFromStream, while stream overloads go
/// there directly. LoadFromStream reads all the text, parses it with MarkdownParser and renders the
/// resulting exporter into a Document8 with the given base URI and host. Overloads without a host
/// create a new ServiceHost on each call.
/// </summary>
internal sealed class DocumentStorage
{
    /// <summary>
    /// This is shared by every instance; it starts from a decoded string and changes only through
    /// SetCurrentLocation.
    /// </summary>
    private static string currentLocation = StringDecoder2.GetString(1580694430);

    internal static string GetCurrentLocation()
    {
        return currentLocation;
    }

    internal static void SetCurrentLocation(string location)
    {
        currentLocation = location;
    }

    public Document8 Load(string path)
    {
        return Load(path, new ServiceHost());
    }

    public Document8 Load(string path, ServiceHost host)
    {
        // A relative path is combined with the working directory, and the separator is appended so
        // the base always ends in one.
        Url url = new Url(path, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar);
        using (HttpRequestOptions request = RequestFactory2.Create(url))
        {
            using (DocumentSession2 session = new DocumentSession2(host))
            {
                using (DisposableScope scope = new DisposableScope(session))
                {
                    using (ResponseWrapper response = session.Network.__n61547298c86b620522d4f125(request))
                    {
                        // A failed fetch throws with the request's Href, and nothing is parsed.
                        if (!response.IsSuccessStatusCode())
                        {
                            ThrowHelper.ThrowError19(StringDecoder2.GetString(1580462355), request.GetSettings().Href);
                        }

                        System.IO.Stream stream = response.GetContent().bfbm();
                        // LoadFromStream reads the stream to its end before returning, so the
                        // response can be disposed as the using blocks unwind after the return.
                        Document8 result = LoadFromStream(stream, url.Href, host);
                        return result;
                    }
                }
            }
        }
    }

    public Document8 Load(System.IO.Stream stream, string baseUri)
    {
        return LoadFromStream(stream, baseUri, new ServiceHost());
    }

    public Document8 Load(System.IO.Stream stream, string baseUri, ServiceHost host)
    {
        return LoadFromStream(stream, baseUri, host);
    }

    public void Save(string path, string outputPath)
    {
        Save(path, new ServiceHost(), outputPath);
    }

    public void Save(string path, ServiceHost host, string outputPath)
    {
        Url url = new Url(path, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar);
        using (HttpRequestOptions request = RequestFactory2.Create(url))
        {
            using (DocumentSession2 session = new DocumentSession2(host))
            {
                using (DisposableScope scope = new DisposableScope(session))
                {
                    using (ResponseWrapper response = session.Network.__n61547298c86b620522d4f125(request))
                    {
                        if (!response.IsSuccessStatusCode())
                        {
                            ThrowHelper.ThrowError19(StringDecoder2.GetString(1580462355), request.GetSettings().Href);
                        }

                        System.IO.Stream stream = response.GetContent().bfbm();
                        using (Document8 document = LoadFromStream(stream, url.Href, host))
                        {
                            // The document is written and then disposed, so Save hands nothing
                            // back to the caller.
                            document.flnu(outputPath);
                        }

                        return;
                    }
                }
            }
        }
    }

    public void Save(System.IO.Stream stream, string baseUri, string outputPath)
    {
        using (Document8 document = LoadFromStream(stream, baseUri, new ServiceHost()))
        {
            document.flnu(outputPath);
        }
    }

    public void Save(System.IO.Stream stream, string baseUri, ServiceHost host, string outputPath)
    {
        using (Document8 document = LoadFromStream(stream, baseUri, host))
        {
            document.flnu(outputPath);
        }
    }

    public Document8 Load(Exporter exporter)
    {
        DocumentRenderer4 renderer = new DocumentRenderer4();
        return renderer.Render(exporter, StringDecoder2.GetString(1580704052), new ServiceHost());
    }

    private Document8 LoadFromStream(System.IO.Stream stream, string baseUri, ServiceHost host)
    {
        // The reader is never disposed, so the caller's stream stays open and is still the
        // caller's to close.
        string text = new System.IO.StreamReader(stream).ReadToEnd();
        MarkdownParser parser = new MarkdownParser();
        // The parser stays alive until Render has returned.
        using (DisposableScope scope = new DisposableScope(parser))
        {
            Exporter exporter = parser.Parse(text);
            DocumentRenderer4 renderer = new DocumentRenderer4();
            return renderer.Render(exporter, baseUri, host);
        }
    }
}
