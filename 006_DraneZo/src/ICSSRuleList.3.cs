/*
 * Exposes to script, as CSSRuleList, a read-only list of SourceLocation rules with a length, an
 * item indexer and enumeration.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("CSSRuleList")]
[Flags2(DispatchKind.Inspectable)]
internal interface ICSSRuleList : IEnumerable<SourceLocation>
{
    [ScriptName("length")]
    int Length { get; }

    [ScriptName("item")]
    [qss]
    SourceLocation this[int index] { get; }
}
