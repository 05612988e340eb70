/*
 * Maps code 0 to a single page of a multi-page image and code 1 to a reduced-resolution version.
 */
using GalnoRas.Metadata.Common;

internal sealed class TagId1810Interpreter : EnumValueInterpreter<int>
{
    private static readonly System.Collections.Generic.Dictionary<int, string> values = new System.Collections.Generic.Dictionary<int, string> { { 0, "Single page of multi-page image" }, { 1, "Reduced resolution version" } };
}
