/// <summary>
/// Holds a length and a numbering style for an array node and writes them out, together with an
/// integer item list for some styles. WriteTo always emits the length, then a name for four of the
/// styles. Clone gives a new node with the same length and style that shares the caller's item
/// list.
/// </summary>
internal sealed class ArrayOperand : ResourceHolder4
{
    private readonly int length;

    private readonly Kind6 kind;

    private System.Collections.Generic.List<int> items;

    /// <summary>
    /// Passes NodeKind10.Array to the base, so every instance reports the array node kind. The item
    /// list starts null and is only set later through SetItems.
    /// </summary>
    internal ArrayOperand(int start, Kind6 numberingStyle) : base(NodeKind10.Array) { this.length = start; this.kind = numberingStyle; }

    internal int GetLength() { return this.length; }

    internal Kind6 GetKind4() { return this.kind; }

    internal System.Collections.Generic.List<int> GetItems() { return this.items; }

    internal void SetItems(System.Collections.Generic.List<int> list) { this.items = list; }

    internal override void WriteTo(OutputWriter writer)
    {
        // The length is always written first, whatever the style.
        writer.WriteKey(StringDecoder2.GetString(1579581567)).WriteInt(this.length);
        Kind6 current = this.kind;
        Kind6 style = current;
        // Only four styles write a name here; any other Kind6 value writes nothing at this point.
        if (style == Kind6.Decimal)
            writer.WriteName(StringDecoder2.GetString(1579581450));
        else if (style == Kind6.LowerLetters)
            writer.WriteName(StringDecoder2.GetString(1579581470));
        else if (style == Kind6.UpperLetters)
            writer.WriteName(StringDecoder2.GetString(1579581485));
        else if (style == Kind6.LowerRoman)
            writer.WriteName(StringDecoder2.GetString(1579581473));

        // This depends on Kind6's numeric order: only styles whose value is at most LowerLetters
        // write the item list.
        if (this.kind <= Kind6.LowerLetters)
            writer.WriteIntList(this.items);
    }

    internal override ResourceBase2 Clone()
    {
        ArrayOperand copy = new ArrayOperand(this.length, this.kind);
        // The same list reference is handed to the copy, so changes to the list are seen through
        // both nodes.
        copy.SetItems(this.items);
        return copy;
    }
}
