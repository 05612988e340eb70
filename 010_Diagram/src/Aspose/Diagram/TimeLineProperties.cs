/*
 * Reads and writes timeline settings stored in one shape's user cells, and also copies the period
 * dates into its property cells. Dates are kept as serial day numbers, converted by ToSerialDate
 * and FromSerialDate and written as invariant-culture text. Setters create a missing user cell on
 * first write through AddUser, while getters report a missing cell as null, 0, false or
 * DateTime.MinValue. Date and format setters also give newly created cells a unit and, for
 * formats, a prompt formula.
 */
using System;
using System.Diagnostics;
using System.Globalization;
namespace Aspose.Diagram
{
	public class TimeLineProperties
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Shape shape;

		public TimeLineProperties(Shape shape)
		{
			if (shape == null)
			{
				DiagramErrors.ThrowDiagramError(StringTable.GetString2(-231383640));
			}
			this.shape = shape;
		}

		/// <summary>
		/// Dates up to 1900-03-01 count from 1899-12-31 and later ones from 1899-12-30, so serial
		/// 60 is never produced: 1900-02-28 is 59 and 1900-03-01 is 61. The 1904 epoch serves the f
		/// = true mode.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly DateTime LotusLeapEpoch = new DateTime(1900, 3, 1);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly DateTime Mac1904Epoch = new DateTime(1904, 1, 1);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly DateTime Epoch1899 = new DateTime(1899, 12, 30);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly DateTime Epoch1899Alt = new DateTime(1899, 12, 31);

		/// <summary>
		/// Reads the user cell first and falls back to the property of the same name; writes update
		/// both.
		/// </summary>
		public DateTime TimePeriodStart
		{
			get
			{
				return this.GetDateValue(StringTable.GetString2(-231283884), StringTable.GetString2(-231283884));
			}
			set
			{
				this.SetDateValue(StringTable.GetString2(-231283884), StringTable.GetString2(-231283884), value);
			}
		}

		public DateTime TimePeriodFinish
		{
			get
			{
				return this.GetDateValue(StringTable.GetString2(-231283929), StringTable.GetString2(-231283929));
			}
			set
			{
				this.SetDateValue(StringTable.GetString2(-231283929), StringTable.GetString2(-231283929), value);
			}
		}

		/// <summary>
		/// Reads the first user cell and falls back to a second one, returning 0 when neither
		/// exists. The setter always writes the first cell but updates the second only if it
		/// already exists.
		/// </summary>
		public int TimeScale
		{
			get
			{
				string text = this.GetUserValue(StringTable.GetString2(-231283920));
				if (text == null)
				{
					text = this.GetUserValue(StringTable.GetString2(-231283965));
				}
				if (text == null)
				{
					return 0;
				}
				return ValueFormatter.ParseIntStrict(text);
			}
			set
			{
				this.SetUserValue(StringTable.GetString2(-231283920), ValueFormatter.FormatIntInvariant(value));
				User user = this.GetUser(StringTable.GetString2(-231283965));
				if (user != null)
				{
					user.Value.Val = ValueFormatter.FormatIntInvariant(value);
				}
			}
		}

		/// <summary>
		/// Stored only in a user cell, with no property fallback. The setter ignores dates that
		/// ToSerialDate turns into a negative serial.
		/// </summary>
		public DateTime FiscalStart
		{
			get
			{
				string text = this.GetUserValue(StringTable.GetString2(-231283733));
				if (text != null)
				{
					return TimeLineProperties.FromSerialDate(ValueFormatter.ParseDoubleOrZero(text), false);
				}
				return DateTime.MinValue;
			}
			set
			{
				double num = TimeLineProperties.ToSerialDate(value, false);
				if (num < 0.0)
				{
					return;
				}
				this.SetDateUserValue(StringTable.GetString2(-231283733), GetDoubleStringFromDateTime(value));
			}
		}

		public int ArrowHead
		{
			get
			{
				return this.GetIntValue(StringTable.GetString2(-231283728));
			}
			set
			{
				this.SetUserValue(StringTable.GetString2(-231283728), ValueFormatter.FormatIntInvariant(value));
			}
		}

		public int BeginWeek
		{
			get
			{
				return this.GetIntValue(StringTable.GetString2(-231283773));
			}
			set
			{
				this.SetUserValue(StringTable.GetString2(-231283773), ValueFormatter.FormatIntInvariant(value));
			}
		}

		public int TimeLineType
		{
			get
			{
				return this.GetIntValue(StringTable.GetString2(-231283794));
			}
			set
			{
				this.SetUserValue(StringTable.GetString2(-231283794), ValueFormatter.FormatIntInvariant(value));
			}
		}

		public bool IsDisplayBE
		{
			get
			{
				return this.GetBoolValue(StringTable.GetString2(-231283778));
			}
			set
			{
				this.SetUserValue(StringTable.GetString2(-231283778), value ? StringTable.GetString2(-231419467) : StringTable.GetString2(-231417702));
			}
		}

