/*
 * Static helpers: a table lookup across worksheets, border widths, number-to-text formatting, a
 * unit scaling pair, and paired enum conversions for sort order, slicer cache kinds, slicer types
 * and slicer styles. Each pair uses the same codes or strings in both directions, so known values
 * round-trip. Unknown input is handled differently by each helper: sort order and the no-data mode
 * fall back to a default, and slicer style parsing falls back to Custom. Border types and the
 * slicer kind and type conversions throw CellsException with InvalidData.
 */
using Aspose.Cells.Slicers;
using Aspose.Cells;
using Aspose.Cells.Tables;
using System;
internal sealed class SpreadsheetConverter
{
    public SpreadsheetConverter()
    {
    }

    /// <summary>
    /// Worksheets are checked in index order, and only those whose cjaa() is true are searched. The
    /// first ListObject whose cidk() equals e wins, and null means no match.
    /// </summary>
    internal static ListObject FindTableById(WorksheetCollection c, int e)
    {
        int g = c.Count;
        for (int i = 0; i < g; i++)
        {
            if (c[i].cjaa())
            {
                foreach (ListObject v in c[i].ciya)
                {
                    if (v.cidk() == e)
                    {
                        return v;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Widths grow with line weight: Hair, Thin and the thin dash styles give 1, the Medium styles
    /// and SlantedDashDot give 2, Thick gives 3 and Double gives 4. Any other value throws.
    /// </summary>
    internal static float GetBorderWidth(CellBorderType c)
    {
        switch (c)
        {
            case CellBorderType.None:
                return 0f;
            case CellBorderType.Thin:
                return 1f;
            case CellBorderType.Medium:
                return 2f;
            case CellBorderType.Dashed:
                return 1f;
            case CellBorderType.Dotted:
                return 1f;
            case CellBorderType.Thick:
                return 3f;
            case CellBorderType.Double:
                return 4f;
            case CellBorderType.Hair:
                return 1f;
            case CellBorderType.MediumDashed:
                return 2f;
            case CellBorderType.DashDot:
                return 1f;
            case CellBorderType.MediumDashDot:
                return 2f;
            case CellBorderType.DashDotDot:
                return 1f;
            case CellBorderType.MediumDashDotDot:
                return 2f;
            case CellBorderType.SlantedDashDot:
                return 2f;
            default:
                // The message ends with the enum's ToString, which for an undefined value is its
                // number.
                throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-300969203) + c.ToString());
        }
    }

    /// <summary>
    /// The type tests match the exact boxed type, so a boxed long or decimal falls through to
    /// ToString. A float is widened to double and a uint to long before formatting.
    /// </summary>
    internal static string FormatValue(object c)
    {
        if (c == null)
        {
            return null;
        }

        if (c is byte)
        {
            return EnumStringConverter.adaz((byte)c);
        }

        if (c is double)
        {
            return EnumStringConverter.adaz((double)c);
        }

        if (c is float)
        {
            return NumberFormatter.apeg((double)(float)c);
        }

        if (c is int)
        {
            return EnumStringConverter.adba((int)c);
        }

        if (c is short)
        {
            return EnumStringConverter.adaz((short)c);
        }

        if (c is uint)
        {
            return NumberFormatter.aped((long)(uint)c);
        }

        return c.ToString();
    }

    /// <summary>
    /// Divides by 12700 and then by 72: 914400 gives 72 after the first step and 1.0 at the end,
    /// and 12700 gives 1/72.
    /// </summary>
    internal static double EmuToPoints(uint c)
    {
        return (double)c / 12700d / 72d;
    }

    /// <summary>
    /// Multiplies by 72 and 12700 and truncates to uint: 1.0 gives 914400, and 0.00001 gives 9.144,
    /// stored as 9.
    /// </summary>
    internal static uint PointsToEmu(double c)
    {
        return (uint)(c * 72d * 12700d);
    }

    /// <summary>
    /// Unknown values get the same string as Last.
    /// </summary>
    internal static string GetNoDataModeName(ItemsWithNoDataShowMode c)
    {
        switch (c)
        {
            case ItemsWithNoDataShowMode.None:
                return StringTable.xjd(-301365065);
            case ItemsWithNoDataShowMode.Last:
                return StringTable.xjd(-301161530);
            case ItemsWithNoDataShowMode.Natural:
                return StringTable.xjd(-301161512);
        }

        return StringTable.xjd(-301161530);
    }

    /// <summary>
    /// The comparison uses string ==, which is ordinal and case-sensitive, so text that differs
    /// only in case does not match.
    /// </summary>
    internal static SortOrder ParseSortOrder(string c)
    {
        if (c == StringTable.xjd(-301096931))
        {
            return SortOrder.Ascending;
        }

        if (c == StringTable.xjd(-301095755))
        {
            return SortOrder.Descending;
        }

        if (c == StringTable.xjd(-301149374))
        {
            return SortOrder.Natural;
        }

        // Unknown or null text reads as Ascending.
        return SortOrder.Ascending;
    }

    /// <summary>
    /// Writes the same strings that ParseSortOrder reads, so the three named orders round-trip; an
    /// unlisted value writes the Ascending string.
    /// </summary>
    internal static string FormatSortOrder(SortOrder c)
    {
        switch (c)
        {
            case SortOrder.Natural:
                return StringTable.xjd(-301149374);
            case SortOrder.Ascending:
                return StringTable.xjd(-301096931);
            case SortOrder.Descending:
                return StringTable.xjd(-301095755);
        }

        return StringTable.xjd(-301096931);
    }

    /// <summary>
    /// Codes 28 to 35 map to elements 0 to 7, but not in order: 28 gives 0, 29 gives 2, 30 gives 1,
    /// 31 gives 3, and 32 to 35 give 4 to 7. Any code outside 28 to 35 throws.
    /// </summary>
    internal static TableStyleElement2 ParseSlicerCacheKind(int c)
    {
        switch (c)
        {
            case 33:
                return (TableStyleElement2)5;
            case 35:
                return (TableStyleElement2)7;
            case 32:
                return (TableStyleElement2)4;
            case 34:
                return (TableStyleElement2)6;
            case 30:
                return (TableStyleElement2)1;
            case 31:
                return (TableStyleElement2)3;
            case 28:
                return (TableStyleElement2)0;
            case 29:
                return (TableStyleElement2)2;
            default:
                throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-300969114));
        }
    }

    /// <summary>
    /// This is the exact inverse of ParseSlicerCacheKind, so code 29 parses to 2 and 2 writes back
    /// as 29.
    /// </summary>
    internal static int ToSlicerCacheCode(TableStyleElement2 c)
    {
        switch (c)
        {
            case (TableStyleElement2)5:
                return 33;
            case (TableStyleElement2)7:
                return 35;
            case (TableStyleElement2)4:
                return 32;
            case (TableStyleElement2)6:
                return 34;
            case (TableStyleElement2)1:
                return 30;
            case (TableStyleElement2)3:
                return 31;
            case (TableStyleElement2)0:
                return 28;
            case (TableStyleElement2)2:
                return 29;
            default:
                throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-300969114));
        }
    }

    /// <summary>
    /// Pairs with ParseSlicerType through the same eight strings; any element outside 0 to 7
    /// throws.
    /// </summary>
    internal static string GetSlicerTypeName(TableStyleElement2 c)
    {
        switch (c)
        {
            case (TableStyleElement2)5:
                return StringTable.xjd(-300969795);
            case (TableStyleElement2)7:
                return StringTable.xjd(-300969837);
            case (TableStyleElement2)4:
                return StringTable.xjd(-300969737);
            case (TableStyleElement2)6:
                return StringTable.xjd(-300969781);
            case (TableStyleElement2)1:
                return StringTable.xjd(-300969939);
            case (TableStyleElement2)3:
                return StringTable.xjd(-300969974);
            case (TableStyleElement2)0:
                return StringTable.xjd(-300969867);
            case (TableStyleElement2)2:
                return StringTable.xjd(-300969904);
            default:
                throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-300969114));
        }
    }

    /// <summary>
    /// Matching is exact and case-sensitive, and null or any other text throws instead of falling
    /// back.
    /// </summary>
    internal static TableStyleElement2 ParseSlicerType(string c)
    {
        if (c == StringTable.xjd(-300969795))
        {
            return (TableStyleElement2)5;
        }

        if (c == StringTable.xjd(-300969837))
        {
            return (TableStyleElement2)7;
        }

        if (c == StringTable.xjd(-300969737))
        {
            return (TableStyleElement2)4;
        }

        if (c == StringTable.xjd(-300969781))
        {
            return (TableStyleElement2)6;
        }

        if (c == StringTable.xjd(-300969939))
        {
            return (TableStyleElement2)1;
        }

        if (c == StringTable.xjd(-300969974))
        {
            return (TableStyleElement2)3;
        }

        if (c == StringTable.xjd(-300969867))
        {
            return (TableStyleElement2)0;
        }

        if (c == StringTable.xjd(-300969904))
        {
            return (TableStyleElement2)2;
        }

        throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-300969114));
    }

    /// <summary>
    /// The fourteen named styles map to their own strings, and any other value, Custom included,
    /// gets one fallback string.
    /// </summary>
    internal static string GetSlicerStyleName(SlicerStyleType c)
    {
        switch (c)
        {
            case SlicerStyleType.SlicerStyleLight1:
                return StringTable.xjd(-301095596);
            case SlicerStyleType.SlicerStyleLight2:
                return StringTable.xjd(-300969418);
            case SlicerStyleType.SlicerStyleLight3:
                return StringTable.xjd(-300969442);
            case SlicerStyleType.SlicerStyleLight4:
                return StringTable.xjd(-300969466);
            case SlicerStyleType.SlicerStyleLight5:
                return StringTable.xjd(-300969362);
            case SlicerStyleType.SlicerStyleLight6:
                return StringTable.xjd(-300969386);
            case SlicerStyleType.SlicerStyleOther1:
                return StringTable.xjd(-300969026);
            case SlicerStyleType.SlicerStyleOther2:
                return StringTable.xjd(-300969050);
            case SlicerStyleType.SlicerStyleDark1:
                return StringTable.xjd(-300969074);
            case SlicerStyleType.SlicerStyleDark2:
                return StringTable.xjd(-300968969);
            case SlicerStyleType.SlicerStyleDark3:
                return StringTable.xjd(-300969000);
            case SlicerStyleType.SlicerStyleDark4:
                return StringTable.xjd(-300969023);
            case SlicerStyleType.SlicerStyleDark5:
                return StringTable.xjd(-300969174);
            case SlicerStyleType.SlicerStyleDark6:
                return StringTable.xjd(-300969551);
        }

        return StringTable.xjd(-301179925);
    }

    /// <summary>
    /// Reverses GetSlicerStyleName over the same fourteen strings; null or any other text gives
    /// Custom.
    /// </summary>
    internal static SlicerStyleType ParseSlicerStyle(string c)
    {
        if (c == StringTable.xjd(-301095596))
        {
            return SlicerStyleType.SlicerStyleLight1;
        }

        if (c == StringTable.xjd(-300969418))
        {
            return SlicerStyleType.SlicerStyleLight2;
        }

        if (c == StringTable.xjd(-300969442))
        {
            return SlicerStyleType.SlicerStyleLight3;
        }

        if (c == StringTable.xjd(-300969466))
        {
            return SlicerStyleType.SlicerStyleLight4;
        }

        if (c == StringTable.xjd(-300969362))
        {
            return SlicerStyleType.SlicerStyleLight5;
        }

        if (c == StringTable.xjd(-300969386))
        {
            return SlicerStyleType.SlicerStyleLight6;
        }

        if (c == StringTable.xjd(-300969026))
        {
            return SlicerStyleType.SlicerStyleOther1;
        }

        if (c == StringTable.xjd(-300969050))
        {
            return SlicerStyleType.SlicerStyleOther2;
        }

        if (c == StringTable.xjd(-300969074))
        {
            return SlicerStyleType.SlicerStyleDark1;
        }

        if (c == StringTable.xjd(-300968969))
        {
            return SlicerStyleType.SlicerStyleDark2;
        }

        if (c == StringTable.xjd(-300969000))
        {
            return SlicerStyleType.SlicerStyleDark3;
        }

        if (c == StringTable.xjd(-300969023))
        {
            return SlicerStyleType.SlicerStyleDark4;
        }

        if (c == StringTable.xjd(-300969174))
        {
            return SlicerStyleType.SlicerStyleDark5;
        }

        if (c == StringTable.xjd(-300969551))
        {
            return SlicerStyleType.SlicerStyleDark6;
        }

        return SlicerStyleType.Custom;
    }
}
