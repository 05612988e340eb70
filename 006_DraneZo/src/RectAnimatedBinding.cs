/// <summary>
/// Exposes wlg objects to script with a read-write base value and a read-only animated value. Both
/// are converted to script values through ValueConverter and are null when absent.
/// </summary>
internal sealed class RectAnimatedBinding : ElementBinding<wlg>
{
	public RectAnimatedBinding(BindingContext form) : base(form)
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.zlf(-880876034);
	}

	protected override void RegisterProperties(AttributeRegistry<wlg>.Builder builder)
	{
		builder.cxuh(StringTable.zlf(-880876167), MemberKind.ReadWrite, this.GetBaseValue, this.SetBaseValue);
		builder.cxuh(StringTable.zlf(-880876169), MemberKind.ReadOnly, this.GetAnimatedValue, null);
	}

	private ScriptValue2 GetBaseValue(wlg item)
	{
		ElementReference reference = item.BaseVal;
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

	private void SetBaseValue(wlg item, ScriptValue2 arg)
	{
		// The argument must unwrap to tti. Any other unwrapped type makes the cast throw, which
		// leaves BaseVal as it was.
		item.BaseVal = (tti)arg.zoz();
	}

	private ScriptValue2 GetAnimatedValue(wlg item)
	{
		ElementReference reference = item.AnimVal;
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
