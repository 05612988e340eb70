/*
 * Produces the placeholder characters for a run of digits in a number format, optionally with
 * group separators between them, and reports how long that run will be. All counters are packed
 * into one int: bits 0–7 hold the integer-digit count, bits 8–15 the digit count that FormatDigits
 * switches on, bits 16–18 the count GetNumeratorCount reads, and bit 28 the extended flag. With
 * the extended flag on, the run is built from zeros mapped through the context's digit map; with
 * it off, it comes from fixed StringTable strings or spaces. ComputeResultLength repeats the same
 * case analysis, so its lengths match the character arrays that FormatDigits builds.
 */
using System;
internal sealed class FractionFormatter : CharSkipper
{
    /// <summary>
    /// Packed counters; read and change them only through the accessors below, which keep each
    /// field inside its own bits.
    /// </summary>
    private int state;
    internal FractionFormatter(FormatContext2 context, bool extended) : base(context)
    {
        // Chooses between two packed starting values depending on extended.
        state = extended ? 268828673 : 393217;
    }

    public override ConvertedValue FormatDigits(FormatContext context, TypeCode typeCode, object value, FormatFlags flags)
    {
        int groupOffset;
        int digitCount = GetFractionDigits();
        int positionTwo, positionThree;
        char[] buffer;
        DigitMap mapTwo;
        FormatContext2 infoTwo;
        FormatContext2 infoOne;
        char[] charsTwo;
        DigitMap mapOne;
        DigitMap mapThree;
        char[] charsThree;
        char zeroThree;
        int numeratorsOne;
        char digitThree;
        DigitMap mapDefault;
        DigitMap mapGrouped;
        int integerOne;
        DigitMap mapOneFallback;
        int integerTwo;
        char zeroTwoA, zeroTwoB, zeroTwoC;
        DigitMap mapTwoFallback;
        char zeroTwoFallback;
        int integerThree;
        FormatContext2 infoThree;
        char fillChar;
        int integerDefault;
        // Each case derives a separator position as (numerator count + integer digits − digit
        // count) mod 3, with 0 turned into 3. The position applies only when the numerator count
        // is below 4 and either that count is positive or the integer digits exceed the digit
        // count; otherwise it is 0.
        switch(digitCount)
        {
            // With no digits, the literal is created without any characters.
            case 0:
                return ConvertedValue.Create(FormatFlags.Literal, FormatInfo.GetCulture());

            case 1:
                numeratorsOne = GetNumeratorCount();
                if (numeratorsOne < 4)
                {
                    integerOne = GetIntegerDigits();
                    if (numeratorsOne > 0 || integerOne > digitCount)
                    {
                        // With one digit, a separator follows it only when the position works out
                        // to 3. Example: numerator count 0 and 4 integer digits give (0 + 4 − 1)
                        // mod 3 = 0, so the result is a zero followed by a separator.
                        if ((numeratorsOne + integerOne - digitCount) % 3 == 0)
                        {
                            if (!HasExtendedFlag())
                            {
                                return ConvertedValue.Create(FormatFlags.Literal, FormatInfo.GetCulture(), StringTable.Get(-301394045));
                            }

                            infoOne = FormatInfo;
                            mapOne = infoOne.GetDigitMap();
                            if (mapOne != null)
                            {
                                // The digit map's own separator is used when it is nonzero;
                                // otherwise the culture's group separator is used.
                                return ConvertedValue.Create(FormatFlags.Literal, infoOne.GetCulture(), new char[]
                                {
                                    mapOne.Map('0'),mapOne.GetSeparator() != 0 ? mapOne.GetSeparator() : infoOne.GetNumberFormat().GetGroupingInfo().GetGroupSeparator()}
                                );
                            }

                            return ConvertedValue.Create(FormatFlags.Literal, infoOne.GetCulture(), new char[]
                            {
                                '0',infoOne.GetNumberFormat().GetGroupingInfo().GetGroupSeparator()}
                            );
                        }
                    }
                }

                // No separator applies: the result is a single zero, mapped when a digit map
                // exists.
                if (HasExtendedFlag())
                {
                    mapOneFallback = FormatInfo.GetDigitMap();
                    if (mapOneFallback != null)
                    {
                        return ConvertedValue.Create(FormatFlags.Literal, FormatInfo.GetCulture(), new char[]
                        {
                            mapOneFallback.Map('0')}
                        );
                    }

                    return ConvertedValue.Create(FormatFlags.Literal, FormatInfo.GetCulture(), StringTable.Get(-301355666));
                }

                return ConvertedValue.Create(FormatFlags.Literal, FormatInfo.GetCulture(), StringTable.Get(-301352415));
            case 2:
                positionTwo = GetNumeratorCount();
                if (positionTwo < 4)
                {
                    integerTwo = GetIntegerDigits();
                    if (positionTwo > 0 || integerTwo > digitCount)
                    {
                        // Example: numerator count 1 with 5 integer digits and 2 digits gives (1 +
                        // 5 − 2) mod 3 = 1, so no separator is placed; with 6 integer digits the
                        // position is 2, and the separator goes between the two zeros.
                        positionTwo = (positionTwo + integerTwo - digitCount) % 3;
                        if (positionTwo == 0)
                        {
                            positionTwo = 3;
                        }
                    }
                    else
                    {
                        positionTwo = 0;
                    }

                    if (HasExtendedFlag())
                    {
                        infoTwo = FormatInfo;
                        mapTwo = infoTwo.GetDigitMap();
                        // Position 3 puts the separator after both zeros, position 2 puts it
                        // between them, and any other position leaves just two zeros.
                        if (positionTwo == 3)
                        {
                            if (mapTwo != null)
                            {
                                zeroTwoA = mapTwo.Map('0');
                                charsTwo = new char[]
                                {
                                    zeroTwoA,zeroTwoA,mapTwo.GetSeparator() != 0 ? mapTwo.GetSeparator() : infoTwo.GetNumberFormat().GetGroupingInfo().GetGroupSeparator()
                                };
                            }
                            else
                            {
                                charsTwo = new char[]
                                {
                                    '0','0',infoTwo.GetNumberFormat().GetGroupingInfo().GetGroupSeparator()
                                };
                            }
                        }
                        else if (positionTwo == 2)
                        {
                            if (mapTwo != null)
                            {
                                zeroTwoB = mapTwo.Map('0');
                                charsTwo = new char[]
                                {
                                    zeroTwoB,mapTwo.GetSeparator() != 0 ? mapTwo.GetSeparator() : infoTwo.GetNumberFormat().GetGroupingInfo().GetGroupSeparator(),zeroTwoB
                                };
                            }
                            else
                            {
                                charsTwo = new char[]
                                {
                                    '0',infoTwo.GetNumberFormat().GetGroupingInfo().GetGroupSeparator(),'0'
                                };
                            }
                        }
                        else
                        {
                            if (mapTwo == null)
                            {
                                return ConvertedValue.Create(FormatFlags.Literal, infoTwo.GetCulture(), StringTable.Get(-301416388));
                            }

                            zeroTwoC = mapTwo.Map('0');
                            charsTwo = new char[]
                            {
                                zeroTwoC,zeroTwoC
                            };
                        }

                        return ConvertedValue.Create(FormatFlags.Literal, infoTwo.GetCulture(), charsTwo);
                    }

                    // Without the extended flag, positions 2 and 3 share one fixed string; the
                    // remaining cases fall through to the fallback below.
                    if (positionTwo == 2 || positionTwo == 3)
                    {
                        return ConvertedValue.Create(FormatFlags.Literal, FormatInfo.GetCulture(), StringTable.Get(-301367953));
                    }
                }

                // Reached when the numerator count is 4 or more, or, without the extended flag,
                // when the position is 0 or 1.
                char[] charsTwoFallback;
                if (HasExtendedFlag())
                {
                    mapTwoFallback = FormatInfo.GetDigitMap();
                    if (mapTwoFallback != null)
                    {
                        zeroTwoFallback = mapTwoFallback.Map('0');
                        charsTwoFallback = new char[]
                        {
                            zeroTwoFallback,zeroTwoFallback
                        };
                        return ConvertedValue.Create(FormatFlags.Literal, FormatInfo.GetCulture(), charsTwoFallback);
                    }
                    return ConvertedValue.Create(FormatFlags.Literal, FormatInfo.GetCulture(), StringTable.Get(-301416388));
                }

                return ConvertedValue.Create(FormatFlags.Literal, FormatInfo.GetCulture(), StringTable.Get(-301394045));

            case 3:
                positionThree = GetNumeratorCount();
                if (positionThree < 4)
                {
                    integerThree = GetIntegerDigits();
                    if (positionThree > 0 || integerThree > digitCount)
                    {
                        positionThree = (positionThree + integerThree - digitCount) % 3;
                        if (positionThree == 0)
                        {
                            positionThree = 3;
                        }
                    }
                    else
                    {
                        positionThree = 0;
                    }
                }
                else
                {
                    positionThree = 0;
                }

                if (HasExtendedFlag())
                {
                    infoThree = FormatInfo;
                    mapThree = infoThree.GetDigitMap();
                    // Position 0 gives three zeros. Positions 1 to 3 give four characters, with
                    // the culture's group separator written over the zero at that index; for
                    // example, position 1 yields zero, separator, zero, zero.
                    if (positionThree == 0)
                    {
                        if (mapThree == null)
                        {
                            return ConvertedValue.Create(FormatFlags.Literal, infoThree.GetCulture(), StringTable.Get(-301416405));
                        }

                        digitThree = mapThree.Map('0');
                        charsThree = new char[]
                        {
                            digitThree,digitThree,digitThree
                        };
                    }
                    else
                    {
                        if (mapThree == null)
                        {
                            charsThree = new char[]
                            {
                                '0','0','0','0'
                            };
                        }
                        else
                        {
                            zeroThree = mapThree.Map('0');
                            charsThree = new char[]
                            {
                                zeroThree,zeroThree,zeroThree,zeroThree
                            };
                        }

                        charsThree[positionThree] = FormatInfo.GetNumberFormat().GetGroupingInfo().GetGroupSeparator();
                    }

                    return ConvertedValue.Create(FormatFlags.Literal, FormatInfo.GetCulture(), charsThree);
                }

                // Without the extended flag, the choice is between two fixed strings, one for the
                // ungrouped case and one for the grouped case.
                return ConvertedValue.Create(FormatFlags.Literal, FormatInfo.GetCulture(), positionThree == 0 ? StringTable.Get(-301367953) : StringTable.Get(-301354186));

            default: 
                groupOffset = GetNumeratorCount();
                // A numerator count above 3 turns grouping off: the run is digitCount zeros, or
                // digitCount spaces without the extended flag.
                if (groupOffset > 3)
                {
                    buffer = new char[digitCount];
                    if (HasExtendedFlag())
                    {
                        mapDefault = FormatInfo.GetDigitMap();
                        fillChar = mapDefault == null ? '0' : mapDefault.Map('0');
                    }
                    else
                    {
                        fillChar = ' ';
                    }

                    ArrayUtil.FillChars(buffer, 0, buffer.Length, fillChar);
                    return ConvertedValue.Create(FormatFlags.Literal, FormatInfo.GetCulture(), buffer);
                }

                integerDefault = GetIntegerDigits();
                if (groupOffset > 0 || integerDefault > digitCount)
                {
                    groupOffset = (groupOffset + integerDefault - digitCount) % 3;
                    if (groupOffset == 0)
                    {
                        groupOffset = 3;
                    }
                }
                else
                {
                    groupOffset = 0;
                }

                // Adds one separator slot for every three digits after the offset. Example: 4
                // digits with offset 3 give 4 + 6/3 = 6 characters, with separators at indices 5
                // and 1.
                buffer = new char[digitCount + (digitCount + groupOffset - 1) / 3];
                if (HasExtendedFlag())
                {
                    mapGrouped = FormatInfo.GetDigitMap();
                    ArrayUtil.FillChars(buffer, 0, buffer.Length, mapGrouped == null ? '0' : mapGrouped.Map('0'));
                    char separator = FormatInfo.GetNumberFormat().GetGroupingInfo().GetGroupSeparator();
                    // Walks backward from the last separator slot in steps of 4. With length 7 and
                    // groupOffset 2, separators land at indices 5 and 1, then the loop stops
                    // because 1 < 4.
                    groupOffset = buffer.Length - (4 - groupOffset);
                    while (true)
                    {
                        buffer[groupOffset] = separator;
                        if (groupOffset < 4)
                        {
                            break;
                        }

                        groupOffset -= 4;
                    }
                }
                else
                {
                    // Without the extended flag, the whole run, separator slots included, is
                    // spaces of the same length.
                    ArrayUtil.FillChars(buffer, 0, buffer.Length, ' ');
                }

                return ConvertedValue.Create(FormatFlags.Literal, FormatInfo.GetCulture(), buffer);
        }
    }

