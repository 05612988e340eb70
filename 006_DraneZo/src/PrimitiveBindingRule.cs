/*
 * A declaration matches when /DA is absent, or when it is a primitive value of type 2.
 */
using System;
internal sealed class PrimitiveBindingRule : StyleRuleCollector
{
	protected override bool Matches(ICssStyleDeclaration declaration)
	{
		CssValue3 value = declaration.GetPropertyCssValue("/DA");
		if (value != null)
		{
			return value is CssPrimitiveValue && ((CssPrimitiveValue)value).PrimitiveType == 2;
		}
		return true;
	}

	public PrimitiveBindingRule()
		: base("/Type", "/Annot")
	{
		SetTitle("/Subtype");
	}
}
