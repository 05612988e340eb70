/// <summary>
/// Binds vyc objects to script under a fixed element name and namespace. It registers six read-only
/// properties: cx, cy, r, fx, fy and fr. Each getter reads one ElementReference from the item and
/// hands it to Wrap, which turns it into a script value or returns null.
/// </summary>
internal sealed class CircleBinding : ElementBinding<vyc>
{
	public CircleBinding(BindingContext form) : base(form)
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.zlf(-880901900);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementNamespace()
	{
		return StringTable.zlf(-880872061);
	}

	protected override void RegisterProperties(AttributeRegistry<vyc>.Builder builder)
	{
		// Each registration passes null as the setter, so none of these six values can be written
		// from script.
		builder.cxuh(StringTable.zlf(-880875729), MemberKind.ReadOnly, this.GetCx, null);
		builder.cxuh(StringTable.zlf(-881107744), MemberKind.ReadOnly, this.GetCy, null);
		builder.cxuh(StringTable.zlf(-881155037), MemberKind.ReadOnly, this.GetR, null);
		builder.cxuh(StringTable.zlf(-880901931), MemberKind.ReadOnly, this.GetFx, null);
		builder.cxuh(StringTable.zlf(-881112220), MemberKind.ReadOnly, this.GetFy, null);
		builder.cxuh(StringTable.zlf(-881112417), MemberKind.ReadOnly, this.GetFr, null);
	}

	private ScriptValue2 GetCx(vyc item)
	{
		return this.Wrap(item.Cx);
	}

	private ScriptValue2 GetCy(vyc item)
	{
		return this.Wrap(item.Cy);
	}

	private ScriptValue2 GetR(vyc item)
	{
		return this.Wrap(item.R);
	}

	private ScriptValue2 GetFx(vyc item)
	{
		return this.Wrap(item.Fx);
	}

	private ScriptValue2 GetFy(vyc item)
	{
		return this.Wrap(item.Fy);
	}

	private ScriptValue2 GetFr(vyc item)
	{
		return this.Wrap(item.Fr);
	}

	/// <summary>
	/// Null references come back as null without touching the converter. Any other reference goes
	/// through dygb with ckio()'s result and is unwrapped by dyfz.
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
