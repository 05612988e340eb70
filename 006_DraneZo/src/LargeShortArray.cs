internal sealed partial class LargeShortArray : DisposableBase4, IShortIndexer, IBufferStream {
    private readonly long length;
    private readonly IntRect bounds;
    private readonly short fillValue;
    private IShortIndexer buffer;
    /// <summary>
    /// The bounds are normalized before measuring. The product is taken in long so that large areas
    /// do not overflow int; for example, 50000 × 50000 = 2,500,000,000, which is above
    /// int.MaxValue.
    /// </summary>
    public LargeShortArray(IntRect bounds, short fillValue) {
        bounds.Normalize();
        length = (long)bounds.GetWidth() * (long)bounds.GetHeight();
        this.bounds = bounds;
        this.fillValue = fillValue;
        Allocate();
    }
    /// <summary>
    /// Builds a plain linear array with no geometry attached; GetBounds returns an empty rectangle.
    /// </summary>
    public LargeShortArray(long length, short fillValue) {
        this.length = length;
        bounds = IntRect.CreateEmpty();
        this.fillValue = fillValue;
        Allocate();
    }
    internal IntRect GetBounds() {
        return bounds;
    }
    public int ItemCount() {
        return buffer.ItemCount();
    }
    public long LongItemCount() {
        return buffer.LongItemCount();
    }
    public short this[int index] {
        get {
            return buffer[index];
        }
        set {
            buffer[index] = value;
        }
    }
    public short this[long index] {
        get {
            return buffer[index];
        }
        set {
            buffer[index] = value;
        }
    }
    internal IShortIndexer GetStorage() {
        return buffer;
    }
    /// <summary>
    /// Returns whatever ShortBuffer.GetBuffer gives when the storage is a ShortBuffer, and null for
    /// any other indexer type.
    /// </summary>
    internal short[] ToArray() {
        ShortBuffer shortBuffer = buffer as ShortBuffer;
        if (shortBuffer == null) {
            return null;
        }
        return shortBuffer.GetBuffer();
    }
    /// <summary>
    /// Wraps the raw array in a ShortBuffer and hands off to the IShortIndexer overload. A null
    /// array is passed on as null.
    /// </summary>
    public static void Copy(short[] source, long sourceIndex, IShortIndexer destination, long destinationIndex, long count) {
        Copy((IShortIndexer)(source != null ? new ShortBuffer(source) : null), sourceIndex, destination, destinationIndex, count);
    }
    public static void Copy(IShortIndexer source, long sourceIndex, short[] destination, long destinationIndex, long count) {
        Copy(source, sourceIndex, (IShortIndexer)(destination != null ? new ShortBuffer(destination) : null), destinationIndex, count);
    }
    /// <summary>
    /// The buffer is disposed and then cleared, so any indexer or count call after disposal throws
    /// a NullReferenceException.
    /// </summary>
    protected override void OnDisposing() {
        StreamHelper.DisposeIfDisposable(buffer);
        buffer = null;
        base.OnDisposing();
    }
    /// <summary>
    /// A negative length is reported as an overflow before any allocation happens.
    /// </summary>
    private void Allocate() {
        if (length < 0L) {
            throw new System.OverflowException();
        }
        IShortIndexer storage = new ShortBuffer(new short[length]);
        // The fill loop is skipped when fillValue is 0, because a new short array already starts
        // zeroed.
        if (fillValue != 0) {
            for (int i = 0; i < length; i++) {
                storage[i] = fillValue;
            }
        }
        buffer = storage;
    }
}
