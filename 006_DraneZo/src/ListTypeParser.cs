/*
 * Parses a list of color values for a non-inherited property whose initial value is a one-item
 * list holding CurrentColor. ComputeValue walks a chain of IMeasurement tokens through Floor,
 * alternating item tokens with kind-0 separator tokens, and throws on any token of the wrong kind.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ListTypeParser : PropertyHandlerBase
{
	[SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580381236);
	}

	[SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.ListType;
	}

	[SpecialName]
	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return new CssValueList(true, new CssValue3[] { ValueCatalog.Palette.CurrentColor });
	}

	public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
	{
		List<CssValue3> list = new List<CssValue3>();
		while (true)
		{
			// Only kind-35 tokens are accepted as items; any other kind throws with that kind.
			if (measurement.GetInt16() == 35)
			{
				string text = measurement.GetLabel().ToLowerInvariant();
				// This keyword must stand alone: it throws after earlier items or when any token
				// follows it, and otherwise yields a list holding only None.
				if (text == StringDecoder2.GetString(1580699529))
				{
					if (list.Count != 0)
					{
						throw PropertyHandlerBase.CreateIdent(measurement.GetLabel());
					}
					if (measurement.Floor() != null)
					{
						throw PropertyHandlerBase.CreateIdent(measurement.Floor().GetLabel());
					}
					list.Add(ValueCatalog.Palette.None);
					return new CssValueList(true, list);
				}
				// One keyword maps to CurrentColor; every other label goes through
				// ColorParser.Parse.
				if (text == StringDecoder2.GetString(1580467970))
				{
					list.Add(ValueCatalog.Palette.CurrentColor);
				}
				else
				{
					list.Add((CssValue3)ColorParser.Parse(measurement.GetLabel()));
				}
			}
			else
			{
				throw PropertyHandlerBase.CreateShort(measurement.GetInt16());
			}
			measurement = measurement.Floor();
			if (measurement == null)
			{
				break;
			}
			// A separator must come between items, and the list may not end on one: an item, a
			// separator and then nothing throws with the separator's kind.
			if (measurement.GetInt16() != 0)
			{
				throw PropertyHandlerBase.CreateShort(measurement.GetInt16());
			}
			IMeasurement separator = measurement;
			measurement = measurement.Floor();
			if (measurement == null)
			{
				throw PropertyHandlerBase.CreateShort(separator.GetInt16());
			}
		}
		return new CssValueList(true, list);
	}
}
