using System;
using System.IO;

/// <summary>
/// Holds a stream and its options. The stream is disposed only when this handle loaded it from a
/// link.
/// </summary>
internal sealed class StreamHandle : IDisposable
{
    private bool isLoaded;
    private Stream contentStream;
    private IStyleSource options;

    public StreamHandle(Stream stream, IStyleSource options)
    {
        SetContentStream(stream);
        SetOptions(options);
        // A stream supplied by the caller is not marked as loaded, so Dispose leaves it open.
        SetIsLoaded(false);
    }

    public StreamHandle(Hyperlink2 uriReference, IStyleSource options)
    {
        using (ContentResponse requestContext = HttpContentFactory.Create(uriReference))
        {
            using (CreationContext value = new CreationContext(options))
            {
                using (ChecksumScope scope = new ChecksumScope(value))
                {
                    using (DocumentStream2 document = value.Network.__nee0972bbbc2a5e6b2b10f2da(requestContext))
                    {
                        // A failed load reports the error with the href of the request.
                        if (!document.edbv())
                        {
                            ErrorHelper.ThrowErrorCode19(StringTable5.Lookup(-845001913), new object[] { requestContext.cmcp().Href });
                        }

                        SetContentStream(document.edbn().elge());
                    }
                }
            }
        }

        SetOptions(options);
        // A stream fetched from a link belongs to this handle, and Dispose closes it.
        SetIsLoaded(true);
    }

    internal bool GetIsLoaded()
    {
        return isLoaded;
    }

    private void SetIsLoaded(bool value)
    {
        isLoaded = value;
    }

    internal Stream GetContentStream()
    {
        return contentStream;
    }

    private void SetContentStream(Stream value)
    {
        contentStream = value;
    }

    internal IStyleSource GetOptions()
    {
        return options;
    }

    private void SetOptions(IStyleSource value)
    {
        options = value;
    }

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        // The null check covers a loaded handle with no stream.
        if (GetIsLoaded() && GetContentStream() != null)
        {
            GetContentStream().Dispose();
        }
    }
}
