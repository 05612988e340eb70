/*
 * Keeps items in an inner list and finds the first one whose key matches with a linear scan,
 * giving null when none does. It also hands itself to a visitor.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class ShapeNamedCollection : Aspose.Diagram.Collection<gu>
{
    public ShapeNamedCollection()
    {
    }

    public void RemoveItem(gu value)
    {
        InnerList.Remove(value);
    }

    [IndexerName("NamedItem")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public gu this[string val]
    {
        get
        {
            gu checksum = null;
            foreach (gu checksum1 in InnerList)
            {
                if (checksum1.fhx() == val)
                {
                    checksum = checksum1;
                    break;
                }
            }
            return checksum;
        }
    }

    /// <summary>
    /// The visitor chooses its own handling for this collection type.
    /// </summary>
    public void ApplyTo(ContentVisitor visitor)
    {
        visitor.VisitBvd(this);
    }
}
