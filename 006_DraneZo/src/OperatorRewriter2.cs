/*
 * Rewrites a 1-based content-stream operator list in place by visiting each operator. It converts
 * RGB and CMYK colour operators when the matching converter is set. It truncates coordinates and
 * matrix entries that the font descriptor rejects, and it removes orphan EI operators and text
 * blocks whose SelectFont has an empty name. The rewriter tracks graphics-state nesting depth and
 * per-level stroke and fill colour spaces. It recurses into patterns and Do forms with a child
 * rewriter that shares the set of references in progress, and it returns the deepest nesting
 * reached, counting nested content.
 */
using DraneZo;
using DraneZo.Operators;
using System;
using System.Collections.Generic;

internal sealed class OperatorRewriter2 : IOperatorSelector
{
    private readonly DiagnosticContext2 context;

    private readonly IFontDescriptor descriptor;

    private readonly Resources currentResources;

    private readonly GrayscaleConverter rgbToCmykConverter;

    private readonly CmykToRgbConverter cmykToRgbConverter;

    /// <summary>
    /// Position of the operator being visited, so visitors can replace operators[currentIndex] in
    /// place.
    /// </summary>
    private int currentIndex;

    private OperatorCollection operators;

    /// <summary>
    /// Current GSave nesting level; incremented by GSave, decremented by GRestore.
    /// </summary>
    private int depth;

    /// <summary>
    /// Deferred removals: the indices are collected during the walk and removed only afterwards, so
    /// positions seen by later visitors stay valid. The list may hold duplicates.
    /// </summary>
    private readonly List<int> indicesToRemove;

    /// <summary>
    /// Highest depth reached, including the depth inside nested forms and patterns offset by the
    /// depth at the point of entry.
    /// </summary>
    private int maxDepth;

    /// <summary>
    /// Open BI operators; each EI pops one, and an EI with none open is reported and removed.
    /// </summary>
    private readonly Stack<BI> inlineImages;

    /// <summary>
    /// One colour-space entry per graphics-state level. The constructor seeds the bottom entry and
    /// GRestore never pops it, so Peek always succeeds.
    /// </summary>
    private readonly Stack<ColorSpaceKind> strokeColorSpaces;

    private readonly Stack<ColorSpaceKind> fillColorSpaces;

    /// <summary>
    /// References of forms and patterns currently being processed. Nested rewriters receive the
    /// same set, so a form that reaches itself through Do or a pattern is skipped instead of
    /// recursing.
    /// </summary>
    private HashSet<string> activeContents;

    public OperatorRewriter2(DiagnosticContext2 context, Resources resources, GrayscaleConverter rgbToCmykConverter, CmykToRgbConverter cmykToRgbConverter, ColorSpaceKind strokeColorSpace = ColorSpaceKind.Unknown, ColorSpaceKind fillColorSpace = ColorSpaceKind.Unknown)
    {
        this.context = context;
        // Null when the context does not implement IFontDescriptor; every numeric and text-length
        // check below then returns early and changes nothing.
        descriptor = context as IFontDescriptor;
        currentResources = resources;
        this.rgbToCmykConverter = rgbToCmykConverter;
        this.cmykToRgbConverter = cmykToRgbConverter;
        indicesToRemove = new List<int>();
        inlineImages = new Stack<BI>();
        strokeColorSpaces = new Stack<ColorSpaceKind>();
        // The stacks start with the caller's colour spaces so a nested rewriter inherits the state
        // in effect at the Do or pattern operator.
        strokeColorSpaces.Push(strokeColorSpace);
        fillColorSpaces = new Stack<ColorSpaceKind>();
        fillColorSpaces.Push(fillColorSpace);
        activeContents = new HashSet<string>();
    }

