/*
 * Converts pivot-table values between the forms they are stored in and the forms the code works
 * with. Serial day numbers become DateTime values and back, and an 8-byte binary date record is
 * written and read. Pivot enums are mapped to and from string-table text or small integers, and a
 * length-prefixed string is read from a byte buffer. The paired mappers share one string-table
 * identifier for each member, so the parser and the writer stay inverse only while both sides list
 * the same identifier for the same member. A few helpers also prune a conditional-format
 * collection, test style names, and apply a named style.
 */
using System;
using System.Text;
using Aspose.Cells.Pivot;
using Aspose.Cells.Settings;
using Aspose.Cells.Utility;

namespace Aspose.Cells
{
    /// <summary>
    /// Only static members, so the class carries no state between calls, and its methods can be
    /// called in any order.
    /// </summary>
    internal sealed class PivotValueConverter
    {
        /// <summary>
        /// Delegates to OleDateConverter, passing date1904 through so the same serial number can
        /// resolve to a different calendar date under the 1904 base. The binary-record methods
        /// below convert through CellsHelper instead, so the two helpers must agree for values to
        /// round-trip between them.
        /// </summary>
        public static DateTime DoubleToDateTime(double value, bool date1904)
        {
            return OleDateConverter.FromOADateValue(value, date1904);
        }
        /// <summary>
        /// Inverse of DoubleToDateTime, again delegating to OleDateConverter with the caller's
        /// date1904 flag; the result is a count of days in the chosen date system, with the time of
        /// day as the fraction.
        /// </summary>
        public static double DateTimeToDouble(DateTime value, bool date1904)
        {
            return OleDateConverter.ToSerialDays(value, date1904);
        }

        /// <summary>
        /// Writes an 8-byte date record at offset: 2 bytes year, 2 bytes month, 1 byte day, then 1
        /// byte each for hour, minute and second. The caller must supply at least 8 free bytes from
        /// offset. The local offset advances only inside this method, and the return value is the
        /// fixed record size, so the caller advances its own position by the returned 8.
        /// </summary>
        internal static int WriteDoubleAsBinaryDate(double value, byte[] buffer, int offset, bool date1904)
        {
            // Every field written below, including the time bytes in the two fixed-pattern
            // branches, comes from this one conversion, so the time of day is kept even when the
            // date part is replaced.
            DateTime dateTime = CellsHelper.GetDateTimeFromDouble(value, date1904);
            // Under the 1904 system the year, month and day are always taken from the converted
            // DateTime. The value-below-1 and 60-to-61 special cases apply only to the 1900
            // system.
            if (date1904)
            {
                // BitConverter.GetBytes(int) returns 4 bytes in the host's byte order, and only
                // the first 2 are copied; on a little-endian host these are the low-order bytes,
                // which matches the ToUInt16 read in ReadBinaryDate. For example, year 2024 is
                // written as the two bytes 0xE8 0x07.
                Array.Copy(BitConverter.GetBytes(dateTime.Year), 0, buffer, offset, 2);
                offset += 2;

                Array.Copy(BitConverter.GetBytes(dateTime.Month), 0, buffer, offset, 2);
                offset += 2;

                // Only the first byte of the 4-byte day is copied, which holds the full day
                // because day never exceeds 31.
                Array.Copy(BitConverter.GetBytes(dateTime.Day), 0, buffer, offset, 1);
                offset++;
            }
            else
            {
                // Values below 1 (including zero and negatives) carry no calendar day in the 1900
                // system, so the date part is a fixed 5-byte pattern instead of fields of the
                // converted DateTime. Only the hour, minute and second below still come from
                // dateTime.
                if (value < 1)
                {
                    // Fixed five bytes in the same year/month/day layout as the general branch;
                    // offset moves past all five, so the time bytes land in the same positions as
                    // in every other branch.
                    Array.Copy(new byte[] { 0x6c, 0x07, 0x01, 0x00, 0x00 }, 0, buffer, offset, 5);
                    offset += 5;
                }
                else if (value >= 60 && value < 61)
                {
                    // Serial values from 60 up to but not including 61 also get a fixed date
                    // pattern rather than the converted DateTime's fields. ReadBinaryDate turns a
                    // record with year 1900, month 2 and day 29 or later back into 60 plus the
                    // time of day, which is how such values are meant to survive a write and read.
                    Array.Copy(new byte[] { 0x6c, 0x07, 0x02, 0x00, 0x1d }, 0, buffer, offset, 5);
                    offset += 5;
                }
                else
                {
                    // General 1900-system case, with the same field layout as the 1904 branch: 2
                    // bytes year, 2 bytes month, 1 byte day.
                    Array.Copy(BitConverter.GetBytes(dateTime.Year), 0, buffer, offset, 2);
                    offset += 2;

                    Array.Copy(BitConverter.GetBytes(dateTime.Month), 0, buffer, offset, 2);
                    offset += 2;

                    Array.Copy(BitConverter.GetBytes(dateTime.Day), 0, buffer, offset, 1);
                    offset++;
                }
            }

            // The three time bytes are written in every branch, so after any branch offset has
            // advanced by exactly 8 from its starting value. Each component fits in one byte: hour
            // 0–23, minute and second 0–59.
            Array.Copy(BitConverter.GetBytes(dateTime.Hour), 0, buffer, offset, 1);
            offset++;

            Array.Copy(BitConverter.GetBytes(dateTime.Minute), 0, buffer, offset, 1);
            offset++;

            Array.Copy(BitConverter.GetBytes(dateTime.Second), 0, buffer, offset, 1);
            offset++;

            // The constant 8 equals the 2+2+1+1+1+1 bytes written above; if a field is added or
            // widened, this must change with it.
            return 8;
        }

