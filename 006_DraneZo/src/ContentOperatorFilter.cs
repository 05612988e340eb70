/*
 * Walks a content stream's operators once and rewrites them in place. RGB and CMYK color operators
 * are swapped when the matching converter is given, coordinates and matrix or dash values that the
 * text metrics reject are truncated to integers, and text runs are checked against a length limit.
 * Text blocks that select an unnamed font and show no text, and EI operators without a BI, are
 * reported to the sink and queued for removal, which runs only after the walk. Patterns used as
 * colors are filtered by a nested instance, and the deepest GSave nesting is returned in
 * FilterResult.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed class ContentOperatorFilter : IOperatorSelector
{
	private readonly ContentSink sink;

	private readonly ITextMetrics textMetrics;

	private readonly Resources pageResources;

	private readonly RgbToCmykConverter rgbToCmykConverter;

	private readonly CmykToRgbConverter cmykToRgbConverter;

	/// <summary>
	/// 1-based position of the operator being visited; the Visit methods use it to replace that
	/// operator in currentOperators.
	/// </summary>
	private int index;

	private OperatorCollection currentOperators;

	private int nesting;

	/// <summary>
	/// 1-based indices queued for deletion, kept free of duplicates by Contains checks and applied
	/// in Filter after the walk.
	/// </summary>
	private readonly List<int> removals;

	private int maxNesting;

	/// <summary>
	/// Open BI operators; EI pops one, and an EI that finds the stack empty is treated as
	/// unmatched.
	/// </summary>
	private Stack<DraneZo.Operators.BI> inlineImages;

	public ContentOperatorFilter(ContentSink services, Resources resources, RgbToCmykConverter renderingIntentConverter, CmykToRgbConverter cieColorConverter)
	{
		sink = services;
		// Null when the sink does not implement ITextMetrics, which turns off every length and
		// size check below.
		textMetrics = services as ITextMetrics;
		pageResources = resources;
		rgbToCmykConverter = renderingIntentConverter;
		cmykToRgbConverter = cieColorConverter;
		removals = new List<int>();
		inlineImages = new Stack<DraneZo.Operators.BI>();
	}

	public FilterResult Filter(OperatorCollection operators)
	{
		currentOperators = operators;
		index = 1;
		int count = operators.Count;
		// Count is read once; the visitors here only replace or queue entries, so the length stays
		// fixed during the walk.
		while (index <= count)
		{
			operators[index].Accept(this);
			index++;
		}
		if (removals.Count > 0)
		{
			// Deleting from the highest index down keeps lower queued indices pointing at the same
			// operators; e.g. removing 5 before 3 leaves operator 3 intact.
			removals.Sort((int f, int b) => b - f);
			foreach (int item in removals)
			{
				currentOperators.__n5c73e95450e97f043ccb7513(item);
			}
		}
		return new FilterResult(maxNesting);
	}

	public void Visit(DraneZo.Operators.Fill fill)
	{
	}

	public void Visit(ObsoleteFill fill)
	{
	}

	public void Visit(EOFill eoFill)
	{
	}

	public void Visit(SetGrayStroke setGrayStroke)
	{
	}

	public void Visit(DraneZo.Operators.SetGray setGray)
	{
	}

	public void Visit(GS gs)
	{
	}

	public void Visit(DraneZo.Operators.ClosePath closePath)
	{
	}

	public void Visit(SetFlat setFlat)
	{
	}

	public void Visit(DraneZo.Operators.ID id)
	{
	}

	public void Visit(SetColorRenderingIntent setColorRenderingIntent)
	{
	}

	public void Visit(SetLineCap setLineCap)
	{
	}

	public void Visit(SetMiterLimit setMiterLimit)
	{
	}

	public void Visit(DraneZo.Operators.MP mp)
	{
	}

	public void Visit(DraneZo.Operators.EndPath endPath)
	{
	}

	public void Visit(DraneZo.Operators.GSave gSave)
	{
		// Each GSave raises the depth and records the peak; for q q Q q the depth goes 1, 2, 1, 2
		// and maxNesting ends at 2.
		nesting++;
		if (maxNesting < nesting)
		{
			maxNesting = nesting;
		}
	}

	public void Visit(DraneZo.Operators.GRestore gRestore)
	{
		nesting--;
	}

	public void Visit(DraneZo.Operators.Re re)
	{
	}

	public void Visit(SetRGBColorStroke setRGBColorStroke)
	{
		if (rgbToCmykConverter != null)
		{
			CmykColor c = ColorConversion.blhs(new ColorSpaceBase(setRGBColorStroke.R, setRGBColorStroke.G, setRGBColorStroke.B), rgbToCmykConverter);
			// The replacement is not revisited because index moves past it, so with both
			// converters set an RGB color ends as CMYK rather than converting back.
			currentOperators[index] = new SetCMYKColorStroke(c.epix(), c.epiz(), c.epjb(), c.epjd());
		}
	}

	public void Visit(DraneZo.Operators.SetRGBColor setRGBColor)
	{
		if (rgbToCmykConverter != null)
		{
			CmykColor c = ColorConversion.blhs(new ColorSpaceBase(setRGBColor.R, setRGBColor.G, setRGBColor.B), rgbToCmykConverter);
			currentOperators[index] = new DraneZo.Operators.SetCMYKColor(c.epix(), c.epiz(), c.epjb(), c.epjd());
		}
	}

	public void Visit(SetCMYKColorStroke setCMYKColorStroke)
	{
		if (cmykToRgbConverter != null)
		{
			ColorSpaceBase c = ColorConversion.blhr(new CmykColor(setCMYKColorStroke.C, setCMYKColorStroke.M, setCMYKColorStroke.Y, setCMYKColorStroke.K), cmykToRgbConverter, true);
			currentOperators[index] = new SetRGBColorStroke(c.fkyr(), c.fkyt(), c.fkyv());
		}
	}

	public void Visit(DraneZo.Operators.SetCMYKColor setCMYKColor)
	{
		if (cmykToRgbConverter != null)
		{
			ColorSpaceBase c = ColorConversion.blhr(new CmykColor(setCMYKColor.C, setCMYKColor.M, setCMYKColor.Y, setCMYKColor.K), cmykToRgbConverter, true);
			currentOperators[index] = new DraneZo.Operators.SetRGBColor(c.fkyr(), c.fkyt(), c.fkyv());
		}
	}

	public void Visit(DraneZo.Operators.LineTo lineTo)
	{
		if (TryRound(lineTo.X, lineTo.Y, out var nx, out var ny))
		{
			currentOperators[index] = new DraneZo.Operators.LineTo(nx, ny);
		}
	}

	public void Visit(DraneZo.Operators.MoveTo moveTo)
	{
		if (TryRound(moveTo.X, moveTo.Y, out var nx, out var ny))
		{
			currentOperators[index] = new DraneZo.Operators.MoveTo(nx, ny);
		}
	}

	public void Visit(DraneZo.Operators.SetWordSpacing setWordSpacing)
	{
	}

	public void Visit(DraneZo.Operators.ClosePathStroke closePathStroke)
	{
	}

	public void Visit(MoveTextPositionSetLeading moveTextPositionSetLeading)
	{
	}

	public void Visit(SelectFont selectFont)
	{
		// Only a SelectFont with a null or empty name is handled; named fonts pass through
		// untouched.
		if (!string.IsNullOrEmpty(selectFont.Name))
		{
			return;
		}
		// num and count default to the whole stream (1 and Count) when no enclosing BT or ET is
		// found.
		int num = 1;
		int count = currentOperators.Count;
		for (int i = index - 1; i >= 1; i--)
		{
			if (currentOperators[i] is DraneZo.Operators.BT)
			{
				num = i;
				break;
			}
		}
		for (int j = index + 1; j <= currentOperators.Count; j++)
		{
			if (currentOperators[j] is DraneZo.Operators.ET)
			{
				count = j;
				break;
			}
		}
		bool flag = false;
		// Scans strictly between BT and ET; flag becomes true at the first text-show operator with
		// non-empty text.
		for (int k = num + 1; k < count; k++)
		{
			TextShowOperator textShowOperator = currentOperators[k] as TextShowOperator;
			if (textShowOperator != null)
			{
				flag = !string.IsNullOrEmpty(textShowOperator.Text);
				if (flag)
				{
					break;
				}
			}
		}
		string text = GetOwnerId();
		string item = ((!(currentOperators.hbpv is Page)) ? null : ((Page)currentOperators.hbpv).Number.ToString());
		// Reports the unnamed font with the owner id and page number; the !flag argument tells
		// whether the block will be removed.
		sink.anft(StringTable.axlb(1486973824), sink.__nab943d4853ac7632d85f99de(), text, item, StringTable.axlb(1487622952), !flag, null);
		if (!flag)
		{
			// The range includes the BT and ET themselves; e.g. BT at 4 and ET at 9 queue indices
			// 4 through 9.
			for (int l = num; l <= count; l++)
			{
				if (!removals.Contains(l))
				{
					removals.Add(l);
				}
			}
		}
	}

	public void Visit(ShowText showText)
	{
		CheckTextLength(showText.Text);
	}

	/// <summary>
	/// Returns false and reports the font name when the text is longer than
	/// textMetrics.GetWeight(); text must be non-null whenever textMetrics is present.
	/// </summary>
	private bool CheckTextLength(string text)
	{
		if (textMetrics == null)
		{
			return true;
		}
		if (text.Length <= textMetrics.GetWeight())
		{
			return true;
		}
		sink.anft(StringTable.axlb(1486973824), textMetrics.GetFontName(), null, null, StringTable.axlb(1487622935), false, null);
		return false;
	}

	public void Visit(SetGlyphsPositionShowText setGlyphsPositionShowText)
	{
		foreach (GlyphPosition glyphPosition in setGlyphsPositionShowText.GlyphPositions)
		{
			// Stops at the first failing glyph run, so one operator yields at most one report.
			if (!CheckTextLength(glyphPosition.Text))
			{
				break;
			}
		}
	}

	public void Visit(SetTextLeading setTextLeading)
	{
	}

	public void Visit(SetTextMatrix setTextMatrix)
	{
	}

	public void Visit(SetTextRenderingMode setTextRenderingMode)
	{
	}

	public void Visit(SetTextRise setTextRise)
	{
	}

	public void Visit(DraneZo.Operators.Stroke stroke)
	{
	}

	public void Visit(SetColorStroke setColorStroke)
	{
	}

	public void Visit(DraneZo.Operators.SetColor setColor)
	{
	}

	public void Visit(SetAdvancedColorStroke setAdvancedColorStroke)
	{
		FilterPattern(setAdvancedColorStroke.PatternName);
	}

	public void Visit(SetAdvancedColor setAdvancedColor)
	{
		FilterPattern(setAdvancedColor.PatternName);
	}

	private void FilterPattern(string name)
	{
		// Names that are missing or not patterns are ignored; the using block disposes the
		// looked-up pattern afterwards.
		using (PatternObject pattern = pageResources.hdar(name) as PatternObject)
		{
			if (pattern == null)
			{
				return;
			}
			// Uses the pattern's own resources only when its dictionary has that key, otherwise
			// the page resources.
			Resources resources = (pattern.ckqc().__nc17897136670174cf9b1750f(StringTable.axlb(1487212276)) ? pattern.GetResources() : pageResources);
			try
			{
				// Updates on the pattern contents are suppressed while the nested filter rewrites
				// and removes operators, and resumed in finally even if it throws.
				pattern.Contents.SuppressUpdate();
				ContentOperatorFilter nestedFilter = new ContentOperatorFilter(sink, resources, rgbToCmykConverter, cmykToRgbConverter);
				nestedFilter.Filter(pattern.Contents);
				// The pattern's depth is not added to the current one; only the larger peak is
				// kept.
				if (maxNesting < nestedFilter.maxNesting)
				{
					maxNesting = nestedFilter.maxNesting;
				}
			}
			finally
			{
				pattern.Contents.ResumeUpdate();
			}
		}
	}

	public void Visit(DraneZo.Operators.ShFill shFill)
	{
	}

	public void Visit(DraneZo.Operators.MoveToNextLine moveToNextLine)
	{
	}

	public void Visit(SetCharacterSpacing setCharacterSpacing)
	{
	}

	public void Visit(MoveTextPosition moveTextPosition)
	{
	}

	public void Visit(CurveTo2 curveTo2)
	{
	}

	public void Visit(EOClip eoClip)
	{
	}

	public void Visit(SetHorizontalTextScaling setHorizontalTextScaling)
	{
	}

	public void Visit(CurveTo1 curveTo1)
	{
	}

	public void Visit(DraneZo.Operators.Clip clip)
	{
	}

	public void Visit(SetLineWidth setLineWidth)
	{
	}

	public void Visit(SetLineJoin setLineJoin)
	{
	}

	public void Visit(EX ex)
	{
	}

	public void Visit(DraneZo.Operators.ET et)
	{
	}

	public void Visit(EMC emc)
	{
	}

	public void Visit(DraneZo.Operators.EI ei)
	{
		// An EI with no open BI is reported and only that EI is queued for removal.
		if (inlineImages.Count == 0)
		{
			string text = GetOwnerId();
			string item = ((!(currentOperators.hbpv is Page)) ? null : ((Page)currentOperators.hbpv).Number.ToString());
			sink.anft(StringTable.axlb(1486973824), sink.__n58f93ec899bbb356df144f35(), text, item, string.Format(StringTable.axlb(1487622842), zys.gphj), true, null);
			if (!removals.Contains(index))
			{
				removals.Add(index);
			}
		}
		else
		{
			inlineImages.Pop();
		}
	}

	public void Visit(DP dp)
	{
	}

	public void Visit(Do doOperator)
	{
	}

	public void Visit(SetDash setDash)
	{
		if (textMetrics == null)
		{
			return;
		}
		// Checks each dash array value, then the phase if present; values for which MathUtil.coma
		// holds must be accepted by IsSizeSupported.
		List<IPdfObject> list = (setDash.__n0452d42826754a64257c4389() as rax).erfk();
		if (list.Count == 0)
		{
			return;
		}
		bool flag = true;
		foreach (IPdfObject item in list[0].GetNumber())
		{
			double num = item.GetValue().ToDoubleExact();
			if (MathUtil.coma(num) && !textMetrics.IsSizeSupported(num))
			{
				flag = false;
				break;
			}
		}
		if (flag && list.Count > 1)
		{
			PdfIntegerValue phaseValue = list[1].GetValue();
			flag = !MathUtil.coma(phaseValue.ToDoubleExact()) || textMetrics.IsSizeSupported(phaseValue.ToDoubleExact());
		}
		if (!flag)
		{
			// On rejection the operator is rebuilt from its own Pattern and Phase properties.
			currentOperators[index] = new SetDash(setDash.Pattern, setDash.Phase);
		}
	}

	public void Visit(SetCharWidth setCharWidth)
	{
	}

	public void Visit(SetCharWidthBoundingBox setCharWidthBoundingBox)
	{
	}

	public void Visit(SetColorSpaceStroke setColorSpaceStroke)
	{
	}

	public void Visit(DraneZo.Operators.SetColorSpace setColorSpace)
	{
	}

	public void Visit(ConcatenateMatrix concatenateMatrix)
	{
		if (textMetrics == null)
		{
			return;
		}
		bool flag = true;
		Matrix matrix = new Matrix(concatenateMatrix.Matrix);
		for (int i = 0; i < matrix.Data.Length; i++)
		{
			double num = matrix.Data[i];
			// Example: an entry 1.75 that passes coma but is not supported becomes 1; other
			// entries stay as they were, and the operator is replaced only if one changed.
			if (MathUtil.coma(num) && !textMetrics.IsSizeSupported(num))
			{
				matrix.Data[i] = (int)num;
				flag = false;
			}
		}
		if (!flag)
		{
			currentOperators[index] = new ConcatenateMatrix(matrix);
		}
	}

	public void Visit(DraneZo.Operators.CurveTo curveTo)
	{
		bool flag = false;
		// Each control point is tested on its own; the visited operator is changed in place and
		// then replaced by a new CurveTo with the same values.
		if (TryRound(curveTo.X1, curveTo.Y1, out var nx, out var ny))
		{
			curveTo.X1 = nx;
			curveTo.Y1 = ny;
			flag = true;
		}
		if (TryRound(curveTo.X2, curveTo.Y2, out nx, out ny))
		{
			curveTo.X2 = nx;
			curveTo.Y2 = ny;
			flag = true;
		}
		if (TryRound(curveTo.X3, curveTo.Y3, out nx, out ny))
		{
			curveTo.X3 = nx;
			curveTo.Y3 = ny;
			flag = true;
		}
		if (flag)
		{
			currentOperators[index] = new DraneZo.Operators.CurveTo(curveTo.X1, curveTo.Y1, curveTo.X2, curveTo.Y2, curveTo.X3, curveTo.Y3);
		}
	}

	public void Visit(BX bx)
	{
	}

	public void Visit(DraneZo.Operators.BT bt)
	{
	}

	public void Visit(BMC bmc)
	{
	}

	public void Visit(DraneZo.Operators.BI bi)
	{
		inlineImages.Push(bi);
	}

	public void Visit(BDC bdc)
	{
	}

	public void Visit(FillStroke fillStroke)
	{
	}

	public void Visit(ClosePathFillStroke closePathFillStroke)
	{
	}

	public void Visit(EOFillStroke eofillStroke)
	{
	}

	public void Visit(ClosePathEOFillStroke closePathEoFillStroke)
	{
	}

	public void Visit(MoveToNextLineShowText moveToNextLineShowText)
	{
		CheckTextLength(moveToNextLineShowText.Text);
	}

	public void Visit(SetSpacingMoveToNextLineShowText setSpacingMoveToNextLineShowText)
	{
		CheckTextLength(setSpacingMoveToNextLineShowText.Text);
	}

	public void Visit(TextOperator textOperator)
	{
	}

	/// <summary>
	/// Returns true with both coordinates cast to int when either is unsupported; e.g. (10.6, 3)
	/// with 10.6 rejected gives (10, 3), and -2.5 gives -2. Always false without textMetrics.
	/// </summary>
	private bool TryRound(double x, double y, out int nx, out int ny)
	{
		if (textMetrics != null && (!textMetrics.IsSizeSupported(x) || !textMetrics.IsSizeSupported(y)))
		{
			nx = (int)x;
			ny = (int)y;
			return true;
		}
		nx = 0;
		ny = 0;
		return false;
	}

	private string GetOwnerId()
	{
		// Owner identifier for reports, taken from the Page, XForm or PatternObject that holds the
		// operators, or null for any other owner.
		if (currentOperators.hbpv is Page)
		{
			return ((Page)currentOperators.hbpv).hccd.__n63f524cae15f3905d27a6493().ToString();
		}
		if (currentOperators.hbpv is XForm)
		{
			return ((XForm)currentOperators.hbpv).hfbi.__n63f524cae15f3905d27a6493().ToString();
		}
		if (currentOperators.hbpv is PatternObject)
		{
			return ((PatternObject)currentOperators.hbpv).__n63f524cae15f3905d27a6493().ToString();
		}
		return null;
	}

	/// <summary>
	/// Carries only the deepest GSave nesting seen, including that of nested pattern filters.
	/// </summary>
	internal sealed class FilterResult
	{
		private readonly int maxNesting;

		internal FilterResult(int level)
		{
			maxNesting = level;
		}

		public int GetMaxNesting()
		{
			return maxNesting;
		}
	}
}
