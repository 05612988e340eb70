internal sealed class ScalarConverter : ITypeResolver2 {
    private readonly bool inferUntypedScalars;
    public ScalarConverter(bool inferUntypedScalars) {
        this.inferUntypedScalars = inferUntypedScalars;
    }
    bool ITypeResolver2.TryResolve(IStyleSource source, System.Type type, System.Func<IStyleSource, System.Type, object> next, out object result) {
        FieldDescriptor3 scalar;
        if (!StreamExtensions.TryConsume<FieldDescriptor3>(source, out scalar)) {
            result = null;
            return false;
        }
        System.Type targetType = System.Nullable.GetUnderlyingType(type) ?? type;
        if (BaseTypeProvider.IsEnum(targetType)) {
            result = System.Enum.Parse(targetType, scalar.Label(), true);
            return true;
        }
        System.TypeCode typeCode = BaseTypeProvider.GetTypeCode(targetType);
        switch (typeCode) {
            case System.TypeCode.Boolean:
                result = ParseBoolean(scalar.Label());
                break;
            case System.TypeCode.SByte:
            case System.TypeCode.Byte:
            case System.TypeCode.Int16:
            case System.TypeCode.UInt16:
            case System.TypeCode.Int32:
            case System.TypeCode.UInt32:
            case System.TypeCode.Int64:
            case System.TypeCode.UInt64:
                result = ParseInteger(typeCode, scalar.Label());
                break;
            case System.TypeCode.Single:
                result = float.Parse(scalar.Label(), InvariantFormats.InvariantNumberFormat);
                break;
            case System.TypeCode.Double:
                result = double.Parse(scalar.Label(), InvariantFormats.InvariantNumberFormat);
                break;
            case System.TypeCode.Decimal:
                result = decimal.Parse(scalar.Label(), InvariantFormats.InvariantNumberFormat);
                break;
            case System.TypeCode.String:
                result = scalar.Label();
                break;
            case System.TypeCode.Char:
                result = scalar.Label()[0];
                break;
            case System.TypeCode.DateTime:
                result = System.DateTime.Parse(scalar.Label(), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind);
                break;
            default:
                if (type == typeof(object)) {
                    if (!scalar.IsRequired() && inferUntypedScalars) {
                        result = InferScalar(scalar);
                    } else {
                        result = scalar.Label();
                    }
                } else {
                    result = ValueConverter2.Convert((object)scalar.Label(), type);
                }
                break;
        }
        return true;
    }
    private object ParseBoolean(string text) {
        bool value;
        if (System.Text.RegularExpressions.Regex.IsMatch(text, StringDecoder2.GetString(1579418895), System.Text.RegularExpressions.RegexOptions.IgnoreCase)) {
            value = true;
        } else if (System.Text.RegularExpressions.Regex.IsMatch(text, StringDecoder2.GetString(1579418903), System.Text.RegularExpressions.RegexOptions.IgnoreCase)) {
            value = false;
        } else {
            throw new System.FormatException(string.Format(StringDecoder2.GetString(1579418942), text));
        }
        return value;
    }
    private static object ParseInteger(System.TypeCode typeCode, string text) {
        using (StringBuilderPool2.PooledBuilder pooled = StringBuilderPool2.Borrow()) {
            System.Text.StringBuilder digits = pooled.Builder;
            int index = 0;
            bool negative = false;
            ulong magnitude = 0ul;
            if (text[0] == '-') {
                index++;
                negative = true;
            } else if (text[0] == '+') {
                index++;
            }
            if (text[index] == '0') {
                int radix;
                if (index == text.Length - 1) {
                    radix = 10;
                    magnitude = 0ul;
                } else {
                    index++;
                    if (text[index] == 'b') {
                        radix = 2;
                        index++;
                    } else if (text[index] == 'x') {
                        radix = 16;
                        index++;
                    } else {
                        radix = 8;
                    }
                }
                for (; index < text.Length; index++) {
                    if (text[index] != '_') {
                        digits.Append(text[index]);
                    }
                }
                if (radix == 2 || radix == 8) {
                    magnitude = System.Convert.ToUInt64(digits.ToString(), radix);
                } else if (radix == 16) {
                    magnitude = ulong.Parse(digits.ToString(), System.Globalization.NumberStyles.HexNumber, InvariantFormats.InvariantNumberFormat);
                }
            } else {
                string[] parts = text.Substring(index).Split(new char[]{':'});
                magnitude = 0ul;
                for (int i = 0; i < parts.Length; i++) {
                    magnitude *= 60ul;
                    magnitude += ulong.Parse(parts[i].Replace(StringDecoder2.GetString(1580711826), string.Empty));
                }
            }
            if (negative) {
                long signedValue;
                if (magnitude == 9223372036854775808ul) {
                    signedValue = long.MinValue;
                } else {
                    signedValue = checked(0L - (long)magnitude);
                }
                return Narrow(signedValue, typeCode);
            }
            return Narrow(magnitude, typeCode);
        }
    }
    private static object Narrow(long value, System.TypeCode typeCode) {
        if (typeCode == System.TypeCode.Byte) {
            return checked((byte)value);
        }
        if (typeCode == System.TypeCode.Int16) {
            return checked((short)value);
        }
        if (typeCode == System.TypeCode.Int32) {
            return checked((int)value);
        }
        if (typeCode == System.TypeCode.Int64) {
            return value;
        }
        if (typeCode == System.TypeCode.SByte) {
            return checked((sbyte)value);
        }
        if (typeCode == System.TypeCode.UInt16) {
            return checked((ushort)value);
        }
        if (typeCode == System.TypeCode.UInt32) {
            return checked((uint)value);
        }
        if (typeCode == System.TypeCode.UInt64) {
            return checked((ulong)value);
        }
        return value;
    }
    private static object Narrow(ulong value, System.TypeCode typeCode) {
        if (typeCode == System.TypeCode.Byte) {
            return checked((byte)value);
        }
        if (typeCode == System.TypeCode.Int16) {
            return checked((short)value);
        }
        if (typeCode == System.TypeCode.Int32) {
            return checked((int)value);
        }
        if (typeCode == System.TypeCode.Int64) {
            return checked((long)value);
        }
        if (typeCode == System.TypeCode.SByte) {
            return checked((sbyte)value);
        }
        if (typeCode == System.TypeCode.UInt16) {
            return checked((ushort)value);
        }
        if (typeCode == System.TypeCode.UInt32) {
            return checked((uint)value);
        }
        return value;
    }
    private static object InferScalar(FieldDescriptor3 scalar) {
        if (scalar.ValueType() == ScalarStyle.SingleQuoted || (scalar.ValueType() == ScalarStyle.DoubleQuoted || scalar.ValueType() == ScalarStyle.Folded)) {
            return scalar.Label();
        }
        ScalarConverter.ScalarText parser = new ScalarConverter.ScalarText();
        parser.text = scalar.Label();
        string value = parser.text;
        object result = null;
        if (value != null) {
            if (value.Length == 0 || value == StringDecoder2.GetString(1580267961) || value == StringDecoder2.GetString(1580709356) || value == StringDecoder2.GetString(1580493846) || value == StringDecoder2.GetString(1580476797)) {
                return null;
            }
            if (value == StringDecoder2.GetString(1580669102) || value == StringDecoder2.GetString(1581240285) || value == StringDecoder2.GetString(1580395331)) {
                return true;
            }
            if (value == StringDecoder2.GetString(1580717535) || value == StringDecoder2.GetString(1580205839) || value == StringDecoder2.GetString(1580396099)) {
                return false;
            }
        }
        if (System.Text.RegularExpressions.Regex.IsMatch(parser.text, StringDecoder2.GetString(1579419112))) {
            if (!TryInvoke(parser.ParseHexByte, out result) && !TryInvoke(parser.ParseHexInt16, out result) && !TryInvoke(parser.ParseHexInt32, out result) && !TryInvoke(parser.ParseHexInt64, out result) && !TryInvoke(parser.ParseHexUInt64, out result)) {
                result = parser.text;
            }
        } else if (System.Text.RegularExpressions.Regex.IsMatch(parser.text, StringDecoder2.GetString(1579419127))) {
            if (!TryInvoke(parser.ParseOctalByte, out result) && !TryInvoke(parser.ParseOctalInt16, out result) && !TryInvoke(parser.ParseOctalInt32, out result) && !TryInvoke(parser.ParseOctalInt64, out result) && !TryInvoke(parser.ParseOctalUInt64, out result)) {
                result = parser.text;
            }
        } else if (System.Text.RegularExpressions.Regex.IsMatch(parser.text, StringDecoder2.GetString(1579419010))) {
            if (!TryInvoke(parser.ParseByte, out result) && !TryInvoke(parser.ParseInt16, out result) && !TryInvoke(parser.ParseInt32, out result) && !TryInvoke(parser.ParseInt64, out result) && !TryInvoke(parser.ParseUInt64, out result) && !TryInvoke(parser.ParseSingle, out result) && !TryInvoke(parser.ParseDouble, out result)) {
                result = parser.text;
            }
        } else if (System.Text.RegularExpressions.Regex.IsMatch(parser.text, StringDecoder2.GetString(1579418692))) {
            if (parser.text.StartsWith(StringDecoder2.GetString(1580698598))) {
                result = float.NegativeInfinity;
            } else {
                result = float.PositiveInfinity;
            }
        } else if (System.Text.RegularExpressions.Regex.IsMatch(parser.text, StringDecoder2.GetString(1579418725))) {
            result = float.NaN;
        } else {
            result = parser.text;
        }
        return result;
    }
    private static bool TryInvoke(System.Func<object> parse, out object result) {
        try {
            result = parse.Invoke();
            return true;
        } catch {
            result = null;
            return false;
        }
    }
    private sealed class ScalarText {
        public string text;
        internal object ParseHexByte() {
            return System.Convert.ToByte(text, 16);
        }
        internal object ParseHexInt16() {
            return checked((short)System.Convert.ToUInt16(text, 16));
        }
        internal object ParseHexInt32() {
            return checked((int)System.Convert.ToUInt32(text, 16));
        }
        internal object ParseHexInt64() {
            return checked((long)System.Convert.ToUInt64(text, 16));
        }
        internal object ParseHexUInt64() {
            return System.Convert.ToUInt64(text, 16);
        }
        internal object ParseOctalByte() {
            return System.Convert.ToByte(text, 8);
        }
        internal object ParseOctalInt16() {
            return System.Convert.ToInt16(text, 8);
        }
        internal object ParseOctalInt32() {
            return System.Convert.ToInt32(text, 8);
        }
        internal object ParseOctalInt64() {
            return System.Convert.ToInt64(text, 8);
        }
        internal object ParseOctalUInt64() {
            return System.Convert.ToUInt64(text, 8);
        }
        internal object ParseByte() {
            return byte.Parse(text);
        }
        internal object ParseInt16() {
            return short.Parse(text);
        }
        internal object ParseInt32() {
            return int.Parse(text);
        }
        internal object ParseInt64() {
            return long.Parse(text);
        }
        internal object ParseUInt64() {
            return ulong.Parse(text);
        }
        internal object ParseSingle() {
            return float.Parse(text, InvariantFormats.InvariantNumberFormat);
        }
        internal object ParseDouble() {
            return double.Parse(text, InvariantFormats.InvariantNumberFormat);
        }
    }
}
