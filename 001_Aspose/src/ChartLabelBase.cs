/*
 * Holds the settings and geometry of one chart data label: flags choosing which parts of the text
 * appear, position, alignment, caption, custom text and number format, plus public fields for
 * bounds, rotation, scale and anchor points. Subclasses supply format options through
 * GetFormatOptions, which HasContent, HasOnlyValue and GetLineHeight consult. Custom text,
 * separator and margins fall back to or come from the attached DataLabels object. The angle
 * helpers treat Rotation as radians. Dispose releases Content and the text item elements.
 */
using System;

internal abstract class ChartLabelBase : IDisposable
{
	protected ChartElement2 Content;
	private bool showValue;
	private bool showCategory;
	private bool showSeriesName;
	private bool showPercentage;
	private bool showLegendKey;
	private bool showRange;
	private LabelPosition2 position;
	private ContentKind contentKind;
	private int index;
	private TextAlignment horizontalAlignment;
	private TextAlignment verticalAlignment;
	private string customText;
	private string numberFormat;
	private TextRenderer items;
	private bool showSymbol;
	internal System.Drawing.RectangleF Bounds;
	internal System.Drawing.RectangleF TextBounds;
	private LabelPosition2 layout;
	private Aspose.Cells.Drawing.DataLabelShapeType shape;
	private Aspose.Cells.Drawing.ShapeGuideCollection shapeGuides;
	internal double Rotation;
	private Aspose.Cells.Charts.ChartPoint point;
	internal bool IsLinked;
	private bool above;
	private bool below;
	private Aspose.Cells.TextDirectionType textDirection;
	internal double Scale;
	private bool disposed;
	private Aspose.Cells.Charts.DataLabels dataLabels;
	private bool autoPosition;
	private bool useDefaultText = true;
	/// <summary>
	/// Starts empty, so GetDisplayText builds default text until SetCaption stores a non-empty
	/// value.
	/// </summary>
	private string caption = string.Empty;
	private bool visible = true;
	internal System.Drawing.Size TextSize = System.Drawing.Size.Empty;
	internal System.Drawing.PointF Location = System.Drawing.PointF.Empty;
	internal System.Drawing.PointF Origin = System.Drawing.PointF.Empty;
	internal System.Drawing.PointF AnchorPoint = System.Drawing.PointF.Empty;

	protected abstract DataPoint GetFormatOptions();

	internal ChartLabelBase()
	{
		showValue = false;
		showCategory = false;
		showSeriesName = false;
		showPercentage = false;
		showLegendKey = false;
		showRange = false;
		position = LabelPosition2.Center;
		contentKind = ContentKind.None;
		index = 0;
		horizontalAlignment = TextAlignment.Center;
		verticalAlignment = TextAlignment.Center;
		customText = null;
		useDefaultText = true;
		numberFormat = string.Empty;
		items = new TextRenderer();
	}

	public ChartElement2 GetContent()
	{
		return Content;
	}

	public bool HasContent()
	{
		// Custom text, value, category or legend key alone are enough. Percentage and range count
		// only when the format options exist and their aqhg() or aqhj() check passes. Series name
		// never counts.
		if (!string.IsNullOrEmpty(GetCustomText()))
		{
			return true;
		}
		if (GetShowValue() || GetShowCategory() || GetShowLegendKey())
		{
			return true;
		}
		DataPoint options = GetFormatOptions();
		if (options != null && options.aqhg() && GetShowPercentage())
		{
			return true;
		}
		if (options != null && options.aqhj() && GetShowRange())
		{
			return true;
		}
		return false;
	}

	internal bool HasOnlyValue()
	{
		// True only when value is shown and none of the other parts that HasContent counts would
		// add text; series name is not considered.
		if (!GetShowValue())
		{
			return false;
		}
		if (GetShowCategory() || GetShowLegendKey())
		{
			return false;
		}
		DataPoint options = GetFormatOptions();
		if (options != null && options.aqhg() && GetShowPercentage())
		{
			return false;
		}
		if (options != null && options.aqhj() && GetShowRange())
		{
			return false;
		}
		return true;
	}

	internal int GetLineHeight()
	{
		DataPoint options = GetFormatOptions();
		// Null options, or options passing aqgy(), give the fixed height 27 instead of a
		// font-based one.
		if (options == null || options.aqgy())
		{
			return 27;
		}
		return ComputeFontLineHeight();
	}

