/*
 * Holds one comparison operator and a numeric operand, and tests values against them.
 * MatchesObject takes the runtime type code of a value and passes it to MatchesTypedValue. That
 * method turns a DateTime into a serial day number under the date1904 flag, widens an Int32 to
 * double, and hands the number to MatchesValue, which does the comparison. Booleans and strings
 * always match, and any other type never does.
 */
using System;
using Aspose.Cells;

internal sealed class ComparisonOperand
{
    private OperatorType operatorType;

    private double operand;

    internal ComparisonOperand(OperatorType operatorType, double operand)
    {
        this.operatorType = operatorType;
        this.operand = operand;
    }

    internal OperatorType GetOperator()
    {
        return operatorType;
    }

    internal double GetOperand()
    {
        return operand;
    }

    /// <summary>
    /// The tested value is always the left side: GreaterThan with operand 10 accepts 12 and rejects
    /// 10. None accepts every value, and an operator missing from the switch rejects every value.
    /// </summary>
    internal bool MatchesValue(double value)
    {
        switch (operatorType)
        {
            case OperatorType.Equal:
            {
                return value == operand;
            }
            case OperatorType.NotEqual:
            {
                return value != operand;
            }
            case OperatorType.GreaterThan:
            {
                return value > operand;
            }
            case OperatorType.GreaterOrEqual:
            {
                return value >= operand;
            }
            case OperatorType.LessThan:
            {
                return value < operand;
            }
            case OperatorType.LessOrEqual:
            {
                return value <= operand;
            }
            case OperatorType.None:
            {
                return true;
            }
            default:
            {
                return false;
            }
        }

    }

    /// <summary>
    /// The boxed value must be exactly the type that typeCode names, or the unboxing cast throws.
    /// For example, TypeCode.Int32 with a boxed long raises InvalidCastException.
    /// </summary>
    internal bool MatchesTypedValue(TypeCode typeCode, object value, bool date1904)
    {
        switch (typeCode)
        {
            case TypeCode.Boolean:
            case TypeCode.String:
            {
                return true;
            }
            case TypeCode.DateTime:
            {
                return this.MatchesValue(OleDateConverter.ToSerialDays((DateTime)value, date1904));
            }
            case TypeCode.Int32:
            {
                return this.MatchesValue((double)(int)value);
            }
            case TypeCode.Double:
            {
                return this.MatchesValue((double)value);
            }
            default:
            {
                return false;
            }
        }

    }

    /// <summary>
    /// value must not be null, because GetType is called on it. A boxed Int64 or Decimal gets a
    /// type code outside the handled cases, so it does not match.
    /// </summary>
    internal bool MatchesObject(object value, bool date1904)
    {
        return this.MatchesTypedValue(Type.GetTypeCode(value.GetType()), value, date1904);
    }

}
