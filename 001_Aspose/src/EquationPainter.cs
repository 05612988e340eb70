/// <summary>
/// Lays out and paints an equation tree in two passes over the same nodes. The measuring pass
/// (ArrangeParagraph, MeasureNode, MeasureTextRun) stores sizes on every node: Dimensions, Ascent,
/// Descent and Baseline, plus the layout fields kept on fraction, radical, n-ary, limit, accent and
/// script nodes. The drawing pass (DrawNode, DrawTextRun) reads those stored values back while it
/// moves the shared position cursor, so RenderParagraph always measures before it draws. Two
/// counters track nesting: scriptLevel rises under subscripts, superscripts, degrees and limits and
/// shrinks fonts, and fractionLevel rises under fractions and tightens padding. Fonts come from the
/// nearest TextOptions up the parent chain, or an 11-point default when there are none.
/// </summary>
internal sealed class EquationPainter
{
    /// <summary>
    /// The drawing cursor. X moves right as nodes are drawn, and Y is the vertical middle of the
    /// text, because stringFormat centres lines on the point. Each DrawNode call saves the cursor
    /// on entry and restores it after its children, so per-kind offsets never carry over to
    /// siblings.
    /// </summary>
    private System.Drawing.PointF position;

    /// <summary>
    /// The format shared by every DrawText call. RenderParagraph sets it to Near/Center, so a draw
    /// point is the left end of the text's vertical middle. MeasureString uses its own typographic
    /// format instead.
    /// </summary>
    private System.Drawing.StringFormat stringFormat;

    /// <summary>
    /// Passed to ShapeGeometryHelper.GetBaselineOffset for text baselines. It is also handed on to
    /// the painter created for each nested paragraph.
    /// </summary>
    private bool adjustBaseline;

    /// <summary>
    /// The font factor per script level. One level gives 75%, and two or more give 0.5625 (0.75 ×
    /// 0.75), so an 11-point run inside a subscript of a subscript is drawn at about 6.19 points.
    /// It also sizes accent glyphs and n-ary operators inside scripts.
    /// </summary>
    private float scriptScale = 0.75f;

    /// <summary>
    /// The share of the reference glyph's width inserted beside + and - in top-level text. With a
    /// reference glyph 10 units wide, each spacing unit is 3.5 units.
    /// </summary>
    private float operatorSpacingRatio = 0.35f;

    /// <summary>
    /// Serves both as the threshold and as the extra factor for tall delimiters. A bracket is
    /// stretched only when content height divided by glyph height exceeds 1.1, and it is then
    /// scaled by that ratio times 1.1.
    /// </summary>
    private float delimiterStretch = 1.1f;

    /// <summary>
    /// Starts the cursor at the origin. A nested paragraph therefore needs its own instance, so
    /// that its layout starts at X zero.
    /// </summary>
    internal EquationPainter(bool adjustBaseline)
    {
        position = new System.Drawing.PointF(0f, 0f);
        stringFormat = new System.Drawing.StringFormat();
        this.adjustBaseline = adjustBaseline;
    }

    /// <summary>
    /// Measures the whole paragraph, then draws each child left to right on one centre line. The
    /// child index is passed on because operator spacing depends on a run's position among its
    /// siblings.
    /// </summary>
    public void RenderParagraph(RenderContext context, Aspose.Cells.Drawing.Equations.EquationNodeParagraph paragraph, int scriptLevel, int fractionLevel)
    {
        int index = 0;
        // Near alignment makes the draw X the left edge of each string. Center line alignment
        // makes the draw Y the string's vertical middle, which every offset in DrawNode assumes.
        stringFormat.Alignment = System.Drawing.StringAlignment.Near;
        stringFormat.LineAlignment = System.Drawing.StringAlignment.Center;
        // Must come before drawing, because DrawNode and DrawTextRun read only the stored sizes,
        // ascents, descents and operator-spacing records and never measure layout themselves.
        ArrangeParagraph(context, paragraph, scriptLevel, fractionLevel);
        // Puts the shared centre line one paragraph ascent below the top, so the tallest content
        // above the line starts at the top edge.
        position.Y = paragraph.Ascent;
        foreach (Aspose.Cells.Drawing.Equations.EquationNode child in paragraph.GetChildren())
        {
            DrawNode(context, child, index, scriptLevel, fractionLevel);
            index++;
        }
    }

    /// <summary>
    /// Measures every child in order with its sibling index, then merges the children into one
    /// horizontal row and takes the paragraph baseline from its first child. The paragraph's own
    /// width, height, ascent and descent are not reset here; AccumulateChildSizes adds to them, so
    /// they must be zero before the first call.
    /// </summary>
    internal void ArrangeParagraph(RenderContext context, Aspose.Cells.Drawing.Equations.EquationNodeParagraph paragraph, int scriptLevel, int fractionLevel)
    {
        int index = 0;
        foreach (Aspose.Cells.Drawing.Equations.EquationNode child in paragraph.GetChildren())
        {
            MeasureNode(context, child, index, scriptLevel, fractionLevel);
            index++;
        }
        // Runs after all children are measured, because it reads their final widths, heights,
        // ascents and descents.
        AccumulateChildSizes(paragraph);
        PropagateBaseline(paragraph);
    }

    /// <summary>
    /// Merges a node's children as a left-to-right row: widths are summed, and height, ascent and
    /// descent each take the largest value seen. For example, a text child 10 high and a child with
    /// ascent 8 and descent 4 give ascent max(5, 8) = 8 and descent max(5, 4) = 5.
    /// </summary>
    private void AccumulateChildSizes(Aspose.Cells.Drawing.Equations.EquationNode node)
    {
        foreach (Aspose.Cells.Drawing.Equations.EquationNode child in node.GetChildren())
        {
            node.Dimensions.Width += child.Dimensions.Width;
            node.Dimensions.Height = System.Math.Max(node.Dimensions.Height, child.Dimensions.Height);
            switch (child.EquationType)
            {
                case Aspose.Cells.Drawing.Equations.EquationNodeType.Text:
                    // Text is drawn vertically centred on the cursor, so a run counts half its
                    // height above the centre line and half below. A 14-high run contributes 7 to
                    // each side.
                    float halfHeight = child.Dimensions.Height / 2f;
                    node.Descent = System.Math.Max(node.Descent, halfHeight);
                    node.Ascent = System.Math.Max(node.Ascent, halfHeight);
                    break;
                case Aspose.Cells.Drawing.Equations.EquationNodeType.MathematicalEquation:
                    // Non-text children have already been measured and carry their own ascent and
                    // descent, which can be uneven, for example a fraction with a tall numerator.
                    node.Descent = System.Math.Max(node.Descent, child.Descent);
                    node.Ascent = System.Math.Max(node.Ascent, child.Ascent);
                    break;
                default:
                    node.Descent = System.Math.Max(node.Descent, child.Descent);
                    node.Ascent = System.Math.Max(node.Ascent, child.Ascent);
                    break;
            }
        }
        // For numerators and denominators, the height becomes the full vertical extent instead of
        // the tallest child. Children with heights 10 and 12 but ascent 9 and descent 6 give a
        // height of 15, which is what the fraction stacks on.
        switch (node.EquationType)
        {
            case Aspose.Cells.Drawing.Equations.EquationNodeType.Denominator:
            case Aspose.Cells.Drawing.Equations.EquationNodeType.Numerator:
                node.Dimensions.Height = node.Descent + node.Ascent;
                break;
        }
    }

    /// <summary>
    /// Copies a baseline down the first-child chain. The loop body always returns during its first
    /// iteration, so only the first child is ever looked at. When that child is a text run, its
    /// baseline is taken directly; otherwise the child's own first-child chain is resolved first. A
    /// node with no children keeps the baseline it already has.
    /// </summary>
    private void PropagateBaseline(Aspose.Cells.Drawing.Equations.EquationNode node)
    {
        foreach (Aspose.Cells.Drawing.Equations.EquationNode child in node.GetChildren())
        {
            if (child.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.Text)
            {
                Aspose.Cells.Drawing.Equations.TextRunEquationNode textRun = (Aspose.Cells.Drawing.Equations.TextRunEquationNode)child;
                node.Baseline = new Vector2(textRun.Baseline);
                return;
            }
            PropagateBaseline(child);
            node.Baseline = new Vector2(child.Baseline);
            return;
        }
    }