	private int ComputeFontLineHeight()
	{
		if (Content.aebt() == null)
		{
			return 0;
		}
		// Fonts of Size 6 or less use the larger factor, and the result never drops below 3. For
		// example, aofm() 4 with factor 0.6 gives 2.4, which is clamped to 3.
		float factor = Content.aebt().Size <= 6f ? 0.6f : 0.465f;
		int height = DrawingUtils.RoundToInt(Content.aofm() * factor);
		if (height < 3)
		{
			return 3;
		}
		return height;
	}

	internal int GetFontSize()
	{
		if (Content.aebt() == null)
		{
			return 0;
		}
		return DrawingUtils.RoundToInt(Content.aofm());
	}

	public string GetCustomText()
	{
		// Any non-null local text, even an empty string, wins over the DataLabels text; only null
		// falls back.
		if (customText == null && dataLabels != null && dataLabels.Text != null)
		{
			return dataLabels.Text;
		}
		return customText;
	}

	public void SetCustomText(string value)
	{
		customText = value;
	}

	public bool GetShowCategory()
	{
		return showCategory;
	}

	public void SetShowCategory(bool value)
	{
		showCategory = value;
	}

	public bool GetShowSeriesName()
	{
		return showSeriesName;
	}

	public void SetShowSeriesName(bool value)
	{
		showSeriesName = value;
	}

	public bool GetShowPercentage()
	{
		return showPercentage;
	}

	public void SetShowPercentage(bool value)
	{
		showPercentage = value;
	}

	public bool GetShowLegendKey()
	{
		return showLegendKey;
	}

	public void SetShowLegendKey(bool value)
	{
		showLegendKey = value;
	}

	public bool GetShowValue()
	{
		return showValue;
	}

	public void SetShowValue(bool value)
	{
		showValue = value;
	}

	public bool GetShowRange()
	{
		return showRange;
	}

	public void SetShowRange(bool value)
	{
		showRange = value;
	}

	public LabelPosition2 GetLayout()
	{
		return layout;
	}

	public void SetLayout(LabelPosition2 value)
	{
		layout = value;
	}

	public ContentKind GetContentKind()
	{
		return contentKind;
	}

	public void SetContentKind(ContentKind value)
	{
		contentKind = value;
	}

	public bool GetIsAutoPosition()
	{
		return autoPosition;
	}

	public void SetAutoPosition(bool value)
	{
		autoPosition = value;
	}

	public string GetNumberFormat()
	{
		return numberFormat;
	}

	public void SetNumberFormat(string value)
	{
		numberFormat = value;
	}

	public bool GetUseDefaultText()
	{
		return useDefaultText;
	}

	public void SetUseDefaultText(bool value)
	{
		useDefaultText = value;
	}

	public bool GetShowSymbol()
	{
		return showSymbol;
	}

	public void SetShowSymbol(bool value)
	{
		showSymbol = value;
	}

	public LabelPosition2 GetPosition()
	{
		// Unless the content passes both aoez() and aofa(), Auto is reported regardless of the
		// stored position.
		if (!GetContent().aoez() || !GetContent().aofa())
		{
			return LabelPosition2.Auto;
		}
		return position;
	}

	public void SetPosition(LabelPosition2 value)
	{
		position = value;
	}

	public string GetDisplayText()
	{
		// With no caption, pie and doughnut charts showing exactly category and percentage get the
		// string that SetCaption maps to CategoryAndPercentage. Other cases append the string
		// SetCaption maps to Value onto Content.aoef().zuv().
		if (GetContentKind() == ContentKind.None || string.IsNullOrEmpty(caption))
		{
			ChartType2 chartType = GetContent().aofp();
			if (chartType == ChartType2.Doughnut || chartType == ChartType2.Pie)
			{
				if (GetShowCategory() && GetShowPercentage() && !GetShowValue() && !GetShowLegendKey())
				{
					return StringTable.xjd(-301373166);
				}
			}
			return Content.aoef().zuv().ToString() + StringTable.xjd(-301352415);
		}
		return caption;
	}

