/*
 * Keeps a fixed table of five named double constants and resolves its stored name to an eva
 * holding the matching value as a float.
 */
using System.Collections.Generic;

internal sealed class ConstantExpression : rdo
{
	public static readonly Dictionary<string, double> Constants = new Dictionary<string, double>
	{
		{
			StringTable.bcuv(515902584),
			System.Math.PI
		},
		{
			StringTable.bcuv(516133801),
			2.718281828459045
		},
		{
			StringTable.bcuv(516152071),
			double.PositiveInfinity
		},
		{
			StringTable.bcuv(516201219),
			double.NegativeInfinity
		},
		{
			StringTable.bcuv(516201235),
			double.NaN
		}
	};

	private string valueText;

	public override string CSSText
	{
		get
		{
			return GetValueText();
		}
		set
		{
			// CSSText can only be read; any assignment throws NotSupportedException.
			throw new System.NotSupportedException();
		}
	}

	internal string GetValueText()
	{
		return valueText;
	}

	internal void SetValueText(string value)
	{
		valueText = value;
	}

	public ConstantExpression(string valueText)
		: base(1)
	{
		SetValueText(valueText);
	}

	public override rdo Resolve(aec context, fnn options)
	{
		Dictionary<string, double> dictionary = Constants;
		string key = GetValueText();
		// The indexer throws KeyNotFoundException for text that is not a table key, and the float
		// cast rounds values such as PI to float precision.
		return new eva((float)dictionary[key], 1);
	}
}
