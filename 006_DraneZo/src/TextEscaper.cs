/*
 * Holds conversion helpers: a runtime type test with special cases for a few type names, a display
 * string for values, and two tolerant number parsers. ParseInteger reads an optionally signed
 * decimal or 0x-prefixed hex integer from the start of the text and reports absence through
 * OptionalValue. ParseLenientDouble keeps the longest numeric-looking prefix and returns the
 * NotANumber value when nothing parses.
 */
using System;
using System.Globalization;

internal sealed class TextEscaper {
	public static bool IsInstanceOfType(object value, object typeObject) {
		if(value == null) {
			return false;
		}
		if(typeObject == null) {
			return false;
		}
		Type type = typeObject as Type;
		if(StringOps.ahhc(type, null)) {
			return false;
		}
		string typeName = type.ToString();
		// Four type names, compared through their ToString form, get fixed rules: one accepts only
		// bool, one accepts double or int, one defers to StringOps.ahgq, and one accepts any
		// non-null value.
		if(typeName == StringDecoder2.GetString(1579334100)) {
			return value is bool;
		}
		if(typeName == StringDecoder2.GetString(1579334115)) {
			if(value is double) {
				return true;
			}
			else {
				return value is int;
			}
		}
		if(typeName == StringDecoder2.GetString(1579334031)) {
			return StringOps.ahgq(value);
		}
		if(typeName == StringDecoder2.GetString(1579334040)) {
			return true;
		}
		Type valueType = value.GetType();
		if(type.IsAssignableFrom(valueType)) {
			return true;
		}
		// Failing direct assignability, the first interface of the type whose
		// TypeReferenceAttribute target matches the type decides the result by testing the value
		// against that interface.
		Type[] interfaces = type.GetInterfaces();
		for(int index = 0; index < interfaces.Length; index++) {
			Type interfaceType = interfaces[index];
			TypeReferenceAttribute attribute = StringOps.ahhd(interfaceType);
			if(attribute != null && StringOps.ahhc(attribute.TargetType, type)) {
				return interfaceType.IsAssignableFrom(valueType);
			}
		}
		return false;
	}
	public static string DescribeValue(object value) {
		if(value == null) {
			return StringDecoder2.GetString(1580709356);
		}
		if(value is bool) {
			// Booleans map to one of two decoded strings chosen by StringOps.ahhg; null has its
			// own string and everything else uses ToString.
			if(StringOps.ahhg(value)) {
				return StringDecoder2.GetString(1580669102);
			}
			return StringDecoder2.GetString(1580717535);
		}
		return value.ToString();
	}
	public static int TruncateToInt(double value) {
		// The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
		return (int)value;
	}
	public static OptionalValue<int> ParseInteger(string text) {
		if(text == null) {
			return default(OptionalValue<int>);
		}
		int length = text.Length;
		int start;
		for(start = 0; start < length; start++) {
			int ch = text[start];
			// Skips leading tab, line feed, vertical tab, form feed, carriage return (codes 9 to
			// 13) and space.
			if((ch <= 8 || ch >= 14) && ch != 32) {
				break;
			}
		}
		bool negative = false;
		if(start < length) {
			int sign = text[start];
			if(sign == 45 || sign == 43) {
				start++;
			}
			negative = (sign == 45);
		}
		else {
			negative = false;
		}
		bool hex = false;
		// A 0x or 0X prefix switches to base 16; the text 0x alone then has no digits and returns
		// empty rather than 0.
		if(start + 1 < length) {
			int next = text[start + 1];
			hex = (text[start] == 48 && (next == 120 || next == 88));
		}
		else { hex = false; }
		if(hex) {
			start += 2;
		}
		int end = start;
		if(hex) {
			while (end < length) {
				int digit = text[end];
				if((48 > digit || digit > 57) && (97 > digit || digit > 102) && (65 > digit || digit > 70)) {
					break;
				}
				else {
					end++;
				}
			}
		}
		else {
			while (end < length) {
				int digit = text[end];
				if(48 > digit || digit > 57) {
					break;
				}
				else {
					end++;
				}
			}
		}
		// With no digits after the optional sign and prefix, the result is an empty OptionalValue;
		// otherwise scanning stops at the first non-digit, so 12px parses as 12 and -0x1F as -31.
		if(start == end) {
			return default(OptionalValue<int>);
		}
		// Convert.ToInt32 throws OverflowException for decimal digits beyond int range, while in
		// base 16 eight digits are read as two's complement, so FFFFFFFF gives -1.
		int number = Convert.ToInt32(StringFunctions.SliceOptional(text, start, new OptionalValue<int>(end, true)), hex ? 16 : 10);
		if(negative) {
			return new OptionalValue<int>(-number, true);
		}
		return new OptionalValue<int>(number, true);
	}
	public static double ParseLenientDouble(string text) {
		if(text == null) {
			return MathUtil2.NotANumber;
		}
		text = text.TrimStart();
		bool seenSign = false;
		bool seenExponentSign = false;
		bool seenDigit = false;
		bool seenExponent = false;
		bool seenExponentDigit = false;
		bool seenDot = false;
		int index = -1;
		while(++index < text.Length) {
			int ch = text[index];
			if(ch >= 48 && ch <= 57) {
				if(seenExponent) {
					seenExponentDigit = true;
				}
				seenDigit = true;
				continue;
			}
			if(ch == 43 || ch == 45) {
				if(!seenDigit && !seenSign) {
					seenSign = true;
					continue;
				}
				// A later sign is accepted only as the exponent sign: digits and an exponent
				// marker must already be seen, with no exponent sign or exponent digit yet.
				if(!(seenDigit && !seenExponentSign && seenExponent) || seenExponentDigit) {
					break;
				}
				seenExponentSign = true;
				continue;
			}
			if(ch == 46) {
				if(seenDot) {
					break;
				}
				seenDot = true;
				continue;
			}
			if((ch == 69 || ch == 101) && !seenExponent) {
				seenExponent = true;
				continue;
			}
			break;
		}
		// An exponent marker without digits is backed off along with its sign, so 3.5e+x stops at
		// x and then shrinks to 3.5.
		if(seenExponent && !seenExponentDigit) {
			index--;
			if(seenExponentSign) {
				index--;
			}
		}
		if(index != text.Length) {
			text = StringFunctions.SubstringOptional(text, 0, new OptionalValue<int>(index, true));
		}
		double result;
		try {
			// Parsing uses the invariant culture, so a dot is the decimal separator; an empty or
			// sign-only prefix throws, the exception is stored in ExceptionTrace.CurrentException
			// and NaN is returned.
			result = double.Parse(text, CultureInfo.InvariantCulture);
		}
		catch(Exception ex) {
			ExceptionTrace.CurrentException = ex;
			result = MathUtil2.NotANumber;
		}
		return result;
	}
}
