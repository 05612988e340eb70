using System.Collections.Generic;

/// <summary>
/// Represents names of byte values.
/// </summary>
internal sealed class ByteNameTable : ByteMapInterpreter
{
    /// <summary>
    /// Names for byte values 0 and 1; no other value has an entry.
    /// </summary>
    private static readonly Dictionary<byte, string> Names = new Dictionary<byte, string>()
    {
        { 0, StringTable.GetTagName(-510358078) },
        { 1, StringTable.GetTagName(-510358060) },
    };
}