	public void SetCaption(string value)
	{
		// An empty or null value only resets the kind to None and leaves the old caption stored;
		// GetDisplayText then ignores it because the kind is None.
		if (string.IsNullOrEmpty(value))
		{
			SetContentKind(ContentKind.None);
			return;
		}
		if (value == StringTable.xjd(-301355181))
		{
			SetContentKind(ContentKind.SeriesName);
		}
		else if (value == StringTable.xjd(-301374024))
		{
			SetContentKind(ContentKind.Percentage);
		}
		else if (value == StringTable.xjd(-301374025))
		{
			SetContentKind(ContentKind.CategoryName);
		}
		else if (value == StringTable.xjd(-301352415))
		{
			SetContentKind(ContentKind.Value);
		}
		else if (value == StringTable.xjd(-301373166))
		{
			SetContentKind(ContentKind.CategoryAndPercentage);
		}
		else
		{
			SetContentKind(ContentKind.Custom);
		}
		// Captions are capped at 255 characters, so a 300-character value keeps its first 255.
		caption = value.Length > 255 ? value.Substring(0, 255) : value;
	}

	public IThemeCollection GetItems()
	{
		return items;
	}

	public bool HasDateFormat()
	{
		// Non-null custom text, even empty, decides the ContainsRightToLeft result without looking
		// at items. Otherwise only the first item with a non-empty Title() is tested.
		if (GetCustomText() != null)
		{
			return DrawingUtils.ContainsRightToLeft(GetCustomText());
		}
		if (HasItems())
		{
			for (int i = 0; i < GetItems().Count; i++)
			{
				ITextStyle item = GetItems()[i];
				if (!string.IsNullOrEmpty(item.Title()))
				{
					return DrawingUtils.ContainsRightToLeft(item.Title());
				}
			}
		}
		return false;
	}

	internal bool HasItems()
	{
		return items.Count > 0;
	}

	public bool GetIsVisible()
	{
		return visible;
	}

	public void SetVisible(bool value)
	{
		visible = value;
	}

	public Aspose.Cells.Drawing.DataLabelShapeType GetShape()
	{
		return shape;
	}

	public void SetShape(Aspose.Cells.Drawing.DataLabelShapeType value)
	{
		shape = value;
	}

	public Aspose.Cells.Drawing.ShapeGuideCollection GetShapeGuides()
	{
		// Created on first access, so this getter never returns null.
		if (shapeGuides == null)
		{
			shapeGuides = new Aspose.Cells.Drawing.ShapeGuideCollection();
		}
		return shapeGuides;
	}

	internal bool IsLeftSide()
	{
		// True strictly between -3π/2 and -π/2 radians.
		return Rotation > -4.71238898038469 && Rotation < -1.5707963267948966;
	}

	internal bool IsNearHorizontal()
	{
		double tolerance = 0.008697830681563268;
		// True when Rotation lies within the tolerance of 0, or below -2π plus the tolerance.
		return Rotation < tolerance && Rotation > -tolerance || Rotation < -6.283185307179586 + tolerance;
	}

	internal int GetAngleSector()
	{
		// Sectors are 45 degrees wide around 45 (or -315), 0 (or -360), -45, -90, -135, -180 and
		// -225, numbered 1 to 7. Anything else, such as -270 or 90, gives 8. For example, Rotation
		// -π/2 is -90 degrees, which is sector 4.
		double degrees = Rotation * 180d / 3.141592653589793;
		if (degrees < -292.5 && degrees >= -337.5 || degrees < 67.5 && degrees >= 22.5)
		{
			return 1;
		}
		if (degrees < -337.5 && degrees >= -360d || degrees < 22.5 && degrees >= -22.5)
		{
			return 2;
		}
		if (degrees < -22.5 && degrees >= -67.5)
		{
			return 3;
		}
		if (degrees < -67.5 && degrees >= -112.5)
		{
			return 4;
		}
		if (degrees < -112.5 && degrees >= -157.5)
		{
			return 5;
		}
		if (degrees < -157.5 && degrees >= -202.5)
		{
			return 6;
		}
		if (degrees < -202.5 && degrees >= -247.5)
		{
			return 7;
		}
		return 8;
	}

	internal string GetSeparator()
	{
		// Without DataLabels the separator reads as null and SetSeparator does nothing.
		if (dataLabels != null)
		{
			return dataLabels.cceu;
		}
		return null;
	}

	internal void SetSeparator(string value)
	{
		if (dataLabels != null)
		{
			dataLabels.cceu = value;
		}
	}

