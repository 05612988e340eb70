/*
 * Exposes LabelItem to scripts, with four names registered as readable and writable. Create reads
 * the item's value, primary or secondary through ResolveByName, or stores b[0] as a string into
 * one of them and then passes on to base.Create. Any other name raises ScriptException.
 */
using System;

internal sealed class AccessorMethodBinding : FieldCollector2
{
	private static readonly Type accessorClrType;

	static AccessorMethodBinding()
	{
		accessorClrType = typeof(LabelItem);
	}

	public override void DefineInitialProperties()
	{
		Set(StringDecoder2.GetString(1579561168), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580374556), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580917849), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580704460), AccessFlags.Read | AccessFlags.Write);
	}

	public override Type ComponentType => accessorClrType;

	protected override Type ParentType => FieldKindRegistry.BaseType;

	protected override Operand Create(string text, Operand a, Operand[] b)
	{
		LabelItem obj = (LabelItem)a.GetValue();
		// Getter branches return early, so only the setter branches reach base.Create. Two
		// different names both read GetValue, and two others both write SetValue; b[0] is read
		// without checking its length.
		if (text == StringDecoder2.GetString(1579561184))
		{
			return ResolveByName(obj.GetValue());
		}
		if (text == StringDecoder2.GetString(1579561112))
		{
			return ResolveByName(obj.GetPrimary());
		}
		if (text == StringDecoder2.GetString(1579561148))
		{
			return ResolveByName(obj.GetSecondary());
		}
		if (text == StringDecoder2.GetString(1581204329))
		{
			return ResolveByName(obj.GetValue());
		}
		if (text == StringDecoder2.GetString(1579561100) || text == StringDecoder2.GetString(1581204345))
		{
			obj.SetValue(b[0].ToString());
		}
		else if (text == StringDecoder2.GetString(1579561134))
		{
			obj.SetPrimary(b[0].ToString());
		}
		else if (text == StringDecoder2.GetString(1579561806))
		{
			obj.SetSecondary(b[0].ToString());
		}
		else
		{
			throw new ScriptException(StringDecoder2.GetString(1579561816));
		}
		return base.Create(text, a, b);
	}
}
