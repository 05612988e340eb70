/*
 * Splits a shorthand value into tokens and sorts each token into color, style and width candidate
 * lists. The sorting uses the token's Int16 type code and, for keywords, the keyword registries of
 * the three longhand properties fetched from the StyleEngine.
 */
using System.Collections.Generic;

internal sealed class ColorSpaceGrouper : DependencyResolver
{
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580726121);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Border;
	}

	public override bool IsInherited()
	{
		return false;
	}

	public override List<string> GetDependencyKeys()
	{
		List<string> validValues = new List<string>();
		validValues.Add(StringDecoder2.GetString(1580692139));
		validValues.Add(StringDecoder2.GetString(1580692076));
		validValues.Add(StringDecoder2.GetString(1580692241));
		return validValues;
	}

	public override List<string> GetRootKeys()
	{
		return new List<string>();
	}

	protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value)
	{
		// These casts require the engine to return a NamedValueParser for color and style and a
		// ResolverBase4 for width; any other type throws InvalidCastException.
		Registry2<CssValue3> colorKeywords = ((NamedValueParser)engine.GetProperty(ValueKind2.BorderColor)).GetKeywords();
		Registry2<CssValue3> styleKeywords = ((NamedValueParser)engine.GetProperty(ValueKind2.BorderStyle)).GetKeywords();
		Registry2<CssValue3> widthKeywords = ((ResolverBase4)engine.GetProperty(ValueKind2.BorderWidth)).GetKeywords();
		List<IMeasurement> colorValues = new List<IMeasurement>();
		List<IMeasurement> styleValues = new List<IMeasurement>();
		List<IMeasurement> widthValues = new List<IMeasurement>();
		foreach (IMeasurement v in TokenSplitter.Split(value))
		{
			short vType = v.GetInt16();
			// A token whose code matches no case below is dropped.
			switch (vType)
			{
				// Codes 12 and 51 go into all three lists, so such a token is offered to every
				// longhand.
				case 12:
				case 51:
					colorValues.Add(v);
					styleValues.Add(v);
					widthValues.Add(v);
					break;
				case 35:
					// The label is lowercased before lookup and may land in several lists, one, or
					// none, depending on which registries hold it.
					string keyword = v.GetLabel().ToLowerInvariant();
					if (colorKeywords.Find(keyword) != null)
						colorValues.Add(v);
					if (styleKeywords.Find(keyword) != null)
						styleValues.Add(v);
					if (widthKeywords.Find(keyword) != null)
						widthValues.Add(v);
					break;
				case 27:
				case 50:
					colorValues.Add(v);
					break;
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
				case 23:
				case 66:
					widthValues.Add(v);
					break;
			}
		}
		// Every key is added even when its list is empty, so callers always see all three entries.
		Dictionary<string, IList<IMeasurement>> result = new Dictionary<string, IList<IMeasurement>>();
		result.Add(StringDecoder2.GetString(1580692241), colorValues);
		result.Add(StringDecoder2.GetString(1580692076), styleValues);
		result.Add(StringDecoder2.GetString(1580692139), widthValues);
		return result;
	}
}
