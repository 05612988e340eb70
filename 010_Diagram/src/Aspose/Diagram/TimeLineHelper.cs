/*
 * Wraps one timeline shape. Its public properties forward to a TimeLineProperties bound to the
 * same shape, so reads and writes go to that shape's user and property cells. RefreshTimeLine
 * brings the child shapes in line with the stored period, then calls AddIntermediateMarkers, which
 * picks a day, week, month, quarter or year generator from TimeScale. Each generator walks
 * boundary dates strictly between start and finish and calls AddMarker. AddMarker maps the date to
 * an x position and builds the child through CreateMarkerShape. Marker IDs start just above the
 * children's current highest ID and are passed along from one AddMarker call to the next.
 */
using System;
using System.Diagnostics;
using System.Drawing;
namespace Aspose.Diagram
{
	public class TimeLineHelper
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Shape shape;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private TimeLineProperties properties;

		public TimeLineHelper(Shape shape)
		{
			if (shape == null)
			{
				DiagramErrors.ThrowDiagramError(StringTable.GetString2(-231383640));
			}
			this.shape = shape;
			// Both objects work on this same shape, so a value set through either one can be read
			// through the other.
			this.properties = new TimeLineProperties(shape);
		}

		public DateTime FiscalStart
		{
			get
			{
				return this.properties.FiscalStart;
			}
			set
			{
				this.properties.FiscalStart = value;
			}
		}

		public DateTime TimePeriodStart
		{
			get
			{
				return this.properties.TimePeriodStart;
			}
			set
			{
				this.properties.TimePeriodStart = value;
			}
		}

		public DateTime TimePeriodFinish
		{
			get
			{
				return this.properties.TimePeriodFinish;
			}
			set
			{
				this.properties.TimePeriodFinish = value;
			}
		}

		public int TimeScale
		{
			get
			{
				return this.properties.TimeScale;
			}
			set
			{
				this.properties.TimeScale = value;
			}
		}

		public int ArrowHead
		{
			get
			{
				return this.properties.ArrowHead;
			}
			set
			{
				this.properties.ArrowHead = value;
			}
		}

		public int BeginWeek
		{
			get
			{
				return this.properties.BeginWeek;
			}
			set
			{
				this.properties.BeginWeek = value;
			}
		}

		public int TimeLineType
		{
			get
			{
				return this.properties.TimeLineType;
			}
			set
			{
				this.properties.TimeLineType = value;
			}
		}

		public bool IsDisplayBE
		{
			get
			{
				return this.properties.IsDisplayBE;
			}
			set
			{
				this.properties.IsDisplayBE = value;
			}
		}

		public bool IsDisplayIntm
		{
			get
			{
				return this.properties.IsDisplayIntm;
			}
			set
			{
				this.properties.IsDisplayIntm = value;
			}
		}

		public bool IsDisplayIntmDates
		{
			get
			{
				return this.properties.IsDisplayIntmDates;
			}
			set
			{
				this.properties.IsDisplayIntmDates = value;
			}
		}

		public bool IsAutoUpdate
		{
			get
			{
				return this.properties.IsAutoUpdate;
			}
			set
			{
				this.properties.IsAutoUpdate = value;
			}
		}

		public int DateFormatForIntm
		{
			get
			{
				return this.properties.DateFormatForIntm;
			}
			set
			{
				this.properties.DateFormatForIntm = value;
			}
		}

		public string DateFormatStringForIntm
		{
			get
			{
				return this.properties.DateFormatStringForIntm;
			}
			set
			{
				this.properties.DateFormatStringForIntm = value;
			}
		}

		public int DateFormatForBE
		{
			get
			{
				return this.properties.DateFormatForBE;
			}
			set
			{
				this.properties.DateFormatForBE = value;
			}
		}

		public string DateFormatStringForBE
		{
			get
			{
				return this.properties.DateFormatStringForBE;
			}
			set
			{
				this.properties.DateFormatStringForBE = value;
			}
		}

		/// <summary>
		/// Static pass-throughs that let callers use the serial-date conversion without a
		/// TimeLineProperties instance. For ToSerialDate, f true counts days from 1904-01-01 and
		/// false uses the 1900-based numbering.
		/// </summary>
		public static string GetDoubleStringFromDateTime(DateTime dateTime)
		{
			return TimeLineProperties.GetDoubleStringFromDateTime(dateTime);
		}

