/*
 * Formula value wrapping a double. It reports itself as a numeric constant and returns the number
 * through GetNumber and GetObjectValue.
 */
using System;

internal sealed class NumericCellValue : FormulaValue3 {
    internal NumericCellValue(double c) {
        Value = c;
    }

    internal override object GetObjectValue(bool useExpData) {
        return Value;
    }

    internal override ValueKind7 GetKind {
        get {
            return ValueKind7.const_num;
        }
    }

    internal override double GetNumber {
        get {
            return Value;
        }
    }

    /// <summary>
    /// True only for whole numbers inside the long range: 3.0 gives true, and 2.5 or NaN give
    /// false. The magnitude test keeps values outside that range away from the cast.
    /// </summary>
    internal override bool IsEmptyResult {
        get {
            return Math.Abs(Value) < 9.223372036854776E+18 && Value == (double)((long)Value);
        }
    }

    /// <summary>
    /// other must be a NumericCellValue; any other type makes the cast throw InvalidCastException.
    /// </summary>
    internal override void CopyFlagsFrom(FormulaValue3 other) {
        base.CopyFlagsFrom(other);
        NumericCellValue source = (NumericCellValue)other;
        Value = source.Value;
        TextValue = source.TextValue;
    }

    internal override bool IsEqualTo(FormulaValue3 o) {
        return base.IsEqualTo(o) && Value == o.GetNumber;
    }

    internal double Value;

    internal string TextValue;
}
