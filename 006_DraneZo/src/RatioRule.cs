/*
 * Checks one style property against a band of 5 to 12 percent. A percentage is used directly and a
 * fraction is scaled by 100. Any other unit is divided by a second reference property, with both
 * converted to pixels when their units differ.
 */
using System.Text;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;


internal sealed class RatioRule : RuleBase
{
	public RatioRule()
		: base(ResourceStrings.GetString(1336688907), ResourceStrings.GetString(1336934350))
	{
		AddProperty(ResourceStrings.GetString(1336688944));
	}

	protected override bool Evaluate(ICssStyleDeclaration style)
	{
		CssValue value = style.GetPropertyCssValue(ResourceStrings.GetString(1336934350));
		// A missing property makes the rule pass.
		if (value == null)
		{
			return true;
		}
		RuleOperand operand = (RuleOperand)value;
		RuleOperand reference = (RuleOperand)style.GetPropertyCssValue(ResourceStrings.GetString(1336932373));
		double amount = operand.GetFloatValue(operand.PrimitiveType);
		// The reference value is only needed in the final branch; a null reference leaves it at 0.
		double referenceAmount = (object)reference == null ? 0d : reference.GetFloatValue(reference.PrimitiveType);
		double percent;
		if (operand.PrimitiveType == 2)
		{
			percent = amount;
		}
		else if (operand.PrimitiveType == 3)
		{
			// A fraction such as 0.08 becomes 8 percent.
			percent = amount * 100d;
		}
		else
		{
			// Converting to pixels puts both values in one unit before dividing. For example, 6
			// against 60 gives 10 percent, which passes.
			if (reference.PrimitiveType != operand.PrimitiveType)
			{
				amount = ValueConverter2.ToUnit(operand, UnitKind.Pixel);
				referenceAmount = ValueConverter2.ToUnit(reference, UnitKind.Pixel);
			}
			percent = amount / referenceAmount * 100d;
		}
		return percent >= 5d && percent <= 12d;
	}
}