		internal static double ToSerialDate(DateTime e, bool f)
		{
			return TimeLineProperties.ToSerialDate(e, f);
		}

		/// <summary>
		/// Nothing changes when either end is unset or the period is empty or reversed. An unset
		/// end is DateTime.MinValue, which is what GetDateValue returns for a missing cell.
		/// </summary>
		public void RefreshTimeLine()
		{
			DateTime timePeriodStart = this.properties.TimePeriodStart;
			DateTime timePeriodFinish = this.properties.TimePeriodFinish;
			Shape shape;
			if (timePeriodStart == DateTime.MinValue || timePeriodFinish == DateTime.MinValue || timePeriodFinish <= timePeriodStart)
			{
				return;
			}
			ShapeCollection shapes = this.shape.Shapes;
			// The loop walks backward so that RemoveAt only shifts children that have already been
			// visited.
			for (int i = shapes.Count - 1; i >= 0; i--)
			{
				shape = shapes[i];
				// A child pinned at x 0 is the start marker, and one pinned exactly at the
				// parent's width is the finish marker. Each is given a date field only when it has
				// none, so existing fields keep their values.
				if (shape.XForm.PinX.Value == 0)
				{
					if (shape.Fields.Count == 0)
					{
						TimeLineHelper.AddDateField(shape, timePeriodStart);
					}
				}
				else if (shape.XForm.PinX.Value == this.shape.XForm.Width.Value)
				{
					if (shape.Fields.Count == 0)
					{
						TimeLineHelper.AddDateField(shape, timePeriodFinish);
					}
				}
				else if (shape.MasterShape == null && TimeLineHelper.IsIntermediateMarker(shape))
				{
					shapes.RemoveAt(i);
				}
				else if (shape.Fields.Count == 1)
				{
					// A child with one field is kept when its serial lies in the inclusive range
					// or the field is empty (serial -1). Otherwise a child without a master is
					// removed, and one with a master is only flagged through MarkDeleted.
					double num = TimeLineHelper.GetFieldSerial(shape.Fields[0]);
					if (num >= 0 && !TimeLineHelper.IsInRange(num, timePeriodStart, timePeriodFinish))
					{
						if (shape.MasterShape == null)
						{
							shapes.RemoveAt(i);
						}
						else
						{
							TimeLineHelper.MarkDeleted(shape);
						}
					}
				}
				else if (shape.MasterShape != null && shape.MasterShape.Fields.Count == 1)
				{
					double num2 = TimeLineHelper.GetFieldSerial(shape.MasterShape.Fields[0]);
					if (num2 >= 0 && !TimeLineHelper.IsInRange(num2, timePeriodStart, timePeriodFinish))
					{
						TimeLineHelper.MarkDeleted(shape);
					}
				}
			}
			// This runs after the sweep, so new markers are not tested or removed in the same
			// refresh.
			this.AddIntermediateMarkers();
		}

		/// <summary>
		/// TimeScale 3 to 7 select day, week, month, quarter and year markers. The values 0, 1 and
		/// 2, and any other value, add nothing.
		/// </summary>
		private void AddIntermediateMarkers()
		{
			switch (this.properties.TimeScale)
			{
			default:
				return;
			case 3:
				this.AddDayMarkers();
				return;
			case 4:
				this.AddWeekMarkers();
				return;
			case 5:
				this.AddMonthMarkers();
				return;
			case 6:
				this.AddQuarterMarkers();
				return;
			case 7:
				this.AddYearMarkers();
				break;
			case 0:
			case 1:
			case 2:
				break;
			}
		}

		/// <summary>
		/// Places a marker by linear interpolation of serial dates across the parent's width. With
		/// width 10, start serial 100 and finish 200, a date with serial 150 gets x 5. Here f and i
		/// are the start and finish serials and v is the ID to assign; the returned v + 1 is the
		/// next free ID. RefreshTimeLine only gets here when finish is after start, so i - f is
		/// positive.
		/// </summary>
		private long AddMarker(DateTime e, double f, double i, long v)
		{
			double num = TimeLineProperties.ToSerialDate(e, false);
			double num2 = this.shape.XForm.Width.Value * (num - f) / (i - f);
			Shape shape = this.CreateMarkerShape(e, num2, v);
			this.shape.Shapes.Add(shape);
			return v + 1L;
		}

