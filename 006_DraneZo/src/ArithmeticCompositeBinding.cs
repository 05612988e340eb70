/// <summary>
/// Binds qyw objects to script under a fixed element name and namespace. It first registers seven
/// constants through ejdp. It then registers read-only properties for two inputs, the operator and
/// four coefficients. Each getter passes its ElementReference to the shared Wrap helper, which
/// yields null for a missing reference and a converted script value otherwise.
/// </summary>
internal sealed class ArithmeticCompositeBinding : ElementBinding<qyw>
{
	public ArithmeticCompositeBinding(BindingContext form) : base(form)
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.zlf(-880869911);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementNamespace()
	{
		return StringTable.zlf(-880875790);
	}

	protected override void RegisterProperties(AttributeRegistry<qyw>.Builder builder)
	{
		// The constants take the values 0.0 to 6.0 in registration order, so moving a name to
		// another line changes the number script sees for it.
		builder.cxuj(StringTable.zlf(-880869899), base.ejdp(0.0));
		builder.cxuj(StringTable.zlf(-880869974), base.ejdp(1.0));
		builder.cxuj(StringTable.zlf(-880870002), base.ejdp(2.0));
		builder.cxuj(StringTable.zlf(-880869792), base.ejdp(3.0));
		builder.cxuj(StringTable.zlf(-880869819), base.ejdp(4.0));
		builder.cxuj(StringTable.zlf(-880869831), base.ejdp(5.0));
		builder.cxuj(StringTable.zlf(-880869862), base.ejdp(6.0));
		// Every property here passes null as its setter, so script gets no write path to the
		// item's references.
		builder.cxuh(StringTable.zlf(-880870361), MemberKind.ReadOnly, this.GetIn1, null);
		builder.cxuh(StringTable.zlf(-880870351), MemberKind.ReadOnly, this.GetIn2, null);
		builder.cxuh(StringTable.zlf(-881081439), MemberKind.ReadOnly, this.GetOperator, null);
		builder.cxuh(StringTable.zlf(-880869644), MemberKind.ReadOnly, this.GetK1, null);
		builder.cxuh(StringTable.zlf(-880869681), MemberKind.ReadOnly, this.GetK2, null);
		builder.cxuh(StringTable.zlf(-880869690), MemberKind.ReadOnly, this.GetK3, null);
		builder.cxuh(StringTable.zlf(-880869679), MemberKind.ReadOnly, this.GetK4, null);
	}

	private ScriptValue2 GetIn1(qyw item)
	{
		return this.Wrap(item.In1);
	}

	private ScriptValue2 GetIn2(qyw item)
	{
		return this.Wrap(item.In2);
	}

	private ScriptValue2 GetOperator(qyw item)
	{
		return this.Wrap(item.Operator);
	}

	private ScriptValue2 GetK1(qyw item)
	{
		return this.Wrap(item.K1);
	}

	private ScriptValue2 GetK2(qyw item)
	{
		return this.Wrap(item.K2);
	}

	private ScriptValue2 GetK3(qyw item)
	{
		return this.Wrap(item.K3);
	}

	private ScriptValue2 GetK4(qyw item)
	{
		return this.Wrap(item.K4);
	}

	/// <summary>
	/// A null reference returns null without reaching the converter. Any other reference is
	/// converted by dygb with ckio()'s result, and dyfz gives the value handed back to script.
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
