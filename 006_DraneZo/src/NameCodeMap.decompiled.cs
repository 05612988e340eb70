/*
 * Converts between names and ushort codes through a name dictionary that subclasses supply,
 * wrapping codes in BlendMode5.
 */
using System;
using System.Collections.Generic;

internal abstract class NameCodeMap : ConverterBase4<BlendMode5, ushort>
{
	protected abstract Dictionary<string, ushort> GetNameMap();

	/// <summary>
	/// A null, empty or unknown name falls back to the default name's code, so the default name
	/// must be a key in the map.
	/// </summary>
	internal override BlendMode5 LookupByName(string A_0)
	{
		if (string.IsNullOrEmpty(A_0))
		{
			A_0 = GetDefaultValue();
		}
		return Convert(GetNameMap().ContainsKey(A_0) ? GetNameMap()[A_0] : GetNameMap()[GetDefaultValue()]);
	}

	protected override BlendMode5 Create(ushort A_0, Func<ushort, ushort> A_1)
	{
		return new BlendMode5(A_0, A_1);
	}

	protected override void ApplyValue(BlendMode5 A_0)
	{
		GetTypedValue().BaseVal = A_0.BaseVal;
	}

	/// <summary>
	/// A code of 0, or a code no name maps to, yields an empty string. When several names share a
	/// code, the first one met while enumerating the dictionary wins.
	/// </summary>
	protected override string GetNameForValue(TextState2 A_0)
	{
		ushort baseVal = GetTypedValue().BaseVal;
		string text = string.Empty;
		if (baseVal != 0)
		{
			foreach (var (result, num) in GetNameMap())
			{
				if (num == baseVal)
				{
					text = result;
					break;
				}
			}
		}
		return text;
	}
}
