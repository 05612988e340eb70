/*
 * Implements the worksheet date functions: date-part extraction, EDATE, EOMONTH, WEEKDAY, WEEKNUM,
 * ISOWEEKNUM, date differences, working-day arithmetic and counting, 30/360 day counts and year
 * fractions. Each public entry point first converts its arguments through ValueConverter2 and
 * returns that helper's error value unchanged when it reports one. Serial numbers and DateTime
 * values are converted back and forth through EvalContext3.ToDate, ToSerial, FromDate and
 * IsValidDate. Weekends are a 7-bit mask tested with 64 >> DayOfWeek, so Sunday is bit 64 and
 * Saturday is bit 1, and 65 means Saturday plus Sunday. The working-day and 30/360 helpers are
 * shared by the plain and the international or basis-driven variants.
 */
using System;

/// <summary>
/// Stateless container: every member shown is static, and the empty instance constructor sets up
/// nothing.
/// </summary>
internal sealed class DateFunctions
{
    public DateFunctions()
    {
    }

    /// <summary>
    /// Handles the single-date part functions; any code other than the six listed yields null,
    /// leaving the caller to decide what that means.
    /// </summary>
    internal static FormulaValue2 ExtractDatePart(WorksheetFunctionCode code, FormulaValue2[] args, EvalContext3 context)
    {
        DateTime[] dates = new DateTime[1];
        FormulaValue2 error = ValueConverter2.CollectDates(args, context, 0, dates, ConversionMode.OnlyRealNumber);
        if (error != null)
        {
            return error;
        }

        // Half a second is added so the truncating Hour/Minute/Second properties round to the
        // nearest second, e.g. 10:00:59.7 becomes 10:01:00.2, giving minute 1 and second 0.
        DateTime date = dates[0].AddMilliseconds(500.0);
        // A date that lands in 1899 after conversion is reported as year 1900, month 1, day 0
        // rather than with its real 1899 fields; hour, minute and second still come from the
        // DateTime.
        if (date.Year == 1899)
        {
            switch (code)
            {
                case WorksheetFunctionCode.YEAR:
                    return new NumberValue(1900.0);
                case WorksheetFunctionCode.MONTH:
                    return NumberValue.One;
                case WorksheetFunctionCode.DAY:
                    return NumberValue.Zero;
            }
        }

        return code switch
        {
            WorksheetFunctionCode.YEAR => new NumberValue(date.Year),
            WorksheetFunctionCode.MONTH => new NumberValue(date.Month),
            WorksheetFunctionCode.DAY => new NumberValue(date.Day),
            WorksheetFunctionCode.HOUR => new NumberValue(date.Hour),
            WorksheetFunctionCode.MINUTE => new NumberValue(date.Minute),
            WorksheetFunctionCode.SECOND => new NumberValue(date.Second),
            _ => null,
        };
    }

