/*
 * Record deserialized from a BinaryInput. It first passes the inherited ezhz value to input.fanu,
 * then reads a glyph and a size as UInt16 values. Then it reads size minus one further values,
 * which GetValues returns as a copied array.
 */
#nullable enable

internal sealed class StreamSegment2 : RecordBase2
{
    private Glyph glyph;
    private global::System.UInt16 size;
    private global::System.Collections.Generic.List<global::System.UInt16> values = new global::System.Collections.Generic.List<global::System.UInt16>();

    internal StreamSegment2(
        global::System.Int64 offset,
        global::System.Int64 length)
        :base(offset, length)
    {
    }

    public int GetSize()
    {
        var self = this;
        return self.size;
    }
    public global::System.UInt16[] GetValues()
    {
        var self = this;
        return self.values.ToArray();
    }
    public Glyph GetRecord()
    {
        var self = this;
        return self.glyph;
    }
    internal override void Deserialize(BinaryInput input)
    {
        input.fanu(this.ezhz);
        this.glyph = new Version2(input.faol());
        this.size = input.faol();
        // The UInt16 size is promoted to int, so size 4 reads 3 values and size 0 or 1 reads none.
        for (global::System.Int32 i = 0; i < this.size - 1; i++)
        {
            this.values.Add(input.faol());
        }
    }
}
