/// <summary>
/// Holds one source area, an optional connector line and a shadow flag, and copies them onto chart
/// frames, series, points, floors, markers and drop bars. Each ApplyFormat overload copies the area
/// first and then the line. Only the frame, series and point overloads also set the shadow flag.
/// The area is created for the chart and parent given to the constructor and can be replaced
/// through SetArea.
/// </summary>
internal sealed class ChartFormatCopier
{
	private Aspose.Cells.Drawing.Area area;

	/// <summary>
	/// When this is null, ApplyLine leaves the target border unchanged.
	/// </summary>
	internal Aspose.Cells.Drawing.Line connectorLine;

	internal bool ShadowEnabled;

	internal ChartFormatCopier(Aspose.Cells.Charts.Chart chart, object parent)
	{
		area = new Aspose.Cells.Drawing.Area(chart, parent);
	}

	internal Aspose.Cells.Drawing.Area GetArea()
	{
		return area;
	}

	internal void SetArea(Aspose.Cells.Drawing.Area value)
	{
		area = value;
	}

	internal Aspose.Cells.Charts.FormattingType GetFormatting()
	{
		return area.Formatting;
	}

	internal void SetFormatting(Aspose.Cells.Charts.FormattingType value)
	{
		area.Formatting = value;
	}

	/// <summary>
	/// Formatting is always copied, but fill details are copied only when it is Custom. Any fill
	/// type other than gradient, pattern or texture is written to the target as a solid fill. The
	/// options passed to each copy call are null.
	/// </summary>
	private void CopyArea(Aspose.Cells.Drawing.Area target)
	{
		Aspose.Cells.CopyOptions options = null;
		target.Formatting = area.Formatting;
		if (area.Formatting == Aspose.Cells.Charts.FormattingType.Custom)
		{
			if (area.FillFormat.FillType == Aspose.Cells.Drawing.FillType.Gradient)
			{
				target.FillFormat.FillType = Aspose.Cells.Drawing.FillType.Gradient;
				target.FillFormat.GradientFill.cdrt(area.FillFormat.GradientFill, options);
			}
			else if (area.FillFormat.FillType == Aspose.Cells.Drawing.FillType.Pattern)
			{
				target.FillFormat.FillType = Aspose.Cells.Drawing.FillType.Pattern;
				target.FillFormat.PatternFill.cecp(area.FillFormat.PatternFill, options);
			}
			else if (area.FillFormat.FillType == Aspose.Cells.Drawing.FillType.Texture)
			{
				target.FillFormat.FillType = Aspose.Cells.Drawing.FillType.Texture;
				target.FillFormat.TextureFill.cevm(area.FillFormat.TextureFill, options);
			}
			else
			{
				target.FillFormat.FillType = Aspose.Cells.Drawing.FillType.Solid;
				target.FillFormat.SolidFill.ceoq(area.FillFormat.SolidFill, options);
			}
		}
	}

	internal void ApplyFormat(Aspose.Cells.Charts.ChartFrame target)
	{
		CopyArea(target.Area);
		ApplyLine(target.Border);
		target.ccav(ShadowEnabled);
	}

	internal void ApplyFormat(Aspose.Cells.Charts.Series target)
	{
		CopyArea(target.Area);
		ApplyLine(target.Border);
		target.Shadow = ShadowEnabled;
	}

	internal void ApplyFormat(Aspose.Cells.Charts.ChartPoint target)
	{
		CopyArea(target.Area);
		ApplyLine(target.Border);
		target.Shadow = ShadowEnabled;
	}

	internal void ApplyFormat(Aspose.Cells.Charts.Floor target)
	{
		// Floor is passed itself as the Area, not through an Area property.
		CopyArea(target);
		ApplyLine(target.Border);
	}

	internal void ApplyFormat(Aspose.Cells.Charts.Marker target, Aspose.Cells.Workbook workbook)
	{
		CopyArea(target.Area);
		ApplyLine(target.Border);
	}

	internal void ApplyLine(Aspose.Cells.Drawing.Line target)
	{
		if (connectorLine != null)
		{
			target.cdth(connectorLine, null);
		}
	}

	internal void ApplyFormat(Aspose.Cells.Charts.DropBars target)
	{
		CopyArea(target.Area);
		ApplyLine(target.Border);
	}
}
