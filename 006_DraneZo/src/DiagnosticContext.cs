/*
 * Holds a text buffer together with an index range into it and a PortStatus value. The buffer is
 * fixed at construction, while the range and the status can be replaced through their setters.
 * GetLength and GetResolvedOwner read the current range on each call, so replacing the location
 * changes what both return.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class DiagnosticContext
{
    private readonly TextBuffer owner;
    private PortStatus context;
    private IndexRange location;

    public DiagnosticContext(TextBuffer owner, IndexRange location, PortStatus context)
    {
        this.owner = owner;
        SetLocation(location);
        SetContext(context);
    }

    public PortStatus GetContext()
    {
        PortStatus result = context;
        return result;
    }

    public void SetContext(PortStatus context) => this.context = context;

    public int GetLength() => GetLocation().GetLength();

    public TextBuffer GetOwner()
    {
        TextBuffer result = owner;
        return result;
    }

    public IndexRange GetLocation()
    {
        IndexRange result = location;
        return result;
    }

    public void SetLocation(IndexRange location) => this.location = location;

    public TextBuffer GetResolvedOwner() => GetOwner().Slice(GetLocation());
}
