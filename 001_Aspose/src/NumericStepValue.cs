/*
 * Generates the successive values of a stepped fill series. ParseInto classifies a text as plain
 * text, a number, or a text prefix followed by trailing digits. ComputeStep chooses the step size
 * from that kind and value. Each NextValue call then adds or subtracts the step in place, or
 * defers to Accumulator when one is set.
 */
using System;
using Aspose.Cells;

#nullable disable

internal sealed class NumericStepValue
{
	internal FillItemKind Kind;

	internal Accumulator Accumulator;

	internal double Step;

	internal string Prefix;

	internal double Value;

	internal Cell Cell;

	internal CellArea Area;

	internal bool Descending;

	internal int StepCount = 1;

	internal NumericStepValue(bool descending)
	{
		Area = CellArea.cblj;
		Descending = descending;
		Kind = FillItemKind.DateTime;
	}

	/// <summary>
	/// For a fractional Number the step is ten to the minus number of decimals in the formatted
	/// text. For example, 2.25 formats as "2.25", the point is at index 1, decimals is 2, and the
	/// step is 0.01.
	/// </summary>
	internal void ComputeStep()
	{
		switch (Kind)
		{
		case FillItemKind.TextNumber:
			Step = 1.0;
			break;
		case FillItemKind.DateTime:
			if (Value == (int)Value)
			{
				Step = 1.0;
				break;
			}
			Step = 0.041666666666666664;
			break;
		case FillItemKind.Number:
		{
			if (Value == (int)Value)
			{
				Step = 1.0;
				break;
			}
			string text = NumberFormatter.apeg(Value);
			int pointIndex = text.IndexOf('.');
			int decimals = text.Length - pointIndex - 1;
			Step = 1.0;
			for (int i = 0; i < decimals; i++)
			{
				Step /= 10.0;
			}
			break;
		}
		}
	}

	/// <summary>
	/// Walks backward over trailing ASCII digits. "Item12" stops at index 3, giving prefix "Item"
	/// and value 12, and "42" gives a Number. "abc" and the empty string leave index equal to
	/// Length - 1, giving Text.
	/// </summary>
	internal static NumericStepValue ParseInto(NumericStepValue target, string text)
	{
		if (text == null)
		{
			return null;
		}
		char[] chars = text.ToCharArray();
		int index = chars.Length - 1;
		bool isDigit = true;
		for (; index >= 0; index--)
		{
			switch (chars[index])
			{
			default:
				isDigit = false;
				break;
			case '0':
				break;
			case '1':
				break;
			case '2':
				break;
			case '3':
				break;
			case '4':
				break;
			case '5':
				break;
			case '6':
				break;
			case '7':
				break;
			case '8':
				break;
			case '9':
				break;
			}
			if (!isDigit)
			{
				break;
			}
		}
		if (index == chars.Length - 1)
		{
			target.Kind = FillItemKind.Text;
			target.Prefix = text;
		}
		else if (index == -1)
		{
			target.Kind = FillItemKind.Number;
			target.Value = NumberFormatter.aped(text);
		}
		else
		{
			target.Kind = FillItemKind.TextNumber;
			target.Prefix = text.Substring(0, index + 1);
			string digits = text.Substring(index + 1);
			target.Value = NumberFormatter.aped(digits);
		}
		return target;
	}

	/// <summary>
	/// Value is updated in place, so each call continues from the previous one. Prefix "Item" with
	/// value 12 and step 1 yields "Item13", then "Item14". Text kind yields null.
	/// </summary>
	internal object NextValue()
	{
		if (Accumulator != null)
		{
			return Accumulator.NextValue(this);
		}
		return Kind switch
		{
			FillItemKind.DateTime => Value += (Descending ? (0.0 - Step) : Step), 
			FillItemKind.TextNumber => Prefix + (Value += (Descending ? (0.0 - Step) : Step)).ToString(), 
			FillItemKind.Number => Value += (Descending ? (0.0 - Step) : Step), 
			_ => null, 
		};
	}
}