    /// <summary>
    /// Walks indices 1..Count, letting each operator dispatch to the matching Visit overload.
    /// Afterwards it applies the deferred removals and reports the maximum depth.
    /// </summary>
    public RewriteResult RewriteOperators(OperatorCollection collection)
    {
        operators = collection;
        currentIndex = 1;
        // Count is read once. Visitors only replace elements during the walk and never insert or
        // remove, so the bound stays correct.
        int count = collection.Count;
        while (currentIndex <= count)
        {
            collection[currentIndex].Accept(this);
            currentIndex++;
        }
        if (indicesToRemove.Count > 0)
        {
            // Sorting in descending order removes higher indices first. Each RemoveAt then leaves
            // the lower indices still to be removed pointing at the same operators. For example,
            // for {3, 7, 3} the order is 7, 3, 3.
            indicesToRemove.Sort(delegate (int x, int y)
            {
                return y - x;
            });
            int previous = -1;
            foreach (int item in indicesToRemove)
            {
                // Skips repeated indices, which occur when removal ranges overlap; removing the
                // same index twice would delete a different operator.
                if (item == previous)
                {
                    continue;
                }
                previous = item;
                operators.RemoveAt(item);
            }
        }
        return new RewriteResult(maxDepth);
    }

    public void Visit(global::DraneZo.Operators.Fill op)
    {
    }

    public void Visit(global::DraneZo.Operators.ObsoleteFill op)
    {
    }

    public void Visit(global::DraneZo.Operators.EOFill op)
    {
    }

    public void Visit(global::DraneZo.Operators.SetGrayStroke op)
    {
        SetStrokeColorSpace(ColorSpaceKind.DeviceGray);
    }

    /// <summary>
    /// Replaces the top entry rather than pushing, so the change lasts only until the enclosing
    /// GRestore pops this level.
    /// </summary>
    private void SetStrokeColorSpace(ColorSpaceKind colorSpace)
    {
        strokeColorSpaces.Pop();
        strokeColorSpaces.Push(colorSpace);
    }

    public void Visit(global::DraneZo.Operators.SetGray op)
    {
        SetFillColorSpace(ColorSpaceKind.DeviceGray);
    }

    private void SetFillColorSpace(ColorSpaceKind colorSpace)
    {
        fillColorSpaces.Pop();
        fillColorSpaces.Push(colorSpace);
    }

    public void Visit(global::DraneZo.Operators.GS op)
    {
    }

    public void Visit(global::DraneZo.Operators.ClosePath op)
    {
    }

    public void Visit(global::DraneZo.Operators.SetFlat op)
    {
    }

    public void Visit(global::DraneZo.Operators.ID op)
    {
    }

    public void Visit(global::DraneZo.Operators.SetColorRenderingIntent op)
    {
    }

    public void Visit(global::DraneZo.Operators.SetLineCap op)
    {
    }

    public void Visit(global::DraneZo.Operators.SetMiterLimit op)
    {
    }

    public void Visit(global::DraneZo.Operators.MP op)
    {
    }

    public void Visit(global::DraneZo.Operators.EndPath op)
    {
    }

    public void Visit(global::DraneZo.Operators.GSave op)
    {
        // Each GSave adds a level that copies the current colour spaces. A colour change inside
        // the saved state is then undone by the matching GRestore.
        depth++;
        if (maxDepth < depth)
        {
            maxDepth = depth;
        }
        strokeColorSpaces.Push(strokeColorSpaces.Peek());
        fillColorSpaces.Push(fillColorSpaces.Peek());
    }

    public void Visit(global::DraneZo.Operators.GRestore op)
    {
        depth--;
        // The Count > 1 guards keep the bottom entry when GRestore operators outnumber GSave
        // operators. depth, however, can still go below zero.
        if (strokeColorSpaces.Count > 1)
        {
            strokeColorSpaces.Pop();
        }
        if (fillColorSpaces.Count > 1)
        {
            fillColorSpaces.Pop();
        }
    }

    public void Visit(global::DraneZo.Operators.Re op)
    {
    }

    public void Visit(global::DraneZo.Operators.SetRGBColorStroke op)
    {
        // Without a converter only the colour space is recorded. Otherwise the RGB operator is
        // replaced by a CMYK one, and the stroke space becomes DeviceCMYK so later SetColorStroke
        // operands are judged against CMYK.
        if (rgbToCmykConverter == null)
        {
            SetStrokeColorSpace(ColorSpaceKind.DeviceRGB);
            return;
        }
        CmykColorSpace cmyk = VectorConverter.WriteVector(new RgbColor3(op.R, op.G, op.B), rgbToCmykConverter);
        operators[currentIndex] = new SetCMYKColorStroke(cmyk.GetCyan(), cmyk.GetMagenta(), cmyk.GetYellow(), cmyk.GetBlack());
        SetStrokeColorSpace(ColorSpaceKind.DeviceCMYK);
    }

