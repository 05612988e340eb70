internal sealed partial class DotShape : mcv
{
    /// <summary>
    /// Double dispatch: the visitor's DotShape-specific method receives this instance.
    /// </summary>
    internal override void __n099e6addcefa7af87bcfcfa0(ayy visitor)
    {
        visitor.__n5ec4a68a7a450fb07036219c(this);
    }

    internal override int GetKind()
    {
        return 4;
    }

    public DotShape Clone()
    {
        DotShape clone = (DotShape)this.__n87b2cec93f6378d06f7bee6c(true, this.gbrv);
        return clone;
    }

    /// <summary>
    /// gbsc() runs first. The clone is then a fresh DotShape for the given owner, with its state
    /// copied from this one through __nb0b07def71953dbfe7a80f3c.
    /// </summary>
    internal override yrg CreateClone(bool deep, mmh owner)
    {
        gbsc();
        DotShape clone = new DotShape(owner);
        clone.__nb0b07def71953dbfe7a80f3c(this);
        yrg result = clone;
        return result;
    }
}