    /// <summary>
    /// The first dateCount arguments are read as dates and any further ones as numbers starting at
    /// index dateCount; numbers stays null when no extra argument was passed, and the WEEKDAY and
    /// WEEKNUM cases check for that before reading it.
    /// </summary>
    internal static FormulaValue2 EvaluateCalendarFunction(WorksheetFunctionCode code, FormulaValue2[] args, EvalContext3 context, int dateCount, ConversionMode mode)
    {
        DateTime[] dates = new DateTime[dateCount];
        FormulaValue2 error = ValueConverter2.CollectDates(args, context, 0, dates, mode);
        if (error != null)
        {
            return error;
        }

        double[] numbers = null;
        if (args.Length > dateCount)
        {
            numbers = new double[args.Length - dateCount];
            error = ValueConverter2.CollectNumbers(args, context, dateCount, numbers, mode);
            if (error != null)
            {
                return error;
            }
        }

        switch (code)
        {
            // EDATE drops the time of day before adding months; DateTime.AddMonths clamps to the
            // month's last day, so Jan 31 plus one month gives the end of February.
            case WorksheetFunctionCode.EDATE:
                {
                    DateTime start = dates[0].AddMilliseconds(500.0);
                    DateTime day = new DateTime(start.Year, start.Month, start.Day);
                    NumberValue result = context.FromDate(day.AddMonths((int)numbers[0]));
                    // A result before the serial epoch comes back negative and is reported as
                    // #NUM.
                    if (result.GetValue() < 0.0)
                    {
                        return ErrorValue.Num;
                    }

                    return result;
                }
            // EOMONTH takes the first day of the following month, shifts it by the month count and
            // steps back one day; e.g. 2023-01-15 with 1 gives Feb 1, then Mar 1, then Feb 28.
            case WorksheetFunctionCode.EOMONTH:
                {
                    DateTime start = dates[0].AddMilliseconds(500.0);
                    DateTime nextMonth;
                    if (start.Month != 12)
                    {
                        nextMonth = new DateTime(start.Year, start.Month + 1, 1);
                    }
                    else if (start.Year == 1899)
                    {
                        if ((int)numbers[0] < 0)
                        {
                            return ErrorValue.Num;
                        }

                        nextMonth = new DateTime(1900, 2, 1);
                    }
                    else
                    {
                        // December 9999 has no following month inside the DateTime range, so it is
                        // rejected before constructing year 10000.
                        if (start.Year == 9999)
                        {
                            return ErrorValue.Num;
                        }

                        nextMonth = new DateTime(start.Year + 1, 1, 1);
                    }

                    EvalContext3 evalContext = context;
                    DateTime shifted = nextMonth.AddMonths((int)numbers[0]);
                    NumberValue result = evalContext.FromDate(shifted.AddDays(-1.0));
                    if (result.GetValue() < 0.0)
                    {
                        return ErrorValue.Num;
                    }

                    return result;
                }
            case WorksheetFunctionCode.WEEKDAY:
                {
                    DateTime date = dates[0].AddMilliseconds(500.0);
                    // Dates before the cutoff are moved back one serial through a ToSerial/ToDate
                    // round trip before their weekday is read.
                    if (date < WorkbookConstants.LeapBugCutoff1900)
                    {
                        date = context.ToDate(context.ToSerial(date) - 1.0);
                    }

                    if (numbers != null)
                    {
                        // The optional return type selects the numbering scheme; without it type 1
                        // (Sunday = 1) is used.
                        return ToWeekday((int)numbers[0], (int)date.DayOfWeek);
                    }

                    return ToWeekday(1, (int)date.DayOfWeek);
                }
            case WorksheetFunctionCode.WEEKNUM:
                {
                    // Holds the DayOfWeek value that starts a week: 0 (Sunday) by default and for
                    // types 1 and 17, 1 (Monday) for 2 and 11, and 2 to 6 for types 12 to 16.
                    int weekStartDay = 0;
                    if (numbers != null)
                    {
                        switch ((int)numbers[0])
                        {
                            case 2:
                            case 11:
                                weekStartDay = 1;
                                break;
                            case 12:
                            case 13:
                            case 14:
                            case 15:
                            case 16:
                                weekStartDay = (int)numbers[0] - 10;
                                break;
                            case 1:
                            case 17:
                                break;
                            // Type 21 is computed on its own path and returns directly, bypassing
                            // the first-week count below.
                            case 21:
                                {
                                    DateTime date = dates[0];
                                    int thursday = 3;
                                    DateTime shifted = date.AddDays(-1.0);
                                    shifted = date.AddDays((double)(thursday - (int)shifted.DayOfWeek));
                                    DateTime isoStart = new DateTime(shifted.Year, 1, 3);
                                    TimeSpan span = date - isoStart;
                                    return new NumberValue((span.Days + (int)isoStart.DayOfWeek + 6) / 7);
                                }
                            default:
                                return ErrorValue.Num;
                        }
                    }

                    DateTime yearStart = new DateTime(dates[0].Year, 1, 1);
                    TimeSpan elapsed = dates[0] - yearStart;
                    int dayOfYear = (int)elapsed.TotalDays + 1;
                    int firstDayOfWeek = (int)yearStart.DayOfWeek;
                    int firstWeekLength = 0;
                    // Counts the days in week one, from Jan 1 up to the day before the first
                    // week-start day; when Jan 1 is itself the start day week one is a full 7.
                    // Example: Jan 1 on Wednesday (3) with a Sunday start gives 7 - (3 - 0) = 4.
                    firstWeekLength = ((weekStartDay == firstDayOfWeek) ? 7 : ((weekStartDay >= firstDayOfWeek) ? (weekStartDay - firstDayOfWeek) : (7 - (firstDayOfWeek - weekStartDay))));
                    if (dayOfYear <= firstWeekLength)
                    {
                        return NumberValue.One;
                    }

                    // Continuing the example, Jan 5 (day 5) gives (5 - 4 + 6) / 7 + 1 = 2, the
                    // first day of week two.
                    return new NumberValue((dayOfYear - firstWeekLength + 6) / 7 + 1);
                }
            // Moves the date to the Thursday of its Monday-based week (Sunday goes back 3 days),
            // finds the Thursday of the week holding Jan 4 of that Thursday's year, and counts
            // whole weeks between them. Example: Sun 2021-01-03 gives Thu 2020-12-31 and Thu
            // 2020-01-02, 364 days apart, so week 53.
            case WorksheetFunctionCode.ISOWEEKNUM:
                {
                    DateTime date = dates[0];
                    DayOfWeek dayOfWeek = date.DayOfWeek;
                    DateTime thursday = date.AddDays((dayOfWeek == DayOfWeek.Sunday) ? (-3) : (4 - (int)dayOfWeek));
                    DateTime firstThursday = new DateTime(thursday.Year, 1, 4);
                    dayOfWeek = firstThursday.DayOfWeek;
                    firstThursday = firstThursday.AddDays((dayOfWeek == DayOfWeek.Sunday) ? (-3) : (4 - (int)dayOfWeek));
                    TimeSpan span = thursday - firstThursday;
                    return new NumberValue((int)span.TotalDays / 7 + 1);
                }
            default:
                return null;
        }
    }

    /// <summary>
    /// Converts a .NET DayOfWeek (Sunday = 0 ... Saturday = 6) into the scheme selected by
    /// returnType; any other type gives #NUM.
    /// </summary>
    private static FormulaValue2 ToWeekday(int returnType, int dayOfWeek)
    {
        switch (returnType)
        {
            // Types 1 and 17 number Sunday 1 through Saturday 7.
            case 1:
            case 17:
                dayOfWeek++;
                break;
            // Type 2 numbers Monday 1 through Sunday 7.
            case 2:
                if (dayOfWeek == 0)
                {
                    dayOfWeek = 7;
                }
                break;
            // Type 3 numbers Monday 0 through Sunday 6.
            case 3:
                if (dayOfWeek == 0)
                {
                    dayOfWeek = 6;
                }
                else
                {
                    dayOfWeek--;
                }
                break;
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
                // Types 11 to 16 make the day (returnType % 10) - 1 in DayOfWeek terms equal 1,
                // wrapping zero and below by 7. Example: type 12 sends Tuesday (2) to 1 and Monday
                // (1) to 0, which wraps to 7.
                dayOfWeek -= returnType % 10 - 1;
                if (dayOfWeek <= 0)
                {
                    dayOfWeek += 7;
                }
                break;
            default:
                return ErrorValue.Num;
        }

        return new NumberValue(dayOfWeek);
    }

