/*
 * An operator with an optional next element. WriteHeader writes a looked-up separator followed by
 * the next element, or writes nothing when Next is null. Configure does nothing here.
 */
using System.Collections;

internal class ReferenceBase : BaseOperator2
{
    protected PositionElement Next;

    internal ReferenceBase(PositionElement next)
    {
        Next = next;
    }

    internal virtual void Configure(IDictionary settings)
    {
    }

    public override void WriteHeader(GraphicsWriter writer)
    {
        if (Next != null)
        {
            writer.Write(StringTable5.Lookup(-845089589));
            Next.WriteTo(writer);
        }
    }
}
