using System;
using System.IO;

/// <summary>
/// Wraps a named stream together with a renderer built from it.
/// </summary>
internal sealed class ResourceLoader2
{
    private string name;

    private Stream stream;

    private DocumentContext2 context;

    private PageRenderer13 renderer;

    internal ResourceLoader2(string name, DocumentContext2 context, Stream stream)
    {
        this.name = name;
        this.context = context;
        // With no context given, a default one is created from LoadOptions2.
        if (this.context == null)
        {
            this.context = LoadOptions2.Create().CreateContext();
        }

        this.stream = stream;
        CreateRenderer();
    }

    public DocumentContext2 GetProvider()
    {
        return context;
    }

    private void CreateRenderer()
    {
        renderer = new PageRenderer13(name, context, stream);
    }

    public DefaultEventSink GetLoader()
    {
        if (renderer == null)
        {
            CreateRenderer();
        }

        // Recreates the renderer only if it is null; the constructor always builds one.
        return renderer;
    }

    public RecordBuffer GetContent()
    {
        if (renderer == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1579568634));
        }

        return renderer.GetWriter();
    }
}