    /// <summary>
    /// Both serials are truncated to whole days and the third argument is read as a unit string,
    /// compared case-insensitively after upper-casing; an unrecognised unit yields #NUM.
    /// </summary>
    internal static FormulaValue2 DateDifference(FormulaValue2[] args, EvalContext3 context)
    {
        double[] numbers = new double[2];
        FormulaValue2 error = ValueConverter2.CollectNumbers(args, context, 0, numbers, ConversionMode.OnlyRealNumber);
        if (error != null)
        {
            return error;
        }

        int startSerial = (int)numbers[0];
        int endSerial = (int)numbers[1];
        string[] units = new string[1];
        FormulaValue2 unitError = ValueConverter2.CollectStrings(args, context, 2, units);
        if (unitError != null)
        {
            return unitError;
        }

        string unit = units[0].ToUpper();
        // The end must not precede the start and the start must not be negative.
        if (startSerial > endSerial || startSerial < 0)
        {
            return ErrorValue.Num;
        }

        if (unit.Equals(StringTable.GetString(-301452372)))
        {
            // This unit is the plain count of days between the truncated serials.
            return new NumberValue(endSerial - startSerial);
        }

        // This unit counts whole years: the year difference, less one when the end's month/day
        // falls before the start's. Example: 2020-05-10 to 2023-05-09 gives 3 - 1 = 2.
        if (unit.Equals(StringTable.GetString(-301452380)))
        {
            DateTime startDate = context.ToDate(startSerial);
            DateTime endDate = context.ToDate(endSerial);
            int adjustment = 0;
            if (startDate.Month > endDate.Month)
            {
                adjustment = -1;
            }
            else if (startDate.Month == endDate.Month && startDate.Day > endDate.Day)
            {
                adjustment = -1;
            }

            return new NumberValue(endDate.Year - startDate.Year + adjustment);
        }

        if (unit.Equals(StringTable.GetString(-301457260)))
        {
            DateTime startDate = context.ToDate(startSerial);
            DateTime endDate = context.ToDate(endSerial);
            // adjustment is 0 when the end's day of month is at least the start's, otherwise -1.
            int adjustment = ((endDate.Day >= startDate.Day) ? 1 : 0) - 1;
            // Whole months: 12 per year of difference plus the month difference, less one when the
            // end day is earlier. Example: Jan 31 to Mar 30 of one year gives 2 - 1 = 1.
            return new NumberValue((endDate.Year - startDate.Year) * 12 + endDate.Month - startDate.Month + adjustment);
        }

        if (unit.Equals(StringTable.GetString(-301452388)))
        {
            DateTime startDate = context.ToDate(startSerial);
            DateTime endDate = context.ToDate(endSerial);
            // Records whether the dates sit in consecutive years, before start is moved.
            bool nextYear = startDate.Year + 1 == endDate.Year;
            // Moves start to its last anniversary on or before the end date, so only the leftover
            // days are counted.
            startDate = ((startDate.Month > endDate.Month || (startDate.Month == endDate.Month && startDate.Day > endDate.Day)) ? startDate.AddYears(endDate.Year - startDate.Year - 1) : startDate.AddYears(endDate.Year - startDate.Year));
            // When the years are not consecutive and the end is in March of a leap year on the
            // same day of month as the moved start, one further day is taken off the leftover
            // count.
            if (!nextYear && DateTime.IsLeapYear(endDate.Year) && endDate.Month == 3 && startDate.Day == endDate.Day)
            {
                return new NumberValue((double)endSerial - context.ToSerial(startDate) - 1.0);
            }

            return new NumberValue((double)endSerial - context.ToSerial(startDate));
        }

        // This unit counts the days left after adding the whole months from the earlier branch to
        // the start date.
        if (unit.Equals(StringTable.GetString(-301454012)))
        {
            DateTime startDate = context.ToDate(startSerial);
            DateTime endDate = context.ToDate(endSerial);
            int adjustment = ((endDate.Day >= startDate.Day) ? 1 : 0) - 1;
            // AddMonths clamps to month end, so a start on the 31st moved into a shorter month
            // lands on that month's last day.
            startDate = startDate.AddMonths((endDate.Year - startDate.Year) * 12 + endDate.Month - startDate.Month + adjustment);
            return new NumberValue((double)endSerial - context.ToSerial(startDate));
        }

        // This unit counts months ignoring years: the month difference, lowered by one when the
        // end day is earlier and wrapped by 12 when negative.
        if (unit.Equals(StringTable.GetString(-301452405)))
        {
            DateTime startDate = context.ToDate(startSerial);
            DateTime endDate = context.ToDate(endSerial);
            int adjustment = ((endDate.Day >= startDate.Day) ? 1 : 0) - 1;
            int months = endDate.Month - startDate.Month;
            // Same month with an earlier end day means almost a full year has passed, so 11 is
            // returned instead of -1.
            if (months == 0 && adjustment < 0)
            {
                return new NumberValue(11.0);
            }

            return new NumberValue((months >= 0) ? (months + adjustment) : (months + 12 + adjustment));
        }

        return ErrorValue.Num;
    }

    /// <summary>
    /// Returns the first date minus the second after truncating both to whole days; either invalid
    /// as a date gives #NUM.
    /// </summary>
    internal static FormulaValue2 DifferenceInDays(FormulaValue2[] args, EvalContext3 context)
    {
        double[] numbers = new double[2];
        FormulaValue2 error = ValueConverter2.CollectNumbers(args, context, 0, numbers, ConversionMode.OnlyRealNumber);
        if (error != null)
        {
            return error;
        }

        if (!context.IsValidDate(numbers[0]) || !context.IsValidDate(numbers[1]))
        {
            return ErrorValue.Num;
        }

        return new NumberValue((int)numbers[0] - (int)numbers[1]);
    }