    /// <summary>
    /// Measures bottom-up: every child is sized first, and then the node's own size is built from
    /// the per-kind layout below. The scriptLevel and fractionLevel increments here must match
    /// those in DrawNode's child loop, or drawn fonts and measured sizes would differ.
    /// </summary>
    private void MeasureNode(RenderContext context, Aspose.Cells.Drawing.Equations.EquationNode node, int index, int scriptLevel, int fractionLevel)
    {
        // The nearest ancestor's font without script scaling. The per-kind measurements below
        // (radical sign, fraction padding, delimiters, n-ary operator) use this full-size font.
        System.Drawing.Font font = GetNodeFont(node);
        System.Drawing.SizeF size;
        int childIndex = 0;
        foreach (Aspose.Cells.Drawing.Equations.EquationNode child in node.GetChildren())
        {
            switch (child.EquationType)
            {
                // A nested paragraph is arranged with the same levels as its parent and then joins
                // the row sums like any other child.
                case Aspose.Cells.Drawing.Equations.EquationNodeType.EquationParagraph:
                    ArrangeParagraph(context, (Aspose.Cells.Drawing.Equations.EquationNodeParagraph)child, scriptLevel, fractionLevel);
                    break;
                // These kinds hold smaller content, so their subtree is measured one script level
                // deeper. DrawNode applies the same increment, so fonts match.
                case Aspose.Cells.Drawing.Equations.EquationNodeType.Subscript:
                case Aspose.Cells.Drawing.Equations.EquationNodeType.Superscript:
                case Aspose.Cells.Drawing.Equations.EquationNodeType.Degree:
                case Aspose.Cells.Drawing.Equations.EquationNodeType.Limit:
                    MeasureNode(context, child, childIndex, scriptLevel + 1, fractionLevel);
                    break;
                // Fraction depth is counted separately from script depth. It drives the padding
                // ratio and the text height reduction.
                case Aspose.Cells.Drawing.Equations.EquationNodeType.FractionEquation:
                    MeasureNode(context, child, childIndex, scriptLevel, fractionLevel + 1);
                    break;
                case Aspose.Cells.Drawing.Equations.EquationNodeType.Text:
                    // Passes the child's index among its siblings, which CollectOperatorSpacings
                    // uses to tell leading and trailing operators apart.
                    MeasureTextRun(context, (Aspose.Cells.Drawing.Equations.TextRunEquationNode)child, childIndex, scriptLevel, fractionLevel);
                    break;
                default:
                    MeasureNode(context, child, childIndex, scriptLevel, fractionLevel);
                    break;
            }
            childIndex++;
        }
        // Width and height are cleared before every per-kind calculation so a remeasured node does
        // not add to its old size. Ascent and descent are not cleared here.
        node.Dimensions.Width = 0f;
        node.Dimensions.Height = 0f;
        switch (node.EquationType)
        {
            // These container kinds leave the switch and get the plain row layout from
            // AccumulateChildSizes at the end, as does any kind not listed below.
            case Aspose.Cells.Drawing.Equations.EquationNodeType.MathematicalEquation:
            case Aspose.Cells.Drawing.Equations.EquationNodeType.FunctionEquation:
            case Aspose.Cells.Drawing.Equations.EquationNodeType.PreSubSupEquation:
            case Aspose.Cells.Drawing.Equations.EquationNodeType.BarEquation:
            case Aspose.Cells.Drawing.Equations.EquationNodeType.BorderBoxEquation:
            case Aspose.Cells.Drawing.Equations.EquationNodeType.BoxEquation:
            case Aspose.Cells.Drawing.Equations.EquationNodeType.GroupCharacterEquation:
            case Aspose.Cells.Drawing.Equations.EquationNodeType.MatrixEquation:
                break;
            // Base plus raised script. The width is the sum of the children's widths. When the
            // base is at least as tall as the script, the script overhangs by half its height:
            // base height 20 and ascent 12 with a script 10 high give height 25 and ascent 17.
            // Otherwise half the base sits under the script: base 8 and script 12 give height 16
            // and ascent 12.
            case Aspose.Cells.Drawing.Equations.EquationNodeType.SuperscriptEquation:
            {
                Aspose.Cells.Drawing.Equations.SubSupEquationNode superscriptNode = (Aspose.Cells.Drawing.Equations.SubSupEquationNode)node;
                foreach (Aspose.Cells.Drawing.Equations.EquationNode child in node.GetChildren())
                {
                    node.Dimensions.Width += child.Dimensions.Width;
                    if (child.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.Base)
                    {
                        superscriptNode.BaseHeight = child.Dimensions.Height;
                        superscriptNode.BaseDescent = child.Descent;
                        superscriptNode.BaseAscent = child.Ascent;
                        // The descent comes only from the base, because the script sits wholly
                        // above the centre line.
                        node.Descent = child.Descent;
                    }
                    else if (child.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.Superscript)
                    {
                        superscriptNode.SuperscriptHeight = child.Dimensions.Height;
                        superscriptNode.SuperscriptDescent = child.Descent;
                        superscriptNode.SuperscriptAscent = child.Ascent;
                    }
                }
                if (superscriptNode.BaseHeight >= superscriptNode.SuperscriptHeight)
                {
                    node.Dimensions.Height = superscriptNode.BaseHeight + superscriptNode.SuperscriptHeight / 2f;
                    node.Ascent = superscriptNode.BaseAscent + superscriptNode.SuperscriptHeight / 2f;
                }
                else
                {
                    node.Dimensions.Height = superscriptNode.BaseHeight / 2f + superscriptNode.SuperscriptHeight;
                    node.Ascent = superscriptNode.SuperscriptHeight;
                }
                // Returns here so the row accumulation at the end does not add the children a
                // second time.
                return;
            }
            // Mirror of the superscript case: the ascent comes from the base and the descent grows
            // by half the subscript height. Base height 20 and descent 8 with a subscript 10 high
            // give height 25 and descent 13.
            case Aspose.Cells.Drawing.Equations.EquationNodeType.SubscriptEquation:
            {
                Aspose.Cells.Drawing.Equations.SubSupEquationNode subscriptNode = (Aspose.Cells.Drawing.Equations.SubSupEquationNode)node;
                foreach (Aspose.Cells.Drawing.Equations.EquationNode child in node.GetChildren())
                {
                    node.Dimensions.Width += child.Dimensions.Width;
                    if (child.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.Base)
                    {
                        subscriptNode.BaseHeight = child.Dimensions.Height;
                        subscriptNode.BaseDescent = child.Descent;
                        subscriptNode.BaseAscent = child.Ascent;
                        node.Ascent = child.Ascent;
                    }
                    else if (child.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.Subscript)
                    {
                        subscriptNode.SubscriptHeight = child.Dimensions.Height;
                        subscriptNode.SubscriptDescent = child.Descent;
                        // Stored at twice the child's ascent. The SubscriptEquation branch of
                        // DrawNode halves it again, so there the subscript is shifted by its own
                        // ascent.
                        subscriptNode.SubscriptAscent = child.Ascent * 2f;
                    }
                }
                if (subscriptNode.BaseHeight >= subscriptNode.SubscriptHeight)
                {
                    node.Dimensions.Height = subscriptNode.BaseHeight + subscriptNode.SubscriptHeight / 2f;
                    node.Descent = subscriptNode.BaseDescent + subscriptNode.SubscriptHeight / 2f;
                }
                else
                {
                    node.Dimensions.Height = subscriptNode.BaseHeight / 2f + subscriptNode.SubscriptHeight;
                    node.Descent = subscriptNode.SubscriptHeight;
                }
                return;
            }
            // Both scripts stand in one column after the base, because the subscript does not
            // advance the cursor when drawn. The width is therefore the base width plus the wider
            // script: base 10, superscript 6 and subscript 8 give 18. Height and ascent follow the
            // superscript rule, and the descent comes from the base.
            case Aspose.Cells.Drawing.Equations.EquationNodeType.SubSupEquation:
            {
                Aspose.Cells.Drawing.Equations.SubSupEquationNode subSup = (Aspose.Cells.Drawing.Equations.SubSupEquationNode)node;
                foreach (Aspose.Cells.Drawing.Equations.EquationNode child in node.GetChildren())
                {
                    if (child.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.Base)
                    {
                        subSup.BaseHeight = child.Dimensions.Height;
                        subSup.BaseWidth = child.Dimensions.Width;
                        subSup.BaseDescent = child.Descent;
                        subSup.BaseAscent = child.Ascent;
                        node.Descent = child.Descent;
                    }
                    else if (child.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.Superscript)
                    {
                        subSup.SuperscriptHeight = child.Dimensions.Height;
                        subSup.SuperscriptWidth = child.Dimensions.Width;
                        subSup.SuperscriptDescent = child.Descent;
                        subSup.SuperscriptAscent = child.Ascent;
                    }
                    else if (child.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.Subscript)
                    {
                        subSup.SubscriptHeight = child.Dimensions.Height;
                        subSup.SubscriptWidth = child.Dimensions.Width;
                        subSup.SubscriptDescent = child.Descent;
                        subSup.SubscriptAscent = child.Ascent;
                    }
                }
                node.Dimensions.Width = subSup.BaseWidth + System.Math.Max(subSup.SuperscriptWidth, subSup.SubscriptWidth);
                if (subSup.BaseHeight >= subSup.SuperscriptHeight)
                {
                    node.Dimensions.Height = subSup.BaseHeight + subSup.SuperscriptHeight / 2f;
                    node.Ascent = subSup.BaseAscent + subSup.SuperscriptHeight / 2f;
                }
                else
                {
                    node.Dimensions.Height = subSup.BaseHeight / 2f + subSup.SuperscriptHeight;
                    node.Ascent = subSup.SuperscriptHeight;
                }
                return;
            }
            // Sizes the root sign from a reference glyph measured in the node font: the sign width
            // is half the glyph width and the gap above the base is one eighth of the glyph
            // height, so a 12 × 16 glyph gives sign width 6 and gap 2.
            case Aspose.Cells.Drawing.Equations.EquationNodeType.RadicalEquation:
            {
                Aspose.Cells.Drawing.Equations.RadicalEquationNode radical = (Aspose.Cells.Drawing.Equations.RadicalEquationNode)node;
                size = MeasureString(StringTable.GetString(-301418063), context, font);
                radical.SignWidth = size.Width / 2f;
                radical.SignGap = size.Height / 8f;
                foreach (Aspose.Cells.Drawing.Equations.EquationNode child in node.GetChildren())
                {
                    if (child.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.Base)
                    {
                        node.Dimensions.Width += child.Dimensions.Width;
                        radical.BaseHeight = child.Dimensions.Height;
                        radical.BaseWidth = child.Dimensions.Width;
                        radical.BaseDescent = child.Descent;
                        radical.BaseAscent = child.Ascent;
                        node.Descent = child.Descent;
                    }
                    else if (child.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.Degree && !radical.DegreeHidden)
                    {
                        node.Dimensions.Width += child.Dimensions.Width;
                        radical.DegreeHeight = child.Dimensions.Height;
                        radical.DegreeWidth = child.Dimensions.Width;
                        radical.DegreeDescent = child.Descent;
                        radical.DegreeAscent = child.Ascent;
                    }
                }
                // With no degree, the full sign width is added. For example, base 30 wide, 20
                // high, ascent 12, with sign 6 and gap 2, gives width 36, height 22 and ascent 16,
                // leaving room above for the overbar.
                if (radical.DegreeHidden)
                {
                    node.Dimensions.Width += radical.SignWidth;
                    node.Dimensions.Height = radical.BaseHeight + radical.SignGap;
                    node.Ascent = radical.BaseAscent + radical.SignGap * 2f;
                }
                else
                {
                    // With a degree shown, only half the sign width is added to the degree and
                    // base widths. The degree raises the height by half its own height, or, when
                    // it is taller than the base, by its full height over three quarters of the
                    // base.
                    node.Dimensions.Width += radical.SignWidth / 2f;
                    if (radical.BaseHeight >= radical.DegreeHeight)
                    {
                        node.Dimensions.Height = radical.BaseHeight + radical.DegreeHeight / 2f;
                        node.Ascent = radical.BaseAscent + radical.DegreeHeight / 2f;
                    }
                    else
                    {
                        node.Dimensions.Height = radical.BaseHeight * 0.75f + radical.DegreeHeight;
                        node.Ascent = radical.DegreeHeight;
                    }
                }
                return;
            }
            // Measures the reference glyph before reading the children. Its width scales the bar
            // padding, so padding follows the font size of the fraction node.
            case Aspose.Cells.Drawing.Equations.EquationNodeType.FractionEquation:
            {
                size = MeasureString(StringTable.GetString(-301418063), context, font);
                Aspose.Cells.Drawing.Equations.FractionEquationNode fraction = (Aspose.Cells.Drawing.Equations.FractionEquationNode)node;
                foreach (Aspose.Cells.Drawing.Equations.EquationNode child in node.GetChildren())
                {
                    if (child.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.Numerator)
                    {
                        fraction.NumeratorHeight = child.Dimensions.Height;
                        fraction.NumeratorWidth = child.Dimensions.Width;
                    }
                    else if (child.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.Denominator)
                    {
                        fraction.DenominatorHeight = child.Dimensions.Height;
                        fraction.DenominatorWidth = child.Dimensions.Width;
                    }
                }
                // Stacked layout: the width is the wider part plus padding, and the height is both
                // parts together. Ascent is the numerator height and descent the denominator
                // height, so the bar falls on the centre line. For example, numerator 20 wide,
                // denominator 30, reference width 10, top-level ratio 0.5: padding 5, width 35.
                if (fraction.FractionType == Aspose.Cells.Drawing.Equations.EquationFractionType.Bar || fraction.FractionType == Aspose.Cells.Drawing.Equations.EquationFractionType.NoBar)
                {
                    node.Dimensions.Width = System.Math.Max(fraction.NumeratorWidth, fraction.DenominatorWidth);
                    // This node is measured at its own incremented fractionLevel, so a top-level
                    // fraction arrives with level 1.
                    float paddingRatio = GetFractionPaddingRatio(scriptLevel, fractionLevel);
                    fraction.BarPadding = size.Width * paddingRatio;
                    node.Dimensions.Width += fraction.BarPadding;
                    node.Dimensions.Height = fraction.NumeratorHeight + fraction.DenominatorHeight;
                    node.Descent = fraction.DenominatorHeight;
                    node.Ascent = fraction.NumeratorHeight;
                }
                else if (fraction.FractionType == Aspose.Cells.Drawing.Equations.EquationFractionType.Linear)
                {
                    node.Dimensions.Width = fraction.NumeratorWidth + fraction.DenominatorWidth;
                    node.Dimensions.Height = System.Math.Max(fraction.NumeratorHeight, fraction.DenominatorHeight);
                    // The same string-table glyph that DrawNode draws after a linear or skewed
                    // numerator, so the measured width matches what is drawn.
                    size = MeasureString(StringTable.GetString(-301357307), context, font);
                    node.Dimensions.Width += size.Width;
                    node.Descent = node.Dimensions.Height / 2f;
                    node.Ascent = node.Dimensions.Height / 2f;
                }
                else if (fraction.FractionType == Aspose.Cells.Drawing.Equations.EquationFractionType.Skewed)
                {
                    node.Dimensions.Width = fraction.NumeratorWidth + fraction.DenominatorWidth;
                    node.Dimensions.Height = fraction.NumeratorHeight + fraction.DenominatorHeight;
                    size = MeasureString(StringTable.GetString(-301357307), context, font);
                    node.Dimensions.Width += size.Width / 2f;
                    node.Descent = fraction.DenominatorHeight;
                    node.Ascent = fraction.NumeratorHeight;
                }
                return;
            }
            // Children form a row, then the widths of the opening glyph, the closing glyph and one
            // separator per gap are added. Three children with a 4-wide separator add 8 for
            // separators.
            case Aspose.Cells.Drawing.Equations.EquationNodeType.DelimiterEquation:
            {
                // AccumulateChildSizes also sets this node's height, ascent and descent from its
                // children, so the stretch test in DrawNode compares the glyph against the content
                // height.
                AccumulateChildSizes(node);
                Aspose.Cells.Drawing.Equations.DelimiterEquationNode delimiter = (Aspose.Cells.Drawing.Equations.DelimiterEquationNode)node;
                size = MeasureString(delimiter.BeginChar, context, font);
                node.Dimensions.Width += size.Width;
                size = MeasureString(delimiter.EndChar, context, font);
                node.Dimensions.Width += size.Width;
                int childCount = node.GetChildren().Count;
                if (childCount > 1)
                {
                    size = MeasureString(delimiter.SeparatorChar, context, font);
                    node.Dimensions.Width += size.Width * (childCount - 1);
                }
                return;
            }
            // Measures the big operator in an enlarged font, then lays out the limits. When limits
            // are inline (SubSup location, or inside any script or fraction), they sit to the
            // right of the operator. Otherwise they are stacked above and below it, and the base
            // follows the operator area in both cases.
            case Aspose.Cells.Drawing.Equations.EquationNodeType.NaryEquation:
            {
                Aspose.Cells.Drawing.Equations.NaryEquationNode nary = (Aspose.Cells.Drawing.Equations.NaryEquationNode)node;
                float operatorFontSize = font.Size * GetNaryScale(scriptLevel, fractionLevel, nary.NaryGrow);
                System.Drawing.Font operatorFont = new System.Drawing.Font(font.Name, operatorFontSize, font.Style);
                size = MeasureString(nary.NaryOperator, context, operatorFont);
                nary.OperatorWidth = size.Width;
                nary.OperatorHeight = size.Height;
                foreach (Aspose.Cells.Drawing.Equations.EquationNode child in node.GetChildren())
                {
                    switch (child.EquationType)
                    {
                        case Aspose.Cells.Drawing.Equations.EquationNodeType.Subscript:
                            nary.SubscriptWidth = child.Dimensions.Width;
                            nary.SubscriptHeight = child.Dimensions.Height;
                            break;
                        case Aspose.Cells.Drawing.Equations.EquationNodeType.Base:
                            nary.BaseWidth = child.Dimensions.Width;
                            nary.BaseHeight = child.Dimensions.Height;
                            nary.BaseDescent = child.Descent;
                            nary.BaseAscent = child.Ascent;
                            break;
                        case Aspose.Cells.Drawing.Equations.EquationNodeType.Superscript:
                            nary.SuperscriptWidth = child.Dimensions.Width;
                            nary.SuperscriptHeight = child.Dimensions.Height;
                            break;
                    }
                }
                // Hidden limits are zeroed after they are read, so they take no room in either
                // layout.
                if (nary.IsHideSubscript)
                {
                    nary.SubscriptWidth = 0f;
                    nary.SubscriptHeight = 0f;
                }
                if (nary.IsHideSuperscript)
                {
                    nary.SuperscriptWidth = 0f;
                    nary.SuperscriptHeight = 0f;
                }
                if (nary.LimitLocation == Aspose.Cells.Drawing.Equations.EquationLimitLocationType.SubSup || scriptLevel > 0 || fractionLevel > 0)
                {
                    // Inline limits: area width = wider limit + operator + gap. Each side of the
                    // centre line takes the larger of half the operator and that side's limit. An
                    // operator 20 wide and 30 high with limits 8 high gives area height 30; a
                    // taller base raises the ascent or descent further.
                    nary.OperatorAreaWidth = System.Math.Max(nary.SuperscriptWidth, nary.SubscriptWidth);
                    // The gap is one tenth of the operator glyph's width, because size still holds
                    // the operator measurement at this point.
                    nary.Gap = size.Width / 10f;
                    nary.OperatorAreaWidth = nary.OperatorAreaWidth + nary.OperatorWidth + nary.Gap;
                    float halfOperator = nary.OperatorHeight / 2f;
                    float above = System.Math.Max(halfOperator, nary.SuperscriptHeight);
                    float below = System.Math.Max(halfOperator, nary.SubscriptHeight);
                    nary.OperatorAreaHeight = above + below;
                    nary.Descent = below;
                    nary.Descent = System.Math.Max(nary.Descent, nary.BaseDescent);
                    nary.Ascent = above;
                    nary.Ascent = System.Math.Max(nary.Ascent, nary.BaseAscent);
                }
                else
                {
                    // Stacked limits: the area is as wide as the widest of the operator and the
                    // two limits, and its height is all three together. For operator 20 × 30 with
                    // limits 10 × 8 and 12 × 8, the width is 20, the height is 46, and ascent and
                    // descent are each 15 + 8 = 23.
                    nary.Gap = size.Width / 10f;
                    float scriptWidth = System.Math.Max(nary.SuperscriptWidth, nary.SubscriptWidth);
                    nary.OperatorAreaWidth = System.Math.Max(scriptWidth, nary.OperatorWidth);
                    nary.OperatorAreaHeight = nary.SubscriptHeight + nary.SuperscriptHeight + nary.OperatorHeight;
                    nary.Descent = nary.OperatorHeight / 2f + nary.SubscriptHeight;
                    nary.Descent = System.Math.Max(nary.Descent, nary.BaseDescent);
                    nary.Ascent = nary.OperatorHeight / 2f + nary.SuperscriptHeight;
                    nary.Ascent = System.Math.Max(nary.Ascent, nary.BaseAscent);
                }
                // The base follows the operator area horizontally, and the node is as tall as the
                // taller of the two.
                node.Dimensions.Width = nary.OperatorAreaWidth + nary.BaseWidth;
                node.Dimensions.Height = System.Math.Max(nary.OperatorAreaHeight, nary.BaseHeight);
                return;
            }
            // A limit drawn under or over its base. Width and height take the larger of base and
            // limit rather than a sum. Ascent and descent are both half the base height plus the
            // limit height, raised to the base's own values where those are larger.
            case Aspose.Cells.Drawing.Equations.EquationNodeType.LowerLimit:
            case Aspose.Cells.Drawing.Equations.EquationNodeType.UpperLimit:
            {
                size = MeasureString(StringTable.GetString(-301418063), context, font);
                Aspose.Cells.Drawing.Equations.LimLowUppEquationNode limit = (Aspose.Cells.Drawing.Equations.LimLowUppEquationNode)node;
                foreach (Aspose.Cells.Drawing.Equations.EquationNode child in node.GetChildren())
                {
                    switch (child.EquationType)
                    {
                        case Aspose.Cells.Drawing.Equations.EquationNodeType.Base:
                            limit.BaseWidth = child.Dimensions.Width;
                            limit.BaseHeight = child.Dimensions.Height;
                            limit.BaseDescent = child.Descent;
                            limit.BaseAscent = child.Ascent;
                            break;
                        case Aspose.Cells.Drawing.Equations.EquationNodeType.Limit:
                            limit.LimitWidth = child.Dimensions.Width;
                            limit.LimitHeight = child.Dimensions.Height;
                            break;
                    }
                }
                limit.Gap = size.Width / 10f;
                limit.TotalWidth = System.Math.Max(limit.BaseWidth, limit.LimitWidth);
                limit.TotalHeight = System.Math.Max(limit.BaseHeight, limit.LimitHeight);
                limit.Descent = limit.BaseHeight / 2f + limit.LimitHeight;
                limit.Descent = System.Math.Max(limit.Descent, limit.BaseDescent);
                limit.Ascent = limit.BaseHeight / 2f + limit.LimitHeight;
                limit.Ascent = System.Math.Max(limit.Ascent, limit.BaseAscent);
                node.Dimensions.Width = limit.TotalWidth;
                node.Dimensions.Height = limit.TotalHeight;
                return;
            }
            // Measures the accent glyph at script scale. When it has zero width, a string-table
            // glyph is measured instead so the accent still takes room. The node's width and
            // height are then the base plus the accent.
            case Aspose.Cells.Drawing.Equations.EquationNodeType.AccentEquation:
            {
                Aspose.Cells.Drawing.Equations.AccentEquationNode accent = (Aspose.Cells.Drawing.Equations.AccentEquationNode)node;
                System.Drawing.Font accentFont = new System.Drawing.Font(font.Name, font.Size * scriptScale, font.Style);
                size = MeasureString(accent.AccentCharacter, context, accentFont);
                if (size.Width == 0f)
                {
                    size = MeasureString(StringTable.GetString(-301288514), context, accentFont);
                }
                accent.AccentWidth = size.Width;
                accent.AccentHeight = size.Height;
                foreach (Aspose.Cells.Drawing.Equations.EquationNode child in node.GetChildren())
                {
                    if (child.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.Base)
                    {
                        accent.BaseWidth = child.Dimensions.Width;
                        accent.BaseHeight = child.Dimensions.Height;
                        accent.BaseDescent = child.Descent;
                        accent.BaseAscent = child.Ascent;
                    }
                }
                accent.Gap = size.Width / 10f;
                accent.Descent = accent.BaseWidth / 2f + accent.AccentHeight;
                accent.Descent = System.Math.Max(accent.Descent, accent.BaseDescent);
                accent.Ascent = accent.BaseWidth / 2f + accent.AccentHeight;
                accent.Ascent = System.Math.Max(accent.Ascent, accent.BaseAscent);
                accent.Dimensions.Width = accent.BaseWidth + accent.AccentWidth;
                accent.Dimensions.Height = accent.BaseHeight + accent.AccentHeight;
                return;
            }
            // Rows stacked vertically: the width is the widest row and the height is the sum of
            // row heights. DrawNode moves Y down by each row's height, which matches this.
            case Aspose.Cells.Drawing.Equations.EquationNodeType.ArrayEquation:
            {
                Aspose.Cells.Drawing.Equations.ArrayEquationNode array = (Aspose.Cells.Drawing.Equations.ArrayEquationNode)node;
                foreach (Aspose.Cells.Drawing.Equations.EquationNode child in node.GetChildren())
                {
                    array.Dimensions.Width = System.Math.Max(array.Dimensions.Width, child.Dimensions.Width);
                    array.Dimensions.Height += child.Dimensions.Height;
                }
                return;
            }
        }
        // Reached by the container kinds and any kind without its own case; the node is sized as a
        // plain row of its children.
        AccumulateChildSizes(node);
    }