    public void Visit(global::DraneZo.Operators.SetRGBColor op)
    {
        if (rgbToCmykConverter == null)
        {
            SetFillColorSpace(ColorSpaceKind.DeviceRGB);
            return;
        }
        CmykColorSpace cmyk = VectorConverter.WriteVector(new RgbColor3(op.R, op.G, op.B), rgbToCmykConverter);
        operators[currentIndex] = new SetCMYKColor(cmyk.GetCyan(), cmyk.GetMagenta(), cmyk.GetYellow(), cmyk.GetBlack());
        SetFillColorSpace(ColorSpaceKind.DeviceCMYK);
    }

    public void Visit(global::DraneZo.Operators.SetCMYKColorStroke op)
    {
        // The mirror case: CMYK is replaced by RGB through cmykToRgbConverter, and the stroke
        // space is recorded as DeviceRGB.
        if (cmykToRgbConverter == null)
        {
            SetStrokeColorSpace(ColorSpaceKind.DeviceCMYK);
            return;
        }
        RgbColor3 rgb = VectorConverter.ReadVector(new CmykColorSpace(op.C, op.M, op.Y, op.K), cmykToRgbConverter, true);
        operators[currentIndex] = new SetRGBColorStroke(rgb.GetRed(), rgb.GetGreen(), rgb.GetBlue());
        SetStrokeColorSpace(ColorSpaceKind.DeviceRGB);
    }

    public void Visit(global::DraneZo.Operators.SetCMYKColor op)
    {
        if (cmykToRgbConverter == null)
        {
            SetFillColorSpace(ColorSpaceKind.DeviceCMYK);
            return;
        }
        RgbColor3 rgb = VectorConverter.ReadVector(new CmykColorSpace(op.C, op.M, op.Y, op.K), cmykToRgbConverter, true);
        operators[currentIndex] = new SetRGBColor(rgb.GetRed(), rgb.GetGreen(), rgb.GetBlue());
        SetFillColorSpace(ColorSpaceKind.DeviceRGB);
    }

    public void Visit(global::DraneZo.Operators.LineTo op)
    {
        // Replaces the operator only when TryRoundPoint reports that a coordinate was rejected;
        // otherwise the original stays untouched.
        if (TryRoundPoint(op.X, op.Y, out var x, out var y))
        {
            operators[currentIndex] = new DraneZo.Operators.LineTo(x, y);
        }
    }

    public void Visit(global::DraneZo.Operators.MoveTo op)
    {
        if (TryRoundPoint(op.X, op.Y, out var x, out var y))
        {
            operators[currentIndex] = new DraneZo.Operators.MoveTo(x, y);
        }
    }

    public void Visit(global::DraneZo.Operators.SetWordSpacing op)
    {
    }

    public void Visit(global::DraneZo.Operators.ClosePathStroke op)
    {
    }

    public void Visit(global::DraneZo.Operators.MoveTextPositionSetLeading op)
    {
    }

    public void Visit(global::DraneZo.Operators.SelectFont op)
    {
        // Acts only on a SelectFont with an empty or null name. A named font is left alone.
        if (!string.IsNullOrEmpty(op.Name))
        {
            return;
        }
        // Defaults cover the whole list when no enclosing BT or ET is found. For example, with no
        // BT before index 5 the range starts at 1.
        int start = 1;
        int end = operators.Count;
        for (int i = currentIndex - 1; i >= 1; i--)
        {
            if (operators[i] is global::DraneZo.Operators.BT)
            {
                start = i;
                break;
            }
        }
        for (int i = currentIndex + 1; i <= operators.Count; i++)
        {
            if (operators[i] is global::DraneZo.Operators.ET)
            {
                end = i;
                break;
            }
        }
        bool hasText = false;
        // Stops at the first show-text operator with non-empty text between BT and ET. Empty
        // strings let the scan continue.
        for (int j = start + 1; j < end; j++)
        {
            global::DraneZo.Operators.TextShowOperator textShowOperator = operators[j] as global::DraneZo.Operators.TextShowOperator;
            if (textShowOperator != null)
            {
                hasText = !string.IsNullOrEmpty(textShowOperator.Text);
                if (hasText)
                {
                    break;
                }
            }
        }
        string operatorPath = GetOperatorPath();
        string pageNumber = ((operators.Owner is DraneZo.Page page) ? new int?(page.Number).ToString() : null);
        // Every empty-name SelectFont is reported. The block is removed only when it shows no
        // text, and the !hasText argument records that outcome in the entry.
        context.WriteReportEntry("SIG004", context.ProfileName(), operatorPath, pageNumber, "SelectFont operator with empty font name", !hasText, null);
        if (hasText)
        {
            return;
        }
        // The inclusive range removes the BT and ET themselves along with everything between them.
        for (int k = start; k <= end; k++)
        {
            indicesToRemove.Add(k);
        }
    }

