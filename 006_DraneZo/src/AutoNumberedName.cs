/*
 * Resolves a style value in Prepare: a raw value equal to a fixed marker string is first replaced
 * by the target context's attribute under the subclass's default name, and a numeric result is
 * then parsed as a length into resolvedValue, which otherwise stays unchanged.
 */
using System;

internal abstract class AutoNumberedName : NoOpVisitor
{
	///
	/// Constructor.
	///
	public AutoNumberedName(string styleName, ReportElement options)
	{
		this.rawValue = styleName;
		this.target = options;
	}

	public override void Prepare()
	{
		if (this.rawValue.Equals(StringDecoder2.GetString(1580722336)))
		{
			this.rawValue = MarkupLoader.GetAttributeValue(this.target.context, GetDefaultName());
		}
		if (MarkupLoader.IsNumeric(this.rawValue))
		{
			this.resolvedValue = UnitParser.ParseLength(this.GetDefaultName(), this.rawValue).ToString();
		}
	}

	protected abstract System.String GetDefaultName();
}
