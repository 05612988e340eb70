/*
 * Tests a cell value against one comparison operator and a numeric operand. The object overloads
 * turn the value into a double and pass it to the double overload. DateTime values go through
 * TransformHelper with the 1904 date-system flag, and Int32 and Double values are cast. Boolean
 * and String values always match, and any other type code never does. The operator None matches
 * every number.
 */
using System;

namespace Aspose.Cells.Format
{
    internal class FormatSpecifiedCondition
    {
        private OperatorType m_Operator;
        private double m_Operand = 0;

        internal FormatSpecifiedCondition(OperatorType type, double operand)
        {
            m_Operator = type;
            m_Operand = operand;
        }

        internal OperatorType Operator
        {
            get { return m_Operator; }
        }

        internal double Operand
        {
            get { return m_Operand; }
        }

        internal bool IsMatched(double value)
        {
            switch (m_Operator)
            {
                case OperatorType.Equal:
                    // Exact floating-point equality, so 0.1 + 0.2 does not equal an operand of
                    // 0.3.
                    return value == m_Operand;

                case OperatorType.NotEqual:
                    return value != m_Operand;

                case OperatorType.GreaterThan:
                    return value > m_Operand;

                case OperatorType.GreaterOrEqual:
                    return value >= m_Operand;

                case OperatorType.LessThan:
                    return value < m_Operand;

                case OperatorType.LessOrEqual:
                    return value <= m_Operand;

                case OperatorType.None:
                    return true;
            }
            // Reached only for an OperatorType value not handled above, which then counts as no
            // match.
            return false;
        }

        internal bool IsMatched(TypeCode type, object value, bool isDate1904)
        {
            switch (type)
            {
                case TypeCode.DateTime:
                    // The cast throws InvalidCastException unless value really is a boxed
                    // DateTime.
                    return this.IsMatched(TransformHelper.GetDoubleFromDateTime((DateTime) value, isDate1904));

                case TypeCode.Int32:
                    // Unboxing needs a boxed int exactly; a boxed long passed with TypeCode.Int32
                    // throws InvalidCastException.
                    return this.IsMatched((double) ((int) value));

                case TypeCode.Double:
                    return this.IsMatched((double) value);

                case TypeCode.Boolean:
                case TypeCode.String:
                    // Text and boolean values skip the numeric test, whatever the operator or
                    // operand.
                    return true;
            }
            return false;
        }

        internal bool IsMatched(object value, bool isDate1904)
        {
            // GetType on a null value throws NullReferenceException, so callers must pass a
            // non-null value.
            return this.IsMatched(Type.GetTypeCode(value.GetType()), value, isDate1904);
        }
    }
}
