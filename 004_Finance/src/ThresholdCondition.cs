/*
 * Holds a ComparisonOperator and a double threshold and tests values against them; EvaluateObject
 * takes a value's TypeCode and passes both on to EvaluateTyped.
 */
using System;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class ThresholdCondition
{
	internal ThresholdCondition(ComparisonOperator comparison, double threshold)
	{
		this.comparison = comparison;
		this.threshold = threshold;
	}

	internal bool Evaluate(double value)
	{
		switch (this.comparison)
		{
		case ComparisonOperator.Equal:
			// Comparisons are exact on doubles, with no tolerance.
			return value == this.threshold;
		case ComparisonOperator.NotEqual:
			return value != this.threshold;
		case ComparisonOperator.GreaterThan:
			return value > this.threshold;
		case ComparisonOperator.GreaterOrEqual:
			return value >= this.threshold;
		case ComparisonOperator.LessThan:
			return value < this.threshold;
		case ComparisonOperator.LessOrEqual:
			return value <= this.threshold;
		// An operator outside the six handled cases yields false.
		default:
			return false;
		}
	}

	internal bool EvaluateTyped(TypeCode typeCode, object value, bool dateOption)
	{
		TypeCode code = typeCode;
		if (code <= TypeCode.String)
		{
			// Boolean and String values return true without any comparison against the threshold.
			if (code == TypeCode.Boolean || code == TypeCode.String)
			{
				return true;
			}
		}
		else
		{
			if (code == TypeCode.DateTime)
			{
				return this.Evaluate(DateConverter.ToSerialNumber((DateTime)value, dateOption));
			}
			if (code == TypeCode.Int32)
			{
				return this.Evaluate((double)((int)value));
			}
			if (code == TypeCode.Double)
			{
				return this.Evaluate((double)value);
			}
		}
		return false;
	}

	internal bool EvaluateObject(object value, bool dateOption)
	{
		// Value must not be null, because GetType on a null reference throws
		// NullReferenceException.
		return this.EvaluateTyped(Type.GetTypeCode(value.GetType()), value, dateOption);
	}

	private ComparisonOperator comparison;

	private double threshold;
}
