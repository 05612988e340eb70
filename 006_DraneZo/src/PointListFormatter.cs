/*
 * Formats the rows of a ValueTable as one string. Each row not in the excluded list yields an
 * optional scale and index prefix, then its three tints as percentages of a total, and ends in a
 * semicolon. Numbers are printed with a fixed culture, so the output does not vary with the
 * thread's culture.
 */
using System;
using System.Globalization;
using System.Text;
using System.Collections.Generic;

internal sealed partial class PointListFormatter : ValueTable.RowFormatter
{
    static PointListFormatter()
    {
        formatCulture = new CultureInfo(StringTable.GetString(243668290));
    }

    internal PointListFormatter(ValueTable table, int index, bool transform, List<int> excluded = null) : base(table, index, excluded)
    {
        writeTransform = transform;
    }

    private static string FormatPercent(float value, float total)
    {
        // Percent of total, rounded to four places; e.g. 25 of 200 gives 12.5, and a total of zero
        // gives infinity or NaN from float division instead of an exception.
        return Math.Round((value * 100) / total, 4).ToString(StringTable.GetString(243299250), formatCulture);
    }

    internal string BuildCoordinateString(float total, List<int> selection)
    {
        StringBuilder builder = new StringBuilder();
        for (int index = 0; index < GetCount(); ++index)
        {
            if ((ExcludedIndices == null) || !ExcludedIndices.Contains(index))
            {
                ValueTable.RowEntry entry = GetEntry(index);

                if (writeTransform)
                {
                    if (entry != null)
                    {
                        // The scale prefix appears only when a scale differs from 1; x is always
                        // written inside it, and y only when y itself differs.
                        if ((entry.GetScaleX() != 1) || (entry.GetScaleY() != 1))
                        {
                            builder.Append(StringTable.GetString(243326116) + entry.GetScaleX());
                            if (entry.GetScaleY() != 1)
                            {
                                builder.Append(StringTable.GetString(243325749) + entry.GetScaleY());
                            }
                            builder.Append(')');
                        }

                        if (entry.GetIndex() > -1)
                        {
                            builder.Append(entry.GetIndex());
                        }
                    }
                }

                var tintC = GetTintC(index);
                var tintM = GetTintM(index);
                var tintY = GetTintY(index);
                // A zero tint writes a bare comma only while a later tint is non-zero, which keeps
                // positions aligned; e.g. tints 0, 0, 50 give two commas followed by the separator
                // and the percent.
                if (!tintC.Equals(0))
                {
                    builder.Append(StringTable.GetString(243319873) + FormatPercent(tintC, total));
                }
                else if (!tintM.Equals(0) || !tintY.Equals(0))
                {
                    builder.Append(",");
                }

                if (!tintM.Equals(0))
                {
                    builder.Append(StringTable.GetString(243319873) + FormatPercent(tintM, total));
                }
                else if (!tintY.Equals(0))
                {
                    builder.Append(",");
                }

                if (!tintY.Equals(0))
                {
                    builder.Append(StringTable.GetString(243319873) + FormatPercent(tintY, total));
                }

                builder.Append(';');
            }
        }

        // TrimEnd drops every trailing semicolon, so empty rows at the end vanish along with the
        // final terminator.
        return builder.ToString().TrimEnd(';');
    }
}
