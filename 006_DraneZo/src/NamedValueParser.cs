/*
 * ComputeValue accepts only measurements whose GetInt16 is 35 and looks up the lowercased label in
 * the subclass's GetKeywords registry. It throws an ident error for an unknown label and a short
 * error for any other measurement.
 */
using System;

internal abstract class NamedValueParser : PropertyHandlerBase
{
	public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
	{
		if (measurement.GetInt16() == 35)
		{
			string text = measurement.GetLabel().ToLowerInvariant();
			CssValue3 value = this.GetKeywords().Find(text);
			if (value != null)
			{
				return value;
			}
			throw PropertyHandlerBase.CreateIdent(measurement.GetLabel());
		}
		throw PropertyHandlerBase.CreateShort(measurement.GetInt16());
	}

	public abstract Registry2<CssValue3> GetKeywords();
}
