/*
 * Exposes a CompactItem's Compact flag as one read-write bound property, read through GetCompact
 * and written through an inline setter.
 */
using System;

internal sealed class CompactFlagBinding : BindingBase<CompactItem>
{
	public override string BindingName()
	{
		return StringTable.xmn(-74625117);
	}

	public override string BindingPath()
	{
		return StringTable.xmn(-74625644);
	}

	protected override void RegisterBinding(BindingContext<CompactItem>.PropertyBuilder builder)
	{
		builder.fazh(StringTable.xmn(-74625078), ValueKind.ReadWrite, new Func<CompactItem, BindingValue>(this.GetCompact), delegate(CompactItem item, BindingValue value)
		{
			// Convert.ChangeType accepts numbers or "True"/"False" strings for the flag; other
			// values throw.
			item.Compact = (bool)Convert.ChangeType(value.abdk(), typeof(bool));
		});
	}

	private BindingValue GetCompact(CompactItem item)
	{
		return CompactFlagBinding.fazb(item.Compact);
	}
}