		/// <summary>
		/// Builds one marker child: pinned at x f, centred vertically and as tall as the parent. It
		/// gets fill and text styling, a move/line/arc geometry, two user cells, and a date field
		/// shown through its text.
		/// </summary>
		private Shape CreateMarkerShape(DateTime e, double f, long i)
		{
			Shape shape = new Shape(this.shape.Shapes.GetDocument());
			shape.Type = TypeValue.Shape;
			shape.ID = i;
			shape.XForm.PinX.Value = f;
			shape.XForm.PinY.Value = this.shape.XForm.Height.Value / 2.0;
			shape.XForm.Width.Value = 0.9815834753923611;
			shape.XForm.Height.Value = this.shape.XForm.Height.Value;
			// LocPinX is half the width, and the path's x coordinates below equal that same
			// half-width, so the path runs through the pin point.
			shape.XForm.LocPinX.Value = shape.XForm.Width.Value / 2.0;
			shape.XForm.LocPinY.Value = this.shape.XForm.Height.Value / 2.0;
			shape.XForm.Angle.Value = 0.0;
			shape.XForm.FlipX.Value = BOOL.False;
			shape.XForm.FlipY.Value = BOOL.False;
			shape.XForm.ResizeMode.Value = ResizeModeValue.UseGroupSetting;
			shape.TextXForm.TxtPinX.Value = shape.XForm.Width.Value / 2.0;
			shape.TextXForm.TxtPinY.Value = -0.1480282179090712;
			shape.Fill.FillForegnd.Value = StringTable.GetString2(-231428995);
			shape.Fill.FillBkgnd.Value = StringTable.GetString2(-231423664);
			shape.Fill.FillPattern.Value = 1;
			shape.Fill.ShdwForegnd.Value = StringTable.GetString2(-231423664);
			shape.Fill.ShdwBkgnd.Value = StringTable.GetString2(-231428995);
			shape.Fill.ShdwPattern.Value = 0;
			shape.Fill.FillForegndTrans.Value = 1.0;
			shape.Fill.FillBkgndTrans.Value = 1.0;
			shape.Fill.ShdwForegndTrans.Value = 0.0;
			shape.Fill.ShdwBkgndTrans.Value = 0.0;
			shape.Fill.ShapeShdwType.Value = ShapeShdwTypeValue.UsePage;
			shape.Fill.ShapeShdwOffsetX.Value = 0.0;
			shape.Fill.ShapeShdwOffsetY.Value = 0.0;
			shape.Fill.ShapeShdwObliqueAngle.Value = 0.0;
			shape.Fill.ShapeShdwScaleFactor.Value = 1.0;
			Char new_Char = new Char(shape.GetDocument());
			shape.Chars.Add(new_Char);
			new_Char.Font.Value = 4;
			new_Char.Color.Value = StringTable.GetString2(-231423664);
			new_Char.Size.Value = 0.1388888888888889;
			Geom geom = new Geom();
			geom.NoFill.Value = BOOL.Undefined;
			geom.NoLine.Value = BOOL.Undefined;
			geom.NoShow.Value = BOOL.Undefined;
			geom.NoSnap.Value = BOOL.Undefined;
			geom.IX = 0;
			shape.Geoms.Add(geom);
			MoveTo moveTo = new MoveTo();
			moveTo.IX = 1;
			moveTo.X.Value = 0.4907917376961806;
			moveTo.Y.Value = 0.0;
			geom.CoordinateCol.Add(moveTo);
			LineTo lineTo = new LineTo();
			lineTo.IX = 2;
			lineTo.X.Value = 0.4907917376961806;
			lineTo.Y.Value = 0.0;
			geom.CoordinateCol.Add(lineTo);
			EllipticalArcTo ellipticalArcTo = new EllipticalArcTo();
			ellipticalArcTo.IX = 3;
			ellipticalArcTo.X.Value = 0.4907917376961806;
			ellipticalArcTo.Y.Value = 0.381;
			ellipticalArcTo.A.Value = 0.5860417376961806;
			ellipticalArcTo.B.Value = 0.1905;
			ellipticalArcTo.C.Value = 1.5707963267949;
			ellipticalArcTo.D.Value = 2.0;
			geom.CoordinateCol.Add(ellipticalArcTo);
			User user = new User(shape.GetDocument());
			user.Name = StringTable.GetString2(-231283527);
			user.Value.Val = StringTable.GetString2(-231429528);
			shape.Users.Add(user);
			// The name of this second user cell is the one IsIntermediateMarker checks, which lets
			// a later RefreshTimeLine recognise this shape as a marker.
			User user2 = new User(shape.GetDocument());
			user2.Name = StringTable.GetString2(-231283574);
			user2.Value.Val = StringTable.GetString2(-231419467);
			shape.Users.Add(user2);
			Field field = new Field();
			field.IX = 0;
			// The field formula embeds the parent's ID. The display format comes from the parent's
			// user cell that DateFormatStringForIntm reads, with a fixed fallback when the parent
			// has none.
			field.Format.Ufev.F = StringTable.GetString2(-231414072) + this.shape.ID + StringTable.GetString2(-231283561);
			string text = this.GetUserValue(StringTable.GetString2(-231283841));
			field.Format.Val = ((text == null) ? StringTable.GetString2(-231283895) : text);
			// The value is the 1900-based serial date text.
			field.Value.Val = TimeLineProperties.GetDoubleStringFromDateTime(e);
			shape.Fields.Add(field);
			// Links the shape's text to the field at index 0 added just above.
			Fld fld = new Fld(0, shape);
			shape.Text.Value.Add(fld);
			return shape;
		}

