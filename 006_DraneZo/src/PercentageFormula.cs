using System;

/// <summary>
/// Evaluates a size expression that may be an absolute value or a percentage of a property of the target element.
/// </summary>
/// <seealso cref="ModelBase" />
internal sealed class PercentageFormula : ModelBase
{
	/// <summary>
	/// Initializes a new instance of the <see cref="PercentageFormula"/> class.
	/// </summary>
	/// <param name="expression">The expression to evaluate.</param>
	/// <param name="element">The target element.</param>
	public PercentageFormula(string expression, ReportElement element)
	{
		eqwd = expression;
		
		target = element;
		
		key = StringDecoder2.GetString(1580684730);
		
		isEnabled = true;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	/// <summary>
	/// Computes the value of the expression.
	/// </summary>
	public override void Evaluate()
	{
		eqwe = key;

		if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
		{
			eqwe = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580719325));
		}

		// A percentage is applied to the numeric property of the target.
		if (eqwd.EndsWith(StringDecoder2.GetString(1580711229)))
		{
			int percent = Convert.ToInt32(eqwd.Replace(StringDecoder2.GetString(1580711229), string.Empty).Trim());

			string val = MarkupLoader.GetPropertyText(target, StringDecoder2.GetString(1580719325));
			if (UtilityHelpers.HasLength(val))
			{
				if (MarkupLoader.IsNumeric(val))
				{
					eqwe = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(val) *
						(Convert.ToDecimal(percent) / Convert.ToDecimal(100)))));
				}
			}
		}

		if (MarkupLoader.IsNumeric(eqwd))
		{
			eqwe = Convert.ToString(UnitParser.ParseLength(StringDecoder2.GetString(1580719325), eqwd));
		}
	}
}
