/*
 * Exposes a TransferSpec to the binding layer as six named values built by bokn from 0 through 5,
 * followed by seven read-only attributes. Every getter returns null when its attribute is unset.
 * Otherwise it wraps the attribute through ValueConverter.cill with bybm() and cilj(), the same
 * conversion path the SpecularLighting binding uses.
 */
using System.Runtime.CompilerServices;
internal sealed class TransferFunctionMapping : BindingBase<TransferSpec>
{
	[SpecialName]
	public override string ElementName()
	{
		return StringTable.xmn(-74615118);
	}

	[SpecialName]
	public override string ElementNamespace()
	{
		return StringTable.xmn(-74615675);
	}

	protected override void RegisterProperties(BindingContext<TransferSpec>.PropertyBuilder builder)
	{
		// fazj registers a name with a fixed value instead of a getter, so these six entries read
		// nothing from the TransferSpec and carry the consecutive numbers 0.0 to 5.0 passed to
		// bokn.
		builder.fazj(StringTable.xmn(-74615096), bokn(0.0));
		builder.fazj(StringTable.xmn(-74615065), bokn(1.0));
		builder.fazj(StringTable.xmn(-74615245), bokn(2.0));
		builder.fazj(StringTable.xmn(-74615224), bokn(3.0));
		builder.fazj(StringTable.xmn(-74615196), bokn(4.0));
		builder.fazj(StringTable.xmn(-74618446), bokn(5.0));
		// This name comes from the same StringTable entry as the form control's type property, so
		// both bindings expose their type under one name.
		builder.fazh(StringTable.xmn(-74876735), ValueKind.ReadOnly, GetFunctionType, null);
		builder.fazh(StringTable.xmn(-74618421), ValueKind.ReadOnly, GetTableValues, null);
		builder.fazh(StringTable.xmn(-74618375), ValueKind.ReadOnly, GetSlope, null);
		builder.fazh(StringTable.xmn(-74618379), ValueKind.ReadOnly, GetIntercept, null);
		builder.fazh(StringTable.xmn(-74618395), ValueKind.ReadOnly, GetAmplitude, null);
		builder.fazh(StringTable.xmn(-74618603), ValueKind.ReadOnly, GetExponent, null);
		builder.fazh(StringTable.xmn(-74618620), ValueKind.ReadOnly, GetOffset, null);
	}

	private BindingValue GetFunctionType(TransferSpec spec)
	{
		// An unset type yields null instead of a converted value, and each getter below applies
		// the same rule.
		if (spec.Type == null)
		{
			return null;
		}
		return ValueConverter.cill(spec.Type, bybm()).cilj();
	}

	private BindingValue GetTableValues(TransferSpec spec)
	{
		if (spec.TableValues == null)
		{
			return null;
		}
		return ValueConverter.cill(spec.TableValues, bybm()).cilj();
	}

	private BindingValue GetSlope(TransferSpec spec)
	{
		if (spec.Slope == null)
		{
			return null;
		}
		return ValueConverter.cill(spec.Slope, bybm()).cilj();
	}

	private BindingValue GetIntercept(TransferSpec spec)
	{
		if (spec.Intercept == null)
		{
			return null;
		}
		return ValueConverter.cill(spec.Intercept, bybm()).cilj();
	}

	private BindingValue GetAmplitude(TransferSpec spec)
	{
		if (spec.Amplitude == null)
		{
			return null;
		}
		return ValueConverter.cill(spec.Amplitude, bybm()).cilj();
	}

	private BindingValue GetExponent(TransferSpec spec)
	{
		if (spec.Exponent == null)
		{
			return null;
		}
		return ValueConverter.cill(spec.Exponent, bybm()).cilj();
	}

	private BindingValue GetOffset(TransferSpec spec)
	{
		if (spec.Offset == null)
		{
			return null;
		}
		return ValueConverter.cill(spec.Offset, bybm()).cilj();
	}
}
