/*
 * Segment record built from an offset and a length through its base type; its display name is
 * "cmap". It exposes an owner of type ycc and a list of UInt16 items.
 */
#nullable enable

internal sealed class SequenceSegment : IndexedItem2
{
    private ycc owner;
    private global::System.Collections.Generic.List<global::System.UInt16> items = new global::System.Collections.Generic.List<global::System.UInt16>();

    internal SequenceSegment(
        global::System.Int64 offset,
        global::System.Int32 length)
        :base(offset, length)
    {
    }

    public ycc GetOwner()
    {
        var self = this;
        return self.owner;
    }
    public global::System.Int32 GetItemCount()
    {
        var self = this;
        return self.items.Count;
    }
    public global::System.UInt16[] GetItems()
    {
        var self = this;
        // ToArray returns a copy, so callers cannot change the internal list.
        return self.items.ToArray();
    }
    [global::System.Runtime.CompilerServices.SpecialName]
    internal override global::System.String GetDisplayName()
    {
        return "cmap";
    }
}
