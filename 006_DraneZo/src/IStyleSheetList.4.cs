/*
 * COM-visible StyleSheetList contract: an enumerable of IXmlNode with a read-only length and an
 * integer indexer, both given lower-case interop names.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DraneZo;

[ComVisible(true)]
[Expose]
[SvgName("StyleSheetList")]
[InteropTarget(InteropVersion.Level3)]
internal interface IStyleSheetList : IEnumerable<IXmlNode>, System.Collections.IEnumerable
{
    [SvgName("length")]
    int Length { get; }

    [IndexerName("Item")]
    [SvgName("item")]
    IXmlNode this[int index] { get; }
}