    /// <summary>
    /// Mirrors FormatDigits case by case and returns how many characters its arrays hold, without
    /// building them.
    /// </summary>
    internal int ComputeResultLength()
    {
        int digitCount = GetFractionDigits();
        int groupOffset, positionTwo;
        switch(digitCount)
        {
            case 0:
                return 0;

            case 1:
                int numeratorsOne = GetNumeratorCount();
                if (numeratorsOne > 3)
                {
                    return 1;
                }

                int integerOne = GetIntegerDigits();
                // Returns two characters only when the single digit is followed by a separator,
                // under the same condition FormatDigits tests.
                if (numeratorsOne <= 0 && integerOne <= digitCount || (numeratorsOne + integerOne - digitCount) % 3 != 0)
                {
                    return 1;
                }

                return 2;

            case 2:
                positionTwo = GetNumeratorCount();
                if (positionTwo > 3)
                {
                    return 2;
                }

                int integerTwo = GetIntegerDigits();
                if (positionTwo > 0 || integerTwo > digitCount)
                {
                    positionTwo = (positionTwo + integerTwo - digitCount) % 3;
                    // A remainder of 0 or 2 corresponds to positions 3 and 2, which add a
                    // separator.
                    if (positionTwo == 0 || positionTwo == 2)
                    {
                        return 3;
                    }
                }

                return 2;

            case 3:
                int numeratorsThree = GetNumeratorCount();
                if (numeratorsThree > 3)
                {
                    return 3;
                }

                int integerThree = GetIntegerDigits();
                // Three digits get a fourth character whenever grouping applies, whatever its
                // position.
                if (numeratorsThree <= 0 && integerThree <= digitCount)
                {
                    return 3;
                }

                return 4;

            default: 
                groupOffset = GetNumeratorCount();
                if (groupOffset > 3)
                {
                    return digitCount;
                }

                int integerDefault = GetIntegerDigits();
                // If grouping does not apply, groupOffset still holds the numerator count, which
                // is 0 here because that three-bit field cannot be negative.
                if (groupOffset > 0 || integerDefault > digitCount)
                {
                    groupOffset = (groupOffset + GetIntegerDigits() - digitCount) % 3;
                    if (groupOffset == 0)
                    {
                        groupOffset = 3;
                    }
                }

                return digitCount + (digitCount + groupOffset - 1) / 3;
        }
    }

