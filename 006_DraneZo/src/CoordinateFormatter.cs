/*
 * Builds one string from the items the zbh.zbk base exposes, with one ';'-separated entry per item
 * whose index is not in the base's skip list. An entry may start with a span marker and a glfm
 * value, followed by up to three comma-prefixed values, each written as a percentage of the given
 * total. Numbers are rounded to four decimals and formatted with a fixed culture, so the output
 * does not depend on the thread culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

internal sealed class CoordinateFormatter : zbh.zbk
{
    private static CultureInfo formatCulture = new CultureInfo(StringDecoder.cnxq(-1297971806));

    private bool writeSpans;

    internal CoordinateFormatter(zbh owner, int index, bool includeSpans, List<int> skipped = null)
      : base(owner, index, skipped)
    {
        writeSpans = includeSpans;
    }

    private static string FormatPercent(float value, float total)
    {
        // This is the percent of total rounded to four places; for example, 25 of 200 gives 12.5.
        return System.Math.Round((double)(value * 100f / total), 4).ToString(StringDecoder.cnxq(-1297799471), (System.IFormatProvider)formatCulture);
    }

    internal string Format(float total, List<int> indices)
    {
        StringBuilder stringBuilder = new StringBuilder();
        int count = glfw();
        for (int i = 0; i < count; i++)
        {
            if (glfu != null && glfu.Contains(i))
            {
                continue;
            }

            zbh.zbj cellInfo = glga(i);
            if (writeSpans && cellInfo != null)
            {
                // The span marker is written only when glfi or glfk is not 1, and glfk is added
                // before the closing ')' only when it is not 1.
                if (cellInfo.glfi() != 1 || cellInfo.glfk() != 1)
                {
                    stringBuilder.Append(StringDecoder.cnxq(-1297772573) + cellInfo.glfi());
                    if (cellInfo.glfk() != 1)
                    {
                        stringBuilder.Append(StringDecoder.cnxq(-1297775829) + cellInfo.glfk());
                    }

                    stringBuilder.Append(')');
                }

                if (cellInfo.glfm() > -1)
                {
                    stringBuilder.Append(cellInfo.glfm());
                }
            }

            float first = glfx(i);
            float second = glfy(i);
            float third = glfz(i);
            // Empty commas keep later values in their positions: first -1, second 0 and third 5
            // with total 200 yield ",,,2.5". The first value is written even when it is zero, but
            // the other two only when they are non-zero.
            if (first >= 0f)
            {
                stringBuilder.Append(',' + FormatPercent(first, total));
            }
            else if (!second.Equals(0f) || !third.Equals(0f))
            {
                stringBuilder.Append(',');
            }

            if (!second.Equals(0f))
            {
                stringBuilder.Append(',' + FormatPercent(second, total));
            }
            else if (!third.Equals(0f))
            {
                stringBuilder.Append(',');
            }

            if (!third.Equals(0f))
            {
                stringBuilder.Append(',' + FormatPercent(third, total));
            }

            stringBuilder.Append(';');
        }

        // TrimEnd drops every trailing ';', so empty entries at the end leave no separators
        // behind.
        return stringBuilder.ToString().TrimEnd(';');
    }
}
