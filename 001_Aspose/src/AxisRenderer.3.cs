/// <summary>
/// Static helpers for chart axes: choose a tick-label interval, decide label visibility and
/// rotation, compute label margins, format axis values and date serials, do calendar arithmetic on
/// serial numbers, and draw multi-level category labels and rotated text. Every axis helper reads
/// its data through the axis's container (ChartContext2) and the style returned by GetSortState.
/// DrawAxisLabels draws nothing; it needs TickValues already filled and writes LabelStartMargin and
/// LabelEndMargin back onto the axis. The text-drawing methods each save the graphics state,
/// translate and rotate about the label's anchor, draw, then restore it.
/// </summary>
internal struct AxisRenderer
{
	/// <summary>
	/// Derives a label step from the runs of blank category entries: the step is twice the shortest
	/// usable run plus one. It returns 1 when the axis has no labels, only one item, a blank-free
	/// start, or no usable gap.
	/// </summary>
	private static int ComputeTickInterval(SheetComponentSet axis)
	{
		float num = 0f;
		float num2 = 0f;
		ChartContext2 chart = axis.GetContainer();
		System.Collections.ArrayList arrayList;
		// Axis kind 0 reads the primary category items; any other kind reads the second category
		// items.
		if ((byte)axis.GetAxisKind() == 0)
		{
			arrayList = chart.GetCategoryData().GetCategoryItems();
			chart.GetCategoryData().BuildCategoryItems();
			if (!chart.GetCategoryData().HasCategoryLabels)
			{
				return 1;
			}
		}
		else
		{
			arrayList = chart.GetCategoryData().GetSecondCategoryItems();
			chart.GetCategoryData().BuildSecondCategoryItems();
			if (!chart.GetCategoryData().HasSecondCategoryLabels)
			{
				return 1;
			}
		}
		// With a single category there is nothing to skip, so every label is shown.
		if (arrayList.Count == 1)
		{
			return 1;
		}
		int num4 = 1;
		int result = int.MaxValue;
		num = 0f;
		num2 = 0f;
		bool flag = true;
		// num counts blanks before the first non-blank item and num2 counts blanks after it. Trace
		// ["A","","","B"]: i=0 sets num=100 and clears flag, two blanks make num2=2, and at "B"
		// 100 < 1 is false, so num2=1, num=1 and the step is round(1+1+1)=3.
		for (int i = 0; i < arrayList.Count; i++)
		{
			CategoryItem item = (CategoryItem)arrayList[i];
			if (item.GetValue() == null || item.GetValue().Equals(string.Empty))
			{
				if (flag)
				{
					num += 1f;
				}
				else
				{
					num2 += 1f;
				}
			}
			else if (flag)
			{
				// A non-blank first item has no leading run, so num is set to 100 to keep it from
				// limiting the later comparison.
				if (i == 0)
				{
					num = 100f;
				}
				// A non-blank item at i>0 always has leading blanks, so this exits only when num
				// is still zero.
				if (num <= 0f)
				{
					return 1;
				}
				flag = false;
			}
			else
			{
				if (i == arrayList.Count)
				{
					num2 = 100f;
				}
				// Takes the leading run when it is under half the current run, otherwise half the
				// current run; num then takes the same value, so the step below is 2*num2+1.
				num2 = ((!((double)num < (double)num2 / 2.0)) ? (num2 / 2f) : num);
				num = num2;
				num4 = DrawingUtils.RoundToInt(num + 1f + num2);
				if (num4 <= 1)
				{
					return 1;
				}
				if (num4 < result)
				{
					result = num4;
				}
			}
		}
		// int.MaxValue means no non-blank item followed the first one, so the default step of 1 is
		// used.
		if (result != int.MaxValue)
		{
			return result;
		}
		return 1;
	}