    public void Visit(global::DraneZo.Operators.ShowText op)
    {
        CheckTextLength(op.Text);
    }

    private bool CheckTextLength(string text)
    {
        // Text passes when there is no descriptor or when its length is at most
        // descriptor.Weight(). Otherwise a report entry is written and false is returned; the
        // operator itself is never changed.
        if (descriptor == null || text.Length <= descriptor.Weight())
        {
            return true;
        }
        context.WriteReportEntry("SIG004", descriptor.FamilyName(), null, null, "Text constants total zero bytes length exceeds threshold", false, null);
        return false;
    }

    public void Visit(global::DraneZo.Operators.SetGlyphsPositionShowText op)
    {
        // Stops at the first failing glyph text, so one operator yields at most one report entry.
        foreach (global::DraneZo.Operators.GlyphPosition glyphPosition in op.GlyphPositions)
        {
            if (!CheckTextLength(glyphPosition.Text))
            {
                break;
            }
        }
    }

    public void Visit(global::DraneZo.Operators.SetTextLeading op)
    {
    }

    public void Visit(global::DraneZo.Operators.SetTextMatrix op)
    {
    }

    public void Visit(global::DraneZo.Operators.SetTextRenderingMode op)
    {
    }

    public void Visit(global::DraneZo.Operators.SetTextRise op)
    {
    }

    public void Visit(global::DraneZo.Operators.Stroke op)
    {
    }

    public void Visit(global::DraneZo.Operators.SetColorStroke op)
    {
        ReplaceColor(strokeColorSpaces.Peek(), op);
    }

    /// <summary>
    /// T is the concrete operator type, so a replacement keeps the same kind (stroke or fill, plain
    /// or advanced). Only the component count is converted, based on the colour space recorded for
    /// the current level.
    /// </summary>
    private void ReplaceColor<T>(ColorSpaceKind colorSpace, T op) where T : BasicSetColorOperator, new()
    {
        switch (colorSpace)
        {
            case ColorSpaceKind.DeviceRGB:
                // Under DeviceRGB, four operands are read as C, M, Y, K and replaced with three
                // RGB components. Three operands, or a missing converter, leave the operator as
                // is.
                if (cmykToRgbConverter != null && op.Color.Length == 4)
                {
                    RgbColor3 rgb = VectorConverter.ReadVector(new CmykColorSpace(op.C, op.M, op.Y, op.K), cmykToRgbConverter, true);
                    T replacement = new T();
                    replacement.SetComponents(new double[3]
                    {
                        rgb.GetRed(),
                        rgb.GetGreen(),
                        rgb.GetBlue()
                    });
                    operators[currentIndex] = replacement;
                }
                break;
            case ColorSpaceKind.DeviceCMYK:
                // Under DeviceCMYK, three operands are converted to four CMYK components. Any
                // other colour-space kind leaves the operator unchanged.
                if (rgbToCmykConverter != null && op.Color.Length == 3)
                {
                    CmykColorSpace cmyk = VectorConverter.WriteVector(new RgbColor3(op.R, op.G, op.B), rgbToCmykConverter);
                    T replacement = new T();
                    replacement.SetComponents(new double[4]
                    {
                        cmyk.GetCyan(),
                        cmyk.GetMagenta(),
                        cmyk.GetYellow(),
                        cmyk.GetBlack()
                    });
                    operators[currentIndex] = replacement;
                }
                break;
        }
    }

    public void Visit(global::DraneZo.Operators.SetColor op)
    {
        ReplaceColor(fillColorSpaces.Peek(), op);
    }

    public void Visit(global::DraneZo.Operators.SetAdvancedColorStroke op)
    {
        ReplaceColor(strokeColorSpaces.Peek(), op);
        // The colour operands are handled first; then a pattern named by the operator is processed
        // as nested content.
        ProcessPattern(op.PatternName);
    }

