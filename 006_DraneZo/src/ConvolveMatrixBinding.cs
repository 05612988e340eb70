/*
 * Exposes a jqu target to the binding layer as four named constants and twelve read-only
 * properties, each registered with a null setter, so none can be written through this binding.
 * Every getter reads one property of the target and returns null when it is null. Otherwise it
 * wraps the value through ValueConverter.cill with bybm(), then cilj().
 */
using DraneZo;

internal sealed class ConvolveMatrixBinding : BindingBase<jqu>
{
    public override string AttributeName() => StringTable.xmn(-74617633);
    public override string AttributeNamespace() => StringTable.xmn(-74615675);

    protected override void BindProperties(BindingContext<jqu>.PropertyBuilder builder)
    {
        // The four constants come from bokn applied to 0, 1, 2 and 3, in that order; their values
        // are fixed here and do not depend on any target.
        builder.fazj(StringTable.xmn(-74617604), bokn(0d));
        builder.fazj(StringTable.xmn(-74617829), bokn(1d));
        builder.fazj(StringTable.xmn(-74617852), bokn(2d));
        builder.fazj(StringTable.xmn(-74617812), bokn(3d));
        // Each key is paired with its getter only on these lines, so moving a key to another line
        // changes which target property that name reads.
        builder.fazh(StringTable.xmn(-74618040), ValueKind.ReadOnly, GetIn1, null);
        builder.fazh(StringTable.xmn(-74617772), ValueKind.ReadOnly, GetOrderX, null);
        builder.fazh(StringTable.xmn(-74617791), ValueKind.ReadOnly, GetOrderY, null);
        builder.fazh(StringTable.xmn(-74617742), ValueKind.ReadOnly, GetKernelMatrix, null);
        builder.fazh(StringTable.xmn(-74617759), ValueKind.ReadOnly, GetDivisor, null);
        builder.fazh(StringTable.xmn(-74616941), ValueKind.ReadOnly, GetBias, null);
        builder.fazh(StringTable.xmn(-74616946), ValueKind.ReadOnly, GetTargetX, null);
        builder.fazh(StringTable.xmn(-74616904), ValueKind.ReadOnly, GetTargetY, null);
        builder.fazh(StringTable.xmn(-74616918), ValueKind.ReadOnly, GetEdgeMode, null);
        builder.fazh(StringTable.xmn(-74616923), ValueKind.ReadOnly, GetKernelUnitLengthX, null);
        builder.fazh(StringTable.xmn(-74616883), ValueKind.ReadOnly, GetKernelUnitLengthY, null);
        builder.fazh(StringTable.xmn(-74616843), ValueKind.ReadOnly, GetPreserveAlpha, null);
    }

    /// <summary>
    /// The null check returns before any conversion, so a missing In1 reaches the caller as null
    /// instead of a wrapped value; every getter below has the same check.
    /// </summary>
    private BindingValue GetIn1(jqu target)
    {
        var result = target.In1;
        if (result == null)
        {
            return null;
        }
        // bybm() is called on each read rather than stored, so each conversion uses whatever it
        // returns at that moment.
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue GetOrderX(jqu target)
    {
        var result = target.OrderX;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue GetOrderY(jqu target)
    {
        var result = target.OrderY;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    /// <summary>
    /// KernelMatrix is passed to ValueConverter.cill as a whole, with no per-entry handling here.
    /// </summary>
    private BindingValue GetKernelMatrix(jqu target)
    {
        var result = target.KernelMatrix;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue GetDivisor(jqu target)
    {
        var result = target.Divisor;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue GetBias(jqu target)
    {
        var result = target.Bias;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    /// <summary>
    /// TargetX and TargetY, like OrderX and OrderY and the two KernelUnitLength values, are read
    /// and converted independently, so one can be null while its partner is wrapped.
    /// </summary>
    private BindingValue GetTargetX(jqu target)
    {
        var result = target.TargetX;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue GetTargetY(jqu target)
    {
        var result = target.TargetY;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue GetEdgeMode(jqu target)
    {
        var result = target.EdgeMode;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue GetKernelUnitLengthX(jqu target)
    {
        var result = target.KernelUnitLengthX;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue GetKernelUnitLengthY(jqu target)
    {
        var result = target.KernelUnitLengthY;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue GetPreserveAlpha(jqu target)
    {
        var result = target.PreserveAlpha;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }
}
