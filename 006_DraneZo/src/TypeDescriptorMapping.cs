/*
 * Exposes a TypeReference to the binding layer with four named constant values, two read-only
 * string properties and one callable member. It overrides ElementName but not ElementNamespace.
 */
using System;
using System.Runtime.CompilerServices;
internal sealed class TypeDescriptorMapping : BindingBase<TypeReference>
{
	[SpecialName]
	public override string ElementName()
	{
		return StringTable.xmn(-74641810);
	}

	protected override void RegisterProperties(BindingContext<TypeReference>.PropertyBuilder builder)
	{
		// The values 1, 2, 4 and 8 each set a single distinct bit, so any combination of them adds
		// up to a unique number.
		builder.fazj(StringTable.xmn(-74645095), bokn(1.0));
		builder.fazj(StringTable.xmn(-74645062), bokn(2.0));
		builder.fazj(StringTable.xmn(-74645087), bokn(4.0));
		builder.fazj(StringTable.xmn(-74645048), bokn(8.0));
		builder.fazh(StringTable.xmn(-74645006), ValueKind.ReadOnly, GetTypeName, null);
		builder.fazh(StringTable.xmn(-74645011), ValueKind.ReadOnly, GetTypeNamespace, null);
		builder.fazg(StringTable.xmn(-74616825), InvokeTypeCheck);
	}

	private BindingValue GetTypeName(TypeReference reference)
	{
		return fazb(reference.TypeName);
	}

	private BindingValue GetTypeNamespace(TypeReference reference)
	{
		return fazb(reference.TypeNamespace);
	}

	private BindingValue InvokeTypeCheck(TypeReference reference, BindingValue[] args)
	{
		string text = (string)args[0].abcg();
		string text2 = (string)args[1].abcg();
		// The third argument becomes a ulong, so a negative number throws OverflowException, and
		// all three arguments must be present.
		ulong num = (ulong)Convert.ChangeType(args[2].abcg(), typeof(ulong));
		return fazb(reference.bzof(text, text2, num));
	}
}