		public bool IsDisplayIntm
		{
			get
			{
				return this.GetBoolValue(StringTable.GetString2(-231283831));
			}
			set
			{
				this.SetUserValue(StringTable.GetString2(-231283831), value ? StringTable.GetString2(-231419467) : StringTable.GetString2(-231417702));
			}
		}

		public bool IsDisplayIntmDates
		{
			get
			{
				return this.GetBoolValue(StringTable.GetString2(-231283818));
			}
			set
			{
				this.SetUserValue(StringTable.GetString2(-231283818), value ? StringTable.GetString2(-231419467) : StringTable.GetString2(-231417702));
			}
		}

		public bool IsAutoUpdate
		{
			get
			{
				return this.GetBoolValue(StringTable.GetString2(-231384007));
			}
			set
			{
				this.SetUserValue(StringTable.GetString2(-231384007), value ? StringTable.GetString2(-231419467) : StringTable.GetString2(-231417702));
			}
		}

		/// <summary>
		/// The index getter maps the stored format string back to an index through DateFormatter.
		/// The setter writes the format string to one cell and its formula to a second cell.
		/// </summary>
		public int DateFormatForIntm
		{
			get
			{
				return DateFormatter.GetFormatIndex(this.GetUserValue(StringTable.GetString2(-231283841)));
			}
			set
			{
				this.SetDateFormat(StringTable.GetString2(-231283841), StringTable.GetString2(-231284104), null, value);
			}
		}

		public string DateFormatStringForIntm
		{
			get
			{
				return this.GetUserValue(StringTable.GetString2(-231283841));
			}
			set
			{
				this.SetDateFormatString(StringTable.GetString2(-231283841), null, value);
			}
		}

		/// <summary>
		/// The BE setters also copy the format onto the Format of the property that TimePeriodStart
		/// uses, when that property exists.
		/// </summary>
		public int DateFormatForBE
		{
			get
			{
				return DateFormatter.GetFormatIndex(this.GetUserValue(StringTable.GetString2(-231284150)));
			}
			set
			{
				this.SetDateFormat(StringTable.GetString2(-231284150), StringTable.GetString2(-231284134), StringTable.GetString2(-231283884), value);
			}
		}

		public string DateFormatStringForBE
		{
			get
			{
				return this.GetUserValue(StringTable.GetString2(-231284150));
			}
			set
			{
				this.SetDateFormatString(StringTable.GetString2(-231284150), StringTable.GetString2(-231283884), value);
			}
		}

		public Shape Shape
		{
			get
			{
				return this.shape;
			}
		}

		/// <summary>
		/// With f true, returns days since 1904-01-01. Otherwise uses the 1900-based count, so
		/// 2000-01-01 gives 36526. Dates before the chosen epoch return -1, which the setters treat
		/// as a value not to store.
		/// </summary>
		internal static double ToSerialDate(DateTime e, bool f)
		{
			if (f)
			{
				TimeSpan timeSpan = e - TimeLineProperties.Mac1904Epoch;
				double totalDays = timeSpan.TotalDays;
				if (totalDays < 0.0)
				{
					return -1.0;
				}
				return totalDays;
			}
			else
			{
				TimeSpan timeSpan = DateTime.MaxValue - e;
				if (timeSpan.TotalDays < 0.0)
				{
					return -1.0;
				}
				timeSpan = e - TimeLineProperties.LotusLeapEpoch;
				if (timeSpan.TotalDays > 0.0)
				{
					timeSpan = e - TimeLineProperties.Epoch1899;
				}
				else
				{
					timeSpan = e - TimeLineProperties.Epoch1899Alt;
				}
				if (timeSpan.TotalDays < 0.0)
				{
					return -1.0;
				}
				double num = timeSpan.TotalDays;
				// Days up to this date were counted from 1899-12-31, which gives 60 for
				// 1900-03-01. Adding 1 skips serial 60, so the count joins the later 1899-12-30
				// scale at 61.
				if (e.Year == 1900 && e.Month == 3 && e.Day == 1)
				{
					num += 1.0;
				}
				return num;
			}
		}

		/// <summary>
		/// Serials up to 59 count from 1899-12-31 and larger ones from 1899-12-30, so 61 is
		/// 1900-03-01 and 60 also lands on 1900-02-28. Negative input gives DateTime.MinValue, the
		/// unset value that RefreshTimeLine checks.
		/// </summary>
		internal static DateTime FromSerialDate(double e, bool f)
		{
			if (e >= 0.0)
			{
				if (f)
				{
					DateTime dateTime = TimeLineProperties.Mac1904Epoch;
					DateTime result = dateTime.AddDays(e);
					return result;
				}
				if (e <= 59.0)
				{
					DateTime dateTime = TimeLineProperties.Epoch1899Alt;
					DateTime result = dateTime.AddDays(e);
					return result;
				}
				DateTime dateTime2 = TimeLineProperties.Epoch1899;
				DateTime result2 = dateTime2.AddDays(e);
				return result2;
				}
			return DateTime.MinValue;
		}

		/// <summary>
		/// Invariant culture keeps the decimal point the same whatever the current locale is. A
		/// date before the epoch yields "-1".
		/// </summary>
		public static string GetDoubleStringFromDateTime(DateTime dateTime)
		{
			return TimeLineProperties.ToSerialDate(dateTime, false).ToString(CultureInfo.InvariantCulture);
		}

