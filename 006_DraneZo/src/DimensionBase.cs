internal abstract partial class DimensionBase
    : ICopyable2<DimensionBase>,
        System.ICloneable,
        ICounter4,
        System.IEquatable<DimensionBase>
{
    /// <summary>
    /// Fixed at construction; the four IsUnit checks and GetHashCode read only this field.
    /// </summary>
    private readonly DimensionBase.UnitKind unit;
    public abstract DimensionBase Clone();
    public abstract int ComputeHash();
    public abstract bool Equals(DimensionBase other);
    protected DimensionBase(DimensionBase.UnitKind a)
    {
        unit = a;
    }
    public DimensionBase.UnitKind GetUnit()
    {
        return unit;
    }
    public bool IsUnitZero()
    {
        return unit == DimensionBase.UnitKind.Zero;
    }
    public bool IsUnitOne()
    {
        return unit == DimensionBase.UnitKind.One;
    }
    public bool IsUnitTwo()
    {
        return unit == DimensionBase.UnitKind.Two;
    }
    public bool IsUnitThree()
    {
        return unit == DimensionBase.UnitKind.Three;
    }
    object System.ICloneable.Clone()
    {
        return Clone();
    }
    public override int GetHashCode()
    {
        // The hash is just the unit kind, so all dimensions with the same unit share a hash code;
        // ComputeHash is a separate abstract hash.
        return (int)unit;
    }
    public override bool Equals(object a)
    {
        // An object that is not a DimensionBase becomes null through as, and the typed abstract
        // Equals then decides, so subclasses must handle a null argument.
        return a != null && Equals(a as DimensionBase);
    }
}
