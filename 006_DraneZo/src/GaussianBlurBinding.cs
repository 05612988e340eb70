/*
 * Exposes three read-only properties of an eup target (In1, StdDeviationX and StdDeviationY) and
 * one method that sets both deviation values through blby. The getters return null for null
 * values. Otherwise they wrap the value through ValueConverter.cill with bybm() and cilj().
 */
using System;
using System.Globalization;
using DraneZo;

internal sealed class GaussianBlurBinding : BindingBase<eup>
{
    public override string AttributeName() => StringTable.xmn(-74620488);
    public override string AttributeNamespace() => StringTable.xmn(-74615675);

    protected override void BindProperties(BindingContext<eup>.PropertyBuilder builder)
    {
        builder.fazh(StringTable.xmn(-74618040), ValueKind.ReadOnly, GetIn1, null);
        builder.fazh(StringTable.xmn(-74617098), ValueKind.ReadOnly, GetStdDeviationX, null);
        builder.fazh(StringTable.xmn(-74617318), ValueKind.ReadOnly, GetStdDeviationY, null);
        // The method is bound as an Action, so it returns no value to the caller.
        builder.fazg(StringTable.xmn(-74617330), new Action<eup, BindingValue[]>(SetStdDeviation));
    }

    private BindingValue GetIn1(eup target)
    {
        var result = target.In1;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue GetStdDeviationX(eup target)
    {
        var result = target.StdDeviationX;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue GetStdDeviationY(eup target)
    {
        var result = target.StdDeviationY;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private void SetStdDeviation(eup target, BindingValue[] args)
    {
        // Both arguments are converted before blby runs, so a bad second value throws without
        // changing the target. The invariant culture makes "2.5" parse as 2.5 whatever the thread
        // culture's decimal separator is.
        var stdDeviationX = (float)Convert.ChangeType(args[0].abcg(), typeof(float), CultureInfo.InvariantCulture);
        var stdDeviationY = (float)Convert.ChangeType(args[1].abcg(), typeof(float), CultureInfo.InvariantCulture);
        target.blby(stdDeviationX, stdDeviationY);
    }
}
