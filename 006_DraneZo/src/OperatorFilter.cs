/*
 * Walks one operator collection with a visitor and rewrites it in place. When a profile or
 * transform is supplied, colour operators are switched between RGB and CMYK. Coordinates and
 * matrix entries that the glyph metrics reject are truncated to integers. Text blocks with an
 * empty font name, and EI operators with no open BI, are reported and queued for deletion. GSave
 * and GRestore drive a nesting depth and parallel stacks of stroke and fill colour spaces, which
 * decide how generic colour operators are converted. Referenced patterns and forms are filtered
 * recursively, and Filter returns the deepest nesting seen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DraneZo;
using DraneZo.Operators;

internal sealed class OperatorFilter : IOperatorSelector
{
	/// <summary>
	/// Carries the deepest GSave nesting found back to the caller of Filter, including nested
	/// patterns and forms.
	/// </summary>
	internal sealed class FilterResult
	{
		private readonly int depth;

		internal FilterResult(int depth)
		{
			this.depth = depth;
		}

		public int GetDepth()
		{
			return depth;
		}
	}

	private readonly ReportSink2 reportSink;

	private readonly IGlyphMetrics glyphMetrics;

	private readonly Resources resources;

	private readonly RgbProfile rgbProfile;

	private readonly CmykTransform cmykTransform;

	/// <summary>
	/// One-based position of the operator being visited; Visit methods write replacements to
	/// operators[currentIndex].
	/// </summary>
	private int currentIndex;

	private OperatorCollection operators;

	private int depth;

	/// <summary>
	/// Indices queued for removal; they are deleted only after the whole walk so positions stay
	/// stable while visiting.
	/// </summary>
	private readonly List<int> deletedIndices;

	private int maxDepth;

	/// <summary>
	/// Pending BI operators, popped by each EI that closes one.
	/// </summary>
	private readonly Stack<BI> inlineImages;

	/// <summary>
	/// Each stack always holds at least the entry pushed in the constructor; the top is the colour
	/// space in force at the current nesting level.
	/// </summary>
	private readonly Stack<ColorSpaceKind4> strokeColorSpaces;

	private readonly Stack<ColorSpaceKind4> fillColorSpaces;

	public OperatorFilter(ReportSink2 reportSink, Resources resources, RgbProfile rgbProfile, CmykTransform cmykTransform, ColorSpaceKind4 strokeColorSpace = ColorSpaceKind4.Unknown, ColorSpaceKind4 fillColorSpace = ColorSpaceKind4.Unknown)
	{
		this.reportSink = reportSink;
		// When the sink does not implement IGlyphMetrics this is null, and the text-length, dash,
		// matrix and coordinate checks are all skipped.
		glyphMetrics = reportSink as IGlyphMetrics;
		this.resources = resources;
		this.rgbProfile = rgbProfile;
		this.cmykTransform = cmykTransform;
		deletedIndices = new List<int>();
		inlineImages = new Stack<BI>();
		strokeColorSpaces = new Stack<ColorSpaceKind4>();
		strokeColorSpaces.Push(strokeColorSpace);
		fillColorSpaces = new Stack<ColorSpaceKind4>();
		fillColorSpaces.Push(fillColorSpace);
	}

	public FilterResult Filter(OperatorCollection collection)
	{
		operators = collection;
		// The collection is indexed from 1, and count is read once before the loop; replacements
		// keep the size unchanged and deletions are deferred.
		currentIndex = 1;
		int count = collection.Count;
		while (currentIndex <= count)
		{
			collection[currentIndex].Accept(this);
			currentIndex++;
		}
		if (deletedIndices.Count > 0)
		{
			// Sorting in descending order means deleting a high index never shifts a lower one
			// still waiting; with queued {3, 7, 5}, removal runs 7, 5, 3.
			deletedIndices.Sort((int first, int second) => second - first);
			foreach (int item in deletedIndices)
			{
				operators.DeleteAt(item);
			}
		}
		return new FilterResult(maxDepth);
	}

	public void Visit(Fill op)
	{
	}

	public void Visit(ObsoleteFill op)
	{
	}

	public void Visit(EOFill op)
	{
	}

	public void Visit(SetGrayStroke op)
	{
		SetStrokeColorSpace(ColorSpaceKind4.DeviceGray);
	}

	/// <summary>
	/// Replaces the top entry rather than pushing, so the change lasts only until the next GRestore
	/// at this level.
	/// </summary>
	private void SetStrokeColorSpace(ColorSpaceKind4 kind)
	{
		strokeColorSpaces.Pop();
		strokeColorSpaces.Push(kind);
	}

	public void Visit(SetGray op)
	{
		SetFillColorSpace(ColorSpaceKind4.DeviceGray);
	}

	private void SetFillColorSpace(ColorSpaceKind4 kind)
	{
		fillColorSpaces.Pop();
		fillColorSpaces.Push(kind);
	}

	public void Visit(GS op)
	{
	}

	public void Visit(ClosePath op)
	{
	}

	public void Visit(SetFlat op)
	{
	}

	public void Visit(ID op)
	{
	}

	public void Visit(SetColorRenderingIntent op)
	{
	}

	public void Visit(SetLineCap op)
	{
	}

	public void Visit(SetMiterLimit op)
	{
	}

	public void Visit(MP op)
	{
	}

	public void Visit(EndPath op)
	{
	}

	public void Visit(GSave op)
	{
		depth++;
		if (maxDepth < depth)
		{
			maxDepth = depth;
		}
		// Each save level starts with the colour spaces of its parent.
		strokeColorSpaces.Push(strokeColorSpaces.Peek());
		fillColorSpaces.Push(fillColorSpaces.Peek());
	}

	public void Visit(GRestore op)
	{
		depth--;
		// Both stacks are pushed and popped together, so the stroke count also guards the fill
		// stack. The constructor's entry is never popped, so an unmatched GRestore keeps the outer
		// colour spaces.
		if (strokeColorSpaces.Count > 1)
		{
			strokeColorSpaces.Pop();
			fillColorSpaces.Pop();
		}
	}

	public void Visit(Re op)
	{
	}

	public void Visit(SetRGBColorStroke op)
	{
		// With no RGB profile the operator stays as it is and only the tracked space changes.
		// Otherwise the operator is replaced by its CMYK equivalent and the tracked space becomes
		// DeviceCMYK.
		if (rgbProfile == null)
		{
			SetStrokeColorSpace(ColorSpaceKind4.DeviceRGB);
			return;
		}
		CmykColor2 cmyk = ColorConverter.gsav(new RgbColor2(op.R, op.G, op.B), rgbProfile);
		operators[currentIndex] = new SetCMYKColorStroke(cmyk.gocy(), cmyk.goda(), cmyk.godc(), cmyk.gode());
		SetStrokeColorSpace(ColorSpaceKind4.DeviceCMYK);
	}

	public void Visit(SetRGBColor op)
	{
		if (rgbProfile == null)
		{
			SetFillColorSpace(ColorSpaceKind4.DeviceRGB);
			return;
		}
		CmykColor2 cmyk = ColorConverter.gsav(new RgbColor2(op.R, op.G, op.B), rgbProfile);
		operators[currentIndex] = new SetCMYKColor(cmyk.gocy(), cmyk.goda(), cmyk.godc(), cmyk.gode());
		SetFillColorSpace(ColorSpaceKind4.DeviceCMYK);
	}

	public void Visit(SetCMYKColorStroke op)
	{
		// Mirrors the RGB case: when a CMYK transform is present, the operator is replaced by an
		// RGB one and the tracked space becomes DeviceRGB.
		if (cmykTransform == null)
		{
			SetStrokeColorSpace(ColorSpaceKind4.DeviceCMYK);
			return;
		}
		RgbColor2 rgb = ColorConverter.gsau(new CmykColor2(op.C, op.M, op.Y, op.K), cmykTransform, true);
		operators[currentIndex] = new SetRGBColorStroke(rgb.agjs(), rgb.agju(), rgb.agjw());
		SetStrokeColorSpace(ColorSpaceKind4.DeviceRGB);
	}

	public void Visit(SetCMYKColor op)
	{
		if (cmykTransform == null)
		{
			SetFillColorSpace(ColorSpaceKind4.DeviceCMYK);
			return;
		}
		RgbColor2 rgb = ColorConverter.gsau(new CmykColor2(op.C, op.M, op.Y, op.K), cmykTransform, true);
		operators[currentIndex] = new SetRGBColor(rgb.agjs(), rgb.agju(), rgb.agjw());
		SetFillColorSpace(ColorSpaceKind4.DeviceRGB);
	}

	public void Visit(LineTo op)
	{
		int x;
		int y;
		// TryRoundPoint returns false when the point is acceptable, leaving the original operator
		// untouched.
		if (!TryRoundPoint(op.X, op.Y, out x, out y))
		{
			return;
		}
		operators[currentIndex] = new LineTo(x, y);
	}

	public void Visit(MoveTo op)
	{
		int x;
		int y;
		if (!TryRoundPoint(op.X, op.Y, out x, out y))
		{
			return;
		}
		operators[currentIndex] = new MoveTo(x, y);
	}

	public void Visit(SetWordSpacing op)
	{
	}

	public void Visit(ClosePathStroke op)
	{
	}

	public void Visit(MoveTextPositionSetLeading op)
	{
	}

	public void Visit(SelectFont op)
	{
		// Only a font selection with a missing or empty name is handled; any named font returns
		// immediately.
		if (!string.IsNullOrEmpty(op.Name))
		{
			return;
		}
		// start and end default to the first and last operator when no enclosing BT or ET is
		// found, so the block then reaches the edge of the collection.
		int start = 1;
		int end = operators.Count;
		for (int index = currentIndex - 1; index >= 1; index--)
		{
			if (operators[index] is BT)
			{
				start = index;
				break;
			}
		}
		for (int index = currentIndex + 1; index <= operators.Count; index++)
		{
			if (operators[index] is ET)
			{
				end = index;
				break;
			}
		}
		bool hasText = false;
		// Searches between BT and ET for a text-showing operator with non-empty text; one such
		// operator is enough to keep the block.
		for (int index = start + 1; index < end; index++)
		{
			TextShowOperator textShowOperator = operators[index] as TextShowOperator;
			if (textShowOperator != null)
			{
				hasText = !string.IsNullOrEmpty(textShowOperator.Text);
				if (hasText)
				{
					break;
				}
			}
		}
		string operatorsPath = GetOwnerPath();
		string pageNumber;
		if (operators.owner is Page page)
		{
			pageNumber = page.Number.ToString(NumberFormatInfo.InvariantInfo);
		}
		else
		{
			pageNumber = null;
		}
		// A report is issued whether or not the block has text, with !hasText passed alongside.
		reportSink.emsy(StringTable5.Lookup(-844762103), reportSink.__na6ded89f4b8536b4cfb054cc(), operatorsPath, pageNumber, StringTable5.Lookup(-844115840), !hasText, null);
		if (hasText)
		{
			return;
		}
		// Marks the whole block, BT and ET included. With BT at 3 and ET at 7, indices 3 to 7 are
		// queued, skipping any already queued by another empty selection in the same block.
		for (int index = start; index <= end; index++)
		{
			if (!deletedIndices.Contains(index))
			{
				deletedIndices.Add(index);
			}
		}
	}

	public void Visit(ShowText op)
	{
		CheckText(op.Text);
	}

	/// <summary>
	/// Returns true when there are no glyph metrics or the text length is within the limit given by
	/// glyphMetrics. Longer text is reported and false is returned. The operator is never changed
	/// or deleted here.
	/// </summary>
	private bool CheckText(string text)
	{
		if (glyphMetrics == null)
		{
			return true;
		}
		int length = text.Length;
		if (length <= glyphMetrics.__n68651ce120670fabf7ee5e39())
		{
			return true;
		}
		reportSink.emsy(StringTable5.Lookup(-844762103), glyphMetrics.GetGlyphName(), null, null, StringTable5.Lookup(-844115647), false, null);
		return false;
	}

	public void Visit(SetGlyphsPositionShowText op)
	{
		GlyphPosition[] glyphPositions = op.GlyphPositions;
		// Stops at the first failing entry, so one operator yields at most one report.
		foreach (GlyphPosition glyphPosition in glyphPositions)
		{
			if (!CheckText(glyphPosition.Text))
			{
				break;
			}
		}
	}

	public void Visit(SetTextLeading op)
	{
	}

	public void Visit(SetTextMatrix op)
	{
	}

	public void Visit(SetTextRenderingMode op)
	{
	}

	public void Visit(SetTextRise op)
	{
	}

	public void Visit(Stroke op)
	{
	}

	public void Visit(SetColorStroke op)
	{
		ConvertColor(strokeColorSpaces.Peek(), op);
	}

	/// <summary>
	/// Converts a generic colour operator only when its component count does not match the tracked
	/// space. Four components under DeviceRGB become three RGB values via the CMYK transform, and
	/// three under DeviceCMYK become four via the RGB profile. Other spaces, or matching counts,
	/// leave the operator unchanged. A fresh T is built so the replacement keeps the original
	/// operator kind.
	/// </summary>
	private void ConvertColor<T>(ColorSpaceKind4 colorSpace, T op) where T : BasicSetColorOperator, new()
	{
		switch (colorSpace)
		{
		case ColorSpaceKind4.DeviceRGB:
			if (cmykTransform == null || op.Color.Length != 4)
			{
				break;
			}
			RgbColor2 rgb = ColorConverter.gsau(new CmykColor2(op.C, op.M, op.Y, op.K), cmykTransform, true);
			T rgbOperator = new T();
			rgbOperator.__nec276bd8e9fec5562e5987cc(new double[3]
			{
				rgb.agjs(),
				rgb.agju(),
				rgb.agjw()
			});
			operators[currentIndex] = rgbOperator;
			break;
		case ColorSpaceKind4.DeviceCMYK:
			if (rgbProfile == null || op.Color.Length != 3)
			{
				break;
			}
			CmykColor2 cmyk = ColorConverter.gsav(new RgbColor2(op.R, op.G, op.B), rgbProfile);
			T cmykOperator = new T();
			cmykOperator.__nec276bd8e9fec5562e5987cc(new double[4]
			{
				cmyk.gocy(),
				cmyk.goda(),
				cmyk.godc(),
				cmyk.gode()
			});
			operators[currentIndex] = cmykOperator;
			break;
		}
	}

	public void Visit(SetColor op)
	{
		ConvertColor(fillColorSpaces.Peek(), op);
	}

	public void Visit(SetAdvancedColorStroke op)
	{
		ConvertColor(strokeColorSpaces.Peek(), op);
		// The colour is handled first, then the named pattern's own content is filtered.
		ProcessPattern(op.PatternName);
	}

	public void Visit(SetAdvancedColor op)
	{
		ConvertColor(fillColorSpaces.Peek(), op);
		ProcessPattern(op.PatternName);
	}

	/// <summary>
	/// Names that do not resolve to PageContents are ignored. The pattern uses its own resources
	/// when its store has the looked-up key, and otherwise the resources of the content that
	/// references it.
	/// </summary>
	private void ProcessPattern(string name)
	{
		using PageContents pattern = resources.GetFontResource(name) as PageContents;
		if (pattern == null)
		{
			return;
		}
		Resources patternResources = (!pattern.GetStore().__n17a0c132b630464f00e94bed(StringTable5.Lookup(-845047438))) ? resources : pattern.GetResources();
		ProcessNested(pattern.Contents, patternResources);
	}

	private void ProcessNested(OperatorCollection contents, Resources contentResources)
	{
		// Updates on the nested collection are suppressed for the duration and always resumed in
		// finally, even if filtering throws.
		try
		{
			contents.SuppressUpdate();
			// The nested filter starts from the current colour spaces but keeps its own depth and
			// deletion list, so it applies its deletions to the nested content only.
			OperatorFilter nested = new OperatorFilter(reportSink, contentResources, rgbProfile, cmykTransform, strokeColorSpaces.Peek(), fillColorSpaces.Peek());
			nested.Filter(contents);
			// Nested depth is relative, so it is offset by the depth here: at depth 2, a form
			// reaching 3 levels records 5.
			int nestedDepth = nested.maxDepth + depth;
			if (maxDepth < nestedDepth)
			{
				maxDepth = nestedDepth;
			}
		}
		finally
		{
			contents.ResumeUpdate();
		}
	}

	public void Visit(ShFill op)
	{
	}

	public void Visit(MoveToNextLine op)
	{
	}

	public void Visit(SetCharacterSpacing op)
	{
	}

	public void Visit(MoveTextPosition op)
	{
	}

	public void Visit(CurveTo2 op)
	{
	}

	public void Visit(EOClip op)
	{
	}

	public void Visit(SetHorizontalTextScaling op)
	{
	}

	public void Visit(CurveTo1 op)
	{
	}

	public void Visit(Clip op)
	{
	}

	public void Visit(SetLineWidth op)
	{
	}

	public void Visit(SetLineJoin op)
	{
	}

	public void Visit(EX op)
	{
	}

	public void Visit(ET op)
	{
	}

	public void Visit(EMC op)
	{
	}

	public void Visit(EI op)
	{
		// An EI with no pending BI is reported and queued for deletion; otherwise it closes the
		// most recent BI.
		if (inlineImages.Count == 0)
		{
			string operatorsPath = GetOwnerPath();
			string pageNumber;
			if (operators.owner is Page page)
			{
				pageNumber = page.Number.ToString(NumberFormatInfo.InvariantInfo);
			}
			else
			{
				pageNumber = null;
			}
			reportSink.emsy(StringTable5.Lookup(-844762103), reportSink.__n4c1eab2695a42b59b022e9c6(), operatorsPath, pageNumber, string.Format(NumberFormatInfo.InvariantInfo, StringTable5.Lookup(-844115682), FontNames.fekx), true, null);
			deletedIndices.Add(currentIndex);
		}
		else
		{
			inlineImages.Pop();
		}
	}

	public void Visit(DP op)
	{
	}

	public void Visit(Do op)
	{
		ProcessForm(op.Name);
	}

	private void ProcessForm(string name)
	{
		// Unknown form names are skipped. A known form is filtered with its own resources or the
		// inherited ones, chosen the same way as for patterns.
		if (!resources.Forms.hkyq(name))
		{
			return;
		}
		using XForm xForm = resources.Forms[name];
		Resources formResources = (!xForm.hkxn.__n60ce7a6f460d0f6727ed136b().__n17a0c132b630464f00e94bed(StringTable5.Lookup(-845047438))) ? resources : xForm.GetResources();
		ProcessNested(xForm.Contents, formResources);
	}

	public void Visit(SetDash op)
	{
		if (glyphMetrics == null)
		{
			return;
		}
		// The raw operands are inspected so that the kind of each value, integer or real, is
		// known.
		List<OperandValue> values = (op.__n2ae68a22d5b42505489e5029() as DashOperatorSource).Values();
		if (values.Count == 0)
		{
			return;
		}
		bool isValid = true;
		// Any real element of the first operand that IsScaled rejects makes the dash invalid;
		// integer elements always pass. The phase passes if it is an integer or IsScaled accepts
		// it.
		foreach (OperandValue element in values[0].efue())
		{
			if (element.eftv == DashElementKind.Real && !glyphMetrics.IsScaled(element.efuk()))
			{
				isValid = false;
				break;
			}
		}
		if (isValid && values.Count > 1)
		{
			OperandValue phase = values[1];
			isValid = phase.eftv == DashElementKind.Integer || glyphMetrics.IsScaled(phase.efuk());
		}
		if (!isValid)
		{
			operators[currentIndex] = new SetDash(op.Pattern, op.Phase);
		}
	}

	public void Visit(SetCharWidth op)
	{
	}

	public void Visit(SetCharWidthBoundingBox op)
	{
	}

	public void Visit(SetColorSpaceStroke op)
	{
		SetStrokeColorSpace(ResolveColorSpace(op.Name));
	}

	/// <summary>
	/// Maps a colour space name to a kind. It first tries the name directly with MathHelper.apdc,
	/// then looks it up in the dictionary from the resource handle, where the entry may be a name
	/// or an array whose first item is the name. A name that is not found or not recognised throws
	/// InvalidOperationException, which stops the whole Filter call.
	/// </summary>
	private ColorSpaceKind4 ResolveColorSpace(string name)
	{

		if (MathHelper.apdc(name, out var kind))
			return kind;

		if (resources.GetResourceHandle().__n9f614be54de00dcc9b2d6b0d() == null || !resources.GetResourceHandle().__n9f614be54de00dcc9b2d6b0d().__n17a0c132b630464f00e94bed(name))
		{
			throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, StringTable5.Lookup(-844115503), name));
		}
		PdfObject colorSpace = resources.GetResourceHandle().__n9f614be54de00dcc9b2d6b0d()[name];
		INamedValue namedValue = colorSpace.__n487f7410cdcd3a7db89440b4();
		if (namedValue != null)
		{
			if (MathHelper.apdc(namedValue.GetName(), out kind))
			{
				return kind;
			}
			throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, StringTable5.Lookup(-844115503), namedValue.GetName()));
		}
		IItemList3 items = colorSpace.__n11a3872c28fcfe6b207b95d2();
		if (items != null)
		{
			namedValue = items[0].__n487f7410cdcd3a7db89440b4();
			if (MathHelper.apdc(namedValue.GetName(), out kind))
			{
				return kind;
			}
			throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, StringTable5.Lookup(-844115503), namedValue.GetName()));
		}
		throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, StringTable5.Lookup(-844115503), name));
	}

	public void Visit(SetColorSpace op)
	{
		SetFillColorSpace(ResolveColorSpace(op.Name));
	}

	public void Visit(ConcatenateMatrix op)
	{
		if (glyphMetrics == null)
		{
			return;
		}
		bool unchanged = true;
		// Entries that are non-integer and rejected by IsScaled are truncated toward zero, so 2.75
		// becomes 2 and -0.5 becomes 0. The operator is replaced only if at least one entry
		// changed.
		Matrix matrix = new Matrix(op.Matrix);
		for (int i = 0; i < matrix.Data.Length; i++)
		{
			double value = matrix.Data[i];
			if (PdfUtilities.IsNonInteger(value) && !glyphMetrics.IsScaled(value))
			{
				matrix.Data[i] = (int)value;
				unchanged = false;
			}
		}
		if (!unchanged)
		{
			operators[currentIndex] = new ConcatenateMatrix(matrix);
		}
	}

	public void Visit(CurveTo op)
	{
		// Each control point is tested separately, so only the points that TryRoundPoint flags are
		// truncated and the others keep their fractional values.
		bool firstRounded = TryRoundPoint(op.X1, op.Y1, out var x, out var y);
		bool secondRounded = TryRoundPoint(op.X2, op.Y2, out var x2, out var y2);
		bool thirdRounded = TryRoundPoint(op.X3, op.Y3, out var x3, out var y3);
		bool changed = firstRounded || secondRounded || thirdRounded;
		if (firstRounded)
		{
			op.X1 = x;
			op.Y1 = y;
		}
		if (secondRounded)
		{
			op.X2 = x2;
			op.Y2 = y2;
		}
		if (thirdRounded)
		{
			op.X3 = x3;
			op.Y3 = y3;
		}
		if (changed)
		{
			operators[currentIndex] = new CurveTo(op.X1, op.Y1, op.X2, op.Y2, op.X3, op.Y3);
		}
	}

	public void Visit(BX op)
	{
	}

	public void Visit(BT op)
	{
	}

	public void Visit(BMC op)
	{
	}

	public void Visit(BI op)
	{
		inlineImages.Push(op);
	}

	public void Visit(BDC op)
	{
	}

	public void Visit(FillStroke op)
	{
	}

	public void Visit(ClosePathFillStroke op)
	{
	}

	public void Visit(EOFillStroke op)
	{
	}

	public void Visit(ClosePathEOFillStroke op)
	{
	}

	public void Visit(MoveToNextLineShowText op)
	{
		CheckText(op.Text);
	}

	public void Visit(SetSpacingMoveToNextLineShowText op)
	{
		CheckText(op.Text);
	}

	public void Visit(TextOperator op)
	{
	}

	/// <summary>
	/// Returns truncated coordinates when glyph metrics exist and IsScaled rejects either
	/// coordinate. Both coordinates are truncated then, so (10.6, 5.25) becomes (10, 5) even if
	/// only x failed. Otherwise it returns false with zeros that callers ignore.
	/// </summary>
	private bool TryRoundPoint(double x, double y, out int roundedX, out int roundedY)
	{
		if (glyphMetrics != null && (!glyphMetrics.IsScaled(x) || !glyphMetrics.IsScaled(y)))
		{
			roundedX = (int)x;
			roundedY = (int)y;
			return true;
		}
		roundedX = 0;
		roundedY = 0;
		return false;
	}

	/// <summary>
	/// Returns the GetDepth value of the owning page, form or page contents as an invariant string,
	/// or null for any other owner.
	/// </summary>
	private string GetOwnerPath()
	{
		if (operators.owner is Page page)
		{
			return page.hidf.GetDepth().ToString(NumberFormatInfo.InvariantInfo);
		}
		if (operators.owner is XForm xForm)
		{
			return xForm.hkxn.GetDepth().ToString(NumberFormatInfo.InvariantInfo);
		}
		if (operators.owner is PageContents pageContents)
		{
			return pageContents.GetDepth().ToString(NumberFormatInfo.InvariantInfo);
		}
		return null;
	}
}
