/// <summary>
/// Binds cdz objects to script under a fixed name and namespace. It registers three constants
/// through ejdp, then read-only properties for the input, the operator and the two radii. Each
/// getter passes its ElementReference to Wrap, which returns null for a missing reference.
/// </summary>
internal sealed class MorphologyBinding : ElementBinding<cdz>
{
	public MorphologyBinding(BindingContext form) : base(form)
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.zlf(-880870838);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementNamespace()
	{
		return StringTable.zlf(-880875790);
	}

	protected override void RegisterProperties(AttributeRegistry<cdz>.Builder builder)
	{
		// The constants get 0.0, 1.0 and 2.0 in registration order, so swapping lines changes the
		// value behind each name.
		builder.cxuj(StringTable.zlf(-880870871), base.ejdp(0.0));
		builder.cxuj(StringTable.zlf(-880870897), base.ejdp(1.0));
		builder.cxuj(StringTable.zlf(-880870685), base.ejdp(2.0));
		builder.cxuh(StringTable.zlf(-880870361), MemberKind.ReadOnly, this.GetIn1, null);
		builder.cxuh(StringTable.zlf(-881081439), MemberKind.ReadOnly, this.GetOperator, null);
		builder.cxuh(StringTable.zlf(-880870714), MemberKind.ReadOnly, this.GetRadiusX, null);
		builder.cxuh(StringTable.zlf(-880870700), MemberKind.ReadOnly, this.GetRadiusY, null);
	}

	private ScriptValue2 GetIn1(cdz item)
	{
		return this.Wrap(item.In1);
	}

	private ScriptValue2 GetOperator(cdz item)
	{
		return this.Wrap(item.Operator);
	}

	private ScriptValue2 GetRadiusX(cdz item)
	{
		return this.Wrap(item.RadiusX);
	}

	private ScriptValue2 GetRadiusY(cdz item)
	{
		return this.Wrap(item.RadiusY);
	}

	/// <summary>
	/// A non-null reference is converted by dygb with ckio()'s result, and dyfz then gives the
	/// value handed back to script.
	/// </summary>
	private ScriptValue2 Wrap(ElementReference reference)
	{
		ScriptValue2 result;
		if (reference == null)
		{
			result = null;
		}
		else
		{
			result = ValueConverter.dygb(reference, this.ckio()).dyfz();
		}
		return result;
	}
}