    /// <summary>
    /// Padding ratio for stacked fractions: 0.3 anywhere inside a script. Outside scripts it
    /// follows fractionLevel: 0 or 1 give 0.5, 2 gives 0.3, deeper levels give 0.15. A top-level
    /// fraction (level 1) is padded more than one nested in its numerator (level 2).
    /// </summary>
    private float GetFractionPaddingRatio(int scriptLevel, int fractionLevel)
    {
        float ratio = 0.3f;
        if (scriptLevel > 0)
        {
            return ratio;
        }
        switch (fractionLevel)
        {
            case 0:
            case 1:
                ratio = 0.5f;
                break;
            case 2:
                ratio = 0.3f;
                break;
            default:
                ratio = 0.15f;
                break;
        }
        return ratio;
    }

    /// <summary>
    /// Font factor for n-ary operators: 2 at top level, or 1.8 when grow is set. Inside scripts it
    /// is 0.75, and inside fractions outside scripts it is 1. An 11-point operator at top level
    /// without grow is drawn at 22 points.
    /// </summary>
    private float GetNaryScale(int scriptLevel, int fractionLevel, bool grow)
    {
        float scale = 1f;
        if (scriptLevel == 0 && fractionLevel == 0)
        {
            if (grow)
            {
                scale = 1.8f;
            }
            else
            {
                scale = 2f;
            }
            return scale;
        }
        if (scriptLevel > 0)
        {
            scale = scriptScale;
        }
        return scale;
    }

