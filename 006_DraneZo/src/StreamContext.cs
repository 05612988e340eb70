/// <summary>
/// Carries a context and scope fixed at construction, plus a handle, output stream and writer that
/// stay null until their setters are called. The constructor assigns context and scope before
/// building the Request from this object and scope, so both are already set when the Request is
/// created. Only the constructor sets context, scope and channel, so they never change afterwards.
/// </summary>
internal sealed class StreamContext
{
    private TaggedElementBase context;

    private ResourceResolver3 scope;

    private ResponseWrapper handle;

    private System.IO.Stream output;

    private DomDocument writer;

    private Request channel;

    internal StreamContext(TaggedElementBase context, ResourceResolver3 scope)
    {
        SetContext(context);
        SetScope(scope);
        SetChannel(new Request(this, scope));
    }

    internal TaggedElementBase GetContext()
    {
        return context;
    }

    private void SetContext(TaggedElementBase value)
    {
        context = value;
    }

    internal ResourceResolver3 GetScope()
    {
        return scope;
    }

    private void SetScope(ResourceResolver3 value)
    {
        scope = value;
    }

    internal ResponseWrapper GetHandle()
    {
        return handle;
    }

    internal void SetHandle(ResponseWrapper value)
    {
        handle = value;
    }

    internal System.IO.Stream GetOutput()
    {
        return output;
    }

    internal void SetOutput(System.IO.Stream value)
    {
        output = value;
    }

    internal DomDocument GetWriter()
    {
        return writer;
    }

    internal void SetWriter(DomDocument value)
    {
        writer = value;
    }

    internal Request GetChannel()
    {
        return channel;
    }

    private void SetChannel(Request value)
    {
        channel = value;
    }
}
