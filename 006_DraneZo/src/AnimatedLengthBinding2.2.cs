/*
 * Exposes an AnimatedLength to script with a read-write base value and a read-only animated value.
 * Both are wrapped for script through cxub.
 */
using System;

internal sealed class AnimatedLengthBinding2 : ElementBinding<AnimatedLength>
{
	public AnimatedLengthBinding2(BindingContext form) : base(form)
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.zlf(-880876277);
	}

	protected override void RegisterProperties(AttributeRegistry<AnimatedLength>.Builder builder)
	{
		builder.cxuh(StringTable.zlf(-880876167), MemberKind.ReadWrite, this.GetBaseValue, this.SetBaseValue);
		builder.cxuh(StringTable.zlf(-880876169), MemberKind.ReadOnly, this.GetAnimatedValue, null);
	}

	private ScriptValue2 GetBaseValue(AnimatedLength item)
	{
		return this.cxub((object)item.BaseVal);
	}

	private void SetBaseValue(AnimatedLength item, ScriptValue2 value)
	{
		// The script value from apuz is converted to long with Convert.ChangeType, so a value that
		// cannot convert throws before BaseVal changes.
		item.BaseVal = (long)System.Convert.ChangeType(value.apuz(), typeof(long));
	}

	private ScriptValue2 GetAnimatedValue(AnimatedLength item)
	{
		return this.cxub((object)item.AnimVal);
	}
}