    public void Visit(global::DraneZo.Operators.SetAdvancedColor op)
    {
        ReplaceColor(fillColorSpaces.Peek(), op);
        ProcessPattern(op.PatternName);
    }

    private void ProcessPattern(string name)
    {
        // Names that do not resolve to PageContent2 are ignored. A resolved pattern is disposed
        // once its content has been processed.
        PageContent2 content = currentResources.FindPattern(name) as PageContent2;
        if (content != null)
        {
            using (content)
            {
                string reference = content.GetReference().ToString();
                // Add returns false when this reference is already being processed higher up the
                // chain, which breaks cycles. The finally block releases the reference so the
                // pattern can be processed again at a later use.
                if (!activeContents.Add(reference))
                {
                    return;
                }
                try
                {
                    // The pattern's own resources are used only when its dictionary has a
                    // Resources entry; otherwise names resolve against the enclosing resources.
                    Resources resources = ((!content.GetResources3().ContainsKey("Resources")) ? currentResources : content.GetResources());
                    ProcessNested(content.Contents, resources);
                }
                finally
                {
                    activeContents.Remove(reference);
                }
            }
        }
    }

    private void ProcessNested(OperatorCollection collection, Resources resources)
    {
        try
        {
            // Updates on the nested collection are suppressed while it is rewritten and resumed in
            // finally, even when a visitor throws, for example from GetColorSpaceKind.
            collection.SuppressUpdate();
            OperatorRewriter2 nested = new OperatorRewriter2(context, resources, rgbToCmykConverter, cmykToRgbConverter, strokeColorSpaces.Peek(), fillColorSpaces.Peek());
            nested.activeContents = activeContents;
            nested.RewriteOperators(collection);
            // The child starts at depth zero, so its maximum is offset by the current depth. For
            // example, a Do at depth 2 into a form that reaches depth 3 gives 5.
            int nestedDepth = nested.maxDepth + depth;
            if (maxDepth < nestedDepth)
            {
                maxDepth = nestedDepth;
            }
        }
        finally
        {
            collection.ResumeUpdate();
        }
    }

    public void Visit(global::DraneZo.Operators.ShFill op)
    {
    }

    public void Visit(global::DraneZo.Operators.MoveToNextLine op)
    {
    }

    public void Visit(global::DraneZo.Operators.SetCharacterSpacing op)
    {
    }

    public void Visit(global::DraneZo.Operators.MoveTextPosition op)
    {
    }

    public void Visit(global::DraneZo.Operators.CurveTo2 op)
    {
    }

    public void Visit(global::DraneZo.Operators.EOClip op)
    {
    }

    public void Visit(global::DraneZo.Operators.SetHorizontalTextScaling op)
    {
    }

    public void Visit(global::DraneZo.Operators.CurveTo1 op)
    {
    }

    public void Visit(global::DraneZo.Operators.Clip op)
    {
    }

    public void Visit(global::DraneZo.Operators.SetLineWidth op)
    {
    }

    public void Visit(global::DraneZo.Operators.SetLineJoin op)
    {
    }

    public void Visit(global::DraneZo.Operators.EX op)
    {
    }

    public void Visit(global::DraneZo.Operators.ET op)
    {
    }

    public void Visit(global::DraneZo.Operators.EMC op)
    {
    }

    public void Visit(global::DraneZo.Operators.EI op)
    {
        // An EI with no open BI is reported and queued for removal. Otherwise it closes the most
        // recent BI.
        if (inlineImages.Count == 0)
        {
            string operatorPath = GetOperatorPath();
            string pageNumber = ((!(operators.Owner is DraneZo.Page)) ? null : new int?(((DraneZo.Page)operators.Owner).Number).ToString());
            context.WriteReportEntry("SIG004", context.NeedsAppearanceName(), operatorPath, pageNumber, string.Format("{0} operator without BI", StringResources.StringResource29), true, null);
            indicesToRemove.Add(currentIndex);
        }
        else
        {
            inlineImages.Pop();
        }
    }

    public void Visit(global::DraneZo.Operators.DP op)
    {
    }

    public void Visit(global::DraneZo.Operators.Do op)
    {
        ProcessForm(op.Name);
    }