    internal bool HasExtendedFlag()
    {
        return (state & 268435456) != 0;
    }

    internal bool HasFractionBits()
    {
        // Tests the same three bits GetNumeratorCount reads, so it is true whenever that count is
        // nonzero.
        return (state & 458752) != 0;
    }

    internal int GetNumeratorCount()
    {
        return (state & 458752) >> 16;
    }

    internal void SetNumeratorCount(int count)
    {
        // Only bits 16–18 are cleared first, so count must fit in three bits or it spills into the
        // higher bits.
        state &= -458753;
        state |= count << 16;
    }

    internal int GetDigitBalance()
    {
        // Integer digits minus the digit count held in bits 8–15; the result can be negative.
        return (state & 255) - ((state & 65280) >> 8);
    }

    internal int GetIntegerDigits()
    {
        return state & 255;
    }

    internal void SetIntegerDigits(int count)
    {
        state &= -256;
        // Values above 255 are clamped so the count cannot spill into bits 8–15.
        state |= Math.Min(255, count);
    }

    internal void IncrementIntegerDigits()
    {
        // Stops at 255 so the increment cannot carry into bits 8–15.
        if ((state & 255) < 255)
        {
            state++;
        }
    }

    internal void AddIntegerDigits(int count)
    {
        int current = state & 255;
        if (current < 255)
        {
            // Adds at most 255 − current, so the field saturates at 255.
            state += Math.Min(255 - current, count);
        }
    }