		private User GetUser(string e)
		{
			return this.shape.Users.GetUser(e);
		}

		private string GetUserValue(string e)
		{
			User user = this.GetUser(e);
			if (user != null)
			{
				return user.Value.Val;
			}
			return null;
		}

		/// <summary>
		/// Appends a new user cell with only its name set; callers fill in the value.
		/// </summary>
		private User AddUser(string e)
		{
			User user = new User(this.shape.GetDocument());
			user.Name = e;
			this.shape.Users.Add(user);
			return user;
		}

		/// <summary>
		/// Updates the existing cell or creates one; no unit is set on a new cell.
		/// </summary>
		private void SetUserValue(string e, string f)
		{
			User user = this.GetUser(e);
			if (user == null)
			{
				user = this.AddUser(e);
			}
			user.Value.Val = f;
		}

		private Prop GetProp(string e)
		{
			return this.shape.Props.GetProp(e);
		}

		private string GetPropValue(string e)
		{
			Prop prop = this.GetProp(e);
			if (prop != null)
			{
				return prop.Value.Val;
			}
			return null;
		}

		/// <summary>
		/// Returns 0 for a missing cell; present text goes through ParseIntStrict.
		/// </summary>
		private int GetIntValue(string e)
		{
			string text = this.GetUserValue(e);
			if (text != null)
			{
				return ValueFormatter.ParseIntStrict(text);
			}
			return 0;
		}

		/// <summary>
		/// True only when the stored text equals one particular table string; a missing cell gives
		/// false.
		/// </summary>
		private bool GetBoolValue(string e)
		{
			string text = this.GetUserValue(e);
			return text != null && text.Equals(StringTable.GetString2(-231417702));
		}

		/// <summary>
		/// Tries user cell e first, then property f. When both are missing it returns
		/// DateTime.MinValue.
		/// </summary>
		private DateTime GetDateValue(string e, string f)
		{
			string text = this.GetUserValue(e);
			if (text == null)
			{
				text = this.GetPropValue(f);
			}
			if (text != null)
			{
				return TimeLineProperties.FromSerialDate(ValueFormatter.ParseDoubleOrZero(text), false);
			}
			return DateTime.MinValue;
		}

		/// <summary>
		/// Dates before the epoch are silently ignored. The user cell is written through
		/// SetDateUserValue, and the property is created when absent and given the same serial
		/// text.
		/// </summary>
		private void SetDateValue(string e, string f, DateTime i)
		{
			double num = TimeLineProperties.ToSerialDate(i, false);
			if (num < 0.0)
			{
				return;
			}
			string text = GetDoubleStringFromDateTime(i);
			this.SetDateUserValue(e, text);
			Prop prop = this.GetProp(f);
			if (prop == null)
			{
				prop = new Prop(this.shape.GetDocument());
				prop.Name = f;
				this.shape.Props.Add(prop);
			}
			prop.Value.Val = text;
		}

		/// <summary>
		/// Only a newly created cell gets the DATE unit; an existing cell keeps its unit.
		/// </summary>
		private void SetDateUserValue(string e, string f)
		{
			User user = this.GetUser(e);
			if (user == null)
			{
				user = this.AddUser(e);
				user.Value.Ufev.Unit = MeasureConst.DATE;
			}
			user.Value.Val = f;
		}

		/// <summary>
		/// An index whose format string is empty changes nothing. Otherwise cell e gets the format
		/// string and cell f the formula string. Property i, when given and present, gets the
		/// format on its Format; a missing property is not created.
		/// </summary>
		private void SetDateFormat(string e, string f, string i, int v)
		{
			string text = DateFormatter.GetFormatString(v);
			string text2 = DateFormatter.GetFormulaString(v);
			if (text.Length == 0)
			{
				return;
			}
			User user = this.GetUser(e);
			if (user == null)
			{
				user = this.AddUser(e);
				user.Value.Ufev.Unit = MeasureConst.STR;
				user.Prompt.Ufe.F = StringTable.GetString2(-231421910);
			}
			user.Value.Val = text;
			this.SetUserValue(f, text2);
			if (i != null)
			{
				Prop prop = this.GetProp(i);
				if (prop != null)
				{
					prop.Format.Value = text;
				}
			}
		}

		/// <summary>
		/// Wraps the raw text i between two table strings before storing it. A new cell gets the
		/// STR unit and a prompt formula, as in SetDateFormat.
		/// </summary>
		private void SetDateFormatString(string e, string f, string i)
		{
			string val = StringTable.GetString2(-231365241) + i + StringTable.GetString2(-231365224);
			User user = this.GetUser(e);
			if (user == null)
			{
				user = this.AddUser(e);
				user.Value.Ufev.Unit = MeasureConst.STR;
				user.Prompt.Ufe.F = StringTable.GetString2(-231421910);
			}
			user.Value.Val = val;
			if (f != null)
			{
				Prop prop = this.GetProp(f);
				if (prop != null)
				{
					prop.Format.Value = val;
				}
			}
		}
	}
}