    private void ProcessForm(string name)
    {
        // Unknown form names are skipped silently; a found form is disposed when processing ends.
        if (!currentResources.Forms.ContainsName(name))
        {
            return;
        }
        using XForm xForm = currentResources.Forms[name];
        string reference = xForm.FormObject.GetReference().ToString();
        if (!activeContents.Add(reference))
        {
            return;
        }
        try
        {
            // The same resource inheritance rule applies as for patterns, based on the form
            // dictionary's Resources key.
            Resources resources = ((!xForm.FormObject.GetDictionary().ContainsKey("Resources")) ? currentResources : xForm.GetResources());
            ProcessNested(xForm.Contents, resources);
        }
        finally
        {
            activeContents.Remove(reference);
        }
    }

    public void Visit(global::DraneZo.Operators.SetDash op)
    {
        if (descriptor == null)
        {
            return;
        }
        // Entry 0 holds the dash array and the optional entry 1 holds the phase.
        List<PdfValue> list = (op.GetDashArray() as DashPattern).GetValues();
        if (list.Count == 0)
        {
            return;
        }
        bool flag = true;
        foreach (PdfValue item in list[0].GetArray())
        {
            // Only real-valued entries are checked; integers always pass. The phase passes if it
            // is an integer or an allowed real.
            if (item.Kind == ValueKind.Real && !descriptor.IsAllowedReal(item.GetDouble()))
            {
                flag = false;
                break;
            }
        }
        if (flag && list.Count > 1)
        {
            PdfValue phase = list[1];
            flag = phase.Kind == ValueKind.Integer || descriptor.IsAllowedReal(phase.GetDouble());
        }
        // When any value fails, the operator is replaced by a new SetDash built from op.Pattern
        // and op.Phase.
        if (!flag)
        {
            operators[currentIndex] = new SetDash(op.Pattern, op.Phase);
        }
    }

    public void Visit(global::DraneZo.Operators.SetCharWidth op)
    {
    }

    public void Visit(global::DraneZo.Operators.SetCharWidthBoundingBox op)
    {
    }

    public void Visit(global::DraneZo.Operators.SetColorSpaceStroke op)
    {
        SetStrokeColorSpace(GetColorSpaceKind(op.Name));
    }

    /// <summary>
    /// Resolves a colour-space name in three steps. It first tries a device colour-space name. It
    /// then looks up the resource ColorSpaces entry and uses its named value, or else the first
    /// element of its list. Any unresolved case throws InvalidOperationException, which aborts the
    /// whole rewrite.
    /// </summary>
    private ColorSpaceKind GetColorSpaceKind(string name)
    {
        if (PdfUtility.TryParseColorSpace(name, out var kind))
        {
            return kind;
        }
        if (currentResources.GetResourceDictionary().GetColorSpaces() != null && currentResources.GetResourceDictionary().GetColorSpaces().ContainsKey(name))
        {
            IStreamObject colorSpace = currentResources.GetResourceDictionary().GetColorSpaces()[name];
            INamedValue namedValue = colorSpace.GetYuv();
            if (namedValue != null)
            {
                if (PdfUtility.TryParseColorSpace(namedValue.GetValue(), out kind))
                {
                    return kind;
                }
                throw new InvalidOperationException(string.Format("unsupported color space {0}", namedValue.GetValue()));
            }
            IMutableNodeList list = colorSpace.GetSdl();
            if (list != null)
            {
                // Indexes element 0 without checking the list length or the element's named value.
                namedValue = list[0].GetYuv();
                if (PdfUtility.TryParseColorSpace(namedValue.GetValue(), out kind))
                {
                    return kind;
                }
                throw new InvalidOperationException(string.Format("unsupported color space {0}", namedValue.GetValue()));
            }
        }
        throw new InvalidOperationException(string.Format("unsupported color space {0}", name));
    }

    public void Visit(global::DraneZo.Operators.SetColorSpace op)
    {
        SetFillColorSpace(GetColorSpaceKind(op.Name));
    }

