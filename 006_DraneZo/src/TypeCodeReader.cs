/*
 * Turns a measurement into a CSS value by its type code. Codes 24 and 36 keep the label raw, and
 * 35 looks up the lowercased label in the registry. Code 41 defers to the subclass, and any other
 * code throws.
 */
using System;
using System.Runtime.CompilerServices;
internal abstract class TypeCodeReader : NamedValueParser
{
	protected abstract CssValue3 ReadTyped(IMeasurement measurement, StyleEngine engine);

	public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
	{
		switch (measurement.GetInt16())
		{
		case 24:
		case 36:
			return new RawCssValue(measurement.GetLabel());
		case 35:
			{
				CssValue3 value = GetRegistry().Find(measurement.GetLabel().ToLowerInvariant());
				if (value == null)
				{
					// An unknown identifier throws instead of returning null.
					throw PropertyHandlerBase.CreateIdent(measurement.GetLabel());
				}
				return value;
			}
		case 41:
			return ReadTyped(measurement, engine);
		default:
			throw CharUtils.InvalidValue(measurement.GetInt16());
		}
	}
}
