using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;
using System;
using System.Globalization;
using System.Linq;

namespace Aspose.Cells
{
    /// <summary>
    /// Holds only static methods and constants, so each call depends solely on its arguments and
    /// writes only to the CellData or buffer it is given (the char[] parser may also change its
    /// input array).
    /// </summary>
    internal class RKHelper
    {
        internal const Int64 l3 = 352221432;
        /// <summary>
        /// Low 34 bits of a double's bit pattern. A double fits the truncated RK form only when
        /// these are zero: the low 32 bits are dropped, and bits 32-33 would land in the int's two
        /// flag bits. Example: 1.0 is 0x3FF0000000000000, so its RK int is 0x3FF00000.
        /// </summary>
        const long RK_LOW_BITS = 0x3FFFFFFFFL;
        /// <summary>
        /// Integer flag (bit 1) with no divide flag; on its own it is the RK encoding of integer 0,
        /// and RK_ZERO + 1 (0x3) is the integer-divided-by-100 flag pair used below.
        /// </summary>
        internal const int RK_ZERO = 0x2;
        /// <summary>
        /// Largest integer that survives the shift into bits 2-31, 2^29 - 1; with MinIntRK (-2^29)
        /// this is the 30-bit signed range of the integer RK form.
        /// </summary>
        const int MaxIntRK = 536870911;
        const int MinIntRK = -MaxIntRK - 1;
        /// <summary>
        /// Double copies of the 30-bit bounds. The double encoders test these endpoints with ==
        /// first because their general range tests use strict &lt; and &gt;.
        /// </summary>
        const double MaxIntRKD = 536870911;
        const double MinIntRKD = -536870912;
        /// <summary>
        /// Overflow limit for scaling by 100: anything within ±MaxDoubleRK times 100 stays at or
        /// below double.MaxValue, so the value*100 attempts stay finite.
        /// </summary>
        const double MaxDoubleRK = 1.7976931348623156E+306;
        const double MinDoubleRK = -1.7976931348623156E+306;
        internal static bool IsInteger(int rkValue)
        {
            double d;
            switch (rkValue & 0x3)
            {
                case 0x1:
                    // The mask clears the two flag bits and also drops the sign extension from the
                    // int-to-long cast, so only the 32 RK bits move into the high word of the
                    // double before dividing by 100.
                    d = BitConverter.Int64BitsToDouble(((long)rkValue & 0xfffffffcL) << 32) / 100;
                    return d == (Int64)d;
                case 0x2:
                    return true;
                case 0x3:
                    // The arithmetic shift keeps the sign: an RK int of -1 (all bits set, flags
                    // 0x3) shifts to -1 and decodes to -0.01.
                    d = (rkValue >> 2) / 100d;
                    return d == (Int64)d;
                default:
                    // With both flags clear the low two bits are already zero, so the int goes
                    // straight into the high word; shifting left by 32 discards the sign
                    // extension.
                    d = BitConverter.Int64BitsToDouble((Int64)rkValue << 32);
                    return d == (Int64)d;
            }
        }
        /// <summary>
        /// Reads the RK int with BitConverter.ToInt32, which uses the platform's byte order; the
        /// ToBytes methods below always write the low byte first.
        /// </summary>
        internal static double ToDouble(byte[] buffer, int offset)
        {
            return ToDouble(BitConverter.ToInt32(buffer, offset));
        }
        /// <summary>
        /// Decodes by the low two bits: 0x0 is the truncated double, 0x1 the same divided by 100,
        /// 0x2 a 30-bit integer, and 0x3 that integer divided by 100. Example: 22 (binary 10110)
        /// has flags 0x2 and decodes to 22 &gt;&gt; 2 = 5.
        /// </summary>
        internal static double ToDouble(int rkValue)
        {
            switch (rkValue & 0x3)
            {
                case 0x1:
                    return BitConverter.Int64BitsToDouble(((Int64)rkValue & 0xfffffffcL) << 32) / 100;
                case 0x2:
                    return rkValue >> 2;
                case 0x3:
                    return (rkValue >> 2) / 100d;
                default:
                    return BitConverter.Int64BitsToDouble((Int64)rkValue << 32);
            }
        }
        internal static string ToString(byte[] buffer, int offset)
        {
            return ToString(BitConverter.ToInt32(buffer, offset));
        }
        /// <summary>
        /// Formats an RK int as text. It does both divide-by-100 cases on the digits rather than in
        /// binary, so an encoded 12345 with flags 0x3 prints as "123.45" instead of whatever 12345
        /// / 100d formats to. Plain doubles and integers go straight to PalFormatter.
        /// </summary>
        internal static string ToString(int rkValue)
        {
            switch (rkValue & 0x3)
            {
                case 0x1:
                    // Formats the stored double before the division by 100, then moves the decimal
                    // point in that text two places left.
                    string str = PalFormatter.DoubleToStrG(BitConverter.Int64BitsToDouble(((Int64)rkValue & 0xfffffffcL) << 32));
                    int indexOfDot = str.IndexOf('.');
                    // No point in the text: Div100 inserts one two digits from the right, so
                    // "1234" becomes "12.34".
                    if (indexOfDot < 0) return Div100(str);
                    // A single character before the point, as in "5.25": the result gets a leading
                    // "0.0" and becomes "0.0525". A lone '-' before the point gets "-0.00" in
                    // front of the fraction digits.
                    if (indexOfDot == 1)
                    {
                        return str[0] == '-' ? "-0.00" + str.Substring(2) : "0.0" + str[0] + str.Substring(2);
                    }
                    // Otherwise the integer part goes through Div100 and the original fraction
                    // digits are appended: "1234.5" becomes "12.34" + "5", and "-5.25" becomes
                    // "-0.05" + "25".
                    return Div100(str.Substring(0, indexOfDot)) + str.Substring(indexOfDot + 1);
                case 0x2:
                    return PalFormatter.IntToStr(rkValue >> 2);
                case 0x3:
                    // Formats the 30-bit integer and then places the point two digits from the
                    // right: 12345 prints as "123.45" and -5 as "-0.05".
                    string s = PalFormatter.IntToStr(rkValue >> 2);
                    return Div100(s);
                default:
                   return PalFormatter.DoubleToStrG(BitConverter.Int64BitsToDouble((Int64)rkValue << 32));
            }
        }
        /// <summary>
        /// Inserts a decimal point two characters from the right of an integer string, padding with
        /// zeros when fewer than two digits exist and keeping a leading '-'. Trailing zeros stay,
        /// so "1200" gives "12.00"; an empty string gives "0.00".
        /// </summary>
        private static string Div100(string v)
        {
            switch(v.Length)
            {
                case 0:
                    return "0.00";
                case 1:
                    // "0" stays "0"; any other single digit d becomes "0.0d", so "7" gives "0.07".
                    return v[0] == '0' ? "0" : ("0.0" + v);
                case 2:
                    // Two characters are either a sign and one digit ("-7" gives "-0.07") or two
                    // digits ("45" gives "0.45").
                    return v[0] == '-' ? ("-0.0" + v[1]) : "0." + v;
                case 3:
                    // Three characters: "-45" gives "-0.45" and "123" gives "1.23".
                    return v[0] == '-' ? "-0." + v.Substring(1) : (v[0] + "." + v.Substring(1));
                default:
                    // Four or more characters are split before the last two, so "12345" gives
                    // "123.45" and "-123" gives "-1.23".
                    int i = v.Length - 2;
                    return v.Substring(0, i) + "." + v.Substring(i,2);
            }
        }
        /// <summary>
        /// Encodes a long with the double fallbacks enabled; see the three-argument overload.
        /// </summary>
        internal static void ToCellData(long value, CellData celldata)
        {
            ToCellData(value, celldata, true);
        }
        /// <summary>
        /// Stores the first exact form found: a 30-bit integer RK, then (only when checkDouble is
        /// true) the value as a truncated-double RK, then value*100 as a truncated double with the
        /// divide flag, else a plain Double. With checkDouble false, anything outside the 30-bit
        /// range goes straight to Double.
        /// </summary>
        internal static void ToCellData(long value, CellData celldata, bool checkDouble)
        {
            if (value <= MaxIntRK && value >= MinIntRK)
            {
                celldata.RawType = RawCellValueType.RK;
                // Shift binds tighter than |, so this is (value << 2) | 2. Example: 5 becomes 22.
                celldata.Value = (int)value << 0x2 | RK_ZERO;
            }
            else if (checkDouble)
            {
                // Outside the 30-bit range, for example 2^30 = 1073741824: its double bits
                // 0x41D0000000000000 have zero low 34 bits, so the stored RK int is the high word
                // 0x41D00000.
                long v = BitConverter.DoubleToInt64Bits((double)value);
                if ((v & RK_LOW_BITS) == 0)
                {
                    celldata.RawType = RawCellValueType.RK;
                    celldata.Value = (int)(v >> 0x20);
                }
                else
                {
                    // Tries value*100 with the divide flag so that decoding gives (value*100)/100.
                    // This works only when the product's low 34 bits are zero.
                    v = BitConverter.DoubleToInt64Bits(value * 100d);
                    if ((v & RK_LOW_BITS) == 0)
                    {
                        celldata.RawType = RawCellValueType.RK;
                        celldata.Value = (int)(v >> 0x20) | 0x1;
                    }
                    else
                    {
                        // No RK form is exact, so the full double is kept.
                        celldata.RawType = RawCellValueType.Double;
                        celldata.Value = (double)value;
                    }
                }
            }
            else
            {
                celldata.RawType = RawCellValueType.Double;
                celldata.Value = (double)value;
            }
        }
        /// <summary>
        /// Encodes a double in this order: zero, an exact 30-bit integer, the truncated-double
        /// form, then value times 100 as an integer or truncated double with the divide flag, and
        /// finally a plain Double holding the original value.
        /// </summary>
        internal static void ToCellData(double value, CellData celldata)
        {
            // Magnitudes below the smallest normal double (about 2.2E-308) are stored as integer
            // 0. This covers 0, -0 and every subnormal, so their sign and size are not kept.
            if (value < 2.2250738585072014E-308 && value > -2.2250738585072014E-308)
            {
                celldata.RawType = RawCellValueType.RK;
                celldata.Value = RK_ZERO;
                return;
            }
            // The endpoints 536870911 and -536870912 are whole numbers that fit the 30-bit form,
            // but the strict range test below would skip them.
            if (value == MaxIntRKD || value == MinIntRKD)
            {
                celldata.RawType = RawCellValueType.RK;
                celldata.Value = (int)value << 0x2 | RK_ZERO;
                return;
            }
            if (value < MaxIntRKD && value > MinIntRKD)
            {
                // Truncates toward zero. The difference is below Double.Epsilon, the smallest
                // positive double, only when it is exactly zero, so only whole numbers take this
                // path: 7.0 becomes 7 << 2 | 2 = 30, while 7.5 continues.
                int iv = (int)value;
                if (Math.Abs(value - iv) < Double.Epsilon)
                {
                    iv = iv << 2;
                    iv |= RK_ZERO;
                    celldata.RawType = RawCellValueType.RK;
                    celldata.Value = iv;
                    return;
                }
            }
            long v = BitConverter.DoubleToInt64Bits(value);
            if ((v & RK_LOW_BITS) == 0)
            {
                celldata.RawType = RawCellValueType.RK;
                celldata.Value = (int)(v >> 0x20);
            }
            else
            {
                // Only values that can be multiplied by 100 without overflow get the scaled
                // attempts; larger ones fall to the plain Double at the end.
                if (value <= MaxDoubleRK && value >= MinDoubleRK)
                {
                    // Builds value*100 by editing the text from PalFormatter.DoubleToStrG17
                    // instead of multiplying in binary.
                    string sv = PalFormatter.DoubleToStrG17(value, 17);
                    // If the text has an exponent, adding 2 to it multiplies by 100: "1.5E-05"
                    // becomes "1.5E-3".
                    int ind = sv.IndexOf('E') + 1;
                    if (ind > 0)
                    {
                        sv = sv.Substring(0, ind) + PalFormatter.IntToStr(int.Parse(sv.Substring(ind), CultureInfo.InvariantCulture) + 2);
                    }
                    else
                    {
                        ind = sv.IndexOf('.');
                        if (ind < 0)
                        {
                            // No point at all: two zeros are appended, so "7" becomes "700".
                            sv += "00";
                        }
                        else
                        {
                            switch (sv.Length - ind)
                            {
                                // A point at the very end is replaced by "00".
                                case 1:
                                    sv = sv.Substring(0, ind) + "00";
                                    break;
                                case 2:
                                    // One decimal place: "12.5" becomes "125" + '0' = "1250".
                                    sv = sv.Substring(0, ind) + sv[(ind + 1)] + '0';
                                    break;
                                case 3:
                                    // Two decimal places: the point is dropped, so "3.14" becomes
                                    // "314".
                                    sv = sv.Substring(0, ind) + sv.Substring(ind + 1);
                                    break;
                                default:
                                    // Longer fractions: the point moves past the first two
                                    // decimals, so "3.14159" becomes "314.159".
                                    sv = sv.Substring(0, ind) + sv.Substring(ind + 1, 2) + "." + sv.Substring(ind + 3);
                                    break;
                            }
                        }
                    }
                    // v2 is value times 100. A whole v2 within the 30-bit range is stored with
                    // flags 0x3; if the text was "12.34", v2 is 1234 and the RK int is 1234 << 2 |
                    // 3.
                    double v2 = System.Double.Parse(sv, CultureInfo.InvariantCulture);
                    if (v2 == MaxIntRKD || v2 == MinIntRKD)
                    {
                        celldata.RawType = RawCellValueType.RK;
                        celldata.Value = (int)v2 << 0x2 | 0x3;
                        return;
                    }
                    if (v2 < MaxIntRKD && v2 > MinIntRKD)
                    {
                        int iv = (int)v2;
                        if (Math.Abs(v2 - iv) < Double.Epsilon)
                        {
                            iv = iv << 2;
                            iv |= 3;
                            celldata.RawType = RawCellValueType.RK;
                            celldata.Value = iv;
                            return;
                        }
                    }
                    // Not a whole number of hundredths in range: v2 is tried as a truncated double
                    // with the divide flag 0x1.
                    v = BitConverter.DoubleToInt64Bits(v2);
                    if ((v & RK_LOW_BITS) == 0)
                    {
                        celldata.RawType = RawCellValueType.RK;
                        celldata.Value = (int)(v >> 0x20) | 0x1;
                        return;
                    }
                }
                // Either too large to scale safely or no scaled form was exact, so the original
                // double is stored.
                celldata.RawType = RawCellValueType.Double;
                celldata.Value = value;
            }
        }
        /// <summary>
        /// Encodes the decimal pInt.pDec, where pInt is the integer-part text (it may be "-0", "0"
        /// or empty) and pDec holds fraction digits. One or two fraction digits become an integer
        /// count of hundredths, so "12" and "5" give "1250". Longer fractions are parsed as
        /// doubles, first as written and then with the point moved two places right for the divide
        /// form.
        /// </summary>
        internal static void ToCellData(string pInt, string pDec, CellData celldata)
        {
            if (pDec.Length < 3)
            {
                IntegerString100ToCellData(pDec.Length == 1 ? pInt + pDec + '0' : pInt + pDec, celldata);
                return;
            }
            // Three or more fraction digits cannot be a whole number of hundredths, so the double
            // as written is tried first.
            double v2 = double.Parse(pInt + "." + pDec, CultureInfo.InvariantCulture);
            long v = BitConverter.DoubleToInt64Bits(v2);
            if ((v & RK_LOW_BITS) == 0)
            {
                celldata.RawType = RawCellValueType.RK;
                celldata.Value = (int)(v >> 0x20);
                return;
            }
            if (pDec.Length > 2)
            {
                // Moves the point two places right in the text, so "1.2345" becomes "123.45". That
                // value is stored with the divide flag if its low 34 bits are zero.
                double v3 = double.Parse(pInt + pDec.Substring(0, 2) + "." + pDec.Substring(2), CultureInfo.InvariantCulture);
                v = BitConverter.DoubleToInt64Bits(v3);
                if ((v & RK_LOW_BITS) == 0)
                {
                    celldata.RawType = RawCellValueType.RK;
                    celldata.Value = (int)(v >> 32) | 1;
                    return;
                }
            }
            // Neither form is exact, so the unscaled parse is kept as a plain Double.
            celldata.RawType = RawCellValueType.Double;
            celldata.Value = v2;
        }
        /// <summary>
        /// Encodes decimal text with an optional 'E' or 'e' exponent. Exponents from -19 to 19 are
        /// folded into integer and fraction digit strings, so powers of ten shift the digits rather
        /// than a binary value. Other exponents go through double.Parse, with an exponent+2 retry
        /// for the divide form. Malformed text makes int.Parse or double.Parse throw.
        /// </summary>
        internal static void ToCellData(string value, CellData celldata)
        {

            int expInd = value.IndexOf('E');
            if (expInd < 0)
            {
                expInd = value.IndexOf('e');
            }
            if (expInd < 0)
            {
                int ind = value.IndexOf('.');
                if (ind < 0)
                {
                    IntegerStringToCellData(value, celldata);
                    return;
                }
                // Finds the last non-zero fraction digit so that trailing zeros are dropped:
                // "12.500" is passed on as "12" and "5".
                for (int i = value.Length - 1; i > ind; i--)
                {
                    if (value[i] != '0')
                    {
                        ToCellData(value.Substring(0, ind), value.Substring(ind + 1, i - ind), celldata);
                        return;
                    }
                }
                // Every fraction digit is zero. A point at index 0 (".000") also means there are
                // no integer digits, so the value is zero.
                if (ind == 0)
                {
                    celldata.RawType = RawCellValueType.RK;
                    celldata.Value = RK_ZERO;
                    return;
                }
                // "12.00" is handled as the integer "12".
                IntegerStringToCellData(value.Substring(0, ind), celldata);
                return;
            }

            // E
            int expVal = int.Parse(value[expInd + 1] == '+' ? value.Substring(expInd + 2) : value.Substring(expInd + 1), CultureInfo.InvariantCulture);
            // Exponent 0 (the exponent text after an optional '+' was parsed above) is handled
            // like text with no exponent. If the fraction is all zeros, the loop leaves expInd on
            // the point, so the Substring below takes only the integer digits.
            if (expVal == 0)
            {
                int ind = value.IndexOf('.');
                if (ind > -1 && ind < expInd)
                {
                    expInd--;
                    for (; expInd > ind; expInd--)
                    {
                        if (value[expInd] != '0')
                        {
                            ToCellData(value.Substring(0, ind), value.Substring(ind + 1, expInd - ind), celldata);
                            return;
                        }
                    }
                }
                IntegerStringToCellData(value.Substring(0, expInd), celldata);
                return;
            }
            if (expVal < 0)
            {
                // A small negative exponent moves the point left on the digits. This first branch
                // handles a mantissa with a non-zero fraction digit; expInd steps back from the
                // 'E' to the last such digit.
                if (expVal > -20)
                {
                    int ind = value.IndexOf('.');
                    if (ind > -1 && ind < expInd)
                    {
                        expInd--;
                        for (; expInd > ind; expInd--)
                        {
                            if (value[expInd] != '0')
                            {
                                // For a negative number the '-' sits at index 0, so the
                                // integer-digit count is ind - 1 and the tests compare with 1 -
                                // expVal rather than -expVal.
                                if (value[0] == '-')
                                {
                                    if (ind > 1 - expVal)
                                    {
                                        // Enough integer digits remain: "-123.45E-2" (ind 4,
                                        // expVal -2) splits into "-1" and "23" + "45", i.e.
                                        // -1.2345.
                                        ToCellData(value.Substring(0, ind + expVal), value.Substring(ind + expVal, -expVal) + value.Substring(ind + 1, expInd - ind), celldata);
                                    }
                                    else if (ind == 1- expVal)
                                    {
                                        // Every integer digit moves into the fraction: "-12.5E-2"
                                        // becomes "-0" and "125".
                                        ToCellData("-0", value.Substring(1, ind - 1) + value.Substring(ind + 1, expInd - ind), celldata);
                                    }
                                    else
                                    {
                                        // Leading zeros are needed: "-1.5E-3" becomes "-0" and
                                        // "00" + "1" + "5", i.e. -0.0015.
                                        ToCellData("-0", new string('0', 1 - expVal - ind) + value.Substring(1, ind - 1) + value.Substring(ind + 1, expInd - ind), celldata);
                                    }
                                }
                                else
                                {
                                    if (ind > -expVal)
                                    {
                                        // Positive example: "123.45E-2" splits into "1" and
                                        // "2345".
                                        ToCellData(value.Substring(0, ind + expVal), value.Substring(ind + expVal, -expVal) + value.Substring(ind + 1, expInd - ind), celldata);
                                    }
                                    else if (ind == - expVal)
                                    {
                                        // "12.5E-2" becomes "0" and "125".
                                        ToCellData("0", value.Substring(0, ind) + value.Substring(ind + 1, expInd - ind), celldata);
                                    }
                                    else
                                    {
                                        // "1.5E-3" becomes "0" and "0015".
                                        ToCellData("0", new string('0', - expVal - ind) + value.Substring(0, ind) + value.Substring(ind + 1, expInd - ind), celldata);
                                    }
                                }
                                return;
                            }
                        }
                    }
                    // No non-zero fraction digit. The scan steps back from the point (or from the
                    // 'E' if there is no point) and walks the integer digits from the right; each
                    // trailing zero cancels one power of the negative exponent. "1200E-2" reaches
                    // expVal 0 after two zeros and becomes the integer "12".
                    expInd--;
                    if (value[0] == '-')
                    {
                        for (; expInd > 0; expInd--)
                        {
                            if (value[expInd] != '0')
                            {
                                // expInd becomes the length of the prefix ending at the last
                                // non-zero digit. That prefix is split the same way as a mantissa
                                // with a fraction, with the '-' again counted as one character.
                                expInd++;
                                if (expInd > 1 - expVal)
                                {
                                    ToCellData(value.Substring(0, expInd + expVal), value.Substring(expInd + expVal, -expVal), celldata);
                                }
                                else if (expInd == 1 - expVal)
                                {
                                    ToCellData("-0", value.Substring(1, expInd - 1), celldata);
                                }
                                else
                                {
                                    ToCellData("-0", new string('0', 1 - expVal - expInd) + value.Substring(1, expInd - 1), celldata);
                                }
                                return;
                            }
                            expVal++;
                            if (expVal == 0)
                            {
                                IntegerStringToCellData(value.Substring(0, expInd), celldata);
                                return;
                            }
                        }
                    }
                    else
                    {
                        for (; expInd > -1; expInd--)
                        {
                            if (value[expInd] != '0')
                            {
                                // Example: "1230E-3" drops one zero (expVal -2) and then splits
                                // "123" into "1" and "23", i.e. 1.23.
                                expInd++;
                                if (expInd > - expVal)
                                {
                                    ToCellData(value.Substring(0, expInd + expVal), value.Substring(expInd + expVal, -expVal), celldata);
                                }
                                else if (expInd == -expVal)
                                {
                                    ToCellData("0", value.Substring(0, expInd), celldata);
                                }
                                else
                                {
                                    ToCellData("0", new string('0', - expVal - expInd) + value.Substring(0, expInd), celldata);
                                }
                                return;
                            }
                            expVal++;
                            if (expVal == 0)
                            {
                                IntegerStringToCellData(value.Substring(0, expInd), celldata);
                                return;
                            }
                        }
                    }
                    // Every digit was zero, as in "0E-5".
                    celldata.RawType = RawCellValueType.RK;
                    celldata.Value = RK_ZERO;
                    return;
                }
                // Exponents below -308 are stored as zero. Those from -20 down to -308 fall
                // through to the double parse at the end.
                if (expVal < -308)
                {
                    celldata.RawType = RawCellValueType.RK;
                    celldata.Value = RK_ZERO;
                    return;
                }
            }
            else if (expVal < 20)
            {
                // A positive exponent below 20 moves the point right on the digits.
                int ind = value.IndexOf('.');
                if (ind < 0 || ind > expInd)
                {
                    // No point in the mantissa: expVal zeros are appended, so "15E3" becomes
                    // "15000".
                    IntegerStringToCellData(value.Substring(0, expInd) + new string('0', expVal), celldata);
                    return;
                }
                else
                {
                    int decLen = expInd - ind - 1;
                    if (expVal > decLen)
                    {
                        // More shifts than fraction digits: "1.5E3" becomes "15" + "00".
                        IntegerStringToCellData(value.Substring(0, ind) + value.Substring(ind + 1, decLen) + new string('0', expVal - decLen), celldata);
                        return;
                    }
                    else if (expVal == decLen)
                    {
                        // As many shifts as fraction digits: "1.25E2" becomes "125".
                        IntegerStringToCellData(value.Substring(0, ind) + value.Substring(ind + 1, decLen), celldata);
                        return;
                    }
                    else
                    {
                        // Fewer shifts than fraction digits: "1.2345E2" becomes "123" and "45".
                        ToCellData(value.Substring(0, ind) + value.Substring(ind + 1, expVal), value.Substring(ind + 1 + expVal, decLen - expVal), celldata);
                        return;
                    }
                }
            }
            // Exponents of 20 or more, and from -20 to -308, are parsed as a double.
            double v = double.Parse(value, CultureInfo.InvariantCulture);
            // At exponent -308 the parsed value may still be below the smallest normal double;
            // such values are stored as zero, matching ToCellData(double).
            if (expVal == -308 && v < 2.2250738585072014E-308 && v > -2.2250738585072014E-308)
            {
                celldata.RawType = RawCellValueType.RK;
                celldata.Value = RK_ZERO;
                return;
            }
            long v2 = BitConverter.DoubleToInt64Bits(v);
            if ((v2 & RK_LOW_BITS) == 0)
            {
                celldata.RawType = RawCellValueType.RK;
                celldata.Value = (int)(v2 >> 0x20);
            }
            else
            {
                // Adding 2 to the exponent text gives value*100. This is limited to exponents
                // below 306 so the rewritten number stays within double range.
                if (expVal < 306)
                {
                    double v3 = double.Parse(value.Substring(0, expInd) + "E" + PalFormatter.IntToStr(expVal + 2), CultureInfo.InvariantCulture);
                    v2 = BitConverter.DoubleToInt64Bits(v3);
                    if ((v2 & RK_LOW_BITS) == 0)
                    {
                        celldata.RawType = RawCellValueType.RK;
                        celldata.Value = (int)(v2 >> 0x20) | 0x1;
                        return;
                    }
                }
                celldata.RawType = RawCellValueType.Double;
                celldata.Value = v;
            }
        }