    public void Visit(global::DraneZo.Operators.ConcatenateMatrix op)
    {
        if (descriptor == null)
        {
            return;
        }
        bool flag = true;
        DraneZo.Matrix matrix = new DraneZo.Matrix(op.Matrix);
        double[] data = matrix.Data;
        // Only non-integer entries rejected by the descriptor are truncated toward zero. For
        // example, 10.25 becomes 10 and -0.5 becomes 0; integer entries are never changed.
        for (int i = 0; i < data.Length; i++)
        {
            double num = data[i];
            if (CommonHelpers.IsNonInteger(num) && !descriptor.IsAllowedReal(num))
            {
                data[i] = (int)num;
                flag = false;
            }
        }
        if (!flag)
        {
            operators[currentIndex] = new global::DraneZo.Operators.ConcatenateMatrix(matrix);
        }
    }

    public void Visit(global::DraneZo.Operators.CurveTo op)
    {
        // Each of the three control points is checked on its own. op is updated in place, and a
        // fresh CurveTo is stored only if at least one point changed.
        bool flag = false;
        if (TryRoundPoint(op.X1, op.Y1, out var x, out var y))
        {
            op.X1 = x;
            op.Y1 = y;
            flag = true;
        }
        if (TryRoundPoint(op.X2, op.Y2, out var x2, out var y2))
        {
            op.X2 = x2;
            op.Y2 = y2;
            flag = true;
        }
        if (TryRoundPoint(op.X3, op.Y3, out var x3, out var y3))
        {
            op.X3 = x3;
            op.Y3 = y3;
            flag = true;
        }
        if (flag)
        {
            operators[currentIndex] = new DraneZo.Operators.CurveTo(op.X1, op.Y1, op.X2, op.Y2, op.X3, op.Y3);
        }
    }

    public void Visit(global::DraneZo.Operators.BX op)
    {
    }

    public void Visit(global::DraneZo.Operators.BT op)
    {
    }

    public void Visit(global::DraneZo.Operators.BMC op)
    {
    }

    public void Visit(global::DraneZo.Operators.BI op)
    {
        inlineImages.Push(op);
    }

    public void Visit(global::DraneZo.Operators.BDC op)
    {
    }

    public void Visit(global::DraneZo.Operators.FillStroke op)
    {
    }

    public void Visit(global::DraneZo.Operators.ClosePathFillStroke op)
    {
    }

    public void Visit(global::DraneZo.Operators.EOFillStroke op)
    {
    }

    public void Visit(global::DraneZo.Operators.ClosePathEOFillStroke op)
    {
    }

    public void Visit(global::DraneZo.Operators.MoveToNextLineShowText op)
    {
        CheckTextLength(op.Text);
    }

    public void Visit(global::DraneZo.Operators.SetSpacingMoveToNextLineShowText op)
    {
        CheckTextLength(op.Text);
    }

    public void Visit(global::DraneZo.Operators.TextOperator op)
    {
    }

    private bool TryRoundPoint(double x, double y, out int roundedX, out int roundedY)
    {
        // If either coordinate is rejected, both are truncated toward zero with an int cast. For
        // example, (3.9, 1.25) with 1.25 rejected gives (3, 1), and -2.7 would give -2. When
        // nothing is rejected, or there is no descriptor, it returns false with zeros that callers
        // ignore.
        if (descriptor != null && (!descriptor.IsAllowedReal(x) || !descriptor.IsAllowedReal(y)))
        {
            roundedX = (int)x;
            roundedY = (int)y;
            return true;
        }
        roundedY = 0;
        roundedX = 0;
        return false;
    }

    /// <summary>
    /// Identifies the owning page, form or pattern by its object reference string for report
    /// entries; returns null for any other owner.
    /// </summary>
    private string GetOperatorPath()
    {
        if (operators.Owner is DraneZo.Page)
        {
            return ((DraneZo.Page)operators.Owner).PageObject.GetReference().ToString();
        }
        if (operators.Owner is DraneZo.XForm)
        {
            return ((DraneZo.XForm)operators.Owner).FormObject.GetReference().ToString();
        }
        if (operators.Owner is PageContent2)
        {
            return ((PageContent2)operators.Owner).GetReference().ToString();
        }
        return null;
    }

    /// <summary>
    /// Immutable carrier for the maximum graphics-state depth reached by a rewrite, nested content
    /// included.
    /// </summary>
    internal sealed class RewriteResult
    {
        private readonly int maxDepth;

        internal RewriteResult(int maxDepth)
        {
            this.maxDepth = maxDepth;
        }

        public int GetMaxDepth()
        {
            return maxDepth;
        }
    }
}
