/// <summary>
/// Mutable struct with a short value, an sbyte kind and an IsSet flag; its default is zero, zero
/// and false.
/// </summary>
internal struct ShortValueEntry
{
    public short Value;
    public sbyte Kind;
    public bool IsSet;
}
