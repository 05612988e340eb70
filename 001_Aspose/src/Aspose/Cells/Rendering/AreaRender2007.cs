/*
 * Resolves and paints the fill of one chart element (chart area, plot area, floor, walls, up and
 * down bars, data points and others) for the 2007-style chart renderer. The constructor starts the
 * area as Automatic with empty colors, and SetAuto later turns automatic formatting into concrete
 * theme colors or a gradient, chosen by parent type and the chart's StyleIndex. The _isAuto flag
 * stops SetAuto from resolving more than once. GetBrush and PaintSoftEdge call SetAuto before
 * choosing a color, and every Paint overload ends in one method that fills a path on the chart's
 * graphics and then releases the brush. For data points, IsUsingBgColor swaps in the background
 * color for negative bar or column values when inversion applies.
 */
using Aspose.Cells.Charts;

namespace Aspose.Cells.Rendering
{
	internal class AreaRender2007 : AreaRender
	{
		/// <summary>
		/// Owning chart renderer; it supplies the themes, style index, source chart and the
		/// graphics target used when painting.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private ChartRender2007 _chart;

		private AreaParentTypeChart _areaParentType;

		/// <summary>
		/// For ChartPoint areas this must be a ChartPointRender2007, because IsUsingBgColor casts
		/// it without a check.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private object _parent;

		/// <summary>
		/// SetAuto clears this after it resolves colors, so automatic colors are computed at most
		/// once; Copy carries the flag over.
		/// </summary>
		private bool _isAuto = true;

		internal ChartRender2007 Chart => _chart;

		internal AreaParentTypeChart AreaParentType => _areaParentType;

		/// <summary>
		/// Colors stay empty and formatting stays Automatic until SetAuto runs on the first brush
		/// request.
		/// </summary>
		internal AreaRender2007(ChartRender2007 chart, object parent, AreaParentTypeChart areaParentType)
		{
			_chart = chart;
			_parent = parent;
			_areaParentType = areaParentType;
			_foregroundColor = System.Drawing.Color.Empty;
			_backgroundColor = System.Drawing.Color.Empty;
			_formatting = FormattingTypeChart.Automatic;
		}

		/// <summary>
		/// Automatic areas take the color outright. Explicitly formatted areas that are not
		/// customized only have their placeholder color slots replaced, so fixed colors survive.
		/// Customized areas ignore the call.
		/// </summary>
		internal override void SetAutomaticForegroundColor(System.Drawing.Color color)
		{
			if (_formatting == FormattingTypeChart.Automatic)
			{
				ForegroundColor = color;
			}
			else if (!IsCustomized)
			{
				SetPlaceHolderColor(color);
			}
		}

		internal bool IsAutomatic()
		{
			return _formatting == FormattingTypeChart.Automatic;
		}