    /// <summary>
    /// Holidays are collected before the zero-day shortcut, so a bad holiday list still reports its
    /// error even when days is 0.
    /// </summary>
    internal static FormulaValue2 WorkDay(FormulaValue2[] args, EvalContext3 context)
    {
        double[] numbers = new double[2];
        FormulaValue2 error = ValueConverter2.CollectNumbers(args, context, 0, numbers, ConversionMode.OnlyRealNumber);
        if (error != null)
        {
            return error;
        }

        if (!context.IsValidDate(numbers[0]))
        {
            return ErrorValue.Num;
        }

        int startSerial = (int)numbers[0];
        int days = (int)numbers[1];
        int[] holidays = null;
        // CollectHolidays returns either an error value to pass back, a sorted int[] of holiday
        // serials, or null when none matter.
        if (args.Length > 2 && !args[2].IsMissing())
        {
            object collected = CollectHolidays(startSerial, days, args[2], context);
            if (collected != null)
            {
                if (collected is FormulaValue2)
                {
                    return (FormulaValue2)collected;
                }

                holidays = (int[])collected;
            }
        }

        if (days == 0)
        {
            return new NumberValue(startSerial);
        }

        // 65 sets the Saturday (1) and Sunday (64) bits, the standard weekend.
        return AddWorkDays(startSerial, days, holidays, context, 65);
    }

    /// <summary>
    /// Moves days working days from serial, skipping mask weekend days and the given holidays;
    /// holidays must be sorted, distinct and lie strictly beyond serial in the direction of travel,
    /// as CollectHolidays returns them. A mask with all seven bits set would make workDaysPerWeek
    /// zero, so callers reject it first.
    /// </summary>
    private static FormulaValue2 AddWorkDays(int serial, int days, int[] holidays, EvalContext3 context, int weekendMask)
    {
        int workDaysPerWeek = 7 - CountBits(weekendMask);
        if (days > 0)
        {
            int index = 0;
            if (holidays != null)
            {
                // For a forward move the holidays are all after serial, so the search misses and
                // index becomes the insertion point, the first holiday to check.
                index = Array.BinarySearch(holidays, serial);
                if (index < 0)
                {
                    index = -index - 1;
                }
            }

            int remaining;
            int dayOfWeek;
            // Jumps whole weeks at once: each block of workDaysPerWeek working days is exactly 7
            // calendar days.
            if (days >= workDaysPerWeek)
            {
                serial += days / workDaysPerWeek * 7;
                remaining = days % workDaysPerWeek;
                if (holidays != null && index < holidays.Length)
                {
                    while (true)
                    {
                        // Every holiday now inside the jumped span that falls on a working day
                        // adds one working day still to be covered; holidays on weekend days cost
                        // nothing.
                        while (index < holidays.Length && holidays[index] <= serial)
                        {
                            if ((weekendMask & (64 >> (int)context.ToDate(holidays[index]).DayOfWeek)) == 0)
                            {
                                remaining++;
                            }

                            index++;
                        }

                        // When those extra days add up to another full working week, the jump
                        // repeats; otherwise the remainder is walked day by day below.
                        if (remaining < workDaysPerWeek)
                        {
                            break;
                        }

                        serial += remaining / workDaysPerWeek * 7;
                        remaining %= workDaysPerWeek;
                    }
                }

                // An exact whole-week jump can land on a weekend; stepping back to the previous
                // working day gives the answer. Example: Saturday plus 10 working days jumps 14
                // days to a Saturday and steps back to the Friday 13 days later.
                if (remaining == 0)
                {
                    DateTime endDate = context.ToDate(serial);
                    if ((weekendMask & (64 >> (int)endDate.DayOfWeek)) != 0)
                    {
                        do
                        {
                            endDate = endDate.AddDays(-1.0);
                            serial--;
                        }
                        while ((weekendMask & (64 >> (int)endDate.DayOfWeek)) != 0);
                    }

                    return new NumberValue(serial);
                }
            }
            else
            {
                remaining = days;
            }

            {
                // Walks one day at a time; a day equal to the next holiday is skipped without
                // counting, whatever its weekday.
                DateTime date = context.ToDate(serial);
                while (true)
                {
                    date = date.AddDays(1.0);
                    serial++;
                    if (holidays != null && index < holidays.Length && holidays[index] == serial)
                    {
                        index++;
                        continue;
                    }

                    dayOfWeek = (int)date.DayOfWeek;
                    // Below serial 59 the weekday is taken as one day earlier than the DateTime
                    // reports, consistent with the WEEKDAY adjustment for early dates.
                    if (serial < 59)
                    {
                        dayOfWeek = ((dayOfWeek != 0) ? (dayOfWeek - 1) : 6);
                    }

                    if ((weekendMask & (64 >> dayOfWeek)) != 0)
                    {
                        continue;
                    }

                    remaining--;
                    if (remaining < 1)
                    {
                        break;
                    }
                }

                return new NumberValue(serial);
            }
        }

        // Backward move mirrors the forward one with days made positive.
        days = -days;
        int backIndex = 0;
        if (holidays != null)
        {
            backIndex = Array.BinarySearch(holidays, serial);
            if (backIndex < 0)
            {
                // Holidays all lie before serial, so the miss becomes the index of the last
                // holiday below it, or -1 when there is none.
                backIndex = -backIndex - 2;
            }
        }

        int backRemaining;
        if (days >= workDaysPerWeek)
        {
            serial -= days / workDaysPerWeek * 7;
            // Stepping below serial 0 leaves the supported range and yields #NUM, here and in the
            // loops below.
            if (serial < 0)
            {
                return ErrorValue.Num;
            }

            backRemaining = days % workDaysPerWeek;
            if (holidays != null && backIndex > -1)
            {
                while (true)
                {
                    // Holidays inside the span jumped back over that fall on working days add back
                    // a day still to cover, exactly as in the forward jump.
                    while (backIndex > -1 && holidays[backIndex] >= serial)
                    {
                        if ((weekendMask & (64 >> (int)context.ToDate(holidays[backIndex]).DayOfWeek)) == 0)
                        {
                            backRemaining++;
                        }

                        backIndex--;
                    }

                    if (backRemaining < workDaysPerWeek)
                    {
                        break;
                    }

                    serial -= backRemaining / workDaysPerWeek * 7;
                    if (serial < 0)
                    {
                        return ErrorValue.Num;
                    }

                    backRemaining %= workDaysPerWeek;
                }
            }

            // An exact backward jump landing on a weekend moves forward to the next working day.
            if (backRemaining == 0)
            {
                DateTime startDate = context.ToDate(serial);
                if ((weekendMask & (64 >> (int)startDate.DayOfWeek)) != 0)
                {
                    do
                    {
                        startDate = startDate.AddDays(1.0);
                        serial++;
                    }
                    while ((weekendMask & (64 >> (int)startDate.DayOfWeek)) != 0);
                }

                return new NumberValue(serial);
            }
        }
        else
        {
            backRemaining = days;
        }

        DateTime stepDate = context.ToDate(serial);
        while (backRemaining > 0)
        {
            stepDate = stepDate.AddDays(-1.0);
            serial--;
            if (serial < 0)
            {
                return ErrorValue.Num;
            }

            // A holiday is skipped without counting; only a non-holiday working day reduces the
            // remaining count.
            if (holidays != null && backIndex > -1 && holidays[backIndex] == serial)
            {
                backIndex--;
            }
            else if ((weekendMask & (64 >> (int)stepDate.DayOfWeek)) == 0)
            {
                backRemaining--;
            }
        }

        return new NumberValue(serial);
    }

