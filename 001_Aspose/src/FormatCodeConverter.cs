/*
 * Converts between small integer codes and Aspose.Cells enumeration values for conditional
 * formats, fonts, alignment, borders, fills, icon sets, auto-filters, tables and pivot tables, and
 * looks up or recognizes a few strings held in StringTable.xjd by numeric key. Most features have
 * a pair of methods: one turns a code into an enum value, and the other turns the value back into
 * the same code. Unknown input usually falls back to a default value. The value-type,
 * table-style-element and condition-record conversions throw CellsException with InvalidData
 * instead. ApplyConditionRecord is the one method that changes an object: it fills a
 * FormatCondition from three codes and a byte array. Every member is static and the class has no
 * fields, so calls share no state and can be made in any order.
 */
using System;
using Aspose.Cells;
using Tables = Aspose.Cells.Tables;
using Pivot = Aspose.Cells.Pivot;

/// <summary>
/// The paired methods depend on matching tables. If a value is added to only one side of a pair, it
/// falls into the other side's default branch. For example, a new code added only to a From method
/// is written back by its To method as that method's fallback code. Edit both switches of a pair
/// together.
/// </summary>
internal sealed class FormatCodeConverter
{
   
    #region 关于条件格式的一些函数 


    /// <summary>
    /// Codes 0 to 8 map one-to-one onto None, Between, NotBetween, Equal, NotEqual, GreaterThan,
    /// LessThan, GreaterOrEqual and LessOrEqual. Any other code, such as 9 or -1, reaches the
    /// default and yields None. That is the same result as code 0, so after conversion an unknown
    /// code cannot be told apart from an explicit none.
    /// </summary>
    internal static OperatorType OperatorFromCode(int condition)
    {
        switch (condition)
        {
            case 0:
                return OperatorType.None;
            case 1:
                return OperatorType.Between;
            case 2:
                return OperatorType.NotBetween;
            case 3:
                return OperatorType.Equal;
            case 4:
                return OperatorType.NotEqual;
            case 5:
                return OperatorType.GreaterThan;
            case 6:
                return OperatorType.LessThan;
            case 7:
                return OperatorType.GreaterOrEqual;
            case 8:
                return OperatorType.LessOrEqual;
            default:
                return OperatorType.None;
        }
    }
    /// <summary>
    /// Inverse of OperatorFromCode for the nine listed operators, so
    /// OperatorToCode(OperatorFromCode(c)) returns c for every c from 0 to 8. Any operator value
    /// not listed is written as 0, which reads back as None.
    /// </summary>
    internal static int OperatorToCode(OperatorType condition)
    {
        switch (condition)
        {
            case OperatorType.None:
                return 0;
            case OperatorType.Between:
                return 1;
            case OperatorType.NotBetween:
                return 2;
            case OperatorType.Equal:
                return 3;
            case OperatorType.NotEqual:
                return 4;
            case OperatorType.GreaterThan:
                return 5;
            case OperatorType.LessThan:
                return 6;
            case OperatorType.GreaterOrEqual:
                return 7;
            case OperatorType.LessOrEqual:
                return 8;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Returns the StringTable.xjd entry for a format-type code. Codes 12 to 14, negative codes and
    /// codes above 19 have no case and return null, so callers must check for null before using the
    /// text.
    /// </summary>
    internal static string OperatorFormulaText(int formatType, int timePeriod)
    {
        switch (formatType)
        {
            case 0:
                return StringTable.xjd(-301362751);
            case 1:
                // Only this case and the next append a number to the looked-up text, through
                // NumberFormatter.aped(timePeriod). For every other formatType the timePeriod
                // argument is ignored.
                return StringTable.xjd(-301089189) + NumberFormatter.aped(timePeriod);
            case 2:
                return StringTable.xjd(-301089205) + NumberFormatter.aped(timePeriod);
            case 3:
                return StringTable.xjd(-301088837);
            case 4:
                return StringTable.xjd(-301088841);
            case 5:
                return StringTable.xjd(-301338975);
            case 6:
                return StringTable.xjd(-301088864);
            case 7:
                return StringTable.xjd(-301088880);
            case 8:
                return StringTable.xjd(-301244291);
            case 9:
                return StringTable.xjd(-301088891);
            case 10:
                return StringTable.xjd(-301224219);
            case 11:
                return StringTable.xjd(-301088788);
            case 15:
                return StringTable.xjd(-301373072);
            case 16:
            case 17:
            case 18:
            case 19:
                // The four codes share one table entry and differ only in the suffix formatType -
                // 15. Code 16 appends aped(1), 17 appends aped(2), 18 appends aped(3) and 19
                // appends aped(4).
                return StringTable.xjd(-301088815) + NumberFormatter.aped(formatType - 15);
            default:
                // Codes 12, 13 and 14 fall between the listed cases and end here together with all
                // out-of-range codes.
                return null;
        }
    }

    /// <summary>
    /// Maps text back to a format-type code and returns -1 for null or unrecognized input. The
    /// switch on length, and then on one character, selects at most one candidate entry. A full
    /// string comparison then decides. The character checks only narrow the search; a string that
    /// passes them but differs from the entry still returns -1 at once.
    /// </summary>
    internal static int ParseOperatorCode(string s)
    {
        if (s != null)
        {
            // Only lengths 4, 5, 6, 7, 8, 9, 12 and 18 have cases. Any other length skips to the
            // final return of -1 without any comparison.
            switch (s.Length)
            {
                case 6:
                    // For six-character strings the sixth character picks the candidate. A string
                    // ending in '1' is compared only with the entry that gives 16, and a string
                    // ending in '4' only with the entry that gives 19.
                    switch (s[5])
                    {
                        case 'l':
                            // For codes 0, 3 to 11 and 15, the comparisons use the same table keys
                            // that OperatorFormulaText returns for those codes. The keys checked
                            // for codes 1, 2 and 16 to 19 are different from the keys
                            // OperatorFormulaText uses to build its text for those codes.
                            return s == StringTable.xjd(-301362751) ? 0 : -1;
                        case '1':
                            return s == StringTable.xjd(-301088819) ? 16 : -1;
                        case '2':
                            return s == StringTable.xjd(-301088968) ? 17 : -1;
                        case '3':
                            return s == StringTable.xjd(-301088981) ? 18 : -1;
                        case '4':
                            return s == StringTable.xjd(-301088986) ? 19 : -1;
                    }
                    // A six-character string whose last character has no case breaks out of the
                    // switch here and ends at -1.
                    break;
                case 8:
                    // Eight-character strings are told apart by their third character. 'w' is the
                    // candidate for 1, 'l' for 2 and 'r' for 4.
                    switch (s[2])
                    {
                        case 'w':
                            return s == StringTable.xjd(-301089007) ? 1 : -1;
                        case 'l':
                            return s == StringTable.xjd(-301089022) ? 2 : -1;
                        case 'r':
                            return s == StringTable.xjd(-301088841) ? 4 : -1;
                    }
                    break;
                case 5:
                    // Five-character strings are told apart by their first character. 'C' is the
                    // candidate for code 3 and 'T' for code 15.
                    switch (s[0])
                    {
                        case 'C':
                            return s == StringTable.xjd(-301088837) ? 3 : -1;
                        case 'T':
                            return s == StringTable.xjd(-301373072) ? 15 : -1;
                    }
                    break;
                case 9:
                    // Nine- and twelve-character strings also switch on their first character.
                    // Each length has two candidates: codes 6 and 8 for nine characters, and codes
                    // 7 and 11 for twelve.
                    switch (s[0])
                    {
                        case 'C':
                            return s == StringTable.xjd(-301088864) ? 6 : -1;
                        case 'H':
                            return s == StringTable.xjd(-301244291) ? 8 : -1;
                    }
                    break;
                case 12:
                    switch (s[0])
                    {
                        case 'C':
                            return s == StringTable.xjd(-301088880) ? 7 : -1;
                        case 'W':
                            return s == StringTable.xjd(-301088788) ? 11 : -1;
                    }
                    break;
                case 7:
                    // Lengths 7, 18 and 4 each have a single candidate, so no character check is
                    // made before the comparison.
                    if (s == StringTable.xjd(-301338975))
                        return 5;
                    break;
                case 18:
                    if (s == StringTable.xjd(-301088891))
                        return 9;
                    break;
                case 4:
                    if (s == StringTable.xjd(-301224219))
                        return 10;
                    break;
            }
        }

        // Reached for null input, for unhandled lengths, for selector characters without a case,
        // and for single-candidate lengths whose comparison failed. Mismatches inside the
        // character switches return -1 directly instead.
        return -1;
    }
    #endregion


    /// <summary>
    /// Only codes 1, 2, 33 and 34 are recognized. Every other value, including 0, yields None. The
    /// initial None is overwritten on every path, because the switch has a default branch.
    /// </summary>
    internal static FontUnderlineType FontUnderlineFromCode(int underlineStyle)
    {
        FontUnderlineType underlineType = FontUnderlineType.None;

        switch (underlineStyle)
        {
            case 1:
                underlineType = FontUnderlineType.Single;
                break;
            case 2:
                underlineType = FontUnderlineType.Double;
                break;
            case 33:
                underlineType = FontUnderlineType.Accounting;
                break;
            case 34:
                underlineType = FontUnderlineType.DoubleAccounting;
                break;
            default:
                underlineType = FontUnderlineType.None;
                break;
        }

        return underlineType;
    }

    /// <summary>
    /// Builds the code in a byte and widens it to int on return. None and any unlisted underline
    /// type keep the starting 0, which FontUnderlineFromCode maps back to None. The pair therefore
    /// round-trips for all five listed values: 0, 1, 2, 33 and 34.
    /// </summary>
    internal static int FontUnderlineToCode(FontUnderlineType underlineValueType)
    {
        byte underlineType = 0;

        switch (underlineValueType)
        {
            case FontUnderlineType.Single:
                underlineType = 1;
                break;
            case FontUnderlineType.Double:
                underlineType = 2;
                break;
            case FontUnderlineType.Accounting:
                underlineType = 33;
                break;
            case FontUnderlineType.DoubleAccounting:
                underlineType = 34;
                break;
        }

        return underlineType;
    }


    /// <summary>
    /// Codes 0 to 4 give Top, Center, Bottom, Justify and Distributed. The switch has no default
    /// branch, so an unlisted code keeps the starting Center. Both code 1 and code 7 therefore give
    /// Center.
    /// </summary>
    internal static TextAlignmentType VerticalAlignmentFromCode(int tpVertical)
    {
        TextAlignmentType alignmentType = TextAlignmentType.Center;

        switch (tpVertical)
        {
            case 0:
                alignmentType = TextAlignmentType.Top;
                break;
            case 1:
                alignmentType = TextAlignmentType.Center;
                break;
            case 2:
                alignmentType = TextAlignmentType.Bottom;
                break;
            case 3:
                alignmentType = TextAlignmentType.Justify;
                break;
            case 4:
                alignmentType = TextAlignmentType.Distributed;
                break;
        }

        return alignmentType;
    }

    /// <summary>
    /// Starts from 1, the code for Center. Alignment values that are not vertical, such as Left,
    /// Fill or General, are written as 1 and read back as Center.
    /// </summary>
    internal static int VerticalAlignmentToCode(TextAlignmentType alignmentType)
    {

        int iAlignmentType = 1;

        switch (alignmentType)
        {

            case TextAlignmentType.Top:
                iAlignmentType = 0;
                break;

            case TextAlignmentType.Center:
                iAlignmentType = 1;
                break;

            case TextAlignmentType.Bottom:
                iAlignmentType = 2;
                break;

            case TextAlignmentType.Justify:
                iAlignmentType = 3;
                break;

            case TextAlignmentType.Distributed:
                iAlignmentType = 4;
                break;

        }

        return iAlignmentType;
    }



    /// <summary>
    /// Codes 1 to 7 give Left, Center, Right, Fill, Justify, CenterAcross and Distributed, in that
    /// order. Code 0 and every unknown code give General, both through the initial value and
    /// through the default branch.
    /// </summary>
    internal static TextAlignmentType HorizontalAlignmentFromCode(int horizontalValue)
    {
        TextAlignmentType alignmentType = TextAlignmentType.General;

        switch (horizontalValue)
        {
            case 1:
                alignmentType = TextAlignmentType.Left;
                break;
            case 2:
                alignmentType = TextAlignmentType.Center;
                break;
            case 3:
                alignmentType = TextAlignmentType.Right;
                break;
            case 4:
                alignmentType = TextAlignmentType.Fill;
                break;
            case 5:
                alignmentType = TextAlignmentType.Justify;
                break;
            case 6:
                alignmentType = TextAlignmentType.CenterAcross;
                break;
            case 7:
                alignmentType = TextAlignmentType.Distributed;
                break;
            default:
                alignmentType = TextAlignmentType.General;
                break;
        }

        return alignmentType;
    }

    /// <summary>
    /// Uses the same TextAlignmentType enumeration as the vertical pair but a different numbering.
    /// Center is 2 here and 1 there, Justify is 5 here and 3 there, and Distributed is 7 here and 4
    /// there, so the two tables cannot be swapped. Top, Bottom and General all stay at the starting
    /// 0, which reads back as General.
    /// </summary>
    internal static int HorizontalAlignmentToCode(TextAlignmentType alignmentType)
    {
        int iAlignmentType = 0;

        switch (alignmentType)
        {
            case TextAlignmentType.Left:
                iAlignmentType = 1;
                break;
            case TextAlignmentType.Center:
                iAlignmentType = 2;
                break;
            case TextAlignmentType.Right:
                iAlignmentType = 3;
                break;
            case TextAlignmentType.Fill:
                iAlignmentType = 4;
                break;
            case TextAlignmentType.Justify:
                iAlignmentType = 5;
                break;
            case TextAlignmentType.CenterAcross:
                iAlignmentType = 6;
                break;
            case TextAlignmentType.Distributed:
                iAlignmentType = 7;
                break;
        }

        return iAlignmentType;
    }

    /// <summary>
    /// Codes 0, 1 and 2 map to Context, LeftToRight and RightToLeft. Any other code leaves the
    /// switch and returns Context, the same result as 0.
    /// </summary>
    internal static TextDirectionType TextDirectionFromCode(int textDirectionType)
    {
        switch (textDirectionType)
        {
            case 0:
                return TextDirectionType.Context;
            case 1:
                return TextDirectionType.LeftToRight;
            case 2:
                return TextDirectionType.RightToLeft;
        }
        return TextDirectionType.Context;
    }
    /// <summary>
    /// Inverse of TextDirectionFromCode for the three listed values. An unlisted direction falls
    /// through to 0, so converting it to a code and back gives Context.
    /// </summary>
    internal static int TextDirectionToCode(TextDirectionType type)
    {
        switch (type)
        {
            case TextDirectionType.Context:
                return 0;
            case TextDirectionType.LeftToRight:
                return 1;
            case TextDirectionType.RightToLeft:
                return 2;
        }
        return 0;
    }

    /// <summary>
    /// 0 is Automatic, 1 is Midpoint and 2 is None. Codes outside 0 to 2 also give Automatic, so
    /// reading a code of 2 is the only way to get None here.
    /// </summary>
    internal static DataBarAxisPosition DataBarAxisFromCode(int axisPosValue)
    {
        switch (axisPosValue)
        {
            case 0:
                return DataBarAxisPosition.Automatic;
            case 1:
                return DataBarAxisPosition.Midpoint;
            case 2:
                return DataBarAxisPosition.None;
            default:
                return DataBarAxisPosition.Automatic;
        }
    }
    /// <summary>
    /// Writes 0, 1 or 2. The default also writes 0, matching the reading side's fallback to
    /// Automatic.
    /// </summary>
    internal static int DataBarAxisToCode(DataBarAxisPosition axisPosType)
    {
        switch (axisPosType)
        {
            case DataBarAxisPosition.Automatic:
                return 0;
            case DataBarAxisPosition.Midpoint:
                return 1;
            case DataBarAxisPosition.None:
                return 2;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Codes 1 to 13 select a border style in the listed order. Code 0, negative codes and codes
    /// above 13 give None. For example, 8 gives MediumDashed and 14 gives None.
    /// </summary>
    internal static CellBorderType CellBorderFromCode(int value)
    {
        CellBorderType type = CellBorderType.None;
        switch (value)
        {
            case 1:
                type = CellBorderType.Thin;
                break;
            case 2:
                type = CellBorderType.Medium;
                break;
            case 3:
                type = CellBorderType.Dashed;
                break;
            case 4:
                type = CellBorderType.Dotted;
                break;
            case 5:
                type = CellBorderType.Thick;
                break;
            case 6:
                type = CellBorderType.Double;
                break;
            case 7:
                type = CellBorderType.Hair;
                break;
            case 8:
                type = CellBorderType.MediumDashed;
                break;
            case 9:
                type = CellBorderType.DashDot;
                break;
            case 10:
                type = CellBorderType.MediumDashDot;
                break;
            case 11:
                type = CellBorderType.DashDotDot;
                break;
            case 12:
                type = CellBorderType.MediumDashDotDot;
                break;
            case 13:
                type = CellBorderType.SlantedDashDot;
                break;
            default:
                type = CellBorderType.None;
                break;
        }

        return type;
    }

    /// <summary>
    /// Exact inverse of CellBorderFromCode for codes 1 to 13. None and any unlisted style keep the
    /// initial 0, which reads back as None.
    /// </summary>
    internal static int CellBorderToCode(CellBorderType type)
    {
        int value = 0;
        switch (type)
        {
            case CellBorderType.Thin:
                value = 1;
                break;
            case CellBorderType.Medium:
                value = 2;
                break;
            case CellBorderType.Dashed:
                value = 3;
                break;
            case CellBorderType.Dotted:
                value = 4;
                break;
            case CellBorderType.Thick:
                value = 5;
                break;
            case CellBorderType.Double:
                value = 6;
                break;
            case CellBorderType.Hair:
                value = 7;
                break;
            case CellBorderType.MediumDashed:
                value = 8;
                break;
            case CellBorderType.DashDot:
                value = 9;
                break;
            case CellBorderType.MediumDashDot:
                value = 10;
                break;
            case CellBorderType.DashDotDot:
                value = 11;
                break;
            case CellBorderType.MediumDashDotDot:
                value = 12;
                break;
            case CellBorderType.SlantedDashDot:
                value = 13;
                break;
        }

        return value;
    }


    /// <summary>
    /// The pattern numbering is not grouped by name. Gray50 is 2, Gray75 is 3 and Gray25 is 4,
    /// while Gray12 and Gray6 come last at 17 and 18. Any pattern not listed is written as 0, the
    /// same as None.
    /// </summary>
    internal static int BackgroundToCode(BackgroundType bgType)
    {
        int itype = 0;

        switch (bgType)
        {
            case BackgroundType.None:
                itype = 0;
                break;
            case BackgroundType.Solid:
                itype = 1;
                break;
            case BackgroundType.Gray50:
                itype = 2;
                break;
            case BackgroundType.Gray75:
                itype = 3;
                break;
            case BackgroundType.Gray25:
                itype = 4;
                break;
            case BackgroundType.HorizontalStripe:
                itype = 5;
                break;
            case BackgroundType.VerticalStripe:
                itype = 6;
                break;
            case BackgroundType.ReverseDiagonalStripe:
                itype = 7;
                break;
            case BackgroundType.DiagonalStripe:
                itype = 8;
                break;
            case BackgroundType.DiagonalCrosshatch:
                itype = 9;
                break;
            case BackgroundType.ThickDiagonalCrosshatch:
                itype = 10;
                break;
            case BackgroundType.ThinHorizontalStripe:
                itype = 11;
                break;
            case BackgroundType.ThinVerticalStripe:
                itype = 12;
                break;
            case BackgroundType.ThinReverseDiagonalStripe:
                itype = 13;
                break;
            case BackgroundType.ThinDiagonalStripe:
                itype = 14;
                break;
            case BackgroundType.ThinHorizontalCrosshatch:
                itype = 15;
                break;
            case BackgroundType.ThinDiagonalCrosshatch:
                itype = 16;
                break;
            case BackgroundType.Gray12:
                itype = 17;
                break;
            case BackgroundType.Gray6:
                itype = 18;
                break;
            default:
                itype = 0;
                break;
        }

        return itype;

    }

    /// <summary>
    /// Reverses BackgroundToCode for codes 0 to 18. A stored 4 reads as Gray25 and is written back
    /// as 4. Any other code reads as None and is then written as 0, so an out-of-range code is not
    /// preserved.
    /// </summary>
    internal static BackgroundType BackgroundFromCode(int itype)
    {
        BackgroundType type = BackgroundType.None;

        switch (itype)
        {
            case 0:
                type = BackgroundType.None;
                break;
            case 1:
                type = BackgroundType.Solid;
                break;
            case 2:
                type = BackgroundType.Gray50;
                break;
            case 3:
                type = BackgroundType.Gray75;
                break;
            case 4:
                type = BackgroundType.Gray25;
                break;
            case 5:
                type = BackgroundType.HorizontalStripe;
                break;
            case 6:
                type = BackgroundType.VerticalStripe;
                break;
            case 7:
                type = BackgroundType.ReverseDiagonalStripe;
                break;
            case 8:
                type = BackgroundType.DiagonalStripe;
                break;
            case 9:
                type = BackgroundType.DiagonalCrosshatch;
                break;
            case 10:
                type = BackgroundType.ThickDiagonalCrosshatch;
                break;
            case 11:
                type = BackgroundType.ThinHorizontalStripe;
                break;
            case 12:
                type = BackgroundType.ThinVerticalStripe;
                break;
            case 13:
                type = BackgroundType.ThinReverseDiagonalStripe;
                break;
            case 14:
                type = BackgroundType.ThinDiagonalStripe;
                break;
            case 15:
                type = BackgroundType.ThinHorizontalCrosshatch;
                break;
            case 16:
                type = BackgroundType.ThinDiagonalCrosshatch;
                break;
            case 17:
                type = BackgroundType.Gray12;
                break;
            case 18:
                type = BackgroundType.Gray6;
                break;
            default:
                type = BackgroundType.None;
                break;
        }

        return type;

    }



    /// <summary>
    /// -1 maps to None, and 0 to 19 map to the twenty listed icon sets. An unknown code such as 20
    /// or -2 gives Arrows3, the same result as 0, not None.
    /// </summary>
    internal static IconSetType IconSetFromCode(int typeValue)
    {
        switch (typeValue)
        {
            case -1:
                return IconSetType.None;
            case 0:
                return IconSetType.Arrows3;
            case 1:
                return IconSetType.ArrowsGray3;
            case 2:
                return IconSetType.Flags3;
            case 3:
                return IconSetType.TrafficLights31;
            case 4:
                return IconSetType.TrafficLights32;
            case 5:
                return IconSetType.Signs3;
            case 6:
                return IconSetType.Symbols3;
            case 7:
                return IconSetType.Symbols32;
            case 8:
                return IconSetType.Arrows4;
            case 9:
                return IconSetType.ArrowsGray4;
            case 10:
                return IconSetType.RedToBlack4;
            case 11:
                return IconSetType.Rating4;
            case 12:
                return IconSetType.TrafficLights4;
            case 13:
                return IconSetType.Arrows5;
            case 14:
                return IconSetType.ArrowsGray5;
            case 15:
                return IconSetType.Rating5;
            case 16:
                return IconSetType.Quarters5;
            case 17:
                return IconSetType.Stars3;
            case 18:
                return IconSetType.Triangles3;
            case 19:
                return IconSetType.Boxes5;
            default:
                return IconSetType.Arrows3;
        }

    }

    /// <summary>
    /// Writes -1 for None and for any unlisted set. None therefore survives a round trip as -1. An
    /// unknown stored code comes back as 0, because the reading side has already turned it into
    /// Arrows3.
    /// </summary>
    internal static int IconSetToCode(IconSetType type)
    {
        switch (type)
        {
            case IconSetType.None:
                return -1;
            case IconSetType.Arrows3:
                return 0;
            case IconSetType.ArrowsGray3:
                return 1;
            case IconSetType.Flags3:
                return 2;
            case IconSetType.TrafficLights31:
                return 3;
            case IconSetType.TrafficLights32:
                return 4;
            case IconSetType.Signs3:
                return 5;
            case IconSetType.Symbols3:
                return 6;
            case IconSetType.Symbols32:
                return 7;
            case IconSetType.Arrows4:
                return 8;
            case IconSetType.ArrowsGray4:
                return 9;
            case IconSetType.RedToBlack4:
                return 10;
            case IconSetType.Rating4:
                return 11;
            case IconSetType.TrafficLights4:
                return 12;
            case IconSetType.Arrows5:
                return 13;
            case IconSetType.ArrowsGray5:
                return 14;
            case IconSetType.Rating5:
                return 15;
            case IconSetType.Quarters5:
                return 16;
            case IconSetType.Stars3:
                return 17;
            case IconSetType.Triangles3:
                return 18;
            case IconSetType.Boxes5:
                return 19;
            default:
                return -1;
        }

    }




    /// <summary>
    /// Looks up a table string for codes 1 to 12. Every other code returns one shared fallback
    /// entry, where OperatorFormulaText would return null.
    /// </summary>
    internal static string RuleNameText(int ft)
    {
        switch (ft)
        {
            case 1:
                return StringTable.xjd(-301095526);
            case 2:
                return StringTable.xjd(-301095542);
            case 3:
                return StringTable.xjd(-301095432);
            case 4:
                return StringTable.xjd(-301095460);
            case 5:
                return StringTable.xjd(-301095436);
            case 6:
                return StringTable.xjd(-301095456);
            case 7:
                return StringTable.xjd(-301095622);
            case 8:
                return StringTable.xjd(-301095473);
            case 9:
                return StringTable.xjd(-301095625);
            case 10:
                return StringTable.xjd(-301095649);
            case 11:
                return StringTable.xjd(-301095679);
            case 12:
                return StringTable.xjd(-301095570);
        }
        // Reached by 0, by negative codes and by codes above 12. All of them get the same fallback
        // text.
        return (StringTable.xjd(-301365065));

    }

    /// <summary>
    /// Codes 1 and 2 are the two average filters, and 8 to 39 are the date filters in the listed
    /// order. Codes 3 to 7 have no case and, like every other unknown code, give None. For example,
    /// 24 gives Quarter1, 28 gives January and 39 gives December.
    /// </summary>
    internal static DynamicFilterType DynamicFilterFromCode(int typeValue)
    {
        switch (typeValue)
        {
            case 1:
                return DynamicFilterType.AboveAverage;
            case 2:
                return DynamicFilterType.BelowAverage;
            case 8:
                return DynamicFilterType.Tomorrow;
            case 9:
                return DynamicFilterType.Today;
            case 10:
                return DynamicFilterType.Yesterday;
            case 11:
                return DynamicFilterType.NextWeek;
            case 12:
                return DynamicFilterType.ThisWeek;
            case 13:
                return DynamicFilterType.LastWeek;
            case 14:
                return DynamicFilterType.NextMonth;
            case 15:
                return DynamicFilterType.ThisMonth;
            case 16:
                return DynamicFilterType.LastMonth;
            case 17:
                return DynamicFilterType.NextQuarter;
            case 18:
                return DynamicFilterType.ThisQuarter;
            case 19:
                return DynamicFilterType.LastQuarter;
            case 20:
                return DynamicFilterType.NextYear;
            case 21:
                return DynamicFilterType.ThisYear;
            case 22:
                return DynamicFilterType.LastYear;
            case 23:
                return DynamicFilterType.YearToDate;
            case 24:
                return DynamicFilterType.Quarter1;
            case 25:
                return DynamicFilterType.Quarter2;
            case 26:
                return DynamicFilterType.Quarter3;
            case 27:
                return DynamicFilterType.Quarter4;
            case 28:
                return DynamicFilterType.January;
            case 29:
                return DynamicFilterType.February;
            case 30:
                return DynamicFilterType.March;
            case 31:
                return DynamicFilterType.April;
            case 32:
                return DynamicFilterType.May;
            case 33:
                return DynamicFilterType.June;
            case 34:
                return DynamicFilterType.July;
            case 35:
                return DynamicFilterType.August;
            case 36:
                return DynamicFilterType.September;
            case 37:
                return DynamicFilterType.October;
            case 38:
                return DynamicFilterType.November;
            case 39:
                return DynamicFilterType.December;
            default:
                return DynamicFilterType.None;
        }
    }

    /// <summary>
    /// Inverse over the same codes. None and any unlisted value become 0, which
    /// DynamicFilterFromCode maps to None, so the gap from 3 to 7 is never produced here.
    /// </summary>
    internal static int DynamicFilterToCode(DynamicFilterType type)
    {
        switch (type)
        {
            case DynamicFilterType.AboveAverage:
                return 1;
            case DynamicFilterType.BelowAverage:
                return 2;
            case DynamicFilterType.Tomorrow:
                return 8;
            case DynamicFilterType.Today:
                return 9;
            case DynamicFilterType.Yesterday:
                return 10;
            case DynamicFilterType.NextWeek:
                return 11;
            case DynamicFilterType.ThisWeek:
                return 12;
            case DynamicFilterType.LastWeek:
                return 13;
            case DynamicFilterType.NextMonth:
                return 14;
            case DynamicFilterType.ThisMonth:
                return 15;
            case DynamicFilterType.LastMonth:
                return 16;
            case DynamicFilterType.NextQuarter:
                return 17;
            case DynamicFilterType.ThisQuarter:
                return 18;
            case DynamicFilterType.LastQuarter:
                return 19;
            case DynamicFilterType.NextYear:
                return 20;
            case DynamicFilterType.ThisYear:
                return 21;
            case DynamicFilterType.LastYear:
                return 22;
            case DynamicFilterType.YearToDate:
                return 23;
            case DynamicFilterType.Quarter1:
                return 24;
            case DynamicFilterType.Quarter2:
                return 25;
            case DynamicFilterType.Quarter3:
                return 26;
            case DynamicFilterType.Quarter4:
                return 27;
            case DynamicFilterType.January:
                return 28;
            case DynamicFilterType.February:
                return 29;
            case DynamicFilterType.March:
                return 30;
            case DynamicFilterType.April:
                return 31;
            case DynamicFilterType.May:
                return 32;
            case DynamicFilterType.June:
                return 33;
            case DynamicFilterType.July:
                return 34;
            case DynamicFilterType.August:
                return 35;
            case DynamicFilterType.September:
                return 36;
            case DynamicFilterType.October:
                return 37;
            case DynamicFilterType.November:
                return 38;
            case DynamicFilterType.December:
                return 39;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Codes 1 to 6 select an operator. Code 0 and every other code fall back to Equal, which is
    /// also what code 2 gives.
    /// </summary>
    internal static FilterOperatorType FilterOperatorFromCode(int operatorValue)
    {
        switch (operatorValue)
        {
            case 1:
                return FilterOperatorType.LessThan;
            case 2:
                return FilterOperatorType.Equal;
            case 3:
                return FilterOperatorType.LessOrEqual;
            case 4:
                return FilterOperatorType.GreaterThan;
            case 5:
                return FilterOperatorType.NotEqual;
            case 6:
                return FilterOperatorType.GreaterOrEqual;
            default:
                return FilterOperatorType.Equal;
        }
    }
    /// <summary>
    /// Returns a byte, unlike most of the To methods, which return int. Equal writes 2, while an
    /// unlisted operator writes 0. A stored 0 therefore reads as Equal and is written back as 2.
    /// </summary>
    internal static byte FilterOperatorToCode(FilterOperatorType operatorType)
    {
        switch (operatorType)
        {
            case FilterOperatorType.LessThan:
                return 1;
            case FilterOperatorType.Equal:
                return 2;
            case FilterOperatorType.LessOrEqual:
                return 3;
            case FilterOperatorType.GreaterThan:
                return 4;
            case FilterOperatorType.NotEqual:
                return 5;
            case FilterOperatorType.GreaterOrEqual:
                return 6;
            default:
                return 0;
        }
    }


    /// <summary>
    /// Both -1 and 2 mean Day, and any code outside -1 to 5 also gives Day. 0 is Year, 1 Month, 3
    /// Hour, 4 Minute and 5 Second.
    /// </summary>
    internal static DateTimeGroupingType DateGroupingFromCode(int typeValue)
    {
        switch (typeValue)
        {
            case -1:
            case 2:
                return DateTimeGroupingType.Day;
            case 0:
                return DateTimeGroupingType.Year;
            case 1:
                return DateTimeGroupingType.Month;
            case 3:
                return DateTimeGroupingType.Hour;
            case 4:
                return DateTimeGroupingType.Minute;
            case 5:
                return DateTimeGroupingType.Second;
            default:
                return DateTimeGroupingType.Day;
        }
    }

    /// <summary>
    /// Day is always written as 2, never as -1. Only an unlisted grouping type writes -1, and that
    /// reads back as Day.
    /// </summary>
    internal static int DateGroupingToCode(DateTimeGroupingType type)
    {
        switch (type)
        {
            case DateTimeGroupingType.Year:
                return 0;
            case DateTimeGroupingType.Month:
                return 1;
            case DateTimeGroupingType.Day:
                return 2;
            case DateTimeGroupingType.Hour:
                return 3;
            case DateTimeGroupingType.Minute:
                return 4;
            case DateTimeGroupingType.Second:
                return 5;
            default:
                return -1;
        }
    }



    /// <summary>
    /// Sets fc.Type, and for some kinds further properties, from the type, subType and comparison
    /// codes. rgbUsedAttributes is read only by the average rules and the top/bottom rule: a 32-bit
    /// integer at offset 16, plus flag bits at offset 28 for top/bottom. The caller must pass an
    /// array long enough for the branch taken. A type outside 1 to 6 throws CellsException with
    /// InvalidData and leaves fc unchanged.
    /// </summary>
    internal static void ApplyConditionRecord(
        byte[] rgbUsedAttributes,
        int type,
        int subType,
        int comparison,
        FormatCondition fc)
    {

        switch (type)
        {
            case 1:
                {
                    fc.Type = FormatConditionType.CellValue;
                    break;
                }
            case 2:
                {

                    // Only type 2 reads subType, and only subType 8 reads comparison. On every
                    // other path those arguments are ignored.
                    switch (subType)
                    {
                        case 7:
                            fc.Type = FormatConditionType.UniqueValues;
                            break;
                        case 8:
                            // comparison values 0 to 3 choose contains, not-contains, begins-with
                            // and ends-with. Any other value is treated like 0.
                            switch (comparison)
                            {
                                case 0:
                                    fc.Type = FormatConditionType.ContainsText;
                                    break;
                                case 1:
                                    fc.Type = FormatConditionType.NotContainsText;
                                    break;
                                case 2:
                                    fc.Type = FormatConditionType.BeginsWith;
                                    break;
                                case 3:
                                    fc.Type = FormatConditionType.EndsWith;
                                    break;
                                default:
                                    fc.Type = FormatConditionType.ContainsText;
                                    break;
                            }

                            break;
                        case 9:
                            fc.Type = FormatConditionType.ContainsBlanks;
                            break;
                        case 10:
                            fc.Type = FormatConditionType.NotContainsBlanks;
                            break;
                        case 11:
                            fc.Type = FormatConditionType.ContainsErrors;
                            break;
                        case 12:
                            fc.Type = FormatConditionType.NotContainsErrors;
                            break;
                        // Subtypes 15 to 24 are the time-period rules. Each sets TimePeriod to the
                        // matching period and Type to TimePeriod. For example, 18 gives Last7Days
                        // and 24 gives ThisMonth.
                        case 15:
                            fc.TimePeriod = TimePeriodType.Today;
                            fc.Type = FormatConditionType.TimePeriod;
                            break;
                        case 16:
                            fc.TimePeriod = TimePeriodType.Tomorrow;
                            fc.Type = FormatConditionType.TimePeriod;
                            break;
                        case 17:
                            fc.TimePeriod = TimePeriodType.Yesterday;
                            fc.Type = FormatConditionType.TimePeriod;
                            break;
                        case 18:
                            fc.TimePeriod = TimePeriodType.Last7Days;
                            fc.Type = FormatConditionType.TimePeriod;
                            break;
                        case 19:
                            fc.TimePeriod = TimePeriodType.LastMonth;
                            fc.Type = FormatConditionType.TimePeriod;
                            break;
                        case 20:
                            fc.TimePeriod = TimePeriodType.NextMonth;
                            fc.Type = FormatConditionType.TimePeriod;
                            break;
                        case 21:
                            fc.TimePeriod = TimePeriodType.ThisWeek;
                            fc.Type = FormatConditionType.TimePeriod;
                            break;
                        case 22:
                            fc.TimePeriod = TimePeriodType.NextWeek;
                            fc.Type = FormatConditionType.TimePeriod;
                            break;
                        case 23:
                            fc.TimePeriod = TimePeriodType.LastWeek;
                            fc.Type = FormatConditionType.TimePeriod;
                            break;
                        case 24:
                            fc.TimePeriod = TimePeriodType.ThisMonth;
                            fc.Type = FormatConditionType.TimePeriod;
                            break;
                        // Subtypes 25, 26, 29 and 30 all use Type AboveAverage and differ only in
                        // two flags. 25 is above and strict, 26 is below and strict, 29 is above
                        // or equal, and 30 is below or equal.
                        case 25: //AboveAverage
                            fc.Type = FormatConditionType.AboveAverage;
                            fc.AboveAverage.IsAboveAverage = true;
                            fc.AboveAverage.IsEqualAverage = false;
                            // StdDev is the 32-bit integer in bytes 16 to 19, read in the
                            // machine's byte order by BitConverter. If the array is null or
                            // shorter than 20 bytes, this call throws after fc.Type has already
                            // been changed.
                            fc.AboveAverage.StdDev = BitConverter.ToInt32(rgbUsedAttributes, 16);
                            break;
                        case 26: //BelowAverage
                            fc.Type = FormatConditionType.AboveAverage;
                            fc.AboveAverage.IsAboveAverage = false;
                            fc.AboveAverage.IsEqualAverage = false;
                            fc.AboveAverage.StdDev = BitConverter.ToInt32(rgbUsedAttributes, 16);
                            break;
                        case 27:
                            fc.Type = FormatConditionType.DuplicateValues;
                            break;
                        case 29: //AboveAverage
                            fc.Type = FormatConditionType.AboveAverage;
                            fc.AboveAverage.IsAboveAverage = true;
                            fc.AboveAverage.IsEqualAverage = true;
                            fc.AboveAverage.StdDev = BitConverter.ToInt32(rgbUsedAttributes, 16);
                            break;
                        case 30: //BelowAverage
                            fc.Type = FormatConditionType.AboveAverage;
                            fc.AboveAverage.IsAboveAverage = false;
                            fc.AboveAverage.IsEqualAverage = true;
                            fc.AboveAverage.StdDev = BitConverter.ToInt32(rgbUsedAttributes, 16);
                            break;
                        // Unlisted subtypes such as 13, 14 or 28 become a plain Expression rule
                        // instead of raising an error.
                        default:
                            fc.Type = FormatConditionType.Expression;
                            break;
                    }

                    break;
                }
            case 3:
                {
                    fc.Type = FormatConditionType.ColorScale;
                    break;
                }
            case 4:
                {
                    fc.Type = FormatConditionType.DataBar;
                    break;
                }
            case 5:
                {
                    fc.Type = FormatConditionType.Top10;
                    // The new Top10 is passed to fc.cfhg first and filled in afterwards, so its
                    // fields are set on the same instance that was passed.
                    Top10 top10 = new Top10();
                    fc.cfhg(top10);
                    // Byte 28 holds the flags. A value of 0x18 sets both IsBottom and IsPercent,
                    // 0x08 sets IsBottom with IsPercent false, and 0x00 leaves both false. An
                    // array of 28 bytes or fewer throws here after fc.Type and cfhg have already
                    // run.
                    top10.IsBottom = (rgbUsedAttributes[28] & 8) != 0; // 位 3，标识符（0x00000008）
                    top10.IsPercent = (rgbUsedAttributes[28] & 16) != 0; //位 4，掩码（0x00000010）
                    // Rank is read from the same offset 16 that the average rules use for StdDev.
                    top10.Rank = BitConverter.ToInt32(rgbUsedAttributes, 16);

                    break;
                }
            case 6:
                {
                    fc.Type = FormatConditionType.IconSet;
                    break;
                }
            default:
                // Unknown rule kinds are rejected rather than defaulted, unlike unknown subtypes
                // in the switch above.
                throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301088909));
        }

    }


    /// <summary>
    /// Codes 1 to 5 and 7 to 9 are valid. Code 6, code 0 and any other value throw CellsException
    /// with InvalidData instead of falling back, so a bad code stops the caller.
    /// </summary>
    internal static FormatConditionValueType ConditionValueTypeFromCode(int value)
    {
        switch (value)
        {
            case 1:
                return FormatConditionValueType.Number;
            case 2:
                return FormatConditionValueType.Min;
            case 3:
                return FormatConditionValueType.Max;
            case 4:
                return FormatConditionValueType.Percent;
            case 5:
                return FormatConditionValueType.Percentile;
            case 7:
                return FormatConditionValueType.Formula;
            case 8:
                return FormatConditionValueType.AutomaticMin;
            case 9:
                return FormatConditionValueType.AutomaticMax;
            default:
                throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301088946));
        }
    }



    /// <summary>
    /// Uses the same numbering, with 6 skipped, and throws the same exception for any type not
    /// listed. Both directions therefore agree on exactly which values are valid.
    /// </summary>
    internal static int ConditionValueTypeToCode(FormatConditionValueType type)
    {
        switch (type)
        {
            case FormatConditionValueType.Number:
                return 1;
            case FormatConditionValueType.Min:
                return 2;
            case FormatConditionValueType.Max:
                return 3;
            case FormatConditionValueType.Percent:
                return 4;
            case FormatConditionValueType.Percentile:
                return 5;
            case FormatConditionValueType.Formula:
                return 7;
            case FormatConditionValueType.AutomaticMin:
                return 8;
            case FormatConditionValueType.AutomaticMax:
                return 9;
            default:
                throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301088946));
        }
    }