		/// <summary>
		/// Spans over 60 days get no day markers. Otherwise there is one marker per midnight date
		/// after the start and before the finish. For start 2024-01-30 and finish 2024-02-02: day
		/// 31 gives 2024-01-31; day 32 exceeds January's 31 and rolls to 2024-02-01; 2024-02-02
		/// then fails the check and the loop breaks.
		/// </summary>
		private void AddDayMarkers()
		{
			if ((this.properties.TimePeriodFinish - this.properties.TimePeriodStart).Days > 60)
			{
				return;
			}
			double num = TimeLineProperties.ToSerialDate(this.properties.TimePeriodStart, false);
			double num2 = TimeLineProperties.ToSerialDate(this.properties.TimePeriodFinish, false);
			// IDs continue from the highest existing child ID.
			long num3 = this.shape.Shapes.GetMaxId() + 1L;
			int month = this.properties.TimePeriodStart.Month;
			int year = this.properties.TimePeriodStart.Year;
			int num4 = this.properties.TimePeriodStart.Day;
			DateTime dateTime = this.properties.TimePeriodStart;
			while (dateTime < this.properties.TimePeriodFinish)
			{
				// The month length comes from the current date, so the counter rolls over on the
				// right day, including day 29 in a leap February.
				int day = TimeLineHelper.GetMonthEnd(dateTime).Day;
				num4++;
				if (num4 > day)
				{
					num4 = 1;
					month++;
					if (month > 12)
					{
						month = 1;
						year++;
					}
					dateTime = new DateTime(year, month, 1);
				}
				else
				{
					dateTime = new DateTime(year, month, num4);
				}
				// The date is checked again after advancing, because the loop test ran on the
				// previous date.
				if (!(dateTime < this.properties.TimePeriodFinish))
				{
					break;
				}
				num3 = this.AddMarker(dateTime, num, num2, num3);
			}
		}

		/// <summary>
		/// Last day of e's month: take the first of the month, add one month and subtract one day.
		/// Any date in February 2024 gives 2024-02-29.
		/// </summary>
		private static DateTime GetMonthEnd(DateTime e)
		{
			DateTime dateTime = new DateTime(e.Year, e.Month, 1);
			DateTime result = dateTime.AddMonths(1).AddDays(-1.0);
			return result;
		}

