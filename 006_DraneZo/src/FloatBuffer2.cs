/// <summary>
/// Wraps a caller-supplied float array without copying it, offering int and long indexers (only the
/// int one writable), lengths and direct access through GetValues.
/// </summary>
internal sealed class FloatBuffer2 : DisposableBase4, IIndexedFloatList, IBufferStream
{
    [System.Runtime.CompilerServices.SpecialName]
    public int Length()
    {
        int result = values.Length;
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public long LongLength()
    {
        long result = values.Length;
        return result;
    }

    [System.Runtime.CompilerServices.IndexerName("hrfx")]
    public float this[int index] { get => values[index]; set => values[index] = value; }

    [System.Runtime.CompilerServices.IndexerName("hrfx")]
    public float this[long index] { get => values[index]; }

    private float[] values;

    public FloatBuffer2(float[] source)
    {
        if ((source == null))
        {
            throw new System.ArgumentNullException("source");
        }

        values = source;
    }

    internal float[] GetValues()
    {
        float[] result = values;
        return result;
    }

    public void Resize(int newSize)
    {
        if ((newSize == values.Length))
        {
            return;
        }

        // Array.Resize allocates a new array, so references taken earlier from the constructor
        // argument or GetValues no longer see later writes.
        System.Array.Resize(ref values, newSize);
    }

    protected override void OnDisposing()
    {
        // Members that read values throw once the array is released here.
        values = null;
        base.OnDisposing();
    }
}
