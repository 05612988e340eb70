/*
 * Turns a value into invariant-culture text capped at 32767 characters, writing arrays element by
 * element inside brackets.
 */
using System;
using System.Globalization;
using System.Text;

/// <summary>
/// Converts values to their text representation.
/// </summary>
internal sealed class ValueFormatter
{
    internal string FormatValue(object value)
    {
        string result = null;
        if (value != null)
        {
            if (value.GetType().IsArray)
            {
                Array array = (Array)value;
                StringBuilder builder = new StringBuilder();
                if (array.Length > 0)
                {
                    builder.Append('[');
                    for (int i = 0; i < array.Length; i++)
                    {
                        object item = array.GetValue(i);
                        builder.AppendFormat(CultureInfo.InvariantCulture, StringTable.GetTagName(-510276026), item);
                        // At most twelve elements are written: when i reaches 11 a marker string
                        // is appended and the loop stops, so a 20-element array shows elements 0
                        // to 11.
                        if (i > 10)
                        {
                            builder.Append(StringTable.GetTagName(-510276013));
                            break;
                        }
                    }

                    // Removes the final character appended inside the brackets before closing
                    // them.
                    builder.Length--;
                    builder.Append(']');
                }

                // An empty array skips the brackets and yields an empty string; a null value
                // yields null.
                result = builder.ToString();
            }
            else
            {
                result = string.Format(CultureInfo.InvariantCulture, StringTable.GetTagName(-510277516), value);
            }

            if (result.Length > 32767)
            {
                result = result.Substring(0, 32767);
            }
        }

        return result;
    }
}