		/// <summary>
		/// Returns the next date strictly after startDate whose DayOfWeek equals weekStart, always
		/// 1 to 7 days later, with the time of day kept. A Wednesday (3) with weekStart 0 gives 0 -
		/// 3 + 7 = 4 days later. A Sunday with weekStart 0 gives 7 days later. With weekStart 5, a
		/// Wednesday gives 2 days later.
		/// </summary>
		public static DateTime GetWeekEnd(DateTime startDate, int weekStart)
		{
			int num = (int)startDate.DayOfWeek;
			if (num > weekStart)
			{
				return startDate.AddDays((double)(weekStart - num + 7));
			}
			if (num >= weekStart)
			{
				return startDate.AddDays(7.0);
			}
			return startDate.AddDays((double)(weekStart - num));
		}

		/// <summary>
		/// Spans over 450 days get no week markers. Otherwise there is one marker per Sunday
		/// strictly between start and finish, since GetWeekEnd is called with 0 here.
		/// </summary>
		private void AddWeekMarkers()
		{
			if ((this.properties.TimePeriodFinish - this.properties.TimePeriodStart).Days > 450)
			{
				return;
			}
			double num = TimeLineProperties.ToSerialDate(this.properties.TimePeriodStart, false);
			double num2 = TimeLineProperties.ToSerialDate(this.properties.TimePeriodFinish, false);
			long num3 = this.shape.Shapes.GetMaxId() + 1L;
			for (DateTime weekEnd = TimeLineHelper.GetWeekEnd(this.properties.TimePeriodStart, 0); weekEnd < this.properties.TimePeriodFinish; weekEnd = TimeLineHelper.GetWeekEnd(weekEnd, 0))
			{
				num3 = this.AddMarker(weekEnd, num, num2, num3);
			}
		}

		/// <summary>
		/// Markers fall on the start's day of the month in each following quarter month (4, 7, 10,
		/// 1), clamped to that month's length; there is no span limit. Start 2024-01-31 gives
		/// 2024-04-30, 2024-07-31, 2024-10-31, 2025-01-31, and so on. Each date is rebuilt from the
		/// original day, so a clamp does not carry into later months.
		/// </summary>
		private void AddQuarterMarkers()
		{
			double num = TimeLineProperties.ToSerialDate(this.properties.TimePeriodStart, false);
			double num2 = TimeLineProperties.ToSerialDate(this.properties.TimePeriodFinish, false);
			long num3 = this.shape.Shapes.GetMaxId() + 1L;
			int year = this.properties.TimePeriodStart.Year;
			int month = TimeLineHelper.GetNextQuarterMonth(this.properties.TimePeriodStart.Month);
			// Only the fourth quarter maps to month 1, which falls in the next year.
			if (month == 1)
			{
				year++;
			}
			DateTime dateTime = new DateTime(year, month, Math.Min(this.properties.TimePeriodStart.Day, DateTime.DaysInMonth(year, month)));
			while (dateTime < this.properties.TimePeriodFinish)
			{
				num3 = this.AddMarker(dateTime, num, num2, num3);
				// Stepping from month 10 gives 13, which rolls to January of the next year.
				month += 3;
				if (month > 12)
				{
					month = 1;
					year++;
				}
				dateTime = new DateTime(year, month, Math.Min(this.properties.TimePeriodStart.Day, DateTime.DaysInMonth(year, month)));
			}
		}

		/// <summary>
		/// One marker on the first of each month after the start month and before the finish; there
		/// is no span limit. For 2024-11-15 to 2025-02-10 this gives Dec 1, Jan 1 and Feb 1.
		/// </summary>
		private void AddMonthMarkers()
		{
			double num = TimeLineProperties.ToSerialDate(this.properties.TimePeriodStart, false);
			double num2 = TimeLineProperties.ToSerialDate(this.properties.TimePeriodFinish, false);
			long num3 = this.shape.Shapes.GetMaxId() + 1L;
			int month = this.properties.TimePeriodStart.Month;
			int year = this.properties.TimePeriodStart.Year;
			DateTime dateTime = this.properties.TimePeriodStart;
			while (dateTime < this.properties.TimePeriodFinish)
			{
				month++;
				if (month > 12)
				{
					month = 1;
					year++;
				}
				dateTime = new DateTime(year, month, 1);
				if (!(dateTime < this.properties.TimePeriodFinish))
				{
					break;
				}
				num3 = this.AddMarker(dateTime, num, num2, num3);
			}
		}

