/*
 * Sets presentation choices on each writer kind. A Writer is only flagged for expansion. Sequence
 * and mapping writers get flow style before the base emitter runs. A scalar gets its text and
 * quoting from its source value's type code before the base emitter runs.
 */
using System;

internal sealed class ValueEmitter : EmitterBase
{
    public override void Emit(Writer a, IElementAcceptor b)
    {
        Writer self = a;
        self.SetNeedsExpansion(true);
    }

    public override void Emit(ValueWriter a, IElementAcceptor b)
    {
        // Plain style is the default; only enums, chars and strings switch to double quotes below.
        a.SetPlainImplicit(true);
        a.SetStyle(ScalarStyle.Plain);
        object obj = a.GetSource().GetValue();
        if (obj == null)
        {
            // A null value and TypeCode.Empty both get the same string-table text.
            a.SetValue(StringTable5.Lookup(-844753787));
        }
        else
        {
            TypeCode typeCode = TypeHelpers.GetTypeCode(a.GetSource().GetValueType());
            switch (typeCode)
            {
            case TypeCode.Boolean:
                a.SetValue(InvariantFormatting.ToBoolText(obj));
                break;
            case TypeCode.SByte:
            case TypeCode.Byte:
            case TypeCode.Int16:
            case TypeCode.UInt16:
            case TypeCode.Int32:
            case TypeCode.UInt32:
            case TypeCode.Int64:
            case TypeCode.UInt64:
                // An enum type with an integer type code is written by name and quoted; a plain
                // number uses invariant formatting.
                if (TypeHelpers.IsEnum(a.GetSource().GetValueType()))
                {
                    a.SetValue(obj.ToString());
                    a.SetStyle(ScalarStyle.DoubleQuoted);
                }
                else
                {
                    a.SetValue(InvariantFormatting.ToInvariantString(obj));
                }
                break;
            case TypeCode.Single:
            case TypeCode.Double:
            case TypeCode.Decimal:
                a.SetValue(InvariantFormatting.ToInvariantString(obj));
                break;
            case TypeCode.Char:
            case TypeCode.String:
                // Quoting keeps a string such as "42" distinct from the plain number 42.
                a.SetValue(obj.ToString());
                a.SetStyle(ScalarStyle.DoubleQuoted);
                break;
            case TypeCode.DateTime:
                a.SetValue(InvariantFormatting.DateToString(obj));
                break;
            case TypeCode.Empty:
                a.SetValue(StringTable5.Lookup(-844753787));
                break;
            case TypeCode.Object:
            case TypeCode.DBNull:
            default:
                // TimeSpan is the only type handled in this branch; any other type code throws
                // NotSupportedException naming that code.
                if (a.GetSource().GetValueType() == typeof(TimeSpan))
                {
                    a.SetValue(InvariantFormatting.TimeSpanToString(obj));
                }
                else
                {
                    throw new NotSupportedException(string.Format(StringTable5.Lookup(-843745800), typeCode));
                }
                break;
            }
        }
        base.Emit(a, b);
    }

    public override void Emit(FlowWriter a, IElementAcceptor b)
    {
        a.SetStyle(FlowStyle.Flow);
        base.Emit(a, b);
    }

    public override void Emit(ObjectWriter2 a, IElementAcceptor b)
    {
        a.SetStyle(FlowMode.Flow);
        base.Emit(a, b);
    }
}