		/// <summary>
		/// Only Solid, Pattern and Gradient formatting are handled; any other formatting leaves the
		/// area unchanged.
		/// </summary>
		private void SetPlaceHolderColor(System.Drawing.Color color)
		{
			if (_formatting == FormattingTypeChart.Solid)
			{
				// The solid foreground is replaced only when its internal color entry is marked as
				// a placeholder.
				FillTypeInternalColor foregroundColorInternal = ForegroundColorInternal;
				if (foregroundColorInternal != null && foregroundColorInternal.ColorIsPhClr)
				{
					ForegroundColor = color;
				}
				return;
			}
			if (_formatting == FormattingTypeChart.Pattern)
			{
				System.Drawing.Color backgroundColor = FillFormatInternal.PatternBrush.BackgroundColor;
				bool colorChanged = false;
				if (FillFormatInternal.PatternBackgroundColorInternalColor != null && FillFormatInternal.PatternBackgroundColorInternalColor.ColorIsPhClr)
				{
					// GetInernalColor derives each placeholder slot's color from the given color
					// and that slot's internal color entry; non-placeholder slots keep the brush's
					// current color.
					backgroundColor = ChartUtil.GetInernalColor(Chart.SourceChart, color, FillFormatInternal.PatternBackgroundColorInternalColor);
					colorChanged = true;
				}
				System.Drawing.Color foregroundColor = FillFormatInternal.PatternBrush.ForegroundColor;
				if (FillFormatInternal.PatternForegroundColorInternalColor != null && FillFormatInternal.PatternForegroundColorInternalColor.ColorIsPhClr)
				{
					foregroundColor = ChartUtil.GetInernalColor(Chart.SourceChart, color, FillFormatInternal.PatternForegroundColorInternalColor);
					colorChanged = true;
				}
				// Without format overrides, the pattern is rebuilt with the existing hatch style,
				// and only when a slot changed. With format overrides, the area switches to Solid
				// formatting instead.
				if (Chart.SourceChart.FmtOvrs == null)
				{
					if (colorChanged)
					{
						FillFormatInternal.SetPattern(foregroundColor, backgroundColor, FillFormatInternal.PatternBrush.HatchStyle);
					}
				}
				else
				{
					_formatting = FormattingTypeChart.Solid;
				}
				return;
			}
			if (_formatting == FormattingTypeChart.Gradient)
			{
				GradientFillChart gradientFillInernal = FillFormatInternal.GradientFillInernal;
				GradientStopCollectionChart gradientStopsInternal = gradientFillInernal.GradientStopsInternal;
				// Each gradient stop whose color is a placeholder is recomputed in place; the
				// other stops keep their colors.
				for (int i = 0; i < gradientStopsInternal.Count; i++)
				{
					GradientStopChart internalGradientStop = gradientStopsInternal.GetInternalGradientStop(i);
					if (internalGradientStop.ColorInternalColor != null && internalGradientStop.ColorInternalColor.ColorIsPhClr)
					{
						internalGradientStop.Color = ChartUtil.GetInernalColor(Chart.SourceChart, color, internalGradientStop.ColorInternalColor);
					}
				}
			}
		}

