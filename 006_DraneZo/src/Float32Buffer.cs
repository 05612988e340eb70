[JsName("Float32Array")]
[Exposed]
internal sealed partial class Float32Buffer : TypedArrayBase<float>
{
    /// <summary>
    /// A float is 4 bytes wide, so the indexer moves 4 bytes per index.
    /// </summary>
    static Float32Buffer()
    {
        elementSize = 4;
    }

    [System.Runtime.CompilerServices.IndexerName("gfdn")]
    public override float this[int index]
    {
        get
        {
            MemoryBuffer buffer = this.dnqh();

            int offset = this.dnqj();

            int position = index;

            // The byte position is the view's start offset plus index times 4; index 3 at offset 8
            // reads from byte 20.
            float value = MemoryBuffer.atqg(buffer, offset + (position * elementSize));

            return value;
        }

        set
        {
            MemoryBuffer.atqa(this.dnqh(), this.dnqj() + (index * elementSize), value);
        }
    }
}
