/// <summary>
/// Serializes ClosedPath nodes. CanHandle accepts only ClosedPath, and ConfigureResponse writes the
/// path's closed flag to the handler's session under a fixed key. CreateMessage builds a new
/// ClosedPath and sets that flag only when the reader has a boolean under the same key.
/// </summary>
internal sealed class BoolValueSerializer : HttpMessageHandler
{
    protected override string Name
    {
        get { return StringDecoder2.GetString(1581227375); }
    }

    public override bool CanHandle(Node5 node)
    {
        return node is ClosedPath;
    }

    protected override void ConfigureResponse(Node5 node, StreamHandler handler)
    {
        ClosedPath path = node as ClosedPath;
        handler.GetSession().Write(StringDecoder2.GetString(1581227390), path.IsClosed());
    }

    protected override Node5 CreateMessage(ScopedValueReader reader)
    {
        ClosedPath path = new ClosedPath();
        bool closed;
        if (reader.TryGetBool(StringDecoder2.GetString(1581227390), out closed))
        {
            path.SetClosed(closed);
        }
        return path;
    }
}
