/*
 * Static table mapping code 0 to not defined and code 1 to a version 4.3 description.
 */
using GalnoRas.Metadata.Common;

internal sealed class WhiteBalanceInterpreter : EnumValueInterpreter<int>
{
    private static readonly System.Collections.Generic.Dictionary<int, string> values = new System.Collections.Generic.Dictionary<int, string> { { 0, "Not defined" }, { 1, "Version 4.3, V4.3 is required for ICC v4 profiles" } };
}
