/*
 * Rewrites a content-stream operator collection in one visitor pass, and separately decodes stream
 * bytes in one of two modes. ColorOperatorRewriter visits each operator by 1-based index and
 * replaces colour, coordinate, matrix and dash operators in place. During that pass it keeps
 * stroke and fill colour-space stacks in step with GSave and GRestore, reports problems to the
 * ValidationContext, and handles forms and pattern templates with fresh rewriters. It deletes
 * queued operators only after the pass, so indices stay stable while visiting.
 * AsciiHexDecodeFilter is fed byte by byte: Reset clears state, ProcessByte appends decoded bytes
 * to a lazily created buffer, and Flush copies them out for GetDecodedBytes.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// A single instance carries state across one pass over the collection given to ProcessOperators.
/// Nested content gets its own instance, so colour-space changes made inside a form or pattern
/// never reach the caller's stacks.
/// </summary>
internal sealed class ColorOperatorRewriter : DraneZo.IOperatorSelector
{
    /// <summary>
    /// Carries back from ProcessOperators the deepest GSave nesting seen, including nesting reached
    /// inside forms and patterns.
    /// </summary>
    internal sealed class RewriteResult
    {
        private readonly int depth;
        internal RewriteResult(int depth)
        {
            this.depth = depth;
        }
        public int GetDepth()
        {
            return this.depth;
        }
    }
    private readonly ValidationContext validationContext;
    /// <summary>
    /// The context is cast with as, so this is null when the context does not implement
    /// IMetricsProvider2; coordinate, matrix, dash and text-length checks are then all skipped.
    /// </summary>
    private readonly IMetricsProvider2 metricsProvider;
    private readonly DraneZo.Resources resources;
    private readonly CmykProfile cmykProfile;
    private readonly RgbProfile rgbProfile;
    /// <summary>
    /// 1-based position of the operator being visited; visitors write their replacement to
    /// operators[currentIndex].
    /// </summary>
    private int currentIndex;
    private DraneZo.OperatorCollection operators;
    /// <summary>
    /// Current GSave nesting; maxDepth keeps the largest value it has reached.
    /// </summary>
    private int depth;
    /// <summary>
    /// Indices queued for deletion after the pass. It can hold duplicates, for example when two
    /// empty font selections in one BT...ET range each queue that same range.
    /// </summary>
    private readonly List<int> indicesToRemove;
    private int maxDepth;
    /// <summary>
    /// BI operators not yet matched by an EI, paired last-in first-out.
    /// </summary>
    private readonly Stack<DraneZo.Operators.BI> inlineImages;
    /// <summary>
    /// The top of each colour-space stack is the current space. The constructor pushes a bottom
    /// entry that is never popped, so Peek always has a value.
    /// </summary>
    private readonly Stack<ColorSpaceKind> strokeColorSpaces;
    private readonly Stack<ColorSpaceKind> fillColorSpaces;

    public ColorOperatorRewriter(ValidationContext context, DraneZo.Resources resources, CmykProfile cmykProfile, RgbProfile rgbProfile, ColorSpaceKind strokeColorSpace = ColorSpaceKind.Unknown, ColorSpaceKind fillColorSpace = ColorSpaceKind.Unknown)
    {
        this.validationContext = context;
        this.metricsProvider = (context as IMetricsProvider2);
        this.resources = resources;
        this.cmykProfile = cmykProfile;
        this.rgbProfile = rgbProfile;
        this.indicesToRemove = new List<int>();
        this.inlineImages = new Stack<DraneZo.Operators.BI>();
        this.strokeColorSpaces = new Stack<ColorSpaceKind>();
        this.strokeColorSpaces.Push(strokeColorSpace);
        this.fillColorSpaces = new Stack<ColorSpaceKind>();
        this.fillColorSpaces.Push(fillColorSpace);
    }
    public ColorOperatorRewriter.RewriteResult ProcessOperators(DraneZo.OperatorCollection collection)
    {
        this.operators = collection;
        // The collection is indexed from 1, so the loop runs from 1 through Count inclusive.
        this.currentIndex = 1;
        // Count is read once. Visitors only replace entries during the pass, and deletions wait
        // until after it, so this bound stays valid.
        int count = collection.Count;
        while (this.currentIndex <= count)
        {
            collection[this.currentIndex].Accept(this);
            this.currentIndex++;
        }
        if (this.indicesToRemove.Count > 0)
        {
            // Sorting in descending order means deleting a higher index never shifts a lower one
            // still waiting. For example, [3, 7, 3] sorts to [7, 3, 3]; 7 is removed, then 3, and
            // the second 3 is skipped.
            this.indicesToRemove.Sort((int x, int y) => { return y - x; });
            int previous = -1;
            foreach (int current in this.indicesToRemove)
            {
                // Sorting puts duplicates next to each other, so comparing with the last removed
                // index is enough to skip them.
                if (current == previous)
                {
                    continue;
                }
                previous = current;
                this.operators.__ne7e0a5c7f74a9a5dfa386005(current);
            }
        }
        return new ColorOperatorRewriter.RewriteResult(this.maxDepth);
    }
    public void Visit(DraneZo.Operators.Fill op)
    {
    }
    public void Visit(DraneZo.Operators.ObsoleteFill op)
    {
    }
    public void Visit(DraneZo.Operators.EOFill op)
    {
    }
    public void Visit(DraneZo.Operators.SetGrayStroke op)
    {
        this.SetStrokeColorSpace(ColorSpaceKind.DeviceGray);
    }
    /// <summary>
    /// Replaces only the top entry, so the change lasts until the GRestore that matches the nearest
    /// GSave.
    /// </summary>
    private void SetStrokeColorSpace(ColorSpaceKind kind)
    {
        this.strokeColorSpaces.Pop();
        this.strokeColorSpaces.Push(kind);
    }
    public void Visit(DraneZo.Operators.SetGray op)
    {
        this.SetFillColorSpace(ColorSpaceKind.DeviceGray);
    }
    private void SetFillColorSpace(ColorSpaceKind kind)
    {
        this.fillColorSpaces.Pop();
        this.fillColorSpaces.Push(kind);
    }
    public void Visit(DraneZo.Operators.GS op)
    {
    }
    public void Visit(DraneZo.Operators.ClosePath op)
    {
    }
    public void Visit(DraneZo.Operators.SetFlat op)
    {
    }
    public void Visit(DraneZo.Operators.ID op)
    {
    }
    public void Visit(DraneZo.Operators.SetColorRenderingIntent op)
    {
    }
    public void Visit(DraneZo.Operators.SetLineCap op)
    {
    }
    public void Visit(DraneZo.Operators.SetMiterLimit op)
    {
    }
    public void Visit(DraneZo.Operators.MP op)
    {
    }
    public void Visit(DraneZo.Operators.EndPath op)
    {
    }
    /// <summary>
    /// Tracks nesting depth; for example, GSave, GSave, GRestore, GSave gives depths 1, 2, 1, 2 and
    /// a maxDepth of 2. The current spaces are copied upward so changes made inside can be dropped
    /// on GRestore.
    /// </summary>
    public void Visit(DraneZo.Operators.GSave op)
    {
        this.depth++;
        if (this.maxDepth < this.depth)
        {
            this.maxDepth = this.depth;
        }
        this.strokeColorSpaces.Push(this.strokeColorSpaces.Peek());
        this.fillColorSpaces.Push(this.fillColorSpaces.Peek());
    }
    public void Visit(DraneZo.Operators.GRestore op)
    {
        // Depth drops on every GRestore, but the stacks are popped only above their bottom entry,
        // so an unmatched GRestore keeps the starting colour spaces.
        this.depth--;
        if (this.strokeColorSpaces.Count > 1)
        {
            this.strokeColorSpaces.Pop();
        }
        if (this.fillColorSpaces.Count > 1)
        {
            this.fillColorSpaces.Pop();
        }
    }
    public void Visit(DraneZo.Operators.Re op)
    {
    }
    /// <summary>
    /// With a CMYK profile, the RGB stroke colour is replaced by its ColorConversion2.gnki result
    /// and the space is recorded as DeviceCMYK. Without one, the operator stays and only DeviceRGB
    /// is recorded.
    /// </summary>
    public void Visit(DraneZo.Operators.SetRGBColorStroke op)
    {
        if (this.cmykProfile == null)
        {
            this.SetStrokeColorSpace(ColorSpaceKind.DeviceRGB);
            return;
        }
        CmykColor cmyk = ColorConversion2.gnki(new ColorValue(op.R, op.G, op.B), this.cmykProfile);
        this.operators[this.currentIndex] = new DraneZo.Operators.SetCMYKColorStroke(cmyk.amtj(), cmyk.amtl(), cmyk.amtn(), cmyk.amtp());
        this.SetStrokeColorSpace(ColorSpaceKind.DeviceCMYK);
    }
    public void Visit(DraneZo.Operators.SetRGBColor op)
    {
        if (this.cmykProfile == null)
        {
            this.SetFillColorSpace(ColorSpaceKind.DeviceRGB);
            return;
        }
        CmykColor cmyk = ColorConversion2.gnki(new ColorValue(op.R, op.G, op.B), this.cmykProfile);
        this.operators[this.currentIndex] = new DraneZo.Operators.SetCMYKColor(cmyk.amtj(), cmyk.amtl(), cmyk.amtn(), cmyk.amtp());
        this.SetFillColorSpace(ColorSpaceKind.DeviceCMYK);
    }
    /// <summary>
    /// Mirrors the RGB case: with an RGB profile, CMYK becomes RGB. When both profiles are set,
    /// each operator is still converted just once, because every index is visited once.
    /// </summary>
    public void Visit(DraneZo.Operators.SetCMYKColorStroke op)
    {
        if (this.rgbProfile == null)
        {
            this.SetStrokeColorSpace(ColorSpaceKind.DeviceCMYK);
            return;
        }
        ColorValue rgb = ColorConversion2.gnkh(new CmykColor(op.C, op.M, op.Y, op.K), this.rgbProfile, true);
        this.operators[this.currentIndex] = new DraneZo.Operators.SetRGBColorStroke(rgb.Component0(), rgb.Component1(), rgb.Component2());
        this.SetStrokeColorSpace(ColorSpaceKind.DeviceRGB);
    }
    public void Visit(DraneZo.Operators.SetCMYKColor op)
    {
        if (this.rgbProfile == null)
        {
            this.SetFillColorSpace(ColorSpaceKind.DeviceCMYK);
            return;
        }
        ColorValue rgb = ColorConversion2.gnkh(new CmykColor(op.C, op.M, op.Y, op.K), this.rgbProfile, true);
        this.operators[this.currentIndex] = new DraneZo.Operators.SetRGBColor(rgb.Component0(), rgb.Component1(), rgb.Component2());
        this.SetFillColorSpace(ColorSpaceKind.DeviceRGB);
    }
    public void Visit(DraneZo.Operators.LineTo op)
    {
        int x;
        int y;
        // The operator is replaced only when TruncateCoordinates reports that a coordinate fails
        // the metrics check.
        if (this.TruncateCoordinates(op.X, op.Y, out x, out y))
        {
            this.operators[this.currentIndex] = new DraneZo.Operators.LineTo((double)x, (double)y);
        }
    }
    public void Visit(DraneZo.Operators.MoveTo op)
    {
        int x;
        int y;
        if (this.TruncateCoordinates(op.X, op.Y, out x, out y))
        {
            this.operators[this.currentIndex] = new DraneZo.Operators.MoveTo((double)x, (double)y);
        }
    }
    public void Visit(DraneZo.Operators.SetWordSpacing op)
    {
    }
    public void Visit(DraneZo.Operators.ClosePathStroke op)
    {
    }
    public void Visit(DraneZo.Operators.MoveTextPositionSetLeading op)
    {
    }
    public void Visit(DraneZo.Operators.SelectFont op)
    {
        // Acts only when the font name is null or empty.
        if (!string.IsNullOrEmpty(op.Name))
        {
            return;
        }
        // Finds the nearest BT before this operator and the nearest ET after it. If either is
        // missing, it falls back to 1 or Count, which widens the range to the collection's ends.
        int start = 1;
        int end = this.operators.Count;
        for (int i = this.currentIndex - 1; i >= 1; i--)
        {
            if (this.operators[i] is DraneZo.Operators.BT)
            {
                start = i;
                break;
            }
        }
        for (int i = this.currentIndex + 1; i <= this.operators.Count; i++)
        {
            if (this.operators[i] is DraneZo.Operators.ET)
            {
                end = i;
                break;
            }
        }
        // hasText becomes true once any text-show operator in the range has non-empty text; the
        // break keeps a later empty one from resetting it.
        bool hasText = false;
        for (int i = start + 1; i < end; i++)
        {
            DraneZo.Operators.TextShowOperator textShowOperator = this.operators[i] as DraneZo.Operators.TextShowOperator;
            if (textShowOperator != null)
            {
                hasText = !string.IsNullOrEmpty(textShowOperator.Text);
                if (hasText)
                {
                    break;
                }
            }
        }
        string contextFromCollection = this.GetObjectId();
        string pageNumber = this.operators.hhxh is DraneZo.Page ? ((DraneZo.Page)this.operators.hhxh).Number.ToString() : null;
        // A report is made for every empty font selection, with !hasText as its flag, whether or
        // not anything gets removed.
        this.validationContext.bjxf(StringTable2.ezih(936870118), this.validationContext.__n77d51d895648044423cbff22(), contextFromCollection, pageNumber, StringTable2.ezih(937272442), !hasText, null);
        if (!hasText)
        {
            // The range includes the bounding BT and ET themselves; with BT at 4 and ET at 9,
            // indices 4 through 9 are queued.
            for (int i = start; i <= end; i++)
            {
                this.indicesToRemove.Add(i);
            }
        }
    }
    public void Visit(DraneZo.Operators.ShowText op)
    {
        this.CheckTextLength(op.Text);
    }
    /// <summary>
    /// Returns false and reports when the text is longer than GetCount. For example, a count of 5
    /// with "abcdef" (length 6) is reported. Without a metrics provider it always returns true.
    /// </summary>
    private bool CheckTextLength(string text)
    {
        if (this.metricsProvider != null)
        {
            if (text.Length <= this.metricsProvider.GetCount())
            {
                return true;
            }
            this.validationContext.bjxf(StringTable2.ezih(936870118), this.metricsProvider.GetLabel(), null, null, StringTable2.ezih(937272379), false, null);
            return false;
        }
        return true;
    }
    public void Visit(DraneZo.Operators.SetGlyphsPositionShowText op)
    {
        // Stops at the first entry that fails, so each operator yields at most one report.
        foreach (DraneZo.Operators.GlyphPosition current in op.GlyphPositions)
        {
            if (!this.CheckTextLength(current.Text))
            {
                return;
            }
        }
    }
    public void Visit(DraneZo.Operators.SetTextLeading op)
    {
    }
    public void Visit(DraneZo.Operators.SetTextMatrix op)
    {
    }
    public void Visit(DraneZo.Operators.SetTextRenderingMode op)
    {
    }
    public void Visit(DraneZo.Operators.SetTextRise op)
    {
    }
    public void Visit(DraneZo.Operators.Stroke op)
    {
    }
    public void Visit(DraneZo.Operators.SetColorStroke op)
    {
        this.ConvertColor<DraneZo.Operators.SetColorStroke>(this.strokeColorSpaces.Peek(), op);
    }
    /// <summary>
    /// Converts only when the current space and the component count disagree. In DeviceRGB, a
    /// four-component colour becomes three components through rgbProfile. In DeviceCMYK, a
    /// three-component colour becomes four through cmykProfile. Any other space, a matching count,
    /// or a missing profile leaves the operator untouched, and the colour-space stacks are never
    /// changed here.
    /// </summary>
    private void ConvertColor<T>(ColorSpaceKind kind, T op) where T : DraneZo.Operators.BasicSetColorOperator, new()
    {
        switch (kind)
        {
            case ColorSpaceKind.DeviceRGB:
                if (this.rgbProfile != null && op.Color.Length == 4)
                {
                    ColorValue rgb = ColorConversion2.gnkh(new CmykColor(op.C, op.M, op.Y, op.K), this.rgbProfile, true);
                    // The new() constraint lets a fresh operator of the same type be built and
                    // given the converted components, so fill stays fill and stroke stays stroke.
                    T t = Activator.CreateInstance<T>();
                    t.__nd99d25ce1ce7c8d3315dc8bb(new double[]
                    {
                        rgb.Component0(),
                        rgb.Component1(),
                        rgb.Component2()
                    });
                    this.operators[this.currentIndex] = (DraneZo.Operator)t;
                    return;
                }
                break;
            case ColorSpaceKind.DeviceCMYK:
                if (this.cmykProfile != null && op.Color.Length == 3)
                {
                    CmykColor cmyk = ColorConversion2.gnki(new ColorValue(op.R, op.G, op.B), this.cmykProfile);
                    T t = Activator.CreateInstance<T>();
                    t.__nd99d25ce1ce7c8d3315dc8bb(new double[]
                    {
                        cmyk.amtj(),
                        cmyk.amtl(),
                        cmyk.amtn(),
                        cmyk.amtp()
                    });
                    this.operators[this.currentIndex] = (DraneZo.Operator)t;
                    return;
                }
                break;
        }
    }
    public void Visit(DraneZo.Operators.SetColor op)
    {
        this.ConvertColor<DraneZo.Operators.SetColor>(this.fillColorSpaces.Peek(), op);
    }
    public void Visit(DraneZo.Operators.SetAdvancedColorStroke op)
    {
        this.ConvertColor<DraneZo.Operators.SetAdvancedColorStroke>(this.strokeColorSpaces.Peek(), op);
        // Besides converting the colour, this rewrites the content of the template named by
        // PatternName, if the resources hold one.
        this.ProcessPattern(op.PatternName);
    }
    public void Visit(DraneZo.Operators.SetAdvancedColor op)
    {
        this.ConvertColor<DraneZo.Operators.SetAdvancedColor>(this.fillColorSpaces.Peek(), op);
        this.ProcessPattern(op.PatternName);
    }
    private void ProcessPattern(string name)
    {
        // Only resources that are ContentTemplate instances are processed; any other kind of
        // result is ignored.
        ContentTemplate template = this.resources.hjam(name) as ContentTemplate;
        if (template == null)
        {
            return;
        }
        try
        {
            DraneZo.Resources resourcesToUse;
            // Uses the template's own resources when the StringTable2 key check succeeds, and
            // otherwise the resources of the content that refers to it.
            if (template.edrw().__n2df2806579443dbb33beeca3(StringTable2.ezih(936635871)))
            {
                resourcesToUse = template.GetResources();
            }
            else
            {
                resourcesToUse = this.resources;
            }
            this.ProcessContents(template.Contents, resourcesToUse);
        }
        finally
        {
            // The template is disposed in finally, even when the nested rewrite throws.
            if (template != null)
            {
                ((IDisposable)template).Dispose();
            }
        }
    }
    private void ProcessContents(DraneZo.OperatorCollection contents, DraneZo.Resources resourcesToUse)
    {
        try
        {
            // Suppression is always paired with ResumeUpdate in finally, so an exception from
            // nested processing, such as one from ResolveColorSpace, still resumes updates.
            contents.SuppressUpdate();
            // The nested rewriter starts from the current stroke and fill spaces and deletes its
            // own queued operators inside contents.
            ColorOperatorRewriter rewriter = new ColorOperatorRewriter(this.validationContext, resourcesToUse, this.cmykProfile, this.rgbProfile, this.strokeColorSpaces.Peek(), this.fillColorSpaces.Peek());
            rewriter.ProcessOperators(contents);
            // Nested depth is counted on top of the current nesting; at depth 2 with a nested
            // maximum of 3, maxDepth becomes at least 5.
            int nestedDepth = rewriter.maxDepth + this.depth;
            if (this.maxDepth < nestedDepth)
            {
                this.maxDepth = nestedDepth;
            }
        }
        finally
        {
            contents.ResumeUpdate();
        }
    }
    public void Visit(DraneZo.Operators.ShFill op)
    {
    }
    public void Visit(DraneZo.Operators.MoveToNextLine op)
    {
    }
    public void Visit(DraneZo.Operators.SetCharacterSpacing op)
    {
    }
    public void Visit(DraneZo.Operators.MoveTextPosition op)
    {
    }
    public void Visit(DraneZo.Operators.CurveTo2 op)
    {
    }
    public void Visit(DraneZo.Operators.EOClip op)
    {
    }
    public void Visit(DraneZo.Operators.SetHorizontalTextScaling op)
    {
    }
    public void Visit(DraneZo.Operators.CurveTo1 op)
    {
    }
    public void Visit(DraneZo.Operators.Clip op)
    {
    }
    public void Visit(DraneZo.Operators.SetLineWidth op)
    {
    }
    public void Visit(DraneZo.Operators.SetLineJoin op)
    {
    }
    public void Visit(DraneZo.Operators.EX op)
    {
    }
    public void Visit(DraneZo.Operators.ET op)
    {
    }
    public void Visit(DraneZo.Operators.EMC op)
    {
    }
    public void Visit(DraneZo.Operators.EI op)
    {
        // An EI with no pending BI is reported and queued for removal; otherwise it pops the most
        // recent BI.
        if (this.inlineImages.Count == 0)
        {
            string contextFromCollection = this.GetObjectId();
            int? number = (this.operators.hhxh is DraneZo.Page) ? new int?(((DraneZo.Page)this.operators.hhxh).Number) : null;
            string pageNumber = (number != null) ? number.ToString() : null;
            this.validationContext.bjxf(StringTable2.ezih(936870118), this.validationContext.__na09bed883ddc8b34babdf6c2(), contextFromCollection, pageNumber, string.Format(StringTable2.ezih(937272712), ImageKind3.gdai), true, null);
            this.indicesToRemove.Add(this.currentIndex);
            return;
        }
        this.inlineImages.Pop();
    }
    public void Visit(DraneZo.Operators.DP op)
    {
    }
    public void Visit(DraneZo.Operators.Do op)
    {
        this.ProcessForm(op.Name);
    }
    private void ProcessForm(string name)
    {
        // Names that Forms.hlff rejects are skipped; the using block disposes the form after its
        // contents are rewritten.
        if (!this.resources.Forms.hlff(name))
        {
            return;
        }
        using (DraneZo.XForm xForm = this.resources.Forms[name])
        {
            DraneZo.Resources resourcesToUse = xForm.hlec.__nce988007bbac7410c647fb11().__n2df2806579443dbb33beeca3(StringTable2.ezih(936635871)) ? xForm.GetResources() : this.resources;
            this.ProcessContents(xForm.Contents, resourcesToUse);
        }
    }
    public void Visit(DraneZo.Operators.SetDash op)
    {
        // Dash checks run only with a metrics provider and a non-empty list from the holder.
        if (this.metricsProvider == null)
        {
            return;
        }
        List<DashSegment> list = (op.__n94f0576162622bd31ba83cd6() as DashArrayHolder).clgs();
        if (list.Count == 0)
        {
            return;
        }
        bool valid = true;
        // Only Real segments of the first entry are checked; the first one that fails ends the
        // loop.
        using (IEnumerator<DashSegment> enumerator = list[0].ghvm().GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                DashSegment current = enumerator.Current;
                if (current.ghvd == DashSegmentKind.Real && !this.metricsProvider.__nc3210decc4f1db7a960c89c6(current.ghvs()))
                {
                    valid = false;
                    break;
                }
            }
        }
        // A second entry, when present, is accepted outright if its kind is Integer; otherwise its
        // value must pass the metrics check.
        if (valid && list.Count > 1)
        {
            DashSegment phase = list[1];
            valid = (phase.ghvd == DashSegmentKind.Integer || this.metricsProvider.__nc3210decc4f1db7a960c89c6(phase.ghvs()));
        }
        if (!valid)
        {
            // When any check fails, the operator is replaced by a new SetDash built from
            // op.Pattern and op.Phase.
            this.operators[this.currentIndex] = new DraneZo.Operators.SetDash(op.Pattern, op.Phase);
        }
    }
    public void Visit(DraneZo.Operators.SetCharWidth op)
    {
    }
    public void Visit(DraneZo.Operators.SetCharWidthBoundingBox op)
    {
    }
    public void Visit(DraneZo.Operators.SetColorSpaceStroke op)
    {
        this.SetStrokeColorSpace(this.ResolveColorSpace(op.Name));
    }
    /// <summary>
    /// First tries the name itself, then a named colour-space resource, taking the kind from that
    /// resource's attribute block or else from the first layout item's block. An unresolvable name
    /// throws InvalidOperationException. Nothing here catches it, so it escapes ProcessOperators.
    /// </summary>
    private ColorSpaceKind ResolveColorSpace(string name)
    {
        ColorSpaceKind result;
        if (AngleHelper.couw(name, out result))
        {
            return result;
        }
        if (this.resources.hizs().__n183031197e68aa5b7a96d803() != null && this.resources.hizs().__n183031197e68aa5b7a96d803().__n2df2806579443dbb33beeca3(name))
        {
            IDocumentObject documentObject = this.resources.hizs().__n183031197e68aa5b7a96d803()[name];
            ITextBlock block = documentObject.GetAttributes();
            if (block != null)
            {
                if (AngleHelper.couw(block.__nff9878936f90576caca52199(), out result))
                {
                    return result;
                }
                throw new InvalidOperationException(string.Format(StringTable2.ezih(937272651), block.__nff9878936f90576caca52199()));
            }
            else
            {
                IItemList3 items = documentObject.GetLayout();
                if (items != null)
                {
                    block = items[0].GetAttributes();
                    if (AngleHelper.couw(block.__nff9878936f90576caca52199(), out result))
                    {
                        return result;
                    }
                    throw new InvalidOperationException(string.Format(StringTable2.ezih(937272651), block.__nff9878936f90576caca52199()));
                }
            }
        }
        throw new InvalidOperationException(string.Format(StringTable2.ezih(937272651), name));
    }
    public void Visit(DraneZo.Operators.SetColorSpace op)
    {
        this.SetFillColorSpace(this.ResolveColorSpace(op.Name));
    }
    public void Visit(DraneZo.Operators.ConcatenateMatrix op)
    {
        // Matrix checks run only with a metrics provider.
        if (this.metricsProvider == null)
        {
            return;
        }
        bool unchanged = true;
        // Works on a copy so that op is left unchanged. An element is truncated toward zero only
        // when DictionaryHelper.cdsg accepts it and the metrics check fails. For example, 2.75
        // becomes 2 and -0.5 becomes 0.
        DraneZo.Matrix matrix = new DraneZo.Matrix(op.Matrix);
        for (int i = 0; i < matrix.Data.Length; i++)
        {
            double value = matrix.Data[i];
            if (DictionaryHelper.cdsg(value) && !this.metricsProvider.__nc3210decc4f1db7a960c89c6(value))
            {
                matrix.Data[i] = (double)((int)value);
                unchanged = false;
            }
        }
        // A replacement is made only if at least one element changed.
        if (!unchanged)
        {
            this.operators[this.currentIndex] = new DraneZo.Operators.ConcatenateMatrix(matrix);
        }
    }
    public void Visit(DraneZo.Operators.CurveTo op)
    {
        // Each of the three points is checked on its own: if either coordinate of a point fails,
        // both coordinates of that point are truncated. For example, (1.5, 2) with 1.5 failing
        // becomes (1, 2). Truncated values are written into op and then into a new CurveTo.
        bool changed = false;
        int x1;
        int y1;
        if (this.TruncateCoordinates(op.X1, op.Y1, out x1, out y1))
        {
            op.X1 = (double)x1;
            op.Y1 = (double)y1;
            changed = true;
        }
        int x2;
        int y2;
        if (this.TruncateCoordinates(op.X2, op.Y2, out x2, out y2))
        {
            op.X2 = (double)x2;
            op.Y2 = (double)y2;
            changed = true;
        }
        int x3;
        int y3;
        if (this.TruncateCoordinates(op.X3, op.Y3, out x3, out y3))
        {
            op.X3 = (double)x3;
            op.Y3 = (double)y3;
            changed = true;
        }
        if (changed)
        {
            this.operators[this.currentIndex] = new DraneZo.Operators.CurveTo(op.X1, op.Y1, op.X2, op.Y2, op.X3, op.Y3);
        }
    }
    public void Visit(DraneZo.Operators.BX op)
    {
    }
    public void Visit(DraneZo.Operators.BT op)
    {
    }
    public void Visit(DraneZo.Operators.BMC op)
    {
    }
    public void Visit(DraneZo.Operators.BI op)
    {
        // Stays on the stack until an EI pops it; EI reports only when this stack is empty.
        this.inlineImages.Push(op);
    }
    public void Visit(DraneZo.Operators.BDC op)
    {
    }
    public void Visit(DraneZo.Operators.FillStroke op)
    {
    }
    public void Visit(DraneZo.Operators.ClosePathFillStroke op)
    {
    }
    public void Visit(DraneZo.Operators.EOFillStroke op)
    {
    }
    public void Visit(DraneZo.Operators.ClosePathEOFillStroke op)
    {
    }
    public void Visit(DraneZo.Operators.MoveToNextLineShowText op)
    {
        this.CheckTextLength(op.Text);
    }
    public void Visit(DraneZo.Operators.SetSpacingMoveToNextLineShowText op)
    {
        this.CheckTextLength(op.Text);
    }
    public void Visit(DraneZo.Operators.TextOperator op)
    {
    }
    /// <summary>
    /// Returns true only when a metrics provider exists and at least one coordinate fails its
    /// check. Both values are then truncated toward zero by the int cast; for example, (10.7, -3.2)
    /// becomes (10, -3). Otherwise the outputs are 0 and callers ignore them.
    /// </summary>
    private bool TruncateCoordinates(double x, double y, out int truncatedX, out int truncatedY)
    {
        if (this.metricsProvider != null && (!this.metricsProvider.__nc3210decc4f1db7a960c89c6(x) || !this.metricsProvider.__nc3210decc4f1db7a960c89c6(y)))
        {
            truncatedX = (int)x;
            truncatedY = (int)y;
            return true;
        }
        truncatedX = 0;
        truncatedY = 0;
        return false;
    }
    /// <summary>
    /// Checks the owner hhxh as a Page, then as an XForm, then as a ContentTemplate. Any other
    /// owner gives null, which is passed to reports unchanged.
    /// </summary>
    private string GetObjectId()
    {
        DraneZo.Page page = this.operators.hhxh as DraneZo.Page;
        if (page != null)
        {
            return page.hijt.__nc59bb5cfc32734a3b41db0c7().ToString();
        }
        DraneZo.XForm xform = this.operators.hhxh as DraneZo.XForm;
        if (xform != null)
        {
            return xform.hlec.__nc59bb5cfc32734a3b41db0c7().ToString();
        }
        ContentTemplate template = this.operators.hhxh as ContentTemplate;
        if (template != null)
        {
            return template.__nc59bb5cfc32734a3b41db0c7().ToString();
        }
        return null;
    }
}
/// <summary>
/// Decodes the bytes given to ProcessByte in a mode chosen for each byte by fatt().brin(). In one
/// mode, pairs of hex digits become bytes. In the other, data arrives in length-prefixed segments
/// whose six-byte headers are consumed.
/// </summary>
internal sealed class AsciiHexDecodeFilter : StreamFilter4
{
    /// <summary>
    /// Holds the pending pair of hex digits; digitCount is 0 or 1 between calls.
    /// </summary>
    private readonly byte[] hexDigits = new byte[2];
    private ByteMapper mapper;
    private ByteBuffer5 buffer;
    private byte[] decodedBytes;
    /// <summary>
    /// Bytes left in the current segment; a value of zero or less means the next byte belongs to a
    /// header.
    /// </summary>
    private int remaining;
    /// <summary>
    /// Collects header bytes and is cleared after the sixth.
    /// </summary>
    private List<byte> header;
    private int digitCount;

    public AsciiHexDecodeFilter(StreamOwner owner, StreamFilter4 next) : base(owner, next)
    {
        // The inherited bxuo array gets four ASCII-encoded StringTable2 entries, and bxun gets
        // one.
        this.bxuo = new byte[][]
        {
            System.Text.Encoding.ASCII.GetBytes(StringTable2.ezih(936886872)),
            System.Text.Encoding.ASCII.GetBytes(StringTable2.ezih(936886887)),
            System.Text.Encoding.ASCII.GetBytes(StringTable2.ezih(936886797)),
            System.Text.Encoding.ASCII.GetBytes(StringTable2.ezih(936886804))
        };
        this.bxun = new byte[][]
        {
            System.Text.Encoding.ASCII.GetBytes(StringTable2.ezih(936886835))
        };
        this.header = new List<byte>(6);
    }

    public byte[] GetDecodedBytes()
    {
        // Returns null until Flush has run.
        return this.decodedBytes;
    }

    public override void Reset()
    {
        // Starts a fresh mapper in MapMode.Null and forgets the segment count and buffer; the
        // buffer is rebuilt at the next ProcessByte.
        this.mapper = new ByteMapper(ByteMapper.MapMode.Null);
        this.remaining = 0;
        this.buffer = null;
        base.Reset();
    }

    protected override void Flush()
    {
        // Needs the buffer created by at least one ProcessByte since the last Reset. Only the
        // giht() bytes in use are copied, so decodedBytes has the exact decoded length.
        this.decodedBytes = new byte[this.buffer.giht()];
        Array.Copy(this.buffer.gihs(), 0, this.decodedBytes, 0, this.buffer.giht());
        this.buffer = null;
        base.Flush();
    }

    protected override void ProcessByte(int index)
    {
        bool flag = false;
        byte b = this.bxuq[index];
        if (this.buffer == null)
        {
            // The buffer size comes from the unread input. In hex mode index/2 is divided first,
            // so length 100 at index 10 gives 95; the other mode gives 100 - 10 = 90.
            if (this.fatt().brin())
            {
                this.buffer = new ByteBuffer5(this.bxuq.Length - index / 2);
            }
            else
            {
                this.buffer = new ByteBuffer5(this.bxuq.Length - index);
            }
        }
        if (this.fatt().brin())
        {
            // Bytes that are not hex digits are skipped and emit nothing. For example, '4' then
            // '1' gives 4 * 16 + 1 = 65.
            if (AsciiHexDecodeFilter.TryParseHexDigit(this.bxuq[index], out byte digit))
            {
                this.hexDigits[this.digitCount] = digit;
                this.digitCount++;
                if (this.digitCount >= 2)
                {
                    b = (byte)(16 * (int)this.hexDigits[0] + (int)this.hexDigits[1]);
                    flag = true;
                    this.digitCount = 0;
                }
            }
        }
        else if (this.remaining <= 0)
        {
            // If the first header byte is not 128, or the second is not 1 or 2, remaining becomes
            // int.MaxValue and this byte is emitted. Every later byte then passes through as data.
            if ((this.header.Count == 0 && this.bxuq[index] != 128) || (this.header.Count == 1 && this.bxuq[index] != 2 && this.bxuq[index] != 1))
            {
                this.remaining = int.MaxValue;
                flag = true;
            }
            this.header.Add(this.bxuq[index]);
            if (this.header.Count == 6)
            {
                // Bytes 2 through 5 form a little-endian length; the header 128, 1, 16, 0, 0, 0
                // gives 16. The next 16 bytes are emitted, and then a new header is expected.
                this.remaining = (int)this.header[5] << 24;
                this.remaining += (int)this.header[4] << 16;
                this.remaining += (int)this.header[3] << 8;
                this.remaining += (int)this.header[2];
                this.header.Clear();
            }
        }
        else
        {
            // Inside a segment, each byte is copied as data.
            flag = true;
        }
        if (flag)
        {
            // Emitted bytes pass through mapper.cxmi; in segment mode each one counts down the
            // segment.
            this.buffer.gihr(this.mapper.cxmi(b));
            if (!this.fatt().brin())
            {
                this.remaining--;
            }
        }
        // The base class sees every byte, whether or not it was emitted.
        base.ProcessByte(index);
    }

    private static bool TryParseHexDigit(byte value, out byte digit)
    {
        // Maps ASCII '0'-'9', 'A'-'F' and 'a'-'f' to 0-15; for example, 'c' (99) minus 87 gives
        // 12. On failure, digit keeps the original byte.
        digit = value;
        if (digit >= 48 && digit <= 57)
        {
            digit -= 48;
            return true;
        }
        if (digit >= 65 && digit <= 70)
        {
            digit -= 55;
            return true;
        }
        if (digit >= 97 && digit <= 102)
        {
            digit -= 87;
            return true;
        }
        return false;
    }
}
