/*
 * Owns a float buffer of fixed length, pre-filled with a chosen value, and forwards indexing and
 * length to it. The length is either given or taken as width times height from a validated
 * BufferSource. The static CopyRange overloads unwrap both sides to their backing buffers and copy
 * with Array.Copy. Disposing releases and drops the backing buffer.
 */
using System;

internal sealed class FilledSingleBuffer : DisposableBase, IFloatSequence, IIndexedCollection2
{
    private readonly long length;

    private readonly BufferSource source;

    private readonly float fillValue;

    private IFloatSequence buffer;

    public FilledSingleBuffer(BufferSource a, float b)
    {
        a.Validate();
        // Widening both factors to long keeps large sources from wrapping around in int
        // multiplication.
        this.length = (long)a.GetWidth() * (long)a.GetHeight();
        this.source = a;
        this.fillValue = b;
        this.Allocate();
    }

    public FilledSingleBuffer(long a, float b)
    {
        this.length = a;
        this.source = BufferSource.CreateEmpty();
        this.fillValue = b;
        this.Allocate();
    }

    internal BufferSource GetSource()
    {
        return this.source;
    }

    public int Length()
    {
        return this.buffer.Length();
    }

    public long LongLength()
    {
        return this.buffer.LongLength();
    }

    public float this[int a]
    {
        get {
            return this.buffer[a];
        }

        set {
            this.buffer[a] = value;
        }
    }

    public float this[long a]
    {
        get {
            return this.buffer[a];
        }

        set {
            this.buffer[a] = value;
        }
    }

    internal IFloatSequence GetBacking()
    {
        return this.buffer;
    }

    /// <summary>
    /// Returns null when the backing store is not a FloatBuffer.
    /// </summary>
    internal float[] GetFloats()
    {
        FloatBuffer a = this.buffer as FloatBuffer;
        if (a == null) {
            return null;
        }

        return a.GetItems();
    }

    public static void CopyRange(IFloatSequence a, long b, IFloatSequence c, long d, long e)
    {
        if (a == null) {
            throw new ArgumentNullException(StringTable5.Lookup(-844909286));
        }

        if (c == null) {
            throw new ArgumentNullException(StringTable5.Lookup(-844909265));
        }

        // A FilledSingleBuffer on either side is replaced by its inner buffer before the type
        // check.
        if (a is FilledSingleBuffer) {
            a = ((FilledSingleBuffer)a).buffer;
        }

        if (c is FilledSingleBuffer) {
            c = ((FilledSingleBuffer)c).buffer;
        }

        if (a is FloatBuffer && c is FloatBuffer) {
            Array.Copy(((FloatBuffer)a).GetItems(), b, ((FloatBuffer)c).GetItems(), d, e);
            return;
        }

        // Copies work only when both sides end up as FloatBuffer; any other pairing throws.
        throw new NotImplementedException();
    }

    public static void CopyRange(float[] a, long b, IFloatSequence c, long d, long e)
    {
        // A null array is passed on as null, so the main overload's null check still throws.
        CopyRange(a != null ? new FloatBuffer(a) : null, b, c, d, e);
    }

    public static void CopyRange(IFloatSequence a, long b, float[] c, long d, long e)
    {
        CopyRange(a, b, c != null ? new FloatBuffer(c) : null, d, e);
    }

    protected override void DisposeManaged()
    {
        ResourceReleaser.Release(this.buffer);
        this.buffer = null;
        base.DisposeManaged();
    }

    private void Allocate()
    {
        if (this.length < 0L) {
            throw new OverflowException();
        }

        IFloatSequence a = new FloatBuffer(new float[this.length]);
        // New float arrays start at 0, so filling is skipped for 0; a fill of NaN does not equal 0
        // and is written to every element.
        if (!object.Equals(this.fillValue, 0f)) {
            for (int b = 0; b < this.length; b++) {
                a[b] = this.fillValue;
            }
        }

        this.buffer = a;
    }
}