        /// <summary>
        /// Reads the 8-byte layout produced by WriteDoubleAsBinaryDate and returns a serial day
        /// number in the chosen date system. The data array must hold at least 8 bytes from offset,
        /// or the index reads throw. Fields that are out of range are clamped rather than rejected,
        /// through BuildClampedDateTime.
        /// </summary>
        internal static double ReadBinaryDate(byte[] data, int offset, bool date1904)
        {
            // Reads the 2-byte year with BitConverter.ToUInt16, so the value is 0–65535 and is
            // never negative.
            int year = BitConverter.ToUInt16(data, offset);
            // The year is capped at 9999 so it stays within the range DateTime accepts. For
            // example, a stored 0xFFFF becomes 9999.
            if (year >= 9999)
            {
                year = 9999;
            }
            // The month is read unclamped here; BuildClampedDateTime later caps values above 12,
            // but a month of 0 is not raised.
            int month = BitConverter.ToUInt16(data, 2 + offset);
            // The day byte, not the year or month, decides which branch runs below.
            byte day = data[4 + offset];
            DateTime date = WorkbookConstants.Epoch1899Dec31;
            double extraDays = 0;
            // A zero day marks a record with no calendar date. Only the time bytes are applied, on
            // top of 1899-12-31, so the result is the serial number CellsHelper gives for that
            // base date plus the time of day.
            if (day == 0)
            {
                // The year and month read above are ignored in this branch; only the three time
                // bytes from offset+5 through offset+7 are used.
                date = BuildClampedDateTime(1899, 12, 31, data[5 + offset], data[6 + offset], data[7 + offset]);
            }
            else if (year == 1900 && month == 2 && day >= 29)
            {
                // A date of 1900-02-29 or later within February 1900 cannot be built as a
                // DateTime, so it is stored as a fixed 60 days. That is added to the serial number
                // of 1899-12-31 plus the time. For example, 1900-02-29 06:00 gives 60 plus
                // whatever GetDoubleFromDateTime returns for 1899-12-31 06:00.
                extraDays = 60d;
                date = BuildClampedDateTime(1899, 12, 31, data[5 + offset], data[6 + offset], data[7 + offset]);
            }
            else
            {
                // Ordinary case: all six fields go through the clamping builder, so a stored
                // 2023-04-31 becomes 2023-04-30 instead of throwing.
                date = BuildClampedDateTime(year, month, day, data[5 + offset], data[6 + offset], data[7 + offset]);
            }
            // extraDays is 0 in every branch except the February-1900 one, so for all other
            // records the result is exactly CellsHelper's serial number for the built DateTime.
            return extraDays + CellsHelper.GetDoubleFromDateTime(date, date1904);
        }