    /// <summary>
    /// Measures a run in the font it will be drawn in: the run's own options, else the nearest
    /// ancestor's, else the default, scaled for script level. Only top-level runs get operator
    /// spacing, and the stored baseline uses X as the font's baseline offset and Y as the run's
    /// final height.
    /// </summary>
    private void MeasureTextRun(RenderContext context, Aspose.Cells.Drawing.Equations.TextRunEquationNode textRun, int index, int scriptLevel, int fractionLevel)
    {
        Aspose.Cells.Drawing.Texts.TextOptions options;
        if (textRun.GetOwnTextOptions() != null)
        {
            options = textRun.GetOwnTextOptions();
        }
        else
        {
            options = FindTextOptions(textRun.ParentNode);
        }
        System.Drawing.Font baseFont = options != null ? CreateFont(options) : CreateDefaultFont();
        // Must resolve the font the same way as DrawTextRun, otherwise drawn segments would not
        // fill the measured width.
        System.Drawing.Font font = new System.Drawing.Font(baseFont.Name, baseFont.Size * GetScriptScale(scriptLevel), baseFont.Style);
        textRun.Dimensions = MeasureString(textRun.Text, context, font);
        if (scriptLevel == 0)
        {
            // Rebuilt on every measure so records are not duplicated. DrawTextRun reads this list
            // whenever it draws at script level 0, so a run drawn at that level must have been
            // measured at that level.
            textRun.OperatorSpacings = new System.Collections.ArrayList();
            int spacingCount = CollectOperatorSpacings(textRun, index);
            if (spacingCount > 0)
            {
                System.Drawing.SizeF operatorSize = MeasureString(StringTable.GetString(-301418063), context, font);
                float spacing = operatorSize.Width * operatorSpacingRatio;
                // Each spacing unit widens the run. With a reference glyph 10 wide, two units add
                // 2 × 3.5 = 7.
                textRun.Dimensions.Width += spacing * spacingCount;
            }
        }
        // Text directly in a top-level fraction has fractionLevel 1 and keeps its height. Deeper
        // fraction text and all script text shrink to 79.5% so stacks stay compact.
        if (fractionLevel > 1 || scriptLevel > 0)
        {
            textRun.Dimensions.Height = textRun.Dimensions.Height * 0.795f;
        }
        float baselineOffset = ShapeGeometryHelper.GetBaselineOffset(font, adjustBaseline);
        textRun.Baseline = new Vector2();
        textRun.Baseline.X = baselineOffset;
        textRun.Baseline.Y = textRun.Dimensions.Height;
    }

    /// <summary>
    /// Records each + or - in the run as (index, leading, extra) flags and returns the total
    /// spacing units. A sign at the start of the first sibling gets no space, like a unary sign.
    /// Operators inside the text get space on each side that borders a non-operator. For example,
    /// 'a+b' gets 2 units, and 'a--b' gets 2: a leading space before the first '-' and a trailing
    /// space after the second.
    /// </summary>
    private int CollectOperatorSpacings(Aspose.Cells.Drawing.Equations.TextRunEquationNode textRun, int index)
    {
        string text = textRun.Text;
        int spacingCount = 0;
        int length = text.Length;
        // Used to tell whether the run is its parent's last child. A trailing operator is spaced
        // after only when something follows it.
        int siblingCount = textRun.ParentNode.GetChildren().Count;
        for (int i = 0; i < length; i++)
        {
            int kind = GetOperatorKind(text[i]);
            PackedRecord record;
            if (kind == 1)
            {
                record = new PackedRecord(i, 0, 0);
                // At the start of the run, spacing needs an earlier sibling. For a lone '+' run
                // that is not the first child, both sides get a unit.
                if (i == 0)
                {
                    if (index > 0)
                    {
                        spacingCount++;
                        record.Leading = 1;
                    }
                    if (i == length - 1)
                    {
                        if (index > 0)
                        {
                            spacingCount++;
                            record.Extra = 1;
                        }
                    }
                    else if (GetOperatorKind(text[i + 1]) == 0 && index > 0)
                    {
                        spacingCount++;
                        record.Extra = 1;
                    }
                }
                else if (i == length - 1)
                {
                    if (GetOperatorKind(text[i - 1]) == 0)
                    {
                        spacingCount++;
                        record.Leading = 1;
                    }
                    if (index != siblingCount - 1)
                    {
                        spacingCount++;
                        record.Extra = 1;
                    }
                }
                else
                {
                    if (GetOperatorKind(text[i - 1]) == 0)
                    {
                        spacingCount++;
                        record.Leading = 1;
                    }
                    if (GetOperatorKind(text[i + 1]) == 0)
                    {
                        spacingCount++;
                        record.Extra = 1;
                    }
                }
                textRun.OperatorSpacings.Add(record);
            }
            else if (kind > 1)
            {
                spacingCount += 2;
                record = new PackedRecord(i, 1, 1);
                textRun.OperatorSpacings.Add(record);
            }
        }
        return spacingCount;
    }

