/*
 * Groups positioned text spans into the rows of a text block, builds length-limited Huffman code
 * lengths and canonical codes from a symbol histogram, and supplies several small document,
 * PDF-operator and brush types. TextLineLayout3 flattens incoming groups and merges spans that
 * overlap an existing row vertically into that row. It then derives spacing, line gap, alignment
 * and stacking compatibility from the rows' Y locations and bounds. HuffmanNode.Encode changes the
 * caller's histogram in place in three ordered steps: it flags runs and smooths counts, rebuilds
 * the tree until every code length fits the limit, and turns the lengths into bit-reversed
 * canonical codes. The remaining types forward to wrapped objects, register with documents, or
 * compare by value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

/// <summary>
/// Rows are reached through this[i] and RowCount() from ElementGroup; most measurements below
/// compare row GetLocation().Y values, so their sign follows the page's Y direction.
/// </summary>
internal sealed class TextLineLayout3 : ElementGroup
{
    /// <summary>
    /// Set by PrepareItems so script offsets are adjusted only once per instance; the copy
    /// constructor carries it over.
    /// </summary>
    private bool itemsPrepared = false;
    /// <summary>
    /// Assigned only by the parameterless constructor; the copy constructor leaves it at 0.
    /// </summary>
    internal int Serial = 0;
    internal TextLineLayout3()
    {
        // Pre-increment makes the first instance 1, the second 2, and so on.
        Serial = ++serialCounter;
    }

    /// <summary>
    /// Copies only the prepared flag; the static counter does not advance here.
    /// </summary>
    internal TextLineLayout3(TextLineLayout3 other) { itemsPrepared = other.itemsPrepared; }

    private static int serialCounter = 0;
    /// <summary>
    /// overlapThreshold gates merging in AddElement; alignmentTolerance is compared against mean
    /// edge distances divided by GetRotation().
    /// </summary>
    private static readonly float overlapThreshold = 0.75f, alignmentTolerance = 1.5f;

    /// <summary>
    /// After the base styling, draws the serial number in blue 10-point text at the group's bounds
    /// location and then outlines the bounds with RenderHelper.BoundsPen.
    /// </summary>
    internal override void ApplyStyle(SizedItem page)
    {
        base.ApplyStyle(page);

        string textString = Serial.ToString();
        TextFont cadFont = FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580728209), 10, FontStyle.Regular);

        TextBlock2 textFragment = new TextBlock2(
            cadFont,
            ColorValue9.Blue,
            ColorValue9.Blue,
            GetBounds2().Location,
            textString,
            new SizeF(10, 10),
            0);

        page.AddElement(textFragment);
        RenderHelper.DrawBounds(page, GetBounds2(), RenderHelper.BoundsPen);
    }

    /// <summary>
    /// Text atoms and shape sequences are merged into a matching row or handed to the base class.
    /// Lines and other groups are flattened by re-adding each member through this method, and shape
    /// elements are wrapped first. Any other type is refused and false is returned.
    /// </summary>
    internal override bool AddElement(PathNode2 abstractTextSpan)
    {
        TextLayoutSettings settings = TextMeasureContext.GetCurrent().GetLayoutEngine();
        bool hasBeenAdded = true;
        if (abstractTextSpan is ScriptedAtom || abstractTextSpan is ShapeSequence)
        {
            // The overlap is measured in both argument orders, and either one reaching 0.75 lets
            // the span be tested against the existing rows.
            if (LayoutMath.VerticalOverlapOfElements(abstractTextSpan, this) >= overlapThreshold
                || LayoutMath.VerticalOverlapOfElements(this, abstractTextSpan) >= overlapThreshold)
            {
                bool isAdded = false;
                foreach (GridCursor txtSpan in this)
                {
                    // && binds tighter than ||: with default alignment a row matches when its
                    // bounds overlap the span by at least 0.8; otherwise its location Y must be
                    // nearly equal to the span's.
                    if (settings.GetAlignment() == default
                        && LayoutMath.VerticalOverlapRatio(txtSpan.GetCurrent().GetBounds2(), abstractTextSpan.GetBounds2()) >= 0.8f
                        || (settings.GetAlignment() != default && LayoutMath.NearlyEqual(txtSpan.GetCurrent().GetLocation().Y, abstractTextSpan.GetLocation().Y)))
                    {
                        // A matching row is used only if its bounds Y lies within 1.5 of the
                        // span's and its current element is a ScriptedAtom, which then absorbs the
                        // refreshed span.
                        if (LayoutMath.WithinTolerance(txtSpan.GetCurrent().GetBounds2().Y, abstractTextSpan.GetBounds2().Y, 1.5)
                            && txtSpan.GetCurrent() is ScriptedAtom)
                        {  // accont for same lines with different scaling on y
                            abstractTextSpan.OnRefresh();
                            (txtSpan.GetCurrent() as ScriptedAtom)?.AddElement(abstractTextSpan);
                            isAdded = true;
                            break;  // !! EXIT AFTER ADDING ABSTRACT TEXT SPAN -> important as we are in a foreach loop
                        }
                    }
                }
                // No row took the span, so the base class stores it.
                if (!isAdded) { base.AddElement(abstractTextSpan); }
            }
            else base.AddElement(abstractTextSpan);
        }
        else if (abstractTextSpan is TextLineLayout3 line)
        {
            // Each member is re-added individually so that it goes through the overlap test on its
            // own. This branch must stay before the ElementGroup branch, which a TextLineLayout3
            // would also match.
            foreach (GridCursor txtSegmentLoc in line)
            {
                AddElement(txtSegmentLoc.GetCurrent());
            }
        }
        else if (abstractTextSpan is ShapeElement3 shapeElement)
        {
            // A bare shape is wrapped in a ScriptedAtom and sent back through the ScriptedAtom
            // path.
            ScriptedAtom textObj = new ScriptedAtom(shapeElement);
            AddElement(textObj);
        }
        else if (abstractTextSpan is ElementGroup abstractTextLine)
        {
            foreach (GridCursor txtSegmentLoc in abstractTextLine)
            {
                AddElement(txtSegmentLoc.GetCurrent());
            }
        }
        else
        {
            // The results of the recursive calls above are not checked, so group inputs report
            // true even if some members were refused.
            hasBeenAdded = false;
        }

        return hasBeenAdded;
    }

    /// <summary>
    /// Each item goes through AddElement in list order; the per-item result is dropped.
    /// </summary>
    internal override void AddElements(List<PathNode2> abstractTextSpans)
    {
        foreach (PathNode2 abstractTextSpan in abstractTextSpans)
        {
            AddElement(abstractTextSpan);
        }
    }

    /// <summary>
    /// Needs more than two rows and otherwise returns 0. Example: rows at Y 0, 12 and 24 give
    /// deltas 12 and 12, so the mean is 12, which is then divided by GetRotation().
    /// </summary>
    internal float GetAverageSpacing()
    {
        double SpaceRatio;
        if (RowCount() > 2)
        {
            SpaceRatio = Statistics.Mean(GetVerticalDeltas());
            SpaceRatio /= GetRotation();
        }
        else
        {
            SpaceRatio = 0.0;
        }
        return (float)SpaceRatio;
    }

    /// <summary>
    /// Runs once per instance. ScriptLinker.AdjustScriptOffsets is applied to each ScriptedAtom in
    /// every row that has neither subscripts nor superscripts; other elements are skipped.
    /// </summary>
    internal void PrepareItems()
    {
        if (itemsPrepared)
            return;
        for (int j = 0; j < RowCount(); j++)
        {
            PathSegmentList line = this[j];
            for (int i = 0; i < line.CountElements(); i++)
            {
                ScriptedAtom textSpan = line[i] as ScriptedAtom;

                if (textSpan == null || textSpan.HasSubscripts() == true || textSpan.HasSuperscripts() == true)
                    continue;
                ScriptLinker.AdjustScriptOffsets(textSpan);
            }
        }
        itemsPrepared = true;
    }
    /// <summary>
    /// Returns the endWord - startWord - 1 vertical gaps between consecutive rows in the range.
    /// Example: startWord 1 and endWord 4 compare rows 2−1 and 3−2, giving two values. If endWord
    /// is at most startWord + 1 the list is empty; startWord above endWord is not rejected.
    /// </summary>
    internal List<double> GetGapList(int startWord, int endWord)
    {
        if (startWord < 0 || endWord > RowCount())
            throw new System.ArgumentException(StringDecoder2.GetString(1580690742) + this.ToString());

        List<double> spaces = new List<double>();
        TextLayoutSettings settings = TextMeasureContext.GetCurrent().GetLayoutEngine();
        // Reverse measurement applies only with default alignment together with the
        // ReverseStreamUsageIfOccurred mode; it measures from the bounds bottoms instead of the
        // location Y.
        bool isReverseText = settings.GetAlignment() == default && settings.GetMode() == AlignMode2.ReverseStreamUsageIfOccurred;
        int wordCount = endWord - startWord - 1;
        double space;

        for (int word = 0; word < wordCount; word++)
        {
            if (isReverseText)  // deal with reverse single-case text
            {
                space = this[word + startWord + 1].GetBounds2().Bottom
                        - this[word + startWord].GetBounds2().Bottom;
            }
            else
            {
                space = this[word + startWord + 1].GetLocation().Y
                        - this[word + startWord].GetLocation().Y;
            }
            spaces.Add(space);
        }
        return spaces;
    }

    /// <summary>
    /// Builds this line's row map (key = row location Y, value = row bounds Top) and checks every
    /// row pair of the other line against it. The other line's value must reach the key just before
    /// the insertion point, and its key must not pass the value at that point. The first failing
    /// pair returns false. The map is rebuilt on each call, and the probe below removes what it
    /// inserts, so neither line changes.
    /// </summary>
    internal bool CanStackWith(TextLineLayout3 txtLine)
    {
        System.Collections.Generic.SortedList<float, float> minMaxLineWidth = NormalizedMinMaxXCoords;
        int matchingIndex;
        foreach (KeyValuePair<float, float> kvp in txtLine.NormalizedMinMaxXCoords)
        {
            // An exact key match fails only when the preceding key in this map is greater than the
            // other row's value.
            if (minMaxLineWidth.ContainsKey(kvp.Key))
            {
                matchingIndex = minMaxLineWidth.IndexOfKey(kvp.Key);
                if (matchingIndex > 0 && minMaxLineWidth.Keys[matchingIndex - 1] > kvp.Value)
                {
                    return false;
                }
                continue;
            }
            else
            {
                matchingIndex = InsertWidthInEngagement(minMaxLineWidth, kvp.Key);
                // Index 0 means the key sorts before every existing key, so only the first entry's
                // value bounds it.
                if (matchingIndex == 0)
                {
                    if (kvp.Key <= minMaxLineWidth.Values[matchingIndex])
                    {
                        continue;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (matchingIndex == -1)
                {
                    if (minMaxLineWidth.Keys[minMaxLineWidth.Count - 1] <= kvp.Value)
                    {
                        continue;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Between two entries, both the preceding key and the value at the insertion
                    // index must fit around the other row.
                    if (minMaxLineWidth.Keys[matchingIndex - 1] <= kvp.Value
                    && kvp.Key <= minMaxLineWidth.Values[matchingIndex])
                    {
                        continue;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the index of an existing key, -1 when val exceeds the last key, or otherwise the
    /// index val would take. Example: with keys 10, 20 and 30, val 25 is inserted at index 2 and
    /// removed again, so 2 is returned. An empty list throws at the last-key read.
    /// </summary>
    private int InsertWidthInEngagement(System.Collections.Generic.SortedList<float, float> xEngagement, float val)
    {
        if (xEngagement.ContainsKey(val))
        {
            return xEngagement.IndexOfKey(val);
        }
        else
        {
            if (val > xEngagement.Keys[xEngagement.Count - 1])
            {
                return -1;
            }

            // The temporary insert lets SortedList report the sorted position; RemoveAt restores
            // the list before returning.
            xEngagement.Add(val, 0.0f);
            int index = xEngagement.IndexOfKey(val);
            xEngagement.RemoveAt(index);

            return index;
        }
    }

    /// <summary>
    /// Returns 0 for an empty layout, otherwise the tallest height in the first row.
    /// </summary>
    internal float GetFirstHeight()
    {
        if (RowCount() == 0)
            return 0;

        return this[0].MaxHeight();
    }

    /// <summary>
    /// Multi-row layouts use the mean row delta. A single row borrows the gap from the layout
    /// returned by GetNext(), or that layout's own GetLineGap recursively. Fallbacks follow for
    /// small, zero and negative results, and the value is truncated to whole units when alignment
    /// is not default.
    /// </summary>
    internal float GetLineGap()
    {
        double lineSpace = 0.0;
        if (RowCount() > 1)
        {
            lineSpace = Statistics.Mean(GetVerticalDeltas());
        }
        else if (GetNext() != null)
        {
            TextLineLayout3 prevLine = (GetNext() as TextLineLayout3);
            if (prevLine != null)
            {
                List<double> spaces = prevLine.GetVerticalDeltas();
                // Delta k runs from row k to row k+1, so row i uses delta i−1. Row 0 gives -1 and
                // a missing row gives -2; both fall through to the recursive call.
                int index = prevLine.FindRowIndex(this) - 1;
                if (index > -1)
                {
                    lineSpace = spaces[index];
                }
                else
                    lineSpace = prevLine.GetLineGap();

                // Small borrowed gaps are replaced by this layout's own height when that is more
                // than 1 larger. Example: a gap of 4 with a bounds height of 10 gives 10.
                if (lineSpace < 6)
                {
                    RectangleF bb = GetBounds2();
                    if (bb.Height - lineSpace > 1)
                    {
                        bb = GetBounds2();
                        lineSpace = bb.Height;
                    }
                }
            }
        }

        // A zero gap (no neighbour, or rows sharing one Y) falls back to the tallest element of a
        // single row plus 0.5, with shape sequences counting as at least 1. If the result is still
        // 0, 12 is used.
        if (lineSpace == 0)
        {
            if (RowCount() == 1)
            {
                for (int i = 0; i < this[0].GetCount(); i++)
                {
                    if (this[0][i] is ShapeSequence)
                    {
                        lineSpace = Math.Max(lineSpace, 1.0);
                    }
                    else
                    {
                        RectangleF bb = this[0][i].GetBounds2();
                        lineSpace = Math.Max(lineSpace, bb.Height + 0.5);
                    }

                }
            }
            if (lineSpace == 0) lineSpace = 12.00;
        }
        if (lineSpace < 0)
            return 0;

        // Example: 13.7 is returned as 13.7 under default alignment and as 13 otherwise.
        if (TextMeasureContext.GetCurrent().GetLayoutEngine().GetAlignment() == default)
            return (float)lineSpace;
        else
            return (int)lineSpace;
    }
    internal Alignment3 GetAlignment()
    {
        Alignment3 retVal = GetAbsorbedAlignment();
        return retVal;
    }
    /// <summary>
    /// Averages each row's distance from the group's left, centre and right edges. With more than
    /// one row and all three means (after division by GetRotation()) below 1.5 the result is
    /// Justified; otherwise the smallest mean picks the side. Example: means 0, 3 and 6 give Left.
    /// When distances are unavailable the result is also Justified.
    /// </summary>
    private Alignment3 GetAbsorbedAlignment()
    {
        Alignment3 txtAlignment;
        if (GetDistances(out List<double> leftDistances, out List<double> centerDistances, out List<double> rightDistances))
        {
            double sumLeftDists = Statistics.Mean(leftDistances);
            double sumCenterDists = Statistics.Mean(centerDistances);
            double sumRightDists = Statistics.Mean(rightDistances);

            if (RowCount() > 1
                && sumLeftDists / GetRotation() < alignmentTolerance
                && sumCenterDists / GetRotation() < alignmentTolerance
                && sumRightDists / GetRotation() < alignmentTolerance)
            {
                txtAlignment = Alignment3.Justified;
            }
            else
            {
                int minIndex;
                StatisticsHelper.Minimum(
                    new List<double>() { sumLeftDists, sumCenterDists, sumRightDists }, out minIndex);

                switch (minIndex)
                {
                    case 0:
                        txtAlignment = Alignment3.Left;
                        break;
                    case 1:
                        txtAlignment = Alignment3.Center;
                        break;
                    case 2:
                        txtAlignment = Alignment3.Right;
                        break;
                    default:
                        // Only three values are passed, so an index outside 0–2 means Minimum
                        // returned something unexpected.
                        throw new System.InvalidOperationException(StringDecoder2.GetString(1580690915));
                }
            }
        }
        else
        {
            txtAlignment = Alignment3.Justified;
        }
        return txtAlignment;
    }

    /// <summary>
    /// Returns false when any row holds a ShapeSequence or when there are no rows. Left distances
    /// cover every row. Right and centre distances skip the last row unless it is the only one.
    /// </summary>
    private bool GetDistances(out List<double> leftDists, out List<double> centerDists, out List<double> rightDists)
    {
        bool retVal = true;
        leftDists = new List<double>();
        rightDists = new List<double>();
        centerDists = new List<double>();

        for (int i = 0; i < RowCount(); i++)
        {
            for (int j = 0; j < this[i].GetCount(); j++)
            {
                if (this[i][j] is ShapeSequence)
                {
                    // break leaves only the inner loop; the outer loop keeps scanning but the
                    // result stays false.
                    retVal = false;
                    break;
                }
            }
        }

        if (retVal)
        {
            // Reset so that an empty layout still reports false.
            retVal = false;
            for (int i = 0; i < RowCount(); i++)
            {
                leftDists.Add(Math.Abs(this[i].GetBounds2().Left - GetBounds2().Left));
                // True only for a single row or for any row except the last, so one row yields one
                // entry in each list.
                if (i != RowCount() - 1 || RowCount() == 1)
                {
                    rightDists.Add(Math.Abs(this[i].GetBounds2().Right - GetBounds2().Right));
                    centerDists.Add(Math.Abs(this[i].GetCenter().X - GetCenter().X));
                    retVal = true;
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Returns RowCount()−1 consecutive differences of row location Y, and an empty list for fewer
    /// than two rows. Example: Y values 100, 88 and 76 give −12 and −12.
    /// </summary>
    internal List<double> GetVerticalDeltas()
    {
        List<double> lineSpaces = new List<double>();
        if (RowCount() > 1)
        {
            PointF lowerLeft = this[0].GetLocation();
            double prevMinYOfFirstTxtSegmentLoc = lowerLeft.Y;

            for (int j = 1; j < RowCount(); j++)
            {
                lowerLeft = this[j].GetLocation();
                double minYOfFirstTxtSegmentLocCur = lowerLeft.Y;
                double dist = minYOfFirstTxtSegmentLocCur - prevMinYOfFirstTxtSegmentLoc;
                lineSpaces.Add(dist);
                prevMinYOfFirstTxtSegmentLoc = minYOfFirstTxtSegmentLocCur;
            }
        }
        return lineSpaces;
    }

    /// <summary>
    /// Compares location Y by exact float equality and returns the first matching row, or -1 when
    /// none matches.
    /// </summary>
    internal int FindRowIndex(PathNode2 txtLine)
    {
        for (int i = 0; i < RowCount(); i++)
        {
            PointF lowerLeft = this[i].GetLocation();
            double minYOfFirstTxtSegmentLoc = lowerLeft.Y;
            lowerLeft = txtLine.GetLocation();
            if (minYOfFirstTxtSegmentLoc == lowerLeft.Y)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Builds a new list on every read. SortedList.Add throws ArgumentException on a duplicate key,
    /// so two rows with the same location Y make this property throw.
    /// </summary>
    private System.Collections.Generic.SortedList<float, float> NormalizedMinMaxXCoords
    {
        get
        {
            System.Collections.Generic.SortedList<float, float> minMaxeXCoords = new System.Collections.Generic.SortedList<float, float>();
            for (int i = 0; i < RowCount(); i++)
            {
                minMaxeXCoords.Add(this[i].GetLocation().Y, this[i].GetBounds2().Top);
            }
            return minMaxeXCoords;
        }
    }
}

internal sealed partial class MarkedContentTag : OperatorBase
{
    private string tagName;
    public MarkedContentTag(string tag) : this() { SetTagName(tag); }
    public string GetTagName() { return tagName; }
    private void SetTagName(string tag) { tagName = tag; }
    /// <summary>
    /// Opens a new marked-content scope by entering a fresh SyntaxNode on the current draw state's
    /// content holder.
    /// </summary>
    protected override void ExecuteCore(PageRenderer2 pageElement)
    {
        ContentHolder2 contentHolder = pageElement.GetDrawState().GetContentHolder();

        contentHolder.Enter(new SyntaxNode(), pageElement);
    }
    /// <summary>
    /// Maps to the BMC (begin marked content) operator at the given stream position.
    /// </summary>
    public override DraneZo.Operator GetOperator(int position) { return new DraneZo.Operators.BMC(position, this); }
    /// <summary>
    /// Exactly one operand sets the tag name, and a null or empty string takes a decoded default.
    /// Any other operand count disables the operator.
    /// </summary>
    public override void SetOperators(IList<PdfValue> stack)
    {
        if (stack.Count == 1)
        {
            PdfValue op = stack[0];
            string tagStr = op.GetString();
            SetTagName(!string.IsNullOrEmpty(tagStr) ? tagStr : StringDecoder2.GetString(1580722739));
        }
        else
            enabled = false;
    }
    /// <summary>
    /// The tag is written as a name operand ahead of the operator.
    /// </summary>
    protected override void WriteOperands(IByteWriter writer) { WriteName(writer, GetTagName()); }
    public override void AppendTo(StringBuilder sb)
    {
        // The tag is formatted with a decoded pattern, and the operator name is appended after it.
        sb.AppendFormat(StringDecoder2.GetString(1581218387), GetTagName());
        sb.Append(GetName());
    }
}

internal sealed class ResourceEntries : IGlyphTables
{
    private ExternalReference table1;
    private ExternalReference table2;
    private ExternalReference table3;
    private ExternalReference table4;
    private ExternalReference table5;
    private ExternalReference table6;
    /// <summary>
    /// Always an empty array.
    /// </summary>
    public PropertyEntry2[] GetTablesA() { return new PropertyEntry2[0]; }

    /// <summary>
    /// Pairs each of the six references with a decoded key in fixed order and builds a new array on
    /// every call.
    /// </summary>
    public ConfigNode2[] GetTablesB()
    {
        List<ConfigNode2> result = new List<ConfigNode2>();
        result.Add(new ConfigNode2(StringDecoder2.GetString(1580697898), table1));
        result.Add(new ConfigNode2(StringDecoder2.GetString(1580725851), table2));
        result.Add(new ConfigNode2(StringDecoder2.GetString(1580719880), table3));
        result.Add(new ConfigNode2(StringDecoder2.GetString(1580719903), table4));
        result.Add(new ConfigNode2(StringDecoder2.GetString(1580672201), table5));
        result.Add(new ConfigNode2(StringDecoder2.GetString(1580672223), table6));

        return result.ToArray();
    }
}

/// <summary>
/// Identifies itself with kind code 51 and a decoded type name.
/// </summary>
internal sealed class DocumentMarker : MarkerNodeBase
{
    internal override void RegisterIdentity()
    {
        // After the base registration, the marker is recorded both in its owner document and in
        // the root document's marker registry.
        base.RegisterIdentity();
        GetOwnerDocument().RegisterMarker(this);
        GetRootDocument().GetMarkerRegistry().Add(this);
    }

    internal override void UnregisterSelf()
    {
        // Unregistration removes the marker from the owner document only.
        base.UnregisterSelf();
        GetOwnerDocument().UnregisterMarker(this);
    }

    public override string GetTypeName() { return StringDecoder2.GetString(1580671607); }
    public override int GetKindCode() { return 51; }
}

internal sealed class BrushWrapper : BrushBase2
{
    private WrappedBrush2 innerBrush;

    internal BrushWrapper(WrappedBrush2 tilingPattern) { innerBrush = tilingPattern; }

    /// <summary>
    /// Wraps the source's underlying brush in a new WrappedBrush2 rather than keeping the source
    /// itself.
    /// </summary>
    public BrushWrapper(BrushBase2 source) { innerBrush = new WrappedBrush2(source.GetBrush()); }

    /// <summary>
    /// Returns the wrapped brush instance itself.
    /// </summary>
    internal override Brush GetBrush()
    {
        var temp = innerBrush;
        return temp;
    }

    /// <summary>
    /// Converts the wrapped brush's wrap mode to the internal kind; the setter converts back.
    /// </summary>
    public WrapModeKind GetNativeFormat()
    {
        WrapModeKind wrapMode = WrapModeExtensions.ToInternalWrapMode(innerBrush.GetWrapMode());

        return wrapMode;
    }

    public void SetNativeFormat(WrapModeKind value) { innerBrush.SetWrapMode(WrapModeExtensions.ToWrapMode(value)); }

    /// <summary>
    /// Wraps the inner brush of the WrappedBrush2 through GdiConversions, producing a new wrapper
    /// on each call.
    /// </summary>
    public BrushBase2 GetWrapped()
    {
        var wrapped = GdiConversions.WrapBrush(innerBrush.GetInnerBrush());

        return wrapped;
    }

    /// <summary>
    /// Despite the name, this returns the wrapped brush's bounds as a FloatRect; the setter writes
    /// bounds back.
    /// </summary>
    public FloatRect GetTransform()
    {
        var bounds = new FloatRect(innerBrush.GetBounds());

        return bounds;
    }

    public void SetTransform(FloatRect bounds) { innerBrush.SetBounds(bounds.ToRectangleF()); }

    public override object Clone()
    {
        // The inner brush is cloned, so the copy does not share its WrappedBrush2 with this
        // instance.
        var copy = new BrushWrapper((WrappedBrush2)innerBrush.Clone());

        return copy;
    }

    /// <summary>
    /// Releases the inner brush held by the WrappedBrush2.
    /// </summary>
    public override void Dispose() { innerBrush.ReleaseInnerBrush(); }
}

/// <summary>
/// Doubles as a tree node: leaves carry a symbol and −1 children, while internal nodes carry Symbol
/// −1 and child indices relative to the node area that follows the live entries.
/// </summary>
internal struct HuffmanNode
{
    public int LeftChild;
    public int RightChild;
    public long Weight;
    public int Symbol;

    /// <summary>
    /// The order matters: runFlags is cleared, then makeNodes flags runs and rewrites hist in
    /// place, then limitTableSize fills the encoder's code lengths, and canonicalCodes reads those
    /// lengths. The caller's histogram is left smoothed.
    /// </summary>
    public static void Encode(long[] hist, int maxCodeLength, byte[] runFlags, HuffmanNode[] heap, CodeLengthEncoder codes)
    {
        int numSymbols = codes.GetSymbolCount();
        MathHelpers.Fill(runFlags, (byte)0);

        makeNodes(numSymbols, runFlags, hist);
        limitTableSize(hist, numSymbols, heap, codes.GetCodeLengths(), maxCodeLength);

        canonicalCodes(codes);
    }

    /// <summary>
    /// Takes four bits at a time from the low end, places each looked-up nibble from the top of a
    /// 16-bit window, and then shifts right by 16−numBits to drop the unused low bits. numBits 0
    /// yields 0, and numBits must not exceed 16.
    /// </summary>
    public static long ReverseBits(int numBits, long bits)
    {
        long retVal = 0;

        int i = 0;
        while (i < numBits)
        {
            i += 4;
            retVal |= StaticTables.ReversedNibbles[bits & 15] << (16 - i);
            bits >>= 4;
        }
        retVal >>= (16 - numBits);
        return retVal;
    }

    /// <summary>
    /// Assigns canonical codes: each length's first code is (previous first code + previous
    /// length's count) &lt;&lt; 1. Example: lengths A=1, B=2, C=2 give first codes 0 and 2, so A=0,
    /// B=10, C=11. Each code is then bit-reversed for low-bit-first output. Lengths must be 0–15.
    /// </summary>
    private static void canonicalCodes(CodeLengthEncoder codes)
    {
        int[] offsets = new int[16];
        int[] numCodes = new int[16];

        for (int i = 0; i < codes.GetSymbolCount(); i++)
        {
            int bitLen = codes.GetCodeLengths()[i];
            numCodes[bitLen]++;
        }

        // Zero-length symbols are unused, so they must not take up code space.
        numCodes[0] = 0;
        offsets[0] = 0;

        int code = 0;
        for (int bits = 1; bits <= 15; bits++)
        {
            code = ((code + numCodes[bits - 1]) << 1);
            offsets[bits] = code;
        }

        for (int i = 0; i < codes.GetSymbolCount(); i++)
        {
            int bitLen = codes.GetCodeLengths()[i];
            codes.GetCodes()[i] = (short)(ReverseBits(bitLen, offsets[bitLen]++));
        }
    }

    /// <summary>
    /// Builds the tree repeatedly with pass = 1, 2, 4 and so on, raising every nonzero weight below
    /// pass up to pass. This flattens the tree until the longest length is at most limit or pass
    /// overflows to a negative value. heap needs room for the symbols plus 2·(symbols−1) copied
    /// nodes. An all-zero histogram returns with the lengths untouched.
    /// </summary>
    private static void limitTableSize(long[] hist, int histLen, HuffmanNode[] heap, byte[] sybLens, int limit)
    {
        int numSymbols = 0;

        for (int i = 0; i < histLen; i++)  // count non-zero nodes
        {
            if (hist[i] != 0)
                ++numSymbols;
        }

        if (numSymbols == 0)
            return;

        int heapNumElems = numSymbols;

        for (long pass = 1; pass > 0; pass <<= 1)
        {
            int heapHead = numSymbols;
            int symbol = 0;
            for (int sym = 0; sym < histLen; sym++)
            {
                if (hist[sym] != 0)
                {
                    long weight = hist[sym] < pass ? pass : hist[sym];

                    heap[symbol].Weight = weight;
                    heap[symbol].Symbol = sym;
                    heap[symbol].LeftChild = -1;
                    heap[symbol++].RightChild = -1;
                }
            }

            // WeightComparer sorts by descending weight, so the two lightest live entries sit at
            // the end of the front region.
            System.Array.Sort(heap, 0, heapHead, new WeightComparer());

            int nodeHead = 0;
            if (heapHead > 1)
            {
                // Each step takes out two entries and inserts one, so with the loop's increment
                // heapHead shrinks by one until the root remains at index 0.
                for (; heapHead > 1; heapHead++)
                {
                    heap[heapNumElems + nodeHead++] = heap[heapHead - 1];
                    heap[heapNumElems + nodeHead++] = heap[heapHead - 2];
                    long summedWeight = heap[heapNumElems + nodeHead - 1].Weight + heap[heapNumElems + nodeHead - 2].Weight;
                    heapHead -= 2;
                    // INSERT SORT
                    int i;
                    // Finds the first entry no heavier than the sum and shifts the rest down,
                    // keeping the descending order; a tie places the new node ahead of existing
                    // equal weights.
                    for (i = 0; i < heapHead; i++)
                    {
                        if (heap[i].Weight <= summedWeight)
                        {
                            break;
                        }
                    }
                    if (heapHead - i > 0)
                        System.Array.Copy(heap, i, heap, i + 1, heapHead - i);

                    heap[i].Weight = summedWeight;
                    heap[i].Symbol = -1;
                    heap[i].LeftChild = nodeHead - 1;
                    heap[i].RightChild = nodeHead - 2;
                }
                assignNodeDepths(heap[0], heap, heapNumElems, sybLens, 0);
            }
            else  // just one symbol
            {
                // A single used symbol still needs one bit.
                if (heapHead == 1)
                {
                    sybLens[heap[0].Symbol] = 1;
                }
            }

            // The scan covers every entry in sybLens, including symbols with zero counts.
            int maxMins = sybLens[0];
            for (int sym = 1; sym < histLen; sym++)
            {
                if (maxMins < sybLens[sym])
                    maxMins = sybLens[sym];
            }
            if (maxMins <= limit) { break; }
        }
    }

    /// <summary>
    /// Walks the tree recursively; a leaf's depth becomes its code length. Child indices are offset
    /// by numSymbols to reach the copied nodes.
    /// </summary>
    private static void assignNodeDepths(HuffmanNode root, HuffmanNode[] heap, int numSymbols, byte[] sybLens, int chldDepth)
    {
        if (root.LeftChild >= 0)
        {
            assignNodeDepths(heap[numSymbols + root.LeftChild], heap, numSymbols, sybLens, chldDepth + 1);
            assignNodeDepths(heap[numSymbols + root.RightChild], heap, numSymbols, sybLens, chldDepth + 1);
        }
        else
        {
            sybLens[root.Symbol] = (byte)chldDepth;
        }
    }

    /// <summary>
    /// True when the values differ by less than 4. Example: 10 and 13 are close; 10 and 14 are not.
    /// </summary>
    private static bool rngClose(int a, int b)
    {
        int tgt = a;
        int RANGE = 4;
        int dec = b;

        return (Math.Abs(tgt - dec) < RANGE);
    }

    /// <summary>
    /// Trims trailing zero counts and flags runs of equal counts (zeros at 5 or more, nonzero at 7
    /// or more). It then replaces groups of unflagged neighbouring counts that stay within 4 of a
    /// reference value by their rounded mean.
    /// </summary>
    private static void makeNodes(int histLen, byte[] longRuns, long[] hist)
    {
        while (histLen > 0 && hist[histLen - 1] == 0)
            histLen--;
        if (histLen == 0)
            return;

        int numRun;

        long lowVal = hist[0];
        numRun = 1;

        for (int i = 1; i < histLen + 1; i++)
        {
            if (i == histLen || hist[i] != lowVal)  // reached end of run
            {
                // The run ends at i, so the flagged entries are i−numRun through i−1.
                if ((lowVal == 0 && numRun >= 5) || (lowVal != 0 && numRun >= 7))  // set long codes
                {
                    for (int j = 0; j < numRun; j++)
                    {
                        longRuns[i - j - 1] = 1;
                    }
                }

                numRun = 1;
                if (i != histLen)
                {
                    lowVal = hist[i];
                }
            }
            else
            {
                ++numRun;
            }
        }

        // do 4-phase smoothing
        {
            // Example: counts 10, 11, 12, 13 then 30. The first four stay close to reference 10,
            // and the reference becomes (46+2)/4=12. At 30 the group closes and all four become
            // 12.
            int numHerd = 0;
            long numVal = hist[0];
            long baseAcc = 0;

            for (int i = 0; i < histLen + 1; i++)
            {
                // A group also ends at a flagged entry, at the entry right after one, and at the
                // end of the data.
                if (i == histLen || longRuns[i] != 0 ||
                    (i != 0 && longRuns[i - 1] != 0) || rngClose((int)hist[i], (int)numVal) == false)
                {
                    // Groups of four or more are averaged (at least 1), and all-zero groups of
                    // three or more stay 0.
                    if (numHerd >= 4 || (numHerd >= 3 && baseAcc == 0))
                    {
                        long numAvg = (long)((baseAcc + (numHerd / 2))) / numHerd;
                        if (numAvg < 1)
                        {
                            numAvg = 1;
                        }
                        if (baseAcc == 0)
                        {
                            numAvg = 0;
                        }
                        for (int j = 0; j < numHerd; j++)
                        {
                            hist[i - j - 1] = numAvg;
                        }
                    }
                    numHerd = 0;
                    baseAcc = 0;

                    // The reference for the next group is the rounded mean of the next four
                    // counts, or the single count near the end.
                    if (i < histLen - 3)
                        numVal = (hist[i] + hist[i + 1] + hist[i + 2] + hist[i + 3] + 2L) / 4;
                    else if (i < histLen)
                        numVal = hist[i];
                    else
                        numVal = 0;
                }

                ++numHerd;
                if (i != histLen)
                {
                    baseAcc += hist[i];
                    // After four members the reference becomes the running rounded mean, so slow
                    // drifts stay in the group.
                    if (numHerd >= 4)
                    {
                        numVal = (baseAcc + (numHerd / 2)) / numHerd;
                    }
                }
            }
        }
    }

    private sealed class WeightComparer : IComparer
    {
        public int Compare(object l, object r)
        {
            HuffmanNode left = (HuffmanNode)l;
            HuffmanNode right = (HuffmanNode)r;

            int cmpLen = (int)(right.Weight - left.Weight);
            cmpLen = cmpLen == 0 ? left.Symbol - right.Symbol : cmpLen;  // stabilize sort order for platform independent behaviour

            return cmpLen;
        }
    }
}

internal sealed class RevisionTracker : ForwardingProxy
{
    private int revision;
    private DocumentContext2 context;

    public RevisionTracker(IDocumentContext inner, DocumentContext2 documentContext) : base(inner) { context = documentContext; }

    /// <summary>
    /// After forwarding Clear, the revision is bumped and the resolved state service is told about
    /// it; the first Clear reports 1.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        ++revision;

        ServiceLocator4.ResolveService(context.GetStateHolder()).Clear(this, revision);
    }
}

internal sealed class DualHandleHolder : NameBuilderBase
{
    private ValueAttributeBase<int> primary;
    private ValueAttributeBase<int> secondary;
    internal ValueAttributeBase<int> GetPrimary() { return primary; }

    private void SetPrimary(ValueAttributeBase<int> value) { primary = value; }

    internal ValueAttributeBase<int> GetSecondary() { return secondary; }

    internal void SetSecondary(ValueAttributeBase<int> value) { secondary = value; }
}

internal sealed class NodeClassifier : NodeFlagSource
{
    /// <summary>
    /// These values match the DOM node type for elements and the NodeFilter accept and skip
    /// results.
    /// </summary>
    private const int ElementNode = 1;
    private const short FilterAccept = 1;
    private const short FilterSkip = 3;

    /// <summary>
    /// Accepts only element nodes whose context key matches MarkerKey3 and that one of the two
    /// exclusion checks flags; everything else is skipped.
    /// </summary>
    public override short ResolveKind(Node4 node)
    {
        if (node.NodeType == ElementNode)
        {
            // Casting through object lets the compiler accept the conversion; a node that is not
            // an Element6 throws InvalidCastException at run time.
            Element6 element = (Element6)(object)node;
            ComponentKey key = Accessors.GetContextValue(element);
            if (Config2.MarkerKeys.MarkerKey3.Equals(key.Component3))
            {
                if (Config2.ActionKeys.IsExcludedB(element) || Config2.ActionKeys.IsExcludedC(element))
                    return FilterAccept;
            }
        }
        return FilterSkip;
    }
}

internal sealed class FormulaResolver : PathElement
{
    public override int GetSize() { return 1; }

    /// <summary>
    /// Surrounds the first argument's text with two decoded strings, and a null argument leaves an
    /// empty middle. The context stays null without a scope or cursor, and the array must hold at
    /// least one element.
    /// </summary>
    public override Value2 Evaluate(Value2[] textReplacements, ScopeContext scope)
    {
        DocumentContext2 context = null;
        if (scope != null && scope.GetCursor() != null)
            context = scope.GetCursor().GetDocumentContext();
        return ValueFactory.Create(context, StringDecoder2.GetString(1579542389) + textReplacements[0]?.ToString() + StringDecoder2.GetString(1580704161));
    }
}

internal sealed class StyleKey4
{
    public int FontId;
    public Color Color;
    public int Variant;

    public StyleKey4(int fontId, int variant, Color color)
    {
        FontId = fontId;
        this.Variant = variant;
        Color = color;
    }

    /// <summary>
    /// Built from ToString, which uses the same three fields as Equals, so equal keys hash alike.
    /// The fields are public, and changing one after the key is stored in a hashed collection
    /// changes its hash.
    /// </summary>
    public override int GetHashCode()
    {
        int retVal = this.ToString().GetHashCode();
        return retVal;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (obj == this)
        {
            return true;
        }
        if (obj is StyleKey4)
        {
            StyleKey4 vs = (StyleKey4)obj;
            // System.Drawing.Color.Equals also compares the colour's name and known-colour state,
            // so a named colour and the same ARGB value are not equal here.
            return FontId == vs.FontId && Color.Equals(vs.Color) && Variant == vs.Variant;
        }
        else
            return false;
    }

    private string GetKindName()
    {
        string clrKind = ChoiceValue.Find(FontId).GetName();
        return clrKind;
    }

    /// <summary>
    /// Example format: (name,hex,variant), with the name resolved through ChoiceValue.Find(FontId).
    /// </summary>
    public override string ToString()
    {
        var sb = new StringBuilder();
        sb.Append('(');
        sb.Append(GetKindName());
        sb.Append(',');
        sb.Append(ColorParser3.ToHexString(Color));
        sb.Append(',');
        sb.Append(Variant);
        sb.Append(')');
        string retVal = sb.ToString();

        return retVal;
    }
}
