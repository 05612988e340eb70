/*
 * Holds a fixed map from two 32-bit tag identifiers to metadata attribute names.
 */
using System.Collections.Generic;

internal sealed class AsfFlagsInterpreter : EnumValueInterpreter<uint>
{
    private static readonly Dictionary<uint, string> TagIds = new Dictionary<uint, string>() { { 0x90000000, "WM/Description" }, { 0xA0000000, "WM/EncodingSettings" } };
}
