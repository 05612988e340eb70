/*
 * Holds a version integer with a required primary and secondary component, and encodes all three
 * as one composite in that order.
 */
using System;

internal sealed partial class ComponentPair : WritableContent
{
    private readonly Asn1Integer version;
    private readonly FunctionWrapper primary;
    private readonly SequenceWrapper3 secondary;

    public ComponentPair(FunctionWrapper primary, SequenceWrapper3 secondary)
    {
        // This constructor always uses the shared Asn1Integer.axfl as the version, so callers
        // cannot pick it.
        this.version = Asn1Integer.axfl;
        this.primary = primary ?? throw new ArgumentNullException(StringTable.xjd(-301986020));
        this.secondary = secondary ?? throw new ArgumentNullException(StringTable.xjd(-301986039));
    }

    /// <summary>
    /// Null gives null and an existing ComponentPair is returned as is; any other object is read as
    /// a collection first.
    /// </summary>
    public static ComponentPair FromObject(object obj)
    {
        if (obj == null)
            return null;
        return obj is ComponentPair pair ? pair : new ComponentPair(Asn1Collection.FromObject(obj));
    }

    public static ComponentPair CreateWithFlag(CellRangeExpression source, bool explicitly) => new ComponentPair(Asn1Collection.FromStream(source, explicitly));

    public static ComponentPair CreateWithOther(CellRangeExpression source, bool explicitly) => new ComponentPair(Asn1Collection.FromStreamOptional(source, explicitly));

    public Asn1Integer GetDefaultKind() => this.version;

    public FunctionWrapper GetPrimary() => this.primary;

    public SequenceWrapper3 GetSecondary() => this.secondary;

    /// <summary>
    /// The array order is the encoding order, so swapping the elements changes the output bytes.
    /// </summary>
    public override BinaryObject Open() => new CompositeComponent(new WritableContent[3]
    {
        this.version,
        this.primary,
        this.secondary
    });
}
