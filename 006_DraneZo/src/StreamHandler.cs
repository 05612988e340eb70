/*
 * Wraps a stream and creates a single HeaderCollection over it the first time OpenSession is
 * called. Later calls reuse that collection but return a new TreeVisitor2 each time. GetSession
 * returns null until OpenSession has run once.
 */
using System.IO;

internal sealed class StreamHandler : ItemSource
{
    private HeaderCollection headers;

    private Stream stream;

    private bool active;

    public StreamHandler(Stream source)
    {
        stream = source;
    }

    public bool IsActive()
    {
        return active;
    }

    public void SetActive(bool value)
    {
        active = value;
    }

    public HeaderCollection GetSession()
    {
        return headers;
    }

    public TreeVisitor2 OpenSession()
    {
        if (headers == null)
        {
            headers = new HeaderCollection(this, stream);
        }

        return new TreeVisitor2(this);
    }
}
