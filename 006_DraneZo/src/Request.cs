/*
 * Holds a StreamContext and a ResourceResolver3 set once at construction. ResolveDescriptor walks
 * from the context to its scope's session and returns null when drln() yields null.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.All)]
internal sealed class Request
{
    private StreamContext context;

    private ResourceResolver3 source;

    [Scope(ElementKind.None)]
    internal StreamContext Context
    {
        get
        {
            return context;
        }
        private set
        {
            context = value;
        }
    }

    [Scope(ElementKind.None)]
    internal ResourceResolver3 Source
    {
        get
        {
            return source;
        }
        private set
        {
            source = value;
        }
    }

    internal Request(StreamContext context, ResourceResolver3 source)
    {
        this.Context = context;
        this.Source = source;
    }

    /// <summary>
    /// Context, GetScope and GetSession must all be non-null; only the result of drln() is
    /// null-guarded.
    /// </summary>
    public ExecutionPlan ResolveDescriptor()
    {
        return Context.GetScope().GetSession().drln()?.GetElement();
    }
}
