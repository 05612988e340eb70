using System;

/// <summary>
/// Holds metric entries followed by extra delta values.
/// </summary>
internal sealed class SlotTable3
{
    /// <summary>
    /// The entries
    /// </summary>
    internal CoordinatePair4[] Entries;

    /// <summary>
    /// The deltas
    /// </summary>
    internal short[] Deltas;

    /// <summary>
    /// The position
    /// </summary>
    private ushort position;

    internal SlotTable3(BinaryStreamReader reader, int startIndex, int endIndex)
    {
        // The first startIndex records are full entries; the remaining endIndex - startIndex slots
        // carry only a delta each. If endIndex is less than startIndex the array size is negative
        // and construction throws.
        this.Entries = new CoordinatePair4[startIndex];
        for (int i = 0; i < this.Entries.Length; i++)
        {
            this.Entries[i] = new CoordinatePair4(reader);
        }

        int num = endIndex - startIndex;
        this.Deltas = new short[num];
        for (int j = 0; j < this.Deltas.Length; j++)
        {
            this.Deltas[j] = reader.ReadInt16();
        }

        // The position is the index of the last full entry, or zero when there are none.
        this.SetPosition(startIndex > 0 ? this.Entries[startIndex - 1].Index : (ushort)0);
    }

    /// <summary>
    /// Gets the position.
    /// </summary>
    /// <returns>UInt16.</returns>
    internal ushort GetPosition()
    {
        return this.position;
    }

    /// <summary>
    /// Sets the position.
    /// </summary>
    /// <param name="value">The value.</param>
    private void SetPosition(ushort value)
    {
        this.position = value;
    }

    /// <summary>
    /// Gets the entry at the specified index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <returns>The entry.</returns>
    internal CoordinatePair4 GetEntry(int index)
    {
        short lsb = 0;
        if (index < this.Entries.Length)
        {
            return this.Entries[index];
        }

        // Past the full entries, every slot reuses the index of the last full entry. With no full
        // entries this line throws.
        CoordinatePair4 lastEntry = this.Entries[this.Entries.Length - 1];
        // Indexes beyond both arrays still get the last entry's index, with a delta of zero.
        if (index - this.Entries.Length < this.Deltas.Length)
        {
            lsb = this.Deltas[index - this.Entries.Length];
        }

        return new CoordinatePair4(lastEntry.Index, lsb);
    }
}
