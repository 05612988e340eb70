/*
 * Holds two PrimaryChild values, a PageHeader and a KeaKind mode behind plain getters and setters.
 * It reports them as four named table entries and offers no glyphs.
 */
using System.Collections.Generic;

internal sealed partial class NamedValueSource3 : IBlockProvider
{
    private PrimaryChild primary;

    private PrimaryChild secondary;

    private PageHeader extra;

    /// <summary>
    /// Until SetMode is called, GetTables reports the name of KeaKind.Default.
    /// </summary>
    private KeaKind mode = KeaKind.Default;

    public NamedValueSource3()
    {

    }

    internal PrimaryChild GetPrimary()
    {
        return this.primary;
    }
    internal void SetPrimary(PrimaryChild value)
    {
        this.primary = value;
    }


    internal PrimaryChild GetSecondary()
    {
        return this.secondary;
    }
    internal void SetSecondary(PrimaryChild value)
    {
        this.secondary = value;
    }
    internal KeaKind GetMode()
    {
        return this.mode;
    }
    internal void SetMode(KeaKind value)
    {
        this.mode = value;
    }
    internal PageHeader GetExtra()
    {
        return this.extra;
    }
    internal void SetExtra(PageHeader value)
    {
        this.extra = value;
    }

    /// <summary>
    /// Builds the entries in a fixed order: primary, secondary, mode, extra. A null field passes
    /// through the INamed2 cast as null. A set value whose type does not implement INamed2 makes
    /// the cast throw.
    /// </summary>
    public QualifiedName2[] GetTables()
    {
        List<QualifiedName2> names = new List<QualifiedName2>();
        names.Add(new QualifiedName2(StringTable5.Lookup(-844726934), (INamed2)this.primary));
        names.Add(new QualifiedName2(StringTable5.Lookup(-844726521), (INamed2)this.secondary));
        names.Add(new QualifiedName2(StringTable5.Lookup(-844726237), KeaKindConverter.ToName(this.mode)));
        names.Add(new QualifiedName2(StringTable5.Lookup(-844726218), (INamed2)this.extra));
        return names.ToArray();
    }

    /// <summary>
    /// Returns a new empty array on each call.
    /// </summary>
    public ChildNode[] GetGlyphs()
    {
        return new ChildNode[0];
    }
}
