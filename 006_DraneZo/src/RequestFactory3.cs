/*
 * Loader that builds a new GraphicsRenderer3 for the given host on each call, from a content
 * source, a path or an open stream; the overloads differ only in which constructor they reach.
 */
using System.IO;

internal sealed class RequestFactory3 : IStreamLoader
{
    public RenderSession<SequenceSession.IStyleRule, ServiceHost3> Load(ServiceHost3 contentEditor, ContentSource2 info)
    {
        return new GraphicsRenderer3(contentEditor, info);
    }

    public RenderSession<SequenceSession.IStyleRule, ServiceHost3> Load(ServiceHost3 contentEditor, string path)
    {
        return new GraphicsRenderer3(contentEditor, path);
    }

    public RenderSession<SequenceSession.IStyleRule, ServiceHost3> Load(ServiceHost3 contentEditor, Stream stream)
    {
        return new GraphicsRenderer3(contentEditor, stream);
    }
}
