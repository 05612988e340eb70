/*
 * Reads the number, date and time conventions of a CultureInfo once, in the constructor, and
 * stores them for the getters to return. Each separator is reduced to its first character. The
 * short date pattern is split into its day, month and year pieces, and a small state machine finds
 * their order. The short time pattern is split the same way for hours, minutes and seconds. Pieces
 * missing from a pattern keep default tokens read from the string table.
 */
using Aspose.Finance.Ofx;
using System;
using System.Globalization;

internal sealed class LocaleFormat
{
  private readonly CultureInfo culture;
  private readonly char decimalSeparator;
  private readonly char groupSeparator;
  private readonly DateOrder dateOrder;
  private readonly char dateSeparator;
  private readonly char timeSeparator;
  private readonly string yearPart;
  private readonly string monthPart;
  private readonly string dayPart;
  private readonly string hourPart;
  private readonly string minutePart;
  private readonly string secondPart;

  internal LocaleFormat(CultureInfo culture)
  {
    this.culture = culture;
    // Only the first character of each separator is kept, so a multi-character separator is cut
    // short. An empty separator string would throw IndexOutOfRangeException here.
    this.decimalSeparator = culture.NumberFormat.NumberDecimalSeparator[0];
    this.groupSeparator = culture.NumberFormat.NumberGroupSeparator[0];
    this.dateSeparator = culture.DateTimeFormat.DateSeparator[0];
    this.timeSeparator = culture.DateTimeFormat.TimeSeparator[0];
    // MDY stays as the order whenever the pattern yields fewer than two recognised date pieces.
    DateOrder order = DateOrder.MDY;
    string year = StringTable2.GetString(1901460784);
    string month = StringTable2.GetString(1901446866);
    string day = StringTable2.GetString(1901582825);
    // Splitting uses every character of the date separator as a delimiter. Empty pieces are
    // dropped, as [0] below would throw on them.
    string[] dateParts = culture.DateTimeFormat.ShortDatePattern.Split(culture.DateTimeFormat.DateSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
    // The state tracks what has been seen so far. 'N' means nothing yet, 'd', 'M' or 'y' means the
    // first piece, and 'Y' means the order is settled. Only the first two recognised pieces decide
    // the order, but later pieces still replace their tokens.
    char state = 'N';
    int index;
    for (index = 0; index < dateParts.Length; ++index)
    {
      // Worked example: "dd.MM.yyyy" split on '.' gives "dd", "MM" and "yyyy". "dd" moves N to d,
      // "MM" after d sets DMY and Y, and "yyyy" only sets the year token. "yyyy-MM-dd" gives YMD
      // in the same way, and a piece starting with any other character is ignored.
      switch (dateParts[index][0])
      {
        case 'D':
        case 'd':
          day = dateParts[index];
          switch (state)
          {
            case 'M':
              order = DateOrder.MDY;
              state = 'Y';
              continue;
            case 'N':
              state = 'd';
              continue;
            case 'y':
              order = DateOrder.YDM;
              state = 'Y';
              continue;
            default:
              continue;
          }
        case 'M':
        case 'm':
          month = dateParts[index];
          switch (state)
          {
            case 'N':
              state = 'M';
              continue;
            case 'd':
              order = DateOrder.DMY;
              state = 'Y';
              continue;
            case 'y':
              order = DateOrder.YMD;
              state = 'Y';
              continue;
            default:
              continue;
          }
        case 'Y':
        case 'y':
          year = dateParts[index];
          switch (state)
          {
            case 'M':
              order = DateOrder.MYD;
              state = 'Y';
              continue;
            case 'N':
              state = 'y';
              continue;
            case 'd':
              order = DateOrder.DYM;
              state = 'Y';
              continue;
            default:
              continue;
          }
        default:
          continue;
      }
    }
    this.dateOrder = order;
    this.yearPart = year;
    this.monthPart = month;
    this.dayPart = day;
    string hour = StringTable2.GetString(1901452446);
    string minute = StringTable2.GetString(1901460726);
    string second = StringTable2.GetString(1901460705);
    // Time pieces are not put in order. Each is classified by its first character alone, and a
    // piece keeps any trailing text. For "h:mm tt", for example, the pieces are "h" and "mm tt",
    // so the minute token becomes "mm tt".
    string[] timeParts = culture.DateTimeFormat.ShortTimePattern.Split(culture.DateTimeFormat.TimeSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
    for (index = 0; index < timeParts.Length; ++index)
    {
      switch (timeParts[index][0])
      {
        case 'H':
        case 'h':
          hour = timeParts[index];
          continue;
        case 'M':
        case 'm':
          minute = timeParts[index];
          continue;
        case 'S':
        case 's':
          second = timeParts[index];
          continue;
        default:
          continue;
      }
    }
    this.hourPart = hour;
    this.minutePart = minute;
    this.secondPart = second;
  }

  internal CultureInfo GetCulture() => this.culture;

  public char GetDecimalSeparator() => this.decimalSeparator;

  public char GetGroupSeparator() => this.groupSeparator;

  public DateOrder GetDateOrder() => this.dateOrder;

  public char GetDateSeparator() => this.dateSeparator;

  public char GetTimeSeparator() => this.timeSeparator;

  /// <summary>
  /// The three date getters always return year, month and day in that fixed order, whatever the
  /// culture's order is. GetDateOrder reports the order separately.
  /// </summary>
  public string GetDatePart1() => this.yearPart;

  public string GetDatePart2() => this.monthPart;

  public string GetDatePart3() => this.dayPart;

  public string GetHourPart() => this.hourPart;

  public string GetMinutePart() => this.minutePart;

  public string GetSecondPart() => this.secondPart;
}
