/*
 * Turns formula operand values into a double for numeric use. FormulaErrorCode values pass through
 * unchanged, and FormulaErrorCode.Value is returned when no number can be derived. Null counts as
 * 0.0.
 */
using System;

internal sealed class ValueConverter {
	public ValueConverter()
	{
	}

	/// <summary>
	/// Succeeds only for a one-element array whose single element is itself a one-element array.
	/// For example, an outer array holding an inner array of 5 yields 5.
	/// </summary>
	internal static bool TryUnwrapSingle(Array values, ref object result)
	{
		if (values.Length != 1) {
			return false;
		}
		Array array = values.GetValue(0) as Array;
		if (array == null || array.Length != 1) {
			return false;
		}
		result = array.GetValue(0);
		return true;
	}

	internal static object ToNumber(object value, bool date1904)
	{
		if (value == null) {
			return 0.0;
		}
		if (value is FormulaErrorCode) {
			return value;
		}
		// Int64, Single, Decimal and other type codes not listed fall to default, which accepts
		// only arrays.
		switch (Type.GetTypeCode(value.GetType())) {
		case TypeCode.Boolean:
			if ((bool)value) {
				return 1.0;
			}
			return 0.0;
		case TypeCode.Double:
			return (double)value;
		case TypeCode.Int32:
			return (double)(int)value;
		case TypeCode.Int16:
			return (double)(short)value;
		case TypeCode.String: {
			string text = (string)value;
			double num = 1.0;
			// Percent is stripped before the currency sign, so "$40%" becomes "$40", then "40".
			// That gives 40 × 0.01 = 0.4.
			if (text.Length > 0 && text[text.Length - 1] == '%') {
				text = text.Substring(0, text.Length - 1).Trim();
				num = 0.01;
			}
			if (text.Length > 0) {
				switch (text[0]) {
				case '$':
				case '€':
				// Full-width pound and yen signs are stripped along with the dollar and euro
				// signs.
				case '￡':
				case '￥':
					text = text.Substring(1).Trim();
					break;
				}
			}
			if (NumericText.IsNumber(text)) {
				return double.Parse(text) * num;
			}
			if (NumericText.MatchesPattern(text.Trim())) {
				try {
					// The percent factor also scales a date's serial number. Any DateTime.Parse
					// failure is caught, and the result falls through to FormulaErrorCode.Value.
					return DateConverter.ToSerialNumber(DateTime.Parse(text), date1904) * num;
				} catch {
				}
			}
			return FormulaErrorCode.Value;
		}
		case TypeCode.DateTime:
			return DateConverter.ToSerialNumber((DateTime)value, date1904);
		default:
			{
			    // Jagged double arrays must be exactly 1 by 1; any other shape gives
			    // FormulaErrorCode.Value.
			    if (value is double[][])
			    {
			        double[][] array = (double[][])value;
			        if (array.Length != 1 || array[0].Length != 1)
			        {
			            return FormulaErrorCode.Value;
			        }
			        return array[0][0];
			    }
			    if (value is Array)
			    {
			        object single = null;
			        // Other arrays are unwrapped one level and the inner value is converted again.
			        // The same date system flag is carried through.
			        if (TryUnwrapSingle((Array)value, ref single))
			        {
			            return ToNumber(single, date1904);
			        }
			    }
			    return FormulaErrorCode.Value;
			}
}
    }
}