        /// <summary>
        /// Scans cs[start..end) once as an optionally signed decimal with an optional fraction and
        /// exponent, then stores it in celldata. Returns false, with celldata untouched, on any
        /// other character, a second point or exponent, a point after the exponent, a trailing 'E',
        /// or an exponent above 309. A non-null valueStr is parsed instead of cs whenever a full
        /// double parse is needed. Some fallbacks move the point inside cs, so the caller's array
        /// can change.
        /// </summary>
        internal static bool ToCellData(char[] cs, int start, int end, CellData celldata, string valueStr)
        {
            bool neg = cs[start] == '-';
            if (neg)
            {
                start++;
                // A lone '-' is stored as zero.
                if (start == end)
                {
                    celldata.RawType = RawCellValueType.RK;
                    celldata.Value = RK_ZERO;
                    return true;
                }
            }
            // digits keeps at most the first 17 significant integer digits, rounded on the 18th.
            // firstDigit indexes the first non-zero integer digit and lastDecDigit the last
            // non-zero fraction digit. exp is the exponent's magnitude; its sign stays in
            // cs[expPos + 1].
            long digits = 0;
            int firstDigit = -1, dotPos = -1, lastDecDigit = -1, exp = 0, expPos = -1;
            for (; start < end; start++)
            {
                switch (cs[start])
                {
                    case '0':
                        // Zeros in the exponent count only after a non-zero exponent digit, so
                        // leading exponent zeros are skipped.
                        if (expPos > -1)
                        {
                            if (exp > 0)
                            {
                                exp = exp * 10;
                                if (exp > 309) return false;
                            }
                        }
                        else if (dotPos < 0)
                        {
                            // Leading integer zeros are skipped while digits is still 0. Later
                            // zeros scale digits up to 17 significant places; zeros beyond that
                            // are dropped and accounted for later through the digit count.
                            if (digits > 0 && start - firstDigit < 17)
                            {
                                digits *= 10;
                            }
                        }
                        break;
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        if (expPos > -1)
                        {
                            exp = exp * 10 + (cs[start] - 48);
                            if (exp > 309) return false;
                        }
                        else if (dotPos < 0)
                        {
                            // Digits past the 17th are dropped, and the 18th rounds half up:
                            // "123456789012345678" keeps 12345678901234567 and then adds 1 for the
                            // final '8'.
                            if (firstDigit < 0)
                            {
                                firstDigit = start;
                                digits = cs[start] - 48;
                            }
                            else if (start - firstDigit < 17)
                            {
                                digits = digits * 10 + (cs[start] - 48);
                            }
                            else if (start - firstDigit == 17 && cs[start] > '4')
                            {
                                digits++;
                            }
                        }
                        else
                        {
                            // Fraction digits are not accumulated here. Only the index of the last
                            // non-zero one is kept, so trailing fraction zeros are ignored.
                            lastDecDigit = start;
                        }
                        break;
                    case '.':
                        if (dotPos > -1 || expPos > -1)
                            return false;
                        dotPos = start;
                        break;
                    case 'E':
                    case 'e':
                        // Rejects a second exponent and an 'E' as the last character.
                        if (expPos > -1 || start + 1 == end)
                            return false;
                        // No non-zero digit before the exponent, as in "0E5" or ".00e-3": the
                        // value is zero whatever the exponent says.
                        if (firstDigit < 0 && lastDecDigit < 0)
                        {
                            celldata.RawType = RawCellValueType.RK;
                            celldata.Value = RK_ZERO;
                            return true;
                        }
                        expPos = start;
                        char c2 = cs[start + 1];
                        // Skips an explicit exponent sign; it is read back later from cs[expPos +
                        // 1].
                        if (c2 == '-' || c2 == '+')
                        {
                            start++;
                        }
                        break;
                    default:
                        return false;
                }
            }
            // No non-zero fraction digit: the value is the integer digits, possibly scaled by the
            // exponent.
            if (lastDecDigit < 0)
            {
                if (digits == 0)
                {
                    celldata.RawType = RawCellValueType.RK;
                    celldata.Value = RK_ZERO;
                    return true;
                }
                if (expPos < 0)
                {
                    if (dotPos < 0)
                    {
                        // lastDecDigit is reused here as the number of integer digits counted from
                        // the first non-zero one.
                        lastDecDigit = end - firstDigit;
                    }
                    else
                    {
                        lastDecDigit = dotPos - firstDigit;
                    }
                    // Over 17 digits: digits holds the rounded top 17, so it is scaled by 10 per
                    // dropped digit, and a 20-digit integer becomes digits * 10^3. When the last
                    // fifteen kept digits are all 9s, the full text is parsed as a double instead.
                    if (lastDecDigit > 17)
                    {
                        if (digits % 1000000000000000L == 999999999999999L)
                        {
                            celldata.RawType = RawCellValueType.Double;
                            if (valueStr != null)
                            {
                                celldata.Value = double.Parse(valueStr, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                double v = double.Parse(new string(cs, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
                                celldata.Value = neg ? -v : v;
                            }
                        }
                        else
                        {
                            IntPartToCellData((neg ? -digits : digits) * Math.Pow(10, lastDecDigit - 17), celldata);
                        }
                    }
                    else
                        ToCellData(neg ? -digits : digits, celldata);
                    return true;
                }
                else
                {
                    if (dotPos < 0)
                    {
                        // Without a point, the integer part ends at the 'E'.
                        dotPos = expPos;
                    }
                    if (digits % 1000000000000000L == 999999999999999L)
                    {
                        celldata.RawType = RawCellValueType.Double;
                        if (valueStr != null)
                        {
                            celldata.Value = double.Parse(valueStr, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            // With exponent 0, only the mantissa is parsed.
                            double v = double.Parse(new string(cs, firstDigit, (exp == 0 ? expPos : end) - firstDigit), CultureInfo.InvariantCulture);
                            celldata.Value = neg ? -v : v;
                        }
                        return true;
                    }
                    else if (cs[expPos + 1] != '-')
                    {
                        // Positive exponent: the result is digits times 10 to the power (dropped
                        // digits + exp), so "25E3" gives 25 * 10^3. The scaled result goes through
                        // IntPartToCellData.
                        if (dotPos - firstDigit > 17)
                        {
                            if (exp == 0)
                            {
                                IntPartToCellData((neg ? -digits : digits) * Math.Pow(10, dotPos - firstDigit - 17), celldata);
                            }
                            else
                            {
                                IntPartToCellData((neg ? -digits : digits) * Math.Pow(10, dotPos - firstDigit - 17 + exp), celldata);
                            }
                        }
                        else if (exp == 0)
                        {
                            ToCellData(neg ? -digits : digits, celldata);
                        }
                        else
                        {
                            IntPartToCellData((neg ? -digits : digits) * Math.Pow(10, exp), celldata);
                        }
                        return true;
                    }
                    else // E-
                    {
                        // Negative exponent: dropped integer digits absorb part of it first. If
                        // they outnumber exp, the result is still digits times a power of ten;
                        // otherwise exp is reduced by their count and the remainder divides
                        // digits.
                        if (dotPos - firstDigit > 17)
                        {
                            if (exp == 0)
                            {
                                IntPartToCellData((neg ? -digits : digits) * Math.Pow(10, dotPos - firstDigit - 17), celldata);
                                return true;
                            }
                            if (dotPos - firstDigit - 17 > exp)
                            {
                                IntPartToCellData((neg ? -digits : digits) * Math.Pow(10, dotPos - firstDigit - 17 - exp), celldata);
                                return true;
                            }
                            exp -= dotPos - firstDigit - 17;
                        }
                        // exp 0 means digits is the value. For exp 1 and 2 the value is digits/10
                        // or digits/100, stored as a whole integer when possible or else as
                        // hundredths.
                        if (exp == 0)
                        {
                            ToCellData(neg ? -digits : digits, celldata);
                            return true;
                        }
                        if (exp == 1)
                        {
                            // "120E-1" ends in 0 and becomes 12; "125E-1" becomes 1250 hundredths,
                            // i.e. 12.50.
                            if (digits % 10 == 0)
                            {
                                ToCellData((neg ? -digits : digits) / 10, celldata);
                            }
                            else if (!TryLong100ToCellData(neg ? -digits * 10 : digits * 10, celldata))
                            {
                                celldata.RawType = RawCellValueType.Double;
                                if (valueStr != null)
                                {
                                    celldata.Value = double.Parse(valueStr, CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    double v = double.Parse(new string(cs, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
                                    celldata.Value = neg ? -v : v;
                                }
                            }
                            return true;
                        }
                        if (exp == 2)
                        {
                            // "1200E-2" becomes 12; "1234E-2" becomes 1234 hundredths, i.e. 12.34.
                            if (digits % 100 == 0)
                            {
                                ToCellData((neg ? -digits : digits) / 100, celldata);
                            }
                            else if (!TryLong100ToCellData(neg ? -digits : digits, celldata))
                            {
                                celldata.RawType = RawCellValueType.Double;
                                if (valueStr != null)
                                {
                                    celldata.Value = double.Parse(valueStr, CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    double v = double.Parse(new string(cs, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
                                    celldata.Value = neg ? -v : v;
                                }
                            }
                            return true;
                        }
                        // Taking 2 off for the divide flag leaves exp as the number of trailing
                        // zeros digits must still lose. Example "123400E-4": exp becomes 2, digits
                        // drops two zeros to 1234, and that is stored as 12.34.
                        exp -= 2;
                        if (exp < Math.Min(dotPos - firstDigit, 17))
                        {
                            lastDecDigit = exp;
                            while (true)
                            {
                                if (digits % 10 != 0) //后面有小数点，不处理
                                {
                                    break;
                                }
                                digits /= 10;
                                lastDecDigit--;
                                if (lastDecDigit == 0)
                                {
                                    // "1000000E-4" reaches 10000 here; it is divisible by 100 and
                                    // is stored as the integer 100.
                                    if (digits % 100 == 0)
                                        ToCellData((neg ? -digits : digits) / 100, celldata);
                                    else if (!TryLong100ToCellData(neg ? -digits : digits, celldata))
                                    {
                                        celldata.RawType = RawCellValueType.Double;
                                        if (valueStr != null)
                                        {
                                            celldata.Value = double.Parse(valueStr, CultureInfo.InvariantCulture);
                                        }
                                        else
                                        {
                                            double v = double.Parse(new string(cs, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
                                            celldata.Value = neg ? -v : v;
                                        }
                                    }
                                    return true;
                                }
                            }
                        }
                        // Adds back the dropped-digit count, so exp is now the text's exponent
                        // minus 2, which the exponent rewrite at the end uses to form value*100.
                        if (dotPos - firstDigit > 17)
                        {
                            exp += dotPos - firstDigit - 17;
                        }
                    }
                }
            }
            else if (firstDigit < 0)
            {
                // Non-zero fraction digits but no non-zero integer digit, as in "0.25" or ".0125".
                if (exp == 0)
                {
                    // One significant fraction place: "0.5" gives 50 hundredths, stored with flags
                    // 0x3 because RK_ZERO + 1 is evaluated before |.
                    if (lastDecDigit - dotPos == 1) // _.n
                    {
                        digits = (cs[lastDecDigit] - 48) * 10;
                        celldata.RawType = RawCellValueType.RK;
                        celldata.Value = (((int)((neg ? -digits : digits) << 0x2)) | RK_ZERO + 1);
                    }
                    else if (lastDecDigit - dotPos == 2)
                    {    // 0.nn
                        // Two places: "0.05" gives 5 hundredths and "0.25" gives 25.
                        digits = cs[lastDecDigit] - 48 + (cs[lastDecDigit - 1] - 48) * 10;
                        celldata.RawType = RawCellValueType.RK;
                        celldata.Value = (((int)((neg ? -digits : digits) << 0x2)) | RK_ZERO + 1);
                    }
                    else
                    {
                        // Longer fractions try the parsed value as a truncated double first. Then
                        // cs is edited to move the point two places right, for value*100: ".0125"
                        // becomes "01.25".
                        double v;
                        if (valueStr != null)
                        {
                            v = double.Parse(valueStr, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            v = double.Parse(new string(cs, dotPos, lastDecDigit + 1 - dotPos), CultureInfo.InvariantCulture);
                            if (neg)
                                v = -v;
                        }
                        if (TryDoubleToCellData(v, celldata))
                        {
                            return true;
                        }
                        cs[dotPos] = cs[dotPos + 1];
                        cs[dotPos + 1] = cs[dotPos + 2];
                        cs[dotPos + 2] = '.';
                        double v2 = double.Parse(new string(cs, dotPos, lastDecDigit + 1 - dotPos), CultureInfo.InvariantCulture);
                        if (!TryDouble100ToCellData(neg ? -v2 : v2, celldata))
                        {
                            celldata.RawType = RawCellValueType.Double;
                            celldata.Value = v;
                        }
                    }
                    return true;
                }
                else if (cs[expPos + 1] != '-')
                {
                    // Positive exponent with at most exp + 2 fraction places means value*100 is a
                    // whole number. The fraction digits are folded into digits, and each one
                    // consumed lowers exp.
                    if (lastDecDigit - dotPos <= exp + 2)
                    {
                        // expPos is reused as the scan index; it is not needed as the 'E' position
                        // after this point.
                        expPos = dotPos + 1;
                        for (; expPos <= lastDecDigit; expPos++)
                        {
                            if (firstDigit < 0)
                            {
                                if (cs[expPos] != '0')
                                {
                                    firstDigit = expPos;
                                    digits = (cs[expPos] - 48);
                                }
                            }
                            else if (expPos - firstDigit < 17)
                            {
                                digits = digits * 10 + (cs[expPos] - 48);
                            }
                            else
                            {
                                if (expPos - firstDigit == 17 && cs[expPos] > '4')
                                {
                                    digits++;
                                }
                                break;
                            }
                            exp--;
                        }
                        // exp now tells how far digits is from the value: 0 is exact, -1 or -2
                        // means hundredths after padding, and a positive value means zeros are
                        // still to be appended. "0.125E2" leaves digits 125 and exp -1, stored as
                        // 1250 hundredths (12.5).
                        if (exp == 0)
                            ToCellData(neg ? -digits : digits, celldata);
                        else if (exp < 0)
                        {
                            if (exp == -1)
                            {
                                digits *= 10;
                            }
                            if (!TryLong100ToCellData(neg ? -digits : digits, celldata))
                            {
                                celldata.RawType = RawCellValueType.Double;
                                if (valueStr != null)
                                {
                                    celldata.Value = double.Parse(valueStr, CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    double v = double.Parse(new string(cs, dotPos, end - dotPos), CultureInfo.InvariantCulture);
                                    celldata.Value = neg ? -v : v;
                                }
                            }
                        }
                        else if (lastDecDigit - firstDigit + exp < 18)
                        {
                            // The total digit length is small enough here, so the remaining zeros
                            // are appended by multiplying digits.
                            for (; exp > 0; exp--)
                            {
                                digits *= 10;
                            }
                            ToCellData(neg ? -digits : digits, celldata);
                        }
                        else if (digits % 1000000000000000L == 999999999999999L)
                        {
                            celldata.RawType = RawCellValueType.Double;
                            if (valueStr != null)
                            {
                                celldata.Value = double.Parse(valueStr, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                double v = double.Parse(new string(cs, dotPos, end - dotPos), CultureInfo.InvariantCulture);
                                celldata.Value = neg ? -v : v;
                            }
                        }
                        else
                            IntPartToCellData((neg ? -digits : digits) * Math.Pow(10, exp), celldata);
                    }
                    else
                    {
                        // More fraction places than exp + 2: parse the double, either from
                        // valueStr or from cs with the point moved exp places right. Try it as a
                        // truncated double, then move the point two more places for the divide
                        // form.
                        double v;
                        if (valueStr != null)
                        {
                            v = double.Parse(valueStr, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            // Array.Copy copes with the overlapping ranges; ".12345E2" becomes
                            // "12.345" in cs.
                            Array.Copy(cs, dotPos + 1, cs, dotPos, exp);
                            cs[dotPos + exp] = '.';
                            v = double.Parse(new string(cs, dotPos, lastDecDigit + 1 - dotPos), CultureInfo.InvariantCulture);
                            if (neg)
                                v = -v;
                        }
                        if (TryDoubleToCellData(v, celldata))
                        {
                            return true;
                        }
                        // If valueStr was parsed, cs still has the point in its original place and
                        // is shifted by exp + 2. Otherwise cs was already shifted by exp and needs
                        // two more places.
                        if (valueStr != null)
                        {
                            Array.Copy(cs, dotPos + 1, cs, dotPos, exp + 2);
                        }
                        else
                        {
                            cs[dotPos + exp] = cs[dotPos + exp + 1];
                            cs[dotPos + exp + 1] = cs[dotPos + exp + 2];
                        }
                        cs[dotPos + exp + 2] = '.';
                        double v2 = double.Parse(new string(cs, dotPos, lastDecDigit + 1 - dotPos), CultureInfo.InvariantCulture);
                        if (!TryDouble100ToCellData(neg ? -v2 : v2, celldata))
                        {
                            celldata.RawType = RawCellValueType.Double;
                            celldata.Value = v;
                        }
                    }
                    return true;
                }
                else //E-
                {
                    // Negative exponent: parsing starts at the point and the final section below
                    // handles the value, with exp lowered by 2 for the value*100 retry.
                    firstDigit = dotPos;
                    exp -= 2;
                }
            }
            else
            {
                // Both integer and non-zero fraction digits. With more than 17 integer digits the
                // fraction is ignored, and digits is scaled by the dropped digits plus the signed
                // exponent.
                if (dotPos - firstDigit > 17)
                {
                    if (digits % 1000000000000000L == 999999999999999L)
                    {
                        celldata.RawType = RawCellValueType.Double;
                        if (valueStr != null)
                        {
                            celldata.Value = double.Parse(valueStr, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            double v = double.Parse(new string(cs, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
                            celldata.Value = neg ? -v : v;
                        }
                    }
                    else if (exp == 0)
                    {
                        IntPartToCellData((neg ? -digits : digits) * Math.Pow(10, dotPos - firstDigit - 17), celldata);
                    }
                    else
                    {
                        IntPartToCellData((neg ? -digits : digits) * Math.Pow(10, dotPos - firstDigit - 17 + (cs[expPos + 1] == '-' ? -exp : exp)), celldata);
                    }
                    return true;
                }
                else
                {
                    // Exactly 17 integer digits: the fraction is again ignored.
                    if (dotPos - firstDigit == 17)
                    {
                        if (exp == 0)
                        {
                            IntPartToCellData(neg ? -digits : digits, celldata);
                        }
                        else if (digits % 1000000000000000L == 999999999999999L)
                        {
                            celldata.RawType = RawCellValueType.Double;
                            if (valueStr != null)
                            {
                                celldata.Value = double.Parse(valueStr, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                double v = double.Parse(new string(cs, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
                                celldata.Value = neg ? -v : v;
                            }
                        }
                        else
                            IntPartToCellData((neg ? -digits : digits) * Math.Pow(10, (cs[expPos + 1] == '-' ? -exp : exp)), celldata);
                        return true;
                    }
                    // No exponent: one or two fraction places join digits as hundredths, so "12.5"
                    // gives 1250 and "3.14" gives 314.
                    if (exp == 0)
                    {
                        if (lastDecDigit - dotPos == 1)
                        {
                            digits = digits * 100 + (cs[lastDecDigit] - 48) * 10;
                        }
                        else if (lastDecDigit - dotPos == 2)
                        {
                            digits = digits * 100 + (cs[lastDecDigit - 1] - 48) * 10 + (cs[lastDecDigit] - 48);
                        }
                        else
                        {
                            // Three or more fraction places follow the same steps as the
                            // integer-free case: parse, try the truncated double, then move the
                            // point two places in cs and try the divide form.
                            double v;
                            if (valueStr != null)
                            {
                                v = double.Parse(valueStr, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                v = double.Parse(new string(cs, firstDigit, lastDecDigit + 1 - firstDigit), CultureInfo.InvariantCulture);
                                if (neg)
                                    v = -v;
                            }
                            if (TryDoubleToCellData(v, celldata))
                            {
                                return true;
                            }
                            cs[dotPos] = cs[dotPos + 1];
                            cs[dotPos + 1] = cs[dotPos + 2];
                            cs[dotPos + 2] = '.';
                            double v2 = double.Parse(new string(cs, firstDigit, lastDecDigit + 1 - firstDigit), CultureInfo.InvariantCulture);
                            if (!TryDouble100ToCellData(neg ? -v2 : v2, celldata))
                            {
                                celldata.RawType = RawCellValueType.Double;
                                celldata.Value = v;
                            }
                            return true;
                        }
                        if (!TryLong100ToCellData(neg ? -digits : digits, celldata))
                        {
                            celldata.RawType = RawCellValueType.Double;
                            if (valueStr != null)
                            {
                                celldata.Value = double.Parse(valueStr, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                double v = double.Parse(new string(cs, firstDigit, lastDecDigit + 1 - firstDigit), CultureInfo.InvariantCulture);
                                celldata.Value = neg ? -v : v;
                            }
                        }
                        return true;
                    }
                    if (cs[expPos + 1] != '-')
                    {
                        // Positive exponent and value*100 is a whole number: fraction digits are
                        // appended to digits, lowering exp for each. "1.25E1" gives 125 with exp
                        // -1, i.e. 1250 hundredths.
                        if (lastDecDigit - dotPos <= exp + 2)
                        {
                            // Caps the appended positions at index firstDigit + 17, a count that
                            // includes the point, and rounds on the next character.
                            if (lastDecDigit >= firstDigit + 18)
                            {
                                lastDecDigit = firstDigit + 17;
                                if (cs[lastDecDigit + 1] > '4')
                                {
                                    digits++;
                                }
                            }
                            dotPos++;
                            for (; dotPos <= lastDecDigit; dotPos++)
                            {
                                digits = digits * 10 + (cs[dotPos] - 48);
                                exp--;
                            }

                            if (exp == 0)
                            {
                                ToCellData(neg ? -digits : digits, celldata);
                                return true;
                            }
                            if (exp == -2)
                            {
                                if (TryLong100ToCellData(neg ? -digits : digits, celldata))
                                {
                                    return true;
                                }
                            }
                            else if (exp == -1)
                            {
                                if (TryLong100ToCellData(neg ? -digits * 10 : digits * 10, celldata))
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                // exp is still positive: multiply out when the result stays short
                                // enough, otherwise scale as a double unless the kept digits end
                                // in fifteen 9s.
                                if (lastDecDigit - firstDigit + exp < 19)
                                {
                                    for (; exp > 0; exp--)
                                    {
                                        digits *= 10;
                                    }
                                    ToCellData(neg ? -digits : digits, celldata);
                                    return true;
                                }
                                if (digits % 1000000000000000L != 999999999999999L)
                                {
                                    IntPartToCellData((neg ? -digits : digits) * Math.Pow(10, exp), celldata);
                                    return true;
                                }
                            }
                            // The remaining cases parse the full text and store it as a truncated
                            // double or a plain Double.
                            double v;
                            if (valueStr != null)
                            {
                                v = double.Parse(valueStr, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                v = double.Parse(new string(cs, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
                                if (neg)
                                    v = -v;
                            }
                            if (!TryDoubleToCellData(v, celldata))
                            {
                                celldata.RawType = RawCellValueType.Double;
                                celldata.Value = v;
                            }
                        }
                        else
                        {
                            // More fraction places than exp + 2: try the parsed value first, then
                            // move the point exp + 2 places right in cs. The text up to
                            // lastDecDigit, without its exponent, is then value*100.
                            double v;
                            if (valueStr != null)
                            {
                                v = double.Parse(valueStr, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                v = double.Parse(new string(cs, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
                                if (neg)
                                    v = -v;
                            }
                            if (TryDoubleToCellData(v, celldata))
                            {
                                return true;
                            }
                            exp += 2;
                            Array.Copy(cs, dotPos + 1, cs, dotPos, exp);
                            cs[dotPos + exp] = '.';
                            double v2 = double.Parse(new string(cs, firstDigit, lastDecDigit - firstDigit + 1), CultureInfo.InvariantCulture);
                            if (!TryDouble100ToCellData(neg ? -v2 : v2, celldata))
                            {
                                celldata.RawType = RawCellValueType.Double;
                                celldata.Value = v;
                            }
                        }
                        return true;
                    }
                    // E-
                    else if (exp == 1 && lastDecDigit == dotPos - 1 && TryLong100ToCellData(digits * 10 + (cs[lastDecDigit] - 48), celldata))
                    {
                        return true;
                    }
                }
            }

            // Final path, reached mainly by negative exponents. The full number is parsed and
            // tried as zero or a truncated double. Failing that, the exponent digits after "E-"
            // are overwritten with the current exp and the shortened text is parsed again; in the
            // branches that lowered exp by 2, that text is value*100 and is tried with the divide
            // flag.
            double d2;
            if (valueStr != null)
            {
                d2 = double.Parse(valueStr, CultureInfo.InvariantCulture);
            }
            else
            {
                d2 = double.Parse(new string(cs, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
                if (neg)
                    d2 = -d2;
            }
            if (NumberHelper.IsZero(d2))
            {
                celldata.RawType = RawCellValueType.RK;
                celldata.Value = RK_ZERO;
                return true;
            }
            if (TryDoubleToCellData(d2, celldata))
            {
                return true;
            }
            // Writes exp as one to three digits starting two characters after the 'E' (past the
            // '-'). expPos moves to the last digit written so the parse stops there: "1.5E-10"
            // with exp 8 is read as "1.5E-8".
            if (exp < 10) // 1 digit
            {
                expPos += 2;
                cs[expPos] = (char)(48 + exp);
            }
            else if (exp < 100) // 2 digits
            {
                expPos += 3;
                cs[expPos - 1] = (char)(48 + exp / 10);
                cs[expPos] = (char)(48 + exp % 10);
            }
            else // 3 digits
            {
                expPos += 4;
                cs[expPos - 2] = (char)(48 + exp / 100);
                exp %= 100;
                cs[expPos - 1] = (char)(48 + exp / 10);
                cs[expPos] = (char)(48 + exp % 10);
            }
            double v3 = double.Parse(new string(cs, firstDigit, expPos + 1 - firstDigit), CultureInfo.InvariantCulture);
            if (!TryDouble100ToCellData(neg ? -v3 : v3, celldata))
            {
                celldata.RawType = RawCellValueType.Double;
                celldata.Value = d2;
            }
            return true;
        }
        /// <summary>
        /// Stores a double built by scaling digits. Only the truncated-double form is tried, then
        /// dv*100 with the divide flag within the overflow limit, else a plain Double; the integer
        /// RK forms are not tried here.
        /// </summary>
        private static void IntPartToCellData(double dv, CellData celldata)
        {
            long v = BitConverter.DoubleToInt64Bits(dv);
            if ((v & RK_LOW_BITS) == 0)
            {
                celldata.RawType = RawCellValueType.RK;
                celldata.Value = (int)(v >> 0x20);
                return;
            }
            if (dv <= MaxDoubleRK && dv >= MinDoubleRK)
            {
                v = BitConverter.DoubleToInt64Bits(dv * 100);
                if ((v & RK_LOW_BITS) == 0)
                {
                    celldata.RawType = RawCellValueType.RK;
                    celldata.Value = (int)(v >> 0x20) | 0x1;
                    return;
                }
            }
            celldata.RawType = RawCellValueType.Double;
            celldata.Value = dv;
        }

        /// <summary>
        /// Stores dv as a truncated-double RK if its low 34 bits are zero; otherwise returns false
        /// and leaves celldata unchanged.
        /// </summary>
        private static bool TryDoubleToCellData(double dv, CellData celldata)
        {
            long v = BitConverter.DoubleToInt64Bits(dv);
            if ((v & RK_LOW_BITS) != 0) return false;
            celldata.RawType = RawCellValueType.RK;
            celldata.Value = (int)(v >> 0x20);
            return true;
        }

        /// <summary>
        /// Same test on dv, which callers pass as value*100; on success the high word is stored
        /// with the divide flag 0x1.
        /// </summary>
        private static bool TryDouble100ToCellData(double dv, CellData celldata)
        {
            long v = BitConverter.DoubleToInt64Bits(dv);
            if ((v & RK_LOW_BITS) != 0) return false;
            celldata.RawType = RawCellValueType.RK;
            celldata.Value = (int)(v >> 0x20) | 0x1;
            return true;
        }

        /// <summary>
        /// lv is the value in hundredths. Within the 30-bit range it is stored as an integer with
        /// flags 0x3, so 1234 stores 12.34. Otherwise lv is converted to a double and tried with
        /// the divide flag. Returns false, with celldata untouched, when neither fits.
        /// </summary>
        private static bool TryLong100ToCellData(long lv, CellData celldata)
        {
            if (lv <= MaxIntRK && lv >= MinIntRK)
            {
                celldata.RawType = RawCellValueType.RK;
                celldata.Value = (int)lv << 0x2 | RK_ZERO + 1;
                return true;
            }
            // lv is reused for the bit pattern of (double)lv.
            lv = BitConverter.DoubleToInt64Bits(lv);
            if ((lv & RK_LOW_BITS) == 0)
            {
                celldata.RawType = RawCellValueType.RK;
                celldata.Value = (int)(lv >> 0x20) | 0x1;
                return true;
            }
            return false;
        }

        /// <summary>
        /// value holds the digits of a number times 100 with no point, such as "1250" for 12.50. It
        /// is tried as an integer with flags 0x3, then as a truncated double with flag 0x1. After
        /// that the real value (point inserted two places from the right) is tried as zero, a
        /// truncated double, or a plain Double.
        /// </summary>
        private static void IntegerString100ToCellData(string value, CellData celldata)
        {
            Int64 v;
            // The text is parsed as a long only when CanBeLongToRK says it fits; otherwise it goes
            // through double.Parse.
            if (CanBeLongToRK(value))
            {
                v = Int64.Parse(value, CultureInfo.InvariantCulture);
                if (v <= MaxIntRK && v >= MinIntRK)
                {
                    celldata.RawType = RawCellValueType.RK;
                    celldata.Value = (int)v << 0x2 | 0x3;
                    return;
                }
                // Outside the 30-bit range the same long is tried as a truncated double carrying
                // the divide flag.
                v = BitConverter.DoubleToInt64Bits(v);
            }
            else
            {
                v = BitConverter.DoubleToInt64Bits(Double.Parse(value, CultureInfo.InvariantCulture));
            }
            if ((v & RK_LOW_BITS) == 0)
            {
                celldata.RawType = RawCellValueType.RK;
                celldata.Value = (int)(v >> 0x20) | 0x1;
                return;
            }
            // Inserts the point two characters from the right, so "1250" is read as "12.50"; this
            // needs at least two characters in value.
            double d = Double.Parse(value.Substring(0, value.Length - 2) + "." + value.Substring(value.Length - 2), CultureInfo.InvariantCulture);
            if (d < 2.2250738585072014E-308 && d > -2.2250738585072014E-308)
            {
                celldata.RawType = RawCellValueType.RK;
                celldata.Value = RK_ZERO;
                return;
            }
            v = BitConverter.DoubleToInt64Bits(d);
            if ((v & RK_LOW_BITS) == 0)
            {
                celldata.RawType = RawCellValueType.RK;
                celldata.Value = (int)(v >> 0x20);
            }
            else
            {
                celldata.RawType = RawCellValueType.Double;
                celldata.Value = d;
            }
        }

        /// <summary>
        /// value holds optionally signed integer digits. Text that fits a long goes through
        /// ToCellData(long). Larger text is parsed as a double and tried as zero, then a truncated
        /// double, then, within the overflow limit, with "00" appended for the divide form.
        /// </summary>
        private static void IntegerStringToCellData(string value, CellData celldata)
        {
            if (CanBeLongToRK(value))
            {
                ToCellData(Int64.Parse(value, CultureInfo.InvariantCulture), celldata);
                return;
            }
            double d = Double.Parse(value, CultureInfo.InvariantCulture);
            if (d < 2.2250738585072014E-308 && d > -2.2250738585072014E-308)
            {
                celldata.RawType = RawCellValueType.RK;
                celldata.Value = RK_ZERO;
                return;
            }
            long v = BitConverter.DoubleToInt64Bits(d);
            if ((v & RK_LOW_BITS) == 0)
            {
                celldata.RawType = RawCellValueType.RK;
                celldata.Value = (int)(v >> 0x20);
                return;
            }
            if (d <= MaxDoubleRK && d >= MinDoubleRK)
            {
                v = BitConverter.DoubleToInt64Bits(Double.Parse(value + "00", CultureInfo.InvariantCulture));
                if ((v & RK_LOW_BITS) == 0)
                {
                    celldata.RawType = RawCellValueType.RK;
                    celldata.Value = (int)(v >> 0x20) | 0x1;
                    return;
                }
            }
            celldata.RawType = RawCellValueType.Double;
            celldata.Value = d;
        }

        /// <summary>
        /// Writes value at buffer[offset] using the same sequence of forms as ToCellData(long,
        /// celldata, true). Returns the byte count: 4 for an RK int, 8 for the raw double bits. The
        /// buffer needs room for 8 bytes in case the last form is used.
        /// </summary>
        internal static int ToBytes(Int64 value, byte[] buffer, int offset)
        {
            if (value <= MaxIntRK && value >= MinIntRK)
            {
                int i = (int)value << 0x2;
                i |= RK_ZERO;
                // Low byte first, whatever the platform's byte order.
                buffer[offset] = (byte)(i & 0xff);
                buffer[offset + 1] = (byte)(i >> 8 & 0xff);
                buffer[offset + 2] = (byte)(i >> 16 & 0xff);
                buffer[offset + 3] = (byte)(i >> 24);
                return 4;
            }
            // l keeps the double's bits for the 8-byte fallback, because value is overwritten
            // below.
            Int64 l = BitConverter.DoubleToInt64Bits((double)value);
            if ((l & RK_LOW_BITS) == 0)
            {
                int i = (int)(l >> 0x20);
                buffer[offset] = (byte)(i & 0xff);
                buffer[offset + 1] = (byte)(i >> 8 & 0xff);
                buffer[offset + 2] = (byte)(i >> 16 & 0xff);
                buffer[offset + 3] = (byte)(i >> 24);
                return 4;
            }
            // value is reused for the bits of value*100.
            value = BitConverter.DoubleToInt64Bits(value * 100d);
            if ((value & RK_LOW_BITS) == 0)
            {
                int i = (int)(value >> 0x20) | 0x1;
                buffer[offset] = (byte)(i & 0xff);
                buffer[offset + 1] = (byte)(i >> 8 & 0xff);
                buffer[offset + 2] = (byte)(i >> 16 & 0xff);
                buffer[offset + 3] = (byte)(i >> 24);
                return 4;
            }
            // Eight bytes of the unscaled double, low byte first.
            buffer[offset] = (byte)(l & 0xff);
            buffer[offset + 1] = (byte)(l >> 8 & 0xff);
            buffer[offset + 2] = (byte)(l >> 16 & 0xff);
            buffer[offset + 3] = (byte)(l >> 24 & 0xff);
            buffer[offset + 4] = (byte)(l >> 32 & 0xff);
            buffer[offset + 5] = (byte)(l >> 40 & 0xff);
            buffer[offset + 6] = (byte)(l >> 48 & 0xff);
            buffer[offset + 7] = (byte)(l >> 56);
            return 8;
        }

        /// <summary>
        /// Byte-writing counterpart of ToCellData(double): an exact 30-bit integer, then the
        /// truncated double, then value*100 as an integer or truncated double with the divide flag,
        /// else the 8 original bytes. There is no separate zero test and the scaling is a binary
        /// multiplication; 0 and -0 both pass the whole-number test and are written as integer 0.
        /// </summary>
        internal static int ToBytes(double value, byte[] buffer, int offset)
        {
            if (value == MaxIntRKD || value == MinIntRKD)
            {
                int i1 = (int)value << 0x2;
                i1 |= 0x2;
                buffer[offset] = (byte)(i1 & 0xff);
                buffer[offset + 1] = (byte)(i1 >> 8 & 0xff);
                buffer[offset + 2] = (byte)(i1 >> 16 & 0xff);
                buffer[offset + 3] = (byte)(i1 >> 24);
                return 4;
            }
            // Whole numbers only: the difference is below Double.Epsilon only when it is exactly
            // zero.
            if (value < MaxIntRKD && value > MinIntRKD)
            {
                int i = (int)value;
                if (Math.Abs(value - i) < Double.Epsilon)
                {
                    i = i << 2;
                    i |= RK_ZERO;
                    buffer[offset] = (byte)(i & 0xff);
                    buffer[offset + 1] = (byte)(i >> 8 & 0xff);
                    buffer[offset + 2] = (byte)(i >> 16 & 0xff);
                    buffer[offset + 3] = (byte)(i >> 24);
                    return 4;
                }
            }
            Int64 l = BitConverter.DoubleToInt64Bits(value);
            if ((l & RK_LOW_BITS) == 0)
            {
                int i3 = (int)(l >> 0x20);
                buffer[offset] = (byte)(i3 & 0xff);
                buffer[offset + 1] = (byte)(i3 >> 8 & 0xff);
                buffer[offset + 2] = (byte)(i3 >> 16 & 0xff);
                buffer[offset + 3] = (byte)(i3 >> 24);
                return 4;
            }
            if (value <= MaxDoubleRK && value >= MinDoubleRK)
            {
                // From here value holds value*100, while l still has the original bits for the
                // 8-byte fallback.
                value *= 100;
                if (value == MaxIntRKD || value == MinIntRKD)
                {
                    int i1 = (int)value << 0x2;
                    i1 |= 0x3;
                    buffer[offset] = (byte)(i1 & 0xff);
                    buffer[offset + 1] = (byte)(i1 >> 8 & 0xff);
                    buffer[offset + 2] = (byte)(i1 >> 16 & 0xff);
                    buffer[offset + 3] = (byte)(i1 >> 24);
                    return 4;
                }
                if (value < MaxIntRKD && value > MinIntRKD)
                {
                    int i = (int)value;
                    if (Math.Abs(value - i) < Double.Epsilon)
                    {
                        i = i << 2;
                        i |= 3;
                        buffer[offset] = (byte)(i & 0xff);
                        buffer[offset + 1] = (byte)(i >> 8 & 0xff);
                        buffer[offset + 2] = (byte)(i >> 16 & 0xff);
                        buffer[offset + 3] = (byte)(i >> 24);
                        return 4;
                    }
                }
                Int64 l2 = BitConverter.DoubleToInt64Bits(value);
                if ((l2 & RK_LOW_BITS) == 0)
                {
                    int i3 = (int)(l2 >> 0x20) | 0x1;
                    buffer[offset] = (byte)(i3 & 0xff);
                    buffer[offset + 1] = (byte)(i3 >> 8 & 0xff);
                    buffer[offset + 2] = (byte)(i3 >> 16 & 0xff);
                    buffer[offset + 3] = (byte)(i3 >> 24);
                    return 4;
                }
            }
            buffer[offset] = (byte)(l & 0xff);
            buffer[offset + 1] = (byte)(l >> 8 & 0xff);
            buffer[offset + 2] = (byte)(l >> 16 & 0xff);
            buffer[offset + 3] = (byte)(l >> 24 & 0xff);
            buffer[offset + 4] = (byte)(l >> 32 & 0xff);
            buffer[offset + 5] = (byte)(l >> 40 & 0xff);
            buffer[offset + 6] = (byte)(l >> 48 & 0xff);
            buffer[offset + 7] = (byte)(l >> 56);
            return 8;
        }

        /// <summary>
        /// Byte-writing counterpart of ToCellData(pInt, pDec, celldata), returning 4 or 8. The
        /// 8-byte fallback writes v, the bits of the unscaled pInt.pDec, because v2 is overwritten
        /// by the shifted parse.
        /// </summary>
        internal static int ToBytes(string pInt, string pDec, byte[] buffer, int offset)
        {
            if (pDec.Length < 3)
            {
                return IntegerString100ToBytes(pDec.Length == 1 ? pInt + pDec + '0' : pInt + pDec, buffer, offset);
            }
            double v2 = double.Parse(pInt + "." + pDec, CultureInfo.InvariantCulture);
            long v = BitConverter.DoubleToInt64Bits(v2);
            if ((v & RK_LOW_BITS) == 0)
            {
                int i = (int)(v >> 0x20);
                buffer[offset] = (byte)(i & 0xff);
                buffer[offset + 1] = (byte)(i >> 8 & 0xff);
                buffer[offset + 2] = (byte)(i >> 16 & 0xff);
                buffer[offset + 3] = (byte)(i >> 24);
                return 4;
            }
            if (pDec.Length > 2)
            {
                v2 = double.Parse(pInt + pDec.Substring(0, 2) + "." + pDec.Substring(2), CultureInfo.InvariantCulture);
                long v3 = BitConverter.DoubleToInt64Bits(v2);
                if ((v3 & RK_LOW_BITS) == 0)
                {
                    int i = (int)(v3 >> 32) | 1;
                    buffer[offset] = (byte)(i & 0xff);
                    buffer[offset + 1] = (byte)(i >> 8 & 0xff);
                    buffer[offset + 2] = (byte)(i >> 16 & 0xff);
                    buffer[offset + 3] = (byte)(i >> 24);
                    return 4;
                }
            }
            buffer[offset] = (byte)(v & 0xff);
            buffer[offset + 1] = (byte)(v >> 8 & 0xff);
            buffer[offset + 2] = (byte)(v >> 16 & 0xff);
            buffer[offset + 3] = (byte)(v >> 24 & 0xff);
            buffer[offset + 4] = (byte)(v >> 32 & 0xff);
            buffer[offset + 5] = (byte)(v >> 40 & 0xff);
            buffer[offset + 6] = (byte)(v >> 48 & 0xff);
            buffer[offset + 7] = (byte)(v >> 56);
            return 8;
        }

        /// <summary>
        /// Byte-writing counterpart of ToCellData(string, celldata). Exponents from -19 to 19 are
        /// folded into digit strings in the same way; any other exponent goes to a double parse,
        /// then an exponent+2 retry for the divide form, then the 8 unscaled bytes.
        /// </summary>
        internal static int ToBytes(string value, byte[] buffer, int offset)
        {
            int expInd = value.IndexOf('E');
            if (expInd < 0)
            {
                expInd = value.IndexOf('e');
            }
            double d2;
            long v, v2;
            if (expInd < 0)
            {
                // expInd is reused for the point's position.
                expInd = value.IndexOf('.');
                if (expInd < 0)
                {
                    return IntegerStringToBytes(value, buffer, offset);
                }
                for (int i = value.Length - 1; i > expInd; i--)
                {
                    if (value[i] != '0')
                    {
                        return ToBytes(value.Substring(0, expInd), value.Substring(expInd + 1, i - expInd), buffer, offset);
                    }
                }
                return IntegerStringToBytes(value.Substring(0, expInd), buffer, offset);
            }

            // E
            int expVal = int.Parse(value[expInd + 1] == '+' ? value.Substring(expInd + 1) : value.Substring(expInd + 1), CultureInfo.InvariantCulture);
            if (expVal == 0)
            {
                int ind = value.IndexOf('.');
                if (ind > -1 && ind < expInd)
                {
                    expInd--;
                    for (; expInd > ind; expInd--)
                    {
                        if (value[expInd] != '0')
                        {
                            return ToBytes(value.Substring(0, ind), value.Substring(ind + 1, expInd - ind), buffer, offset);
                        }
                    }
                }
                return IntegerStringToBytes(value.Substring(0, expInd), buffer, offset);
            }
            if (expVal < 0)
            {
                if (expVal > -20)
                {
                    int ind = value.IndexOf('.');
                    if (ind > -1 && ind < expInd)
                    {
                        expInd--;
                        for (; expInd > ind; expInd--)
                        {
                            if (value[expInd] != '0')
                            {
                                // The mantissa is split when more than -expVal characters precede
                                // the point, with any sign counted among them. Otherwise a
                                // negative value is padded with 1 - expVal - ind zeros after "-0":
                                // "-1.5E-3" becomes "-0" and "0015".
                                if (ind > - expVal)
                                {
                                    return ToBytes(value.Substring(0, ind + expVal), value.Substring(ind + expVal, - expVal) + value.Substring(ind + 1, expInd - ind), buffer, offset);
                                }
                                if (value[0] == '-')
                                {
                                    return ToBytes("-0", new string('0', 1 - expVal - ind) + value.Substring(1, ind - 1) + value.Substring(ind + 1, expInd - ind), buffer, offset);
                                }
                                if (ind == - expVal)
                                {
                                    return ToBytes("0", value.Substring(0, ind) + value.Substring(ind + 1, expInd - ind), buffer, offset);
                                }
                                return ToBytes("0", new string('0', - expVal - ind) + value.Substring(0, ind) + value.Substring(ind + 1, expInd - ind), buffer, offset);
                            }
                        }
                    }
                    // Integer-only mantissa: trailing zeros cancel powers of the negative
                    // exponent, as in ToCellData(string), with one loop covering both signs.
                    expInd--;
                    for (; expInd > -1; expInd--)
                    {
                        if (value[expInd] != '0')
                        {
                            expInd++;
                            if (expInd > - expVal)
                            {
                                return ToBytes(value.Substring(0, expInd + expVal), value.Substring(expInd + expVal, - expVal), buffer, offset);
                            }
                            if (expInd == - expVal)
                            {
                                return ToBytes("0", value.Substring(0, expInd), buffer, offset);
                            }
                            return ToBytes("0", new string('0', - expVal - expInd) + value.Substring(0, expInd), buffer, offset);
                        }
                        expVal++;
                        if (expVal == 0)
                        {
                            return IntegerStringToBytes(value.Substring(0, expInd), buffer, offset);
                        }
                    }

                    // Every digit was zero, so the integer 0 is written.
                    return ToBytes(0L, buffer, offset);
                }
            }
            else if (expVal < 20)
            {
                int ind = value.IndexOf('.');
                if (ind < 0 || ind > expInd)
                {
                    return IntegerStringToBytes(value.Substring(0, expInd) + new string('0', expVal), buffer, offset);
                }
                else
                {
                    int decLen = expInd - ind - 1;
                    if (expVal > decLen)
                    {
                        return IntegerStringToBytes(value.Substring(0, ind) + value.Substring(ind + 1, decLen) + new string('0', expVal - decLen), buffer, offset);
                    }
                    if (expVal == decLen)
                    {
                        return IntegerStringToBytes(value.Substring(0, ind) + value.Substring(ind + 1, decLen), buffer, offset);
                    }
                    else
                    {
                        return ToBytes(value.Substring(0, ind) + value.Substring(ind + 1, expVal), value.Substring(ind + 1 + expVal, decLen - expVal), buffer, offset);
                    }
                }
            }
            d2 = double.Parse(value, CultureInfo.InvariantCulture);
            v = BitConverter.DoubleToInt64Bits(d2);
            if ((v & RK_LOW_BITS) == 0)
            {
                int i = (int)(v >> 0x20);
                buffer[offset] = (byte)(i & 0xff);
                buffer[offset + 1] = (byte)(i >> 8 & 0xff);
                buffer[offset + 2] = (byte)(i >> 16 & 0xff);
                buffer[offset + 3] = (byte)(i >> 24);
                return 4;
            }
            // Adding 2 to the exponent text gives value*100. d2 is reused for it, while v keeps
            // the unscaled bits for the 8-byte fallback.
            d2 = double.Parse(value.Substring(0, expInd) + "E" + PalFormatter.IntToStr(expVal + 2), CultureInfo.InvariantCulture);
            v2 = BitConverter.DoubleToInt64Bits(d2);
            if ((v2 & RK_LOW_BITS) == 0)
            {
                int i = (int)(v2 >> 0x20) | 0x1;
                buffer[offset] = (byte)(i & 0xff);
                buffer[offset + 1] = (byte)(i >> 8 & 0xff);
                buffer[offset + 2] = (byte)(i >> 16 & 0xff);
                buffer[offset + 3] = (byte)(i >> 24);
                return 4;
            }
            buffer[offset] = (byte)(v & 0xff);
            buffer[offset + 1] = (byte)(v >> 8 & 0xff);
            buffer[offset + 2] = (byte)(v >> 16 & 0xff);
            buffer[offset + 3] = (byte)(v >> 24 & 0xff);
            buffer[offset + 4] = (byte)(v >> 32 & 0xff);
            buffer[offset + 5] = (byte)(v >> 40 & 0xff);
            buffer[offset + 6] = (byte)(v >> 48 & 0xff);
            buffer[offset + 7] = (byte)(v >> 56);
            return 8;
        }

        /// <summary>
        /// Decides from length alone whether Int64.Parse can take the digit string without
        /// overflow. Under 19 characters always fits. Otherwise, after a '-' and leading zeros, a
        /// number starting with 9 may have at most 18 digits and any other at most 19, since
        /// long.MaxValue (about 9.22E18) has 19 digits. So "8999999999999999999" passes and
        /// "9000000000000000000" does not.
        /// </summary>
        private static bool CanBeLongToRK(string value)
        {
            if (value.Length < 19)
                return true;
            int i = 0;
            if (value[0] == '-')
            {
                i = 1;
            }
            if (value[i] == '9')
            {
                return value.Length - i < 19;
            }
            if (value[i] != '0')
                return value.Length - i < 20;
            i++;
            for (; i < value.Length; i++)
            {
                if (value[i] == '9')
                {
                    return value.Length - i < 19;
                }
                if (value[i] != '0')
                    return value.Length - i < 20;
            }
            // Every character after the sign is a zero.
            return true;
        }

        /// <summary>
        /// Applies the string overload's length rule to cs[start..end). Subtracting 19 from end
        /// first turns each remaining-length test into an index comparison: end &lt; start
        /// afterwards means fewer than 19 characters from start.
        /// </summary>
        private static bool CanBeLongToRK(char[] cs, int start, int end)
        {
            end -= 19;
            if (end < start)
                return true;
            if (cs[start] == '-')
            {
                start++;
            }
            if (cs[start] == '9')
            {
                return end < start;
            }
            if (cs[start] != '0')
                return end < start + 1;
            start++;
            for (; start < end; start++)
            {
                if (cs[start] == '9')
                {
                    return end < start;
                }
                if (cs[start] != '0')
                    return end < start + 1;
            }
            return true;
        }

        /// <summary>
        /// Byte-writing counterpart of IntegerString100ToCellData, without its zero check. The
        /// 8-byte fallback writes the bits of the real value, with the point placed two digits from
        /// the right.
        /// </summary>
        private static int IntegerString100ToBytes(string value, byte[] buffer, int offset)
        {
            Int64 v;
            if (CanBeLongToRK(value))
            {
                v = Int64.Parse(value, CultureInfo.InvariantCulture);
                if (v <= MaxIntRK && v >= MinIntRK)
                {
                    int i1 = (int)v << 0x2;
                    i1 |= 0x3;
                    buffer[offset] = (byte)(i1 & 0xff);
                    buffer[offset + 1] = (byte)(i1 >> 8 & 0xff);
                    buffer[offset + 2] = (byte)(i1 >> 16 & 0xff);
                    buffer[offset + 3] = (byte)(i1 >> 24);
                    return 4;
                }
                v = BitConverter.DoubleToInt64Bits(v);
                if ((v & RK_LOW_BITS) == 0)
                {
                    int i = (int)(v >> 0x20);
                    i |= 0x1;
                    buffer[offset] = (byte)(i & 0xff);
                    buffer[offset + 1] = (byte)(i >> 8 & 0xff);
                    buffer[offset + 2] = (byte)(i >> 16 & 0xff);
                    buffer[offset + 3] = (byte)(i >> 24);
                    return 4;
                }
            }
            else
            {
                v = BitConverter.DoubleToInt64Bits(Double.Parse(value, CultureInfo.InvariantCulture));
                if ((v & RK_LOW_BITS) == 0)
                {
                    int i = (int)(v >> 0x20);
                    i |= 0x1;
                    buffer[offset] = (byte)(i & 0xff);
                    buffer[offset + 1] = (byte)(i >> 8 & 0xff);
                    buffer[offset + 2] = (byte)(i >> 16 & 0xff);
                    buffer[offset + 3] = (byte)(i >> 24);
                    return 4;
                }
            }
            // v is reused for the real value: "1250" is parsed as "12.50" and, if its low 34 bits
            // are zero, written without the divide flag.
            v = BitConverter.DoubleToInt64Bits(Double.Parse(value.Substring(0, value.Length - 2) + "." + value.Substring(value.Length - 2), CultureInfo.InvariantCulture));
            if ((v & RK_LOW_BITS) == 0)
            {
                int i = (int)(v >> 0x20);
                buffer[offset] = (byte)(i & 0xff);
                buffer[offset + 1] = (byte)(i >> 8 & 0xff);
                buffer[offset + 2] = (byte)(i >> 16 & 0xff);
                buffer[offset + 3] = (byte)(i >> 24);
                return 4;
            }
            buffer[offset] = (byte)(v & 0xff);
            buffer[offset + 1] = (byte)(v >> 8 & 0xff);
            buffer[offset + 2] = (byte)(v >> 16 & 0xff);
            buffer[offset + 3] = (byte)(v >> 24 & 0xff);
            buffer[offset + 4] = (byte)(v >> 32 & 0xff);
            buffer[offset + 5] = (byte)(v >> 40 & 0xff);
            buffer[offset + 6] = (byte)(v >> 48 & 0xff);
            buffer[offset + 7] = (byte)(v >> 56);
            return 8;
        }

        /// <summary>
        /// Byte-writing counterpart of IntegerStringToCellData. Text that fits a long goes through
        /// ToBytes(Int64). Larger text is parsed as a double and tried as a truncated double, then
        /// with "00" appended for the divide form; otherwise its 8 bytes are written.
        /// </summary>
        private static int IntegerStringToBytes(string value, byte[] buffer, int offset)
        {
            if (CanBeLongToRK(value))
            {
                return ToBytes(Int64.Parse(value, CultureInfo.InvariantCulture), buffer, offset);
            }
            long v = BitConverter.DoubleToInt64Bits(Double.Parse(value, CultureInfo.InvariantCulture));
            if ((v & RK_LOW_BITS) == 0)
            {
                int i = (int)(v >> 0x20);
                buffer[offset] = (byte)(i & 0xff);
                buffer[offset + 1] = (byte)(i >> 8 & 0xff);
                buffer[offset + 2] = (byte)(i >> 16 & 0xff);
                buffer[offset + 3] = (byte)(i >> 24);
                return 4;
            }
            // Appending "00" multiplies by 100 on the text, so the parsed value can take the
            // divide flag.
            long v2 = BitConverter.DoubleToInt64Bits(Double.Parse(value + "00", CultureInfo.InvariantCulture));
            if ((v2 & RK_LOW_BITS) == 0)
            {
                int i = (int)(v2 >> 0x20) | 0x1;
                buffer[offset] = (byte)(i & 0xff);
                buffer[offset + 1] = (byte)(i >> 8 & 0xff);
                buffer[offset + 2] = (byte)(i >> 16 & 0xff);
                buffer[offset + 3] = (byte)(i >> 24);
                return 4;
            }
            buffer[offset] = (byte)(v & 0xff);
            buffer[offset + 1] = (byte)(v >> 8 & 0xff);
            buffer[offset + 2] = (byte)(v >> 16 & 0xff);
            buffer[offset + 3] = (byte)(v >> 24 & 0xff);
            buffer[offset + 4] = (byte)(v >> 32 & 0xff);
            buffer[offset + 5] = (byte)(v >> 40 & 0xff);
            buffer[offset + 6] = (byte)(v >> 48 & 0xff);
            buffer[offset + 7] = (byte)(v >> 56);
            return 8;
        }
    }
}
