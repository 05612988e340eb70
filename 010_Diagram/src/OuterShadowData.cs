/// <summary>
/// Holds the settings of an outer shadow effect and decides whether two such effects match. Most
/// fields are plain values behind get/set pairs. GetWeight and SetMeasure convert RotationRaw to
/// and from inches through UnitConverter4, and GetAngle and SetAngle do the same for LimitValue
/// with its hundredths conversions. IsEquivalentTo compares every local field before deferring to
/// the base class.
/// </summary>
internal sealed class OuterShadowData : ShadowEffect
{
    internal int RotationRaw;

    internal Aspose.Diagram.RectangleAlignmentType Alignment;

    internal int Direction;

    internal int Offset;

    internal bool Visible = true;

    /// <summary>
    /// LimitValue and MaxLimit both start at 100000; SetLimit changes only LimitValue, while
    /// SetAngle updates both.
    /// </summary>
    internal int LimitValue = 100000;

    internal int MaxLimit = 100000;

    /// <summary>
    /// Initializes a new instance of this class
    /// </summary>
    internal OuterShadowData(ShadowFormat format)
        : base(format)
    {
    }

    internal override ShadowKind CreateGeometry()
    {
        return ShadowKind.Outer;
    }

    internal override bool IsEquivalentTo(ShadowEffect other)
    {
        // Callers must pass an OuterShadowData, since any other ShadowEffect subclass makes this
        // cast throw InvalidCastException.
        OuterShadowData shadow = (OuterShadowData)other;
        if (RotationRaw != shadow.RotationRaw)
        {
            return false;
        }

        if (LimitValue != shadow.LimitValue)
        {
            return false;
        }

        if (Direction != shadow.Direction)
        {
            return false;
        }

        if (Alignment != shadow.Alignment)
        {
            return false;
        }

        if (MaxLimit != shadow.MaxLimit)
        {
            return false;
        }

        if (Offset != shadow.Offset)
        {
            return false;
        }

        if (Visible != shadow.Visible)
        {
            return false;
        }

        // The base comparison runs only after all seven local fields have matched, so a cheap
        // local mismatch returns early.
        if (!base.IsEquivalentTo(other))
        {
            return false;
        }
        return true;
    }

    public override double GetWeight()
    {
        return UnitConverter4.ToInches(RotationRaw);
    }

    public override void SetMeasure(double value)
    {
        RotationRaw = UnitConverter4.FromInches(value);
    }

    public override double GetAngle()
    {
        return UnitConverter4.FromHundredths(LimitValue);
    }

    public override void SetAngle(double value)
    {
        LimitValue = UnitConverter4.ToHundredths(value);
        // After SetAngle, MaxLimit equals the newly converted LimitValue, so a maximum set earlier
        // through SetMaxLimit is overwritten.
        MaxLimit = LimitValue;
    }

    internal Aspose.Diagram.RectangleAlignmentType GetAlignment()
    {
        return Alignment;
    }

    internal void SetAlignment(Aspose.Diagram.RectangleAlignmentType value)
    {
        Alignment = value;
    }

    internal int GetDirection()
    {
        return Direction;
    }

    internal void SetDirection(int value)
    {
        Direction = value;
    }

    internal int GetOffset()
    {
        return Offset;
    }

    internal void SetOffset(int value)
    {
        Offset = value;
    }

    internal bool GetVisible()
    {
        return Visible;
    }

    internal void SetVisible(bool value)
    {
        Visible = value;
    }

    internal int GetLimit()
    {
        return LimitValue;
    }

    internal void SetLimit(int value)
    {
        LimitValue = value;
    }

    internal int GetMaxLimit()
    {
        return MaxLimit;
    }

    internal void SetMaxLimit(int value)
    {
        MaxLimit = value;
    }
}
