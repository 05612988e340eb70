/*
 * Turns a named filter request on an evaluation stack into a wrapped stream, splits groups of
 * shapes into smaller segments, and offers small byte and string helpers. CompressedStreamFilter
 * reads a NamedKey and picks the encode path or the decode path by the name's suffix. Each path
 * takes its operands from the stack, pushes a stream wrapper, or reports an error item on the same
 * stack. PathSegmenter first splits a group recursively around its smallest gaps, then re-splits
 * groups that still hold more than one element, and can regroup the results by vertical spacing.
 * ByteConverter holds static array, string, font-metric and binary-format conversions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

[Serializable]
internal sealed class CompressedStreamFilter : Command2
{
    /// <summary>
    /// Instance flag, set by the constructor once the operand types have been assigned.
    /// </summary>
    private bool bHasBeenInitialized;

    public CompressedStreamFilter()
    {
        if (!bHasBeenInitialized)
        {
            // operandTypes tells the command base what operands it expects; here that is a single
            // NamedKey.
            InitializeOperandTypes();
            bHasBeenInitialized = true;
        }
    }

    public override string GetFilterName()
    {
        return StringTable5.Lookup(-844736820);
    }

    private void InitializeOperandTypes()
    {
        operandTypes = new Type[] { typeof(NamedKey) };
    }

    /// <summary>
    /// Every branch returns true; the outcome reaches the caller as either a pushed
    /// OutputStreamResult or a reported EmptyResultMarker.
    /// </summary>
    public bool ApplyCompressedFilter(EvalStack stack, string name)
    {
        IStreamProvider provider;
        // For this name it takes an int whose value is discarded, then an optional ConfigSection,
        // then the provider. It pushes a raw wrapper over the opened stream and then also reports
        // an EmptyResultMarker on the same stack.
        if (name.Equals(StringTable5.Lookup(-845027605)))
        {
            stack.PeekAsIntValue().Value();
            if (stack.MatchesTypes(typeof(ConfigSection)))
                stack.PeekAsBinding();
            provider = stack.PeekAsHandle();
            stack.Push((DocumentItem)new OutputStreamResult(new RawStreamWrapper(provider.OpenStream())));
            DocumentItem.ReportError(stack, new EmptyResultMarker());
            return true;
        }
        // An optional ConfigSection above the provider is taken and ignored, so the provider read
        // next is the stream source.
        if (stack.MatchesTypes(typeof(ConfigSection)))
            stack.PeekAsBinding();
        IStreamProvider source = stack.PeekAsHandle();
        // Each matching name pushes its own wrapper over the provider's stream: a line writer, an
        // Ascii85 stream, CompressingStream3, or the unwrapped stream. Two specific names and any
        // unmatched name report EmptyResultMarker instead.
        if (name.Equals(StringTable5.Lookup(-845027707)))
            stack.Push((DocumentItem)new OutputStreamResult(new LineWriterStream(source.OpenStream())));
        else if (name.Equals(StringTable5.Lookup(-845027696)))
            stack.Push((DocumentItem)new OutputStreamResult(new Ascii85Stream(source.OpenStream())));
        else
        {
            if (name.Equals(StringTable5.Lookup(-845027668)))
            {
                DocumentItem.ReportError(stack, new EmptyResultMarker());
                return true;
            }
            if (name.Equals(StringTable5.Lookup(-845027652)))
                stack.Push((DocumentItem)new OutputStreamResult(new CompressingStream3(source.OpenStream())));
            else
            {
                if (name.Equals(StringTable5.Lookup(-845027510)))
                {
                    DocumentItem.ReportError(stack, new EmptyResultMarker());
                    return true;
                }
                if (name.Equals(StringTable5.Lookup(-845027483)))
                    stack.Push((DocumentItem)new OutputStreamResult(source.OpenStream()));
                else
                {
                    DocumentItem.ReportError(stack, new EmptyResultMarker());
                    return true;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Handles the decode side: one special name builds a sub-stream from an array reference and an
    /// int, and the others wrap the source stream in a decoder. Every path returns true.
    /// </summary>
    public bool ApplyDecodeFilter(EvalStack stack, string name)
    {
        System.IO.Stream stream;
        IStreamSource source;
        System.IO.MemoryStream memoryStream;
        string str;
        ConfigSection section = null;
        if (name.Equals(StringTable5.Lookup(-845027468)))
        {
            // Operands for this name are taken in this order: an array reference, an int, then an
            // optional ConfigSection or the value being wrapped.
            TextSegment6 arrayRef = stack.PeekAsArrayRef();
            int intValue = stack.PeekAsIntValue().Value();
            if (stack.MatchesTypes(typeof(ConfigSection)))
            {
                section = stack.PeekAsBinding();
                if (stack.MatchesTypes(typeof(ValueList3)))
                {
                    stack.PeekAsOperation();
                }
                else if (stack.MatchesTypes(typeof(TextSegment6)))
                {
                    stack.PeekAsArrayRef();
                    DocumentItem.ReportError(stack, new EmptyResultMarker());
                }
                else
                    DocumentItem.ReportError(stack, new EmptyResultMarker());
            }
            else if (stack.MatchesTypes(typeof(ValueList3)))
            {
                // A ValueList3 found here is taken and pushed straight back, leaving it on the
                // stack unchanged.
                ValueList3 values = stack.PeekAsOperation();
                stack.Push((DocumentItem)values);
            }
            else if (stack.MatchesTypes(typeof(IStreamSource)))
            {
                source = stack.PeekAsReference();
                // Only the plain case turns a TextSegment6 into a DocumentStream: int 0 and an
                // empty array reference. For example, int 4 with a non-empty reference over a
                // DocumentStream source yields a WrappedStream2 built from 4 and the reference's
                // string.
                if (source is TextSegment6 && intValue == 0 && arrayRef.GetCount() == 0)
                    stack.Push((DocumentItem)new DocumentStream(source.GetStream(), true));
                else if (source is DocumentStream)
                    stack.Push((DocumentItem)new WrappedStream2((DocumentStream)source, intValue, arrayRef.GetString()));
                else
                    DocumentItem.ReportError(stack, new EmptyResultMarker());
            }
            else
                DocumentItem.ReportError(stack, new EmptyResultMarker());
            return true;
        }
        // The section read here is kept: the DCT decoder and the filter-chain branch below use it.
        if (stack.MatchesTypes(typeof(ConfigSection)))
            section = stack.PeekAsBinding();
        source = stack.PeekAsReference();
        if (name.Equals(StringTable5.Lookup(-845027584)))
            stack.Push((DocumentItem)new DocumentStream((System.IO.Stream)new FlateDecoder(source.GetStream()), true));
        else if (name.Equals(StringTable5.Lookup(-845027557)))
            stack.Push((DocumentItem)new DocumentStream((System.IO.Stream)new LzwDecoder(source.GetStream()), true));
        else
        {
            if (name.Equals(StringTable5.Lookup(-845027529)))
            {
                // LzwDecompressStream needs a BufferedStreamBase. Any other stream type throws
                // InvalidCastException, which Execute reports as UnsupportedError.
                stack.Push((DocumentItem)new DocumentStream((System.IO.Stream)new LzwDecompressStream((BufferedStreamBase)source.GetStream()), true));
                return true;
            }
            if (name.Equals(StringTable5.Lookup(-845027385)))
                stack.Push((DocumentItem)new DocumentStream((System.IO.Stream)new PreviewProvider(source.GetStream()), true));
            else if (name.Equals(StringTable5.Lookup(-845027371)))
                stack.Push((DocumentItem)new DocumentStream((System.IO.Stream)new PackBitsReader(source.GetStream()), true));
            else
            {
                if (name.Equals(StringTable5.Lookup(-845027345)))
                {
                    // The section, which may be null, goes to the DCT decoder as its parameters.
                    stack.Push((DocumentItem)new DocumentStream((System.IO.Stream)new DctDecoder(source.GetStream(), section), true));
                    return true;
                }
                if (name.Equals(StringTable5.Lookup(-845027334)))
                {
                    stack.Push((DocumentItem)new DocumentStream((System.IO.Stream)new FlateEncoder(source.GetStream()), true));
                    return true;
                }
                // This name either runs the filter list stored in the section, or, with no
                // section, reads the whole source into memory.
                if (name.Equals(StringTable5.Lookup(-845027446)))
                {
                    if (section != null)
                    {
                        // If the section has no entry under this key, nothing is pushed for the
                        // request.
                        DocumentItem entry = section.GetEntryByName(StringTable5.Lookup(-845037200));
                        if (entry != null)
                        {
                            ValueList3 filters = entry as ValueList3;
                            stream = source.GetStream();
                            memoryStream = new System.IO.MemoryStream();
                            byte[] decoded = null;
                            // Filters run in list order. Flate and LZW steps each read their input
                            // to the end into a fresh MemoryStream and rewind it, so the next step
                            // reads the decoded bytes from position 0.
                            for (int index = 0; index < filters.Size(); ++index)
                            {
                                str = filters.GetString(index).Name();
                                if (str.Equals(StringTable5.Lookup(-845027584)))
                                {
                                    stream = new FlateDecoder(stream);
                                    memoryStream = new System.IO.MemoryStream();
                                    int value;
                                    while ((value = stream.ReadByte()) != -1)
                                        memoryStream.WriteByte((byte)value);
                                    memoryStream.Position = 0L;
                                    stream = memoryStream;
                                }
                                else if (str.Equals(StringTable5.Lookup(-845027557)))
                                {
                                    stream = new LzwDecoder(stream);
                                    memoryStream = new System.IO.MemoryStream();
                                    int value;
                                    while ((value = stream.ReadByte()) != -1)
                                        memoryStream.WriteByte((byte)value);
                                    memoryStream.Position = 0L;
                                    stream = memoryStream;
                                }
                                else if (str.Equals(StringTable5.Lookup(-845027385)))
                                {
                                    // Skips the first two bytes of the most recently buffered
                                    // result, decompresses the rest, and stops the loop. Any
                                    // filters after this one are not applied.
                                    byte[] data = new byte[memoryStream.Length - 2L];
                                    Array.Copy(memoryStream.GetBuffer(), 2, data, 0, data.Length);
                                    decoded = WrappedStream.Decompress(data);
                                    break;
                                }
                                else if (str.Equals(StringTable5.Lookup(-845027529)))
                                {
                                    // This filter name is not supported inside a chain; the
                                    // request ends with a FinalizeStep error and nothing is
                                    // pushed.
                                    DocumentItem.ReportError(stack, new FinalizeStep());
                                    return true;
                                }
                                else if (str.Equals(StringTable5.Lookup(-845027334)))
                                {
                                    // Only the last FlateEncoder in the list yields the final
                                    // bytes, and it reads from the last buffered MemoryStream.
                                    // Earlier occurrences just wrap the current stream for the
                                    // next step.
                                    if (index == filters.Size() - 1)
                                    {
                                        stream = new FlateEncoder(memoryStream);
                                        decoded = ((FlateEncoder)stream).ReadAllBytes();
                                    }
                                    else
                                        stream = new FlateEncoder(stream);
                                }
                                else
                                {
                                    DocumentItem.ReportError(stack, new FinalizeStep());
                                    return true;
                                }
                            }
                            // The loop sets decoded only through the two-byte-skip step or a final
                            // FlateEncoder. A list holding only flate and LZW names, for example,
                            // ends here with a FormatError.
                            if (decoded == null)
                            {
                                DocumentItem.ReportError(stack, new FormatError());
                                return true;
                            }
                            stack.Push((DocumentItem)new DocumentStream((System.IO.Stream)new ByteArrayStream(decoded), true));
                        }
                    }
                    else
                    {
                        // With no section, the source is read in full into a byte array.
                        // FlateEncoder and PreviewProvider have their own readers; any other
                        // stream is copied byte by byte until ReadByte returns -1.
                        stream = source.GetStream();
                        if (stream is FlateEncoder)
                        {
                            byte[] bytes = ((FlateEncoder)stream).ReadAllBytes();
                            stack.Push((DocumentItem)new DocumentStream((System.IO.Stream)new ByteArrayStream(bytes), true));
                        }
                        else if (stream is PreviewProvider)
                        {
                            byte[] bytes = ((PreviewProvider)stream).ReadCompressedData();
                            stack.Push((DocumentItem)new DocumentStream((System.IO.Stream)new ByteArrayStream(bytes), true));
                        }
                        else
                        {
                            using (System.IO.MemoryStream memoryStream2 = new System.IO.MemoryStream())
                            {
                                int value;
                                while ((value = stream.ReadByte()) != -1)
                                    memoryStream2.WriteByte((byte)value);
                                memoryStream2.Position = 0L;
                                stack.Push((DocumentItem)new DocumentStream((System.IO.Stream)new ByteArrayStream(memoryStream2.ToArray()), true));
                            }
                        }
                    }
                }
                else
                {
                    DocumentItem.ReportError(stack, new EmptyResultMarker());
                    return true;
                }
            }
        }
        // Only paths that fall through reach this check; the branches above that return early skip
        // it.
        if (!stack.MatchesTypes(typeof(IStreamSource)))
        {
            DocumentItem.ReportError(stack, new UnsupportedError());
            return true;
        }
        return true;
    }

    /// <summary>
    /// Every path in both filter methods returns true. So the result is true unless an exception
    /// other than the two caught types escapes.
    /// </summary>
    public override bool Execute(EvalStack stack)
    {
        bool result;
        // The name comes from the NamedKey operand at the top of the stack. An ordinal suffix test
        // on it picks the encode method or the decode method.
        string name = stack.PeekAsNamedKey().Name();
        try
        {
            result = name.EndsWith(StringTable5.Lookup(-845033673), StringComparison.Ordinal) ? ApplyCompressedFilter(stack, name) : ApplyDecodeFilter(stack, name);
        }
        catch (InvalidCastException)
        {
            // A stream of the wrong type, as in the LZW cast, ends up here as an UnsupportedError
            // instead of escaping.
            DocumentItem.ReportError(stack, new UnsupportedError());
            result = true;
        }
        catch (System.IO.IOException)
        {
            // Read failures while draining or decoding a stream are reported as ErrorInfo.
            DocumentItem.ReportError(stack, new ErrorInfo());
            result = true;
        }
        return result;
    }
}

internal sealed class AnchorItemStep : GuardedOperation
{
    protected override void Execute()
    {
        // The context is cast with as, so the code assumes it is an IndexedItem3. Its index is
        // copied to the current handler.
        IndexedItem3 item = GetContext() as IndexedItem3;
        GetCurrentHandler().SetIndex(item.GetIndex());
    }
}

internal sealed class AddStepBuilder : BuildStepBase
{
    /// <summary>
    /// The flags argument is not used. The step registers one AddStepItem built from owner and
    /// context and returns itself, so calls can be chained.
    /// </summary>
    internal override BuildStepBase BuildWithFlags(List<string> flags = null)
    {
        AddHandler((HandlerBase)new AddStepItem(owner, context, null, null));
        return this;
    }
}

internal sealed class PathSegmenter
{
    /// <summary>
    /// Returns false for null paths. Otherwise returns true only when at least one eligible path
    /// was split into more than one segment.
    /// </summary>
    internal static bool SplitSegments(ShapeGroup2 paths, ElementCollection4 excluded)
    {
        if (paths == null)
        {
            return false;
        }
        bool flag = false;
        // New segments are collected here and added to paths only after the loop, so the
        // enumeration never visits them.
        ShapeGroup2 added = new ShapeGroup2();
        foreach (PositionedItem item in paths)
        {
            // Only ShapeGroup elements not listed in excluded are split; each of them is removed
            // from paths and replaced by its segments.
            if (item.GetElement() is ShapeGroup && !excluded.Contains(item))
            {
                ShapeGroup path = (ShapeGroup)item.GetElement();
                path.Compact();
                List<LayoutItem3> list = SplitIntoSegments(path);
                foreach (LayoutItem3 segment in list)
                {
                    added.AddElement(segment);
                }
                item.Remove();
                if (list.Count > 1)
                {
                    flag = true;
                }
            }
        }
        paths.AddAll(added);
        return flag;
    }

    internal static List<LayoutItem3> SplitIntoSegments(ShapeGroup group)
    {
        return SplitIntoSegments(group, false, true);
    }

    /// <summary>
    /// Returns null for a null group and an empty list for an empty one. After the recursive split,
    /// each element still left in the group becomes its own one-element group. The optional
    /// regrouping uses a factor of 1.3.
    /// </summary>
    internal static List<LayoutItem3> SplitIntoSegments(ShapeGroup group, bool groupByGap, bool moveFlag)
    {
        if (group == null)
        {
            return null;
        }
        List<LayoutItem3> list = new List<LayoutItem3>();
        if (group.CountElements() != 0)
        {
            // The recursive split covers the whole inclusive range, from index 0 to the last
            // index.
            List<LayoutItem3> list2 = SplitRangeRecursive(group, 0, group.GetCount() - 1, moveFlag);
            group.Compact();
            if (!group.IsEmptyLayout())
            {
                foreach (PositionedItem item in group)
                {
                    ShapeGroup single = new ShapeGroup();
                    single.AddElement(item.GetElement());
                    item.Remove();
                    list2.Add(single);
                }
            }
            list.AddRange(list2);
        }
        SplitMultiPointSegments(list, moveFlag);
        if (!groupByGap)
        {
            return list;
        }
        return GroupByVerticalGap(list, 1.3f);
    }

    /// <summary>
    /// Expects every item to be a ShapeGroup. Groups with one element pass through unchanged.
    /// Longer ones are cut wherever the next element's Y minus the previous element's Y is not
    /// below factor times the font size.
    /// </summary>
    internal static List<LayoutItem3> GroupByVerticalGap(List<LayoutItem3> lines, float minDistanceFactor)
    {
        if (lines == null)
        {
            return null;
        }
        List<LayoutItem3> list = new List<LayoutItem3>(lines.Count);
        foreach (ShapeGroup line in lines)
        {
            if (line.GetCount() > 1)
            {
                int index = 1;
                while (index < line.GetCount())
                {
                    ShapeGroup group = new ShapeGroup();
                    // Example with font size 10 and factor 1.3, so the limit is 13, and Y values
                    // 100, 110, 130. The difference 10 joins the first two elements; the
                    // difference 20 stops the group. The last element then becomes its own group,
                    // giving two groups.
                    group.AddElement(line[index - 1][0]);
                    bool flag;
                    do
                    {
                        PointF location = line[index].GetLocation();
                        flag = location.Y - line[index - 1].GetLocation().Y < minDistanceFactor * line.GetFontSize();
                        if (!flag)
                        {
                            break;
                        }
                        group.AddElement(line[index][0]);
                        index++;
                    }
                    while (index != line.GetCount() && flag);
                    list.Add(group);
                    // When a break leaves only the final element, it gets its own group here;
                    // without this step the outer loop would end before reaching it.
                    if (!flag && index == line.GetCount() - 1)
                    {
                        group = new ShapeGroup();
                        group.AddElement(line[index][0]);
                        list.Add(group);
                    }
                    index++;
                }
            }
            else
            {
                list.Add(line);
            }
        }
        return list;
    }

    /// <summary>
    /// Every line whose count is not 1 is removed and replaced. Two-element lines are split only if
    /// NeedsSplit says so; longer lines go through SplitBySpacing. Replacements are appended at the
    /// end, so the order of lines changes.
    /// </summary>
    internal static void SplitMultiPointSegments(List<LayoutItem3> lines, bool moveFlag)
    {
        if (lines == null)
        {
            return;
        }
        List<LayoutItem3> list = new List<LayoutItem3>();
        List<int> list2 = new List<int>();
        for (int index = 0; index < lines.Count; index++)
        {
            ShapeGroup line = (ShapeGroup)lines[index];
            if (line.GetCount() != 1)
            {
                List<LayoutItem3> parts;
                if (line.GetCount() == 2)
                {
                    List<LayoutItem3> list3 = new List<LayoutItem3>();
                    if (NeedsSplit(line))
                    {
                        ShapeGroup first = new ShapeGroup();
                        ShapeSimplifier.MoveFirstPart(line, 0, first, moveFlag);
                        list3.Add(first);
                        ShapeGroup second = new ShapeGroup();
                        ShapeSimplifier.MoveFirstPart(line, 1, second, moveFlag);
                        list3.Add(second);
                    }
                    else
                    {
                        list3.Add(line);
                    }
                    parts = list3;
                }
                else
                {
                    parts = SplitBySpacing(line);
                }
                list2.Add(index);
                list.AddRange(parts);
            }
        }
        // Indices are removed from highest to lowest so that each RemoveAt leaves the remaining
        // stored indices valid.
        for (int index = list2.Count - 1; index >= 0; index--)
        {
            lines.RemoveAt(list2[index]);
        }
        lines.AddRange(list);
    }

    /// <summary>
    /// Needs at least two elements and throws ArgumentException for null. It returns true if the
    /// second element is more than 1.1 times as wide as the first, or either text equals the
    /// looked-up string, or the font sizes differ by 1.5 or more, or the texts differ. Widths 12
    /// and 10 give 1.2, which means split.
    /// </summary>
    internal static bool NeedsSplit(ShapeGroup line)
    {
        if (line == null)
        {
            throw new ArgumentException();
        }

        RectangleF bounds = line[1].GetBounds2();
        float width = bounds.Width;
        bounds = line[0].GetBounds2();
        string normalText = StringTable5.Lookup(-844710960);
        return ((width / bounds.Width > 1.1f) || (line[0].GetText() == normalText)) || ((line[1].GetText() == normalText) || (Math.Abs(line[0].GetFontSize() - line[1].GetFontSize()) >= 1.5f || line[0].GetText() != line[1].GetText()));
    }

    /// <summary>
    /// Each element's width is taken as a fraction of the whole line's width. The first fraction is
    /// also increased by that element's left offset from the line's left edge.
    /// </summary>
    internal static List<LayoutItem3> SplitBySpacing(ShapeGroup line)
    {
        if (line == null)
        {
            return null;
        }
        List<LayoutItem3> list = new List<LayoutItem3>();
        List<double> list2 = new List<double>();
        int count = 0;
        while (count < line.GetCount())
        {
            double width = line[count].GetBounds2().Width;
            list2.Add(width / line.GetBounds2().Width);
            count++;
        }
        float offset = line[0].GetBounds2().Left - line.GetBounds2().Left;
        list2[0] += (offset / line.GetBounds2().Width);
        double first;
        double second;
        // Above 0.65 the first element is split off, and the rest of the line is processed again
        // through SplitMultiPointSegments.
        if (MathUtils.ComputeStatistics(list2, out first, out second) > 0.65)
        {
            ShapeGroup head = new ShapeGroup();
            ShapeSimplifier.MoveFirstPart(line, 0, head, true);
            list.Add(head);
            line.Compact();
            List<LayoutItem3> rest = new List<LayoutItem3>(1)
            {
              line
            };
            SplitMultiPointSegments(rest, true);
            list.AddRange(rest);
        }
        else
        {
            // The threshold is the first statistic divided by about 1.1; for 0.3 it is about
            // 0.273. Each element whose fraction falls below it closes a segment running from the
            // last cut through that element.
            double num = first / 1.100000023841858;
            int start = 0;
            for (int index = 0; index < line.GetCount(); index++)
            {
                if (list2[index] < num)
                {
                    ShapeGroup segment = new ShapeGroup();
                    for (int part = start; part < index + 1; part++)
                    {
                        ShapeSimplifier.MoveFirstPart(line, part, segment, true);
                    }
                    start = index + 1;
                    list.Add(segment);
                }
            }
            // The line is compacted only after the loop. Whatever it still holds is added as a
            // final segment, and an empty remainder is dropped.
            line.Compact();
            if (line.CountElements() != 0)
            {
                list.Add(line);
            }
        }
        return list;
    }

    /// <summary>
    /// Works on the inclusive range from start to end. A range of one or two elements becomes a
    /// single group. Larger ranges are grouped around the smallest gap and then split again on both
    /// sides.
    /// </summary>
    internal static List<LayoutItem3> SplitRangeRecursive(ShapeGroup line, int start, int end, bool moveFlag)
    {
        if (line == null)
        {
            return null;
        }
        line.Normalize();
        List<LayoutItem3> list = new List<LayoutItem3>();
        if (end - start <= 1)
        {
            ShapeGroup group = new ShapeGroup(line);
            ShapeSimplifier.MoveFirstPart(line, start, group, moveFlag);
            if (end - start == 1)
            {
                ShapeSimplifier.MoveFirstPart(line, end, group, moveFlag);
            }
            list.Add(group);
        }
        else
        {
            // The gaps list is relative to start, so gap k is read as list2[k - start] further
            // down.
            List<double> list2 = line.GetGaps(start, end + 1);
            double result = ExtremaFinder.FindMinimum(list2, out int minIndex);
            ShapeGroup group = new ShapeGroup(line);
            // The two elements on either side of the smallest gap form the seed group.
            ShapeSimplifier.MoveFirstPart(line, start + minIndex, group, moveFlag);
            ShapeSimplifier.MoveFirstPart(line, start + minIndex + 1, group, moveFlag);
            list.Add(group);
            double num = group.GetFontSize();
            int num2 = 0;
            int num3 = 0;
            // Pass i = 0 walks left and pass i = 1 walks right, staying inside the range. A step
            // whose gap is not within 0.15 times the font size of the minimum stops the walk,
            // unless a ContourMarker is involved.
            for (int i = 0; i < 2; i++)
            {
                int j = 0;
                bool flag;
                do
                {
                    j++;
                    int index = ((i != 0) ? (start + minIndex + j) : (start + minIndex - j));
                    flag = (index >= start) & (index < end);
                    if (flag)
                    {
                        if (i == 0)
                        {
                            num2 = j;
                        }
                        else
                        {
                            num3 = j;
                        }
                        if (!TextBlockGeometry.WithinTolerance(list2[index - start], result, 0.15000000596046448 * num) && !(line[index][0] is ContourMarker) && !(line[start][0] is ContourMarker))
                        {
                            break;
                        }
                        // Adding i picks the element on the far side of the gap: the left walk
                        // moves element index and the right walk moves index + 1.
                        ShapeSimplifier.MoveFirstPart(line, index + i, group, moveFlag);
                    }
                }
                while (flag);
            }
            // Example with start 0, end 9 and minIndex 3, where both walks stop at j = 1. The left
            // remainder is 0 to 2 and the right remainder is 5 to 9, and each is split again.
            int num4 = start + minIndex - num2;
            if (num4 > start)
            {
                list.AddRange(SplitRangeRecursive(line, start, num4, true));
            }
            int num5 = start + minIndex + num3 + 1;
            if (num5 < end)
            {
                list.AddRange(SplitRangeRecursive(line, num5, end, true));
            }
        }
        return list;
    }
}

internal sealed class ByteConverter
{
    [CLSCompliant(false)]
    public static byte[] SbyteArrayToBytes(sbyte[] values)
    {
        // Each value's bits are kept as they are, so -1 becomes 255.
        byte[] array = new byte[values.Length];
        int index = 0;
        while (index < values.Length)
        {
            array[index] = (byte)values[index];
            ++index;
        }
        return array;
    }

    [CLSCompliant(false)]
    public static sbyte[] BytesToSbyteArray(byte[] values)
    {
        // In the default unchecked context, values above 127 wrap around, so 200 becomes -56.
        sbyte[] array = new sbyte[values.Length];
        int index = 0;
        while (index < values.Length)
        {
            array[index] = (sbyte)values[index];
            ++index;
        }
        return array;
    }

    public static byte[] StringToBytes(string value)
    {
        // Keeps only the low 8 bits of each UTF-16 character, so 'A' becomes 65 and any character
        // above 255 loses its high byte.
        byte[] array = new byte[value.Length];
        int index = 0;
        while (index < value.Length)
        {
            array[index] = (byte)value[index];
            ++index;
        }
        return array;
    }

    public static float GetFirstFloat(StyledFont font)
    {
        return font.Ascent();
    }

    public static float GetSecondFloat(StyledFont font)
    {
        return font.Descent();
    }

    public static double Hypotenuse(float x, float y)
    {
        // Euclidean length of (x, y); for example 3 and 4 give 5.
        return Math.Sqrt(Math.Pow(x, 2.0) + Math.Pow(y, 2.0));
    }

    public static string ToBinaryString(int value)
    {
        // BitArray lists bits from the lowest bit of the first byte upward. On a little-endian
        // machine, reversing that order gives most-significant-first, so 5 yields 29 zeros
        // followed by 101.
        byte[] bytes = BitConverter.GetBytes(value);
        System.Collections.BitArray bitArray = new System.Collections.BitArray(bytes);
        System.Collections.IEnumerator enumerator = bitArray.GetEnumerator();
        char[] array = new char[32];
        int num = 0;
        while (enumerator.MoveNext())
        {
            array[num] = (!(bool)enumerator.Current) ? '0' : '1';
            num++;
        }
        Array.Reverse(array);
        return new string(array);
    }

    public static string ToBinaryString(byte value)
    {
        // The same bit reversal for one byte; 5 yields 00000101.
        byte[] array = new byte[1];
        array[0] = value;
        System.Collections.BitArray bitArray = new System.Collections.BitArray(array);
        System.Collections.IEnumerator enumerator = bitArray.GetEnumerator();
        char[] array2 = new char[8];
        int num = 0;
        while (enumerator.MoveNext())
        {
            array2[num] = (!(bool)enumerator.Current) ? '0' : '1';
            num++;
        }
        Array.Reverse(array2);
        return new string(array2);
    }
}