        /// <summary>
        /// Caps each component at its maximum so the DateTime constructor receives an in-range
        /// value for input that is slightly off. Clamping is upward only: values of zero or below
        /// are passed through unchanged, and the DateTime constructor throws
        /// ArgumentOutOfRangeException on them.
        /// </summary>
        private static DateTime BuildClampedDateTime(int year, int month, int day, int hour, int minute, int second)
        {
            // The day is clamped against the month as given, before the month itself is capped
            // below. A month above 12 matches no case, so its day is left as given before the
            // month becomes 12; a day above 31 then reaches the constructor unchanged and throws.
            switch (month)
            {
                case 2:
                    // February's limit depends on SheetHelpers.IsLeapYear: day 30 in a year it
                    // reports as leap becomes 29, and in any other year becomes 28.
                    if (SheetHelpers.IsLeapYear(year))
                    {
                        day = day > 29 ? 29 : day;
                    }
                    else
                    {
                        day = day > 28 ? 28 : day;
                    }
                    break;
                // Months with 31 days cap the day at 31; for example, day 40 in month 7 becomes
                // 31.
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    day = day > 31 ? 31 : day;
                    break;
                // Months with 30 days cap the day at 30; for example, day 31 in month 9 becomes
                // 30.
                case 4:
                case 6:
                case 9:
                case 11:
                    day = day > 30 ? 30 : day;
                    break;
            }
            // The time caps mirror the month cap. For example, hour 25, minute 75 and second 60
            // become 23, 59 and 59.
            month = month > 12 ? 12 : month;
            hour = hour > 23 ? 23 : hour;
            minute = minute > 59 ? 59 : minute;
            second = second > 59 ? 59 : second;

            // Builds the DateTime from the clamped values; any component still out of range (zero
            // or negative, or an oversized day with a month above 12) throws
            // ArgumentOutOfRangeException here.
            return new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// Writes a scope as its string-table text. ParseConditionFormatScope compares against the
        /// same three identifiers, so the two must be kept in step if a scope is added.
        /// </summary>
        internal static string ConditionFormatScopeToString(PivotConditionFormatScopeType scope)
        {
            switch (scope)
            {
                case PivotConditionFormatScopeType.Data:
                    return StringTable.xjd(-301356396);
                case PivotConditionFormatScopeType.Field:
                    return StringTable.xjd(-301328534);
                case PivotConditionFormatScopeType.Selection:
                    return StringTable.xjd(-301161720);
            }
            // A scope outside the three handled members produces an empty string instead of
            // throwing.
            return string.Empty;
        }

        /// <summary>
        /// Inverse of ConditionFormatScopeToString; the comparison is ordinal and case-sensitive
        /// through string equality.
        /// </summary>
        internal static PivotConditionFormatScopeType ParseConditionFormatScope(string text)
        {
            if (text == StringTable.xjd(-301356396))
            {
                return PivotConditionFormatScopeType.Data;
            }
            else if (text == StringTable.xjd(-301328534))
            {
                return PivotConditionFormatScopeType.Field;
            }
            else if (text == StringTable.xjd(-301161720))
            {
                return PivotConditionFormatScopeType.Selection;
            }
            // Text matching none of the three entries falls back to Selection, the same result as
            // an exact Selection match, so unrecognised input is treated as Selection rather than
            // reported.
            return PivotConditionFormatScopeType.Selection;
        }

        /// <summary>
        /// Writes a rule type as its string-table text, using the same four identifiers that
        /// ParseConditionFormatRuleType checks.
        /// </summary>
        internal static string ConditionFormatRuleToString(PivotConditionFormatRuleType ruleType)
        {
            switch (ruleType)
            {
                case PivotConditionFormatRuleType.None:
                    return StringTable.xjd(-301365065);
                case PivotConditionFormatRuleType.All:
                    return StringTable.xjd(-301401191);
                case PivotConditionFormatRuleType.Row:
                    return StringTable.xjd(-301261382);
                case PivotConditionFormatRuleType.Column:
                    return StringTable.xjd(-301261820);
                // Any member outside the four listed is written with the None text, so on reading
                // it comes back as None.
                default:
                    return StringTable.xjd(-301365065);
            }
        }

        /// <summary>
        /// Inverse of ConditionFormatRuleToString, using exact, case-sensitive string equality
        /// against each entry in turn.
        /// </summary>
        internal static PivotConditionFormatRuleType ParseConditionFormatRuleType(string text)
        {
            if (text == StringTable.xjd(-301365065))
            {
                return PivotConditionFormatRuleType.None;
            }
            else if (text == StringTable.xjd(-301401191))
            {
                return PivotConditionFormatRuleType.All;
            }
            else if (text == StringTable.xjd(-301261382))
            {
                return PivotConditionFormatRuleType.Row;
            }
            else if (text == StringTable.xjd(-301261820))
            {
                return PivotConditionFormatRuleType.Column;
            }
            else
            {
                // Unrecognised text defaults to None, the same value the writer uses for unlisted
                // members, so both directions share one fallback.
                return PivotConditionFormatRuleType.None;
            }
        }

        /// <summary>
        /// Maps a stored integer 0–7 to a group-by type. GroupByTypeToInt uses the same numbering,
        /// so for 0–7 the two are exact inverses.
        /// </summary>
        internal static PivotGroupByType IntToGroupByType(int value)
        {
            switch (value)
            {
                case 0:
                    return PivotGroupByType.RangeOfValues;
                case 1:
                    return PivotGroupByType.Seconds;
                case 2:
                    return PivotGroupByType.Minutes;
                case 3:
                    return PivotGroupByType.Hours;
                case 4:
                    return PivotGroupByType.Days;
                case 5:
                    return PivotGroupByType.Months;
                case 6:
                    return PivotGroupByType.Quarters;
                case 7:
                    return PivotGroupByType.Years;
            }
            // Integers outside 0–7, negatives included, fall back to RangeOfValues, the same
            // member that 0 maps to. For example, 9 and -1 both read as RangeOfValues.
            return PivotGroupByType.RangeOfValues;
        }
        /// <summary>
        /// Returns the localised label for a grouping by calling the matching getter on settings.
        /// The settings object is dereferenced for each listed member, so it must be non-null
        /// whenever groupBy is one of them.
        /// </summary>
        internal static string GetGroupByLabel(PivotGroupByType groupBy, PivotGlobalizationSettings settings)
        {
            switch (groupBy)
            {
                case PivotGroupByType.Days:
                    return settings.GetTextOfDays();
                case PivotGroupByType.Hours:
                    return settings.GetTextOfHours();
                case PivotGroupByType.Minutes:
                    return settings.GetTextOfMinutes();
                case PivotGroupByType.Months:
                    return settings.GetTextOfMonths();
                case PivotGroupByType.Quarters:
                    return settings.GetTextOfQuarters();
                case PivotGroupByType.RangeOfValues:
                    return settings.GetTextOfRange();
                case PivotGroupByType.Seconds:
                    return settings.GetTextOfSeconds();
                case PivotGroupByType.Years:
                    return settings.GetTextOfYears();
                // Only a member outside the eight listed returns empty, and that path never
                // touches settings.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// True for the seven time-based groupings from Seconds to Years; RangeOfValues and any
        /// other member return false.
        /// </summary>
        internal static bool IsDateGroupBy(PivotGroupByType groupBy)
        {
            switch (groupBy)
            {
                case PivotGroupByType.Seconds:
                case PivotGroupByType.Minutes:
                case PivotGroupByType.Hours:
                case PivotGroupByType.Days:
                case PivotGroupByType.Months:
                case PivotGroupByType.Quarters:
                case PivotGroupByType.Years:
                    return true;
            }
            // Reached for RangeOfValues and any member not listed above.
            return false;
        }

        /// <summary>
        /// Inverse of IntToGroupByType. The numbers must stay in step with that method, because a
        /// value written here is read back there.
        /// </summary>
        internal static int GroupByTypeToInt(PivotGroupByType groupBy)
        {
            switch (groupBy)
            {
                case PivotGroupByType.RangeOfValues:
                    return 0;
                case PivotGroupByType.Seconds:
                    return 1;
                case PivotGroupByType.Minutes:
                    return 2;
                case PivotGroupByType.Hours:
                    return 3;
                case PivotGroupByType.Days:
                    return 4;
                case PivotGroupByType.Months:
                    return 5;
                case PivotGroupByType.Quarters:
                    return 6;
                case PivotGroupByType.Years:
                    return 7;
                // An unlisted member is written as 0, which IntToGroupByType reads back as
                // RangeOfValues.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Maps filter text to a PivotFilterType by testing each string-table entry in turn and
        /// returning on the first exact, case-sensitive match. Each identifier here must match the
        /// one PivotFilterTypeToString uses for the same member, or that member will not
        /// round-trip.
        /// </summary>
        internal static PivotFilterType ParsePivotFilterType(string text)
        {
            // The order of these checks matters only if two identifiers ever resolve to equal
            // text, in which case the earlier check wins.
            if (text == StringTable.xjd(-301183899))
                return PivotFilterType.CaptionBeginsWith;
            if (text == StringTable.xjd(-301183563))
                return PivotFilterType.CaptionBetween;
            if (text == StringTable.xjd(-301183613))
                return PivotFilterType.CaptionContains;
            if (text == StringTable.xjd(-301183499))
                return PivotFilterType.CaptionEndsWith;
            if (text == StringTable.xjd(-301183715))
                return PivotFilterType.CaptionEqual;
            if (text == StringTable.xjd(-301183644))
                return PivotFilterType.CaptionGreaterThan;
            if (text == StringTable.xjd(-301186415))
                return PivotFilterType.CaptionGreaterThanOrEqual;
            if (text == StringTable.xjd(-301183521))
                return PivotFilterType.CaptionLessThan;
            if (text == StringTable.xjd(-301186319))
                return PivotFilterType.CaptionLessThanOrEqual;
            if (text == StringTable.xjd(-301186340))
                return PivotFilterType.CaptionNotBeginsWith;
            if (text == StringTable.xjd(-301183923))
                return PivotFilterType.CaptionNotBetween;
            if (text == StringTable.xjd(-301183677))
                return PivotFilterType.CaptionNotContains;
            if (text == StringTable.xjd(-301186390))
                return PivotFilterType.CaptionNotEndsWith;
            if (text == StringTable.xjd(-301183551))
                return PivotFilterType.CaptionNotEqual;
            if (text == StringTable.xjd(-301096491))
                return PivotFilterType.Count;
            if (text == StringTable.xjd(-301186456))
                return PivotFilterType.DateBetween;
            if (text == StringTable.xjd(-301186466))
                return PivotFilterType.DateEqual;
            if (text == StringTable.xjd(-301186482))
                return PivotFilterType.DateNewerThan;
            if (text == StringTable.xjd(-301186503))
                return PivotFilterType.DateNewerThanOrEqual;
            if (text == StringTable.xjd(-301183592))
                return PivotFilterType.DateNotBetween;
            if (text == StringTable.xjd(-301183742))
                return PivotFilterType.DateNotEqual;
            if (text == StringTable.xjd(-301186126))
                return PivotFilterType.DateOlderThan;
            if (text == StringTable.xjd(-301186522))
                return PivotFilterType.DateOlderThanOrEqual;
            if (text == StringTable.xjd(-301301773))
                return PivotFilterType.LastMonth;
            if (text == StringTable.xjd(-301189889))
                return PivotFilterType.LastQuarter;
            if (text == StringTable.xjd(-301301789))
                return PivotFilterType.LastWeek;
            if (text == StringTable.xjd(-301301986))
                return PivotFilterType.LastYear;
            // The M1 to M12 entries are listed in text order, with M10–M12 placed between M1 and
            // M2, rather than numeric order. Each still compares against its own identifier, so
            // the order does not change which member is returned.
            if (text == StringTable.xjd(-301189907))
                return PivotFilterType.M1;
            if (text == StringTable.xjd(-301190116))
                return PivotFilterType.M10;
            if (text == StringTable.xjd(-301190134))
                return PivotFilterType.M11;
            if (text == StringTable.xjd(-301190144))
                return PivotFilterType.M12;
            if (text == StringTable.xjd(-301189916))
                return PivotFilterType.M2;
            if (text == StringTable.xjd(-301189933))
                return PivotFilterType.M3;
            if (text == StringTable.xjd(-301189942))
                return PivotFilterType.M4;
            if (text == StringTable.xjd(-301189951))
                return PivotFilterType.M5;
            if (text == StringTable.xjd(-301190088))
                return PivotFilterType.M6;
            if (text == StringTable.xjd(-301190089))
                return PivotFilterType.M7;
            if (text == StringTable.xjd(-301190098))
                return PivotFilterType.M8;
            if (text == StringTable.xjd(-301190107))
                return PivotFilterType.M9;
            if (text == StringTable.xjd(-301301796))
                return PivotFilterType.NextMonth;
            if (text == StringTable.xjd(-301190018))
                return PivotFilterType.NextQuarter;
            if (text == StringTable.xjd(-301301812))
                return PivotFilterType.NextWeek;
            if (text == StringTable.xjd(-301301896))
                return PivotFilterType.NextYear;
            if (text == StringTable.xjd(-301252847))
                return PivotFilterType.Percent;
            if (text == StringTable.xjd(-301190036))
                return PivotFilterType.Q1;
            if (text == StringTable.xjd(-301190053))
                return PivotFilterType.Q2;
            if (text == StringTable.xjd(-301190062))
                return PivotFilterType.Q3;
            if (text == StringTable.xjd(-301190071))
                return PivotFilterType.Q4;
            if (text == StringTable.xjd(-301096481))
                return PivotFilterType.Sum;
            if (text == StringTable.xjd(-301301955))
                return PivotFilterType.ThisMonth;
            if (text == StringTable.xjd(-301190080))
                return PivotFilterType.ThisQuarter;
            if (text == StringTable.xjd(-301301971))
                return PivotFilterType.ThisWeek;
            if (text == StringTable.xjd(-301302001))
                return PivotFilterType.ThisYear;
            if (text == StringTable.xjd(-301340454))
                return PivotFilterType.Today;
            if (text == StringTable.xjd(-301340458))
                return PivotFilterType.Tomorrow;
            if (text == StringTable.xjd(-301183625))
                return PivotFilterType.ValueBetween;
            if (text == StringTable.xjd(-301186050))
                return PivotFilterType.ValueEqual;
            if (text == StringTable.xjd(-301186067))
                return PivotFilterType.ValueGreaterThan;
            if (text == StringTable.xjd(-301186090))
                return PivotFilterType.ValueGreaterThanOrEqual;
            if (text == StringTable.xjd(-301186138))
                return PivotFilterType.ValueLessThan;
            if (text == StringTable.xjd(-301186557))
                return PivotFilterType.ValueLessThanOrEqual;
            if (text == StringTable.xjd(-301183701))
                return PivotFilterType.ValueNotBetween;
            if (text == StringTable.xjd(-301186166))
                return PivotFilterType.ValueNotEqual;
            if (text == StringTable.xjd(-301189706))
                return PivotFilterType.YearToDate;
            if (text == StringTable.xjd(-301340502))
                return PivotFilterType.Yesterday;
            // Text matching no entry returns Unknown rather than throwing, so callers must handle
            // Unknown themselves.
            return PivotFilterType.Unknown;
        }

        /// <summary>
        /// Writes a filter type as string-table text, using the same identifier for each member as
        /// ParsePivotFilterType.
        /// </summary>
        internal static string PivotFilterTypeToString(PivotFilterType filterType)
        {
            switch (filterType)
            {
                case PivotFilterType.CaptionBeginsWith:
                    return StringTable.xjd(-301183899);
                case PivotFilterType.CaptionBetween:
                    return StringTable.xjd(-301183563);
                case PivotFilterType.CaptionContains:
                    return StringTable.xjd(-301183613);
                case PivotFilterType.CaptionEndsWith:
                    return StringTable.xjd(-301183499);
                case PivotFilterType.CaptionEqual:
                    return StringTable.xjd(-301183715);
                case PivotFilterType.CaptionGreaterThan:
                    return StringTable.xjd(-301183644);
                case PivotFilterType.CaptionGreaterThanOrEqual:
                    return StringTable.xjd(-301186415);
                case PivotFilterType.CaptionLessThan:
                    return StringTable.xjd(-301183521);
                case PivotFilterType.CaptionLessThanOrEqual:
                    return StringTable.xjd(-301186319);
                case PivotFilterType.CaptionNotBeginsWith:
                    return StringTable.xjd(-301186340);
                case PivotFilterType.CaptionNotBetween:
                    return StringTable.xjd(-301183923);
                case PivotFilterType.CaptionNotContains:
                    return StringTable.xjd(-301183677);
                case PivotFilterType.CaptionNotEndsWith:
                    return StringTable.xjd(-301186390);
                case PivotFilterType.CaptionNotEqual:
                    return StringTable.xjd(-301183551);
                case PivotFilterType.Count:
                    return StringTable.xjd(-301096491);
                case PivotFilterType.DateBetween:
                    return StringTable.xjd(-301186456);
                case PivotFilterType.DateEqual:
                    return StringTable.xjd(-301186466);
                case PivotFilterType.DateNewerThan:
                    return StringTable.xjd(-301186482);
                case PivotFilterType.DateNewerThanOrEqual:
                    return StringTable.xjd(-301186503);
                case PivotFilterType.DateNotBetween:
                    return StringTable.xjd(-301183592);
                case PivotFilterType.DateNotEqual:
                    return StringTable.xjd(-301183742);
                case PivotFilterType.DateOlderThan:
                    return StringTable.xjd(-301186126);
                case PivotFilterType.DateOlderThanOrEqual:
                    return StringTable.xjd(-301186522);
                case PivotFilterType.LastMonth:
                    return StringTable.xjd(-301301773);
                case PivotFilterType.LastQuarter:
                    return StringTable.xjd(-301189889);
                case PivotFilterType.LastWeek:
                    return StringTable.xjd(-301301789);
                case PivotFilterType.LastYear:
                    return StringTable.xjd(-301301986);
                case PivotFilterType.M1:
                    return StringTable.xjd(-301189907);
                case PivotFilterType.M10:
                    return StringTable.xjd(-301190116);
                case PivotFilterType.M11:
                    return StringTable.xjd(-301190134);
                case PivotFilterType.M12:
                    return StringTable.xjd(-301190144);
                case PivotFilterType.M2:
                    return StringTable.xjd(-301189916);
                case PivotFilterType.M3:
                    return StringTable.xjd(-301189933);
                case PivotFilterType.M4:
                    return StringTable.xjd(-301189942);
                case PivotFilterType.M5:
                    return StringTable.xjd(-301189951);
                case PivotFilterType.M6:
                    return StringTable.xjd(-301190088);
                case PivotFilterType.M7:
                    return StringTable.xjd(-301190089);
                case PivotFilterType.M8:
                    return StringTable.xjd(-301190098);
                case PivotFilterType.M9:
                    return StringTable.xjd(-301190107);
                case PivotFilterType.NextMonth:
                    return StringTable.xjd(-301301796);
                case PivotFilterType.NextQuarter:
                    return StringTable.xjd(-301190018);
                case PivotFilterType.NextWeek:
                    return StringTable.xjd(-301301812);
                case PivotFilterType.NextYear:
                    return StringTable.xjd(-301301896);
                case PivotFilterType.Percent:
                    return StringTable.xjd(-301252847);
                case PivotFilterType.Q1:
                    return StringTable.xjd(-301190036);
                case PivotFilterType.Q2:
                    return StringTable.xjd(-301190053);
                case PivotFilterType.Q3:
                    return StringTable.xjd(-301190062);
                case PivotFilterType.Q4:
                    return StringTable.xjd(-301190071);
                case PivotFilterType.Sum:
                    return StringTable.xjd(-301096481);
                case PivotFilterType.ThisMonth:
                    return StringTable.xjd(-301301955);
                case PivotFilterType.ThisQuarter:
                    return StringTable.xjd(-301190080);
                case PivotFilterType.ThisWeek:
                    return StringTable.xjd(-301301971);
                case PivotFilterType.ThisYear:
                    return StringTable.xjd(-301302001);
                case PivotFilterType.Today:
                    return StringTable.xjd(-301340454);
                case PivotFilterType.Tomorrow:
                    return StringTable.xjd(-301340458);
                case PivotFilterType.ValueBetween:
                    return StringTable.xjd(-301183625);
                case PivotFilterType.ValueEqual:
                    return StringTable.xjd(-301186050);
                case PivotFilterType.ValueGreaterThan:
                    return StringTable.xjd(-301186067);
                case PivotFilterType.ValueGreaterThanOrEqual:
                    return StringTable.xjd(-301186090);
                case PivotFilterType.ValueLessThan:
                    return StringTable.xjd(-301186138);
                case PivotFilterType.ValueLessThanOrEqual:
                    return StringTable.xjd(-301186557);
                case PivotFilterType.ValueNotBetween:
                    return StringTable.xjd(-301183701);
                case PivotFilterType.ValueNotEqual:
                    return StringTable.xjd(-301186166);
                case PivotFilterType.YearToDate:
                    return StringTable.xjd(-301189706);
                case PivotFilterType.Yesterday:
                    return StringTable.xjd(-301340502);
                // Unknown, and any member without a case, is written as an empty string.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Reads a string that starts with a one-byte flag at data[position] and is followed by
        /// length characters. length counts characters, not bytes, and position is passed by ref so
        /// the caller can go on reading right after the string.
        /// </summary>
        internal static string ReadLengthPrefixedString(ref int position, int length, byte[] data)
        {
            string text = null;
            // A zero flag selects single-byte ASCII; any other flag value selects two-byte UTF-16.
            if (data[position] == 0)
            {
                // In ASCII, the characters occupy exactly length bytes. For example, position 10
                // with flag 0 and length 3 reads bytes 11–13 and leaves position at 14.
                text = Encoding.ASCII.GetString(data, (position + 1), length);
                position += length + 1;
            }
            else
            {
                // Encoding.Unicode is little-endian UTF-16, so the text takes length*2 bytes. For
                // example, position 10 with flag 1 and length 3 reads bytes 11–16 and leaves
                // position at 17.
                text = Encoding.Unicode.GetString(data, (position + 1), length * 2);
                position += length * 2 + 1;
            }
            // The buffer must hold the flag plus all character bytes from the starting position;
            // if it does not, GetString throws and position is left unchanged.
            return text;
        }

        /// <summary>
        /// Writes a table style as its string-table text. The identifiers cover None, the 28 Light,
        /// 28 Medium and 28 Dark styles, and Custom, and they are shared one-for-one with
        /// ParsePivotTableStyleType.
        /// </summary>
        internal static string PivotTableStyleToString(PivotTableStyleType styleType)
        {
            switch (styleType)
            {
                case PivotTableStyleType.None:
                    return StringTable.xjd(-301366022);
                case PivotTableStyleType.PivotTableStyleLight1:
                    return StringTable.xjd(-301186256);
                case PivotTableStyleType.PivotTableStyleLight2:
                    return StringTable.xjd(-301186279);
                case PivotTableStyleType.PivotTableStyleLight3:
                    return StringTable.xjd(-301186302);
                case PivotTableStyleType.PivotTableStyleLight4:
                    return StringTable.xjd(-301186197);
                case PivotTableStyleType.PivotTableStyleLight5:
                    return StringTable.xjd(-301186212);
                case PivotTableStyleType.PivotTableStyleLight6:
                    return StringTable.xjd(-301186235);
                case PivotTableStyleType.PivotTableStyleLight7:
                    return StringTable.xjd(-301186898);
                case PivotTableStyleType.PivotTableStyleLight8:
                    return StringTable.xjd(-301186921);
                case PivotTableStyleType.PivotTableStyleLight9:
                    return StringTable.xjd(-301186824);
                case PivotTableStyleType.PivotTableStyleLight10:
                    return StringTable.xjd(-301186847);
                case PivotTableStyleType.PivotTableStyleLight11:
                    return StringTable.xjd(-301186871);
                case PivotTableStyleType.PivotTableStyleLight12:
                    return StringTable.xjd(-301187023);
                case PivotTableStyleType.PivotTableStyleLight13:
                    return StringTable.xjd(-301187047);
                case PivotTableStyleType.PivotTableStyleLight14:
                    return StringTable.xjd(-301187071);
                case PivotTableStyleType.PivotTableStyleLight15:
                    return StringTable.xjd(-301186967);
                case PivotTableStyleType.PivotTableStyleLight16:
                    return StringTable.xjd(-301186991);
                case PivotTableStyleType.PivotTableStyleLight17:
                    return StringTable.xjd(-301186631);
                case PivotTableStyleType.PivotTableStyleLight18:
                    return StringTable.xjd(-301186655);
                case PivotTableStyleType.PivotTableStyleLight19:
                    return StringTable.xjd(-301186679);
                case PivotTableStyleType.PivotTableStyleLight20:
                    return StringTable.xjd(-301186575);
                case PivotTableStyleType.PivotTableStyleLight21:
                    return StringTable.xjd(-301186599);
                case PivotTableStyleType.PivotTableStyleLight22:
                    return StringTable.xjd(-301186623);
                case PivotTableStyleType.PivotTableStyleLight23:
                    return StringTable.xjd(-301186775);
                case PivotTableStyleType.PivotTableStyleLight24:
                    return StringTable.xjd(-301186799);
                case PivotTableStyleType.PivotTableStyleLight25:
                    return StringTable.xjd(-301186695);
                case PivotTableStyleType.PivotTableStyleLight26:
                    return StringTable.xjd(-301186719);
                case PivotTableStyleType.PivotTableStyleLight27:
                    return StringTable.xjd(-301186743);
                case PivotTableStyleType.PivotTableStyleLight28:
                    return StringTable.xjd(-301185359);
                case PivotTableStyleType.PivotTableStyleMedium1:
                    return StringTable.xjd(-301185383);
                case PivotTableStyleType.PivotTableStyleMedium2:
                    return StringTable.xjd(-301185407);
                case PivotTableStyleType.PivotTableStyleMedium3:
                    return StringTable.xjd(-301185303);
                case PivotTableStyleType.PivotTableStyleMedium4:
                    return StringTable.xjd(-301185327);
                case PivotTableStyleType.PivotTableStyleMedium5:
                    return StringTable.xjd(-301185479);
                case PivotTableStyleType.PivotTableStyleMedium6:
                    return StringTable.xjd(-301185503);
                case PivotTableStyleType.PivotTableStyleMedium7:
                    return StringTable.xjd(-301185527);
                case PivotTableStyleType.PivotTableStyleMedium8:
                    return StringTable.xjd(-301185423);
                case PivotTableStyleType.PivotTableStyleMedium9:
                    return StringTable.xjd(-301185447);
                case PivotTableStyleType.PivotTableStyleMedium10:
                    return StringTable.xjd(-301185471);
                case PivotTableStyleType.PivotTableStyleMedium11:
                    return StringTable.xjd(-301185112);
                case PivotTableStyleType.PivotTableStyleMedium12:
                    return StringTable.xjd(-301185129);
                case PivotTableStyleType.PivotTableStyleMedium13:
                    return StringTable.xjd(-301185026);
                case PivotTableStyleType.PivotTableStyleMedium14:
                    return StringTable.xjd(-301185051);
                case PivotTableStyleType.PivotTableStyleMedium15:
                    return StringTable.xjd(-301185076);
                case PivotTableStyleType.PivotTableStyleMedium16:
                    return StringTable.xjd(-301185237);
                case PivotTableStyleType.PivotTableStyleMedium17:
                    return StringTable.xjd(-301185262);
                case PivotTableStyleType.PivotTableStyleMedium18:
                    return StringTable.xjd(-301185159);
                case PivotTableStyleType.PivotTableStyleMedium19:
                    return StringTable.xjd(-301185184);
                case PivotTableStyleType.PivotTableStyleMedium20:
                    return StringTable.xjd(-301185201);
                case PivotTableStyleType.PivotTableStyleMedium21:
                    return StringTable.xjd(-301185866);
                case PivotTableStyleType.PivotTableStyleMedium22:
                    return StringTable.xjd(-301185891);
                case PivotTableStyleType.PivotTableStyleMedium23:
                    return StringTable.xjd(-301185916);
                case PivotTableStyleType.PivotTableStyleMedium24:
                    return StringTable.xjd(-301185821);
                case PivotTableStyleType.PivotTableStyleMedium25:
                    return StringTable.xjd(-301185846);
                case PivotTableStyleType.PivotTableStyleMedium26:
                    return StringTable.xjd(-301185999);
                case PivotTableStyleType.PivotTableStyleMedium27:
                    return StringTable.xjd(-301186024);
                case PivotTableStyleType.PivotTableStyleMedium28:
                    return StringTable.xjd(-301186041);
                case PivotTableStyleType.PivotTableStyleDark1:
                    return StringTable.xjd(-301185938);
                case PivotTableStyleType.PivotTableStyleDark2:
                    return StringTable.xjd(-301185968);
                case PivotTableStyleType.PivotTableStyleDark3:
                    return StringTable.xjd(-301185606);
                case PivotTableStyleType.PivotTableStyleDark4:
                    return StringTable.xjd(-301185620);
                case PivotTableStyleType.PivotTableStyleDark5:
                    return StringTable.xjd(-301185642);
                case PivotTableStyleType.PivotTableStyleDark6:
                    return StringTable.xjd(-301185544);
                case PivotTableStyleType.PivotTableStyleDark7:
                    return StringTable.xjd(-301185566);
                case PivotTableStyleType.PivotTableStyleDark8:
                    return StringTable.xjd(-301185580);
                case PivotTableStyleType.PivotTableStyleDark9:
                    return StringTable.xjd(-301185730);
                case PivotTableStyleType.PivotTableStyleDark10:
                    return StringTable.xjd(-301185760);
                case PivotTableStyleType.PivotTableStyleDark11:
                    return StringTable.xjd(-301185783);
                case PivotTableStyleType.PivotTableStyleDark12:
                    return StringTable.xjd(-301185678);
                case PivotTableStyleType.PivotTableStyleDark13:
                    return StringTable.xjd(-301185701);
                case PivotTableStyleType.PivotTableStyleDark14:
                    return StringTable.xjd(-301185716);
                case PivotTableStyleType.PivotTableStyleDark15:
                    return StringTable.xjd(-301180235);
                case PivotTableStyleType.PivotTableStyleDark16:
                    return StringTable.xjd(-301180258);
                case PivotTableStyleType.PivotTableStyleDark17:
                    return StringTable.xjd(-301180281);
                case PivotTableStyleType.PivotTableStyleDark18:
                    return StringTable.xjd(-301180184);
                case PivotTableStyleType.PivotTableStyleDark19:
                    return StringTable.xjd(-301180207);
                case PivotTableStyleType.PivotTableStyleDark20:
                    return StringTable.xjd(-301180358);
                case PivotTableStyleType.PivotTableStyleDark21:
                    return StringTable.xjd(-301180381);
                case PivotTableStyleType.PivotTableStyleDark22:
                    return StringTable.xjd(-301180396);
                case PivotTableStyleType.PivotTableStyleDark23:
                    return StringTable.xjd(-301180291);
                case PivotTableStyleType.PivotTableStyleDark24:
                    return StringTable.xjd(-301180314);
                case PivotTableStyleType.PivotTableStyleDark25:
                    return StringTable.xjd(-301180337);
                case PivotTableStyleType.PivotTableStyleDark26:
                    return StringTable.xjd(-301179984);
                case PivotTableStyleType.PivotTableStyleDark27:
                    return StringTable.xjd(-301180007);
                case PivotTableStyleType.PivotTableStyleDark28:
                    return StringTable.xjd(-301180030);
                case PivotTableStyleType.Custom:
                    return StringTable.xjd(-301179925);
                // Any member without its own case is written with the Custom text, so it reads
                // back as Custom.
                default:
                    return StringTable.xjd(-301179925);
            }
        }

        /// <summary>
        /// Inverse of PivotTableStyleToString: each entry is tested in turn with exact,
        /// case-sensitive equality, and the first match wins.
        /// </summary>
        internal static PivotTableStyleType ParsePivotTableStyleType(string text)
        {
            if (text == StringTable.xjd(-301366022))
                return PivotTableStyleType.None;
            if (text == StringTable.xjd(-301186256))
                return PivotTableStyleType.PivotTableStyleLight1;
            if (text == StringTable.xjd(-301186279))
                return PivotTableStyleType.PivotTableStyleLight2;
            if (text == StringTable.xjd(-301186302))
                return PivotTableStyleType.PivotTableStyleLight3;
            if (text == StringTable.xjd(-301186197))
                return PivotTableStyleType.PivotTableStyleLight4;
            if (text == StringTable.xjd(-301186212))
                return PivotTableStyleType.PivotTableStyleLight5;
            if (text == StringTable.xjd(-301186235))
                return PivotTableStyleType.PivotTableStyleLight6;
            if (text == StringTable.xjd(-301186898))
                return PivotTableStyleType.PivotTableStyleLight7;
            if (text == StringTable.xjd(-301186921))
                return PivotTableStyleType.PivotTableStyleLight8;
            if (text == StringTable.xjd(-301186824))
                return PivotTableStyleType.PivotTableStyleLight9;
            if (text == StringTable.xjd(-301186847))
                return PivotTableStyleType.PivotTableStyleLight10;
            if (text == StringTable.xjd(-301186871))
                return PivotTableStyleType.PivotTableStyleLight11;
            if (text == StringTable.xjd(-301187023))
                return PivotTableStyleType.PivotTableStyleLight12;
            if (text == StringTable.xjd(-301187047))
                return PivotTableStyleType.PivotTableStyleLight13;
            if (text == StringTable.xjd(-301187071))
                return PivotTableStyleType.PivotTableStyleLight14;
            if (text == StringTable.xjd(-301186967))
                return PivotTableStyleType.PivotTableStyleLight15;
            if (text == StringTable.xjd(-301186991))
                return PivotTableStyleType.PivotTableStyleLight16;
            if (text == StringTable.xjd(-301186631))
                return PivotTableStyleType.PivotTableStyleLight17;
            if (text == StringTable.xjd(-301186655))
                return PivotTableStyleType.PivotTableStyleLight18;
            if (text == StringTable.xjd(-301186679))
                return PivotTableStyleType.PivotTableStyleLight19;
            if (text == StringTable.xjd(-301186575))
                return PivotTableStyleType.PivotTableStyleLight20;
            if (text == StringTable.xjd(-301186599))
                return PivotTableStyleType.PivotTableStyleLight21;
            if (text == StringTable.xjd(-301186623))
                return PivotTableStyleType.PivotTableStyleLight22;
            if (text == StringTable.xjd(-301186775))
                return PivotTableStyleType.PivotTableStyleLight23;
            if (text == StringTable.xjd(-301186799))
                return PivotTableStyleType.PivotTableStyleLight24;
            if (text == StringTable.xjd(-301186695))
                return PivotTableStyleType.PivotTableStyleLight25;
            if (text == StringTable.xjd(-301186719))
                return PivotTableStyleType.PivotTableStyleLight26;
            if (text == StringTable.xjd(-301186743))
                return PivotTableStyleType.PivotTableStyleLight27;
            if (text == StringTable.xjd(-301185359))
                return PivotTableStyleType.PivotTableStyleLight28;
            if (text == StringTable.xjd(-301185383))
                return PivotTableStyleType.PivotTableStyleMedium1;
            if (text == StringTable.xjd(-301185407))
                return PivotTableStyleType.PivotTableStyleMedium2;
            if (text == StringTable.xjd(-301185303))
                return PivotTableStyleType.PivotTableStyleMedium3;
            if (text == StringTable.xjd(-301185327))
                return PivotTableStyleType.PivotTableStyleMedium4;
            if (text == StringTable.xjd(-301185479))
                return PivotTableStyleType.PivotTableStyleMedium5;
            if (text == StringTable.xjd(-301185503))
                return PivotTableStyleType.PivotTableStyleMedium6;
            if (text == StringTable.xjd(-301185527))
                return PivotTableStyleType.PivotTableStyleMedium7;
            if (text == StringTable.xjd(-301185423))
                return PivotTableStyleType.PivotTableStyleMedium8;
            if (text == StringTable.xjd(-301185447))
                return PivotTableStyleType.PivotTableStyleMedium9;
            if (text == StringTable.xjd(-301185471))
                return PivotTableStyleType.PivotTableStyleMedium10;
            if (text == StringTable.xjd(-301185112))
                return PivotTableStyleType.PivotTableStyleMedium11;
            if (text == StringTable.xjd(-301185129))
                return PivotTableStyleType.PivotTableStyleMedium12;
            if (text == StringTable.xjd(-301185026))
                return PivotTableStyleType.PivotTableStyleMedium13;
            if (text == StringTable.xjd(-301185051))
                return PivotTableStyleType.PivotTableStyleMedium14;
            if (text == StringTable.xjd(-301185076))
                return PivotTableStyleType.PivotTableStyleMedium15;
            if (text == StringTable.xjd(-301185237))
                return PivotTableStyleType.PivotTableStyleMedium16;
            if (text == StringTable.xjd(-301185262))
                return PivotTableStyleType.PivotTableStyleMedium17;
            if (text == StringTable.xjd(-301185159))
                return PivotTableStyleType.PivotTableStyleMedium18;
            if (text == StringTable.xjd(-301185184))
                return PivotTableStyleType.PivotTableStyleMedium19;
            if (text == StringTable.xjd(-301185201))
                return PivotTableStyleType.PivotTableStyleMedium20;
            if (text == StringTable.xjd(-301185866))
                return PivotTableStyleType.PivotTableStyleMedium21;
            if (text == StringTable.xjd(-301185891))
                return PivotTableStyleType.PivotTableStyleMedium22;
            if (text == StringTable.xjd(-301185916))
                return PivotTableStyleType.PivotTableStyleMedium23;
            if (text == StringTable.xjd(-301185821))
                return PivotTableStyleType.PivotTableStyleMedium24;
            if (text == StringTable.xjd(-301185846))
                return PivotTableStyleType.PivotTableStyleMedium25;
            if (text == StringTable.xjd(-301185999))
                return PivotTableStyleType.PivotTableStyleMedium26;
            if (text == StringTable.xjd(-301186024))
                return PivotTableStyleType.PivotTableStyleMedium27;
            if (text == StringTable.xjd(-301186041))
                return PivotTableStyleType.PivotTableStyleMedium28;
            if (text == StringTable.xjd(-301185938))
                return PivotTableStyleType.PivotTableStyleDark1;
            if (text == StringTable.xjd(-301185968))
                return PivotTableStyleType.PivotTableStyleDark2;
            if (text == StringTable.xjd(-301185606))
                return PivotTableStyleType.PivotTableStyleDark3;
            if (text == StringTable.xjd(-301185620))
                return PivotTableStyleType.PivotTableStyleDark4;
            if (text == StringTable.xjd(-301185642))
                return PivotTableStyleType.PivotTableStyleDark5;
            if (text == StringTable.xjd(-301185544))
                return PivotTableStyleType.PivotTableStyleDark6;
            if (text == StringTable.xjd(-301185566))
                return PivotTableStyleType.PivotTableStyleDark7;
            if (text == StringTable.xjd(-301185580))
                return PivotTableStyleType.PivotTableStyleDark8;
            if (text == StringTable.xjd(-301185730))
                return PivotTableStyleType.PivotTableStyleDark9;
            if (text == StringTable.xjd(-301185760))
                return PivotTableStyleType.PivotTableStyleDark10;
            if (text == StringTable.xjd(-301185783))
                return PivotTableStyleType.PivotTableStyleDark11;
            if (text == StringTable.xjd(-301185678))
                return PivotTableStyleType.PivotTableStyleDark12;
            if (text == StringTable.xjd(-301185701))
                return PivotTableStyleType.PivotTableStyleDark13;
            if (text == StringTable.xjd(-301185716))
                return PivotTableStyleType.PivotTableStyleDark14;
            if (text == StringTable.xjd(-301180235))
                return PivotTableStyleType.PivotTableStyleDark15;
            if (text == StringTable.xjd(-301180258))
                return PivotTableStyleType.PivotTableStyleDark16;
            if (text == StringTable.xjd(-301180281))
                return PivotTableStyleType.PivotTableStyleDark17;
            if (text == StringTable.xjd(-301180184))
                return PivotTableStyleType.PivotTableStyleDark18;
            if (text == StringTable.xjd(-301180207))
                return PivotTableStyleType.PivotTableStyleDark19;
            if (text == StringTable.xjd(-301180358))
                return PivotTableStyleType.PivotTableStyleDark20;
            if (text == StringTable.xjd(-301180381))
                return PivotTableStyleType.PivotTableStyleDark21;
            if (text == StringTable.xjd(-301180396))
                return PivotTableStyleType.PivotTableStyleDark22;
            if (text == StringTable.xjd(-301180291))
                return PivotTableStyleType.PivotTableStyleDark23;
            if (text == StringTable.xjd(-301180314))
                return PivotTableStyleType.PivotTableStyleDark24;
            if (text == StringTable.xjd(-301180337))
                return PivotTableStyleType.PivotTableStyleDark25;
            if (text == StringTable.xjd(-301179984))
                return PivotTableStyleType.PivotTableStyleDark26;
            if (text == StringTable.xjd(-301180007))
                return PivotTableStyleType.PivotTableStyleDark27;
            if (text == StringTable.xjd(-301180030))
                return PivotTableStyleType.PivotTableStyleDark28;
            if (text == StringTable.xjd(-301179925))
                return PivotTableStyleType.Custom;
            // Text matching no entry is treated as Custom, the same result as an explicit Custom
            // match.
            return PivotTableStyleType.Custom;
        }


        /// <summary>
        /// Counts the entries in formats whose conditions satisfy cfie(true). As a side effect, it
        /// removes every entry whose cgjy is null from the collection, so it changes the collection
        /// it is given.
        /// </summary>
        internal static int CountValidConditionalFormats(PivotConditionalFormatCollection formats)
        {
            int count = 0;
            // formats.Count is read again on every pass, so the loop bound shrinks as entries are
            // removed.
            for (int index = 0; index < formats.Count; index++)
            {
                Aspose.Cells.FormatConditionCollection conditions = formats[index].cgjy;
                // An entry with a null cgjy is dropped and is not counted.
                if (conditions == null)
                {
                    // Removal happens during the loop, so the caller's collection loses these
                    // entries even though only the count is returned.
                    formats.RemoveAt(index);
                    // Stepping index back cancels the loop's increment, so the same slot is
                    // checked again. If removal moves the later items down, the item now in this
                    // slot is not skipped.
                    index--;
                    continue;
                }

                // Only entries whose cfie(true) call returns true add to the count. For example,
                // formats [null, passing, failing] end as [passing, failing] with a result of 1.
                if (conditions.cfie(true))
                {
                    count++;
                }
            }

            // The result counts the remaining entries that passed the test, not the size of the
            // collection.
            return count;
        }

        /// <summary>
        /// True for null, empty, or any text containing '#' anywhere. For example, "a#b" and "#"
        /// give true, while "Normal" gives false.
        /// </summary>
        internal static bool IsEmptyOrHashed(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return true;
            }
            else if (text.IndexOf('#') != -1)
            {
                // One '#' anywhere in the text is enough, because IndexOf returns its first
                // position and only -1 means it was not found.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies a style name to style, choosing between two chyr overloads by the
        /// IsEmptyOrHashed test.
        /// </summary>
        internal static void ApplyNamedStyle(string name, Aspose.Cells.Style style)
        {
            if (IsEmptyOrHashed(name))
            {
                // Used for null, empty or '#'-containing names: the same name is passed, together
                // with false as an extra argument. A null name reaches chyr unchanged.
                style.chyr(name, false);
            }
            else
            {
                // Any other name goes through the single-argument overload.
                style.chyr(name);
            }
        }
    }
}
