/*
 * Script-visible StyleSheetList that can be enumerated over ICssStyleSheet values and indexed by
 * integer position, with a length property.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("StyleSheetList")]
[Flags2(DispatchKind.Dual)]
internal interface IStyleSheetList2 : IEnumerable<ICssStyleSheet>, System.Collections.IEnumerable
{
    [ScriptName("length")]
    int Length
    {
        get;
    }
    [ScriptName("item")]
    ICssStyleSheet this[int index]
    {
        get;
    }
}
