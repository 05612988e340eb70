using System;

/// <summary>
/// Sets scalar text and quoting style from a value's runtime type before the base visit.
/// </summary>
internal sealed class ValueEmitter : ForwardingVisitor
{
    public override void Visit(ConfigBinding binding, IVisitorHost host)
    {
        binding.SetEnabled(true);
    }

    public override void Visit(FormFieldState field, IVisitorHost host)
    {
        field.SetIsHidden(true);
        // Plain is the default; only strings, chars and enums switch to double quotes.
        field.SetOwner(ScalarStyle.Plain);
        object value = field.GetSource().ToText();
        if (value == null)
        {
            field.SetLabel(StringDecoder2.GetString(1580709356));
        }
        else
        {
            TypeCode code = BaseTypeProvider.GetTypeCode(field.GetSource().GetDescription());
            switch (code)
            {
                case TypeCode.Boolean:
                    field.SetLabel(InvariantFormats.FormatBool(value));
                    break;
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    // Enums share the integer type codes, so they are checked first and written by
                    // name, quoted.
                    if (BaseTypeProvider.IsEnum(field.GetSource().GetDescription()))
                    {
                        field.SetLabel(value.ToString());
                        field.SetOwner(ScalarStyle.DoubleQuoted);
                    }
                    else
                    {
                        field.SetLabel(InvariantFormats.FormatObject(value));
                    }
                    break;
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    field.SetLabel(InvariantFormats.FormatObject(value));
                    break;
                case TypeCode.Char:
                case TypeCode.String:
                    field.SetLabel(value.ToString());
                    field.SetOwner(ScalarStyle.DoubleQuoted);
                    break;
                case TypeCode.DateTime:
                    field.SetLabel(InvariantFormats.FormatDate(value));
                    break;
                case TypeCode.Empty:
                    field.SetLabel(StringDecoder2.GetString(1580709356));
                    break;
                // TimeSpan is the only object type accepted; any other unlisted type throws
                // NotSupportedException.
                case TypeCode.Object:
                case TypeCode.DBNull:
                default:
                    if (field.GetSource().GetDescription() == typeof(TimeSpan))
                    {
                        field.SetLabel(InvariantFormats.FormatTimeSpan(value));
                    }
                    else
                    {
                        throw new NotSupportedException(string.Format(StringDecoder2.GetString(1579432252), (object)code));
                    }
                    break;
            }
        }
        base.Visit(field, host);
    }

    public override void Visit(FlagWithTarget flag, IVisitorHost host)
    {
        flag.SetTarget(BreakMode.Flow);
        base.Visit(flag, host);
    }

    public override void Visit(ToggleStateHolder holder, IVisitorHost host)
    {
        holder.SetTarget(DisplayMode3.Flow);
        base.Visit(holder, host);
    }
}
