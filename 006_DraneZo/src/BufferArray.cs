/*
 * Owns a byte buffer of fixed length, pre-filled with a chosen byte, and forwards indexing, length
 * and stream reads and writes to it. The length is either given directly or taken as width times
 * height from a validated BufferSource. The static CopyRange overloads unwrap both sides to their
 * backing buffers and copy with Array.Copy. Disposing releases the backing buffer and drops it, so
 * no member should be used afterwards.
 */
using System;
using System.IO;

internal sealed class BufferArray : DisposableBase, IBinaryBuffer, IIndexedCollection2
{
    private readonly long length;

    private readonly BufferSource source;

    private readonly byte fillValue;

    private IBinaryBuffer buffer;

    public BufferArray(BufferSource a, byte b)
    {
        a.Validate();
        // Both factors are widened to long before multiplying, so a 70000 by 70000 source gives
        // 4900000000 instead of wrapping around in int.
        this.length = (long)a.GetWidth() * (long)a.GetHeight();
        this.source = a;
        this.fillValue = b;
        this.Allocate();
    }

    public BufferArray(long a, byte b)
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

    public byte this[int a]
    {
        get {
            return this.buffer[a];
        }

        set {
            this.buffer[a] = value;
        }
    }

    public byte this[long a]
    {
        get {
            return this.buffer[a];
        }

        set {
            this.buffer[a] = value;
        }
    }

    internal IBinaryBuffer GetBacking()
    {
        return this.buffer;
    }

    /// <summary>
    /// Returns null when the backing store is not a ByteBuffer4, so callers must handle a missing
    /// array.
    /// </summary>
    internal byte[] GetBytes()
    {
        ByteBuffer4 a = this.buffer as ByteBuffer4;
        if (a == null) {
            return null;
        }

        return a.GetBuffer();
    }

    public static void CopyRange(IBinaryBuffer a, long b, IBinaryBuffer c, long d, long e)
    {
        if (a == null) {
            throw new ArgumentNullException(StringTable5.Lookup(-844909312));
        }

        if (c == null) {
            throw new ArgumentNullException(StringTable5.Lookup(-844909291));
        }

        // A BufferArray passed as either side is replaced by its inner buffer, so a copy between
        // two BufferArray instances becomes an array-to-array copy.
        if (a is BufferArray) {
            a = ((BufferArray)a).buffer;
        }

        if (c is BufferArray) {
            c = ((BufferArray)c).buffer;
        }

        if (a is ByteBuffer4 && c is ByteBuffer4) {
            Array.Copy(((ByteBuffer4)a).GetBuffer(), b, ((ByteBuffer4)c).GetBuffer(), d, e);
            return;
        }

        // Only pairs where both sides are ByteBuffer4 after unwrapping are supported; any other
        // combination throws.
        throw new NotImplementedException();
    }

    public static void CopyRange(byte[] a, long b, IBinaryBuffer c, long d, long e)
    {
        // A null array stays null, so the null check in the main overload still throws
        // ArgumentNullException.
        CopyRange(a != null ? new ByteBuffer4(a) : null, b, c, d, e);
    }

    public static void CopyRange(IBinaryBuffer a, long b, byte[] c, long d, long e)
    {
        CopyRange(a, b, c != null ? new ByteBuffer4(c) : null, d, e);
    }

    public void Write(Stream a)
    {
        this.WriteRange(a, 0L, (long)this.Length());
    }

    public void WriteRange(Stream a, long b, long c)
    {
        this.buffer.WriteRange(a, b, c);
    }

    public int ReadRange(Stream a, long b, long c)
    {
        return this.buffer.ReadRange(a, b, c);
    }

    public void Resize(int a)
    {
        // Nothing happens when the size is unchanged; any other size casts the backing store to
        // ByteBuffer4, which throws if it is another kind of buffer.
        if (a == this.Length()) {
            return;
        }

        ((ByteBuffer4)this.buffer).Truncate(a);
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

        // A new array is already all zeros, so the fill loop runs only for a nonzero fill byte;
        // with fill 0xFF and length 12, all twelve bytes are set.
        IBinaryBuffer a = new ByteBuffer4(new byte[this.length]);
        if (!object.Equals(this.fillValue, (byte)0)) {
            for (int b = 0; b < this.length; b++) {
                a[b] = this.fillValue;
            }
        }

        this.buffer = a;
    }
}
