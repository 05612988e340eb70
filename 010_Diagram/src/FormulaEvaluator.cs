/*
 * Evaluates a parsed expression tree to a NumericInterval, which holds either a single value or a
 * start and end pair. A number becomes a single value, and text on its own is refused. Named
 * functions are matched by their upper-cased name, and their arguments are evaluated recursively
 * through Evaluate. The geometry functions look up GeomValue entries by name in the dictionary
 * given at construction. They return either a geometry's length or a point along it, with the
 * point packed as a range whose start is X and whose end is Y.
 */
using System;
using System.Collections.Generic;

internal sealed class FormulaEvaluator
{
	private readonly Dictionary<string, GeomValue> geometries;

	public FormulaEvaluator(Dictionary<string, GeomValue> geometries)
	{
		this.geometries = geometries;
	}

	public NumericInterval Evaluate(ConstantBase expression)
	{
		if (expression is DoubleValueHolder)
		{
			return NumericInterval.FromValue(((DoubleValueHolder)expression).Value);
		}
		if (expression is TextHolder)
		{
			throw new NotSupportedException(StringTable.GetString2(-231363135) + ((TextHolder)expression).Text + StringTable.GetString2(-231363117));
		}
		if (expression is NamedGroup)
		{
			return this.EvaluateFunction((NamedGroup)expression);
		}
		throw new NotSupportedException(StringTable.GetString2(-231363511) + expression.GetType().Name + StringTable.GetString2(-231363547));
	}

	private NumericInterval EvaluateFunction(NamedGroup function)
	{
		// The name is upper-cased, so function matching ignores case. Each branch checks its
		// argument count before evaluating anything.
		string value = function.text.ToUpper();
		if (StringTable.GetString2(-231447534).Equals(value))
		{
			CheckArgumentCount(function, 1, 1);
			// The single argument's result is passed through unchanged.
			return this.Evaluate(function.children[0]);
		}
		if (StringTable.GetString2(-231448230).Equals(value))
		{
			CheckArgumentCount(function, 1, 1);
			NumericInterval interval = this.Evaluate(function.children[0]);
			// Takes the start of a range, or the plain value when the result is not a range. For
			// example, the range 3..7 gives 3.
			if (interval.IsRange)
			{
				return NumericInterval.FromValue(interval.RangeStart);
			}
			return NumericInterval.FromValue(interval.SingleValue);
		}
		if (StringTable.GetString2(-231448275).Equals(value))
		{
			CheckArgumentCount(function, 1, 1);
			NumericInterval interval2 = this.Evaluate(function.children[0]);
			// Same rule using the end of the range, so 3..7 gives 7.
			if (interval2.IsRange)
			{
				return NumericInterval.FromValue(interval2.RangeEnd);
			}
			return NumericInterval.FromValue(interval2.SingleValue);
		}
		if (StringTable.GetString2(-231465939).Equals(value))
		{
			// Takes two to four arguments: a geometry name as literal text, a distance, an
			// optional offset and an optional segment index. The offset and segment both default
			// to 0.
			CheckArgumentCount(function, 2, 4);
			string name = GetTextArgument(function.children[0]);
			double distance = GetSingleValue(this.Evaluate(function.children[1]));
			double offset = (function.children.Count > 2) ? GetSingleValue(this.Evaluate(function.children[2])) : 0.0;
			// Math.Round uses banker's rounding, so 2.6 gives 3 but 2.5 gives 2.
			int segment = (function.children.Count > 3) ? ((int)Math.Round(GetSingleValue(this.Evaluate(function.children[3])))) : 0;
			Point2D2 point = PolylineMath.GetPointAtDistanceWithOffset(this.GetGeometry(name), distance, segment, offset);
			// X and Y travel as the start and end of the range. Wrapping this call in the start or
			// end function above therefore extracts X or Y.
			return NumericInterval.FromRange(point.X, point.Y);
		}
		if (StringTable.GetString2(-231465870).Equals(value))
		{
			CheckArgumentCount(function, 1, 1);
			return NumericInterval.FromValue(this.GetGeometry(GetTextArgument(function.children[0])).Length);
		}
		throw new NotSupportedException(StringTable.GetString2(-231363522) + function.text + StringTable.GetString2(-231363581));
	}

	/// <summary>
	/// A missing name throws InvalidOperationException with a message that includes the name.
	/// </summary>
	private GeomValue GetGeometry(string name)
	{
		if (!this.geometries.ContainsKey(name))
		{
			throw new InvalidOperationException(StringTable.GetString2(-231363359) + name + StringTable.GetString2(-231363343));
		}
		return this.geometries[name];
	}

	/// <summary>
	/// Both limits are inclusive: with min 2 and max 4, a call with 2, 3 or 4 children is accepted.
	/// </summary>
	private static void CheckArgumentCount(NamedGroup function, int min, int max)
	{
		if (function.children.Count < min || function.children.Count > max)
		{
			throw new InvalidOperationException(StringTable.GetString2(-231363368) + function.text + StringTable.GetString2(-231363416) + min + StringTable.GetString2(-231363408) + max + StringTable.GetString2(-231363452) + function.children.Count + StringTable.GetString2(-231416409));
		}
	}

	/// <summary>
	/// Only a literal text node is accepted. A nested function is refused even if it would produce
	/// text.
	/// </summary>
	private static string GetTextArgument(ConstantBase expression)
	{
		if (expression is TextHolder)
		{
			return ((TextHolder)expression).Text;
		}
		throw new NotSupportedException(StringTable.GetString2(-231363731));
	}

	/// <summary>
	/// Distance, offset and segment must each be a single value, so a point pair passed in their
	/// place throws.
	/// </summary>
	private static double GetSingleValue(NumericInterval interval)
	{
		if (interval.IsRange)
		{
			throw new InvalidOperationException(StringTable.GetString2(-231363780));
		}
		return interval.SingleValue;
	}
}
