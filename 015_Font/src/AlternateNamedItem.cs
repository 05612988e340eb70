/*
 * Overrides GetLabel to return one fixed string from StringDecoder.
 */
using System.Runtime.CompilerServices;

internal sealed class AlternateNamedItem : LookupGroup
{
    [SpecialName]
    internal override string GetLabel()
    {
        return StringDecoder.GetString(1905190805);
    }
}
