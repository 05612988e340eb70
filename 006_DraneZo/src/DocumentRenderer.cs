/*
 * Writes a document to a file or an output source through one of several backends. Each backend
 * has overloads taking either a raw document, which is wrapped in a ContentHandle, or a handle;
 * file names are wrapped in an OutputFileFactory. The codec, data source, compressor and host
 * overloads open a session and hand it to RenderWith, while the serializer and header builder
 * overloads call the document's own Save. Each write sits in a try whose finally releases the
 * document through ReleaseIfOwned, and every overload returns Failure2.Empty whenever it returns
 * normally.
 */
using DraneZo.Text;

internal sealed partial class DocumentRenderer : IOperatorBinder
{
    public Failure2 Render(Document8 document, Codec codec, string fileName)
    {
        return Render(new ContentHandle(document), codec, new OutputFileFactory(fileName));
    }

    public Failure2 Render(ContentHandle handle, Codec codec, string fileName)
    {
        return Render(handle, codec, new OutputFileFactory(fileName));
    }

    public Failure2 Render(ContentHandle handle, Codec codec, ContentSource2 output)
    {
        // Only the codec path opens this Permission.Render scope, which stays open for the whole
        // session, including its disposal.
        using (new ScopeGuard3(Permission.Render))
        {
            using (var session = new ListSession(codec, output))
            {
                // RenderWith releases the document in its own finally, so the document is already
                // released before the session is disposed.
                return RenderWith(handle, session);
            }
        }
    }

    public Failure2 Render(Document8 document, Serializer serializer, string fileName)
    {
        return Render(new ContentHandle(document), serializer, fileName);
    }

    public Failure2 Render(ContentHandle handle, Serializer serializer, string fileName)
    {
        // The document is released even if Save throws.
        try
        {
            handle.GetDocument().Save(fileName, serializer);
        }
        finally
        {
            ReleaseIfOwned(handle);
        }
        return Failure2.Empty;
    }

    public Failure2 Render(Document8 document, HeaderBuilder2 headerBuilder, string fileName)
    {
        return Render(new ContentHandle(document), headerBuilder, fileName);
    }

    public Failure2 Render(ContentHandle handle, HeaderBuilder2 headerBuilder, string fileName)
    {
        try
        {
            handle.GetDocument().Save(fileName, headerBuilder);
        }
        finally
        {
            ReleaseIfOwned(handle);
        }
        return Failure2.Empty;
    }

    public Failure2 Render(Document8 document, DataSource2 dataSource, string fileName)
    {
        return Render(new ContentHandle(document), dataSource, new OutputFileFactory(fileName));
    }

    public Failure2 Render(ContentHandle handle, DataSource2 dataSource, string fileName)
    {
        return Render(handle, dataSource, new OutputFileFactory(fileName));
    }

    public Failure2 Render(ContentHandle handle, DataSource2 dataSource, ContentSource2 output)
    {
        using (var session = new DataSession(dataSource, output))
        {
            return RenderWith(handle, session);
        }
    }

    public Failure2 Render(Document8 document, Compressor2 compressor, string fileName)
    {
        return Render(new ContentHandle(document), compressor, new OutputFileFactory(fileName));
    }

    public Failure2 Render(ContentHandle handle, Compressor2 compressor, string fileName)
    {
        return Render(handle, compressor, new OutputFileFactory(fileName));
    }

    public Failure2 Render(ContentHandle handle, Compressor2 compressor, ContentSource2 output)
    {
        using (var session = new SequenceSession(compressor, output))
        {
            return RenderWith(handle, session);
        }
    }

    /// <summary>
    /// The handle's document is passed on directly, and the handle is released afterwards whether
    /// or not that call throws.
    /// </summary>
    public Failure2 Render(ContentHandle handle, Toggle2 toggle, string fileName)
    {
        try
        {
            Render(handle.GetDocument(), toggle, fileName);
        }
        finally
        {
            ReleaseIfOwned(handle);
        }
        return Failure2.Empty;
    }

    public Failure2 Render(Document8 document, HostWrapper host, string fileName)
    {
        return Render(new ContentHandle(document), host, new OutputFileFactory(fileName));
    }

    public Failure2 Render(ContentHandle handle, HostWrapper host, string fileName)
    {
        return Render(handle, host, new OutputFileFactory(fileName));
    }

    public Failure2 Render(ContentHandle handle, HostWrapper host, ContentSource2 output)
    {
        using (var session = new PageElement(host, output))
        {
            return RenderWith(handle, session);
        }
    }

    /// <summary>
    /// Shared by every session-based overload: the renderer is disposed before the handle is
    /// released, and the release runs even when rendering throws.
    /// </summary>
    private Failure2 RenderWith(ContentHandle handle, IPrintSession session)
    {
        try
        {
            using (var renderer = new CancellableRenderer())
            {
                renderer.Render(session, handle.GetDocument());
            }
        }
        finally
        {
            ReleaseIfOwned(handle);
        }
        return Failure2.Empty;
    }

    /// <summary>
    /// Disposes the document only when the handle owns it; a document reached through a handle that
    /// does not own it stays open for its caller.
    /// </summary>
    private static void ReleaseIfOwned(ContentHandle handle)
    {
        Document8 document = handle.GetDocument();
        if (handle.IsOwner())
        {
            document.Dispose();
        }
    }
}
