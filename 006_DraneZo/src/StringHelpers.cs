/*
 * Escapes XML special characters one code point at a time, pads text on the left with a repeated
 * template, and replaces substrings. Replacement with an empty search string is handled by
 * splitting and joining instead of String.Replace.
 */
using System;
using System.Text;

internal sealed class StringHelpers : DynamicMemberBase {
    public StringHelpers() {
        RegisterSelf(this);
    }

    protected static void RegisterSelf(StringHelpers item) {
    }

    /// <summary>
    /// Ampersand, less-than and greater-than are always replaced. Double and single quotes are
    /// replaced only when escapeQuotes.Value is true. Every other code point is appended through
    /// TextAccumulator.
    /// </summary>
    public static String EscapeXml(String src, OptionalValue<bool> escapeQuotes) {
        TextAccumulator text = new TextAccumulator();
        int i = 0;
        while (i < src.Length) {
            int index = i++;
            int chr = src[index];
            // A high surrogate is joined with the next unit: (high - 0xD7C0) << 10 equals (high -
            // 0xD800) << 10 plus 0x10000. Without a following low surrogate the unit is kept as
            // it is.
            if (chr >= 0xD800 && chr <= 0xDBFF) {
                int next = index + 1 < src.Length ? src[index + 1] : -1;
                if (next >= 0xDC00 && next <= 0xDFFF) {
                    chr = ((chr - 0xD7C0) << 10) | (next & 0x3FF);
                }
            }

            if (chr >= 0x10000) {
                i++;
            }

            switch (chr) {
                case (int)'"': {
                        if (escapeQuotes.Value) {
                            text.Builder.Append(StringDecoder2.GetString(1580633887));
                        } else {
                            text.AppendCodePoint(chr);
                        }

                        break;
                    }

                case (int)'&': {
                        text.Builder.Append(StringDecoder2.GetString(1580669167));
                        break;
                    }

                case (int)'\'': {
                        if (escapeQuotes.Value) {
                            text.Builder.Append(StringDecoder2.GetString(1579334052));
                        } else {
                            text.AppendCodePoint(chr);
                        }

                        break;
                    }

                case (int)'<': {
                        text.Builder.Append(StringDecoder2.GetString(1580669155));
                        break;
                    }

                case (int)'>': {
                        text.Builder.Append(StringDecoder2.GetString(1580669172));
                        break;
                    }

                default: {
                        text.AppendCodePoint(chr);
                        break;
                    }
            }
        }

        return text.Builder.ToString();
    }

    /// <summary>
    /// An empty template returns text untouched, without DescribeValue. Otherwise copies are
    /// prepended until the padding reaches sz minus the text's length. If sz is at most that
    /// length, none are added.
    /// </summary>
    public static String PadText(String text, String frmtTemplate, int sz) {
        if (frmtTemplate.Length > 0) {
            StringBuilder frmt = new StringBuilder();
            sz = sz - text.Length;
            // The check uses the built length, so a template longer than one character can
            // overshoot the target.
            while (frmt.Length < sz) {
                frmt.Append(TextEscaper.DescribeValue(frmtTemplate));
            }

            frmt.Append(TextEscaper.DescribeValue(text));
            return frmt.ToString();
        } else {
            return text;
        }
    }

    public static String ReplaceText(String src, String str, String replacement) {
        // String.Replace throws ArgumentException for an empty search string, so that case splits
        // src with SplitText and joins the pieces with the replacement.
        return str.Length != 0 ? src.Replace(str, replacement) : StringFunctions.SplitText(src, str).JoinWith(replacement);
    }
}
