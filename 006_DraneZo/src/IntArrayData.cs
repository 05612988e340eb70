using System;

/// <summary>
/// Holds six integer values written after a keyword.
/// </summary>
internal sealed class IntArrayData : CountSource2
{
    /// <summary>
    /// The stored values.
    /// </summary>
    private readonly int[] ratioNumbers;

    /// <summary>
    /// Initializes a new instance of the <see cref="IntArrayData"/> class.
    /// </summary>
    /// <param name="ratioNumbers">Six integer values.</param>
    public IntArrayData(int[] ratioNumbers)
        : base(0, NodeKind9.RatioNumbers)
    {
        // Exactly six values are required. A null array or any other length throws here, so every
        // instance writes six numbers.
        if (ratioNumbers == null || ratioNumbers.Length != 6)
            throw new System.ArgumentException("Ratio numbers must have exactly 6 values.", StringTable5.Lookup(-843646749));
        // Copied so later edits to the caller's array cannot change the stored values.
        this.ratioNumbers = (int[])ratioNumbers.Clone();
    }

    /// <summary>
    /// Writes the content.
    /// </summary>
    /// <param name="writer">The stream writer.</param>
    internal override void WriteContent(DocumentPrinter writer)
    {
        writer.AppendPrefixed(@"/RatioNumbers");
        foreach (var match in this.ratioNumbers)
        {
            // Each value is written after the keyword, with the same separator text before every
            // value.
            writer.AppendText(StringTable5.Lookup(-844756260)).AppendInt(match);
        }
    }

    /// <summary>
    /// Creates a copy holding the same values.
    /// </summary>
    /// <returns>Cloned object.</returns>
    internal override Node2 Clone()
    {
        // The constructor clones again, so the copy shares no array with this instance.
        return new IntArrayData(this.ratioNumbers);
    }

    internal int[] GetValues()
    {
        // Returns a copy, so callers cannot alter the stored values.
        return (int[])this.ratioNumbers.Clone();
    }
}