    /// <summary>
    /// Reads the holiday argument as numbers; returns the error value, null when there is nothing
    /// to apply, or a sorted array of distinct holiday serials on the counting side of startSerial.
    /// </summary>
    private static object CollectHolidays(int startSerial, int days, FormulaValue2 holidays, EvalContext3 context)
    {
        Cursor2 cursor = holidays.GetCursor(context, ArrayFormulaHelpers.Normalize(ValueKind6.Reference));
        if (ArrayFormulaHelpers.HasError(cursor))
        {
            ((ArgumentBase)cursor).Release(true);
            return cursor.GetValue(0, 0);
        }

        double[] values = new double[cursor.Count()];
        cursor.Reset();
        // Configures how ReadNumbers converts the holiday cells; the same settings are used in
        // CountHolidays.
        GraphicStyleFlags flags = new GraphicStyleFlags();
        flags.SetStyle(ConversionMode.RealNumberIgnoreText);
        flags.SetBackground(ErrorValue.Value);
        flags.SetBorder(true, null);
        flags.SetLocked(true);
        holidays = cursor.ReadNumbers(values, context, flags);
        ((ArgumentBase)cursor).Release(true);
        cursor = null;
        if (holidays.IsError())
        {
            return holidays;
        }

        // Sorting lets duplicates be dropped by comparing neighbours and lets AddWorkDays
        // binary-search the result.
        Array.Sort(values);
        int count = 0;
        bool backward = days < 0;
        bool noDays = days == 0;
        int[] result = null;
        if (!noDays)
        {
            result = new int[values.Length];
        }

        int previous = 0;
        double[] sorted = values;
        foreach (double value in sorted)
        {
            // Every value is checked as a valid date, even when days is 0 and no array is built.
            if (!context.IsValidDate(value))
            {
                return ErrorValue.Num;
            }

            if (!noDays)
            {
                int serial = (int)value;
                if (serial != previous)
                {
                    previous = serial;
                    // A backward move keeps only holidays before the start and a forward move only
                    // those after it, since the start day itself is never counted.
                    if (backward)
                    {
                        if (serial >= startSerial)
                        {
                            continue;
                        }
                    }
                    else if (serial <= startSerial)
                    {
                        continue;
                    }

                    result[count] = serial;
                    count++;
                }
            }
        }

        if (noDays || count < 1)
        {
            return null;
        }

        // The array was sized for every input value; it is trimmed to the kept count so binary
        // searches and length checks see only real holidays.
        if (count < result.Length)
        {
            int[] trimmed = new int[count];
            Array.Copy(result, 0, trimmed, 0, count);
            return trimmed;
        }

        return result;
    }

