/// <summary>
/// Positioned, sized element holding a list of ushort values and an owning RangeTable4. GetValues
/// returns a new array copied from the list, GetValueCount returns its size, and the kind name
/// comes from a decoded string.
/// </summary>
internal sealed class ValueSequence : SizedElementBase
{
    private RangeTable4 _owner;
    private System.Collections.Generic.List<ushort> _buffer = new System.Collections.Generic.List<ushort>();

    internal ValueSequence(long position, int length) : base(position, length)
    {
    }

    internal RangeTable4 GetOwner()
    {
        return _owner;
    }

    private void SetOwner(RangeTable4 owner)
    {
        _owner = owner;
    }

    internal int GetValueCount()
    {
        return _buffer.Count;
    }

    internal ushort[] GetValues()
    {
        return _buffer.ToArray();
    }

    internal override string GetKindName()
    {
        return StringDecoder2.GetString(1580480215);
    }
}
