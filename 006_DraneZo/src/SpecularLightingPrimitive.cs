/*
 * Exposes six attributes of a SpecularLighting object to the binding layer, every one read-only
 * with a null setter. Each getter follows the same pattern. A null attribute yields null, and any
 * other value is wrapped by ValueConverter.cill with bybm() and unwrapped through cilj(), so
 * callers must treat null as an absent value.
 */
using System.Runtime.CompilerServices;
internal sealed class SpecularLightingPrimitive : BindingBase<SpecularLighting>
{
	[SpecialName]
	public override string ElementName()
	{
		return StringTable.xmn(-74620897);
	}

	[SpecialName]
	public override string ElementNamespace()
	{
		return StringTable.xmn(-74615675);
	}

	protected override void RegisterProperties(BindingContext<SpecularLighting>.PropertyBuilder builder)
	{
		// Passing null as the setter matches ValueKind.ReadOnly, so there is no setter to receive
		// a written value for any of these names.
		builder.fazh(StringTable.xmn(-74618040), ValueKind.ReadOnly, GetIn1, null);
		builder.fazh(StringTable.xmn(-74617025), ValueKind.ReadOnly, GetSurfaceScale, null);
		builder.fazh(StringTable.xmn(-74620878), ValueKind.ReadOnly, GetSpecularConstant, null);
		builder.fazh(StringTable.xmn(-74620891), ValueKind.ReadOnly, GetSpecularExponent, null);
		builder.fazh(StringTable.xmn(-74616923), ValueKind.ReadOnly, GetKernelUnitLengthX, null);
		builder.fazh(StringTable.xmn(-74616883), ValueKind.ReadOnly, GetKernelUnitLengthY, null);
	}

	private BindingValue GetIn1(SpecularLighting lighting)
	{
		// The null check keeps an unset attribute from reaching ValueConverter.cill and returns
		// null in its place.
		if (lighting.In1 == null)
		{
			return null;
		}
		return ValueConverter.cill(lighting.In1, bybm()).cilj();
	}

	private BindingValue GetSurfaceScale(SpecularLighting lighting)
	{
		if (lighting.SurfaceScale == null)
		{
			return null;
		}
		return ValueConverter.cill(lighting.SurfaceScale, bybm()).cilj();
	}

	private BindingValue GetSpecularConstant(SpecularLighting lighting)
	{
		if (lighting.SpecularConstant == null)
		{
			return null;
		}
		return ValueConverter.cill(lighting.SpecularConstant, bybm()).cilj();
	}

	private BindingValue GetSpecularExponent(SpecularLighting lighting)
	{
		if (lighting.SpecularExponent == null)
		{
			return null;
		}
		return ValueConverter.cill(lighting.SpecularExponent, bybm()).cilj();
	}

	/// <summary>
	/// The X and Y kernel unit lengths are separate attributes, each checked for null on its own,
	/// so one can be null while the other is converted.
	/// </summary>
	private BindingValue GetKernelUnitLengthX(SpecularLighting lighting)
	{
		if (lighting.KernelUnitLengthX == null)
		{
			return null;
		}
		return ValueConverter.cill(lighting.KernelUnitLengthX, bybm()).cilj();
	}

	private BindingValue GetKernelUnitLengthY(SpecularLighting lighting)
	{
		if (lighting.KernelUnitLengthY == null)
		{
			return null;
		}
		return ValueConverter.cill(lighting.KernelUnitLengthY, bybm()).cilj();
	}
}