    /// <summary>
    /// Counts how many of the seven weekday bits are set, i.e. the number of weekend days per week.
    /// </summary>
    private static int CountBits(int mask)
    {
        int count = 0;
        for (int bit = 0; bit < 7; bit++)
        {
            if ((mask & (1 << bit)) != 0)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Unlike WorkDay, a zero day count returns the start before the weekend or holiday arguments
    /// are looked at.
    /// </summary>
    internal static FormulaValue2 WorkDayIntl(FormulaValue2[] args, EvalContext3 context)
    {
        double[] numbers = new double[2];
        FormulaValue2 value = ValueConverter2.CollectNumbers(args, context, 0, numbers, ConversionMode.OnlyRealNumber);
        if (value != null)
        {
            return value;
        }

        if (!context.IsValidDate(numbers[0]))
        {
            return ErrorValue.Num;
        }

        int startSerial = (int)numbers[0];
        int days = (int)numbers[1];
        if (days == 0)
        {
            return new NumberValue(startSerial);
        }

        int[] holidays = null;
        int weekendMask = 65;
        if (args.Length > 2)
        {
            value = args[2].Evaluate(context);
            // An empty weekend argument is rejected rather than defaulting to 65.
            if (value.IsMissing())
            {
                return ErrorValue.Num;
            }

            value = ParseWeekendMask(value);
            if (value.IsNumber())
            {
                weekendMask = (int)((NumberValue)(object)value).GetValue();
                // 127 sets all seven day bits, leaving no working day, so it is rejected before
                // AddWorkDays would divide by zero working days per week.
                if (weekendMask == 127)
                {
                    return ErrorValue.Value;
                }
            }
            else
            {
                return value;
            }

            // Holidays are only read when the weekend argument is present.
            if (args.Length > 3)
            {
                object collected = CollectHolidays(startSerial, days, args[3], context);
                if (collected != null)
                {
                    if (collected is FormulaValue2)
                    {
                        return (FormulaValue2)collected;
                    }

                    holidays = (int[])collected;
                }
            }
        }

        return AddWorkDays(startSerial, days, holidays, context, weekendMask);
    }

    /// <summary>
    /// Turns a weekend code or seven-character string into the day mask; anything else gives #NUM
    /// or #VALUE.
    /// </summary>
    private static FormulaValue2 ParseWeekendMask(FormulaValue2 weekend)
    {
        if (weekend.IsNumber())
        {
            int mask = (int)((NumberValue)(object)weekend).GetValue();
            switch (mask)
            {
                // Code 1 is Saturday plus Sunday (65) and code 2 is Sunday plus Monday (96).
                case 1:
                    mask = 65;
                    break;
                case 2:
                    mask = 96;
                    break;
                case 11:
                    mask = 64;
                    break;
                default:
                    // Codes 3 to 7 shift the two-day pair along: 3 gives 48 (Monday, Tuesday)
                    // through 7 giving 3 (Friday, Saturday).
                    if (mask > 2 && mask < 8)
                    {
                        mask = 96 >> mask - 2;
                    }
                    else if (mask > 11 && mask < 18)
                    {
                        mask = 64 >> mask - 11;
                    }
                    else
                    {
                        return ErrorValue.Num;
                    }

                    break;
            }

            return new NumberValue(mask);
        }

        if (weekend.IsString())
        {
            string text = ((StringValue2)(object)weekend).GetText();
            if (text.Length != 7)
            {
                return ErrorValue.Num;
            }

            // The string lists Monday to Sunday; moving its last character to the front puts
            // Sunday in the highest of the seven bits, matching the 64 >> DayOfWeek layout.
            // Example: "0000011" becomes "1000001", i.e. 65.
            text = text[6] + text.Substring(0, 6);
            text = SpecialFunctions2.StripLeadingZerosBinary(text);
            // A null from the stripping helper means the text is not usable, reported as #NUM.
            if (text == null)
            {
                return ErrorValue.Num;
            }

            return new NumberValue(Convert.ToInt32(text, 2));
        }

        return ErrorValue.Value;
    }

    /// <summary>
    /// Returns the working days between two dates inclusive, less holidays, negated when the first
    /// date is later.
    /// </summary>
    internal static FormulaValue2 NetworkDays(FormulaValue2[] args, EvalContext3 context)
    {
        bool reversed = false;
        double[] numbers = new double[2];
        FormulaValue2 value = ValueConverter2.CollectNumbers(args, context, 0, numbers, ConversionMode.OnlyRealNumber);
        if (value != null)
        {
            return value;
        }

        if (!context.IsValidDate(numbers[0]) || !context.IsValidDate(numbers[1]))
        {
            return ErrorValue.Num;
        }

        int startSerial = (int)numbers[0];
        int endSerial = (int)numbers[1];
        // The dates are swapped so counting always runs forward; reversed restores the sign at the
        // end.
        if (startSerial > endSerial)
        {
            reversed = true;
            endSerial = startSerial;
            startSerial = (int)numbers[1];
        }

        int holidayCount = 0;
        if (args.Length > 2 && !args[2].IsMissing())
        {
            value = CountHolidays(startSerial, endSerial, args[2], context, 65);
            if (value.IsError())
            {
                return value;
            }

            holidayCount = (int)((NumberValue)(object)value).GetValue();
        }

        int workDays = CountWorkDays(startSerial, endSerial, context, 65);
        // Example: Monday to the following Wednesday is 8 working days; with one weekday holiday
        // the result is 7, or -7 with the dates given the other way round.
        return new NumberValue(reversed ? (holidayCount - workDays) : (workDays - holidayCount));
    }

    /// <summary>
    /// Counts distinct holiday serials inside the closed range that fall on a non-weekend day,
    /// after the same cursor reading and validation as CollectHolidays.
    /// </summary>
    private static FormulaValue2 CountHolidays(int startSerial, int endSerial, FormulaValue2 holidays, EvalContext3 context, int weekendMask)
    {
        Cursor2 cursor = holidays.GetCursor(context, ArrayFormulaHelpers.Normalize(ValueKind6.Reference));
        if (ArrayFormulaHelpers.HasError(cursor))
        {
            ((ArgumentBase)cursor).Release(true);
            return cursor.GetValue(0, 0);
        }

        double[] values = new double[cursor.Count()];
        cursor.Reset();
        GraphicStyleFlags flags = new GraphicStyleFlags();
        flags.SetStyle(ConversionMode.RealNumberIgnoreText);
        flags.SetBackground(ErrorValue.Value);
        flags.SetBorder(true, null);
        flags.SetLocked(true);
        holidays = cursor.ReadNumbers(values, context, flags);
        ((ArgumentBase)cursor).Release(true);
        cursor = null;
        if (holidays.IsError())
        {
            return holidays;
        }

        Array.Sort(values);
        int count = 0;
        int previous = 0;
        double[] sorted = values;
        foreach (double value in sorted)
        {
            if (!context.IsValidDate(value))
            {
                return ErrorValue.Num;
            }

            int serial = (int)value;
            // Sorted input means equal serials are adjacent, so comparing with previous counts
            // each holiday date once.
            if (serial >= startSerial && serial <= endSerial && serial != previous)
            {
                previous = serial;
                if ((weekendMask & (64 >> (int)context.ToDate(serial).DayOfWeek)) == 0)
                {
                    count++;
                }
            }
        }

        return new NumberValue(count);
    }

    internal static FormulaValue2 NetworkDaysIntl(FormulaValue2[] args, EvalContext3 context)
    {
        bool reversed = false;
        double[] numbers = new double[2];
        FormulaValue2 value = ValueConverter2.CollectNumbers(args, context, 0, numbers, ConversionMode.OnlyRealNumber);
        if (value != null)
        {
            return value;
        }

        if (!context.IsValidDate(numbers[0]) || !context.IsValidDate(numbers[1]))
        {
            return ErrorValue.Num;
        }

        int startSerial = (int)numbers[0];
        int endSerial = (int)numbers[1];
        if (startSerial > endSerial)
        {
            reversed = true;
            endSerial = startSerial;
            startSerial = (int)numbers[1];
        }

        // Defaults to the Saturday/Sunday mask when no weekend argument is given.
        int weekendMask = 65;
        int holidayCount = 0;
        if (args.Length > 2)
        {
            value = args[2].Evaluate(context);
            if (value.IsMissing())
            {
                return ErrorValue.Num;
            }

            value = ParseWeekendMask(value);
            if (value.IsNumber())
            {
                weekendMask = (int)((NumberValue)(object)value).GetValue();
            }
            else
            {
                return value;
            }

            if (args.Length > 3 && !args[3].IsMissing())
            {
                value = CountHolidays(startSerial, endSerial, args[3], context, weekendMask);
                if (value.IsError())
                {
                    return value;
                }

                holidayCount = (int)((NumberValue)(object)value).GetValue();
            }
        }

        // An all-weekend mask has no working days, so the answer is zero; the holiday argument is
        // still read and checked first.
        if (weekendMask == 127)
        {
            return NumberValue.Zero;
        }

        int workDays = CountWorkDays(startSerial, endSerial, context, weekendMask);
        return new NumberValue(reversed ? (holidayCount - workDays) : (workDays - holidayCount));
    }

    /// <summary>
    /// Counts non-weekend days in the closed range: whole weeks contribute a fixed count and only
    /// the leftover days are tested one by one.
    /// </summary>
    private static int CountWorkDays(int startSerial, int endSerial, EvalContext3 context, int weekendMask)
    {
        // A single day counts as 1 or 0 depending on its weekday.
        if (endSerial == startSerial)
        {
            return ((weekendMask & (64 >> (int)context.ToDate(startSerial).DayOfWeek)) == 0) ? 1 : 0;
        }

        int count = endSerial - startSerial + 1;
        int leftover = count % 7;
        int weeks = count / 7;
        int workDaysPerWeek = 7 - CountBits(weekendMask);
        count = weeks * workDaysPerWeek;
        if (leftover == 0)
        {
            return count;
        }

        // The leftover days are the last ones of the range. Example: Monday to the following
        // Wednesday is 10 days, 1 full week gives 5 and the 3 leftover days (Mon to Wed) give 3,
        // total 8.
        DateTime date = context.ToDate(endSerial - leftover + 1);
        if ((weekendMask & (64 >> (int)date.DayOfWeek)) == 0)
        {
            count++;
        }

        leftover--;
        while (leftover > 0)
        {
            date = date.AddDays(1.0);
            if ((weekendMask & (64 >> (int)date.DayOfWeek)) == 0)
            {
                count++;
            }

            leftover--;
        }

        return count;
    }

    /// <summary>
    /// Counts days on a 30-day-month, 360-day-year basis; the optional third argument selects the
    /// European rule.
    /// </summary>
    internal static FormulaValue2 Days360(FormulaValue2[] args, EvalContext3 context)
    {
        double[] numbers = new double[2];
        FormulaValue2 error = ValueConverter2.CollectNumbers(args, context, 0, numbers, ConversionMode.OnlyRealNumber);
        if (error != null)
        {
            return error;
        }

        if (!context.IsValidDate(numbers[0]) || !context.IsValidDate(numbers[1]))
        {
            return ErrorValue.Num;
        }

        bool european = false;
        if (args.Length > 2)
        {
            FlagSet2 flags = FlagSet2.Create(1);
            error = ValueConverter2.CollectBooleans(args, context, 2, flags);
            if (error != null)
            {
                return error;
            }

            european = flags[0];
        }

        int startSerial = (int)numbers[0];
        int endSerial = (int)numbers[1];
        if (startSerial == endSerial)
        {
            return NumberValue.Zero;
        }

        // Serial 60 is passed as the fake-leap-day flag for whichever end sits on it.
        return new NumberValue(Days360Count(context.ToDate(startSerial), context.ToDate(endSerial), european, false, startSerial == 60, endSerial == 60));
    }

    /// <summary>
    /// Returns the span between two dates as a fraction of a year under a basis code 0 to 4; the
    /// dates are swapped so the result is never negative, and the basis is truncated to an integer.
    /// </summary>
    internal static FormulaValue2 YearFraction(FormulaValue2[] args, EvalContext3 context)
    {
        int basis = 0;
        double[] numbers = new double[args.Length];
        FormulaValue2 error = ValueConverter2.CollectNumbers(args, context, 0, numbers, ConversionMode.RealNumberIgnoreText);
        if (error != null)
        {
            return error;
        }

        if (!context.IsValidDate(numbers[0]) || !context.IsValidDate(numbers[1]))
        {
            return ErrorValue.Num;
        }

        int startSerial = (int)numbers[0];
        int endSerial = (int)numbers[1];
        if (startSerial > endSerial)
        {
            endSerial = startSerial;
            startSerial = (int)numbers[1];
        }

        if (numbers.Length > 2)
        {
            basis = (int)numbers[2];
        }

        switch (basis)
        {
            case 0:
                if (startSerial == endSerial)
                {
                    return NumberValue.Zero;
                }

                // Basis 0 uses the US 30/360 count with the year-fraction adjustments.
                return new NumberValue(Days360Count(context.ToDate(startSerial), context.ToDate(endSerial), false, true, startSerial == 60, endSerial == 60) / 360.0);
            case 1:
                if (startSerial == endSerial)
                {
                    return NumberValue.Zero;
                }

                {
                    DateTime startDate = context.ToDate(startSerial);
                    DateTime endDate = context.ToDate(endSerial);
                    // Stays true unless the dates are in consecutive years and the end's month/day
                    // is earlier than the start's, i.e. the span is under a year but crosses a
                    // year boundary.
                    bool wholeYears = true;
                    if (startDate.Year + 1 == endDate.Year)
                    {
                        if (startDate.Month == endDate.Month)
                        {
                            if (startDate.Day == endDate.Day)
                            {
                                // Exactly one calendar year between the dates is a fraction of 1.
                                return NumberValue.One;
                            }

                            if (startDate.Day > endDate.Day)
                            {
                                wholeYears = false;
                            }
                        }
                        else if (startDate.Month > endDate.Month)
                        {
                            wholeYears = false;
                        }

                        // A short span ending in January or before Feb 29 of a leap year is
                        // divided by 365.
                        if (!wholeYears && ((endDate.Month == 1 || (endDate.Month == 2 && endDate.Day < 29)) ? true : false) && DateTime.IsLeapYear(endDate.Year))
                        {
                            return new NumberValue((endSerial - startSerial) / 365.0);
                        }
                    }

                    // Whole-year spans divide by the average length of the calendar years from the
                    // start's year to the end's year inclusive. Example: 2023-03-01 to 2024-06-01
                    // is 458 days over 731 / 2 = 365.5.
                    if (wholeYears)
                    {
                        startDate = new DateTime(startDate.Year, 1, 1);
                        endDate = new DateTime(endDate.Year + 1, 1, 1);
                    }
                    else if (startDate.Day == 29 && startDate.Month == 2 && !DateTime.IsLeapYear(endDate.Year))
                    {
                        endDate = new DateTime(endDate.Year, 2, 28);
                    }
                    else
                    {
                        // Otherwise the denominator is the length of the year from the start to
                        // its anniversary in the end's year, divided by 1. Example: 2023-07-01 to
                        // 2024-03-15 divides by 366, the days to 2024-07-01.
                        endDate = new DateTime(endDate.Year, startDate.Month, startDate.Day);
                    }

                    return new NumberValue((endSerial - startSerial) / ((endDate - startDate).TotalDays / (double)(endDate.Year - startDate.Year)));
                }
            case 2:
                // Basis 2 is actual days over 360 and basis 3 actual days over 365.
                return new NumberValue((endSerial - startSerial) / 360.0);
            case 3:
                return new NumberValue((endSerial - startSerial) / 365.0);
            case 4:
                if (startSerial == endSerial)
                {
                    return NumberValue.Zero;
                }

                // Basis 4 uses the European 30/360 rule.
                return new NumberValue(Days360Count(context.ToDate(startSerial), context.ToDate(endSerial), true, true, startSerial == 60, endSerial == 60) / 360.0);
            default:
                return ErrorValue.Num;
        }
    }

    /// <summary>
    /// Counts 30/360 days: whole years give 360 each, the rest is counted with 30-day months, then
    /// start and end days of 31, February month ends and the serial-60 flags adjust the total.
    /// forYearFraction selects the slightly different adjustments used by YearFraction.
    /// </summary>
    private static int Days360Count(DateTime start, DateTime end, bool european, bool forYearFraction, bool startIsFakeLeapDay, bool endIsFakeLeapDay)
    {
        bool endIsLeapDay = end.Day == 29 && end.Month == 2 && DateTime.IsLeapYear(end.Year);
        int days = 0;
        int years = end.Year - start.Year;
        // Moves end into the start's year; if that places it before start, one year fewer is
        // counted and end moves to the start's next year.
        end = end.AddYears(-years);
        if (end < start)
        {
            end = end.AddYears(1);
            // Example: start 2020-11-10, end 2022-02-05 gives years 2, end 2020-02-05 is earlier,
            // so end becomes 2021-02-05 and 360 days are counted.
            days += 360 * (years - 1);
            if (endIsLeapDay)
            {
                // A Feb 29 end is reckoned as one day further on the 30-day calendar.
                days++;
            }
        }
        else
        {
            days += 360 * years;
            if (endIsLeapDay && !DateTime.IsLeapYear(end.Year))
            {
                days++;
            }
        }

        if (end.Year > start.Year)
        {
            // Across a year boundary: days into the end's year plus days left in the start's year.
            // Continuing the example: 30 + 5 + 60 - 10 = 85, total 445.
            days += (end.Month - 1) * 30;
            days += end.Day;
            days += (13 - start.Month) * 30 - start.Day;
        }
        else
        {
            // Same year: month difference times 30 plus day difference; e.g. Jan 15 to Mar 20
            // gives 60 + 5 = 65.
            days += (end.Month - start.Month) * 30 + end.Day - start.Day;
        }

        if (startIsFakeLeapDay)
        {
            if (forYearFraction)
            {
                days--;
            }
            else
            {
                days -= 2;
            }
        }
        else if (start.Day == 31)
        {
            days++;
        }
        else if (!european && start.Month == 2)
        {
            if (start.Day == 29)
            {
                days--;
            }
            else if (start.Day == 28 && (forYearFraction || start.Year != 1900) && !DateTime.IsLeapYear(start.Year))
            {
                days -= 2;
            }
        }

        if (endIsFakeLeapDay)
        {
            if (forYearFraction)
            {
                days += 2;
            }
            else
            {
                days++;
            }
        }
        else if (end.Day == 31)
        {
            if (european || (start.Day >= 30 && start.Year != 1899))
            {
                days--;
            }
            else if (!forYearFraction && start.Month == 2)
            {
                if (DateTime.IsLeapYear(start.Year))
                {
                    if (start.Day == 29)
                    {
                        days--;
                    }
                }
                else if (startIsFakeLeapDay || (start.Day == 28 && start.Year != 1900))
                {
                    days--;
                }
            }
        }

        return days;
    }

    private static double AverageYearLength(DateTime start, DateTime end)
    {
        int startYear = start.Year;
        int endYear = end.Year;
        if (start.Month < end.Month || (start.Month == end.Month && start.Day < end.Day))
        {
            int yearCount = endYear - startYear + 1;
            start = new DateTime(startYear, 1, 1);
            end = new DateTime(endYear + 1, 1, 1);
            TimeSpan span = end - start;
            return (double)(int)span.TotalDays / (double)yearCount;
        }

        int yearSpan = endYear - startYear;
        TimeSpan span2 = new DateTime(endYear, start.Month, start.Day) - start;
        return (double)((int)span2.TotalDays + 1) / (double)yearSpan;
    }
}
