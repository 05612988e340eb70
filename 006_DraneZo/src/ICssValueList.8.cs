/*
 * COM-visible list contract with a read-only Length and an int indexer, named Item, that returns
 * CssValueOperand entries.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[ComVisible(true)]
[vgw]
[fxe("CSSValueList")]
[jcd(oad.Level3)]
internal interface ICssValueList
{
    [fxe("length")]
    int Length { get; }
    [IndexerName("Item")]
    [fxe("item")]
    CssValueOperand this[int p0] { get; }

}