		/// <summary>
		/// Runs only while formatting is Automatic and _isAuto is still set. Every color chosen
		/// here is forced to full opacity with FromArgb(255, ...). Parent types without a case,
		/// such as ChartPoint or Axis, keep their empty colors but still clear _isAuto.
		/// </summary>
		internal void SetAuto()
		{
			if (_formatting != FormattingTypeChart.Automatic || !_isAuto)
			{
				return;
			}
			// dk1 is read once and reused as the base color by several branches below.
			System.Drawing.Color schemeColor = _chart.Themes.ThemeColors.GetSchemeColor("dk1");
			switch (_areaParentType)
			{
			case AreaParentTypeChart.ChartArea:
				// A gradient chart-area fill in the chart style takes precedence over the style
				// index and switches the area to Gradient formatting.
				if (_chart.SourceChart.ChartStyle.ChartArea.Area.FillFormat.FillType == Aspose.Cells.Drawing.FillType.Gradient)
				{
					Chart2DHelperChart2007.ToGradientFill(_chart, _chart.SourceChart.ChartStyle.ChartArea.Area.FillFormat.GradientFill, FillFormatInternal.GradientFill);
					_formatting = FormattingTypeChart.Gradient;
				}
				else if (_chart.StyleIndex <= 32)
				{
					// Style indexes up to 32 take bg1, 33 to 40 take lt1, and higher ones take
					// dk1; for example, StyleIndex 35 gives an opaque lt1.
					_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("bg1");
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else if (_chart.StyleIndex <= 40)
				{
					_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("lt1");
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else
				{
					_foregroundColor = schemeColor;
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				break;
			case AreaParentTypeChart.PlotArea:
			{
				// Pie and doughnut family, including exploded, 3D and pie-of-pie or bar-of-pie
				// variants.
				bool isPieOrDoughnut = _chart.Type == ChartTypeChart.Pie || _chart.Type == ChartTypeChart.Pie3D || _chart.Type == ChartTypeChart.Pie3DExploded || _chart.Type == ChartTypeChart.PieBar || _chart.Type == ChartTypeChart.PieExploded || _chart.Type == ChartTypeChart.PiePie || _chart.Type == ChartTypeChart.Doughnut || _chart.Type == ChartTypeChart.DoughnutExploded;
				// 3D, pie and doughnut charts get no plot-area fill (formatting None). Other
				// charts share the floor and walls rules with isPlotArea set.
				if (_chart.Is3DChart() || isPieOrDoughnut)
				{
					_formatting = FormattingTypeChart.None;
				}
				else
				{
					SetFloorAndWalls(true);
				}
				break;
			}
			case AreaParentTypeChart.Floor:
			case AreaParentTypeChart.Walls:
				SetFloorAndWalls(false);
				break;
			case AreaParentTypeChart.UpBar:
				// Style indexes 1, 9, 17, 25 and 41 give dk1 tinted by 0.25. Indexes 2, 10, 18 and
				// 26 give dk1 tinted by 0.05.
				if (_chart.StyleIndex == 1 || _chart.StyleIndex == 9 || _chart.StyleIndex == 17 || _chart.StyleIndex == 25 || _chart.StyleIndex == 41)
				{
					_foregroundColor = _chart.Themes.ThemeColors.ConvertTint(schemeColor, 0.25);
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else if (_chart.StyleIndex == 2 || _chart.StyleIndex == 10 || _chart.StyleIndex == 18 || _chart.StyleIndex == 26)
				{
					_foregroundColor = _chart.Themes.ThemeColors.ConvertTint(schemeColor, 0.05);
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else if (_chart.StyleIndex <= 8)
				{
					// Subtracting 2 maps styles 3 to 8 onto accent1 to accent6; for example,
					// StyleIndex 5 gives accent3 tinted by 0.25. Later groups subtract 10, 18, 26
					// and 42, so each block of eight styles repeats the same accent order.
					int accentIndex = _chart.StyleIndex - 2;
					_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("accent" + accentIndex);
					_foregroundColor = _chart.Themes.ThemeColors.ConvertTint(_foregroundColor, 0.25);
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else if (_chart.StyleIndex <= 16)
				{
					int accentIndex = _chart.StyleIndex - 10;
					_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("accent" + accentIndex);
					_foregroundColor = _chart.Themes.ThemeColors.ConvertTint(_foregroundColor, 0.25);
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else if (_chart.StyleIndex <= 24)
				{
					int accentIndex = _chart.StyleIndex - 18;
					_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("accent" + accentIndex);
					_foregroundColor = _chart.Themes.ThemeColors.ConvertTint(_foregroundColor, 0.25);
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else if (_chart.StyleIndex <= 32)
				{
					int accentIndex = _chart.StyleIndex - 26;
					_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("accent" + accentIndex);
					_foregroundColor = _chart.Themes.ThemeColors.ConvertTint(_foregroundColor, 0.25);
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else if (_chart.StyleIndex <= 40 || _chart.StyleIndex == 42)
				{
					// Styles 33 to 40 and style 42 use plain lt1.
					_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("lt1");
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else if (_chart.StyleIndex <= 48)
				{
					// Styles 43 to 48 map to accent1 to accent6. Styles above 48 leave the
					// foreground color unchanged.
					int accentIndex = _chart.StyleIndex - 42;
					_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("accent" + accentIndex);
					_foregroundColor = _chart.Themes.ThemeColors.ConvertTint(_foregroundColor, 0.25);
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				break;
			case AreaParentTypeChart.DownBar:
				// Mirrors the up-bar rules but darker. The dk1 tints are 0.85 and 0.95, accents
				// use ConvertShade instead of ConvertTint, and styles 33 and 34 join the dk1
				// groups. Styles 35 to 40 map to accents by subtracting 34, and style 42 takes dk1
				// itself.
				if (_chart.StyleIndex == 1 || _chart.StyleIndex == 9 || _chart.StyleIndex == 17 || _chart.StyleIndex == 25 || _chart.StyleIndex == 33 || _chart.StyleIndex == 41)
				{
					_foregroundColor = _chart.Themes.ThemeColors.ConvertTint(schemeColor, 0.85);
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else if (_chart.StyleIndex == 2 || _chart.StyleIndex == 10 || _chart.StyleIndex == 18 || _chart.StyleIndex == 26 || _chart.StyleIndex == 34)
				{
					_foregroundColor = _chart.Themes.ThemeColors.ConvertTint(schemeColor, 0.95);
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else if (_chart.StyleIndex <= 8)
				{
					int accentIndex = _chart.StyleIndex - 2;
					_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("accent" + accentIndex);
					_foregroundColor = _chart.Themes.ThemeColors.ConvertShade(_foregroundColor, 0.25);
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else if (_chart.StyleIndex <= 16)
				{
					int accentIndex = _chart.StyleIndex - 10;
					_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("accent" + accentIndex);
					_foregroundColor = _chart.Themes.ThemeColors.ConvertShade(_foregroundColor, 0.25);
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else if (_chart.StyleIndex <= 24)
				{
					int accentIndex = _chart.StyleIndex - 18;
					_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("accent" + accentIndex);
					_foregroundColor = _chart.Themes.ThemeColors.ConvertShade(_foregroundColor, 0.25);
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else if (_chart.StyleIndex <= 32)
				{
					int accentIndex = _chart.StyleIndex - 26;
					_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("accent" + accentIndex);
					_foregroundColor = _chart.Themes.ThemeColors.ConvertShade(_foregroundColor, 0.25);
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else if (_chart.StyleIndex <= 40)
				{
					int accentIndex = _chart.StyleIndex - 34;
					_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("accent" + accentIndex);
					_foregroundColor = _chart.Themes.ThemeColors.ConvertShade(_foregroundColor, 0.25);
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else if (_chart.StyleIndex == 42)
				{
					_foregroundColor = schemeColor;
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				else if (_chart.StyleIndex <= 48)
				{
					int accentIndex = _chart.StyleIndex - 42;
					_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("accent" + accentIndex);
					_foregroundColor = _chart.Themes.ThemeColors.ConvertShade(_foregroundColor, 0.25);
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
				}
				break;
			}
			// Clearing the flag after any resolved parent type stops later GetBrush or
			// PaintSoftEdge calls from recomputing and overwriting the colors.
			_isAuto = false;
		}

		/// <summary>
		/// The gradient check reads the chart-area fill from the chart style, not a separate floor
		/// or wall style. For styles up to 32, only the plot area gets bg1, while floor and walls
		/// keep their current color.
		/// </summary>
		private void SetFloorAndWalls(bool isPlotArea)
		{
			if (_chart.SourceChart.ChartStyle.ChartArea.Area.FillFormat.FillType == Aspose.Cells.Drawing.FillType.Gradient)
			{
				Chart2DHelperChart2007.ToGradientFill(_chart, _chart.SourceChart.ChartStyle.ChartArea.Area.FillFormat.GradientFill, FillFormatInternal.GradientFill);
				_formatting = FormattingTypeChart.Gradient;
				return;
			}
			if (_chart.StyleIndex <= 32)
			{
				if (isPlotArea)
				{
					_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("bg1");
					_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
					return;
				}
			}
			else if (_chart.StyleIndex <= 34)
			{
				// Styles 33 and 34 use dk1 tinted by 0.2.
				_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("dk1");
				_foregroundColor = _chart.Themes.ThemeColors.ConvertTint(_foregroundColor, 0.2);
				_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
			}
			else if (_chart.StyleIndex <= 40)
			{
				// Styles 35 to 40 map to accent1 to accent6 tinted by 0.2; for example, StyleIndex
				// 36 gives accent2.
				int accentIndex = _chart.StyleIndex - 34;
				_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("accent" + accentIndex);
				_foregroundColor = _chart.Themes.ThemeColors.ConvertTint(_foregroundColor, 0.2);
				_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
			}
			else
			{
				// Styles above 40 use dk1 tinted by 0.95.
				_foregroundColor = _chart.Themes.ThemeColors.GetSchemeColor("dk1");
				_foregroundColor = _chart.Themes.ThemeColors.ConvertTint(_foregroundColor, 0.95);
				_foregroundColor = System.Drawing.Color.FromArgb(255, _foregroundColor);
			}
		}

		/// <summary>
		/// Takes over the source's state, including _chart, _parent and _isAuto. The fill format is
		/// copied into this instance's own FillFormatInternal only when the source has one;
		/// otherwise the existing fill format is left as is.
		/// </summary>
		internal void Copy(AreaRender2007 sourceArea)
		{
			_chart = sourceArea._chart;
			_areaParentType = sourceArea._areaParentType;
			_backgroundColor = sourceArea._backgroundColor;
			if (sourceArea._fillFormat != null)
			{
				FillFormatInternal.Copy(sourceArea._fillFormat);
			}
			_foregroundColor = sourceArea._foregroundColor;
			_formatting = sourceArea._formatting;
			_invertIfNegative = sourceArea._invertIfNegative;
			IsAutoInvertIfNegative = sourceArea.IsAutoInvertIfNegative;
			_parent = sourceArea._parent;
			_foregroundColorInternalColor = sourceArea._foregroundColorInternalColor;
			_backgroundColorInternalColor = sourceArea._backgroundColorInternalColor;
			_isAuto = sourceArea._isAuto;
		}

		/// <summary>
		/// These overloads turn rectangles into paths and default colorGene to 1 and the brush path
		/// to the fill path. All of them end in the three-argument Paint.
		/// </summary>
		internal void Paint(System.Drawing.Rectangle rect)
		{
			Paint(new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width, rect.Height));
		}

		internal void Paint(System.Drawing.RectangleF rect)
		{
			// The temporary path is disposed once the nested Paint has filled it.
			using (System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath())
			{
				graphicsPath.AddRectangle(rect);
				Paint(graphicsPath, 1f);
			}
		}

		internal void Paint(System.Drawing.Drawing2D.GraphicsPath path)
		{
			Paint(path, 1f);
		}

		internal void Paint(System.Drawing.Drawing2D.GraphicsPath path, float colorGene)
		{
			Paint(path, colorGene, path);
		}

		internal void Paint(System.Drawing.Rectangle rect, System.Drawing.Drawing2D.GraphicsPath brushPath)
		{
			System.Drawing.RectangleF rect2 = new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
			Paint(rect2, brushPath);
		}

		internal void Paint(System.Drawing.RectangleF rect, System.Drawing.Drawing2D.GraphicsPath brushPath)
		{
			using (System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath())
			{
				graphicsPath.AddRectangle(rect);
				Paint(graphicsPath, 1f, brushPath);
			}
		}

		internal void Paint(System.Drawing.Drawing2D.GraphicsPath fillPath, System.Drawing.Drawing2D.GraphicsPath brushPath)
		{
			Paint(fillPath, 1f, brushPath);
		}

		/// <summary>
		/// Paints nothing unless Formatting is nonzero and both paths are non-null. The brush is
		/// built from brushPath while fillPath is the region filled, so the two shapes can differ.
		/// </summary>
		internal void Paint(System.Drawing.Drawing2D.GraphicsPath fillPath, float colorGene, System.Drawing.Drawing2D.GraphicsPath brushPath)
		{
			if (Formatting != 0 && fillPath != null && brushPath != null)
			{
				System.Drawing.Brush brush = GetBrush(brushPath, colorGene);
				AbstractGraphics graphics = _chart.Graphics;
				graphics.FillPath(brush, fillPath);
				// Fill-format brushes go back through the fill format to be released; solid
				// brushes are disposed directly.
				DisposeBrush(brush);
			}
		}

		internal System.Drawing.Brush GetBrush(System.Drawing.Rectangle rect)
		{
			System.Drawing.RectangleF rect2 = new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
			return GetBrush(rect2);
		}

		internal System.Drawing.Brush GetBrush(System.Drawing.RectangleF rect)
		{
			using (System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath())
			{
				graphicsPath.AddRectangle(rect);
				return GetBrush(graphicsPath, 1f);
			}
		}

		internal System.Drawing.Brush GetBrush(System.Drawing.Drawing2D.GraphicsPath path)
		{
			return GetBrush(path, 1f);
		}

		/// <summary>
		/// Resolves automatic colors first. With a fill format, that format builds the brush.
		/// Otherwise a solid brush uses the foreground color, or the background color for inverted
		/// negative points. RGB is scaled by colorGene and alpha is kept, so (200,100,50) with
		/// colorGene 0.5 gives (100,50,25).
		/// </summary>
		internal System.Drawing.Brush GetBrush(System.Drawing.Drawing2D.GraphicsPath path, float colorGene)
		{
			SetAuto();
			bool usingBgColor = IsUsingBgColor();
			System.Drawing.Brush result = null;
			if (IsFillFormat)
			{
				result = _fillFormat.GetBrush(path, usingBgColor, colorGene);
			}
			else
			{
				System.Drawing.Color color = _foregroundColor;
				if (usingBgColor)
				{
					color = _backgroundColor;
				}
				result = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(color.A, (int)(color.R * colorGene), (int)(color.G * colorGene), (int)(color.B * colorGene)));
			}
			return result;
		}

		private void DisposeBrush(System.Drawing.Brush brush)
		{
			if (IsFillFormat)
			{
				_fillFormat.DisposeBrush(brush);
			}
			else
			{
				brush.Dispose();
			}
		}

		/// <summary>
		/// True only for ChartPoint areas on bar or column family series whose value is negative
		/// with inversion on. When IsAutoInvertIfNegative is set, the series area's
		/// InvertIfNegative decides; otherwise this area's own setting does.
		/// </summary>
		internal bool IsUsingBgColor()
		{
			bool result = false;
			if (_areaParentType == AreaParentTypeChart.ChartPoint)
			{
				ChartPointRender2007 chartPointRender = (ChartPointRender2007)_parent;
				if (IsAutoInvertIfNegative)
				{
					if (IsBarOrColumn(chartPointRender.ChartPoints.ASeries.Type))
					{
						bool invertIfNegative = chartPointRender.ChartPoints.ASeries.AreaInternal.InvertIfNegative;
						bool isValueNegative = chartPointRender.IsValueNegative;
						if (invertIfNegative && isValueNegative)
						{
							result = true;
						}
					}
				}
				else if (IsBarOrColumn(chartPointRender.ChartPoints.ASeries.Type))
				{
					bool invertIfNegative2 = InvertIfNegative;
					bool isValueNegative2 = chartPointRender.IsValueNegative;
					if (invertIfNegative2 && isValueNegative2)
					{
						result = true;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Bar, column, cone, cylinder and pyramid types, including their stacked, 100 percent and
		/// 3D variants, count as bar or column.
		/// </summary>
		private bool IsBarOrColumn(ChartTypeChart type)
		{
			switch (type)
			{
			default:
				return false;
			case ChartTypeChart.Bar:
			case ChartTypeChart.BarStacked:
			case ChartTypeChart.Bar100PercentStacked:
			case ChartTypeChart.Bar3DClustered:
			case ChartTypeChart.Bar3DStacked:
			case ChartTypeChart.Bar3D100PercentStacked:
			case ChartTypeChart.Column:
			case ChartTypeChart.ColumnStacked:
			case ChartTypeChart.Column100PercentStacked:
			case ChartTypeChart.Column3D:
			case ChartTypeChart.Column3DClustered:
			case ChartTypeChart.Column3DStacked:
			case ChartTypeChart.Column3D100PercentStacked:
			case ChartTypeChart.Cone:
			case ChartTypeChart.ConeStacked:
			case ChartTypeChart.Cone100PercentStacked:
			case ChartTypeChart.ConicalBar:
			case ChartTypeChart.ConicalBarStacked:
			case ChartTypeChart.ConicalBar100PercentStacked:
			case ChartTypeChart.ConicalColumn3D:
			case ChartTypeChart.Cylinder:
			case ChartTypeChart.CylinderStacked:
			case ChartTypeChart.Cylinder100PercentStacked:
			case ChartTypeChart.CylindricalBar:
			case ChartTypeChart.CylindricalBarStacked:
			case ChartTypeChart.CylindricalBar100PercentStacked:
			case ChartTypeChart.CylindricalColumn3D:
			case ChartTypeChart.Pyramid:
			case ChartTypeChart.PyramidStacked:
			case ChartTypeChart.Pyramid100PercentStacked:
			case ChartTypeChart.PyramidBar:
			case ChartTypeChart.PyramidBarStacked:
			case ChartTypeChart.PyramidBar100PercentStacked:
			case ChartTypeChart.PyramidColumn3D:
				return true;
			}
		}

		/// <summary>
		/// Returns without drawing when the area uses a fill format. Otherwise draws four strips
		/// edgeWidth thick that fade from the resolved color to transparent outward around rect.
		/// For example, with X 10, width 100 and edgeWidth 8, the left strip spans 3 to 11, the
		/// right strip 109 to 117, and the top and bottom strips start at 8 with width 104.
		/// </summary>
		internal void PaintSoftEdge(System.Drawing.RectangleF rect, float edgeWidth)
		{
			AbstractGraphics graphics = _chart.Graphics;
			SetAuto();
			bool usingBgColor = IsUsingBgColor();
			if (IsFillFormat)
			{
				return;
			}
			System.Drawing.Color color = _foregroundColor;
			if (usingBgColor)
			{
				color = _backgroundColor;
			}
			// One ColorBlend is shared by all four strips; only its Colors array changes, while
			// positions stay at 0 and 1.
			System.Drawing.Drawing2D.ColorBlend colorBlend = new System.Drawing.Drawing2D.ColorBlend();
			System.Drawing.Color[] array = new System.Drawing.Color[2]
			{
				color,
				System.Drawing.Color.Transparent
			};
			// Transparent to color, used for the left and top strips whose outer side comes first.
			System.Drawing.Color[] array2 = new System.Drawing.Color[2]
			{
				System.Drawing.Color.Transparent,
				color
			};
			colorBlend.Positions = new float[2] { 0f, 1f };
			System.Drawing.RectangleF rect2 = new System.Drawing.RectangleF(rect.Left - edgeWidth + 1f, rect.Top, edgeWidth, rect.Height);
			using (System.Drawing.Drawing2D.LinearGradientBrush linearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect2, System.Drawing.Color.Transparent, color, System.Drawing.Drawing2D.LinearGradientMode.Horizontal))
			{
				colorBlend.Colors = array2;
				linearGradientBrush.InterpolationColors = colorBlend;
				graphics.FillRectangle(linearGradientBrush, rect2);
			}
			System.Drawing.RectangleF rect3 = new System.Drawing.RectangleF(rect.Right - 1f, rect.Top, edgeWidth, rect.Height);
			using (System.Drawing.Drawing2D.LinearGradientBrush linearGradientBrush2 = new System.Drawing.Drawing2D.LinearGradientBrush(rect3, color, System.Drawing.Color.Transparent, System.Drawing.Drawing2D.LinearGradientMode.Horizontal))
			{
				colorBlend.Colors = array;
				linearGradientBrush2.InterpolationColors = colorBlend;
				graphics.FillRectangle(linearGradientBrush2, rect3);
			}
			System.Drawing.RectangleF rect4 = new System.Drawing.RectangleF(rect.Left - edgeWidth / 4f, rect.Top - edgeWidth, rect.Width + edgeWidth / 2f, edgeWidth);
			// The 90-degree angle runs the gradient vertically for the top and bottom strips.
			using (System.Drawing.Drawing2D.LinearGradientBrush linearGradientBrush3 = new System.Drawing.Drawing2D.LinearGradientBrush(rect4, System.Drawing.Color.Transparent, color, 90f))
			{
				colorBlend.Colors = array2;
				linearGradientBrush3.InterpolationColors = colorBlend;
				graphics.FillRectangle(linearGradientBrush3, rect4);
			}
			System.Drawing.RectangleF rect5 = new System.Drawing.RectangleF(rect.Left - edgeWidth / 4f, rect.Bottom - 1f, rect.Width + edgeWidth / 2f, edgeWidth);
			using (System.Drawing.Drawing2D.LinearGradientBrush linearGradientBrush4 = new System.Drawing.Drawing2D.LinearGradientBrush(rect5, color, System.Drawing.Color.Transparent, 90f))
			{
				colorBlend.Colors = array;
				linearGradientBrush4.InterpolationColors = colorBlend;
				graphics.FillRectangle(linearGradientBrush4, rect5);
			}
		}
	}
}