	public Aspose.Cells.Charts.DataLabels GetDataLabels()
	{
		return dataLabels;
	}

	public void SetDataLabels(Aspose.Cells.Charts.DataLabels value)
	{
		dataLabels = value;
	}

	internal Aspose.Cells.Charts.ChartPoint GetPoint()
	{
		return point;
	}

	internal void SetPoint(Aspose.Cells.Charts.ChartPoint value)
	{
		point = value;
	}

	internal bool IsNeverOverlap()
	{
		return dataLabels != null && dataLabels.IsNeverOverlap;
	}

	public int GetIndex()
	{
		return index;
	}

	public void SetIndex(int value)
	{
		index = value;
	}

	public TextAlignment GetHorizontalAlignment()
	{
		return horizontalAlignment;
	}

	public void SetHorizontalAlignment(TextAlignment value)
	{
		horizontalAlignment = value;
	}

	public TextAlignment GetVerticalAlignment()
	{
		return verticalAlignment;
	}

	public void SetVerticalAlignment(TextAlignment value)
	{
		verticalAlignment = value;
	}

	public bool GetIsAbove()
	{
		return above;
	}

	public void SetAbove(bool value)
	{
		above = value;
	}

	public bool GetIsBelow()
	{
		return below;
	}

	public void SetBelow(bool value)
	{
		below = value;
	}

	internal int GetPlacementCode()
	{
		// Above takes precedence, so with both flags set the code is 1.
		if (GetIsAbove())
		{
			return 1;
		}
		if (GetIsBelow())
		{
			return 2;
		}
		return 0;
	}

	public Aspose.Cells.TextDirectionType GetTextDirection()
	{
		return textDirection;
	}

	public void SetTextDirection(Aspose.Cells.TextDirectionType value)
	{
		textDirection = value;
	}

	internal bool HasVisibleContent()
	{
		// Unlike HasContent, percentage and range count here without checking the format options.
		if (GetCustomText() != null && GetCustomText().Length > 0)
		{
			return true;
		}
		return GetShowRange() || GetShowCategory() || GetShowPercentage() || GetShowValue() || GetShowLegendKey();
	}

	internal void ResetLayout()
	{
		// The content's aofn() runs only when some text part is enabled, while the items' vdv()
		// runs whenever items exists.
		if (HasVisibleContent())
		{
			GetContent().aofn();
		}
		if (items != null)
		{
			items.vdv();
		}
	}

	public Aspose.Cells.Drawing.Texts.TextOptions GetTextOptions()
	{
		object options = Content.aoej();
		// Returns null when aoej() yields anything other than TextOptions.
		return options as Aspose.Cells.Drawing.Texts.TextOptions;
	}

	internal float GetMarginLeft()
	{
		// Each margin is 0 without DataLabels; otherwise it is the matching DataLabels value
		// passed through EmuToPixelsScaled.
		if (GetDataLabels() != null)
		{
			return (float)UnitConverter3.EmuToPixelsScaled(GetDataLabels().ccez);
		}
		return 0f;
	}

	internal float GetMarginTop()
	{
		if (GetDataLabels() != null)
		{
			return (float)UnitConverter3.EmuToPixelsScaled(GetDataLabels().ccfa);
		}
		return 0f;
	}

	internal float GetMarginRight()
	{
		if (GetDataLabels() != null)
		{
			return (float)UnitConverter3.EmuToPixelsScaled(GetDataLabels().ccfb);
		}
		return 0f;
	}

	internal float GetMarginBottom()
	{
		if (GetDataLabels() != null)
		{
			return (float)UnitConverter3.EmuToPixelsScaled(GetDataLabels().ccfc);
		}
		return 0f;
	}

	~ChartLabelBase()
	{
		ReleaseResources(false);
	}

	public void Dispose()
	{
		ReleaseResources(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void ReleaseResources(bool disposing)
	{
		// The flag turns repeated calls into no-ops. Finalizer calls pass false, so they skip
		// disposing Content and item elements and only mark the object disposed.
		if (disposed)
		{
			return;
		}
		if (disposing)
		{
			if (Content != null)
			{
				Content.Dispose();
			}
			if (items != null)
			{
				for (int i = 0; i < items.Count; i++)
				{
					TextElement2 element = items.vdv(i);
					if (element != null)
					{
						element.Dispose();
					}
				}
			}
		}
		disposed = true;
	}
}
