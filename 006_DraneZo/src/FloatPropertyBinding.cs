/*
 * Binds a PositionedItem's X as one read-write float property, read through GetValue and written
 * through an inline setter.
 */
using System;

internal sealed class FloatPropertyBinding : BindingBase<PositionedItem>
{
	public override string BindingName()
	{
		return StringTable.xmn(-74640921);
	}

	public override string BindingPath()
	{
		return StringTable.xmn(-74637474);
	}

	protected override void RegisterBinding(BindingContext<PositionedItem>.PropertyBuilder builder)
	{
		builder.fazh(StringTable.xmn(-74897088), ValueKind.ReadWrite, new Func<PositionedItem, BindingValue>(this.GetValue), delegate(PositionedItem item, BindingValue value)
		{
			// Convert.ChangeType parses strings with the current culture and narrows doubles to
			// float; values it cannot convert throw.
			item.X = (float)Convert.ChangeType(value.abdk(), typeof(float));
		});
	}

	private BindingValue GetValue(PositionedItem item)
	{
		return FloatPropertyBinding.fazb(item.X);
	}
}