    /// <summary>
    /// Returns 1 for plus and hyphen-minus, which are spaced, and 0 for every other character.
    /// </summary>
    private int GetOperatorKind(char character)
    {
        int kind = 0;
        if (character == '+' || character == '-')
        {
            kind = 1;
        }
        return kind;
    }

    /// <summary>
    /// Returns 1 at level 0 or below, 0.75 at level 1, and 0.5625 at level 2 or deeper, so scaling
    /// stops after two levels.
    /// </summary>
    private float GetScriptScale(int scriptLevel)
    {
        if (scriptLevel <= 0)
        {
            return 1f;
        }
        float scale = 1f;
        if (scriptLevel == 0)
        {
            scale = 1f;
        }
        else if (scriptLevel == 1)
        {
            scale = scriptScale;
        }
        else if (scriptLevel >= 2)
        {
            scale = scriptScale * scriptScale;
        }
        return scale;
    }

    /// <summary>
    /// Shifts the cursor right by half the slack when the content is narrower than the available
    /// width; otherwise it does nothing. Content 10 wide in an area 30 wide moves 10. Only X
    /// changes, and callers rely on DrawNode's restore to undo it.
    /// </summary>
    private void CenterWithin(float width, float availableWidth)
    {
        if (width < availableWidth)
        {
            position.X += (availableWidth - width) / 2f;
        }
    }

