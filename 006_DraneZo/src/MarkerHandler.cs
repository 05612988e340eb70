/// <summary>
/// Exposes a MarkerElement to script. Six numeric constants are registered first, in two groups
/// holding 0, 1 and 2. Nine read-only properties follow; each is wrapped through ValueConverter
/// with this handler's context, or returned as null when the underlying value is null. Two methods
/// change the orientation. One calls SetOrientToAuto and ignores its arguments. The other reads its
/// first argument as LengthData for SetOrientToAngle, so a call with no arguments throws
/// IndexOutOfRangeException and a value of another type fails the cast.
/// </summary>
internal sealed class MarkerHandler : BindingBase<MarkerElement>
{
    public override string GetTypeName()
    {
        return StringTable.Get(-74638966);
    }

    public override string GetBaseTypeName()
    {
        return StringTable.Get(-74615675);
    }

    protected override void RegisterElementProperties(BindingContext<MarkerElement>.PropertyBuilder builder)
    {
        builder.AddConstant(StringTable.Get(-74638915), this.CreateNumber(0.0));
        builder.AddConstant(StringTable.Get(-74638881), this.CreateNumber(1.0));
        builder.AddConstant(StringTable.Get(-74638864), this.CreateNumber(2.0));
        builder.AddConstant(StringTable.Get(-74639082), this.CreateNumber(0.0));
        builder.AddConstant(StringTable.Get(-74639050), this.CreateNumber(1.0));
        builder.AddConstant(StringTable.Get(-74639021), this.CreateNumber(2.0));
        builder.AddProperty(StringTable.Get(-74638979), ValueKind.ReadOnly, GetRefX, null);
        builder.AddProperty(StringTable.Get(-74639000), ValueKind.ReadOnly, GetRefY, null);
        builder.AddProperty(StringTable.Get(-74639001), ValueKind.ReadOnly, GetMarkerUnits, null);
        builder.AddProperty(StringTable.Get(-74639211), ValueKind.ReadOnly, GetMarkerWidth, null);
        builder.AddProperty(StringTable.Get(-74639173), ValueKind.ReadOnly, GetMarkerHeight, null);
        builder.AddProperty(StringTable.Get(-74639186), ValueKind.ReadOnly, GetOrientType, null);
        builder.AddProperty(StringTable.Get(-74639137), ValueKind.ReadOnly, GetOrientAngle, null);
        builder.AddProperty(StringTable.Get(-74639155), ValueKind.ReadOnly, GetViewBox, null);
        builder.AddProperty(StringTable.Get(-74620477), ValueKind.ReadOnly, GetPreserveAspectRatio, null);
        builder.AddMethod(StringTable.Get(-74639105), (MarkerElement marker, BindingValue[] args) => {
            marker.SetOrientToAuto();
        });
        builder.AddMethod(StringTable.Get(-74639135), this.SetOrientToAngle);
    }

    private BindingValue GetRefX(MarkerElement marker)
    {
        return marker.RefX != null ? ValueConverter.Wrap(marker.RefX, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue GetRefY(MarkerElement marker)
    {
        return marker.RefY != null ? ValueConverter.Wrap(marker.RefY, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue GetMarkerUnits(MarkerElement marker)
    {
        return marker.MarkerUnits != null ? ValueConverter.Wrap(marker.MarkerUnits, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue GetMarkerWidth(MarkerElement marker)
    {
        return marker.MarkerWidth != null ? ValueConverter.Wrap(marker.MarkerWidth, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue GetMarkerHeight(MarkerElement marker)
    {
        return marker.MarkerHeight != null ? ValueConverter.Wrap(marker.MarkerHeight, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue GetOrientType(MarkerElement marker)
    {
        return marker.OrientType != null ? ValueConverter.Wrap(marker.OrientType, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue GetOrientAngle(MarkerElement marker)
    {
        return marker.OrientAngle != null ? ValueConverter.Wrap(marker.OrientAngle, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue GetViewBox(MarkerElement marker)
    {
        return marker.ViewBox != null ? ValueConverter.Wrap(marker.ViewBox, this.GetContext()).ToBindingValue() : null;
    }

    private BindingValue GetPreserveAspectRatio(MarkerElement marker)
    {
        return marker.PreserveAspectRatio != null ? ValueConverter.Wrap(marker.PreserveAspectRatio, this.GetContext()).ToBindingValue() : null;
    }

    private void SetOrientToAuto(MarkerElement marker, BindingValue[] args)
    {
        marker.SetOrientToAuto();
    }

    private void SetOrientToAngle(MarkerElement marker, BindingValue[] args)
    {
        LengthData orientAngle = (LengthData)args[0].GetValue();
        marker.SetOrientToAngle(orientAngle);
    }
}
