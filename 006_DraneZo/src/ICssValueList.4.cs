/*
 * Script-facing CSSValueList with a read-only length and an item indexer, each bound to its DOM
 * name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomName("CSSValueList")]
[Exposure(ExposureLevel.Full)]
internal interface ICssValueList
{
    [DomName("length")]
    int Length { get; }

    [DomName("item")]
    ResultCode this[int index] { get; }
}
