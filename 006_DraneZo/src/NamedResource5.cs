/*
 * A component that carries a closed flag and a name fixed at construction, and reports
 * ElementKind10.NamedResource as its context.
 */
using System;

internal sealed class NamedResource5 : ComponentBase4, IWritableStream, IRingBase, IBindable, IDocumentObject, IDisposable
{
    private bool isClosed;

    private string name;

    /// <summary>
    /// The creator goes to the base class, and the name is stored through the private SetName,
    /// which nothing else in the class calls.
    /// </summary>
    public NamedResource5(string name, ChartSeries creator)
        : base(creator)
    {
        SetName(name);
    }

    public bool IsClosed()
    {
        NamedResource5 resource = this;
        return resource.isClosed;
    }

    public void SetClosed(bool value)
    {
        isClosed = value;
    }

    public string GetName()
    {
        NamedResource5 resource = this;
        return resource.name;
    }

    private void SetName(string value)
    {
        name = value;
    }

    public override ElementKind10 GetContext()
    {
        return ElementKind10.NamedResource;
    }
}
