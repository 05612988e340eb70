/*
 * Maps integer codes 0 to 6 and 100 to descriptive strings through a static table; other codes
 * have no entry.
 */
using GalnoRas.Metadata.Common;

internal sealed class TagInterpreter22 : EnumValueInterpreter<int>
{
    private static readonly System.Collections.Generic.Dictionary<int, string> values = new System.Collections.Generic.Dictionary<int, string> { { 0, "All" }, { 1, "With path" }, { 2, "Without path" }, { 3, "Without names" }, { 4, "Without path and extensions" }, { 5, "With names" }, { 6, "Names with extentions" }, { 100, "Currently used for Word, Cells and 2000."} };
}