    /// <summary>
    /// 0 and every unknown code give Worksheet. 1, 2 and 3 give SharePoint, XML and QueryTable.
    /// </summary>
    internal static Aspose.Cells.Tables.TableDataSourceType TableSourceFromCode(int typeValue)
    {
        switch (typeValue)
        {
            case 3:
                return Aspose.Cells.Tables.TableDataSourceType.QueryTable;
            case 2:
                return Aspose.Cells.Tables.TableDataSourceType.XML;
            case 1:
                return Aspose.Cells.Tables.TableDataSourceType.SharePoint;
            case 0:
            default:
                return Aspose.Cells.Tables.TableDataSourceType.Worksheet;
        }

    }

    /// <summary>
    /// Worksheet and any unlisted type write 0. QueryTable, XML and SharePoint write 3, 2 and 1.
    /// </summary>
    internal static int TableSourceToCode(Aspose.Cells.Tables.TableDataSourceType type)
    {
        switch (type)
        {
            case Aspose.Cells.Tables.TableDataSourceType.QueryTable:
                return 3;
            case Aspose.Cells.Tables.TableDataSourceType.XML:
                return 2;
            case Aspose.Cells.Tables.TableDataSourceType.SharePoint:
                return 1;
            case Aspose.Cells.Tables.TableDataSourceType.Worksheet:
            default:
                return 0;
        }

    }

