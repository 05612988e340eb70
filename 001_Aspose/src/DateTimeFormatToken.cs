/*
 * Formats a single date or time component of a DateTime into a StringBuilder as part of a number
 * format. The unit set at construction picks which component is read. The duration flag decides
 * padding and whether the year is written in full. An optional digit formatter maps the digits as
 * they are written. Under an alternate calendar the component is read through NumericFormatter
 * instead of the DateTime properties.
 */
using System;
using System.Text;

/// <summary>
/// 表示时间单位格式类。
/// </summary>
internal sealed class DateTimeFormatToken : DateFormatBase
{
	#region Fields

	private readonly RecordFlag _unit;
	private readonly bool _bDuration;
	private readonly DigitFormatter _bzCulture;

	#endregion

	#region Constructors and Destructors

	internal DateTimeFormatToken(CellRecord p, string b, string len, RecordFlag unit, bool isDuration)
		: base(p, b, len) {
		this._unit = unit;
		this._bDuration = isDuration;
		// A context that uses native digits gets the numeral formatter; otherwise the context's
		// digit formatter is used. The code also handles a null formatter by appending plain
		// digits.
		this._bzCulture = (!p.GetFormatContext().UsesNativeDigits()) ? p.GetFormatContext().GetDigitFormatter() : ChineseNumeralFormatter.Create(p.GetFormatContext());
	}

	internal DateTimeFormatToken(CellRecord culture, FormatContext2 p, string b, string len, RecordFlag unit, bool isDuration)
		: base(culture, p, b, len) {
		this._unit = unit;
		this._bDuration = isDuration;
		// These two constructors skip the numeral formatter for a duration year, so that year
		// keeps the context's own digits.
		this._bzCulture = ((!isDuration || unit != RecordFlag.Year) && p.UsesNativeDigits())
			? ChineseNumeralFormatter.Create(p)
			: p.GetDigitFormatter();
	}

	internal DateTimeFormatToken(FormatContext2 culture, int p, string b, string len, RecordFlag unit, bool isDuration)
		: base(culture, p, b, len) {
		this._unit = unit;
		this._bDuration = isDuration;
		this._bzCulture = ((!isDuration || unit != RecordFlag.Year) && culture.UsesNativeDigits())
			? ChineseNumeralFormatter.Create(culture)
			: culture.GetDigitFormatter();
	}

	#endregion

	#region Methods

	/// <summary>This function change to build string by char.</summary>
	/// <param name="p">The format context.</param>
	/// <param name="val">As date time.</param>
	/// <param name="b">As double.</param>
	/// <param name="len">The output builder.</param>
	protected override void AppendFormatted(FormatContext p, DateTime val, double b, StringBuilder len)
	{
		// For years the flag means full length; for every other unit it means pad to two digits.
		bool bool1 = _bDuration;
		int int1;
		switch (_unit) {
			case RecordFlag.Year:
				if (FormatInfo.IsAlternateCalendar()) {
					int1 = NumericFormatter.GetYear(val);
				} else {
					int1 = val.Year;
					// The 1899 adjustments work together: 31 December 1899 renders as year 1900,
					// month 1, day 0.
					if (int1 == 1899) {
						int1 = 1900;
					}
					int lCID = FormatInfo.GetLanguageId();
					if (lCID == 0) {
						lCID = FormatInfo.GetLocale().GetCulture().LCID;
					}
					// Locale IDs 30 and 1054 add 543 to the year, so 2024 prints as 2567.
					if (lCID == 30 || lCID == 1054) {
						int1 += 543;
					}
				}
				if (bool1) {
					if (_bzCulture != null) {
						_bzCulture.FormatTo(NumberFormatter.FormatInt(int1), len);
					} else {
						len.Append(NumberFormatter.FormatInt(int1));
					}
					return;
				} else {
					// A short year keeps its last two digits and is padded, so 2005 prints as 05.
					int1 %= 100;
					bool1 = true;
				}
				break;
				
			case RecordFlag.Month:
				if (FormatInfo.IsAlternateCalendar()) {
					int1 = NumericFormatter.GetMonth(val);
				} else {
					int1 = val.Month;
					if (int1 == 12 && val.Year == 1899) {
						int1 = 1;
					}
				}
				break;
				
			case RecordFlag.Era:
				len.Append(NumericFormatter.FormatEra(val));
				return;
				
			case RecordFlag.EraYear:
				len.Append(NumericFormatter.FormatEraYear(val));
				return;
				
			case RecordFlag.Day:
				if (FormatInfo.IsAlternateCalendar()) {
					int1 = NumericFormatter.GetDay(val);
				} else {
					int1 = val.Day;
					if (int1 == 31 && val.Year == 1899) {
						int1 = 0;
					}
				}
				break;
				
			case RecordFlag.Hour:
				if (FormatInfo.IsAlternateCalendar()) {
					int1 = NumericFormatter.GetHour(val);
				} else {
					int1 = val.Hour;
					// With an AM/PM part the hour becomes 12-hour: 13 becomes 1, 0 becomes 12, and
					// 12 stays 12.
					if (HasUnit(RecordFlag.AmPm)) {
						if (int1 > 12) {
							int1 -= 12;
						} else if (int1 == 0) {
							int1 = 12;
						}
					}
				}
				break;
				
			case RecordFlag.Minute:
				if (FormatInfo.IsAlternateCalendar()) {
					int1 = NumericFormatter.GetMinute(val);
				} else {
					int1 = val.Minute;
				}
				break;
				
			case RecordFlag.Second:
				if (FormatInfo.IsAlternateCalendar()) {
					int1 = NumericFormatter.GetSecond(val);
				} else {
					int1 = val.Second;
				}
				break;
				
			default:
				int1 = 0;
				break;
		}
		
		if (_bzCulture != null) {
			// Zero is written as one mapped zero digit, or as two when padding.
			if (int1 == 0) {
				char char2 = _bzCulture.MapDigit('0');
				len.Append(char2);
				if (bool1) {
					len.Append(char2);
				}
				return;
			}

			// When padding, a single digit gets a mapped leading zero, so 7 becomes 07 in the
			// target digits.
			if (bool1 && int1 < 10) {
				char char1 = _bzCulture.MapDigit('0');
				len.Append(char1);
			}

			_bzCulture.FormatTo(NumberFormatter.FormatInt(int1), len);
		} else {
			if (bool1 && int1 < 10) {
				len.Append('0');
			}

			len.Append(NumberFormatter.FormatInt(int1));
		}
	}

	#endregion
}