	/// <summary>
	/// Returns false for an invisible axis or label position 3. Otherwise returns true for axis
	/// kinds 1 and 3, for chart types 60 and 12, or when tick labels are not rotated, the angle is
	/// 0 and the chart type is neither 57 nor 59.
	/// </summary>
	internal static bool ShouldHideLabel(SheetComponentSet axis, ChartSeries series)
	{
		if (!axis.IsVisible() || axis.GetLabelPosition() == (LabelPosition)3)
		{
			return false;
		}
		if ((byte)axis.GetAxisKind() == 1 || (byte)axis.GetAxisKind() == 3 || series.GetChartType() == (ChartType2)60 || series.GetChartType() == (ChartType2)12)
		{
			return true;
		}
		if (!axis.IsTickLabelRotated() && axis.GetSortState().GetRotationAngle() == 0 && (series.GetChartType() != (ChartType2)57 && series.GetChartType() != (ChartType2)59))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only for visible category axes (kind 0 or 2) whose ShouldHideLabel result is false,
	/// with rotated tick labels at an angle other than 0, 90 or -90, and a chart type other than 57
	/// or 59.
	/// </summary>
	internal static bool ShouldRotateLabel(SheetComponentSet axis, ChartSeries series)
	{
		if (!axis.IsVisible() || axis.GetLabelPosition() == (LabelPosition)3)
		{
			return false;
		}
		if (ShouldHideLabel(axis, series))
		{
			return false;
		}
		if ((byte)axis.GetAxisKind() == 0 || axis.GetAxisKind() == (AxisKind5)2)
		{
			if (axis.IsTickLabelRotated() && series.GetChartType() != (ChartType2)57 && series.GetChartType() != (ChartType2)59 && System.Math.Abs(axis.GetSortState().GetRotationAngle()) != 90 && axis.GetSortState().GetRotationAngle() != 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the widest width and tallest height over all items, each taken on its own, so the
	/// two may come from different labels; an empty list gives 0x0.
	/// </summary>
	private static System.Drawing.Size MeasureLabelGroup(RenderContext context, System.Collections.IList items, int rotation, StyleFontColor style, System.Drawing.SizeF maxSize)
	{
		// maxSize is a struct passed by value, so the 4-unit widening stays local to this
		// measurement.
		maxSize.Width += 4f;
		ChartContext2 chart = style.GetWrapped().GetContainer();
		int num = 0;
		int num2 = 0;
		for (int j = 0; j < items.Count; j++)
		{
			CategoryItem item = (CategoryItem)items[j];
			string text = CellRenderer.FormatValue(style.GetWrapped().GetContainer().GetSettings(), item.GetValue(), item.GetNumberFormat(), item.GetIsLinkedToSource(), chart.IsDate1904());
			System.Drawing.Size result = TextMeasurer2.MeasureText(context, text, rotation, style.GetDrawingFont(), maxSize, (TextAlignment)1, (TextAlignment)1, chart.IsTextCompatible());
			if (result.Width > num)
			{
				num = result.Width;
			}
			if (result.Height > num2)
			{
				num2 = result.Height;
			}
		}
		return new System.Drawing.Size(num, num2);
	}

	/// <summary>
	/// Measures only the first and last tick labels and stores half their extent as margins, so end
	/// labels centred on the axis ends can fit.
	/// </summary>
	internal static void DrawAxisLabels(RenderContext context, SheetComponentSet axis, ChartSeries series, bool horizontal)
	{
		if (axis.GetLabelPosition() == (LabelPosition)3)
		{
			return;
		}
		ChartContext2 chart = axis.GetContainer();
		ChartBuilder builder = series.GetBuilders().GetAt(0);
		series.GetChartType();
		StyleFontColor style = axis.GetSortState();
		string text = ((builder != null) ? builder.GetNumberFormat() : string.Empty);
		// With no builder, the value is treated as linked to source.
		bool flag = builder?.GetIsLinkedToSource() ?? true;
		bool flag2 = false;
		if (style.GetIsEnabled() && builder != null)
		{
			flag2 = true;
		}
		int num = 0;
		int num2 = 0;
		for (int j = 0; j < axis.TickValues.Count; j++)
		{
			// Only the first and last ticks matter for margins; middle ticks are skipped.
			if (j != 0 && j != axis.TickValues.Count - 1)
			{
				continue;
			}
			string text2 = string.Empty;
			// Scales the tick by the display unit power; for example, tick 2.5 with power 3
			// becomes 2500 before formatting.
			double num3 = (double)axis.TickValues[j] * System.Math.Pow(10.0, axis.GetPivots().GetDisplayUnitPower());
			if (flag2)
			{
				if (axis.HasPercentFormat())
				{
					text = StringTable.GetString(-301414678);
				}
				text2 = CellRenderer.FormatValue(axis.GetContainer().GetSettings(), num3, text, flag, chart.IsDate1904());
			}
			else
			{
				text2 = FormatAxisValue(axis, num3);
			}
			System.Drawing.Size size = TextMeasurer2.MeasureText(axis.GetContainer().GetRenderContext(), text2, style.GetRotationAngle(), style.GetDrawingFont(), new System.Drawing.SizeF(axis.GetContainer().GetPlotArea().Bounds.Width, axis.GetContainer().GetPlotArea().Bounds.Height), (TextAlignment)1, (TextAlignment)1, chart.IsTextCompatible());
			// On a horizontal axis the first label's half width becomes the end margin and the
			// last label's becomes the start margin. On a vertical axis the first label's half
			// height becomes the start margin. Integer division truncates: 45 gives 22. A single
			// tick sets both margins from the same label.
			if (j == 0)
			{
				if (horizontal)
				{
					num2 = size.Width / 2;
				}
				else
				{
					num = size.Height / 2;
				}
			}
			if (j == axis.TickValues.Count - 1)
			{
				if (horizontal)
				{
					num = size.Width / 2;
				}
				else
				{
					num2 = size.Height / 2;
				}
			}
		}
		// A reversed axis puts its first tick at the other end, so the margins swap.
		if (axis.IsReversed())
		{
			int num4 = num;
			num = num2;
			num2 = num4;
		}
		axis.LabelStartMargin = num;
		axis.LabelEndMargin = num2;
	}

	internal static System.DateTime ToDateTime(double value, bool date1904)
	{
		return DrawingUtils.FromExcelDate(value, date1904);
	}

	/// <summary>
	/// The (int) cast truncates any fractional day, so a time of day is dropped from the serial.
	/// </summary>
	internal static int ToDateSerial(System.DateTime date, bool date1904)
	{
		return (int)DrawingUtils.ToExcelDate(date, date1904);
	}

	/// <summary>
	/// Date category axes parse the value as an integer serial and format it as a date. All other
	/// axes go through CellRenderer.FormatValue with the style's display text and overlay flag.
	/// </summary>
	internal static string FormatAxisValue(SheetComponentSet axis, object value)
	{
		StyleFontColor style = axis.GetSortState();
		string text = style.GetDisplayText();
		string text2 = string.Empty;
		ChartContext2 chart = axis.GetContainer();
		if ((byte)axis.GetAxisKind() == 0 || axis.GetAxisKind() == (AxisKind5)2)
		{
			if (axis.GetCategoryType() == (AxisKind)2)
			{
				// int.Parse of the value's text throws FormatException for non-integer text such
				// as "3.5".
				int num = int.Parse(value.ToString());
				bool date1904 = axis.GetContainer().IsDate1904();
				System.DateTime date = ToDateTime(num, date1904);
				// The first format call is a trial whose result is discarded; only a thrown
				// exception matters here, and it switches to the base-unit default format.
				if (text != string.Empty)
				{
					try
					{
						ValueFormatter.Format(axis.GetContainer().GetSettings(), date, text, chart.IsDate1904());
					}
					catch (System.Exception)
					{
						switch (axis.GetBaseUnit())
						{
						case (AxisScale)1:
							text = "d\\-mmmm\\-yy";
							break;
						case (AxisScale)2:
							text = "dd\\-mmm";
							break;
						default:
							text = "mmm\\-yy";
							break;
						}
					}
				}
				else
				{
					// With no display text, base unit 1 gives a day-month-year format, unit 2
					// gives day-month, and any other unit gives month-year; the backslashes make
					// the hyphens literal.
					switch (axis.GetBaseUnit())
					{
					case (AxisScale)1:
						text = "d\\-mmmm\\-yy";
						break;
					case (AxisScale)2:
						text = "dd\\-mmm";
						break;
					default:
						text = "mmm\\-yy";
						break;
					}
				}
				// Serial 60 is formatted from the raw value, not the converted DateTime. If a
				// day-bearing format then yields "29-Feb-00", that text is replaced.
				if (System.Convert.ToInt32(value) == 60)
				{
					text2 = ValueFormatter.Format(axis.GetContainer().GetSettings(), value, text);
					if (text.IndexOf('d') >= 0 && text2.IndexOf("29-Feb-00") >= 0)
					{
						text2 = text2.Replace("29-Feb-00", "27-Feb-00");
					}
				}
				else
				{
					text2 = ValueFormatter.Format(axis.GetContainer().GetSettings(), date, text, date1904);
				}
			}
			else
			{
				text2 = CellRenderer.FormatValue(axis.GetContainer().GetSettings(), value, text, style.GetIsOverlay(), chart.IsDate1904());
			}
		}
		else if (text != string.Empty)
		{
			text2 = CellRenderer.FormatValue(axis.GetContainer().GetSettings(), value, text, style.GetIsOverlay(), chart.IsDate1904());
		}
		else
		{
			text2 = CellRenderer.FormatValue(axis.GetContainer().GetSettings(), value, text, style.GetIsOverlay(), chart.IsDate1904());
		}
		return text2;
	}

	/// <summary>
	/// Counts whole units between two serials without regard to partial units: unit 1 gives the day
	/// difference, unit 2 gives calendar months ignoring the day (Jan 31 to Feb 1 gives 1), and any
	/// other unit gives calendar years.
	/// </summary>
	internal static int DateDifference(AxisScale unit, int value, int baseValue, bool date1904)
	{
		System.DateTime dateTime = ToDateTime(value, date1904);
		System.DateTime dateTime2 = ToDateTime(baseValue, date1904);
		int result;
		if (unit == (AxisScale)1)
		{
			result = value - baseValue;
		}
		else if (unit == (AxisScale)2)
		{
			result = (dateTime.Year - dateTime2.Year) * 12 + dateTime.Month - dateTime2.Month;
		}
		else
		{
			result = dateTime.Year - dateTime2.Year;
		}
		return result;
	}

	/// <summary>
	/// Like DateDifference, but rounds a partial trailing unit up.
	/// </summary>
	internal static int DateDifferenceExact(AxisScale unit, int value, int baseValue, bool date1904)
	{
		System.DateTime dateTime = ToDateTime(value, date1904);
		System.DateTime dateTime2 = ToDateTime(baseValue, date1904);
		int result;
		if (unit == (AxisScale)1)
		{
			result = value - baseValue;
		}
		else if (unit == (AxisScale)2)
		{
			result = (dateTime.Year - dateTime2.Year) * 12 + dateTime.Month - dateTime2.Month;
			// Jan 10 to Mar 15 gives 2 months plus 1 for the later day, so 3; Jan 15 to Mar 10
			// stays 2.
			if (dateTime.Day - dateTime2.Day > 0)
			{
				result++;
			}
		}
		else
		{
			result = dateTime.Year - dateTime2.Year;
			// Adds a year when the later date is further into its year: 2018-02-01 to 2020-03-01
			// gives 2+1=3.
			if (dateTime.Month - dateTime2.Month > 0 || (dateTime.Month == dateTime2.Month && dateTime.Day - dateTime2.Day > 0))
			{
				result++;
			}
		}
		return result;
	}

	/// <summary>
	/// Adds count units to a serial, with the unit limited by the base unit. Base 1 honours days,
	/// months or years. Base 2 honours months and treats any other unit as years. Any other base
	/// always adds years. DateTime.AddMonths clamps to the month's last day, so Jan 31 plus one
	/// month lands on Feb 28 or 29.
	/// </summary>
	internal static int AddDateUnits(AxisScale baseUnit, AxisScale unit, int count, int value, bool date1904)
	{
		System.DateTime dateTime = ToDateTime(value, date1904);
		System.DateTime result;
		if (baseUnit == (AxisScale)1)
		{
			if (unit == (AxisScale)1)
			{
				result = dateTime.AddDays(count);
			}
			else if (unit == (AxisScale)2)
			{
				result = dateTime.AddMonths(count);
			}
			else
			{
				result = dateTime.AddYears(count);
			}
		}
		else if (baseUnit == (AxisScale)2)
		{
			if (unit == (AxisScale)2)
			{
				result = dateTime.AddMonths(count);
			}
			else
			{
				result = dateTime.AddYears(count);
			}
		}
		else
		{
			result = dateTime.AddYears(count);
		}
		return ToDateSerial(result, date1904);
	}

	/// <summary>
	/// Snaps a serial back to the start of its unit: unit 1 returns it unchanged, unit 2 gives the
	/// first of its month, and any other unit gives January 1 of its year.
	/// </summary>
	internal static int StartOfDateUnit(AxisScale unit, int value, bool date1904)
	{
		if (unit == (AxisScale)1)
		{
			return value;
		}
		if (unit == (AxisScale)2)
		{
			System.DateTime dateTime = ToDateTime(value, date1904);
			System.DateTime time = new System.DateTime(dateTime.Year, dateTime.Month, 1);
			return ToDateSerial(time, date1904);
		}
		System.DateTime dateTime2 = ToDateTime(value, date1904);
		System.DateTime time2 = new System.DateTime(dateTime2.Year, 1, 1);
		return ToDateSerial(time2, date1904);
	}

	/// <summary>
	/// Counts leaves recursively; an item with null or empty children counts as 1. Children [leaf,
	/// node with 2 leaves] give 3.
	/// </summary>
	internal static int CountLeafItems(CategoryItem item)
	{
		int num = 0;
		if (item.GetChildren() == null || item.GetChildren().Count == 0)
		{
			return 1;
		}
		for (int i = 0; i < item.GetChildren().Count; i++)
		{
			CategoryItem child = (CategoryItem)(object)item.GetChildren()[i];
			num += CountLeafItems(child);
		}
		return num;
	}

	/// <summary>
	/// Counts steps down the first-child chain until GetChildren returns null, so an item with null
	/// children has depth 0. Each non-null child list on the way must be non-empty for the [0]
	/// index to work.
	/// </summary>
	private static int GetItemDepth(CategoryItem item)
	{
		int num = 0;
		while (item.GetChildren() != null)
		{
			num++;
			item = (CategoryItem)(object)item.GetChildren()[0];
		}
		return num;
	}

	/// <summary>
	/// Draws one row of labels per level, each centred over the span of its leaves, with vertical
	/// separator lines. Rows advance from top by the row's label height plus gap, downward or
	/// upward.
	/// </summary>
	private static void DrawBarGroups(RenderContext context, System.Collections.ArrayList[] levels, float start, float top, float gap, bool downward, SheetComponentSet axis, double unitWidth, StyleFontColor style, TextAlignment verticalAlignment, float lineStart, System.Drawing.Rectangle bounds, bool vertical)
	{
		float num = 0f;
		float num2 = top;
		int add = 0;
		ChartContext2 chart = axis.GetContainer();
		for (int j = 0; j < levels.Length; j++)
		{
			System.Collections.IList list = levels[j];
			System.Drawing.SizeF drawingSizeF = new System.Drawing.SizeF(0f, 0f);
			// Each label's measuring box is one item's share of the bounds along the axis and half
			// the bounds across it.
			if (vertical)
			{
				drawingSizeF.Height = (float)bounds.Height / (float)list.Count;
				drawingSizeF.Width = (float)bounds.Width * 0.5f;
			}
			else
			{
				drawingSizeF.Width = (float)bounds.Width / (float)list.Count;
				drawingSizeF.Height = (float)bounds.Height * 0.5f;
			}
			// add stays 0, so every level is measured and drawn unrotated, and all labels in the
			// row share the largest size.
			System.Drawing.Size size = MeasureLabelGroup(context, list, add, style, drawingSizeF);
			num = start;
			for (int k = 0; k < list.Count; k++)
			{
				CategoryItem item = (CategoryItem)list[k];
				string text = CellRenderer.FormatValue(axis.GetContainer().GetSettings(), item.GetValue(), item.GetNumberFormat(), item.GetIsLinkedToSource(), chart.IsDate1904());
				// An item's span is its leaf count times unitWidth. With unitWidth 20, 3 leaves
				// and start 100, the span is 60, and a 30-wide label lands at x = 100 + 30 - 15 =
				// 115.
				float num3 = (float)((double)CountLeafItems(item) * unitWidth);
				float num4;
				if (!axis.IsReversed())
				{
					num4 = num + num3 / 2f - size.Width / 2;
				}
				else
				{
					num4 = num - num3 / 2f - size.Width / 2;
				}
				// Downward rows hang from the current row line; upward rows sit with their bottom
				// on it.
				float num5 = (downward ? num2 : (num2 - (float)size.Height));
				DrawAlignedString(context, System.Drawing.Rectangle.Round(new System.Drawing.RectangleF(num4, num5, size.Width, size.Height)), text, add, style.GetDrawingFont(), style.GetFontColor(), (TextAlignment)1, verticalAlignment);
				LineDrawer.DrawLine(context, num, lineStart, num, num2, (LineStyle)axis.GetStyles());
				// Unless the tick label mark is 2, child boundaries are drawn from lineStart down
				// to the next row edge.
				if (axis.GetTickLabelMark() != (TickMarkType2)2)
				{
					float num6 = ((!downward) ? (num2 - (gap + (float)size.Height)) : (num2 + (gap + (float)size.Height)));
					DrawStackedBars(context, item.GetChildren(), num, lineStart, num6, downward, axis, unitWidth);
				}
				if (!axis.IsReversed())
				{
					num += num3;
				}
				else
				{
					num -= num3;
				}
			}
			// Closes the row with a line at the end of the last span.
			LineDrawer.DrawLine(context, num, lineStart, num, num2, (LineStyle)axis.GetStyles());
			if (downward)
			{
				num2 += gap + (float)size.Height;
			}
			else
			{
				num2 -= gap + (float)size.Height;
			}
		}
	}

	/// <summary>
	/// Draws a line at the end of each child's span, accumulating from start. Children with 1 and 2
	/// leaves, unitWidth 20 and start 100 give lines at 120 and 160, or 80 and 40 on a reversed
	/// axis.
	/// </summary>
	private static void DrawStackedBars(RenderContext context, System.Collections.Generic.List<CategoryLabel> items, float start, float lineStart, float lineEnd, bool downward, SheetComponentSet axis, double unitWidth)
	{
		float num = start;
		for (int j = 0; j < items.Count; j++)
		{
			float num2 = (float)((double)CountLeafItems((CategoryItem)(object)items[j]) * unitWidth);
			if (!axis.IsReversed())
			{
				num += num2;
			}
			else
			{
				num -= num2;
			}
			LineDrawer.DrawLine(context, num, lineStart, num, lineEnd, (LineStyle)axis.GetStyles());
		}
	}

	/// <summary>
	/// Returns the container's axis of the same kind: 0 primary category, 2 second category, 1
	/// primary value, 3 second value. Any other kind returns null.
	/// </summary>
	internal static SheetComponentSet SelectAxis(SheetComponentSet axis)
	{
		if ((byte)axis.GetAxisKind() == 0)
		{
			return axis.GetContainer().GetCategoryAxis();
		}
		if (axis.GetAxisKind() == (AxisKind5)2)
		{
			return axis.GetContainer().GetSecondCategoryAxis();
		}
		if ((byte)axis.GetAxisKind() == 1)
		{
			return axis.GetContainer().GetValueAxis();
		}
		if (axis.GetAxisKind() == (AxisKind5)3)
		{
			return axis.GetContainer().GetSecondValueAxis();
		}
		return null;
	}

	public static void DrawAlignedString(RenderContext context, System.Drawing.Rectangle bounds, string text, int rotation, System.Drawing.Font font, System.Drawing.Color color, TextAlignment horizontal, TextAlignment vertical)
	{
		DrawAlignedStringFormatted(context, bounds, text, rotation, font, color, horizontal, vertical, null);
	}

	/// <summary>
	/// Draws text centred in bounds, rotated about the centre of bounds by -rotation degrees. The
	/// graphics state is restored before the brush and format are disposed.
	/// </summary>
	public static void DrawAlignedStringFormatted(RenderContext context, System.Drawing.Rectangle bounds, string text, int rotation, System.Drawing.Font font, System.Drawing.Color color, TextAlignment horizontal, TextAlignment vertical, System.Drawing.StringFormat format)
	{
		// Copying the caller's format keeps the alignment changes below off the caller's object.
		System.Drawing.StringFormat stringFormat = ((format != null) ? new System.Drawing.StringFormat(format) : new System.Drawing.StringFormat());
		stringFormat.Alignment = TextMeasurer2.ToStringAlignment(horizontal);
		stringFormat.LineAlignment = TextMeasurer2.ToStringAlignment(vertical);
		System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(color);
		System.Drawing.Drawing2D.GraphicsState graphicsState = context.Save();
		// Abs lets -90 share the 90 case; the sign still reaches RotateTransform.
		switch (System.Math.Abs(rotation))
		{
		case 0:
			context.DrawString(text, font, brush, bounds, stringFormat);
			break;
		case 90:
		{
			context.TranslateTransform(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
			context.RotateTransform(-rotation);
			// After a quarter turn the layout box swaps width and height and is centred on the new
			// origin.
			System.Drawing.Rectangle layoutRectangle = new System.Drawing.Rectangle(-bounds.Height / 2, -bounds.Width / 2, bounds.Height, bounds.Width);
			context.DrawString(text, font, brush, layoutRectangle, stringFormat);
			break;
		}
		default:
		{
			// Other angles measure the text on one line, limited to the diagonal of bounds (100x40
			// gives about 107.7, passed as 107), then centre the measured box on the origin.
			double num = System.Math.Sqrt(System.Math.Pow(bounds.Width, 2.0) + System.Math.Pow(bounds.Height, 2.0));
			stringFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
			System.Drawing.SizeF sizeF = context.MeasureString3(text, font, (int)num, stringFormat);
			context.TranslateTransform(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
			context.RotateTransform(-rotation);
			System.Drawing.RectangleF layoutRectangle2 = new System.Drawing.RectangleF((0f - sizeF.Width) / 2f, (0f - sizeF.Height) / 2f, sizeF.Width, sizeF.Height);
			context.DrawString(text, font, brush, layoutRectangle2, stringFormat);
			break;
		}
		}
		// Restoring here undoes the translate and rotate, so later drawing on the context is
		// unaffected.
		context.RestoreState(graphicsState);
		brush.Dispose();
		stringFormat.Dispose();
	}

	public static void DrawAlignedStringInRect(RenderContext context, System.Drawing.RectangleF bounds, string text, int rotation, System.Drawing.Font font, System.Drawing.Color color, TextAlignment horizontal, TextAlignment vertical)
	{
		DrawTypographicString(context, System.Drawing.Rectangle.Round(bounds), text, rotation, font, color, horizontal, vertical);
	}

	public static void DrawTypographicString(RenderContext context, System.Drawing.Rectangle bounds, string text, int rotation, System.Drawing.Font font, System.Drawing.Color color, TextAlignment horizontal, TextAlignment vertical)
	{
		DrawTypographicStringFormatted(context, bounds, text, rotation, font, color, horizontal, vertical, null);
	}

	/// <summary>
	/// Same steps as DrawAlignedStringFormatted, but the format is always a fresh copy of
	/// GenericTypographic, and alignments come from TextLayout.
	/// </summary>
	public static void DrawTypographicStringFormatted(RenderContext context, System.Drawing.Rectangle bounds, string text, int rotation, System.Drawing.Font font, System.Drawing.Color color, TextAlignment horizontal, TextAlignment vertical, System.Drawing.StringFormat format)
	{
		System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
		stringFormat.Alignment = TextLayout.ToStringAlignment(horizontal);
		stringFormat.LineAlignment = TextLayout.ToStringAlignment(vertical);
		System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(color);
		System.Drawing.Drawing2D.GraphicsState graphicsState = context.Save();
		switch (System.Math.Abs(rotation))
		{
		case 0:
			context.DrawString(text, font, brush, bounds, stringFormat);
			break;
		case 90:
		{
			context.TranslateTransform(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
			context.RotateTransform(-rotation);
			bounds = new System.Drawing.Rectangle(-bounds.Height / 2, -bounds.Width / 2, bounds.Height, bounds.Width);
			context.DrawString(text, font, brush, bounds, stringFormat);
			break;
		}
		default:
		{
			double num = System.Math.Sqrt(System.Math.Pow(bounds.Width, 2.0) + System.Math.Pow(bounds.Height, 2.0));
			stringFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
			System.Drawing.SizeF sizeF = context.MeasureString3(text, font, (int)num, stringFormat);
			context.TranslateTransform(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
			context.RotateTransform(-rotation);
			System.Drawing.RectangleF layoutRectangle = new System.Drawing.RectangleF((0f - sizeF.Width) / 2f, (0f - sizeF.Height) / 2f, sizeF.Width, sizeF.Height);
			context.DrawString(text, font, brush, layoutRectangle, stringFormat);
			break;
		}
		}
		context.RestoreState(graphicsState);
		brush.Dispose();
		stringFormat.Dispose();
	}

	/// <summary>
	/// Draws a rotated label anchored at location, with the text trimmed so its rotated width fits
	/// maxSize.Width. position picks the side of the anchor where the text extends.
	/// </summary>
	internal static void DrawRotatedLabel(RenderContext context, string text, System.Drawing.PointF location, System.Drawing.SizeF maxSize, int rotation, System.Drawing.Font font, System.Drawing.Color color, AxisRef position)
	{
		System.Drawing.Drawing2D.GraphicsState graphicsState = context.Save();
		System.Drawing.Brush brush = new System.Drawing.SolidBrush(color);
		try
		{
			System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
			stringFormat.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// Converts |rotation| to radians; the sign only affects RotateTransform and side
			// choice below.
			double num = (double)System.Math.Abs(rotation) / 180.0 * System.Math.PI;
			System.Drawing.SizeF sizeF = context.MeasureString5(text, font, location, new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic));
			float num2 = (float)((double)sizeF.Width * System.Math.Cos(num) + (double)sizeF.Height * System.Math.Sin(num));
			float num3 = 0f;
			// Keeps the full width when the projected width fits; otherwise solves w*cos + h*sin =
			// maxWidth. For w=100, h=20 at 45 degrees the projection is about 84.9, so maxWidth 60
			// gives a width of about 64.9, and the text is trimmed with an ellipsis.
			num3 = ((!(num2 <= maxSize.Width)) ? ((float)(((double)maxSize.Width - (double)sizeF.Height * System.Math.Sin(num)) / System.Math.Cos(num))) : sizeF.Width);
			// num4 and num5 are half of 80% of the text height, projected by sin and cos; num6 is
			// a 10% height offset from the anchor.
			float num4 = (float)((double)sizeF.Height * 0.8 * System.Math.Sin(num)) / 2f;
			float num5 = (float)((double)sizeF.Height * 0.8 * System.Math.Cos(num)) / 2f;
			float num6 = sizeF.Height * 0.1f;
			context.TranslateTransform(location.X, location.Y);
			context.RotateTransform(-rotation);
			System.Drawing.RectangleF layoutRectangle = System.Drawing.RectangleF.Empty;
			// For MIN, positive angles right-align text ending at the anchor and shift left and
			// down; other angles left-align from the anchor. The box is then centred on the anchor
			// line.
			if (position == AxisRef.MIN)
			{
				if (rotation > 0)
				{
					layoutRectangle = new System.Drawing.RectangleF(-num3, 0f, num3, sizeF.Height);
					stringFormat.Alignment = System.Drawing.StringAlignment.Far;
					context.TranslateTransform(0f - num6, num5);
				}
				else
				{
					layoutRectangle = new System.Drawing.RectangleF(0f, 0f, num3, sizeF.Height);
					stringFormat.Alignment = System.Drawing.StringAlignment.Near;
					context.TranslateTransform(num6, num5);
				}
				layoutRectangle.Y -= sizeF.Height / 2f;
			}
			else if (position == AxisRef.MAX)
			{
				if (rotation < 0)
				{
					layoutRectangle = new System.Drawing.RectangleF(-num3, 0f, num3, sizeF.Height);
					stringFormat.Alignment = System.Drawing.StringAlignment.Far;
					context.TranslateTransform(0f - num6, 0f - num5);
				}
				else
				{
					layoutRectangle = new System.Drawing.RectangleF(0f, 0f, num3, sizeF.Height);
					stringFormat.Alignment = System.Drawing.StringAlignment.Near;
					context.TranslateTransform(num6, 0f - num5);
				}
				layoutRectangle.Y -= sizeF.Height / 2f;
			}
			else if (position == AxisRef.HIGH)
			{
				layoutRectangle = new System.Drawing.RectangleF(0f - num3, (0f - sizeF.Height) / 2f, num3, sizeF.Height);
				stringFormat.Alignment = System.Drawing.StringAlignment.Far;
				context.TranslateTransform(0f - num4, 0f);
			}
			else
			{
				layoutRectangle = new System.Drawing.RectangleF(0f, (0f - sizeF.Height) / 2f, num3, sizeF.Height);
				stringFormat.Alignment = System.Drawing.StringAlignment.Near;
				context.TranslateTransform(num4, 0f);
			}
			layoutRectangle.Height += 3f;
			context.DrawString(text, font, brush, layoutRectangle, stringFormat);
		}
		finally
		{
			brush.Dispose();
		}
		context.RestoreState(graphicsState);
	}

	/// <summary>
	/// Changes only charts with a non-empty plot area and negative elevation; the value and series
	/// axes are changed, and the category axis is only read.
	/// </summary>
	internal static void ResetHiddenSeries(ChartContext2 chart)
	{
		if (chart.GetPlotArea().IsEmpty())
		{
			return;
		}
		bool flag = false;
		// The category axis counts as crossing at its minimum only when the cross value equals the
		// minimum exactly.
		if (chart.GetCategoryAxis().GetCrossValue() == chart.GetCategoryAxis().GetMinValue())
		{
			flag = true;
		}
		if (chart.GetElevation() >= 0)
		{
			return;
		}
		// Crossing at the minimum sets label position 3 on the value and series axes and hides
		// both. Otherwise only label position 1 on the value axis is changed, to 3 on both axes,
		// and visibility is left alone.
		if (flag)
		{
			chart.GetValueAxis().SetLabelPosition((LabelPosition)3);
			chart.GetSeriesAxis().SetLabelPosition((LabelPosition)3);
			chart.GetValueAxis().SetVisible(false);
			chart.GetSeriesAxis().SetVisible(false);
		}
		else if (chart.GetValueAxis().GetLabelPosition() == (LabelPosition)1)
		{
			chart.GetValueAxis().SetLabelPosition((LabelPosition)3);
			chart.GetSeriesAxis().SetLabelPosition((LabelPosition)3);
		}
	}
}
