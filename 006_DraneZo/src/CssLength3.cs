/*
 * Represents a CSS number paired with a unit code. It serializes as the number followed by a unit
 * suffix looked up by that code. Two lengths compare equal when both the unit and the value match.
 * The value is read-only: setting CSSText throws.
 */
using System;
using System.Collections.Generic;

internal sealed class CssLength3 : NotSupportedWriter
{
	internal CssLength3(float value, ushort unitType) : base(unitType)
	{
		this.value = value;
		this.unitType = unitType;
	}

	public static CssLength3 Create(float value, ushort unitType)
	{
		return new CssLength3(value, unitType);
	}

	public override string CSSText
	{
		get
		{
			// The value is formatted with StyleEngine.eiou. Codes 1 and 18 map to empty suffixes,
			// so 1.5 with code 1 prints as "1.5". A code missing from UnitNames throws
			// KeyNotFoundException.
			return this.value.ToString(StyleEngine.eiou) + CssLength3.UnitNames[(int)this.unitType];
		}
		set
		{
			ThrowHelper.ThrowError15();
		}
	}

	protected override bool IsEqualTo(CssValue3 other)
	{
		CssLength3 length = other as CssLength3;
		if (length == null)
		{
			return false;
		}
		if (this == length)
		{
			return true;
		}
		// float.Equals is used here, so two NaN values count as equal.
		return base.PrimitiveType.Equals(length.PrimitiveType) && this.value.Equals(length.value);
	}

	public override float GetFloatValue(ushort unit)
	{
		// The requested unit is ignored and the stored number is returned unconverted.
		return this.value;
	}

	private float value;

	private ushort unitType;

	/// <summary>
	/// Keys 1–20 and 28–34 are present. Codes 21–27 have no entry.
	/// </summary>
	protected static readonly Dictionary<int, string> UnitNames = new Dictionary<int, string>
	{
		{
			1,
			string.Empty
		},
		{
			2,
			StringDecoder2.GetString(1580711229)
		},
		{
			3,
			StringDecoder2.GetString(1580722358)
		},
		{
			4,
			StringDecoder2.GetString(1580723017)
		},
		{
			5,
			StringDecoder2.GetString(1580723008)
		},
		{
			6,
			StringDecoder2.GetString(1580723026)
		},
		{
			7,
			StringDecoder2.GetString(1580723045)
		},
		{
			8,
			StringDecoder2.GetString(1580723035)
		},
		{
			9,
			StringDecoder2.GetString(1580709982)
		},
		{
			10,
			StringDecoder2.GetString(1580723068)
		},
		{
			11,
			StringDecoder2.GetString(1580381897)
		},
		{
			12,
			StringDecoder2.GetString(1580381891)
		},
		{
			13,
			StringDecoder2.GetString(1580381909)
		},
		{
			14,
			StringDecoder2.GetString(1580631816)
		},
		{
			15,
			StringDecoder2.GetString(1580565707)
		},
		{
			16,
			StringDecoder2.GetString(1580381934)
		},
		{
			17,
			StringDecoder2.GetString(1580381921)
		},
		{
			18,
			string.Empty
		},
		{
			19,
			StringDecoder2.GetString(1580381947)
		},
		{
			20,
			StringDecoder2.GetString(1580605910)
		},
		{
			28,
			StringDecoder2.GetString(1580381737)
		},
		{
			29,
			StringDecoder2.GetString(1580381731)
		},
		{
			30,
			StringDecoder2.GetString(1580381748)
		},
		{
			31,
			StringDecoder2.GetString(1580381837)
		},
		{
			32,
			StringDecoder2.GetString(1580381828)
		},
		{
			33,
			StringDecoder2.GetString(1580381855)
		},
		{
			34,
			StringDecoder2.GetString(1580381840)
		}
	};
}