		/// <summary>
		/// One marker on January 1 of each year after the start year, up to but not including the
		/// finish.
		/// </summary>
		private void AddYearMarkers()
		{
			double num = TimeLineProperties.ToSerialDate(this.properties.TimePeriodStart, false);
			double num2 = TimeLineProperties.ToSerialDate(this.properties.TimePeriodFinish, false);
			long num3 = this.shape.Shapes.GetMaxId() + 1L;
			for (DateTime dateTime = new DateTime(this.properties.TimePeriodStart.Year + 1, 1, 1); dateTime < this.properties.TimePeriodFinish; dateTime = dateTime.AddYears(1))
			{
				num3 = this.AddMarker(dateTime, num, num2, num3);
			}
		}

		/// <summary>
		/// Returns the first month of the following quarter. Month 1 is returned for the fourth
		/// quarter. Months outside 1 to 12 count as the first quarter and give 4.
		/// </summary>
		private static int GetNextQuarterMonth(int e)
		{
			int num = TimeLineHelper.GetQuarter(e);
			if (num == 1)
			{
				return 4;
			}
			if (num == 2)
			{
				return 7;
			}
			if (num == 3)
			{
				return 10;
			}
			return 1;
		}

		/// <summary>
		/// Months outside 1 to 12 fall through to quarter 1.
		/// </summary>
		private static int GetQuarter(int e)
		{
			if (e >= 1 && e <= 3)
			{
				return 1;
			}
			if (e >= 4 && e <= 6)
			{
				return 2;
			}
			if (e >= 7 && e <= 9)
			{
				return 3;
			}
			if (e >= 10 && e <= 12)
			{
				return 4;
			}
			return 1;
		}

		/// <summary>
		/// Reads a user cell of the timeline shape itself, not of a marker. Returns null when the
		/// cell is missing.
		/// </summary>
		private string GetUserValue(string e)
		{
			User user = this.shape.Users.GetUser(e);
			if (user != null)
			{
				return user.Value.Val;
			}
			return null;
		}

		/// <summary>
		/// Adds a field whose only set value is the serial date text. It is used to give the end
		/// markers a date.
		/// </summary>
		private static void AddDateField(Shape e, DateTime f)
		{
			Field field = new Field();
			field.Value.Val = TimeLineProperties.GetDoubleStringFromDateTime(f);
			e.Fields.Add(field);
		}

		/// <summary>
		/// Returns -1 for a missing or empty value, so callers can skip fields with no date.
		/// </summary>
		private static double GetFieldSerial(Field e)
		{
			string val = e.Value.Val;
			if (val == null || val.Length == 0)
			{
				return -1.0;
			}
			return ValueFormatter.ParseDoubleOrZero(val);
		}

		/// <summary>
		/// Inclusive at both ends, compared in 1900-based serial days.
		/// </summary>
		private static bool IsInRange(double e, DateTime f, DateTime i)
		{
			double num = TimeLineProperties.ToSerialDate(f, false);
			double num2 = TimeLineProperties.ToSerialDate(i, false);
			return e >= num && e <= num2;
		}

		/// <summary>
		/// A shape counts as an intermediate marker if it has the user cell that CreateMarkerShape
		/// adds second. It also counts if it has exactly one field whose format formula contains
		/// the name of the parent's intermediate date-format user cell.
		/// </summary>
		private static bool IsIntermediateMarker(Shape e)
		{
			if (e.Users.GetUser(StringTable.GetString2(-231283574)) != null)
			{
				return true;
			}
			if (e.Fields.Count != 1)
			{
				return false;
			}
			string f = e.Fields[0].Format.Ufev.F;
			return f != null && f.IndexOf(StringTable.GetString2(-231283841)) >= 0;
		}

		/// <summary>
		/// Shapes with a master are flagged rather than removed: Del is set and the ID becomes
		/// 4294967295.
		/// </summary>
		private static void MarkDeleted(Shape e)
		{
			e.Del = BOOL.True;
			e.ID = 4294967295L;
		}
	}
}
