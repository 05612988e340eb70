/*
 * Holds raw text for a report element and turns it into display text on Update.
 */
using System;

internal sealed class NumericCell : ModelBase
{
	public NumericCell(string d, ReportElement t)
	{
		this.rawText = d;
		this.target = t;
		this.isActive = true;
	}

	/// <summary>
	/// Starts from a fixed default and replaces it when the raw text parses as an integer. When the
	/// raw text equals one particular marker, it reads an attribute of the target's context, which
	/// wins if it parses too. The parser returns int.MinValue to mean failure.
	/// </summary>
	public override void Update()
	{
		this.displayText = StringDecoder2.GetString(1580708995);
		if (ValueConverter5.ParseIntegerRounded(this.rawText) != int.MinValue)
		{
			this.displayText = Convert.ToString(Convert.ToInt32(this.rawText));
		}
		string text = string.Empty;
		if (this.rawText.Equals(StringDecoder2.GetString(1580722336)))
		{
			text = MarkupLoader.GetAttributeValue(this.target.context, StringDecoder2.GetString(1580656061));
		}
		if (UtilityHelpers.HasLength(text) && ValueConverter5.ParseIntegerRounded(text) != int.MinValue)
		{
			this.displayText = Convert.ToString(Convert.ToInt32(text));
		}
	}

	public override void __nf63639a1497252807e5ada94(ReportElement fc)
	{
	}
}