    /// <summary>
    /// Codes 0 to 9 map in order from None through Average, Count, CountNums, Max, Min, Sum, StdDev
    /// and Var to Custom. Any other value gives None, the same result as 0.
    /// </summary>
    internal static Aspose.Cells.Tables.TotalsCalculation TotalsCalculationFromCode(int totalValue)
    {
        switch (totalValue)
        {
            case 0:
                return Tables.TotalsCalculation.None;
            case 1:
                return Tables.TotalsCalculation.Average;
            case 2:
                return Tables.TotalsCalculation.Count;
            case 3:
                return Tables.TotalsCalculation.CountNums;
            case 4:
                return Tables.TotalsCalculation.Max;
            case 5:
                return Tables.TotalsCalculation.Min;
            case 6:
                return Tables.TotalsCalculation.Sum;
            case 7:
                return Tables.TotalsCalculation.StdDev;
            case 8:
                return Tables.TotalsCalculation.Var;
            case 9:
                return Tables.TotalsCalculation.Custom;
            default:
                return Tables.TotalsCalculation.None;
        }
    }

    /// <summary>
    /// Inverse of TotalsCalculationFromCode. Unlisted values write 0, which reads back as None.
    /// </summary>
    internal static int TotalsCalculationToCode(Aspose.Cells.Tables.TotalsCalculation type)
    {
        switch (type)
        {
            case Tables.TotalsCalculation.None:
                return 0;
            case Tables.TotalsCalculation.Average:
                return 1;
            case Tables.TotalsCalculation.Count:
                return 2;
            case Tables.TotalsCalculation.CountNums:
                return 3;
            case Tables.TotalsCalculation.Max:
                return 4;
            case Tables.TotalsCalculation.Min:
                return 5;
            case Tables.TotalsCalculation.Sum:
                return 6;
            case Tables.TotalsCalculation.StdDev:
                return 7;
            case Tables.TotalsCalculation.Var:
                return 8;
            case Tables.TotalsCalculation.Custom:
                return 9;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Codes 0 to 29 map one-to-one, from WholeTable through the stripe, subtotal, subheading and
    /// page-field elements to GrandTotalRow. Any other code throws CellsException with InvalidData
    /// instead of picking a default element.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyleElementType TableStyleElementFromCode(int typeValue)
    {
        switch (typeValue)
        {
            case 0:
                return Aspose.Cells.Tables.TableStyleElementType.WholeTable;
            case 1:
                return Aspose.Cells.Tables.TableStyleElementType.HeaderRow;
            case 2:
                return Aspose.Cells.Tables.TableStyleElementType.TotalRow;
            case 3:
                return Aspose.Cells.Tables.TableStyleElementType.FirstColumn;
            case 4:
                return Aspose.Cells.Tables.TableStyleElementType.LastColumn;
            case 5:
                return Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe;
            case 6:
                return Aspose.Cells.Tables.TableStyleElementType.SecondRowStripe;
            case 7:
                return Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe;
            case 8:
                return Aspose.Cells.Tables.TableStyleElementType.SecondColumnStripe;
            case 9:
                return Aspose.Cells.Tables.TableStyleElementType.FirstHeaderCell;
            case 10:
                return Aspose.Cells.Tables.TableStyleElementType.LastHeaderCell;
            case 11:
                return Aspose.Cells.Tables.TableStyleElementType.FirstTotalCell;
            case 12:
                return Aspose.Cells.Tables.TableStyleElementType.LastTotalCell;
            case 13:
                return Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn;
            case 14:
                return Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalColumn;
            case 15:
                return Aspose.Cells.Tables.TableStyleElementType.ThirdSubtotalColumn;
            case 16:
                return Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow;
            case 17:
                return Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow;
            case 18:
                return Aspose.Cells.Tables.TableStyleElementType.ThirdSubtotalRow;
            case 19:
                return Aspose.Cells.Tables.TableStyleElementType.BlankRow;
            case 20:
                return Aspose.Cells.Tables.TableStyleElementType.FirstColumnSubheading;
            case 21:
                return Aspose.Cells.Tables.TableStyleElementType.SecondColumnSubheading;
            case 22:
                return Aspose.Cells.Tables.TableStyleElementType.ThirdColumnSubheading;
            case 23:
                return Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading;
            case 24:
                return Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading;
            case 25:
                return Aspose.Cells.Tables.TableStyleElementType.ThirdRowSubheading;
            case 26:
                return Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels;
            case 27:
                return Aspose.Cells.Tables.TableStyleElementType.PageFieldValues;
            case 28:
                return Aspose.Cells.Tables.TableStyleElementType.GrandTotalColumn;
            case 29:
                return Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow;
            default:
                throw new Aspose.Cells.CellsException(ExceptionType.InvalidData, StringTable.xjd(-301089632));
        }

    }

    /// <summary>
    /// Uses the inverse numbering and throws the same exception for elements not listed. Unknown
    /// values therefore fail in both directions instead of being remapped.
    /// </summary>
    internal static int TableStyleElementToCode(Aspose.Cells.Tables.TableStyleElementType type)
    {
        switch (type)
        {
            case Tables.TableStyleElementType.WholeTable:
                return 0;
            case Tables.TableStyleElementType.HeaderRow:
                return 1;
            case Tables.TableStyleElementType.TotalRow:
                return 2;
            case Tables.TableStyleElementType.FirstColumn:
                return 3;
            case Tables.TableStyleElementType.LastColumn:
                return 4;
            case Tables.TableStyleElementType.FirstRowStripe:
                return 5;
            case Tables.TableStyleElementType.SecondRowStripe:
                return 6;
            case Tables.TableStyleElementType.FirstColumnStripe:
                return 7;
            case Tables.TableStyleElementType.SecondColumnStripe:
                return 8;
            case Tables.TableStyleElementType.FirstHeaderCell:
                return 9;
            case Tables.TableStyleElementType.LastHeaderCell:
                return 10;
            case Tables.TableStyleElementType.FirstTotalCell:
                return 11;
            case Tables.TableStyleElementType.LastTotalCell:
                return 12;
            case Tables.TableStyleElementType.FirstSubtotalColumn:
                return 13;
            case Tables.TableStyleElementType.SecondSubtotalColumn:
                return 14;
            case Tables.TableStyleElementType.ThirdSubtotalColumn:
                return 15;
            case Tables.TableStyleElementType.FirstSubtotalRow:
                return 16;
            case Tables.TableStyleElementType.SecondSubtotalRow:
                return 17;
            case Tables.TableStyleElementType.ThirdSubtotalRow:
                return 18;
            case Tables.TableStyleElementType.BlankRow:
                return 19;
            case Tables.TableStyleElementType.FirstColumnSubheading:
                return 20;
            case Tables.TableStyleElementType.SecondColumnSubheading:
                return 21;
            case Tables.TableStyleElementType.ThirdColumnSubheading:
                return 22;
            case Tables.TableStyleElementType.FirstRowSubheading:
                return 23;
            case Tables.TableStyleElementType.SecondRowSubheading:
                return 24;
            case Tables.TableStyleElementType.ThirdRowSubheading:
                return 25;
            case Tables.TableStyleElementType.PageFieldLabels:
                return 26;
            case Tables.TableStyleElementType.PageFieldValues:
                return 27;
            case Tables.TableStyleElementType.GrandTotalColumn:
                return 28;
            case Tables.TableStyleElementType.GrandTotalRow:
                return 29;
            default:
                throw new Aspose.Cells.CellsException(ExceptionType.InvalidData, StringTable.xjd(-301089632));
        }

    }

    /// <summary>
    /// Takes a byte. Codes 2 to 12 select a specific function, and every other value, including 0
    /// and 1, gives Automatic.
    /// </summary>
    internal static Pivot.PivotFieldSubtotalType PivotSubtotalFromCode(byte type)
    {
        switch (type)
        {
            case 2:
                return Pivot.PivotFieldSubtotalType.Sum;
            case 3:
                return Pivot.PivotFieldSubtotalType.Count;
            case 4:
                return Pivot.PivotFieldSubtotalType.Average;
            case 5:
                return Pivot.PivotFieldSubtotalType.Max;
            case 6:
                return Pivot.PivotFieldSubtotalType.Min;
            case 7:
                return Pivot.PivotFieldSubtotalType.Product;
            case 8:
                return Pivot.PivotFieldSubtotalType.CountNums;
            case 9:
                return Pivot.PivotFieldSubtotalType.Stdev;
            case 10:
                return Pivot.PivotFieldSubtotalType.Stdevp;
            case 11:
                return Pivot.PivotFieldSubtotalType.Var;
            case 12:
                return Pivot.PivotFieldSubtotalType.Varp;
            default:
                return Pivot.PivotFieldSubtotalType.Automatic;
        }
    }
    /// <summary>
    /// Automatic and any unlisted type write 1. A stored 0 therefore reads as Automatic and is
    /// written back as 1.
    /// </summary>
    internal static byte PivotSubtotalToCode(Pivot.PivotFieldSubtotalType type)
    {
        switch (type)
        {
            case Pivot.PivotFieldSubtotalType.Sum:
                return 2;
            case Pivot.PivotFieldSubtotalType.Count:
                return 3;
            case Pivot.PivotFieldSubtotalType.Average:
                return 4;
            case Pivot.PivotFieldSubtotalType.Max:
                return 5;
            case Pivot.PivotFieldSubtotalType.Min:
                return 6;
            case Pivot.PivotFieldSubtotalType.Product:
                return 7;
            case Pivot.PivotFieldSubtotalType.CountNums:
                return 8;
            case Pivot.PivotFieldSubtotalType.Stdev:
                return 9;
            case Pivot.PivotFieldSubtotalType.Stdevp:
                return 10;
            case Pivot.PivotFieldSubtotalType.Var:
                return 11;
            case Pivot.PivotFieldSubtotalType.Varp:
                return 12;
            default:
                return 1;
        }
    }

    /// <summary>
    /// 0 to 3 give Sheet, External, Consolidation and Scenario. Other codes give Sheet.
    /// </summary>
    internal static Aspose.Cells.Pivot.PivotTableSourceType PivotSourceFromCode(int typeValue)
    {
        switch (typeValue)
        {
            case 0:
                return Pivot.PivotTableSourceType.Sheet;
            case 1:
                return Pivot.PivotTableSourceType.External;
            case 2:
                return Pivot.PivotTableSourceType.Consolidation;
            case 3:
                return Pivot.PivotTableSourceType.Scenario;
            default:
                return Pivot.PivotTableSourceType.Sheet;
        }

    }

    /// <summary>
    /// Inverse of PivotSourceFromCode. Unlisted types write 0, the same code as Sheet.
    /// </summary>
    internal static int PivotSourceToCode(Aspose.Cells.Pivot.PivotTableSourceType type)
    {
        switch (type)
        {
            case Pivot.PivotTableSourceType.Sheet:
                return 0;
            case Pivot.PivotTableSourceType.External:
                return 1;
            case Pivot.PivotTableSourceType.Consolidation:
                return 2;
            case Pivot.PivotTableSourceType.Scenario:
                return 3;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Codes 1 to 65 map in order. 1 to 3 are Count, Percent and Sum, 4 to 17 are caption tests, 18
    /// to 25 value tests, 26 to 29 and 62 to 65 date comparisons, 30 to 45 relative periods, 46 to
    /// 49 quarters and 50 to 61 months. For example, 53 gives M4. Anything else is Unknown.
    /// </summary>
    internal static Aspose.Cells.Pivot.PivotFilterType PivotFilterFromCode(int filterValue)
    {
        switch (filterValue)
        {
            case 1:
                return Pivot.PivotFilterType.Count;
            case 2:
                return Pivot.PivotFilterType.Percent;
            case 3:
                return Pivot.PivotFilterType.Sum;
            case 4:
                return Pivot.PivotFilterType.CaptionEqual;
            case 5:
                return Pivot.PivotFilterType.CaptionNotEqual;
            case 6:
                return Pivot.PivotFilterType.CaptionBeginsWith;
            case 7:
                return Pivot.PivotFilterType.CaptionNotBeginsWith;
            case 8:
                return Pivot.PivotFilterType.CaptionEndsWith;
            case 9:
                return Pivot.PivotFilterType.CaptionNotEndsWith;
            case 10:
                return Pivot.PivotFilterType.CaptionContains;
            case 11:
                return Pivot.PivotFilterType.CaptionNotContains;
            case 12:
                return Pivot.PivotFilterType.CaptionGreaterThan;
            case 13:
                return Pivot.PivotFilterType.CaptionGreaterThanOrEqual;
            case 14:
                return Pivot.PivotFilterType.CaptionLessThan;
            case 15:
                return Pivot.PivotFilterType.CaptionLessThanOrEqual;
            case 16:
                return Pivot.PivotFilterType.CaptionBetween;
            case 17:
                return Pivot.PivotFilterType.CaptionNotBetween;
            case 18:
                return Pivot.PivotFilterType.ValueEqual;
            case 19:
                return Pivot.PivotFilterType.ValueNotEqual;
            case 20:
                return Pivot.PivotFilterType.ValueGreaterThan;
            case 21:
                return Pivot.PivotFilterType.ValueGreaterThanOrEqual;
            case 22:
                return Pivot.PivotFilterType.ValueLessThan;
            case 23:
                return Pivot.PivotFilterType.ValueLessThanOrEqual;
            case 24:
                return Pivot.PivotFilterType.ValueBetween;
            case 25:
                return Pivot.PivotFilterType.ValueNotBetween;
            case 26:
                return Pivot.PivotFilterType.DateEqual;
            case 27:
                return Pivot.PivotFilterType.DateOlderThan;
            case 28:
                return Pivot.PivotFilterType.DateNewerThan;
            case 29:
                return Pivot.PivotFilterType.DateBetween;
            case 30:
                return Pivot.PivotFilterType.Tomorrow;
            case 31:
                return Pivot.PivotFilterType.Today;
            case 32:
                return Pivot.PivotFilterType.Yesterday;
            case 33:
                return Pivot.PivotFilterType.NextWeek;
            case 34:
                return Pivot.PivotFilterType.ThisWeek;
            case 35:
                return Pivot.PivotFilterType.LastWeek;
            case 36:
                return Pivot.PivotFilterType.NextMonth;
            case 37:
                return Pivot.PivotFilterType.ThisMonth;
            case 38:
                return Pivot.PivotFilterType.LastMonth;
            case 39:
                return Pivot.PivotFilterType.NextQuarter;
            case 40:
                return Pivot.PivotFilterType.ThisQuarter;
            case 41:
                return Pivot.PivotFilterType.LastQuarter;
            case 42:
                return Pivot.PivotFilterType.NextYear;
            case 43:
                return Pivot.PivotFilterType.ThisYear;
            case 44:
                return Pivot.PivotFilterType.LastYear;
            case 45:
                return Pivot.PivotFilterType.YearToDate;
            case 46:
                return Pivot.PivotFilterType.Q1;
            case 47:
                return Pivot.PivotFilterType.Q2;
            case 48:
                return Pivot.PivotFilterType.Q3;
            case 49:
                return Pivot.PivotFilterType.Q4;
            case 50:
                return Pivot.PivotFilterType.M1;
            case 51:
                return Pivot.PivotFilterType.M2;
            case 52:
                return Pivot.PivotFilterType.M3;
            case 53:
                return Pivot.PivotFilterType.M4;
            case 54:
                return Pivot.PivotFilterType.M5;
            case 55:
                return Pivot.PivotFilterType.M6;
            case 56:
                return Pivot.PivotFilterType.M7;
            case 57:
                return Pivot.PivotFilterType.M8;
            case 58:
                return Pivot.PivotFilterType.M9;
            case 59:
                return Pivot.PivotFilterType.M10;
            case 60:
                return Pivot.PivotFilterType.M11;
            case 61:
                return Pivot.PivotFilterType.M12;
            case 62:
                return Pivot.PivotFilterType.DateNotEqual;
            case 63:
                return Pivot.PivotFilterType.DateOlderThanOrEqual;
            case 64:
                return Pivot.PivotFilterType.DateNewerThanOrEqual;
            case 65:
                return Pivot.PivotFilterType.DateNotBetween;
            default:
                return Pivot.PivotFilterType.Unknown;
        }

    }

    /// <summary>
    /// Unknown and unlisted types both write -1, which reads back as Unknown. The pair therefore
    /// round-trips for every listed filter and for Unknown.
    /// </summary>
    internal static int PivotFilterToCode(Aspose.Cells.Pivot.PivotFilterType filterValue)
    {
        switch (filterValue)
        {
            case Pivot.PivotFilterType.Count:
                return 1;
            case Pivot.PivotFilterType.Percent:
                return 2;
            case Pivot.PivotFilterType.Sum:
                return 3;
            case Pivot.PivotFilterType.CaptionEqual:
                return 4;
            case Pivot.PivotFilterType.CaptionNotEqual:
                return 5;
            case Pivot.PivotFilterType.CaptionBeginsWith:
                return 6;
            case Pivot.PivotFilterType.CaptionNotBeginsWith:
                return 7;
            case Pivot.PivotFilterType.CaptionEndsWith:
                return 8;
            case Pivot.PivotFilterType.CaptionNotEndsWith:
                return 9;
            case Pivot.PivotFilterType.CaptionContains:
                return 10;
            case Pivot.PivotFilterType.CaptionNotContains:
                return 11;
            case Pivot.PivotFilterType.CaptionGreaterThan:
                return 12;
            case Pivot.PivotFilterType.CaptionGreaterThanOrEqual:
                return 13;
            case Pivot.PivotFilterType.CaptionLessThan:
                return 14;
            case Pivot.PivotFilterType.CaptionLessThanOrEqual:
                return 15;
            case Pivot.PivotFilterType.CaptionBetween:
                return 16;
            case Pivot.PivotFilterType.CaptionNotBetween:
                return 17;
            case Pivot.PivotFilterType.ValueEqual:
                return 18;
            case Pivot.PivotFilterType.ValueNotEqual:
                return 19;
            case Pivot.PivotFilterType.ValueGreaterThan:
                return 20;
            case Pivot.PivotFilterType.ValueGreaterThanOrEqual:
                return 21;
            case Pivot.PivotFilterType.ValueLessThan:
                return 22;
            case Pivot.PivotFilterType.ValueLessThanOrEqual:
                return 23;
            case Pivot.PivotFilterType.ValueBetween:
                return 24;
            case Pivot.PivotFilterType.ValueNotBetween:
                return 25;
            case Pivot.PivotFilterType.DateEqual:
                return 26;
            case Pivot.PivotFilterType.DateOlderThan:
                return 27;
            case Pivot.PivotFilterType.DateNewerThan:
                return 28;
            case Pivot.PivotFilterType.DateBetween:
                return 29;
            case Pivot.PivotFilterType.Tomorrow:
                return 30;
            case Pivot.PivotFilterType.Today:
                return 31;
            case Pivot.PivotFilterType.Yesterday:
                return 32;
            case Pivot.PivotFilterType.NextWeek:
                return 33;
            case Pivot.PivotFilterType.ThisWeek:
                return 34;
            case Pivot.PivotFilterType.LastWeek:
                return 35;
            case Pivot.PivotFilterType.NextMonth:
                return 36;
            case Pivot.PivotFilterType.ThisMonth:
                return 37;
            case Pivot.PivotFilterType.LastMonth:
                return 38;
            case Pivot.PivotFilterType.NextQuarter:
                return 39;
            case Pivot.PivotFilterType.ThisQuarter:
                return 40;
            case Pivot.PivotFilterType.LastQuarter:
                return 41;
            case Pivot.PivotFilterType.NextYear:
                return 42;
            case Pivot.PivotFilterType.ThisYear:
                return 43;
            case Pivot.PivotFilterType.LastYear:
                return 44;
            case Pivot.PivotFilterType.YearToDate:
                return 45;
            case Pivot.PivotFilterType.Q1:
                return 46;
            case Pivot.PivotFilterType.Q2:
                return 47;
            case Pivot.PivotFilterType.Q3:
                return 48;
            case Pivot.PivotFilterType.Q4:
                return 49;
            case Pivot.PivotFilterType.M1:
                return 50;
            case Pivot.PivotFilterType.M2:
                return 51;
            case Pivot.PivotFilterType.M3:
                return 52;
            case Pivot.PivotFilterType.M4:
                return 53;
            case Pivot.PivotFilterType.M5:
                return 54;
            case Pivot.PivotFilterType.M6:
                return 55;
            case Pivot.PivotFilterType.M7:
                return 56;
            case Pivot.PivotFilterType.M8:
                return 57;
            case Pivot.PivotFilterType.M9:
                return 58;
            case Pivot.PivotFilterType.M10:
                return 59;
            case Pivot.PivotFilterType.M11:
                return 60;
            case Pivot.PivotFilterType.M12:
                return 61;
            case Pivot.PivotFilterType.DateNotEqual:
                return 62;
            case Pivot.PivotFilterType.DateOlderThanOrEqual:
                return 63;
            case Pivot.PivotFilterType.DateNewerThanOrEqual:
                return 64;
            case Pivot.PivotFilterType.DateNotBetween:
                return 65;
            case Pivot.PivotFilterType.Unknown:
            default:
                return -1;
        }
    }

    /// <summary>
    /// 0 is Selection, 1 Data and 2 Field. Other codes give Selection.
    /// </summary>
    internal static Aspose.Cells.Pivot.PivotConditionFormatScopeType PivotFormatScopeFromCode(int typeValue)
    {
        switch (typeValue)
        {
            case 0:
                return Pivot.PivotConditionFormatScopeType.Selection;
            case 1:
                return Pivot.PivotConditionFormatScopeType.Data;
            case 2:
                return Pivot.PivotConditionFormatScopeType.Field;
            default:
                return Pivot.PivotConditionFormatScopeType.Selection;
        }
    }

    /// <summary>
    /// Inverse of PivotFormatScopeFromCode. Unlisted values write 0, which reads back as Selection.
    /// </summary>
    internal static int PivotFormatScopeToCode(Aspose.Cells.Pivot.PivotConditionFormatScopeType type)
    {
        switch (type)
        {
            case Pivot.PivotConditionFormatScopeType.Selection:
                return 0;
            case Pivot.PivotConditionFormatScopeType.Data:
                return 1;
            case Pivot.PivotConditionFormatScopeType.Field:
                return 2;
            default:
                return 0;
        }
    }



    /// <summary>
    /// 0 to 3 give None, All, Row and Column. Other codes give None.
    /// </summary>
    internal static Aspose.Cells.Pivot.PivotConditionFormatRuleType PivotFormatRuleFromCode(int typeValue)
    {
        switch (typeValue)
        {
            case 0:
                return Pivot.PivotConditionFormatRuleType.None;
            case 1:
                return Pivot.PivotConditionFormatRuleType.All;
            case 2:
                return Pivot.PivotConditionFormatRuleType.Row;
            case 3:
                return Pivot.PivotConditionFormatRuleType.Column;
            default:
                return Pivot.PivotConditionFormatRuleType.None;
        }
    }

    /// <summary>
    /// Inverse of PivotFormatRuleFromCode. Unlisted values write 0, which reads back as None.
    /// </summary>
    internal static int PivotFormatRuleToCode(Aspose.Cells.Pivot.PivotConditionFormatRuleType type)
    {
        switch (type)
        {
            case Pivot.PivotConditionFormatRuleType.None:
                return 0;
            case Pivot.PivotConditionFormatRuleType.All:
                return 1;
            case Pivot.PivotConditionFormatRuleType.Row:
                return 2;
            case Pivot.PivotConditionFormatRuleType.Column:
                return 3;
            default:
                return 0;
        }
    }
    /// <summary>
    /// 0 is RangeOfValues, and 1 to 7 go from Seconds up through Minutes, Hours, Days, Months and
    /// Quarters to Years. Other codes give RangeOfValues.
    /// </summary>
    internal static Aspose.Cells.Pivot.PivotGroupByType PivotGroupByFromCode(int typeValue)
    {
        switch (typeValue)
        {
            case 0:
                return Pivot.PivotGroupByType.RangeOfValues;
            case 1:
                return Pivot.PivotGroupByType.Seconds;
            case 2:
                return Pivot.PivotGroupByType.Minutes;
            case 3:
                return Pivot.PivotGroupByType.Hours;
            case 4:
                return Pivot.PivotGroupByType.Days;
            case 5:
                return Pivot.PivotGroupByType.Months;
            case 6:
                return Pivot.PivotGroupByType.Quarters;
            case 7:
                return Pivot.PivotGroupByType.Years;
            default:
                return Pivot.PivotGroupByType.RangeOfValues;
        }
    }

    /// <summary>
    /// Inverse of PivotGroupByFromCode. Unlisted values write 0, which reads back as RangeOfValues.
    /// </summary>
    internal static int PivotGroupByToCode(Aspose.Cells.Pivot.PivotGroupByType type)
    {
        switch (type)
        {
            case Pivot.PivotGroupByType.RangeOfValues:
                return 0;
            case Pivot.PivotGroupByType.Seconds:
                return 1;
            case Pivot.PivotGroupByType.Minutes:
                return 2;
            case Pivot.PivotGroupByType.Hours:
                return 3;
            case Pivot.PivotGroupByType.Days:
                return 4;
            case Pivot.PivotGroupByType.Months:
                return 5;
            case Pivot.PivotGroupByType.Quarters:
                return 6;
            case Pivot.PivotGroupByType.Years:
                return 7;
            default:
                return 0;
        }
    }

    /// <summary>
    /// A write-only mapping with no matching From method in this class. Count and DistinctCount
    /// share code 1, so the difference between them is lost once written. Unlisted functions write
    /// 0, the same code as Sum.
    /// </summary>
    internal static int ConsolidationFunctionToCode(ConsolidationFunction function)
    {
        switch (function)
        {
            case ConsolidationFunction.Sum:
                return 0;
            case ConsolidationFunction.Count:
            case ConsolidationFunction.DistinctCount:
                return 1;
            case ConsolidationFunction.Average:
                return 2;
            case ConsolidationFunction.Max:
                return 3;
            case ConsolidationFunction.Min:
                return 4;
            case ConsolidationFunction.Product:
                return 5;
            case ConsolidationFunction.CountNums:
                return 6;
            case ConsolidationFunction.StdDev:
                return 7;
            case ConsolidationFunction.StdDevp:
                return 8;
            case ConsolidationFunction.Var:
                return 9;
            case ConsolidationFunction.Varp:
                return 10;
            default:
                return 0;
        }
    }

    /// <summary>
    /// 1 is Major, 2 is Minor, and any other byte is None.
    /// </summary>
    internal static Aspose.Cells.FontSchemeType FontSchemeFromCode(byte fontSchemeValue)
    {
        if (fontSchemeValue == 0x01)
            return FontSchemeType.Major;
        else if (fontSchemeValue == 0x02)
            return FontSchemeType.Minor;
        else
            return FontSchemeType.None;

    }

    /// <summary>
    /// Returns the table string for 1 or 2 and null otherwise. FontSchemeCodeFromName compares
    /// against the same two entries, so a name obtained here converts back to its code.
    /// </summary>
    internal static string FontSchemeName(byte fontSchemeValue)
    {
        if (fontSchemeValue == 0x01)
            return StringTable.xjd(-301377713);
        else if (fontSchemeValue == 0x02)
            return StringTable.xjd(-301378373);
        else
            return null;

    }

    /// <summary>
    /// Null returns 0 without any comparison. A non-null string that matches neither entry also
    /// returns 0, which FontSchemeFromCode turns into None.
    /// </summary>
    internal static byte FontSchemeCodeFromName(string fontSchemeText)
    {
        if (fontSchemeText != null)
        {
            if (fontSchemeText == StringTable.xjd(-301377713))
                return 0x01;

            if (fontSchemeText == StringTable.xjd(-301378373))
                return 0x02;
        }

        return 0x00;

    }
    // formula 应该是为 string 类型 不然返回 false
    internal static bool IsRecognizedName(object formula)
    {
        // Checks the text against a fixed set of seven table entries. It switches first on a
        // length from 4 to 7, then on one character, to pick a single candidate. Only an exact,
        // case-sensitive match returns true.
        string f = formula as string;
        if (f == null)
            return false;

        // Lengths other than 4, 5, 6 and 7 skip straight to false.
        switch (f.Length)
        {
            case 6:
                // Six-character names are told apart by their third character, and seven- and
                // five-character names by their second. A selector character with no case breaks
                // out and returns false.
                switch (f[2])
                {
                    case 'U':
                        return f == StringTable.xjd(-301374352);
                    case 'A':
                        return f == StringTable.xjd(-301374459);
                }
                break;
            case 7:
                switch (f[1])
                {
                    case 'D':
                        return f == StringTable.xjd(-301374453);
                    case 'V':
                        return f == StringTable.xjd(-301395481);
                }
                break;
            case 5:
                switch (f[1])
                {
                    case 'R':
                        return f == StringTable.xjd(-301374369);
                    case 'N':
                        return f == StringTable.xjd(-301374365);
                }
                break;
            case 4:
                // Length 4 has one candidate, so the string is compared directly without a
                // character check.
                return f == StringTable.xjd(-301372023);
        }
        return false;

    }


}