    internal int GetFractionDigits()
    {
        return (state & 65280) >> 8;
    }

    internal void SetFractionDigits(int count)
    {
        state &= -65281;
        state |= Math.Min(255, count) << 8;
    }

    internal void IncrementFractionDigits()
    {
        // Compares the field in place, so it stops at 255; adding 256 raises that field by one.
        if ((state & 65280) < 65280)
        {
            state += 256;
        }
    }

    internal void CopyIntegerToFractionDigits()
    {
        state &= -65281;
        // Clears bits 8–15, then copies the integer count from the low byte into them.
        state |= (state & 255) << 8;
    }

    internal void ClearFractionDigits()
    {
        state &= -65281;
    }

    internal void AddFractionDigits(int count)
    {
        int current = (state & 65280) >> 8;
        // Negative counts subtract but never go below zero, and positive counts saturate at 255.
        // Example: a field of 3 with count −5 ends at 0.
        if (count < 0)
        {
            if (current > 0)
            {
                state -= Math.Min(current, -count) << 8;
            }

            return;
        }

        if (current < 255)
        {
            state += Math.Min(255 - current, count) << 8;
        }
    }

    public override FormatFlags ValueKind
    {
        get
        {
            return FormatFlags.Digits;
        }
    }

    public override Aspose.Cells.NumberCategoryType NumberCategory
    {
        get
        {
            return Aspose.Cells.NumberCategoryType.Number;
        }
    }

    public override bool Accepts(ChartFormat format)
    {
        return true;
    }
}
