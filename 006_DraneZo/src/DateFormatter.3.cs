/*
 * Formats a date string by turning a brace-style pattern from the settings into a .NET custom
 * format; empty input gives an empty string, and input that is not converted comes back unchanged.
 */
using System;
using System.Globalization;
using System.Text;

internal sealed class DateFormatter : FormatterBase
{
    internal override IResolver5 CreateNew()
    {
        return new DateFormatter();
    }

    internal static string DefaultFormatString()
    {
        return StringTable2.GetString2(-1500112911);
    }

    internal override string GetTypeName()
    {
        return DefaultFormatString();
    }

    internal override string[] GetFormatNames()
    {
        return new string[4]
        {
            StandardFormats.cnjv(),
            DateFormats.gvkg(),
            TimeFormats.bfvx(),
            CultureFormats.fcoo()
        };
    }

    internal override string FormatDate(string a, FormatSettings b)
    {
        if (string.IsNullOrEmpty(a))
        {
            return string.Empty;
        }

        // Conversion runs only when the settings exist and their format string either contains or
        // equals one of two table strings.
        if (b != null && !string.IsNullOrEmpty(b.evjt()) && (b.evjt().Contains(StringTable2.GetString2(-1499703936)) || b.evjt().Equals(StringTable2.GetString2(-1500393396))))
        {
            // Only the part before the first '|' is converted; for example "{DD}/{MM}/{YYYY}"
            // becomes "dd/MM/yyyy", since D and Y are lowercased, M is kept and braces are
            // dropped.
            string text = b.evjt().Split('|')[0];
            try
            {
                StringBuilder stringBuilder = new StringBuilder(text.Length);
                for (int i = 0; i < text.Length; i++)
                {
                    char c = b.evjt()[i];
                    switch (c)
                    {
                        case 'D':
                            stringBuilder.Append('d');
                            break;
                        case 'Y':
                            stringBuilder.Append('y');
                            break;
                        case 'M':
                            stringBuilder.Append('M');
                            break;
                        // A lowercase d followed by "ate" skips the whole word; a lone lowercase d
                        // adds nothing.
                        case 'd':
                            if (i + 3 < text.Length && text[i + 1] == 'a' && text[i + 2] == 't' && text[i + 3] == 'e')
                            {
                                i += 3;
                            }

                            break;
                        default:
                            stringBuilder.Append(c);
                            break;
                        case '{':
                        case '}':
                            break;
                    }
                }

                // Parsing and formatting use the invariant culture; a parse or format failure goes
                // to DoubleComparer.bfeg and the original string is returned.
                DateTime dateTime = DateTime.Parse(a, CultureInfo.InvariantCulture);
                return dateTime.ToString(stringBuilder.ToString(), CultureInfo.InvariantCulture);
            }
            catch (System.Exception x)
            {
                DoubleComparer.bfeg(x);
            }
        }

        return a;
    }
}
