/*
 * Holds several independent helpers. A static routine copies source bytes in blocks of
 * state.GetSize(), dropping the gap that rounds each block up to a multiple of GlobalCounters.Top,
 * and stores the result on the stream state as a pending row. The other types are a write-only
 * Stream wrapper, a threshold style matcher, a named handle and a doubly linked tree node that
 * renders itself and its children through a table writer. The rest are an option holder, a stream
 * drainer, an inline parser that turns a matched bracket pair into a link node, and matrix and
 * float to hex string conversions. Apart from Pad calling PadSegment and the parser using its
 * nested matcher, the top-level types do not call one another. The state they change is only what
 * callers pass in, such as the IStreamState tagged by PadSegment and the marker history and child
 * list that ListItemParser edits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

/// <summary>
/// Exposes only static members and reads the inherited GlobalCounters values Top and Left as size
/// parameters.
/// </summary>
internal sealed class Pcl6UnencodedCodec : GlobalCounters
{
    /// <summary>
    /// Processes the buffer from offset zero and returns the possibly clamped count from
    /// PadSegment.
    /// </summary>
    public static int Pad(IStreamState state, byte[] source, int count, BinaryWriterWrapper writer)
    {
        var result = PadSegment(state, source, 0, count, writer);
        return result;
    }

    public static int PadSegment(IStreamState state, byte[] source, int sourcePos, int count, BinaryWriterWrapper writer)
    {
        // A start equal to source.Length passes this check and ends with a count of zero after
        // clamping; only a start past the end throws.
        if (sourcePos > source.Length)
            throw new ArgumentException(StringDecoder2.GetString(1581190049));

        // Clamps count to the bytes that remain, e.g. a 100-byte source, sourcePos 90 and count 20
        // gives count 10.
        if (sourcePos + count > source.Length)
            count = source.Length - sourcePos;

        // Computes the padding that rounds the block size up to a multiple of Top, e.g. size 10
        // and Top 4 gives 10 % 4 = 2, so tail = 4 - 2 = 2 and each source block spans 12 bytes.
        var tail = state.GetSize() % GlobalCounters.Top;
        if (tail > 0)
            tail = GlobalCounters.Top - tail;

        // The padded block size times Left must fit in the whole source array, e.g. size 10, tail
        // 2 and Left 8 need at least 96 bytes, otherwise all these values go into the exception
        // message.
        if ((state.GetSize() + tail) * GlobalCounters.Left > source.Length)
            throw new ArgumentException(
                StringDecoder2.GetString(1581189715) + source.Length +
                StringDecoder2.GetString(1581189644) + state.GetSize() +
                StringDecoder2.GetString(1581189679) + GlobalCounters.Left +
                StringDecoder2.GetString(1581189681) + GlobalCounters.Top +
                StringDecoder2.GetString(1581189850) + tail);

        // Padded branch: keeps only the first size bytes of every size + tail bytes of source.
        if (tail > 0)
        {
            var newArr = new byte[state.GetSize() * GlobalCounters.Left];

            var j = 0;
            // The header adds size and the body adds tail, so i moves by size + tail per block.
            // The loop stops when the output is full or when the next block would run past
            // sourcePos + count.
            for (var i = sourcePos; j < newArr.Length && i + state.GetSize() <= sourcePos + count; i += state.GetSize())
            {
                Array.Copy(source, i, newArr, j, state.GetSize());
                j += state.GetSize();
                i += tail;
            }

            // The tag receives an array of exactly size * Left bytes; blocks the loop did not
            // reach stay zero.
            var destination = new byte[newArr.Length];
            Array.Copy(newArr, destination, newArr.Length);
            state.SetTag(new RasterEncoder2.PendingRow(state, destination));
        }
        else
        {
            // Unpadded branch: the clamped count bytes are copied unchanged into a new array, and
            // a further copy of it is passed to PendingRow.
            var destination = new byte[count];
            ArrayHelper2.Fill(destination, 0, destination.Length, (byte)0);

            Array.Copy(source, sourcePos, destination, 0, count);
            var destinationCopy = new byte[destination.Length];
            Array.Copy(destination, destinationCopy, destination.Length);
            state.SetTag(new RasterEncoder2.PendingRow(state, destinationCopy));
        }

        // Both branches return the clamped count, not the number of bytes kept by the padded copy.
        return count;
    }
}

/// <summary>
/// Base class for streams that write data to an underlying <see cref="Stream"/>.
/// </summary>
internal class WriteOnlyStream : Stream
{
    /// <summary>Интерфейс для записи во вложенный поток.</summary>
    protected readonly Stream innerStream;

    /// <summary>
    /// The wrapper keeps only a reference to output; since Close is empty, the caller stays
    /// responsible for closing that stream.
    /// </summary>
    internal WriteOnlyStream(Stream output)
    {
        innerStream = output;
    }

    #region Нереализованные операции.

    /// <summary>False.</summary>
    public override bool CanRead
    {
        get { return false; }
    }

    /// <summary>False.</summary>
    public override bool CanSeek
    {
        get { return false; }
    }

    /// <summary>True.</summary>
    public override bool CanWrite
    {
        get { return true; }
    }

    /// <summary>Получить длину вложенного потока.</summary>
    public override long Length
    {
        // Passes straight through, so whether it works depends on the inner stream's own Length
        // support.
        get { var result = innerStream.Length; return result; }
    }

    /// <summary>Получить смещение во вложенном потоке. Установка смещения не поддерживается.</summary>
    public override long Position
    {
        get { var result = innerStream.Position; return result; }

        set { throw new InvalidOperationException(); }
    }

    /// <summary>Очистить буферы. Базовый класс не поддерживает буферизацию.</summary>
    public override void Flush()
    {
    }

    /// <summary>Закрыть вложенные потоки. Базовый класс не закрывает вложенные потоки.</summary>
    public override void Close()
    {
        // Не закрываем вложенные потоки.
    }

    /// <summary>
    /// Установка смещения в потоке не поддерживается.
    /// </summary>
    /// <param name="offset">Смещение относительно начала потока.</param>
    /// <param name="origin">От куда считать смещение.</param>
    /// <returns>Ничего не возвращает, выбрасывает исключение.</returns>
    /// <exception cref="InvalidOperationException">Seek не поддерживается.</exception>
    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Задать длину потока.
    /// </summary>
    /// <param name="value">Значение длины.</param>
    /// <exception cref="InvalidOperationException"><see cref="Stream"/> записи не поддерживает SetLength.</exception>
    public override void SetLength(long value)
    {
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Чтение не поддерживается. Будет выброшено исключение.
    /// </summary>
    /// <exception cref="InvalidOperationException">Чтение не поддерживается.</exception>
    public override int ReadByte()
    {
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Чтение не поддерживается. Будет выброшено исключение.
    /// </summary>
    public override int Read(byte[] buf, int offset, int count)
    {
        throw new InvalidOperationException();
    }

    #endregion

    #region Операции, делегируемые вложенному потоку.

    /// <summary>
    /// Запись отдельного байта не поддерживается. Будет выброшено исключение.
    /// </summary>
    [SkipPort(true)]
    public override void WriteByte(byte value)
    {
        // Every single-byte write fails, so callers must use the array overload of Write.
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Записать блок данных во вложенный поток.
    /// </summary>
    /// <param name="buf">Массив содержащий записываемые данные.</param>
    /// <param name="offset">Начало записываемого блока в массиве.</param>
    /// <param name="count">Количество записываемых байтов.</param>
    public override void Write(byte[] buf, int offset, int count)
    {
        // Forwarded with no buffering and no argument checks at this level, so Flush here has
        // nothing to do.
        innerStream.Write(buf, offset, count);
    }

    #endregion
}

internal sealed class ThresholdRule : ValueMatcher
{
    public override bool Evaluate(ValueContext context)
    {
        // Matches when the element's Option15 number is at least the rule's threshold; equal
        // values match, e.g. threshold 3 and number 3 gives true.
        var result = GetRule().GetThreshold() <= context.GetElement().GetStyle().GetNumber(TagKind.Option15);
        return result;
    }
}

internal sealed class Handle : Builder2
{
    private string name;

    internal Handle(string name)
    {
        this.name = name;
    }

    public override string ToString()
    {
        // The result is a fixed prefix followed by the name; a null name adds nothing, because
        // string concatenation treats null as empty.
        string str = StringDecoder2.GetString(1580711127) + name;
        return str;
    }
}

/// <summary>
/// A tree node that keeps its parent, both neighbouring siblings and both ends of its child list.
/// AppendChild maintains these links and Render walks them.
/// </summary>
internal sealed class TreeNode5 : ItemBase
{
    internal string name;
    internal int order;
    internal PointLabel body;
    internal TreeNode5 parent;
    internal TreeNode5 previousSibling;
    internal TreeNode5 nextSibling;
    internal TreeNode5 firstChild;
    internal TreeNode5 lastChild;
    internal TreeNode5(RenderContext4 context, string name, int order, PointLabel body) : base(context)
    {
        this.name = name;
        this.order = order;
        this.body = body;
    }

    /// <summary>
    /// Closes this node's element with WriteEnd before rendering the children, so the output is a
    /// pre-order run of separate elements tied together by identifier references. Recursion depth
    /// equals tree depth.
    /// </summary>
    public override void Render(StreamTableWriter writer)
    {
        writer.BeginElement(FindNode());
        writer.WriteNode(this);
        writer.BeginAttributes();
        writer.AddAttribute(StringDecoder2.GetString(1580248683), name);
        // parent is read without a check, so every node rendered here must have been attached
        // through AppendChild.
        writer.AddReference(StringDecoder2.GetString(1580292350), parent.GetIdentifier());
        if (previousSibling != null) writer.AddReference(StringDecoder2.GetString(1580247622), previousSibling.GetIdentifier());
        if (nextSibling != null) writer.AddReference(StringDecoder2.GetString(1580247642), nextSibling.GetIdentifier());
        if (firstChild != null) writer.AddReference(StringDecoder2.GetString(1580247999), firstChild.GetIdentifier());
        if (lastChild != null) writer.AddReference(StringDecoder2.GetString(1580247986), lastChild.GetIdentifier());
        // The count is written only for nodes that have children.
        if (firstChild != null)
        {
            int childCount = GetChildCount();
            // The count is negated when order reaches the host's item count, e.g. three children,
            // order 5 and item count 5 writes -3.
            if (order >= layoutHost.GetHost().GetItemCount()) childCount = -childCount;
            writer.AddReference(StringDecoder2.GetString(1580247662), childCount);
        }
        writer.BeginContent(StringDecoder2.GetString(1580290273));
        body.EmitPosition(writer);
        writer.EndContent();
        writer.WriteEnd();
        for (TreeNode5 child = firstChild; child != null; child = child.nextSibling)
        {
            child.Render(writer);
        }
    }

    /// <summary>
    /// Appends at the tail in constant time. The first child gets no previousSibling, and in every
    /// case the child becomes lastChild and gets this node as parent.
    /// </summary>
    internal void AppendChild(TreeNode5 child)
    {
        if (firstChild == null)
        {
            firstChild = child;
        }
        else
        {
            lastChild.nextSibling = child;
            child.previousSibling = lastChild;
        }
        lastChild = child;
        child.parent = this;
    }

    /// <summary>
    /// Walks the sibling chain from firstChild, so the cost grows with the number of children.
    /// </summary>
    private int GetChildCount()
    {
        int count = 0;
        TreeNode5 child = firstChild;
        while (child != null)
        {
            count++;
            child = child.nextSibling;
        }
        return count;
    }
}

/// <summary>
/// A mutable set of options with getter and setter pairs; the constructor writes every default
/// explicitly.
/// </summary>
internal sealed class CharFormat
{
    private int? _limit;
    private int _width;
    private bool _enabled;
    private bool _buffered;
    private bool _strict;
    private bool _verbose;
    private int _retries;
    private int _offset;
    private int _scale = 1;

    public CharFormat()
    {
        // The limit starts as 0, not null, so GetLimit returns a value until SetLimit(null) is
        // called.
        SetLimit(new int?(0));
        SetWidth(12);
        SetEnabled(false);
        SetBuffered(false);
        SetStrict(false);
        SetVerbose(false);
        SetRetries(0);
        SetOffset(0);
        SetScale(1);
    }

    public int? GetLimit()
    {
        var obj = this;
        var result = obj._limit;
        return result;
    }

    public void SetLimit(int? value)
    {
        _limit = value;
    }

    public int GetWidth()
    {
        var obj = this;
        var result = obj._width;
        return result;
    }

    public void SetWidth(int value)
    {
        _width = value;
    }

    public bool GetEnabled()
    {
        var obj = this;
        var result = obj._enabled;
        return result;
    }

    public void SetEnabled(bool value)
    {
        _enabled = value;
    }

    public bool GetBuffered()
    {
        var obj = this;
        var result = obj._buffered;
        return result;
    }

    public void SetBuffered(bool value)
    {
        _buffered = value;
    }

    public bool GetStrict()
    {
        var obj = this;
        var result = obj._strict;
        return result;
    }

    public void SetStrict(bool value)
    {
        _strict = value;
    }

    public bool GetVerbose()
    {
        var obj = this;
        var result = obj._verbose;
        return result;
    }

    public void SetVerbose(bool value)
    {
        _verbose = value;
    }

    public int GetRetries()
    {
        var obj = this;
        var result = obj._retries;
        return result;
    }

    public void SetRetries(int value)
    {
        _retries = value;
    }

    public int GetOffset()
    {
        var obj = this;
        var result = obj._offset;
        return result;
    }

    public void SetOffset(int value)
    {
        _offset = value;
    }

    public int GetScale()
    {
        var obj = this;
        var result = obj._scale;
        return result;
    }

    public void SetScale(int value)
    {
        _scale = value;
    }

    /// <summary>
    /// MemberwiseClone copies every field, and all of them are value types, so the clone changes
    /// independently of the original. The as cast cannot yield null because the runtime type is
    /// CharFormat.
    /// </summary>
    public CharFormat Clone()
    {
        var result = MemberwiseClone() as CharFormat;
        return result;
    }
}

internal sealed class StreamDrainer : Pair6
{
    /// <summary>
    /// Reads the reader to its end and discards each buffer, then returns a new instance with
    /// nothing stored in it. An already finished reader returns at once; otherwise the loop ends
    /// only when IsAtEnd reports true.
    /// </summary>
    public static StreamDrainer Drain(ReaderStream reader)
    {
        var body = new StreamDrainer();
        while (!reader.IsAtEnd())
            ReaderStream.Discard(reader.GetBuffer());

        return body;
    }
}

/// <summary>
/// ScanNewLine records each '[' as an active opener marker. ParseBlock runs at a closing character,
/// matches it to the nearest opener and, if the label names a known reference, replaces the
/// bracketed children with a single link node.
/// </summary>
internal sealed class ListItemParser : RenderNode, IBlockParser, IRenderRequest
{
    public StatusKey ParseBlock(ILinkedStyleSet set)
    {
        var matcher = new ListItemParser.BracketNodeMatcher();
        var cursor = set.GetCursor();
        var source = cursor.GetSource();
        var pos = cursor.GetPosition();
        // The closing character is consumed before any check. Every failure path goes through
        // Rewind back to pos, so a failed attempt consumes nothing.
        var closer = ReaderExtensions.ReadOne(cursor);
        matcher.node = set.GetHistory().Last;
        // Walks the marker history backwards to the nearest entry whose last character is '['.
        for (; matcher.node != null; matcher.node = matcher.node.Previous)
        {
            if (TextExtensions.LastChar(matcher.node.Value) == '[')
                break;
        }
        if (matcher.node == null)
        {
            return Rewind(cursor, pos);
        }
        // Only that nearest marker is considered; if it is longer than one character the attempt
        // fails instead of searching further back.
        if (matcher.node.Value.GetLength() != 1)
        {
            return Rewind(cursor, pos);
        }
        set.SetCurrentBracket(matcher.node.Value);
        // Markers deactivated by an earlier successful link fail here.
        if ((matcher.node.Value.GetContext() & PortStatus.Active) != PortStatus.Active)
        {
            return Rewind(cursor, pos);
        }
        IndexRange labelOpen = IndexRange.Empty();
        IndexRange labelRange = IndexRange.Empty();
        IndexRange labelClose = IndexRange.Empty();
        // Handles an optional second bracket pair right after the closer; a missing ']' rewinds
        // the whole construct.
        if (cursor.PeekChar() == '[')
        {
            labelOpen = ReaderExtensions.ReadOne(cursor);
            labelRange = MarkupScanner.ReadBracketedToken(cursor);
            if (cursor.PeekChar() != ']') return Rewind(cursor, pos);
            labelClose = ReaderExtensions.ReadOne(cursor);
        }
        GroupCollection2 labelGroup = null;
        // An empty pair such as [text][] leaves labelRange empty. The label then comes from the
        // text inside the first brackets, just as when no second pair exists.
        if (!labelRange.IsEmpty())
        {
            labelGroup = set.GetFactory().CreateGroup();
            labelGroup.AppendChild(set.GetFactory().CreateLiteral(source, labelRange));
        }
        // Finds the child produced for the opener by comparing owners by reference.
        int num = set.GetChildren().FindIndex(new Predicate<RenderProcessorBase>(matcher.MatchesOpener));
        string label;
        if (labelGroup != null)
        {
            label = TextExtensions3.ToPlainText(labelGroup);
        }
        else
        {
            var stringBuilder = StringBuilderPool.Rent();
            // Joins the normalized text of every child after the opener to form the label.
            for (int i = num + 1; i <= set.GetChildren().Count - 1; i++)
            {
                stringBuilder.Append(TextExtensions.Normalize(set.GetChildren()[i]));
            }
            label = TextExtensions3.ToPlainText(stringBuilder.ToString());
            StringBuilderPool.Return(stringBuilder);
        }
        // The construct becomes a link only when the set holds a reference under this label.
        if (!set.HasReference(label))
        {
            return Rewind(cursor, pos);
        }
        MarkdownParser.ProcessEmphasis(set, matcher.node.Value);
        // The opener's index is found again after ProcessEmphasis instead of reusing the earlier
        // value of num.
        num = set.GetChildren().FindIndex(new Predicate<RenderProcessorBase>(matcher.MatchesCloser));
        var content = set.GetFactory().CreateGroup();
        for (int i = num + 1; i <= set.GetChildren().Count - 1; i++)
        {
            content.AppendChild(TextExtensions.Normalize(set.GetChildren()[i]));
        }
        // The link gets spans for the opener and the closer, the content group, and the label
        // spans and group, which are null when there was no second bracket pair.
        CompositeNode3 link = set.GetFactory().CreateLink(set.GetFactory().CreateSpan(source, matcher.node.Value.GetLocation()), content,
            set.GetFactory().CreateSpan(source, closer), !labelOpen.IsEmpty() ? set.GetFactory().CreateSpan(source, labelOpen) : null, labelGroup,
            !labelClose.IsEmpty() ? set.GetFactory().CreateSpan(source, labelClose) : null);
        // Replaces the opener child and everything after it with the link, e.g. children [a,
        // opener, b, c] with the opener at index 1 become [a, link].
        set.GetChildren().RemoveRange(num, set.GetChildren().Count - num);
        set.GetChildren().Add(link);
        LinkedListNode<DiagnosticContext> linkedListNode = matcher.node;
        // Deactivates every earlier one-character '[' marker.
        while ((linkedListNode = linkedListNode.Previous)
               != null)
        {
            if (linkedListNode.Value.GetLength() == 1 && linkedListNode.Value.GetResolvedOwner()[0] == '[')
            {
                DiagnosticContext value = linkedListNode.Value;
                value.SetContext(value.GetContext() & ~PortStatus.Active);
            }
        }
        LinkedListNode<DiagnosticContext> linkedListNode2 = matcher.node.Next;
        // Removes each marker after the opener and then the opener itself, so no later closer can
        // match them.
        while ((linkedListNode2 = matcher.node.Next) != null)
        {
            set.GetHistory().Remove(linkedListNode2);
        }
        set.GetHistory().Remove(matcher.node);
        set.SetCurrentBracket(null);
        return StatusKey.Handled;
    }

    public override bool IsNewLine(ParseContext2 context)
    {
        return context.GetCursor().PeekChar() == '[';
    }

    public override StatusKey ScanNewLine(ParseContext2 context)
    {
        var text = ReaderExtensions.ReadOne(context.GetCursor());
        // The marker is flagged Active and Opener; ParseBlock later finds it by walking the
        // history.
        var item = new DiagnosticContext(context.GetText(), text, PortStatus.Active | PortStatus.Opener);
        context.AddMarker(item);
        return StatusKey.Handled;
    }

    /// <summary>
    /// Restores the cursor and returns Empty, so the caller sees nothing consumed.
    /// </summary>
    private StatusKey Rewind(TextCursor cursor, int position)
    {
        cursor.Seek(position);
        return StatusKey.Empty;
    }

    /// <summary>
    /// Holds the opener's history node so FindIndex predicates can compare against it. Both methods
    /// match a child that is a PageCacheHost whose owner is that node's value by reference.
    /// </summary>
    private sealed class BracketNodeMatcher
    {
        public LinkedListNode<DiagnosticContext> node;

        internal bool MatchesOpener(RenderProcessorBase value)
        {
            PageCacheHost host = null;
            if ((host = value as PageCacheHost) != null)
                return ReferenceEquals(host.GetOwner(), node.Value);
            return false;
        }

        internal bool MatchesCloser(RenderProcessorBase value)
        {
            PageCacheHost host = null;
            if ((host = value as PageCacheHost) != null)
                return ReferenceEquals(host.GetOwner(), node.Value);
            return false;
        }
    }
}

internal static class MatrixConverter
{
    public static System.Drawing.Drawing2D.Matrix ToMatrix(TransformMatrix4 matrix)
    {
        // Components A to F go to the Matrix constructor in order, as m11, m12, m21, m22, dx, dy.
        System.Drawing.Drawing2D.Matrix result = new System.Drawing.Drawing2D.Matrix(matrix.GetA(), matrix.GetB(),
            matrix.GetC(), matrix.GetD(), matrix.GetE(), matrix.GetF());
        return result;
    }

    public static TransformMatrix4 FromMatrix(System.Drawing.Drawing2D.Matrix matrix)
    {
        // Elements lists the same six values in the same order, so ToMatrix followed by FromMatrix
        // returns the original components.
        float[] elements = matrix.Elements;
        return new TransformMatrix4(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
    }

    /// <summary>
    /// Each of the six components becomes its four bytes from BitConverter in the machine's byte
    /// order, is turned into hex by BytesToHex, and the results fill the format string in order A
    /// to F.
    /// </summary>
    public static string SerializeTransform(TransformMatrix4 matrix)
    {
        string format = StringDecoder2.GetString(1580495327);
        object[] args =
        {
            UtilityHelpers.BytesToHex(BitConverter.GetBytes(matrix.GetA()), 0, 4, true),
            UtilityHelpers.BytesToHex(BitConverter.GetBytes(matrix.GetB()), 0, 4, true),
            UtilityHelpers.BytesToHex(BitConverter.GetBytes(matrix.GetC()), 0, 4, true),
            UtilityHelpers.BytesToHex(BitConverter.GetBytes(matrix.GetD()), 0, 4, true),
            UtilityHelpers.BytesToHex(BitConverter.GetBytes(matrix.GetE()), 0, 4, true),
            UtilityHelpers.BytesToHex(BitConverter.GetBytes(matrix.GetF()), 0, 4, true)
        };
        return string.Format(format, args);
    }

    public static string SerializePoint(PointF point)
    {
        // Same byte-to-hex encoding as the matrix, X first and then Y.
        return string.Format(
            StringDecoder2.GetString(1581244292),
            UtilityHelpers.BytesToHex(BitConverter.GetBytes(point.X), 0, 4, true),
            UtilityHelpers.BytesToHex(BitConverter.GetBytes(point.Y), 0, 4, true));
    }

    public static string SerializeSingle(float f)
    {
        float value = f;
        var result = UtilityHelpers.BytesToHex(BitConverter.GetBytes(value), 0, 4, true);
        return result;
    }

    public static string SerializeDouble(double d)
    {
        double value = d;
        // A double uses all eight of its bytes, unlike the four used for a float.
        var result = UtilityHelpers.BytesToHex(BitConverter.GetBytes(value), 0, 8, true);
        return result;
    }
}
