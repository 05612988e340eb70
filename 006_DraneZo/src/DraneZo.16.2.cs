/*
 * Holds six independent helpers that do not call one another in the shown code: a four-sided
 * margin value that shrinks a rectangle, a splitter that cuts a segmented shape at a target
 * measure, a text operator that walks a string of glyph codes one call at a time, a base that
 * turns measured values into ranked levels, an adaptive Huffman coder, and a base for
 * counter-numbered layout elements. The coder keeps its whole tree in one array, and each coded
 * symbol reshapes it. The text operator is driven repeatedly: each call either consumes operands,
 * steps one glyph, or finishes the run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

/// <summary>
/// Margins held as four Dimension sides; equality and hashing compare all four sides by value.
/// </summary>
internal sealed class Margins5
{
    private Dimension bottom = new Dimension();
    private Dimension left = new Dimension();
    private Dimension right = new Dimension();
    private Dimension top = new Dimension();

    public bool EqualsMargins(Margins5 other)
    {
        if (ReferenceEquals(null, other))
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        // object.Equals treats two null sides as equal, so two margins built with the
        // parameterless constructor compare equal.
        return object.Equals(other.bottom, bottom) && object.Equals(other.left, left) && object.Equals(other.right, right) && object.Equals(other.top, top);
    }

    public Margins5()
    {
    }

    public Margins5(double leftValue, double topValue, double rightValue, double bottomValue)
    {
        // Arguments arrive in left, top, right, bottom order, and each is wrapped through
        // Dimension.fhlz.
        bottom = Dimension.fhlz(bottomValue);
        left = Dimension.fhlz(leftValue);
        right = Dimension.fhlz(rightValue);
        top = Dimension.fhlz(topValue);
    }

    public Margins5(Dimension leftValue, Dimension topValue, Dimension rightValue, Dimension bottomValue)
    {
        bottom = bottomValue;
        left = leftValue;
        right = rightValue;
        top = topValue;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // An exact type match is required, so a Margins5 never equals an object of any other type.
        if (obj.GetType() != typeof(Margins5))
        {
            return false;
        }
        return EqualsMargins((Margins5)obj);
    }

    public override int GetHashCode()
    {
        // A null side adds 0 before the next multiply by 397, matching the null handling in
        // EqualsMargins so equal margins hash alike.
        int hash = ((bottom != null) ? bottom.GetHashCode() : 0);
        hash = (hash * 397) ^ ((left != null) ? left.GetHashCode() : 0);
        hash = (hash * 397) ^ ((right != null) ? right.GetHashCode() : 0);
        return (hash * 397) ^ ((top != null) ? top.GetHashCode() : 0);
    }

    public Margins5 Clone()
    {
        // The copy receives the same Dimension values the getters return; no new Dimension is
        // created here.
        Margins5 copy = new Margins5();
        copy.SetTop(GetTop());
        copy.SetBottom(GetBottom());
        copy.SetLeft(GetLeft());
        copy.SetRight(GetRight());
        return copy;
    }

    public RectangleF Apply(RectangleF rect)
    {
        float width = rect.Width;
        float height = rect.Height;
        // Left and right are scaled by the width, top and bottom by the height. For example, a
        // rectangle at x 10 with width 200, left factor 0.1 and right factor 0.25 gives left 30
        // and right 210 - 50 = 160.
        float left = (float)((double)rect.Left + (double)width * GetLeft().fhmc());
        float right = (float)((double)rect.Right - (double)width * GetRight().fhmc());
        float top = (float)((double)rect.Top + (double)height * GetTop().fhmc());
        float bottom = (float)((double)rect.Bottom - (double)height * GetBottom().fhmc());
        return RectangleF.FromLTRB(left, top, right, bottom);
    }

    public Dimension GetBottom()
    {
        return bottom;
    }

    public void SetBottom(Dimension value)
    {
        bottom = value;
    }

    public Dimension GetTop()
    {
        return top;
    }

    public void SetTop(Dimension value)
    {
        top = value;
    }

    public Dimension GetLeft()
    {
        return left;
    }

    public void SetLeft(Dimension value)
    {
        left = value;
    }

    public Dimension GetRight()
    {
        return right;
    }

    public void SetRight(Dimension value)
    {
        right = value;
    }
}


/// <summary>
/// Cuts a DrawableShape into a head that reaches the requested length and the remaining source,
/// moving whole segments first and splitting only the segment that crosses the limit.
/// </summary>
internal sealed class PathLengthSplitter : PathSplitter
{
    public override AnnotationBase[] Split(float length, AnnotationBase item)
    {
        List<AnnotationBase> list = new List<AnnotationBase>();
        DrawableShape source = (DrawableShape)item;
        bool split = false;
        // Nothing moves when the clone's measure already reaches the length; the result is then
        // just the source.
        DrawableShape head = (DrawableShape)source.Clone();
        if (head.__nc1f0c2732c3b76feb4ce70ab() < length)
        {
            while (source.__n64eb089132e564ee1e3fe61e() > 0)
            {
                AnnotationBase segment = source.__nbae02a44e8336c47faff41f3(0);
                // The start point is read before the segment is appended to head so it can be put
                // back on the segment if the segment has to stay in the source.
                PointF start = segment.__nd00b7dcdcb04c8b0f5e35774();
                head.__n27d06570e5df068bbc4c89af(segment);
                if (head.__nc1f0c2732c3b76feb4ce70ab() >= length)
                {
                    // This segment overshot the limit, so it is taken back off head before the
                    // leftover length is measured.
                    head.__n4a5c3f3ae5ead7c0c872c3c8(head.__n64eb089132e564ee1e3fe61e() - 1);
                    segment.__n8d1c67a46f66daa7f9065b5d(start);
                    // Example: length 10 and a head measuring 7 after the removal leave 3 to take
                    // from the crossing segment.
                    float remaining = length - head.__nc1f0c2732c3b76feb4ce70ab();
                    if (remaining <= 0f)
                    {
                        break;
                    }
                    PathSplitter splitter = SplitterFactory.__n7d2b46a3fdc66a38217a8777(segment);
                    AnnotationBase[] parts = splitter.Split(remaining, segment);
                    // A single part means the segment was not cut, so it stays whole at the front
                    // of the source.
                    if (parts.Length == 1)
                    {
                        break;
                    }
                    head.__n27d06570e5df068bbc4c89af(parts[0]);
                    source.__n4a5c3f3ae5ead7c0c872c3c8(0);
                    // The second part replaces the original segment at index 0, so the source now
                    // starts exactly where head ends.
                    source.__n3b8b8335a7efe555fe6a0654(0, parts[1]);
                    split = true;
                    break;
                }
                // The segment fit completely and now lives in head, so it is dropped from the
                // source.
                source.__n4a5c3f3ae5ead7c0c872c3c8(0);
                split = true;
            }
        }
        // The result is {head, source} after any move, otherwise {source} alone.
        if (split)
        {
            list.Add(head);
        }
        list.Add(source);
        return list.ToArray();
    }
}


/// <summary>
/// Text operator that shows its glyph codes one per call, adding the extra offsetX/offsetY to the
/// advance after each glyph equal to adjustedCode.
/// </summary>
[Serializable]
internal sealed class TextPositionOperation : TextSegment4
{
    private int adjustedCode;
    private double offsetX;
    private double offsetY;

    public TextPositionOperation(string codes, int code, double dx, double dy, double sx, double sy, int renderMode, TextRunBuilder2 builder)
        : base(codes, sx, sy, renderMode, builder)
    {
        // Starting at -1 makes the first stepping call only advance to glyph 0 without
        // translating.
        ckli = -1;
        adjustedCode = code;
        offsetX = dx;
        offsetY = dy;
    }

    public TextPositionOperation(SerializationInfo info, StreamingContext context)
    {
        // Reads back the seven values GetObjectData writes, under the same StringTable5 keys.
        glyphCodes = (string)info.GetValue(StringTable5.Lookup(-844711529), typeof(string));
        ckli = (int)info.GetValue(StringTable5.Lookup(-844751518), typeof(int));
        adjustedCode = (int)info.GetValue(StringTable5.Lookup(-845034848), typeof(int));
        offsetX = (double)info.GetValue(StringTable5.Lookup(-844957284), typeof(double));
        offsetY = (double)info.GetValue(StringTable5.Lookup(-844683427), typeof(double));
        scaleX = (double)info.GetValue(StringTable5.Lookup(-844993839), typeof(double));
        scaleY = (double)info.GetValue(StringTable5.Lookup(-844993832), typeof(double));
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue(StringTable5.Lookup(-844711529), glyphCodes, typeof(string));
        info.AddValue(StringTable5.Lookup(-844751518), ckli, typeof(int));
        info.AddValue(StringTable5.Lookup(-845034848), adjustedCode, typeof(int));
        info.AddValue(StringTable5.Lookup(-844957284), offsetX, typeof(double));
        info.AddValue(StringTable5.Lookup(-844683427), offsetY, typeof(double));
        info.AddValue(StringTable5.Lookup(-844993839), scaleX, typeof(double));
        info.AddValue(StringTable5.Lookup(-844993832), scaleY, typeof(double));
    }

    public override string GetKind()
    {
        return StringTable5.Lookup(-844231928);
    }

    /// <summary>
    /// An instance without glyph codes reads its operands and pushes a populated copy. A populated
    /// instance advances one glyph per call. True is returned on an error and when the run ends,
    /// false when more calls are needed.
    /// </summary>
    public override bool ThrowUnsupported(EvalStack stack)
    {
        CanvasState2 state = stack.__n9ceaa4ac80af10b144b7e2f3();
        if (glyphCodes == null)
        {
            // Four operands of these types must be present, otherwise an error is reported and the
            // operator stops.
            if (!stack.MatchesTypes(typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(IntegerValue), typeof(TextSegment6)))
            {
                DocumentItem.ReportError(stack, new UnsupportedError());
                return true;
            }
            PointF? point = state.GetCurrentPoint();
            if (!point.HasValue)
            {
                DocumentItem.ReportError(stack, new PlaceholderOperator());
                return true;
            }
            float x = (float)point.Value.X;
            float y = (float)point.Value.Y;
            // Operands are read in the order codes, code, dy, dx; changing that order would swap
            // the two offsets.
            string codes = stack.PeekAsArrayRef().GetString();
            int code = stack.PeekAsIntValue().GetInt();
            double dy = stack.PeekAsStringValue().AsDouble();
            double dx = stack.PeekAsStringValue().AsDouble();
            float[] values = state.__nfdba9b1932336ea9e0d8addd().__nf0131afcee90bb640127ef83(StringTable5.Lookup(-844877527)).__n7bc163d4d43b246db4aff9d3();
            // The first four values of the state entry form the linear part and the current point
            // the translation; sx and sy are the matrix's diagonal elements.
            Matrix matrix = new Matrix(values[0], values[1], values[2], values[3], x, y);
            double sx = matrix.Elements[0];
            double sy = matrix.Elements[3];
            int renderMode = state.__nfdba9b1932336ea9e0d8addd().__nf631a28103995a3e1fbf8fe7();
            TextRunBuilder2 builder = null;
            // A run builder exists only for render mode 0; other modes pass null.
            if (renderMode == 0)
            {
                builder = new TextRunBuilder2(x, y, matrix);
            }
            stack.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
            ((ObjectList)stack.__nabea2c66d3e909f4f17241a1()).Push(new TextPositionOperation(codes, code, dx, dy, sx, sy, renderMode, builder));
            stack.PushDefaultTimestamp();
            state.__n892fece9082bb4022bf7ac5d(matrix);
            return false;
        }
        // Before the next glyph, the position moves by the previous glyph's advance, plus the
        // offsets when that glyph matched adjustedCode.
        if (ckli >= 0)
        {
            double tx = gfrr.fddk;
            double ty = gfrr.fddl;
            if (glyphCodes[ckli] == adjustedCode)
            {
                tx += offsetX;
                ty += offsetY;
            }
            stack.__n9ceaa4ac80af10b144b7e2f3().Translate(tx, ty);
        }
        ckli++;
        if (ckli >= glyphCodes.Length)
        {
            // Mode 0 with collected runs finishes and draws them. Otherwise the node is popped and
            // the path is moved by after minus before scaled; e.g. after.X 50, before.X 10, scaleX
            // 2 gives 30.
            if (mode == 0 && gfrs.GetRuns() != null)
            {
                gfrs.Finish();
                RenderLines(stack, mode);
                gfrs = null;
            }
            else
            {
                PointF before = state.GetCurrentPoint().Value;
                stack.PopNode();
                PointF after = stack.__n9ceaa4ac80af10b144b7e2f3().GetCurrentPoint().Value;
                stack.__n9ceaa4ac80af10b144b7e2f3().GetCurrentPath().bjxd((float)(after.X - (double)before.X * scaleX), (float)(after.Y - (double)before.Y * scaleY));
            }
            return true;
        }
        // Returning false after dispatching makes the caller invoke this operator again for the
        // next glyph.
        int glyph = glyphCodes[ckli];
        DispatchCode(stack, glyph);
        return false;
    }
}


/// <summary>
/// Ranks items by a measured value: distinct values are collected in comparer order and each item
/// receives the index of its value's level.
/// </summary>
internal abstract class HeadingLevelAssigner : IMarkupParser
{
    private readonly IComparer<double> comparer;

    public abstract bool TryParseStyle(DraneZo.Text.MarkupParagraph paragraph, out int level, out double size, out DraneZo.Text.FontStyles style);

    protected HeadingLevelAssigner(IComparer<double> comparer)
    {
        this.comparer = comparer;
    }

    public void __nc1eb8bbd992520fdaded27eb(ICollection<ICounter> items)
    {
        if (items.Count == 0)
        {
            return;
        }
        // The set keeps one entry per value the comparer calls equal, so items with values 12, 18
        // and 12 produce two levels and both 12s share one.
        SortedSet<double> sortedSet = new SortedSet<double>(comparer);
        foreach (ICounter item in items)
        {
            sortedSet.Add(item.__n9f38effce59a74136c93efcb());
        }

        DraneZo.HeadingLevels headingLevels = new DraneZo.HeadingLevels();
        headingLevels.AddLevels(sortedSet);

        // A second pass is needed because an index is only known once every value has been
        // collected.
        foreach (ICounter item2 in items)
        {
            item2.SetCount(headingLevels.GetLevelIndex(item2.__n9f38effce59a74136c93efcb()));
        }
    }
}


/// <summary>
/// Adaptive Huffman coder kept in one array: node k has children 2k and 2k+1, the root sits at
/// index 1, and leaves occupy symbolCount to 2*symbolCount-1. Each written code is followed by a
/// weight update that can reorder nodes.
/// </summary>
internal sealed class HuffmanCodeTree
{
    private readonly Node[] nodes;
    private readonly short[] symbolNodes;
    private readonly int escapeBits;
    private readonly int symbolCount;
    /// <summary>
    /// Index 0 is never in the tree; its weight stays 0, and since tree weights start at 1 it stops
    /// the backward scan in UpdateWeight.
    /// </summary>
    private static int root = 1;
    private readonly BitWriter writer;

    public HuffmanCodeTree(BitWriter writer, int symbolCount)
    {
        this.writer = writer;
        this.symbolCount = symbolCount;
        HighestBit(symbolCount - 1);
        // Escape bits apply only for 258..511 symbols. For example, 300 symbols give
        // HighestBit(43) = 6.
        if (symbolCount > 257 && symbolCount < 512)
        {
            escapeBits = HighestBit(symbolCount - 257);
        }
        else
        {
            escapeBits = 0;
        }
        symbolNodes = new short[symbolCount];
        // Example with 4 symbols: nodes 1 to 3 are internal, nodes 4 to 7 are leaves, and symbol 0
        // lives at node 4.
        int nodeCount = 2 * symbolCount;
        nodes = new Node[nodeCount];
        for (int i = 0; i < nodeCount; i++)
        {
            nodes[i] = new Node();
        }
        // Every node except the root starts with weight 1; ComputeWeight then replaces internal
        // weights with the sum of their children.
        for (int j = 2; j < nodeCount; j++)
        {
            nodes[j].parent = (short)(j / 2);
            nodes[j].weight = 1;
        }
        for (int k = 1; k < symbolCount; k++)
        {
            nodes[k].leftChild = (short)(2 * k);
            nodes[k].rightChild = (short)(2 * k + 1);
        }
        for (int l = 0; l < symbolCount; l++)
        {
            // Symbol -1 marks internal nodes and the unused index 0; leaves carry their symbol and
            // -1 children.
            nodes[l].symbol = -1;
            nodes[symbolCount + l].symbol = (short)l;
            nodes[symbolCount + l].leftChild = -1;
            nodes[symbolCount + l].rightChild = -1;
            symbolNodes[l] = (short)(symbolCount + l);
        }
        ComputeWeight(root);
        // escapeBits is nonzero exactly for 258 to 511 symbols, and then only symbols 256, 257,
        // symbolCount-3 (twelve times) and symbolCount-2 (six times) are pre-weighted; otherwise
        // every symbol is bumped twice.
        if (escapeBits != 0)
        {
            UpdateWeight(symbolNodes[256]);
            UpdateWeight(symbolNodes[257]);
            for (int m = 0; m < 12; m++)
            {
                UpdateWeight(symbolNodes[symbolCount - 3]);
            }
            for (int n = 0; n < 6; n++)
            {
                UpdateWeight(symbolNodes[symbolCount - 2]);
            }
        }
        else
        {
            for (int pass = 0; pass < 2; pass++)
            {
                for (int symbol = 0; symbol < symbolCount; symbol++)
                {
                    UpdateWeight(symbolNodes[symbol]);
                }
            }
        }
    }

    /// <summary>
    /// Post-order sum: leaves return their own weight and internal nodes store and return the total
    /// of both children.
    /// </summary>
    private int ComputeWeight(int index)
    {
        if (nodes[index].symbol < 0)
        {
            nodes[index].weight = ComputeWeight(nodes[index].leftChild) + ComputeWeight(nodes[index].rightChild);
        }
        return nodes[index].weight;
    }

    /// <summary>
    /// Walks from a node up to the root adding 1 at each level. Before each increment, the node is
    /// swapped to the front of its run of equal weights, except when that front is the root.
    /// </summary>
    private void UpdateWeight(int index)
    {
        while (index != root)
        {
            int weight = nodes[index].weight;
            int first = index - 1;
            if (nodes[first].weight == weight)
            {
                while (nodes[--first].weight == weight)
                {
                }
                first++;
                if (first > root)
                {
                    SwapNodes(index, first);
                    index = first;
                }
            }
            weight++;
            nodes[index].weight = weight;
            index = nodes[index].parent;
        }
        nodes[index].weight++;
    }

    /// <summary>
    /// Whole Node objects trade places, but each position keeps its own parent link. Moved internal
    /// nodes then repoint their children, and moved leaves update symbolNodes.
    /// </summary>
    private void SwapNodes(int first, int second)
    {
        short firstParent = nodes[first].parent;
        short secondParent = nodes[second].parent;
        Node temp = nodes[first];
        nodes[first] = nodes[second];
        nodes[second] = temp;
        nodes[first].parent = firstParent;
        nodes[second].parent = secondParent;
        int symbol = nodes[first].symbol;
        if (symbol < 0)
        {
            nodes[nodes[first].leftChild].parent = (short)first;
            nodes[nodes[first].rightChild].parent = (short)first;
        }
        else
        {
            symbolNodes[symbol] = (short)first;
        }

        symbol = nodes[second].symbol;
        if (symbol < 0)
        {
            nodes[nodes[second].leftChild].parent = (short)second;
            nodes[nodes[second].rightChild].parent = (short)second;
        }
        else
        {
            symbolNodes[symbol] = (short)second;
        }
    }

    /// <summary>
    /// Counts edges from the leaf to the root and returns the count shifted left 16 bits; a depth
    /// of 3 yields 196608.
    /// </summary>
    public int GetCodeLength(int symbol)
    {
        int index = symbolNodes[symbol];
        int length = 0;
        do
        {
            length++;
            index = nodes[index].parent;
        }
        while (index != root);
        return length << 16;
    }

    public void WriteCode(int symbol)
    {
        int index = symbolNodes[symbol];
        int leaf = index;
        bool[] bits = new bool[50];
        int count = 0;
        do
        {
            int parent = nodes[index].parent;
            // Bits are gathered leaf upward, true for a right child, then written in reverse so
            // the branch nearest the root goes out first.
            bits[count++] = nodes[parent].rightChild == index;
            index = parent;
        }
        while (index != root);
        do
        {
            if (bits[--count])
            {
                writer.haqp(true);
            }
            else
            {
                writer.haqp(false);
            }
        }
        while (count > 0);
        // The weight update comes after writing, so the code written for a symbol reflects the
        // tree before this occurrence is counted.
        UpdateWeight(leaf);
    }

    /// <summary>
    /// Returns the 1-based position of the highest set bit, e.g. 43 (binary 101011) gives 6. Both 0
    /// and 1 give 1, and negative values give 32.
    /// </summary>
    public static int HighestBit(int value)
    {
        int bit = 32;
        while (bit > 1 && (value & (1 << bit - 1)) == 0)
        {
            bit--;
        }
        return bit;
    }

    /// <summary>
    /// One tree node; parent and children are array indices, and symbol is -1 for internal nodes.
    /// </summary>
    private sealed class Node
    {
        internal short parent;
        internal short leftChild;
        internal short rightChild;
        internal short symbol;
        internal int weight;
    }
}


internal abstract class LayoutElementBase
{
    protected DocumentContext5 owner;

    protected string title;

    /// <summary>
    /// Assigned once from the owner's counter when the element is constructed.
    /// </summary>
    private readonly int level;

    internal DocumentContext5 GetOwner()
    {
        return owner;
    }

    internal int GetLevel()
    {
        return level;
    }

    internal string GetLabel()
    {
        return string.Format(StringTable5.Lookup(-845086237), level);
    }

    internal bool HasKind()
    {
        return GetKind() != BrushCategory.None;
    }

    internal string GetTitle()
    {
        return title;
    }

    internal virtual BrushCategory GetKind()
    {
        return BrushCategory.None;
    }

    protected TextSegment2 CreateSegment()
    {
        // No segment is produced when the owner's bppw option is off; callers get null.
        if (!owner.GetOptions().bppw())
        {
            return null;
        }
        return owner.GetFontPart().aylh(GetLevel(), 0);
    }

    protected LayoutElementBase(DocumentContext5 context)
    {
        owner = context;
        level = context.NextCounter();
        // GetKind is virtual and is called here from the base constructor, so a derived override
        // runs before the derived constructor body. The default title numbers the element as the
        // count from cwqi plus one, e.g. 2 gives 3.
        if (HasKind() && title == null)
        {
            title = string.Format(StringTable5.Lookup(-844747238), BrushData.cwqu(GetKind()), owner.GetContentPart().cwqi(GetKind()) + 1);
        }
    }

    public abstract void Render(AttributeWriter writer);
}
