/*
 * Several independent parts of a document and rendering engine sit side by side here. A
 * serializable literal token either appends itself to an execution context or swaps in a bound
 * message. A callout arc is built from a center and two radius points. Pending operations are
 * scheduled by timestamp across keyed queues plus a separate default queue. Lines are read byte by
 * byte from a stream, relative font sizes are resolved on a 1.2 ratio scale, and CSS-style angle
 * and stop values become a gradient brush. Three property descriptors each register keyword values
 * in a static registry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

/// <summary>
/// Text token with an enabled flag that decides how Process treats it. Equality and hashing use
/// only the text, so an enabled and a disabled literal with the same text compare equal.
/// </summary>
[Serializable]
internal sealed class StringLiteral : CloneableBase, ISerializable
{
    private string text;

    /// <summary>
    /// The base receives a fixed decoded name, so every instance shares the same base identity and
    /// differs only in text and flag.
    /// </summary>
    public StringLiteral(string text, bool enabled)
        : base(StringDecoder2.GetString(1580696750), enabled)
    {
        this.text = text;
    }

    /// <summary>
    /// Deserialization constructor: it passes false to the base, then overwrites isEnabled with the
    /// stored flag, so the serialized value wins. The keys must stay identical to the ones written
    /// in GetObjectData.
    /// </summary>
    public StringLiteral(SerializationInfo info, StreamingContext context)
        : base(StringDecoder2.GetString(1580696750), false)
    {
        text = (string)info.GetValue(StringDecoder2.GetString(1580704460), typeof(string));
        isEnabled = (bool)info.GetValue(StringDecoder2.GetString(1581230062), typeof(bool));
    }

    /// <summary>
    /// Returns true only on the enabled path, after appending this literal to the context. A
    /// disabled literal always returns false: either an error is sent because the binding table has
    /// no entry for it, or the bound message replaces the contents of the value stack.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        bool enabled = IsEnabled();
        bool result;
        if (enabled)
        {
            context.Append(this);
            result = true;
        }
        else
        {
            ProtocolMessage binding = context.GetBindingTable().Lookup(this);
            bool missing = binding == null;
            if (missing)
            {
                ProtocolMessage.SendError(context, new TypeTokenTwo());
                result = false;
            }
            else
            {
                // Clearing before the append leaves the bound message as the only entry on the
                // value stack. The cast assumes the stack view is an ObjectArrayList.
                context.GetValueStackView().Clear();
                ((ObjectArrayList)context.GetValueStackView()).Append(binding);
                result = false;
            }
        }
        return result;
    }

    public int GetLength()
    {
        int length = text.Length;
        return length;
    }

    public override string GetDescription()
    {
        return StringDecoder2.GetString(1581230076);
    }

    public string GetText()
    {
        string result = text;
        return result;
    }

    /// <summary>
    /// The copy keeps both the text and the current enabled flag.
    /// </summary>
    public override object Clone()
    {
        object result = new StringLiteral(text, isEnabled);
        return result;
    }

    /// <summary>
    /// Writes the same two keys that the deserialization constructor reads back.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue(StringDecoder2.GetString(1580704460), text, typeof(string));
        info.AddValue(StringDecoder2.GetString(1581230062), isEnabled, typeof(bool));
    }

    /// <summary>
    /// Also matches a TextSegment2 whose ToText equals this text. That check runs only from this
    /// side, so it holds only if TextSegment2.Equals does the same.
    /// </summary>
    public override bool Equals(object obj)
    {
        bool result;
        if (obj is StringLiteral)
        {
            result = GetText().Equals(((StringLiteral)obj).GetText());
        }
        else
        {
            if (obj is TextSegment2)
            {
                result = GetText().Equals(((TextSegment2)obj).ToText());
            }
            else
            {
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// Hashes the text alone, which keeps equal StringLiteral instances on equal hashes as Equals
    /// requires.
    /// </summary>
    public override int GetHashCode()
    {
        int result = text.GetHashCode();
        return result;
    }

    public override string GetSummary()
    {
        string result = text;
        return result;
    }

    /// <summary>
    /// Enabled literals get a decoded prefix before the text, and disabled ones print the bare
    /// text. For example, text "x" disabled gives "x".
    /// </summary>
    public override string ToString()
    {
        string result = (IsEnabled() ? StringDecoder2.GetString(1580711127) : string.Empty) + text;
        return result;
    }
}

/// <summary>
/// Exception that carries an integer code next to its message, read back through GetErrorCode.
/// </summary>
internal sealed class CodedException : Exception
{
    private int errorCode;

    public CodedException(int errorCode, string message)
        : base(message)
    {
        this.errorCode = errorCode;
    }

    public int GetErrorCode()
    {
        int result = errorCode;
        return result;
    }
}

/// <summary>
/// Element whose Process always succeeds by appending a fresh TextToken2 to the context.
/// </summary>
[Serializable]
internal sealed class EmptyElement2 : LazyTypeBase
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580375662);
    }

    public override bool Process(ExecutionContext context)
    {
        context.Append(new TextToken2());
        return true;
    }
}

/// <summary>
/// Builds an elliptical arc or sector for a CalloutShape taken from the operation context and adds
/// the resulting path to the current state. The radii are the distances from the center to two
/// radius points. The start and end angles come from points offset from the center by the shape's
/// depth/reach and spread/pitch values.
/// </summary>
internal sealed class ArcSectorBuilder : GuardedOperation
{
    protected override void Execute()
    {
        CalloutShape shape = GetContext() as CalloutShape;
        double radiusX = Geometry.Distance(shape.GetCenter(), shape.GetRadiusPointX());
        double radiusY = Geometry.Distance(shape.GetCenter(), shape.GetRadiusPointY());
        // The bounding box is centered on the shape. For example, center (100,50) with radii 40
        // and 20 gives the rectangle (60,30,80,40).
        System.Drawing.RectangleF rect = new System.Drawing.RectangleF((float)(shape.GetCenter().X - radiusX), (float)(shape.GetCenter().Y - radiusY), (float)(2.0 * radiusX), (float)(2.0 * radiusY));
        System.Drawing.PointF startPoint = new System.Drawing.PointF((float)(shape.GetCenter().X + shape.GetDepth()), (float)(shape.GetCenter().Y + shape.GetReach()));
        System.Drawing.PointF endPoint = new System.Drawing.PointF((float)(shape.GetCenter().X + shape.GetSpread()), (float)(shape.GetCenter().Y + shape.GetPitch()));
        // Atan2 yields radians in (-π, π]. After conversion to degrees, negative results get 360
        // added so every angle lies in [0, 360). For example, -90 becomes 270.
        double startAngle = Math.Atan2(startPoint.Y - shape.GetCenter().Y, startPoint.X - shape.GetCenter().X);
        double endAngle = Math.Atan2(endPoint.Y - shape.GetCenter().Y, endPoint.X - shape.GetCenter().X);
        startAngle = AngleConverter.ToDegrees(startAngle);
        if (startAngle < 0.0)
        {
            startAngle = 360.0 + startAngle;
        }
        endAngle = AngleConverter.ToDegrees(endAngle);
        if (endAngle < 0.0)
        {
            endAngle = 360.0 + endAngle;
        }
        double axisAngleX = Math.Atan2(shape.GetRadiusPointX().Y - shape.GetCenter().Y, shape.GetRadiusPointX().X - shape.GetCenter().X);
        double axisAngleY = Math.Atan2(shape.GetRadiusPointY().Y - shape.GetCenter().Y, shape.GetRadiusPointY().X - shape.GetCenter().X);
        axisAngleX = AngleConverter.ToDegrees(axisAngleX);
        if (axisAngleX < 0.0)
        {
            axisAngleX = 360.0 + axisAngleX;
        }
        axisAngleY = AngleConverter.ToDegrees(axisAngleY);
        if (axisAngleY < 0.0)
        {
            axisAngleY = 360.0 + axisAngleY;
        }
        // Compares integer degrees. When the Y radius point lies exactly 90° before the X radius
        // point, start and end are swapped. For example, with the X axis at 0°, perpendicular
        // becomes -90 + 360 = 270, and a Y axis at 270° triggers the swap.
        int perpendicular = (int)(axisAngleX - 90.0);
        if (perpendicular < 0)
        {
            perpendicular += 360;
        }
        if (perpendicular == (int)axisAngleY)
        {
            double swap = startAngle;
            startAngle = endAngle;
            endAngle = swap;
        }
        // The sweep runs from start to end in the positive direction. For example, start 300 and
        // end 30 give -270, which becomes 90.
        double sweep = endAngle - startAngle;
        if (sweep < 0.0)
        {
            sweep = 360.0 + sweep;
        }
        // The rotation is the angle at the center between the middle of the box's left edge and
        // the X radius point. The start angle is made relative to that frame, and the finished
        // path is rotated back by the same amount around the center.
        float rotation = (float)Geometry.AngleAt(new System.Drawing.PointF(rect.Location.X, rect.Location.Y + rect.Height / 2f), shape.GetCenter(), shape.GetRadiusPointX());
        startAngle -= rotation;
        GraphicsPath2 path = null;
        // The shape's buffer value selects which ShapeGeometry builder creates the path. Only the
        // Clockwise and CounterClockwise values are handled.
        if (shape.GetBuffer() == Canvas2.Clockwise)
        {
            path = ShapeGeometry.CreateRectangleDualEdge(rect, (float)startAngle, (float)sweep);
        }
        else
        {
            if (shape.GetBuffer() == Canvas2.CounterClockwise)
            {
                path = ShapeGeometry.CreateRectangleShape(rect, (float)startAngle, (float)sweep);
            }
        }
        // The path takes the state's fill and stroke paints and a fresh matrix before the rotation
        // is applied to its tree. Only then is it added to the state.
        path.SetFillPaint(GetState().GetFillPaint());
        path.SetStrokePaint(GetState().GetStrokePaint());
        path.SetMatrix(new TransformMatrix4());
        path.GetTree().RotateAt(rotation, shape.GetCenter());
        GetState().AddShape(path);
    }
}

/// <summary>
/// Schedules PendingOperation objects. Each configured key owns its own list, and the Default key
/// goes to a separate buffer queue. Keyed lists are drained oldest-timestamp-first through
/// TryDequeue, and the default queue through Dequeue. Each list is locked individually, never all
/// at once.
/// </summary>
internal sealed class MultiQueue
{
    private readonly TimeSourceBase timeSource;

    /// <summary>
    /// The same lists are reachable by key for Enqueue and through the array for scans. Both are
    /// filled together in the constructor and never change afterwards.
    /// </summary>
    private readonly Dictionary<LookupKey3, UniqueList<PendingOperation>> queuesByKey;

    private readonly UniqueList<PendingOperation>[] queues;

    private readonly BufferQueue<PendingOperation> defaultQueue;

    public MultiQueue(LookupKey3[] keys, TimeSourceBase timeSource)
    {
        this.timeSource = timeSource;
        // Dictionary.Add throws ArgumentException if the keys array repeats a key.
        queuesByKey = new Dictionary<LookupKey3, UniqueList<PendingOperation>>(keys.Length);
        queues = new UniqueList<PendingOperation>[keys.Length];
        for (int i = 0; i < keys.Length; i++)
        {
            UniqueList<PendingOperation> queue = new UniqueList<PendingOperation>();
            queues[i] = queue;
            queuesByKey.Add(keys[i], queue);
        }
        defaultQueue = new BufferQueue<PendingOperation>();
    }

    public void Enqueue(PendingOperation operation, LookupKey3 key)
    {
        // The timestamp is written into completionState before queuing. TryDequeue later compares
        // it, and the smaller value is served first.
        operation.completionState = timeSource.GetTimestamp();
        if (key == LookupKey3.Default)
        {
            lock (defaultQueue)
            {
                defaultQueue.Push(operation);
            }
        }
        else
        {
            // A key that was not passed to the constructor makes the dictionary indexer throw
            // KeyNotFoundException.
            UniqueList<PendingOperation> queue = queuesByKey[key];
            lock (queue)
            {
                queue.AddIfAbsent(operation);
            }
        }
    }

    /// <summary>
    /// Scans only the keyed lists. In each list it walks entries in order, collects canceled ones,
    /// and stops at the first live entry whose AlwaysTrue check passes. Across lists, the smallest
    /// completionState wins. For example, heads stamped 5 and 3 select the 3. On a tie the strict
    /// &lt; keeps the earlier list's entry.
    /// </summary>
    public bool TryDequeue(ValueHolder26<PendingOperation> holder)
    {
        PendingOperation best = null;
        UniqueList<PendingOperation> bestQueue = null;
        // Canceled entries are gathered rather than removed in place, so no list is changed while
        // it is being enumerated.
        List<Pair3<UniqueList<PendingOperation>, PendingOperation>> canceled = new List<Pair3<UniqueList<PendingOperation>, PendingOperation>>();
        foreach (UniqueList<PendingOperation> queue in queues)
        {
            lock (queue)
            {
                foreach (PendingOperation operation in queue)
                {
                    if (operation.IsCanceled())
                    {
                        canceled.Add(new Pair3<UniqueList<PendingOperation>, PendingOperation>(queue, operation));
                    }
                    else if (operation.AlwaysTrue())
                    {
                        if (best == null || operation.completionState < best.completionState)
                        {
                            best = operation;
                            bestQueue = queue;
                        }
                        break;
                    }
                }
            }
        }
        // Canceled entries are removed after the scan, each under its own queue's lock.
        foreach (Pair3<UniqueList<PendingOperation>, PendingOperation> entry in canceled)
        {
            lock (entry.First)
            {
                entry.First.Remove(entry.Second);
            }
        }
        // If another thread took the same operation since the scan, the search is repeated.
        if (best != null)
        {
            lock (bestQueue)
            {
                if (!bestQueue.Contains(best))
                {
                    // The recursive call starts a fresh scan. The holder is written only when an
                    // operation is actually removed.
                    return TryDequeue(holder);
                }
                bestQueue.Remove(best);
            }
            holder.Value = best;
            return true;
        }
        // False means no eligible keyed operation exists. The default queue is never consulted
        // here.
        return false;
    }

    /// <summary>
    /// Reports true if any keyed list holds an entry passing AlwaysTrue, or if the default queue is
    /// non-empty. The unlocked count check only skips empty lists cheaply, and the entries are then
    /// examined under the lock.
    /// </summary>
    public bool HasPendingWork()
    {
        foreach (UniqueList<PendingOperation> queue in queues)
        {
            if (queue.GetCount() != 0)
            {
                lock (queue)
                {
                    foreach (PendingOperation operation in queue)
                    {
                        if (operation.AlwaysTrue())
                        {
                            return true;
                        }
                    }
                }
            }
        }
        if (defaultQueue.GetCount() != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Takes the next item from the default queue under its lock. What happens on an empty queue is
    /// up to BufferQueue.Dequeue.
    /// </summary>
    public PendingOperation Dequeue()
    {
        lock (defaultQueue)
        {
            return defaultQueue.Dequeue();
        }
    }

    /// <summary>
    /// Each list is copied and emptied under its own lock. FinishCanceled is then called on the
    /// copied items after the lock is released, so those calls never run while a queue lock is
    /// held.
    /// </summary>
    public void Clear()
    {
        PendingOperation[] items = null;
        foreach (UniqueList<PendingOperation> queue in queues)
        {
            lock (queue)
            {
                items = queue.ToArray();
                queue.Clear();
            }
            foreach (PendingOperation operation in items)
            {
                operation.FinishCanceled();
            }
        }
        lock (defaultQueue)
        {
            items = defaultQueue.ToArray();
            defaultQueue.Clear();
        }
        foreach (PendingOperation operation in items)
        {
            operation.FinishCanceled();
        }
    }
}

/// <summary>
/// Base for labeled items. The label is fixed at construction because the field is readonly. An
/// implementation of SetLabel therefore cannot change what GetLabel returns here.
/// </summary>
internal abstract class LabeledItem2
{
    private readonly string label;

    public abstract IEventListener GetValue();

    public abstract void SetLabel(string label);

    protected LabeledItem2(string label)
    {
        this.label = label;
    }

    protected string GetLabel()
    {
        string result = label;
        return result;
    }
}

/// <summary>
/// Reads lines from a StreamBase through an 8192-slot buffer. Each byte is widened directly to a
/// char, with no text decoding, so byte 0xE9 becomes U+00E9 and one char always stands for one
/// byte.
/// </summary>
internal sealed class LineReader : IDisposable
{
    private StreamBase stream;

    protected char[] buffer;

    protected int bufferEnd;

    protected int bufferPos;

    /// <summary>
    /// Stream position recorded at construction. ReadLine refills while the stream still sits at
    /// this position.
    /// </summary>
    protected long origin;

    public LineReader(StreamBase stream)
    {
        buffer = new char[8192];
        this.stream = stream;
        origin = stream.Position;
    }

    /// <summary>
    /// Reads up to 8192 bytes, fewer at end of stream. Afterwards bufferPos is 0 and bufferEnd is
    /// the number of bytes read, and a bufferEnd of 0 means nothing was available.
    /// </summary>
    private void FillBuffer()
    {
        int count = 0;
        int value = -1;
        while (count < 8192 && (value = stream.ReadByte()) != -1)
        {
            buffer[count] = (char)value;
            count++;
        }
        bufferPos = 0;
        bufferEnd = count;
    }

    public string ReadLine()
    {
        // A refill happens when every buffered char has been consumed, or when the stream has not
        // moved from the recorded origin, as on the first call.
        bool refill = bufferPos == bufferEnd || origin == stream.Position;
        if (refill)
        {
            FillBuffer();
        }
        // Null is the end-of-input signal, returned when a refill produced no bytes.
        bool empty = bufferEnd == 0;
        string result;
        if (empty)
        {
            result = null;
        }
        else
        {
            StringBuilder stringBuilder = new StringBuilder();
            int index;
            // Returned lines keep their terminator. For example, a buffer "ab\r\ncd" yields
            // "ab\r\n" with bufferPos set to 4, and the next call yields "cd".
            for (index = bufferPos; index < bufferEnd; index++)
            {
                stringBuilder.Append(buffer[index]);
                // The look-ahead tests against bufferEnd, so only chars from the current fill are
                // read.
                bool crLf = (buffer[index] == '\r' && index + 1 < bufferEnd && buffer[index + 1] == '\n');
                if (crLf)
                {
                    index++;
                    stringBuilder.Append(buffer[index]);
                    bufferPos = index + 1;
                    break;
                }
                // A CR not followed by LF within this fill ends the line, and so does a bare LF.
                bool lineEnd = (buffer[index] == '\r' && (index + 1 >= bufferEnd || buffer[index + 1] != '\n')) || buffer[index] == '\n';
                if (lineEnd)
                {
                    bufferPos = index + 1;
                    break;
                }
            }
            // No terminator was found before bufferEnd, so the rest of the buffer is marked
            // consumed.
            bool exhausted = index == bufferEnd;
            if (exhausted)
            {
                bufferPos = bufferEnd;
            }
            string value = stringBuilder.ToString();
            result = value;
        }
        return result;
    }

    /// <summary>
    /// Zeroes the buffer's chars, moves the read position to 0 and sets the origin to 0. The stream
    /// itself is not touched.
    /// </summary>
    public void Reset()
    {
        ClearBuffer();
        bufferPos = 0;
        origin = 0L;
    }

    /// <summary>
    /// Moves the stream back over the unread buffered bytes plus count more. For example, bufferEnd
    /// 100, bufferPos 40 and count 2 move it back 62 bytes. The buffer indices stay unchanged.
    /// </summary>
    protected internal void Rewind(int count)
    {
        stream.Position = stream.Position - (bufferEnd - bufferPos + count);
    }

    /// <summary>
    /// Dispose only resets the buffer state and does not close the stream.
    /// </summary>
    public void Dispose()
    {
        Reset();
    }

    private void ClearBuffer()
    {
        Array.Clear(buffer, 0, buffer.Length);
    }
}

/// <summary>
/// Resolves font-size style values. Percentages are turned into absolute lengths, and two special
/// values step the inherited size up or down on a 1.2 ratio scale.
/// </summary>
internal sealed class ScaleResolver : ElementBase9.ElementConverter
{
    /// <summary>
    /// A WeightedValue is scaled by the computed value for FontSizeKey. For example, a slot of
    /// 12000 at 150% gives 12000 × 150 / 100 = 18000. Any other value is returned from the base
    /// with its text set.
    /// </summary>
    public override Value2 ResolveTarget(ParseContext context, string text, TreeNodeBase node)
    {
        Value2 value = base.ResolveTarget(context, text, node);
        value.SetText(text);
        bool isWeighted = value is WeightedValue;
        if (isWeighted)
        {
            value = Defaults.CreateLength(((ITimingValues)context.GetComputedValue(FontSizeKey).GetContent()).GetSlot() * ((WeightedValue)value).WeightPercent() / 100.0);
        }
        return value;
    }

    public override Value2 ApplyResult(Value2 value, ParseContext context, TreeNodeBase node)
    {
        // Values whose GetCount is 71 or 132 are resolved against an inherited size. 71 multiplies
        // by 1.2 and 132 divides by it, and everything else goes to the base.
        bool relative = value.GetCount() == 71 || value.GetCount() == 132;
        Value2 result;
        if (relative)
        {
            Value2 inherited = null;
            // Walks outward through the ancestors and stops at the first specified value whose
            // text is not a registered keyword. If none qualifies, the value from the outermost
            // ancestor stays in place. Only a null result falls back to this context's computed
            // value.
            for (ParseContext parent = context.GetParent(); parent != null; parent = parent.GetParent())
            {
                inherited = parent.GetSpecifiedValue(FontSizeKey);
                bool found = inherited != null && FindKeyword(inherited.GetText()) == null;
                if (found)
                {
                    break;
                }
            }
            bool missing = inherited == null;
            if (missing)
            {
                inherited = context.GetComputedValue(FontSizeKey);
            }
            // The inherited size is first snapped to the nearest scale step. For example, 14000
            // snaps to 14400, and 71 then gives round(14400 × 1.2) = 17280.
            int size = RoundToScaleStep(((ITimingValues)inherited.GetContent()).GetSlot());
            bool larger = value.GetCount() == 71;
            if (larger)
            {
                result = Defaults.CreateLength(Math.Round((double)size * 1.2));
            }
            else
            {
                result = Defaults.CreateLength(Math.Round((double)size / 1.2));
            }
        }
        else
        {
            result = base.ApplyResult(value, context, node);
        }
        return result;
    }

    /// <summary>
    /// Builds the ladder 12000 × 1.2^n, descending by 1/1.2 for sizes below 12000, until the next
    /// rung passes the size. It then returns the closer of the two rungs, with ties going to the
    /// earlier one. For example, 9000 steps to 10000 then 8333, and 8333 is closer.
    /// </summary>
    private static int RoundToScaleStep(int size)
    {
        double factor = 1.2;
        int step = 12000;
        bool smaller = size < 12000;
        if (smaller)
        {
            factor = 1.0 / 1.2;
        }
        int nextStep = (int)Math.Round((double)step * factor);
        while ((factor < 1.0 && nextStep > size) || (factor > 1.0 && nextStep < size))
        {
            step = nextStep;
            nextStep = (int)Math.Round((double)step * factor);
        }
        bool closer = Math.Abs(step - size) <= Math.Abs(size - nextStep);
        int result;
        if (closer)
        {
            result = step;
        }
        else
        {
            result = nextStep;
        }
        return result;
    }
}

internal sealed partial class GradientFill2 : LayoutItem2
{
    /// <summary>
    /// The four directional styles take their angle from the box shape. Diagonal is used for any
    /// numeric angle.
    /// </summary>
    private enum GradientStyle
    {
        LeftToRight,
        RightToLeft,
        TopToBottom,
        BottomToTop,
        Diagonal
    }

    /// <summary>
    /// One color stop with an optional position as a 0–1 fraction. Equality compares both position
    /// and color, and a missing position equals only another missing position.
    /// </summary>
    private sealed class GradientStop : IEquatable<GradientFill2.GradientStop>
    {
        private Color color;

        private float? position;

        public Color GetColor()
        {
            Color result = color;
            return result;
        }

        public void SetColor(Color value)
        {
            color = value;
        }

        public float? GetPosition()
        {
            float? result = position;
            return result;
        }

        public void SetPosition(float? value)
        {
            position = value;
        }

        /// <summary>
        /// Combines the same two fields that Equals compares, so equal stops hash equally.
        /// </summary>
        public override int GetHashCode()
        {
            return (391 + GetPosition().GetHashCode()) * 23 + GetColor().GetHashCode();
        }

        public bool Equals(GradientFill2.GradientStop other)
        {
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            if (GetPosition().Equals(other.GetPosition()))
            {
                return GetColor().Equals(other.GetColor());
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            bool isNull = obj == null;
            bool result;
            if (isNull)
            {
                result = false;
            }
            else
            {
                result = Equals(obj as GradientFill2.GradientStop);
            }
            return result;
        }
    }

    private GradientFill2.GradientStyle style;

    private float angle;

    private List<GradientFill2.GradientStop> stops;

    private IGraphicsContext graphics;

    /// <summary>
    /// The first value is either a numeric angle or a keyword, and every later value is a stop list
    /// of a color and an optional percentage. The initial stop capacity assumes at least one value.
    /// </summary>
    public GradientFill2(IGraphicsContext graphics, CssValue3[] values)
        : base(FillKind.Default)
    {
        this.graphics = graphics;
        CssPrimitiveValue angleValue = (CssPrimitiveValue)values[0];
        // Type 21 takes the keyword path. Type 11 is used as is, type 12 is converted with × 180 /
        // π (π → 180), and type 13 is scaled by 0.9 (100 → 90). Any other numeric type leaves the
        // angle at 0 but still selects Diagonal.
        if (angleValue.PrimitiveType != 21)
        {
            switch (angleValue.PrimitiveType)
            {
                case 11:
                    angle = (float)angleValue.GetFloatValue(11);
                    break;
                case 12:
                    angle = (float)(angleValue.GetFloatValue(12) * 180.0 / 3.1415926535897931);
                    break;
                case 13:
                    angle = (float)(angleValue.GetFloatValue(13) * 0.9);
                    break;
                default:
                    break;
            }
            style = GradientFill2.GradientStyle.Diagonal;
        }
        else
        {
            // The keyword is trimmed and upper-cased before comparison. A keyword that matches
            // none of the four leaves style at its default first member, LeftToRight.
            string keyword = angleValue.GetStringValue().Trim().ToUpperInvariant();
            if (keyword == StringDecoder2.GetString(1580288896))
            {
                style = GradientFill2.GradientStyle.LeftToRight;
            }
            else if (keyword == StringDecoder2.GetString(1580288918))
            {
                style = GradientFill2.GradientStyle.RightToLeft;
            }
            else if (keyword == StringDecoder2.GetString(1580288935))
            {
                style = GradientFill2.GradientStyle.TopToBottom;
            }
            else if (keyword == StringDecoder2.GetString(1580288950))
            {
                style = GradientFill2.GradientStyle.BottomToTop;
            }
        }
        stops = new List<GradientFill2.GradientStop>(values.Length - 1);
        for (int i = 1; i < values.Length; i++)
        {
            CssValueList stopValues = (CssValueList)values[i];
            GradientFill2.GradientStop stop = new GradientFill2.GradientStop();
            try
            {
                // If reading the color throws for any reason, the stop falls back to opaque white.
                stop.SetColor(((CssPrimitiveValue)stopValues[0]).GetRGBColorValue().ToColor());
            }
            catch (Exception)
            {
                stop.SetColor(Color.White);
            }
            // A position is kept only when the stop has exactly two parts and the second is type
            // 2. It is divided by 100, so 25 becomes 0.25.
            bool hasPosition = stopValues.Length == 2 && ((CssPrimitiveValue)stopValues[1]).PrimitiveType == 2;
            if (hasPosition)
            {
                stop.SetPosition(new float?((float)((CssPrimitiveValue)stopValues[1]).GetFloatValue(2) / 100f));
            }
            stops.Add(stop);
        }
    }

    /// <summary>
    /// For Diagonal the stored angle is shifted by -90. The keyword styles use the box diagonal
    /// atan(h/w) in degrees. For example, for a 200×100 box the diagonal is about 26.57, giving
    /// LeftToRight -116.57, RightToLeft -63.43, TopToBottom 116.57 and BottomToTop 63.43.
    /// </summary>
    private float GetAngle(RectangleF bounds)
    {
        bool isDiagonal = style == GradientFill2.GradientStyle.Diagonal;
        float result;
        if (isDiagonal)
        {
            result = angle - 90f;
        }
        else
        {
            float diagonal = (float)(Math.Atan((double)(bounds.Height / bounds.Width)) * 180.0 / 3.1415926535897931);
            switch (style)
            {
                case GradientFill2.GradientStyle.LeftToRight:
                    result = -(diagonal + 90f);
                    break;
                case GradientFill2.GradientStyle.RightToLeft:
                    result = -(90f - diagonal);
                    break;
                case GradientFill2.GradientStyle.TopToBottom:
                    result = diagonal + 90f;
                    break;
                case GradientFill2.GradientStyle.BottomToTop:
                    result = 90f - diagonal;
                    break;
                default:
                    result = 0f;
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// Works on copies, so the stored stops keep their missing positions for later calls, Clone and
    /// Equals. At least one stop is required, because resolved[0] is read unconditionally.
    /// </summary>
    private IColorSetting[] BuildStops()
    {
        List<IColorSetting> list = new List<IColorSetting>(stops.Count);
        List<GradientFill2.GradientStop> resolved = new List<GradientFill2.GradientStop>(stops.Count);
        foreach (GradientFill2.GradientStop stop in stops)
        {
            GradientFill2.GradientStop copy = new GradientFill2.GradientStop();
            copy.SetColor(stop.GetColor());
            copy.SetPosition(stop.GetPosition());
            resolved.Add(copy);
        }
        // A missing first position becomes 0 and a missing last position becomes 1. With a single
        // stop, it gets 0 and then already counts as having a position.
        bool firstMissing = !resolved[0].GetPosition().HasValue;
        if (firstMissing)
        {
            resolved[0].SetPosition(0f);
        }
        bool lastMissing = !resolved[stops.Count - 1].GetPosition().HasValue;
        if (lastMissing)
        {
            resolved[stops.Count - 1].SetPosition(1f);
        }
        // Each run of missing interior positions is spread evenly between its known neighbors. For
        // example, [0, ?, ?, 0.9] counts a gap of 2 with step 0.9 / 3 = 0.3, giving 0.3 and 0.6.
        // Later indices in the run are then already filled and skipped.
        for (int i = 1; i < stops.Count - 1; i++)
        {
            bool missing = !resolved[i].GetPosition().HasValue;
            if (missing)
            {
                float previous = resolved[i - 1].GetPosition().Value;
                float next = 0f;
                int gapCount = 1;
                for (int index = i + 1; index < stops.Count; index++)
                {
                    bool known = resolved[index].GetPosition().HasValue;
                    if (known)
                    {
                        next = resolved[index].GetPosition().Value;
                        break;
                    }
                    gapCount++;
                }
                float step = (next - previous) / (float)(gapCount + 1);
                for (int index = i; index < i + gapCount; index++)
                {
                    resolved[index].SetPosition(previous + step * (float)(index - i + 1));
                }
            }
        }
        // If the first or last resolved position is not exactly 0 or 1, a transparent white stop
        // is added at that end so the stop list covers 0 through 1.
        bool startsLate = resolved[0].GetPosition().Value != 0f;
        if (startsLate)
        {
            GradientFill2.GradientStop item = new GradientFill2.GradientStop();
            item.SetColor(Color.FromArgb(0, 255, 255, 255));
            item.SetPosition(0f);
            resolved.Insert(0, item);
        }
        bool endsEarly = resolved[resolved.Count - 1].GetPosition().Value != 1f;
        if (endsEarly)
        {
            GradientFill2.GradientStop item = new GradientFill2.GradientStop();
            item.SetColor(Color.FromArgb(0, 255, 255, 255));
            item.SetPosition(1f);
            resolved.Add(item);
        }
        foreach (GradientFill2.GradientStop stop in resolved)
        {
            // Each stop becomes a setting from the graphics context, created with its color and
            // resolved position.
            list.Add(graphics.CreatePen(stop.GetColor(), stop.GetPosition().Value));
        }
        return list.ToArray();
    }

    /// <summary>
    /// Stops and the angle are recomputed from the stored state on every call, using the given
    /// bounds.
    /// </summary>
    public override IPaint Arrange(RectangleF bounds)
    {
        return graphics.CreateGradientBrush(bounds, GetAngle(bounds), true, BuildStops(), TileMode.Tile);
    }

    /// <summary>
    /// Copies style and angle, and gives the clone its own new stop objects, so later changes to
    /// one fill's stops do not affect the other's.
    /// </summary>
    public override LayoutItem2 Clone()
    {
        GradientFill2 clone = new GradientFill2();
        clone.style = style;
        clone.angle = angle;
        clone.stops = stops.Select(stop =>
        {
            GradientFill2.GradientStop copy = new GradientFill2.GradientStop();
            copy.SetColor(stop.GetColor());
            copy.SetPosition(stop.GetPosition());
            return copy;
        }).ToList();
        return clone;
    }

    /// <summary>
    /// Mixes the base hash, style, angle and the sequence hash of the stops with the factor 23.
    /// </summary>
    public override int GetHashCode()
    {
        return ((base.GetHashCode() * 23 + (int)style) * 23 + angle.GetHashCode()) * 23 + HashCombiner2.GetSequenceHash<GradientFill2.GradientStop>(stops);
    }

    /// <summary>
    /// Fills count as equal only if they share a parent, style, an angle within 0.0001, and stops
    /// that are equal position by position. The cast assumes that an item with the same parent is a
    /// GradientFill2.
    /// </summary>
    public override bool Equals(LayoutItem2 other)
    {
        bool result;
        if (other == null)
        {
            result = false;
        }
        else
        {
            if (this == other)
            {
                result = true;
            }
            else
            {
                if (GetParent() != other.GetParent())
                {
                    result = false;
                }
                else
                {
                    GradientFill2 fill = (GradientFill2)other;
                    if (style.Equals(fill.style))
                    {
                        if (Math.Abs(angle - fill.angle) < 0.0001f)
                        {
                            result = stops.SequenceEqual(fill.stops);
                            return result;
                        }
                    }
                    result = false;
                }
            }
        }
        return result;
    }
}

/// <summary>
/// Descriptor for a non-inherited Channel property with initial value Standard2. The static
/// registry maps one decoded keyword to Alternate and is shared by all instances.
/// </summary>
internal sealed class ChannelDescriptor : ResolverBase4
{
    private static readonly Registry2<CssValue3> keywords;

    static ChannelDescriptor()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Alternate);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378227);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Channel;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}

/// <summary>
/// Descriptor for an inherited Track property. Three decoded keywords map to Primary, Secondary and
/// Tertiary, and the initial value is Primary.
/// </summary>
internal sealed class TrackDescriptor : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    static TrackDescriptor()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580679383), ValueCatalog.Palette.Primary);
        keywords.Add(StringDecoder2.GetString(1580726406), ValueCatalog.Palette.Secondary);
        keywords.Add(StringDecoder2.GetString(1580409074), ValueCatalog.Palette.Tertiary);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580381569);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Track;
    }

    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Primary;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}

/// <summary>
/// Descriptor for a non-inherited Layer property. Its single keyword maps to Fallback, which is
/// also the initial value.
/// </summary>
internal sealed class LayerDescriptor : IdentifierValueParserBase
{
    private static Registry2<CssValue3> keywords;

    static LayerDescriptor()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.Fallback);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580669385);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Layer;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Fallback;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
