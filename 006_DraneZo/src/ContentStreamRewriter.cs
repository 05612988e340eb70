/*
 * Walks a list of content-stream operators with a visitor, rewriting some in place and queuing
 * others for removal. Process drives the walk with a 1-based index, and the Visit methods read
 * that index to replace operators[index]. Deletions are applied only after the walk, so indices
 * stay stable while visiting. Along the way the code converts RGB and CMYK colour operators toward
 * the context's target colour space, and it truncates or rounds values the glyph info reports as
 * out of range. It also reports text and empty-font issues to the context, recurses into pattern
 * content, and tracks the deepest save nesting.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed class ContentStreamRewriter : IOperatorSelector
{
	private readonly ProcessorContext context;

	/// <summary>
	/// Null when the context does not implement IGlyphInfo; every range and length check below is
	/// then skipped.
	/// </summary>
	private readonly IGlyphInfo glyphInfo;

	private readonly Resources resources;

	/// <summary>
	/// Current 1-based position in operators, set by Process and read by the Visit methods to
	/// replace the operator being visited.
	/// </summary>
	private int index;

	private OperatorCollection operators;

	/// <summary>
	/// GSave adds one and GRestore subtracts one; maxDepth keeps the highest value reached,
	/// including the maxima of nested pattern rewriters.
	/// </summary>
	private int depth;

	/// <summary>
	/// Indices queued by SelectFont, deleted only after the walk ends.
	/// </summary>
	private readonly List<int> removedIndices;

	private int maxDepth;

	public ContentStreamRewriter(ProcessorContext context, Resources resources)
	{
		this.context = context;
		glyphInfo = context as IGlyphInfo;
		this.resources = resources;
		removedIndices = new List<int>();
	}

	public DepthResult Process(OperatorCollection operators)
	{
		this.operators = operators;
		// Operator indices start at 1, so the loop runs from 1 to Count inclusive; Count is read
		// once, before any replacement.
		index = 1;
		int count = operators.Count;
		for (; index <= count; index++)
		{
			operators[index].Accept(this);
		}
		if (removedIndices.Count > 0)
		{
			// Removing in descending order keeps lower indices valid: with 3, 4 and 5 queued,
			// removing 5, then 4, then 3 never shifts a position still waiting for removal. The
			// comparison delegate is created once and cached in a static field.
			removedIndices.Sort(DescendingComparer.comparison ?? (DescendingComparer.comparison = new Comparison<int>(DescendingComparer.Instance.Compare)));
			foreach (int item in removedIndices)
			{
				this.operators.RemoveOperator(item);
			}
		}
		return new DepthResult(maxDepth);
	}

	public void Visit(Fill fill)
	{
	}

	public void Visit(ObsoleteFill obsoleteFill)
	{
	}

	public void Visit(EOFill eofill)
	{
	}

	public void Visit(SetGrayStroke setGrayStroke)
	{
	}

	public void Visit(SetGray setGray)
	{
	}

	public void Visit(GS gs)
	{
	}

	public void Visit(ClosePath closePath)
	{
	}

	public void Visit(SetFlat setFlat)
	{
	}

	public void Visit(ID iD)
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

	public void Visit(MP mP)
	{
	}

	public void Visit(EndPath endPath)
	{
	}

	public void Visit(GSave gSave)
	{
		depth++;
		if (maxDepth < depth)
		{
			maxDepth = depth;
		}
	}

	public void Visit(GRestore gRestore)
	{
		depth--;
	}

	public void Visit(Re re)
	{
	}

	public void Visit(SetRGBColorStroke setRGBColorStroke)
	{
		// Converts only when the target matches this string table entry. The new operator is
		// written at the current index, and the loop then moves past it, so it is not visited
		// again.
		if (context.GetTargetColorSpace() != StringTable2.GetString(734892965))
		{
			return;
		}
		CmykColor cmyk = ColorConverter.ToCmyk(new PdfRgbColor(setRGBColorStroke.R, setRGBColorStroke.G, setRGBColorStroke.B), new RgbToCmykOptions());
		operators[index] = new SetCMYKColorStroke(cmyk.GetCyan(), cmyk.GetMagenta(), cmyk.GetYellow(), cmyk.GetBlack());
	}

	public void Visit(SetRGBColor setRGBColor)
	{
		if (context.GetTargetColorSpace() != StringTable2.GetString(734892965))
		{
			return;
		}
		CmykColor cmyk = ColorConverter.ToCmyk(new PdfRgbColor(setRGBColor.R, setRGBColor.G, setRGBColor.B), new RgbToCmykOptions());
		operators[index] = new SetCMYKColor(cmyk.GetCyan(), cmyk.GetMagenta(), cmyk.GetYellow(), cmyk.GetBlack());
	}

	public void Visit(SetCMYKColorStroke setCMYKColorStroke)
	{
		// Mirror of the RGB case: when the target matches this other entry, the CMYK components
		// are converted with default options.
		if (context.GetTargetColorSpace() != StringTable2.GetString(734892931))
		{
			return;
		}
		PdfRgbColor rgb = ColorConverter.ToRgb(new CmykColor(setCMYKColorStroke.C, setCMYKColorStroke.M, setCMYKColorStroke.Y, setCMYKColorStroke.K), new CmykToRgbOptions());
		operators[index] = new SetRGBColorStroke(rgb.GetRed(), rgb.GetGreen(), rgb.GetBlue());
	}

	public void Visit(SetCMYKColor setCMYKColor)
	{
		if (context.GetTargetColorSpace() != StringTable2.GetString(734892931))
		{
			return;
		}
		PdfRgbColor rgb = ColorConverter.ToRgb(new CmykColor(setCMYKColor.C, setCMYKColor.M, setCMYKColor.Y, setCMYKColor.K), new CmykToRgbOptions());
		operators[index] = new SetRGBColor(rgb.GetRed(), rgb.GetGreen(), rgb.GetBlue());
	}

	public void Visit(LineTo lineTo)
	{
		double x = lineTo.X;
		double y = lineTo.Y;
		// Both coordinates are replaced together when either is out of range; an in-range pair
		// leaves the original operator.
		if (TryTruncate(x, y, out var x2, out var y2))
		{
			operators[index] = new LineTo(x2, y2);
		}
	}

	public void Visit(MoveTo moveTo)
	{
		double x = moveTo.X;
		double y = moveTo.Y;
		if (TryTruncate(x, y, out var x2, out var y2))
		{
			operators[index] = new MoveTo(x2, y2);
		}
	}

	public void Visit(SetWordSpacing setWordSpacing)
	{
	}

	public void Visit(ClosePathStroke closePathStroke)
	{
	}

	public void Visit(MoveTextPositionSetLeading moveTextPositionSetLeading)
	{
	}

	public void Visit(SelectFont selectFont)
	{
		// Only a font selection with a null or empty name is acted on.
		if (!String.IsNullOrEmpty(selectFont.Name))
		{
			return;
		}
		// num and num2 bound the enclosing text block: the nearest BT before this operator and the
		// nearest ET after it. With no BT the range starts at 1, and with no ET it ends at the
		// last operator.
		int num = 1;
		int num2 = operators.Count;
		for (int num3 = index - 1; num3 >= 1; num3--)
		{
			if (operators[num3] is BT)
			{
				num = num3;
				break;
			}
		}
		for (int i = index + 1; i <= operators.Count; i++)
		{
			if (operators[i] is ET)
			{
				num2 = i;
				break;
			}
		}
		bool flag = false;
		// Scans strictly between the bounds; flag turns true at the first text-showing operator
		// with non-empty text.
		for (int j = num + 1; j < num2; j++)
		{
			if (operators[j] is TextShowOperator textShowOperator)
			{
				flag = !String.IsNullOrEmpty(textShowOperator.Text);
				if (flag)
				{
					break;
				}
			}
		}
		int num4;
		string text = null;
		string item = null;
		// For a page the issue carries its object id and page number; for a form or pattern it
		// carries only the object id, and the page number stays null.
		if (operators.Owner is Page page)
		{
			num4 = page.EngineObject.GetObjectId();
			text = num4.ToString();
			num4 = page.Number;
			item = num4.ToString();
		}
		else
		{
			if (operators.Owner is XForm xForm)
			{
				num4 = xForm.EngineObject.GetObjectId();
				text = num4.ToString();
			}
			if (operators.Owner is PatternObject pattern)
			{
				num4 = pattern.GetObjectId();
				text = num4.ToString();
			}
		}
		// The boolean argument is true exactly when the block has no text, which is the case where
		// the block is queued for removal below.
		context.AddIssue(StringTable2.GetString(735008668), context.GetName(), text, item, StringTable2.GetString(734331046), !flag, null);
		if (flag)
		{
			return;
		}
		// Queues the whole block, including BT and ET, for deletion; Contains stops an index from
		// being queued twice when several nameless fonts share a block.
		for (int k = num; k <= num2; k++)
		{
			if (!removedIndices.Contains(k))
			{
				removedIndices.Add(k);
			}
		}
	}

	public void Visit(ShowText showText)
	{
		CheckTextLength(showText.Text);
	}

	/// <summary>
	/// Returns false and reports one issue when the text is longer than the limit from GetIndex;
	/// with no glyph info every string passes.
	/// </summary>
	private bool CheckTextLength(string text)
	{
		if (glyphInfo != null && text.Length > glyphInfo.GetIndex())
		{
			context.AddIssue(StringTable2.GetString(735008668), glyphInfo.GetProfileName(), null, null, StringTable2.GetString(734330983), false, null);
			return false;
		}
		return true;
	}

	public void Visit(SetGlyphsPositionShowText setGlyphsPositionShowText)
	{
		// Stops at the first over-long entry, so one operator raises at most one issue.
		foreach (GlyphPosition glyphPosition in setGlyphsPositionShowText.GlyphPositions)
		{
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

	public void Visit(Stroke stroke)
	{
	}

	public void Visit(SetColorStroke setColorStroke)
	{
	}

	public void Visit(SetColor setColor)
	{
	}

	public void Visit(SetAdvancedColorStroke setGrayStroke)
	{
		ProcessPattern(setGrayStroke.PatternName);
	}

	public void Visit(SetAdvancedColor setAdvancedColor)
	{
		ProcessPattern(setAdvancedColor.PatternName);
	}

	/// <summary>
	/// Pattern operators live in their own content stream, so a fresh rewriter processes them;
	/// names that do not resolve to a pattern are ignored.
	/// </summary>
	private void ProcessPattern(string name)
	{
		using (PatternObject pattern = resources.FindResource(name) as PatternObject)
		{
			if (pattern == null)
			{
				return;
			}
			// A pattern whose dictionary has this key resolves names against its own resources;
			// otherwise it inherits the caller's.
			Resources patternResources = (pattern.GetDictionary().ContainsKey(StringTable2.GetString(734773989)) ? pattern.GetResources() : resources);
			try
			{
				// Updates are resumed in finally, so a failure inside the nested walk still
				// resumes them.
				pattern.Contents.SuppressUpdate();
				ContentStreamRewriter rewriter = new ContentStreamRewriter(context, patternResources);
				rewriter.Process(pattern.Contents);
				// The nested rewriter starts at depth zero, so its maximum is compared on its own,
				// not added to the current depth.
				if (maxDepth < rewriter.maxDepth)
				{
					maxDepth = rewriter.maxDepth;
				}
			}
			finally
			{
				pattern.Contents.ResumeUpdate();
			}
		}
	}

	public void Visit(ShFill shFill)
	{
	}

	public void Visit(MoveToNextLine moveToNextLine)
	{
	}

	public void Visit(SetCharacterSpacing setCharacterSpacing)
	{
	}

	public void Visit(MoveTextPosition moveTextPosition)
	{
	}

	public void Visit(CurveTo2 curveTo)
	{
	}

	public void Visit(EOClip eOClip)
	{
	}

	public void Visit(SetHorizontalTextScaling setHorizontalTextScaling)
	{
	}

	public void Visit(CurveTo1 curveTo)
	{
	}

	public void Visit(Clip clip)
	{
	}

	public void Visit(SetLineWidth setLineWidth)
	{
	}

	public void Visit(SetLineJoin setLineJoin)
	{
	}

	public void Visit(EX eX)
	{
	}

	public void Visit(ET eT)
	{
	}

	public void Visit(EMC eMC)
	{
	}

	public void Visit(EI eI)
	{
	}

	public void Visit(DP dP)
	{
	}

	public void Visit(Do doParam)
	{
	}

	public void Visit(SetDash setDash)
	{
		if (glyphInfo == null)
		{
			return;
		}
		List<IDocumentNode> list = (setDash.GetOperand() as DashOperand).GetElements();
		if (list.Count == 0)
		{
			return;
		}
		// num works as a flag: it drops to 0 when any fractional dash value is out of range, and
		// then the phase, if present, is checked the same way. Whole numbers always pass.
		int num = 1;
		foreach (IDocumentNode item in list[0].GetOwner())
		{
			double num2 = item.GetItems().GetDouble();
			if (DictionaryValueReader.IsFractional(num2) && !glyphInfo.IsInRange(num2))
			{
				num = 0;
				break;
			}
		}
		if (num != 0 && list.Count > 1)
		{
			AnnotationList phase = list[1].GetItems();
			num = ((!DictionaryValueReader.IsFractional(phase.GetDouble()) || glyphInfo.IsInRange(phase.GetDouble())) ? 1 : 0);
		}
		if (num == 0)
		{
			operators[index] = new SetDash(setDash.Pattern, setDash.Phase);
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

	public void Visit(SetColorSpace setColorSpace)
	{
	}

	public void Visit(ConcatenateMatrix cm)
	{
		if (glyphInfo == null)
		{
			return;
		}
		// The matrix changes only when some element is fractional and out of range.
		bool flag = true;
		double[] data = cm.Matrix.Data;
		foreach (double num in data)
		{
			if (DictionaryValueReader.IsFractional(num) && !glyphInfo.IsInRange(num))
			{
				flag = false;
				break;
			}
		}
		if (!flag)
		{
			// All six components are rounded, not only the failing one, with midpoints away from
			// zero: 2.5 becomes 3 and -2.5 becomes -3.
			operators[index] = new ConcatenateMatrix(Math.Round(cm.Matrix.A, MidpointRounding.AwayFromZero), Math.Round(cm.Matrix.B, MidpointRounding.AwayFromZero), Math.Round(cm.Matrix.C, MidpointRounding.AwayFromZero), Math.Round(cm.Matrix.D, MidpointRounding.AwayFromZero), Math.Round(cm.Matrix.E, MidpointRounding.AwayFromZero), Math.Round(cm.Matrix.F, MidpointRounding.AwayFromZero));
		}
	}

	public void Visit(CurveTo curveTo)
	{
		// Each control point is checked on its own, and the operator is replaced once if any point
		// changed.
		bool flag = false;
		if (TryTruncate(curveTo.X1, curveTo.Y1, out var x, out var y))
		{
			curveTo.X1 = x;
			curveTo.Y1 = y;
			flag = true;
		}
		if (TryTruncate(curveTo.X2, curveTo.Y2, out var x2, out var y2))
		{
			curveTo.X2 = x2;
			curveTo.Y2 = y2;
			flag = true;
		}
		if (TryTruncate(curveTo.X3, curveTo.Y3, out var x3, out var y3))
		{
			curveTo.X3 = x3;
			curveTo.Y3 = y3;
			flag = true;
		}
		if (flag)
		{
			operators[index] = new CurveTo(curveTo.X1, curveTo.Y1, curveTo.X2, curveTo.Y2, curveTo.X3, curveTo.Y3);
		}
	}

	public void Visit(BX bX)
	{
	}

	public void Visit(BT bT)
	{
	}

	public void Visit(BMC bMC)
	{
	}

	public void Visit(BI bI)
	{
	}

	public void Visit(BDC bDC)
	{
	}

	public void Visit(FillStroke fillStroke)
	{
	}

	public void Visit(ClosePathFillStroke closePathFillStroke)
	{
	}

	public void Visit(EOFillStroke eOFillStroke)
	{
	}

	public void Visit(ClosePathEOFillStroke closePathEOFillStroke)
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

	public void Visit(TextOperator op)
	{
	}

	/// <summary>
	/// Casting truncates toward zero: 1234.7 becomes 1234 and -0.9 becomes 0. Returns false with
	/// zero outputs when glyph info is absent or both values are in range.
	/// </summary>
	private bool TryTruncate(double x, double y, out int truncatedX, out int truncatedY)
	{
		if (glyphInfo != null && (!glyphInfo.IsInRange(x) || !glyphInfo.IsInRange(y)))
		{
			truncatedX = (int)x;
			truncatedY = (int)y;
			return true;
		}
		truncatedX = 0;
		truncatedY = 0;
		return false;
	}

	[Serializable]
	private sealed class DescendingComparer
	{
		public static Comparison<int> comparison;

		public static readonly DescendingComparer Instance = new DescendingComparer();

		internal int Compare(int x, int y)
		{
			// Gives descending order: Compare(2, 5) returns 3, which places 5 before 2.
			return y - x;
		}
	}

	/// <summary>
	/// Carries the maximum save depth a Process call reached, including depth reached inside
	/// patterns.
	/// </summary>
	internal sealed class DepthResult
	{
		private readonly int maxDepth;

		internal DepthResult(int maxDepth)
		{
			this.maxDepth = maxDepth;
		}

		public int GetMaxDepth()
		{
			return maxDepth;
		}
	}
}