    /// <summary>
    /// Draws one node in three steps. First the kind-specific work: moving the cursor for scripts,
    /// fraction parts, limits and degrees, and drawing opening brackets, separators, accents and
    /// big operators. Then the children, with the same level increments as MeasureNode. Finally the
    /// cursor goes back to its entry point and moves by the node's width unless the kind decides
    /// otherwise.
    /// </summary>
    private void DrawNode(RenderContext context, Aspose.Cells.Drawing.Equations.EquationNode node, int index, int scriptLevel, int fractionLevel)
    {
        // Saved so that the vertical and centring offsets applied for this node apply only to its
        // own subtree.
        float startX = position.X;
        float startY = position.Y;
        // Cleared for stacked numerators and for subscripts outside a SubscriptEquation, so the
        // next sibling starts at the same X and stacks above or below.
        bool advance = true;
        bool stretched = false;
        float stretchRatio = 0f;
        Aspose.Cells.Drawing.Equations.EquationNode parent = node.ParentNode;
        System.Drawing.Font font = GetNodeFont(node);
        // Colour for the fraction bar and the radical sign; glyphs are drawn in their TextOptions
        // colour.
        System.Drawing.Color color = node.TextOptions.Color;
        float endCharWidth = 0f;
        float offset;
        System.Drawing.Font operatorFont;
        System.Drawing.SizeF size;
        System.Drawing.SizeF parentSize;
        switch (node.EquationType)
        {
            case Aspose.Cells.Drawing.Equations.EquationNodeType.Base:
                // In a delimiter, every base after the first is preceded by the separator glyph in
                // the delimiter's font, matching the per-gap width MeasureNode added.
                if (parent.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.DelimiterEquation)
                {
                    if (index > 0)
                    {
                        operatorFont = GetNodeFont(parent);
                        string separator = ((Aspose.Cells.Drawing.Equations.DelimiterEquationNode)parent).SeparatorChar;
                        size = MeasureString(separator, context, operatorFont);
                        DrawText(context, separator, operatorFont, node.TextOptions, position, size, stringFormat, node);
                        position.X = position.X + size.Width;
                    }
                }
                else if (parent.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.AccentEquation)
                {
                    // Draws the accent above the base, centred across the whole accent node using
                    // the script-scale measurement with the same zero-width fallback as
                    // MeasureNode. The cursor is then restored so the base itself draws at its
                    // original spot.
                    Aspose.Cells.Drawing.Equations.AccentEquationNode accent = (Aspose.Cells.Drawing.Equations.AccentEquationNode)parent;
                    System.Drawing.PointF savedPosition = position;
                    position.Y = position.Y - node.Descent / 2f;
                    operatorFont = new System.Drawing.Font(font.Name, font.Size * scriptScale, font.Style);
                    System.Drawing.SizeF accentSize = MeasureString(accent.AccentCharacter, context, operatorFont);
                    if (accentSize.Width == 0f)
                    {
                        accentSize = MeasureString(StringTable.GetString(-301288514), context, operatorFont);
                    }
                    position.X += (parent.Dimensions.Width - accentSize.Width) / 2f;
                    DrawText(context, accent.AccentCharacter, font, node.TextOptions, position, stringFormat, node);
                    position = savedPosition;
                }
                break;
            case Aspose.Cells.Drawing.Equations.EquationNodeType.Superscript:
                switch (parent.EquationType)
                {
                    default:
                        // A plain superscript is raised by a third of its own height.
                        position.Y = position.Y - node.Dimensions.Height / 3f;
                        break;
                    case Aspose.Cells.Drawing.Equations.EquationNodeType.PreSubSupEquation:
                        break;
                    case Aspose.Cells.Drawing.Equations.EquationNodeType.SubSupEquation:
                        // In a SubSup node, the superscript is raised by its own stored descent.
                        offset = ((Aspose.Cells.Drawing.Equations.SubSupEquationNode)parent).SuperscriptDescent;
                        position.Y = position.Y - offset;
                        break;
                    case Aspose.Cells.Drawing.Equations.EquationNodeType.SuperscriptEquation:
                    {
                        Aspose.Cells.Drawing.Equations.SubSupEquationNode superscriptParent = (Aspose.Cells.Drawing.Equations.SubSupEquationNode)parent;
                        // Raises the script to the base's ascent less half the script's descent.
                        // If the script's bottom would then reach half the base descent below the
                        // line, a formula based on the base's ascent is used instead. With Y 50,
                        // base ascent 12, script descent 6 and base descent 8, the offset is 41;
                        // since 47 < 54, Y becomes 41.
                        offset = position.Y - superscriptParent.BaseAscent + superscriptParent.SuperscriptDescent / 2f;
                        if (offset + superscriptParent.SuperscriptDescent >= position.Y + superscriptParent.BaseDescent / 2f)
                        {
                            offset = position.Y - superscriptParent.SuperscriptDescent + superscriptParent.BaseAscent / 2f;
                        }
                        position.Y = offset;
                        break;
                    }
                    case Aspose.Cells.Drawing.Equations.EquationNodeType.NaryEquation:
                    {
                        Aspose.Cells.Drawing.Equations.NaryEquationNode naryParent = (Aspose.Cells.Drawing.Equations.NaryEquationNode)parent;
                        offset = naryParent.OperatorHeight / 2f;
                        // Limits are drawn with scriptLevel already raised by one, so scriptLevel
                        // > 1 here corresponds to MeasureNode's scriptLevel > 0 for the n-ary node
                        // itself.
                        if (naryParent.LimitLocation == Aspose.Cells.Drawing.Equations.EquationLimitLocationType.SubSup || scriptLevel > 1 || fractionLevel > 0)
                        {
                            // Inline upper limit: raised by its descent or half the operator
                            // height, whichever is larger. For non-integral operators it is then
                            // lowered by a fifth of half the operator height.
                            position.Y = position.Y - System.Math.Max(node.Descent, offset);
                            if (!EquationFormulaConverter.IsIntegralOperator(naryParent.NaryOperator))
                            {
                                position.Y = position.Y + offset / 5f;
                            }
                        }
                        else
                        {
                            // Stacked upper limit: centred over the operator area and lifted above
                            // the operator by half its height, its own descent and one gap.
                            CenterWithin(node.Dimensions.Width, naryParent.OperatorAreaWidth);
                            position.Y = position.Y - offset - node.Descent;
                            position.Y = position.Y - naryParent.Gap;
                        }
                        break;
                    }
                }
                break;
            case Aspose.Cells.Drawing.Equations.EquationNodeType.Subscript:
                switch (parent.EquationType)
                {
                    default:
                        // A plain subscript is lowered by a third of its own height.
                        position.Y = position.Y + node.Dimensions.Height / 3f;
                        break;
                    case Aspose.Cells.Drawing.Equations.EquationNodeType.SubSupEquation:
                        offset = ((Aspose.Cells.Drawing.Equations.SubSupEquationNode)parent).SubscriptAscent;
                        position.Y = position.Y + offset;
                        break;
                    case Aspose.Cells.Drawing.Equations.EquationNodeType.SubscriptEquation:
                    {
                        Aspose.Cells.Drawing.Equations.SubSupEquationNode subscriptParent = (Aspose.Cells.Drawing.Equations.SubSupEquationNode)parent;
                        // SubscriptAscent was stored doubled, so halving it here lowers the script
                        // to the base's descent less its own ascent. If its top would then rise to
                        // half the base ascent above the line, the alternative formula is used.
                        offset = position.Y + subscriptParent.BaseDescent - subscriptParent.SubscriptAscent / 2f;
                        if (offset - subscriptParent.SubscriptAscent <= position.Y - subscriptParent.BaseAscent / 2f)
                        {
                            offset = position.Y + subscriptParent.SubscriptAscent - subscriptParent.BaseDescent / 2f;
                        }
                        position.Y = offset;
                        break;
                    }
                    case Aspose.Cells.Drawing.Equations.EquationNodeType.NaryEquation:
                    {
                        Aspose.Cells.Drawing.Equations.NaryEquationNode naryParent = (Aspose.Cells.Drawing.Equations.NaryEquationNode)parent;
                        offset = naryParent.OperatorHeight / 2f;
                        if (naryParent.LimitLocation == Aspose.Cells.Drawing.Equations.EquationLimitLocationType.SubSup || scriptLevel > 1 || fractionLevel > 0)
                        {
                            // Inline lower limit: under an integral it is pulled left by half the
                            // operator width plus the gap, then lowered by its ascent or half the
                            // operator height, whichever is larger.
                            if (EquationFormulaConverter.IsIntegralOperator(naryParent.NaryOperator))
                            {
                                position.X = position.X - (naryParent.OperatorWidth + naryParent.Gap) / 2f;
                            }
                            position.Y = position.Y + System.Math.Max(node.Ascent, offset);
                        }
                        else
                        {
                            // Stacked lower limit: centred under the operator area and dropped
                            // below the operator by half its height, 1.5 times its own ascent and
                            // one gap.
                            CenterWithin(node.Dimensions.Width, naryParent.OperatorAreaWidth);
                            position.Y = position.Y + offset + node.Ascent * 1.5f;
                            position.Y = position.Y + naryParent.Gap;
                        }
                        break;
                    }
                    case Aspose.Cells.Drawing.Equations.EquationNodeType.PreSubSupEquation:
                        break;
                }
                // Only a subscript in a SubscriptEquation moves the cursor on. In SubSup and n-ary
                // layouts, the next sibling starts at the subscript's X and shares its column.
                if (parent.EquationType != Aspose.Cells.Drawing.Equations.EquationNodeType.SubscriptEquation)
                {
                    advance = false;
                }
                break;
            case Aspose.Cells.Drawing.Equations.EquationNodeType.Degree:
            {
                Aspose.Cells.Drawing.Equations.RadicalEquationNode radicalParent = (Aspose.Cells.Drawing.Equations.RadicalEquationNode)parent;
                // Raises the degree to the base's ascent less half the degree's descent. Only when
                // the degree is taller than the base and would sink too low is it placed by the
                // base-descent formula instead.
                offset = position.Y - radicalParent.BaseAscent + radicalParent.DegreeDescent / 2f;
                if (radicalParent.DegreeHeight > radicalParent.BaseHeight && offset + radicalParent.DegreeDescent >= position.Y - radicalParent.BaseDescent / 2f)
                {
                    offset = position.Y - radicalParent.DegreeDescent - radicalParent.BaseDescent / 2f;
                }
                position.Y = offset;
                break;
            }
            case Aspose.Cells.Drawing.Equations.EquationNodeType.Numerator:
                size = node.Dimensions;
                parentSize = parent.Dimensions;
                switch (((Aspose.Cells.Drawing.Equations.FractionEquationNode)parent).FractionType)
                {
                    case Aspose.Cells.Drawing.Equations.EquationFractionType.Bar:
                    case Aspose.Cells.Drawing.Equations.EquationFractionType.NoBar:
                        // A stacked numerator sits with its bottom on the centre line, centred in
                        // the fraction width, and leaves X unmoved so the denominator starts at
                        // the same left edge.
                        advance = false;
                        position.Y = position.Y - node.Descent;
                        CenterWithin(size.Width, parentSize.Width);
                        break;
                    case Aspose.Cells.Drawing.Equations.EquationFractionType.Skewed:
                        // A skewed numerator is raised the same way but is not centred. Its
                        // trailing separator glyph is drawn after the children.
                        position.Y = position.Y - node.Descent;
                        break;
                }
                break;
            case Aspose.Cells.Drawing.Equations.EquationNodeType.Denominator:
                size = node.Dimensions;
                parentSize = parent.Dimensions;
                switch (((Aspose.Cells.Drawing.Equations.FractionEquationNode)parent).FractionType)
                {
                    case Aspose.Cells.Drawing.Equations.EquationFractionType.Bar:
                    case Aspose.Cells.Drawing.Equations.EquationFractionType.NoBar:
                        // A stacked denominator drops 1.3 times its ascent so its top clears the
                        // bar, and is centred like the numerator.
                        position.Y = position.Y + node.Ascent * 1.3f;
                        CenterWithin(size.Width, parentSize.Width);
                        break;
                    case Aspose.Cells.Drawing.Equations.EquationFractionType.Skewed:
                        position.Y = position.Y + node.Ascent;
                        break;
                }
                break;
            case Aspose.Cells.Drawing.Equations.EquationNodeType.DelimiterEquation:
            {
                Aspose.Cells.Drawing.Equations.DelimiterEquationNode delimiter = (Aspose.Cells.Drawing.Equations.DelimiterEquationNode)node;
                size = MeasureString(delimiter.BeginChar, context, font);
                // Stretches the opening glyph only when the content exceeds the glyph height by
                // more than one unit and the ratio exceeds delimiterStretch.
                float extraHeight = node.Dimensions.Height - size.Height;
                stretchRatio = node.Dimensions.Height / size.Height;
                if (extraHeight > 1f && stretchRatio > delimiterStretch)
                {
                    stretched = true;
                    // The vertical scale is applied around the context's origin, so the draw Y is
                    // divided by the same factor to land at the intended spot. With content 40
                    // high and glyph 16, ratio 2.5 gives scale 2.75; Y 30 shifted to 25 for ascent
                    // 25 and descent 15 becomes about 9.09 in scaled space.
                    System.Drawing.SizeF scale = new System.Drawing.SizeF(1f, stretchRatio * delimiterStretch);
                    // Save and RestoreState bracket the transform so the scale touches only this
                    // glyph. X is unaffected because the horizontal scale is 1.
                    System.Drawing.Drawing2D.GraphicsState state = context.Save();
                    System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
                    matrix.Scale(scale.Width, scale.Height, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                    context.MultiplyTransform(matrix);
                    float y = position.Y;
                    // Moves the glyph's centre from the centre line to the middle of the content.
                    // Larger descent moves it down by half the difference, and larger ascent moves
                    // it up.
                    if (node.Descent > node.Ascent)
                    {
                        y += (node.Descent - node.Ascent) / 2f;
                    }
                    else if (node.Ascent > node.Descent)
                    {
                        y -= (node.Ascent - node.Descent) / 2f;
                    }
                    y /= stretchRatio * delimiterStretch;
                    DrawText(context, delimiter.BeginChar, font, node.TextOptions, new System.Drawing.PointF(position.X, y), size, stringFormat, node);
                    position.X += size.Width;
                    context.RestoreState(state);
                }
                else
                {
                    DrawText(context, delimiter.BeginChar, font, node.TextOptions, position, size, stringFormat, node);
                    position.X += size.Width;
                }
                // The closing glyph's width is taken now but the glyph is drawn after the
                // children, at wherever the cursor ends up.
                size = MeasureString(delimiter.EndChar, context, font);
                endCharWidth = size.Width;
                break;
            }
            case Aspose.Cells.Drawing.Equations.EquationNodeType.NaryEquation:
            {
                Aspose.Cells.Drawing.Equations.NaryEquationNode nary = (Aspose.Cells.Drawing.Equations.NaryEquationNode)node;
                // An empty operator draws nothing and leaves the cursor for the limits and base.
                if (nary.NaryOperator != string.Empty)
                {
                    float operatorFontSize = font.Size * GetNaryScale(scriptLevel, fractionLevel, nary.NaryGrow);
                    operatorFont = new System.Drawing.Font(font.Name, operatorFontSize, font.Style);
                    if (nary.LimitLocation == Aspose.Cells.Drawing.Equations.EquationLimitLocationType.SubSup || scriptLevel > 0 || fractionLevel > 0)
                    {
                        // Inline: the operator is drawn at the cursor, then X passes the operator
                        // and gap so the limits and base follow it.
                        DrawText(context, nary.NaryOperator, operatorFont, node.TextOptions, position, stringFormat, node);
                        position.X = position.X + nary.OperatorWidth + nary.Gap;
                    }
                    else
                    {
                        // Stacked: the operator is centred in the area, nudged left by two gaps,
                        // and X is restored so the limits centre themselves from the area's left
                        // edge.
                        float savedX = position.X;
                        CenterWithin(nary.OperatorWidth, nary.OperatorAreaWidth);
                        position.X -= nary.Gap * 2f;
                        DrawText(context, nary.NaryOperator, operatorFont, node.TextOptions, position, stringFormat, node);
                        position.X = savedX;
                    }
                }
                break;
            }
            case Aspose.Cells.Drawing.Equations.EquationNodeType.Limit:
                // Lower limits drop below the centre line by half the base height plus their own
                // ascent; any other parent raises the limit by half the base height plus its
                // descent.
                offset = ((Aspose.Cells.Drawing.Equations.LimLowUppEquationNode)parent).BaseHeight / 2f;
                if (parent.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.LowerLimit)
                {
                    position.Y = position.Y + offset + node.Ascent;
                }
                else
                {
                    position.Y = position.Y - offset - node.Descent;
                }
                break;
        }
        int childIndex = 0;
        foreach (Aspose.Cells.Drawing.Equations.EquationNode child in node.GetChildren())
        {
            switch (child.EquationType)
            {
                case Aspose.Cells.Drawing.Equations.EquationNodeType.EquationParagraph:
                    // A nested paragraph gets a fresh painter with its own cursor, so its children
                    // start at X zero and do not move this painter's cursor.
                    EquationPainter painter = new EquationPainter(adjustBaseline);
                    painter.RenderParagraph(context, (Aspose.Cells.Drawing.Equations.EquationNodeParagraph)child, scriptLevel, fractionLevel);
                    break;
                case Aspose.Cells.Drawing.Equations.EquationNodeType.Subscript:
                case Aspose.Cells.Drawing.Equations.EquationNodeType.Superscript:
                case Aspose.Cells.Drawing.Equations.EquationNodeType.Degree:
                case Aspose.Cells.Drawing.Equations.EquationNodeType.Limit:
                    // Same increments as in MeasureNode, so each subtree is drawn with the font
                    // sizes it was measured with.
                    DrawNode(context, child, childIndex, scriptLevel + 1, fractionLevel);
                    break;
                case Aspose.Cells.Drawing.Equations.EquationNodeType.FractionEquation:
                    DrawNode(context, child, childIndex, scriptLevel, fractionLevel + 1);
                    break;
                case Aspose.Cells.Drawing.Equations.EquationNodeType.Text:
                    DrawTextRun(context, (Aspose.Cells.Drawing.Equations.TextRunEquationNode)child, scriptLevel, fractionLevel);
                    break;
                default:
                    DrawNode(context, child, childIndex, scriptLevel, fractionLevel);
                    break;
            }
            childIndex++;
        }
        // Draws the closing glyph after the content, stretched the same way as the opening one
        // when that was stretched.
        if (node.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.DelimiterEquation)
        {
            string endChar = ((Aspose.Cells.Drawing.Equations.DelimiterEquationNode)node).EndChar;
            if (stretched)
            {
                System.Drawing.SizeF scale = new System.Drawing.SizeF(1f, stretchRatio * delimiterStretch);
                System.Drawing.Drawing2D.GraphicsState state = context.Save();
                System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
                matrix.Scale(scale.Width, scale.Height, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                context.MultiplyTransform(matrix);
                float y = position.Y;
                if (node.Descent > node.Ascent)
                {
                    y += (node.Descent - node.Ascent) / 2f;
                }
                else if (node.Ascent > node.Descent)
                {
                    y -= (node.Ascent - node.Descent) / 2f;
                }
                y /= stretchRatio * delimiterStretch;
                DrawText(context, endChar, font, node.TextOptions, new System.Drawing.PointF(position.X, y), stringFormat, node);
                position.X += endCharWidth;
                context.RestoreState(state);
            }
            else
            {
                DrawText(context, endChar, font, node.TextOptions, position, stringFormat, node);
                position.X = position.X + endCharWidth;
            }
        }
        // Returns to the entry point so the per-kind offsets above do not leak, then moves the
        // cursor forward according to the node kind.
        position.X = startX;
        position.Y = startY;
        switch (node.EquationType)
        {
            case Aspose.Cells.Drawing.Equations.EquationNodeType.FractionEquation:
            {
                Aspose.Cells.Drawing.Equations.FractionEquationNode fraction = (Aspose.Cells.Drawing.Equations.FractionEquationNode)node;
                // The bar runs along the centre line, inset by 0.55 of the padding at the left and
                // 0.2 at the right. Width 35 and padding 5 give a line from X + 2.75 to X + 34.
                if (fraction.FractionType == Aspose.Cells.Drawing.Equations.EquationFractionType.Bar)
                {
                    LinePen pen = new LinePen(color);
                    pen.SetWidth(GetLineWidth(font));
                    context.DrawLine(pen, position.X + fraction.BarPadding * 0.55f, position.Y, position.X + node.Dimensions.Width - fraction.BarPadding * 0.2f, position.Y);
                }
                // Fractions move past their full width and skip the generic advance.
                position.X += node.Dimensions.Width;
                return;
            }
            case Aspose.Cells.Drawing.Equations.EquationNodeType.Numerator:
            {
                Aspose.Cells.Drawing.Equations.EquationFractionType fractionType = ((Aspose.Cells.Drawing.Equations.FractionEquationNode)parent).FractionType;
                // For inline and skewed fractions, the cursor moves past the numerator and the
                // separator glyph is drawn there, so the denominator starts after it. Stacked
                // numerators return without moving.
                if (fractionType == Aspose.Cells.Drawing.Equations.EquationFractionType.Linear || fractionType == Aspose.Cells.Drawing.Equations.EquationFractionType.Skewed)
                {
                    position.X += node.Dimensions.Width;
                    string slash = StringTable.GetString(-301357307);
                    System.Drawing.SizeF slashSize = MeasureString(slash, context, font);
                    DrawText(context, slash, font, node.TextOptions, position, slashSize, stringFormat, node);
                    position.X += slashSize.Width;
                }
                return;
            }
            case Aspose.Cells.Drawing.Equations.EquationNodeType.Superscript:
                // For an n-ary superscript, X moves to the end of the operator area. Inline, it
                // moves the area less the operator width, since drawing the operator already moved
                // past it; stacked, it moves the full area, because the operator restored the
                // cursor. Superscripts never take the generic advance.
                if (parent.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.NaryEquation)
                {
                    Aspose.Cells.Drawing.Equations.NaryEquationNode naryParent = (Aspose.Cells.Drawing.Equations.NaryEquationNode)parent;
                    if (naryParent.LimitLocation == Aspose.Cells.Drawing.Equations.EquationLimitLocationType.SubSup || scriptLevel > 1 || fractionLevel > 0)
                    {
                        position.X += naryParent.OperatorAreaWidth - naryParent.OperatorWidth;
                    }
                    else
                    {
                        position.X += naryParent.OperatorAreaWidth;
                    }
                }
                return;
            case Aspose.Cells.Drawing.Equations.EquationNodeType.Degree:
            {
                // The radical sign is drawn here, after the degree content. Its top starts at the
                // base ascent plus the gap above the centre line, and it is placed after the sign
                // width, or after the degree plus half the sign width.
                Aspose.Cells.Drawing.Equations.RadicalEquationNode radical = (Aspose.Cells.Drawing.Equations.RadicalEquationNode)parent;
                float savedY = position.Y;
                float signHeight = radical.BaseHeight + radical.SignGap;
                position.Y = position.Y - radical.BaseAscent - radical.SignGap;
                if (radical.DegreeHidden)
                {
                    position.X = position.X + radical.SignWidth;
                    DrawRadicalSign(context, color, position, radical.BaseWidth, signHeight, radical.SignWidth);
                    position.Y = savedY;
                }
                else
                {
                    position.X = position.X + radical.DegreeWidth + radical.SignWidth / 2f;
                    DrawRadicalSign(context, color, position, radical.BaseWidth, signHeight, radical.SignWidth);
                    position.Y = savedY;
                }
                return;
            }
            case Aspose.Cells.Drawing.Equations.EquationNodeType.Base:
                // Under or over a limit, X is shifted by half the width difference between base
                // and limit, so the limit that follows is centred relative to the base.
                if (parent.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.LowerLimit || parent.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.UpperLimit)
                {
                    Aspose.Cells.Drawing.Equations.LimLowUppEquationNode limitParent = (Aspose.Cells.Drawing.Equations.LimLowUppEquationNode)parent;
                    position.X += (limitParent.BaseWidth - limitParent.LimitWidth) / 2f;
                }
                else if (parent.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.ArrayEquation)
                {
                    // An array row moves down by its height and keeps X, so the next row starts
                    // directly beneath it.
                    position.Y += node.Dimensions.Height;
                }
                else if (advance)
                {
                    position.X += node.Dimensions.Width;
                }
                return;
            // These kinds take the generic advance below, subject to the advance flag.
            case Aspose.Cells.Drawing.Equations.EquationNodeType.Denominator:
            case Aspose.Cells.Drawing.Equations.EquationNodeType.FunctionName:
            case Aspose.Cells.Drawing.Equations.EquationNodeType.Subscript:
                break;
            default:
                // An array moves past its width after its rows, since its rows only moved Y.
                if (node.EquationType == Aspose.Cells.Drawing.Equations.EquationNodeType.ArrayEquation)
                {
                    position.X += node.Dimensions.Width;
                    return;
                }
                break;
        }
        if (advance)
        {
            position.X += node.Dimensions.Width;
        }
    }

    /// <summary>
    /// Line thickness grows with the font size: size divided by 25.4, times 1.65 when bold. An
    /// 11-point font gives about 0.433, or about 0.715 bold.
    /// </summary>
    private float GetLineWidth(System.Drawing.Font font)
    {
        float width = font.Size / 25.4f;
        if (font.Bold)
        {
            width *= 1.65f;
        }
        return width;
    }

    /// <summary>
    /// Returns a new font with the same family and style at the given size.
    /// </summary>
    private System.Drawing.Font ResizeFont(float size, System.Drawing.Font font)
    {
        return new System.Drawing.Font(font.Name, size, font.Style);
    }

    /// <summary>
    /// Draws the sign as four segments: a long stroke from the top corner down-left to the bottom,
    /// the overbar right across the base, then a short rise from the bottom to a hook and from the
    /// hook to the tick's end. With origin (100, 20), height 22, sign width 6 and base width 30:
    /// bottom (97, 42), bar end (130, 20), hook (95.2, 40), tick (94, 40.8).
    /// </summary>
    private void DrawRadicalSign(RenderContext context, System.Drawing.Color color, System.Drawing.PointF origin, float baseWidth, float height, float signWidth)
    {
        LinePen pen = new LinePen(color);
        float topX = origin.X;
        float topY = origin.Y;
        float bottomX = origin.X - signWidth / 2f;
        float bottomY = origin.Y + height;
        float barEndX = origin.X + baseWidth;
        float barEndY = topY;
        context.DrawLine(pen, topX, topY, bottomX, bottomY);
        context.DrawLine(pen, topX, topY, barEndX, barEndY);
        float tickX = origin.X - signWidth;
        float tickY = bottomY - signWidth / 5f;
        float hookX = origin.X - signWidth * 0.8f;
        float hookY = bottomY - signWidth / 3f;
        context.DrawLine(pen, bottomX, bottomY, hookX, hookY);
        context.DrawLine(pen, hookX, hookY, tickX, tickY);
    }

    /// <summary>
    /// Measures with a generic typographic format, which drops the extra padding the default format
    /// adds. The height is then cut by GetHeightRatio, so every height in the layout uses the
    /// trimmed value.
    /// </summary>
    private System.Drawing.SizeF MeasureString(string text, RenderContext context, System.Drawing.Font font)
    {
        System.Drawing.StringFormat format = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
        System.Drawing.SizeF size = DrawingUtils.MeasureTextAntiAliasFormat(context, true, text, font, format);
        size.Height = size.Height * GetHeightRatio(font.Size);
        return size;
    }

    private float GetHeightRatio(float fontSize)
    {
        float ratio = 1f;
        if (fontSize <= 20f)
        {
            ratio = 0.84f;
        }
        else if (fontSize > 20f && fontSize <= 30f)
        {
            ratio = 0.82f;
        }
        else
        {
            ratio = 0.8f;
        }
        return ratio;
    }

    /// <summary>
    /// When the trimmed text is exactly the single character with code 8518, it is replaced by a
    /// string-table entry; any other text is returned unchanged, including its spaces. This happens
    /// only when drawing, not when measuring.
    /// </summary>
    private string NormalizeText(string text)
    {
        string trimmed = text.Trim();
        if (trimmed.Length == 1 && trimmed[0] == 8518)
        {
            trimmed = StringTable.GetString(-300965480);
            return trimmed;
        }
        return text;
    }

    /// <summary>
    /// Draws a run in the same font MeasureTextRun used. At top level, the run is split at each
    /// recorded operator and spacing is inserted before or after it according to the record's
    /// flags. For 'a+b-c', the records at 1 and 3 produce: 'a', space, '+', space, 'b', space, '-',
    /// space, 'c'.
    /// </summary>
    private void DrawTextRun(RenderContext context, Aspose.Cells.Drawing.Equations.TextRunEquationNode textRun, int scriptLevel, int fractionLevel)
    {
        Aspose.Cells.Drawing.Equations.EquationNode parent = textRun.ParentNode;
        Aspose.Cells.Drawing.Texts.TextOptions options;
        if (textRun.GetOwnTextOptions() != null)
        {
            options = textRun.GetOwnTextOptions();
        }
        else
        {
            options = FindTextOptions(parent);
        }
        System.Drawing.Font baseFont = options != null ? CreateFont(options) : CreateDefaultFont();
        if (options == null)
        {
            // As in DrawNode, a run with no options in its chain is drawn in the default font
            // with its own TextOptions.
            options = textRun.TextOptions;
        }
        System.Drawing.Font font = new System.Drawing.Font(baseFont.Name, baseFont.Size * GetScriptScale(scriptLevel), baseFont.Style);
        string text = NormalizeText(textRun.Text);
        System.Drawing.SizeF textSize = textRun.Dimensions;
        if (scriptLevel == 0)
        {
            // Index of the last spacing record, or -1 when the run has no recorded operators.
            int lastSpacing = textRun.OperatorSpacings.Count - 1;
            if (lastSpacing > -1)
            {
                System.Drawing.SizeF operatorSize = MeasureString(StringTable.GetString(-301418063), context, font);
                float spacing = operatorSize.Width * operatorSpacingRatio;
                int length = text.Length;
                System.Drawing.SizeF segmentSize;
                // The first record splits off any text before the first operator; an operator at
                // index 0 leaves that segment empty, so nothing is drawn for it.
                PackedRecord first = (PackedRecord)textRun.OperatorSpacings[0];
                int operatorIndex = first.Index;
                string segment = text.Substring(0, operatorIndex);
                if (segment.Length > 0)
                {
                    segmentSize = MeasureString(segment, context, font);
                    DrawText(context, segment, font, options, position, segmentSize, stringFormat, textRun);
                    position.X = position.X + segmentSize.Width;
                }
                if (first.Leading == 1)
                {
                    position.X = position.X + spacing;
                }
                string operatorText = text.Substring(operatorIndex, 1);
                // Each operator is drawn in the reference glyph's box and moves the cursor by that
                // glyph's width, the same width used for the spacing.
                DrawText(context, operatorText, font, options, position, operatorSize, stringFormat, textRun);
                position.X = position.X + operatorSize.Width;
                if (first.Extra == 1)
                {
                    position.X = position.X + spacing;
                }
                // With a single operator, whatever follows it is drawn in one piece.
                if (lastSpacing == 0)
                {
                    if (length > operatorIndex + 1)
                    {
                        string rest = text.Substring(operatorIndex + 1, length - operatorIndex - 1);
                        segmentSize = MeasureString(rest, context, font);
                        DrawText(context, rest, font, options, position, segmentSize, stringFormat, textRun);
                        position.X = position.X + segmentSize.Width;
                    }
                }
                else
                {
                    int previousIndex;
                    if (lastSpacing > 1)
                    {
                        // Records between the first and last each draw the text since the previous
                        // operator, then their operator with its flagged spacing.
                        for (int spacingIndex = 1; spacingIndex < lastSpacing; spacingIndex++)
                        {
                            previousIndex = operatorIndex;
                            PackedRecord record = (PackedRecord)textRun.OperatorSpacings[spacingIndex];
                            operatorIndex = record.Index;
                            segment = text.Substring(previousIndex + 1, operatorIndex - previousIndex - 1);
                            if (segment.Length > 0)
                            {
                                segmentSize = MeasureString(segment, context, font);
                                DrawText(context, segment, font, options, position, segmentSize, stringFormat, textRun);
                                position.X = position.X + segmentSize.Width;
                            }
                            operatorText = text.Substring(operatorIndex, 1);
                            if (record.Leading == 1)
                            {
                                position.X = position.X + spacing;
                            }
                            DrawText(context, operatorText, font, options, position, operatorSize, stringFormat, textRun);
                            position.X = position.X + operatorSize.Width;
                            if (record.Extra == 1)
                            {
                                position.X = position.X + spacing;
                            }
                        }
                    }
                    // The last record draws the text before it, its operator with spacing, and
                    // then the rest of the run after it.
                    previousIndex = operatorIndex;
                    PackedRecord lastRecord = (PackedRecord)textRun.OperatorSpacings[lastSpacing];
                    operatorIndex = lastRecord.Index;
                    segment = text.Substring(previousIndex + 1, operatorIndex - previousIndex - 1);
                    if (segment.Length > 0)
                    {
                        segmentSize = MeasureString(segment, context, font);
                        DrawText(context, segment, font, options, position, segmentSize, stringFormat, textRun);
                        position.X = position.X + segmentSize.Width;
                    }
                    operatorText = text.Substring(operatorIndex, 1);
                    if (lastRecord.Leading == 1)
                    {
                        position.X = position.X + spacing;
                    }
                    DrawText(context, operatorText, font, options, position, operatorSize, stringFormat, textRun);
                    position.X = position.X + operatorSize.Width;
                    if (lastRecord.Extra == 1)
                    {
                        position.X = position.X + spacing;
                    }
                    segment = text.Substring(operatorIndex + 1, length - operatorIndex - 1);
                    if (segment.Length > 0)
                    {
                        segmentSize = MeasureString(segment, context, font);
                        DrawText(context, segment, font, options, position, segmentSize, stringFormat, textRun);
                        position.X = position.X + segmentSize.Width;
                    }
                }
            }
            else
            {
                // Runs without + or - are drawn in one piece using the measured size.
                DrawText(context, text, font, options, position, textSize, stringFormat, textRun);
                position.X = position.X + textSize.Width;
            }
        }
        else
        {
            DrawText(context, text, font, options, position, textSize, stringFormat, textRun);
            position.X = position.X + textSize.Width;
        }
    }

    /// <summary>
    /// Measures the text first, for callers that have no size at hand.
    /// </summary>
    private void DrawText(RenderContext context, string text, System.Drawing.Font font, Aspose.Cells.Drawing.Texts.TextOptions options, System.Drawing.PointF location, System.Drawing.StringFormat format, Aspose.Cells.Drawing.Equations.EquationNode node)
    {
        System.Drawing.SizeF size = MeasureString(text, context, font);
        DrawText(context, text, font, options, location, size, format, node);
    }

    /// <summary>
    /// Draws with a solid brush in the options' colour at the given point. The shared stringFormat
    /// makes that point the left end of the text's vertical middle.
    /// </summary>
    private void DrawText(RenderContext context, string text, System.Drawing.Font font, Aspose.Cells.Drawing.Texts.TextOptions options, System.Drawing.PointF location, System.Drawing.SizeF size, System.Drawing.StringFormat format, Aspose.Cells.Drawing.Equations.EquationNode node)
    {
        System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(options.Color);
        if (options.StrikeType == Aspose.Cells.TextStrikeType.Double)
        {
            context.DrawString(text, font, brush, location, format);
        }
        else
        {
            context.DrawString(text, font, brush, location, format);
        }
    }

    private System.Drawing.Color ResolveColor(System.Drawing.Color color)
    {
        if (color == System.Drawing.Color.Empty)
        {
            return System.Drawing.Color.Black;
        }
        return System.Drawing.Color.Red;
    }

    /// <summary>
    /// Font for a node's own layout work: the nearest options up the chain or the default, with no
    /// script scaling.
    /// </summary>
    private System.Drawing.Font GetNodeFont(Aspose.Cells.Drawing.Equations.EquationNode node)
    {
        Aspose.Cells.Drawing.Texts.TextOptions options = FindTextOptions(node);
        if (options != null)
        {
            return CreateFont(options);
        }
        return CreateDefaultFont();
    }

    /// <summary>
    /// The fallback font: the string-table family at 11 points, regular.
    /// </summary>
    private System.Drawing.Font CreateDefaultFont()
    {
        return new System.Drawing.Font(StringTable.GetString(-300965483), 11f, System.Drawing.FontStyle.Regular);
    }

    /// <summary>
    /// Walks up from the node to the first one that has local options and returns that node's
    /// TextOptions. It returns null when no ancestor up to the root has any. The recursion depth
    /// equals the node's depth in the tree.
    /// </summary>
    private Aspose.Cells.Drawing.Texts.TextOptions FindTextOptions(Aspose.Cells.Drawing.Equations.EquationNode node)
    {
        if (node.LocalTextOptions != null)
        {
            return node.TextOptions;
        }
        if (node.ParentNode != null)
        {
            return FindTextOptions(node.ParentNode);
        }
        return null;
    }

    /// <summary>
    /// A size of zero or less falls back to 11 points. Bold and any strike type map to font styles,
    /// while the family always comes from the same string-table entry as the default font.
    /// </summary>
    private System.Drawing.Font CreateFont(Aspose.Cells.Drawing.Texts.TextOptions options)
    {
        float size = options.Size;
        if (size <= 0f)
        {
            size = 11f;
        }
        System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
        if (options.IsBold)
        {
            style |= System.Drawing.FontStyle.Bold;
        }
        if (options.StrikeType != Aspose.Cells.TextStrikeType.None)
        {
            style |= System.Drawing.FontStyle.Strikeout;
        }
        return new System.Drawing.Font(StringTable.GetString(-300965483), size, style);
    }
}
