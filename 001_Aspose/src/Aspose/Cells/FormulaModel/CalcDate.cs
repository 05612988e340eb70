/*
 * Evaluates the date and time worksheet functions on serial-number dates: reading date parts,
 * shifting by months, numbering weekdays and weeks, taking date differences, counting and stepping
 * over working days, and computing 30/360 and actual-basis year fractions. Each internal Calc
 * method takes the raw argument nodes plus relInfo and reads typed values through
 * FormulaNodeValueUtil.GetParamValues. If that call returns an error node, the method returns it;
 * otherwise it builds a FormulaCalcNodeDouble or an error instance. Conversions between serials
 * and DateTime go through relInfo. The workday functions share a 7-bit weekend mask in which 64 >>
 * DayOfWeek marks a day, so Sunday is 64 and Saturday is 1. GetWeekendMask builds that mask,
 * GetHolidays and GetHolidayCount turn a holiday range into whole-day serials, and WORKDAY and
 * NETWORKDAYS do the stepping and counting. All methods are static and share no mutable state.
 */
using System;
using System.Linq;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// 日期函数处理类
    /// </summary>
    class CalcDate
    {
        /// <summary>
        /// Handles YEAR, MONTH, DAY, HOUR, MINUTE and SECOND from a single date argument; any other
        /// function index falls through both switches and yields null.
        /// </summary>
        internal static IFormulaCalcNode CalcField(FunctionIndex func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            DateTime[] txt = new DateTime[1];
            // A non-null node from GetParamValues means the argument could not be used as a date,
            // and that node is passed back unchanged as the result.
            IFormulaCalcNode node = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, txt, FormulaValueAcceptedType.SBN);
            if (node != null)
            {
                return node;
            }
            //对于毫秒，需要重新计算精度
            DateTime dt = txt[0].AddMilliseconds(500);
            // A date that still falls in 1899 after rounding is reported as year 1900, month 1,
            // day 0; HOUR, MINUTE and SECOND are not in this switch and fall through to the normal
            // path below.
            if (dt.Year == 1899)
            {
                switch (func)
                {
                    case FunctionIndex.YEAR:
                        return new FormulaCalcNodeDouble(1900);
                    case FunctionIndex.MONTH:
                        return FormulaCalcNodeDouble.VALUENODE_ONE;
                    case FunctionIndex.DAY:
                        return FormulaCalcNodeDouble.VALUENODE_ZERO;
                }
            }
            switch (func)
            {
                case FunctionIndex.YEAR:
                    return new FormulaCalcNodeDouble(dt.Year);
                case FunctionIndex.MONTH:
                    return new FormulaCalcNodeDouble(dt.Month);
                case FunctionIndex.DAY:
                    return new FormulaCalcNodeDouble(dt.Day);
                case FunctionIndex.HOUR:
                    return new FormulaCalcNodeDouble(dt.Hour);
                case FunctionIndex.MINUTE:
                    return new FormulaCalcNodeDouble(dt.Minute);
                case FunctionIndex.SECOND:
                    return new FormulaCalcNodeDouble(dt.Second);
            }
            return null;
        }

        /// <summary>
        /// Shared entry for EDATE, EOMONTH, WEEKDAY, WEEKNUM and ISOWEEKNUM: the first nDate
        /// arguments are read as dates and any remaining ones as numbers, with the caller choosing
        /// which value types are accepted.
        /// </summary>
        internal static IFormulaCalcNode CalcTmDn(FunctionIndex func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, int nDate, FormulaValueAcceptedType types)
        {
            DateTime[] txt = new DateTime[nDate];
            IFormulaCalcNode node = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, txt, types);
            if (node != null)
            {
                return node;
            }
            // num stays null when no arguments follow the dates; WEEKDAY and WEEKNUM then use mode
            // 1, while EDATE and EOMONTH index num directly and so need their month argument.
            double[] num = null;
            if (arrParam.Length > nDate)
            {
                num = new double[arrParam.Length - nDate];
                node = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, nDate, num, types);
                if (node != null)
                {
                    return node;
                }
            }
            switch (func)
            {
                case FunctionIndex.EDATE:
                    {
                        // The date is rounded to the nearest second, cut to its calendar day, then
                        // shifted by the truncated month count; AddMonths clamps to the month's
                        // last day, so 31 January plus 1 month gives 28 or 29 February, and 1.9
                        // months counts as 1.
                        DateTime date = txt[0].AddMilliseconds(500);

                        FormulaCalcNodeDouble result = relInfo.ToDoubleNode(new DateTime(date.Year, date.Month, date.Day).AddMonths((int)num[0]));
                        // A result whose serial comes out negative is reported as #NUM!.
                        if (result.DoubleValue < 0)
                        {
                            return FormulaNodeError.NumInstance;
                        }
                        return result;
                    }
                case FunctionIndex.EOMONTH:
                    {
                        DateTime date = txt[0].AddMilliseconds(500);
                        // EOMONTH takes the first day of the following month, adds the month count
                        // and steps back one day, e.g. 15 Jan 2023 with 1 gives 1 Feb, then 1 Mar,
                        // then 28 Feb 2023.
                        DateTime monthstart;
                        if (date.Month != 12)
                        {
                            monthstart = new DateTime(date.Year, date.Month + 1, 1);
                        }
                        else if (date.Year == 1899)
                        {
                            // December 1899 is handled apart: a negative month count gives #NUM!,
                            // otherwise counting starts from 1 February 1900, so a count of 0
                            // yields 31 January 1900.
                            if ((int)num[0] < 0)
                            {
                                return FormulaNodeError.NumInstance;
                            }
                            monthstart = new DateTime(1900, 2, 1);
                        }
                        else if (date.Year == 9999)
                        {
                            // December 9999 has no following month that DateTime can hold, since
                            // new DateTime(10000, 1, 1) would throw, so #NUM! is returned instead.
                            return FormulaNodeError.NumInstance;
                        }
                        else
                        {
                            monthstart = new DateTime(date.Year + 1, 1, 1);
                        }

                        FormulaCalcNodeDouble result = relInfo.ToDoubleNode(monthstart.AddMonths((int)num[0]).AddDays(-1));

                        if (result.DoubleValue < 0)
                        {
                            return FormulaNodeError.NumInstance;
                        }
                        return result;
                    }
                case FunctionIndex.WEEKDAY:
                    DateTime time = txt[0].AddMilliseconds(500);//对于毫秒，需要重新计算精度
                    // Dates before Constants.Date19000301 are moved back one serial before taking
                    // the weekday, so their weekday comes out one day earlier; later dates are
                    // used as they are.
                    if (time < Constants.Date19000301)
                    {
                        time = relInfo.ToDateTime(relInfo.ToDouble(time) - 1);
                    }
                    if (num != null)
                    {
                        // The mode argument is truncated, e.g. 2.8 selects mode 2; without it mode
                        // 1 is used.
                        return WeekDay((int)num[0], (int)time.DayOfWeek);
                    }
                    return WeekDay(1, (int)time.DayOfWeek);
                case FunctionIndex.WEEKNUM:
                    int firstWeekDay = 0;
                    // The mode sets firstWeekDay in DayOfWeek numbering (Sunday 0): modes 1 and 17
                    // start weeks on Sunday, 2 and 11 on Monday, and 12 to 16 on Tuesday to
                    // Saturday via mode minus 10; mode 21 returns early and any other mode gives
                    // #NUM!.
                    switch (num != null ? (int)num[0] : 1)
                    {
                        case 21:
                            // Mode 21 finds the Thursday of the date's Monday-to-Sunday week: the
                            // day before dat has DayOfWeek 0 when dat is a Monday, so adding 3
                            // minus that value lands on Thursday. That Thursday's year is the
                            // week-numbering year.
                            DateTime dat = txt[0];
                            int weeknum0 = 3;
                            DateTime dt = dat.AddDays(-1);
                            dt = dat.AddDays(weeknum0 - (int)dt.DayOfWeek);
                            // Weeks are counted from the Sunday on or before 3 January of that
                            // year, rounding up in sevens; e.g. Monday 4 Jan 2021 has Thursday 7
                            // Jan, 3 Jan 2021 is a Sunday (0), so (1 + 0 + 6) / 7 = 1.
                            DateTime startDate = new DateTime(dt.Year, 1, 3);
                            return new FormulaCalcNodeDouble(((dat - startDate).Days + (int)startDate.DayOfWeek + 6) / 7);
                        case 1:
                            break;
                        case 17:
                            break;
                        case 2:
                            firstWeekDay = 1;
                            break;
                        case 11:
                            firstWeekDay = 1;
                            break;
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                            firstWeekDay = (int)num[0] - 10;
                            break;
                        default:
                            return FormulaNodeError.NumInstance;
                    }
                    // The other modes use the unrounded date. days is its 1-based day of the year,
                    // and firstWeekNum below becomes the number of days in week 1, from 1 January
                    // up to the day before the next week start.
                    DateTime firstDayOfYear = new DateTime(txt[0].Year, 1, 1);
                    TimeSpan ts = txt[0] - firstDayOfYear;
                    int days = (int)ts.TotalDays + 1;
                    int offsetFromFirstDayOfWeek = (int)firstDayOfYear.DayOfWeek;
                    int firstWeekNum = 0;
                    // Example: 1 January on a Wednesday (3) with weeks starting Sunday (0) gives
                    // firstWeekNum 7 - 3 = 4, so days 1 to 4 are week 1 and day 5 gives (5 - 4 +
                    // 6) / 7 + 1 = 2. If 1 January is itself the start day, week 1 is a full 7
                    // days.
                    if (firstWeekDay == offsetFromFirstDayOfWeek)
                    {
                        firstWeekNum = 7;
                    }
                    else if (firstWeekDay < offsetFromFirstDayOfWeek)
                    {
                        firstWeekNum = 7 - (offsetFromFirstDayOfWeek - firstWeekDay);
                    }
                    else
                    {
                        firstWeekNum = firstWeekDay - offsetFromFirstDayOfWeek;
                    }
                    if (days <= firstWeekNum)
                    {
                        return FormulaCalcNodeDouble.VALUENODE_ONE;
                    }
                    return new FormulaCalcNodeDouble(((days - firstWeekNum + 6) / 7) + 1);
                case FunctionIndex.ISOWEEKNUM:
                    // ISOWEEKNUM builds in monday the Sunday just before Monday of ISO week 1 of
                    // the date's week-numbering year, then counts whole weeks from it.
                    DateTime date1 = txt[0];
                    DateTime monday;
                    if (date1.Year > 1900)
                    {
                        // 1 January on a Sunday still belongs to the previous year's last week, so
                        // the base moves to 1 January of the prior year.
                        if (date1.Month == 1 && date1.Day == 1 && date1.DayOfWeek == DayOfWeek.Sunday)
                        {
                            monday = date1.AddYears(-1);
                        }
                        else
                        {
                            monday = new DateTime(date1.Year, 1, 1);
                            int weekday = (int)(monday.DayOfWeek);
                            // When 1 January is a Friday or Saturday (5 or 6), 9 - weekday gives 4
                            // or 3. January days below that bound fall before week 1 and are
                            // numbered from the previous year's start.
                            if (weekday > 4 && date1.Month == 1 && date1.Day < 9 - weekday)
                            {
                                monday = monday.AddYears(-1);
                            }
                        }
                        // Aligns 1 January to the Sunday before week 1's Monday: the offsets are
                        // -1, -2, -3 and -4 for Monday to Thursday and +2, +1 and 0 for Friday,
                        // Saturday and Sunday, e.g. Thursday 1 January gives Sunday 28 December.
                        monday = monday.AddDays(2 - ((int)(monday.DayOfWeek) + 2) % 7);
                    }
                    else
                    {
                        // Dates in 1900 or earlier count from the fixed Constants.Date18991231
                        // value.
                        monday = Constants.Date18991231;
                    }
                    // The last days of December may already belong to week 1 of the next year.
                    if (date1.Month == 12 && date1.Day > 28 && date1.Year < 9999)
                    {
                        // Year 9999 is excluded because this needs year 10000. Example: Monday 30
                        // Dec 2024 lies after Sunday 29 Dec, the aligned base for 2025 (1 January
                        // a Wednesday), so it is counted from that base and gets week 1.
                        DateTime nextStart = new DateTime(date1.Year + 1, 1, 1);
                        nextStart = nextStart.AddDays(2 - ((int)(nextStart.DayOfWeek) + 2) % 7);
                        if (date1.Date > nextStart)
                        {
                            monday = nextStart;
                        }
                    }
                    // Adding 6 before dividing makes the Monday after the base (1 day) and the
                    // following Sunday (7 days) both week 1, and day 8 starts week 2.
                    return new FormulaCalcNodeDouble(((int)(date1 - monday).TotalDays + 6) / 7);
            }
            // Function indexes not handled above give null.
            return null;
        }

        /// <summary>
        /// Maps a .NET DayOfWeek number (Sunday 0 to Saturday 6) to the requested numbering: 1 and
        /// 17 give Sunday 1 to Saturday 7, 2 gives Monday 1 to Sunday 7, 3 gives Monday 0 to Sunday
        /// 6, and unknown modes give #NUM!.
        /// </summary>
        private static IFormulaCalcNode WeekDay(int mode, int dayOfWeek)
        {
            switch (mode)
            {
                case 1:
                case 17:
                    dayOfWeek++;
                    break;
                case 2:
                    if (dayOfWeek == 0)
                    {
                        dayOfWeek = 7;
                    }
                    break;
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
                    // Modes 11 to 16 start the week on the day numbered mode - 10, which becomes
                    // 1; e.g. mode 13 (Wednesday start) maps Wednesday 3 to 1 and Tuesday 2 to 0,
                    // which wraps to 7.
                    dayOfWeek -= mode % 10 - 1;
                    if (dayOfWeek <= 0)
                    {
                        dayOfWeek += 7;
                    }
                    break;
                default:
                    return FormulaNodeError.NumInstance;
            }
            return new FormulaCalcNodeDouble(dayOfWeek);
        }

        /// <summary>
        /// DATEDIF: two serials are truncated to whole days, and a unit string is compared after
        /// ToUpper. A start after the end, a negative start or an unknown unit all fall through to
        /// #NUM!.
        /// </summary>
        internal static IFormulaCalcNode CalcDATEDIF(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            double[] nums = new double[2];
            IFormulaCalcNode node = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, nums, FormulaValueAcceptedType.SBN);
            if (node != null)
            {
                return node;
            }
            int start = (int)nums[0];
            int end = (int)nums[1];
            string[] txt = new string[1];
            node = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 2, txt);
            if (node != null)
            {
                return node;
            }
            String type = txt[0].ToUpper();
            if (start <= end && start >= 0)
            {
                // D is the plain difference of the truncated serials.
                if (type.Equals("D"))
                {
                    return new FormulaCalcNodeDouble(end - start);
                }
                if (type.Equals("Y"))
                {
                    // Y counts whole years, taking one off when the end's month and day come
                    // before the start's, e.g. 15 Mar 2020 to 14 Mar 2023 gives 3 - 1 = 2.
                    DateTime dateStart = relInfo.ToDateTime(start);
                    DateTime dateEnd = relInfo.ToDateTime(end);

                    int addYear = 0;

                    if (dateStart.Month > dateEnd.Month)
                    {
                        addYear = -1;
                    }
                    else if (dateStart.Month == dateEnd.Month)
                    {
                        if (dateStart.Day > dateEnd.Day)
                        {
                            addYear = -1;
                        }
                    }

                    return
                        new FormulaCalcNodeDouble(dateEnd.Year - dateStart.Year + addYear);
                }
                if (type.Equals("M"))
                {
                    DateTime dateStart = relInfo.ToDateTime(start);
                    DateTime dateEnd = relInfo.ToDateTime(end);

                    // M counts whole months, dropping one when the end's day of month is lower,
                    // e.g. 31 Jan to 30 Mar of the same year gives 2 - 1 = 1.
                    int addMonth = (dateEnd.Day < dateStart.Day) ? -1 : 0;

                    return new FormulaCalcNodeDouble((dateEnd.Year - dateStart.Year) * 12 + (dateEnd.Month - dateStart.Month) + addMonth);
                }
                if (type.Equals("YD"))
                {

                    DateTime dateStart = relInfo.ToDateTime(start);
                    DateTime dateEnd = relInfo.ToDateTime(end);

                    // YD moves the start into the end's year, or into the year before when its
                    // month and day are later than the end's, and returns the days from there to
                    // the end.
                    bool isEndYearLarger = dateStart.Year + 1 == dateEnd.Year;
                    if (dateStart.Month > dateEnd.Month || (dateStart.Month == dateEnd.Month && dateStart.Day > dateEnd.Day))
                    {
                        dateStart = dateStart.AddYears(dateEnd.Year - dateStart.Year - 1);
                    }
                    else
                    {
                        dateStart = dateStart.AddYears(dateEnd.Year - dateStart.Year);
                    }

                    //当刚好跨年是3月1号时这个2月29日还是要考虑
                    if (!isEndYearLarger && DateTime.IsLeapYear(dateEnd.Year) && dateEnd.Month == 3 && dateStart.Day == dateEnd.Day)
                    {
                        // One more day comes off when all four hold: the years are not
                        // consecutive, the end year is a leap year, the end is in March, and the
                        // shifted start has the end's day of month.
                        return new FormulaCalcNodeDouble((end - relInfo.ToDouble(dateStart) - 1));
                    }
                    else
                    {
                        return new FormulaCalcNodeDouble(end - relInfo.ToDouble(dateStart));
                    }

                }
                if (type.Equals("MD"))
                {
                    DateTime dateStart = relInfo.ToDateTime(start);
                    DateTime dateEnd = relInfo.ToDateTime(end);

                    // MD finds whole months as M does, advances the start by them and returns the
                    // days left; AddMonths clamps, so 31 Jan to 30 Mar 2023 moves the start to 28
                    // Feb and gives 30.
                    int addMonth = (dateEnd.Day < dateStart.Day) ? -1 : 0;

                    int extraMonth = (dateEnd.Year - dateStart.Year) * 12 + dateEnd.Month - dateStart.Month + addMonth;
                    dateStart = dateStart.AddMonths(extraMonth);

                    return new FormulaCalcNodeDouble(end - relInfo.ToDouble(dateStart));
                }
                if (type.Equals("YM"))
                {
                    DateTime dateStart = relInfo.ToDateTime(start);
                    DateTime dateEnd = relInfo.ToDateTime(end);

                    int addMonth = (dateEnd.Day < dateStart.Day) ? -1 : 0;

                    // YM gives whole months ignoring years, and a negative month gap wraps by 12,
                    // e.g. 20 Nov 2020 to 10 Feb 2023 gives -9 + 12 - 1 = 2. The same month with
                    // an earlier end day gives 11.
                    int endMonth = dateEnd.Month - dateStart.Month;
                    if (endMonth == 0 && addMonth < 0)
                    {
                        return new FormulaCalcNodeDouble(11);
                    }
                    else if (endMonth < 0)
                    {
                        return new FormulaCalcNodeDouble(endMonth + 12 + addMonth);

                    }
                    else
                    {
                        return
                            new FormulaCalcNodeDouble(endMonth + addMonth);
                    }
                }
            }
            return FormulaNodeError.NumInstance;
        }

        /// <summary>
        /// Returns the first argument minus the second, each checked with ValidDateTime and
        /// truncated to whole days, e.g. 45000.9 and 44990.2 give 10. The result is negative when
        /// the first date is the earlier one.
        /// </summary>
        internal static IFormulaCalcNode CalcDAYS(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            double[] nums = new double[2];
            IFormulaCalcNode node = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, nums, FormulaValueAcceptedType.SBN);
            if (node != null)
            {
                return node;
            }
            if (!relInfo.ValidDateTime(nums[0]) || !relInfo.ValidDateTime(nums[1]))
            {
                return FormulaNodeError.NumInstance;
            }
            return new FormulaCalcNodeDouble((int)(nums[0]) - (int)(nums[1]));
        }

        /// <summary>
        /// WORKDAY with the fixed weekend mask 65, which marks Saturday (1) and Sunday (64). Only
        /// the start is validated; both the start and the day count are truncated toward zero, so
        /// -2.7 days counts as -2.
        /// </summary>
        internal static IFormulaCalcNode CalcWORKDAY(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            double[] d = new double[2];
            IFormulaCalcNode node = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, d, FormulaValueAcceptedType.SBN);
            if (node != null)
                return node;
            if (!relInfo.ValidDateTime(d[0]))
                return FormulaNodeError.NumInstance;
            int start = (int)d[0];
            int days = (int)d[1];
            int[] holidays = null;
            // Holidays are read before the zero-day shortcut, so an invalid holiday list still
            // returns its error when days is 0. GetHolidays returns null, an error node, or a
            // sorted int array.
            if (arrParam.Length > 2 && !arrParam[2].IsNullNode)
            {
                object holiday = GetHolidays(start, days, arrParam[2], relInfo);
                if (holiday != null)
                {
                    if (holiday is IFormulaCalcNode)
                        return (IFormulaCalcNode)holiday;
                    holidays = (int[])holiday;
                }
            }
            if (days == 0)
                return new FormulaCalcNodeDouble(start);
            return WORKDAY(start, days, holidays, relInfo, 65);
        }

        /// <summary>
        /// Moves start by days working days under weekendMask. holidays must be ascending and
        /// distinct, and must lie strictly after start for a positive count or strictly before it
        /// for a negative one, as GetHolidays builds them. days must not be 0, and the mask must
        /// leave a working day because workdaysInWeek is a divisor.
        /// </summary>
        private static IFormulaCalcNode WORKDAY(int start, int days, int[] holidays, FormulaCalcRelInfo relInfo, int weekendMask)
        {
            int workdaysInWeek = 7 - GetWeekendCount(weekendMask);
            if (days > 0)
            {
                int index = 0;
                if (holidays != null)
                {
                    // With every holiday after start, the search yields insertion point 0, so
                    // index points at the first holiday still ahead.
                    index = Array.BinarySearch(holidays, start);
                    if (index < 0)
                    {
                        index = -index - 1;
                    }
                }
                int left;
                // Whole weeks are jumped at once, since every 7 calendar days hold workdaysInWeek
                // working days; e.g. 12 days at 5 per week moves start 14 days and leaves 2.
                if (days >= workdaysInWeek)
                {
                    start += (days / workdaysInWeek * 7);
                    left = days % workdaysInWeek;
                    if (holidays != null && index < holidays.Length)
                    {
                        // Each holiday up to the new start that falls on a working day costs one
                        // more working day. left can grow past a week, so the jump and scan repeat
                        // until fewer than workdaysInWeek days remain.
                        while (true)
                        {
                            for (; index < holidays.Length; index++)
                            {
                                if (holidays[index] > start)
                                    break;
                                if ((weekendMask & (64 >> (int)relInfo.ToDateTime(holidays[index]).DayOfWeek)) == 0)
                                {
                                    left++;
                                }
                            }
                            if (left < workdaysInWeek)
                                break;
                            start += left / workdaysInWeek * 7;
                            left = left % workdaysInWeek;
                        }
                    }
                    // With nothing left, the jump landed exactly; a landing on a weekend day steps
                    // back to the previous working day, e.g. Saturday plus 5 days with mask 65
                    // reaches the next Saturday and returns the Friday before it.
                    if (left == 0)
                    {
                        DateTime dt = relInfo.ToDateTime(start);
                        if ((weekendMask & (64 >> (int)dt.DayOfWeek)) != 0)
                        {
                            while (true)
                            {
                                dt = dt.AddDays(-1);
                                --start;
                                if ((weekendMask & (64 >> (int)dt.DayOfWeek)) == 0)
                                    break;
                            }
                        }
                        return new FormulaCalcNodeDouble(start);
                    }
                }
                else
                {
                    left = days;
                }
                // The remaining days are walked one at a time. A day equal to the next holiday is
                // skipped without counting, which works because holidays are sorted and index
                // stays on the first holiday after start.
                DateTime time = relInfo.ToDateTime(start);
                while (true)
                {
                    time = time.AddDays(1);
                    ++start;
                    if (holidays != null && index < holidays.Length)
                    {
                        if (holidays[index] == start)
                        {
                            ++index;
                            continue;
                        }
                    }
                    int dayOfWeek = (int)(time.DayOfWeek);
                    // Serials below 60 get their weekday shifted back one day. This is the same
                    // shift WEEKDAY applies before 1 March 1900 for the fictitious 29 February.
                    if (start < 60)
                    {
                        if (dayOfWeek == 0)
                        {
                            dayOfWeek = 6;
                        }
                        else
                        {
                            dayOfWeek--;
                        }
                    }
                    // Only days that are neither weekend nor holiday reduce left, and the loop
                    // stops on the day that uses the last one.
                    if ((weekendMask & (64 >> dayOfWeek)) == 0)
                    {
                        left--;
                        if (left < 1)
                            break;
                    }
                }
                return new FormulaCalcNodeDouble(start);
            }
            else //days < 0
            {
                // A negative count runs the same steps backwards on the absolute value.
                days = -days;
                int index = 0;
                if (holidays != null)
                {
                    index = Array.BinarySearch(holidays, start);
                    if (index < 0)
                    {
                        // -index - 2 turns the insertion point into the last holiday below start,
                        // so with every holiday before start index is the final element; -1 means
                        // there is none.
                        index = -index - 2;
                    }
                }
                int left;
                if (days >= workdaysInWeek)
                {
                    // Jumping whole weeks back can pass serial 0, and a negative start gives
                    // #NUM!.
                    start -= (days / workdaysInWeek * 7);
                    if (start < 0)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    left = days % workdaysInWeek;
                    if (holidays != null && index > -1)
                    {
                        while (true)
                        {
                            // Holidays from the new start up to the old one that fall on working
                            // days add to left, and the backward jump repeats while left is a week
                            // or more.
                            for (; index > -1; index--)
                            {
                                if (holidays[index] < start)
                                    break;
                                if ((weekendMask & (64 >> (int)relInfo.ToDateTime(holidays[index]).DayOfWeek)) == 0)
                                {
                                    left++;
                                }
                            }
                            if (left < workdaysInWeek)
                                break;
                            start -= left / workdaysInWeek * 7;
                            if (start < 0)
                            {
                                return FormulaNodeError.NumInstance;
                            }
                            left = left % workdaysInWeek;
                        }
                    }
                    // An exact landing on a weekend day moves forward to the next working day,
                    // mirroring the forward case.
                    if (left == 0)
                    {
                        DateTime dt = relInfo.ToDateTime(start);
                        if ((weekendMask & (64 >> (int)dt.DayOfWeek)) != 0)
                        {
                            while (true)
                            {
                                dt = dt.AddDays(1);
                                ++start;
                                if ((weekendMask & (64 >> (int)dt.DayOfWeek)) == 0)
                                    break;
                            }
                        }
                        return new FormulaCalcNodeDouble(start);
                    }
                }
                else
                {
                    left = days;
                }
                DateTime time = relInfo.ToDateTime(start);
                // Steps back one day at a time, skipping the current holiday and counting only
                // working days, and returns #NUM! once the serial drops below 0.
                while (left > 0)
                {
                    time = time.AddDays(-1);
                    --start;
                    if (start < 0)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    if (holidays != null && index > -1)
                    {
                        if (holidays[index] == start)
                        {
                            --index;
                            continue;
                        }
                    }
                    if ((weekendMask & (64 >> (int)(time.DayOfWeek))) == 0)
                    {
                        left--;
                    }
                }
                return new FormulaCalcNodeDouble(start);
            }
        }
        /// <summary>
        /// Reads the holiday argument as a range of numbers. Returns an error node; null when days
        /// is 0 or no holiday lies on the side of start that days points to; or an ascending array
        /// of distinct whole-day serials on that side.
        /// </summary>
        private static object GetHolidays(int start, int days, IFormulaCalcNode param, FormulaCalcRelInfo relInfo)
        {
            IRangeDataWrapperFormulaNode wrapper = param.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
            if (wrapper.BaseType == FormulaNodeType.Error)
            {
                return wrapper.GetValue(0, 0);
            }
            // Values are converted with accepted type SN: a rejected value gives #VALUE! and an
            // error value is returned as the error. The wrapper is marked idle once its data has
            // been copied into dates.
            double[] dates = new double[wrapper.DataCount];
            wrapper.ResetIterator();
            FormulaValueOptions options = new FormulaValueOptions();
            options.AcceptedType = FormulaValueAcceptedType.SN;
            options.ErrorOnReject = FormulaNodeError.ValueInstance;
            options.SetErrorOnError(true, null);
            options.ShrinkArray = true;
            param = wrapper.ToDoubleArray(dates, relInfo, options);
            wrapper.IsIdle = true;
            wrapper = null;
            if (param.IsErrorNode)
            {
                return param;
            }
            // Sorting puts equal whole days next to each other, so comparing with prevDate is
            // enough to drop duplicates; e.g. 45000.2 and 45000.7 both truncate to 45000 and only
            // one is kept.
            Array.Sort(dates);
            int count = 0;
            bool isPrev = days < 0;
            bool isSame = days == 0;
            int[] holidays = null;
            if (!isSame)
            {
                holidays = new int[dates.Length];
            }
            int date;
            int prevDate = 0;
            foreach (double doubleDate in dates)
            {
                // Each value is checked with ValidDateTime before the zero-day skip, so one
                // invalid holiday gives #NUM! even when days is 0.
                if (!relInfo.ValidDateTime(doubleDate))
                {
                    return FormulaNodeError.NumInstance;
                }
                if (isSame)
                {
                    continue;
                }
                date = (int)doubleDate;
                // prevDate starts at 0, so a holiday at serial 0 is dropped here too.
                if (date == prevDate)
                {
                    continue;
                }
                prevDate = date;
                // Going backwards keeps only holidays before start and going forwards only those
                // after it; a holiday on start itself is never kept.
                if (isPrev)
                {
                    if (date >= start)
                    {
                        continue;
                    }
                }
                else
                {
                    if (date <= start)
                    {
                        continue;
                    }
                }
                holidays[count] = date;
                count++;
            }
            if (isSame || count < 1)
            {
                return null;
            }
            // The array is trimmed to the kept count, because WORKDAY treats its Length as the end
            // of the list.
            if (count < holidays.Length)
            {
                int[] returnHolidays = new int[count];
                Array.Copy(holidays, 0, returnHolidays, 0, count);
                return returnHolidays;
            }
            return holidays;
        }

        /// <summary>
        /// Counts the set bits among the 7 low bits, i.e. the weekend days in the mask: 65 gives 2,
        /// 96 gives 2, 64 gives 1.
        /// </summary>
        private static int GetWeekendCount(int weekendMask)
        {
            int count = 0;
            for (int index = 0; index < 7; index++)
            {
                if ((weekendMask & ((int)1 << index)) != 0)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// WORKDAY with a chosen weekend. A zero day count returns start before the weekend and
        /// holiday arguments are read, so errors in them do not show in that case.
        /// </summary>
        internal static IFormulaCalcNode CalcWORKDAYINTL(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            double[] d = new double[2];
            IFormulaCalcNode node = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, d, FormulaValueAcceptedType.SBN);
            if (node != null)
                return node;
            if (!relInfo.ValidDateTime(d[0]))
                return FormulaNodeError.NumInstance;
            int start = (int)d[0];
            int days = (int)d[1];
            d = null;
            if (days == 0)
                return new FormulaCalcNodeDouble(start);
            int[] holidays = null;
            int weekend = 65;
            if (arrParam.Length > 2)
            {
                // An empty weekend argument gives #NUM!, a mask marking all 7 days (127) gives
                // #VALUE!, and any error from GetWeekendMask is returned as it is.
                node = arrParam[2].GetSingleValue(relInfo);
                if (node.IsNullNode)
                {
                    return FormulaNodeError.NumInstance;
                }
                node = GetWeekendMask(node);
                if (node.IsNumericNode)
                {
                    weekend = (int)((FormulaCalcNodeDouble)node).DoubleValue;
                    if (weekend == 127)
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                }
                else
                {
                    return node;
                }

                if (arrParam.Length > 3)
                {
                    // Holidays are read only when the weekend argument is present, since they come
                    // after it.
                    object holiday = GetHolidays(start, days, arrParam[3], relInfo);
                    if (holiday != null)
                    {
                        if (holiday is IFormulaCalcNode)
                            return (IFormulaCalcNode)holiday;
                        holidays = (int[])holiday;
                    }
                }
            }

            return WORKDAY(start, days, holidays, relInfo, weekend);
        }

        /// <summary>
        /// Converts a weekend argument to a mask with Sunday 64 down to Saturday 1. Numeric codes
        /// are truncated: 1 gives 65 (Saturday, Sunday) and 2 gives 96 (Sunday, Monday). Codes 3 to
        /// 7 shift 96 right, giving Monday-Tuesday (48) through Friday-Saturday (3). Code 11 gives
        /// Sunday alone, and 12 to 17 give Monday (32) through Saturday (1).
        /// </summary>
        private static IFormulaCalcNode GetWeekendMask(IFormulaCalcNode param)
        {
            if (param.IsNumericNode)
            {
                int mask = (int)((FormulaCalcNodeDouble)param).DoubleValue;
                switch (mask)
                {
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
                        if (mask > 2 && mask < 8)
                        {
                            mask = 96 >> (mask - 2);
                        }
                        else if (mask > 11 && mask < 18)
                        {
                            mask = 64 >> (mask - 11);
                        }
                        else
                        {
                            return FormulaNodeError.NumInstance;
                        }
                        break;
                }
                return new FormulaCalcNodeDouble(mask);
            }
            else if (param.IsStringNode)
            {
                // A string needs exactly 7 characters, read Monday to Sunday. Moving the last
                // character to the front puts Sunday in the top bit, so 0000011 becomes 1000001,
                // which is 65.
                string str = ((FormulaCalcNodeString)param).StringValue;
                if (str.Length != 7)
                {
                    return FormulaNodeError.NumInstance;
                }
                str = String.Concat(str[6].ToString(), str.Substring(0, 6));
                // A null result from CalcEngineer.CheckBIN gives #NUM!; otherwise the string is
                // parsed in base 2.
                str = CalcEngineer.CheckBIN(str);
                if (str == null)
                {
                    return FormulaNodeError.NumInstance;
                }
                return new FormulaCalcNodeDouble(Convert.ToInt32(str, 2));

            }
            else
            {
                // Values that are neither numbers nor strings give #VALUE!.
                return FormulaNodeError.ValueInstance;
            }
        }
        /// <summary>
        /// Counts working days between two validated dates with mask 65, both ends included. Dates
        /// are truncated and put in order, and flag records a swap so the result is negated; e.g.
        /// reversed dates with 8 working days and 1 holiday give 1 - 8 = -7.
        /// </summary>
        internal static IFormulaCalcNode CalcNETWORKDAYS(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            double[] d = new double[2];
            IFormulaCalcNode node = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, d, FormulaValueAcceptedType.SBN);
            if (node != null)
                return node;
            if (!relInfo.ValidDateTime(d[0]) || !relInfo.ValidDateTime(d[1]))
            {
                return FormulaNodeError.NumInstance;
            }
            int d1 = (int)(d[0]);
            int d2 = (int)(d[1]);
            bool flag = false;
            if (d1 > d2)
            {
                flag = true;
                d2 = d1;
                d1 = (int)(d[1]);
            }
            int holidays = 0;
            if (arrParam.Length > 2 && !arrParam[2].IsNullNode)
            {
                // Holidays are counted only within the ordered range, once per distinct day and
                // only on working days, so the subtraction never removes a day twice.
                node = GetHolidayCount(d1, d2, arrParam[2], relInfo, 65);
                if (node.IsErrorNode)
                {
                    return node;
                }
                holidays = (int)((FormulaCalcNodeDouble)node).DoubleValue;
            }

            int result = NETWORKDAYS(d1, d2, relInfo, 65);//周六周日休息
            return new FormulaCalcNodeDouble(flag ? (holidays - result) : (result - holidays));
        }

        /// <summary>
        /// Reads the holiday argument as GetHolidays does, then counts distinct whole-day serials
        /// from d1 to d2 inclusive that are not weekend days under weekendMask. An invalid value
        /// anywhere in the list gives #NUM!, even outside the range.
        /// </summary>
        private static IFormulaCalcNode GetHolidayCount(int d1, int d2, IFormulaCalcNode param, FormulaCalcRelInfo relInfo, int weekendMask)
        {
            IRangeDataWrapperFormulaNode wrapper = param.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
            if (wrapper.BaseType == FormulaNodeType.Error)
            {
                return wrapper.GetValue(0, 0);
            }
            int c = 0;
            double[] dates = new double[wrapper.DataCount];
            wrapper.ResetIterator();
            FormulaValueOptions options = new FormulaValueOptions();
            options.AcceptedType = FormulaValueAcceptedType.SN;
            options.ErrorOnReject = FormulaNodeError.ValueInstance;
            options.SetErrorOnError(true, null);
            options.ShrinkArray = true;
            param = wrapper.ToDoubleArray(dates, relInfo, options);
            wrapper.IsIdle = true;
            wrapper = null;
            if (param.IsErrorNode)
            {
                return param;
            }

            Array.Sort(dates);
            int date;
            int preDate = 0;
            foreach (double doubleDate in dates)
            {
                if (!relInfo.ValidDateTime(doubleDate))
                {
                    return FormulaNodeError.NumInstance;
                }
                date = (int)doubleDate;

                // preDate is updated only for in-range dates; since sorting keeps duplicates
                // together, a repeat of the last counted day is skipped.
                if (date >= d1 && date <= d2 && date != preDate)
                {
                    preDate = date;
                    if ((weekendMask & (64 >> (int)(relInfo.ToDateTime(date).DayOfWeek))) == 0)
                    {
                        c++;
                    }
                }
            }
            return new FormulaCalcNodeDouble(c);
        }

        /// <summary>
        /// NETWORKDAYS with a weekend argument: an empty one gives #NUM!, errors from
        /// GetWeekendMask pass through, and holidays are counted against the chosen mask.
        /// </summary>
        internal static IFormulaCalcNode CalcNETWORKDAYSINTL(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            double[] d = new double[2];
            IFormulaCalcNode node = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, d, FormulaValueAcceptedType.SBN);
            if (node != null)
                return node;
            if (!relInfo.ValidDateTime(d[0]) || !relInfo.ValidDateTime(d[1]))
            {
                return FormulaNodeError.NumInstance;
            }
            int d1 = (int)(d[0]);
            int d2 = (int)(d[1]);
            bool flag = false;
            if (d1 > d2)
            {
                flag = true;
                d2 = d1;
                d1 = (int)(d[1]);
            }
            int weekend = 65;
            int holidays = 0;
            if (arrParam.Length > 2)
            {
                node = arrParam[2].GetSingleValue(relInfo);
                if (node.IsNullNode)
                {
                    return FormulaNodeError.NumInstance;
                }
                node = GetWeekendMask(node);
                if (node.IsNumericNode)
                {
                    weekend = (int)((FormulaCalcNodeDouble)node).DoubleValue;
                }
                else
                {
                    return node;
                }

                if (arrParam.Length > 3 && !arrParam[3].IsNullNode)
                {
                    node = GetHolidayCount(d1, d2, arrParam[3], relInfo, weekend);
                    if (node.IsErrorNode)
                    {
                        return node;
                    }
                    holidays = (int)((FormulaCalcNodeDouble)node).DoubleValue;
                }
            }

            // A mask marking all seven days returns 0, but only after the holiday list has been
            // read and validated, so that list's errors come first.
            if (weekend == 127)
            {
                //所有周休息
                return FormulaCalcNodeDouble.VALUENODE_ZERO;
            }
            int result = NETWORKDAYS(d1, d2, relInfo, weekend);
            return new FormulaCalcNodeDouble(flag ? (holidays - result) : (result - holidays));
        }
        /// <summary>
        /// Counts working days from d1 to d2 inclusive, with d1 not after d2. Whole weeks add
        /// workdaysInWeek each, and leftover days are checked one by one. E.g. Monday to the next
        /// week's Wednesday is 10 days: 1 week gives 5, and the last 3 days, Monday to Wednesday,
        /// add 3 for 8.
        /// </summary>
        private static int NETWORKDAYS(int d1, int d2, FormulaCalcRelInfo relInfo, int weekendMask)
        {
            if (d2 == d1)
            {
                return (weekendMask & (64 >> (int)(relInfo.ToDateTime(d1).DayOfWeek))) == 0 ? 1 : 0;
            }
            int workdaysInWeek = 7 - GetWeekendCount(weekendMask);
            int diff = d2 - d1 + 1;
            int left = diff % 7;
            diff = diff / 7 * workdaysInWeek;
            if (left == 0)
            {
                return diff;
            }
            // The leftover days are the last left days of the range, starting at d2 - left + 1.
            DateTime time = relInfo.ToDateTime(d2 - left + 1);
            if ((weekendMask & (64 >> (int)(time.DayOfWeek))) == 0)
            {
                diff++;
            }
            left--;
            for (; left > 0; left--)
            {
                time = time.AddDays(1);
                if ((weekendMask & (64 >> (int)(time.DayOfWeek))) == 0)
                {
                    diff++;
                }
            }
            return diff;
        }

        /// <summary>
        /// DAYS360 on validated, truncated serials. An optional third argument, read as a boolean,
        /// selects the European method. Equal serials give 0 at once, and serial 60 on either side
        /// is flagged for Days360's own correction.
        /// </summary>
        internal static IFormulaCalcNode CalcDAYS360(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            double[] d = new double[2];
            IFormulaCalcNode node = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, d, FormulaValueAcceptedType.SBN);
            if (node != null)
                return node;
            if (!relInfo.ValidDateTime(d[0]) || !relInfo.ValidDateTime(d[1]))
            {
                return FormulaNodeError.NumInstance;
            }
            bool euro = false;
            if (arrParam.Length > 2)
            {
                bool[] bl = new bool[1];
                node = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 2, bl);
                if (node != null)
                    return node;
                euro = bl[0];
            }
            int d1 = (int)(d[0]);
            int d2 = (int)(d[1]);
            if (d1 == d2)
                return FormulaCalcNodeDouble.VALUENODE_ZERO;

            int result = Days360(relInfo.ToDateTime(d1), relInfo.ToDateTime(d2), euro, false, d1 == 60, d2 == 60);
            return new FormulaCalcNodeDouble(result);
        }

        /// <summary>
        /// YEARFRAC: dates are validated, truncated and ordered so d1 is not after d2. The basis is
        /// truncated and defaults to 0, and bases outside 0 to 4 give #NUM!.
        /// </summary>
        internal static IFormulaCalcNode CalcYEARFRAC(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            double[] d = new double[arrParam.Length];
            IFormulaCalcNode node = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, d, FormulaValueAcceptedType.SN);
            if (node != null) return node;
            if (!relInfo.ValidDateTime(d[0]) || !relInfo.ValidDateTime(d[1]))
            {
                return FormulaNodeError.NumInstance;
            }
            int d1 = (int)(d[0]);
            int d2 = (int)(d[1]);
            if (d1 > d2)
            {
                d2 = d1;
                d1 = (int)(d[1]);
            }
            int basis = 0;
            if (d.Length > 2)
            {
                basis = (int)(d[2]);
            }
            switch (basis)
            {
                case 0:
                    // Basis 0 is the US 30/360 count from Days360 divided by 360.
                    if (d1 == d2)
                    {
                        return FormulaCalcNodeDouble.VALUENODE_ZERO;
                    }
                    double days360 = Days360(relInfo.ToDateTime(d1), relInfo.ToDateTime(d2), false, true, d1 == 60, d2 == 60);
                    return new FormulaCalcNodeDouble(days360 / 360);
                case 1:
                    if (d1 == d2)
                    {
                        return FormulaCalcNodeDouble.VALUENODE_ZERO;
                    }
                    DateTime date1 = relInfo.ToDateTime(d1);
                    DateTime date2 = relInfo.ToDateTime(d2);
                    // Basis 1 divides actual days by a year length. quickCheck stays true unless
                    // the dates are in consecutive years and the end's month and day come before
                    // the start's; an exact one-year span returns 1.
                    bool quickCheck = true;
                    if (date1.Year + 1 == date2.Year)
                    {
                        if (date1.Month == date2.Month)
                        {
                            if (date1.Day == date2.Day)
                            {
                                return FormulaCalcNodeDouble.VALUENODE_ONE;
                            }
                            if (date1.Day > date2.Day)
                            {
                                quickCheck = false;
                            }
                        }
                        else if (date1.Month > date2.Month)
                        {
                            quickCheck = false;
                        }
                        // When such a span ends in January, or in February before the 29th, of a
                        // leap year, the denominator is 365.
                        if (!quickCheck && ((date2.Month == 1 || date2.Month == 2 && date2.Day < 29) && DateTime.IsLeapYear(date2.Year)))
                            return new FormulaCalcNodeDouble((d2 - d1) / 365.0);
                    }
                    if (quickCheck)
                    {
                        // quickCheck averages the length of every calendar year touched, e.g. 1
                        // Jun 2020 to 1 Jun 2023 divides by (1 Jan 2024 - 1 Jan 2020) / 4 = 1461 /
                        // 4 = 365.25.
                        date1 = new DateTime(date1.Year, 1, 1);
                        date2 = new DateTime(date2.Year + 1, 1, 1);
                    }
                    else
                    {
                        // Otherwise the denominator is the year from the start to its anniversary
                        // in the end's year, with 29 February mapped to 28 February in a common
                        // year; e.g. 1 Jul 2023 to 1 Mar 2024 gives 244 / 366.
                        if (date1.Day == 29 && date1.Month == 2 && !DateTime.IsLeapYear(date2.Year))
                        {
                            date2 = new DateTime(date2.Year, 2, 28);
                        }
                        else
                        {
                            date2 = new DateTime(date2.Year, date1.Month, date1.Day);
                        }
                    }
                    return new FormulaCalcNodeDouble((d2 - d1) / ((date2 - date1).TotalDays / (date2.Year - date1.Year)));
                case 2:
                    // Basis 2 is actual days over 360 and basis 3 actual days over 365.
                    return new FormulaCalcNodeDouble((d2 - d1) / 360.0);
                case 3:
                    return new FormulaCalcNodeDouble((d2 - d1) / 365.0);
                case 4:
                    if (d1 == d2)
                    {
                        return FormulaCalcNodeDouble.VALUENODE_ZERO;
                    }
                    // Basis 4 is the European 30/360 count over 360.
                    double days360_2 = Days360(relInfo.ToDateTime(d1), relInfo.ToDateTime(d2), true, true, d1 == 60, d2 == 60);
                    return new FormulaCalcNodeDouble(days360_2 / 360);
            }
            return FormulaNodeError.NumInstance;
        }
        /// <summary>
        /// Returns the 30/360 day count between two dates. The end is moved into the start's year,
        /// or the next year if that puts it before the start, and 360 is added per whole year. Gaps
        /// are counted on 30-day months, then day 31, late February and serial 60 are adjusted;
        /// isYearfrac picks YEARFRAC's amounts where they differ.
        /// </summary>
        private static int Days360(DateTime date1, DateTime date2, bool isEuro, bool isYearfrac, bool is60Date1, bool is60Date2)
        {
            int result;
            // AddYears turns 29 February into 28 February in a common year, so isMiddle records
            // the lost day and the branches below add it back.
            bool isMiddle = date2.Day == 29 && date2.Month == 2 && DateTime.IsLeapYear(date2.Year);
            result = 0;
            int offset = date2.Year - date1.Year;
            date2 = date2.AddYears(-offset);
            // E.g. 20 Nov 2023 to 10 Feb 2024: offset 1 moves the end to 10 Feb 2023, which is
            // earlier than the start, so it goes back to 2024 and no whole years are added.
            if (date2 < date1)
            {
                date2 = date2.AddYears(1);
                result += 360 * (offset - 1);
                if (isMiddle)
                {
                    result++;
                }
            }
            else
            {
                result += 360 * (offset);
                if (isMiddle && !DateTime.IsLeapYear(date2.Year))
                {
                    result++;
                }
            }
            // Across a year end, the count is the days into the end's year plus the days left in
            // the start's year on 30-day months: (2 - 1) * 30 + 10 + (13 - 11) * 30 - 20 = 80
            // above. Within one year, 15 Jan to 10 Mar gives 2 * 30 + 10 - 15 = 55.
            if (date2.Year > date1.Year)
            {
                result += (date2.Month - 1) * 30;
                result += date2.Day;
                result += (13 - date1.Month) * 30 - date1.Day;
            }
            else
            {
                result +=
                    (date2.Month - date1.Month) * 30 + date2.Day - date1.Day;
            }

            // Start side: serial 60 takes off 1 for YEARFRAC and 2 for DAYS360, and a start on day
            // 31 adds 1, as if it were the 30th. In the US method 29 February takes off 1, and 28
            // February of a common year takes off 2, except 28 Feb 1900 outside YEARFRAC.
            if (is60Date1)
            {
                if (isYearfrac)
                {
                    result--;
                }
                else
                {
                    result -= 2;
                }
            }
            else if (date1.Day == 31)
            {
                result++;
            }
            else if (!isEuro && date1.Month == 2)
            {
                if (date1.Day == 29)
                {
                    result--;
                }
                else if (date1.Day == 28 && (isYearfrac || date1.Year != 1900) && !DateTime.IsLeapYear(date1.Year))
                {
                    result -= 2;
                }
            }
            // End side: serial 60 adds 2 for YEARFRAC and 1 for DAYS360. An end on day 31 drops 1
            // in the European method or when the start is day 30 or later outside 1899; otherwise,
            // for DAYS360 only, it drops 1 for the listed late-February starts.
            if (is60Date2)
            {
                if (isYearfrac)
                {
                    result += 2;
                }
                else
                {
                    result++;
                }
            }
            else if (date2.Day == 31)
            {
                if (isEuro || (date1.Day >= 30 && date1.Year != 1899))
                {
                    result--;
                }
                else if (!isYearfrac && date1.Month == 2)
                {
                    if (DateTime.IsLeapYear(date1.Year))
                    {
                        if (date1.Day == 29)
                        {
                            result--;
                        }
                    }
                    else if (is60Date1 || (date1.Day == 28 && date1.Year != 1900))
                    {
                        result--;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns an average year length for two dates. If date1's month and day come before
        /// date2's, it averages every calendar year from year1 to year2, e.g. 1 Mar 2020 to 1 May
        /// 2022 gives 1096 / 3. Otherwise it divides the days from date1 to its anniversary in
        /// year2, plus one, by year2 - year1, e.g. 1 Jul 2021 to 1 Mar 2022 gives 366 / 1.
        /// </summary>
        private static double GetActualDaysInYear(DateTime date1, DateTime date2)
        {
            int year1 = date1.Year;
            int year2 = date2.Year;

            bool flag = (date1.Month < date2.Month) || ((date1.Month == date2.Month) && date1.Day < date2.Day);

            int totalYear;
            if (flag)
            {
                //include [Jan 1, date1, date2, Dec 31]
                totalYear = year2 - year1 + 1;
                date1 = new DateTime(year1, 1, 1);
                date2 = new DateTime(year2 + 1, 1, 1);
                TimeSpan ts3 = date2 - date1;
                int totalDays = (int)ts3.TotalDays;

                return (double)totalDays / (double)totalYear;
            }
            else
            {
                //include [date1, date2]
                totalYear = year2 - year1;
                DateTime tempDate2 = new DateTime(year2, date1.Month, date1.Day);
                TimeSpan ts3 = tempDate2 - date1;
                int totalDays = (int)ts3.TotalDays + 1;

                return (double)totalDays / (double)totalYear;
            }
        }
    }
}
