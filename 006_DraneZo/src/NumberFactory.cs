/*
 * A numeric value that normalizes its payload: integral doubles become int or long, other doubles
 * stay double, and ints stay int. Instances come only from Create, which passes each new object
 * through a shared static PermissionGate and casts the result back. As ITimingValues it reports a
 * default index of 0 and is always ready; SetLevel does nothing, and the number is read as a
 * double scale or an int slot. Two nested resolvers convert parsed values. One passes numbers
 * through and turns other raw values into numbers. The other rounds to a positive integer.
 */
using System;

internal sealed class NumberFactory : Value2, ITimingValues
{
	private object number;

	private static PermissionGate gate = new PermissionGate();

	public static NumberFactory Create(double value)
	{
		return (NumberFactory)gate.Filter(new NumberFactory(value));
	}

	public static NumberFactory Create(int value)
	{
		return (NumberFactory)gate.Filter(new NumberFactory(value));
	}

	private NumberFactory(double value)
	{
		// A double with no fraction is stored as an int, or as a long from int.MaxValue up or below
		// int.MinValue; for
		// example 3.0 is kept as int 3 and 3.5 stays a double.
		if (value == Math.Floor(value))
		{
			if (value >= -2147483648.0 && value < 2147483647.0)
			{
				number = (int)value;
			}
			else
			{
				number = (long)value;
			}
		}
		else
		{
			number = value;
		}
	}

	private NumberFactory(int value)
	{
		number = value;
	}

	public int GetDefaultIndex()
	{
		return 0;
	}

	public double MeasureScale()
	{
		return Convert.ToDouble(number);
	}

	public double MeasureScale(Argument2 argument)
	{
		return MeasureScale();
	}

	public int GetSlot()
	{
		// Unboxes the payload straight to int, so it works only when the number was stored as an
		// int; a long or double payload throws InvalidCastException.
		return (int)number;
	}

	public int GetSlot(Argument2 argument)
	{
		return GetSlot();
	}

	public bool IsReady()
	{
		return true;
	}

	public override object GetRawValue()
	{
		return number;
	}

	public override object GetBoxedValue()
	{
		return number;
	}

	public override ITimingValues AsValue()
	{
		return this;
	}

	public override BlockValue ToFormatted()
	{
		return Defaults.CreateBlock(MeasureScale(), StringDecoder2.GetString(1580723008));
	}

	public override System.Drawing.Color GetColor(DocumentContext2 context)
	{
		return System.Drawing.Color.Black;
	}

	public void SetLevel(int level)
	{
	}

	public override bool Equals(object other)
	{
		if (this == other)
		{
			return true;
		}
		if (!(other is NumberFactory otherNumber))
		{
			return false;
		}
		return EqualityHelper.ObjectsEqual(number, otherNumber.number);
	}

	public override int GetHashCode()
	{
		return number.GetHashCode();
	}

	public override string ToString()
	{
		// Doubles print with the invariant culture, so 3.5 gives "3.5" in any locale; int and long
		// payloads use the base ToString.
		if (number is double num)
		{
			return num.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
		return base.ToString();
	}

	public override int GetCount()
	{
		return base.GetCount();
	}

	internal class GraphicsStateBase : ResolverNode
	{
		public override Value2 ApplyResult(Value2 input, ParseContext context, TreeNodeBase node)
		{
			// Numeric input is returned unchanged, and interned keys are wrapped by CutWrapper
			// rather than converted.
			if (input is NumberFactory)
			{
				return input;
			}
			if (input is InternedKey)
			{
				return CutWrapper.Wrap(input);
			}
			object obj = input.GetRawValue();
			if (obj != null)
			{
				// Unboxes the raw value as a double, so a non-null raw value must be a boxed
				// double here; a null one goes to AdjustResult.
				return NumberFactory.Create((double)obj);
			}
			return AdjustResult(input, context, node);
		}

		public override object Clone()
		{
			return MemberwiseClone();
		}
	}

	internal sealed class PositiveIntegerResolver : ResolverNode
	{
		public override Value2 ApplyResult(Value2 input, ParseContext context, TreeNodeBase node)
		{
			if (input is InternedKey)
			{
				return CutWrapper.Wrap(input);
			}
			object obj = input.GetRawValue();
			if (obj != null)
			{
				// Rounds via float with round-half-to-even and then clamps to at least 1. For
				// example, 2.6 gives 3, 2.5 gives 2, and 0.4 or -5 give 1.
				int num = (int)Math.Round(Convert.ToSingle(obj));
				if (num <= 0)
				{
					num = 1;
				}
				return NumberFactory.Create(num);
			}
			return AdjustResult(input, context, node);
		}
	}
}
