/*
 * GetLabel returns a constant string read from StringDecoder by numeric key.
 */
using System.Runtime.CompilerServices;

internal sealed class NamedItem : EntryRegistry
{
    [SpecialName]
    internal override string GetLabel()
    {
        return StringDecoder.GetString(1905190767);
    }
}
