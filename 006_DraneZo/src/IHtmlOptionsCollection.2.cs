/*
 * Declares the script-visible HTMLOptionsCollection, an enumerable list of HTML elements that can
 * be reached by name, by index or through namedItem, with a length.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("HTMLOptionsCollection")]
[Flags2(DispatchKind.Dispatch)]
internal interface IHtmlOptionsCollection : IEnumerable<HtmlElement>, IEnumerable
{
    /// <summary>
    /// Both indexers use the indexer name Option, which C# requires to match within one type, so
    /// they appear as one Option property overloaded on a string or an int.
    /// </summary>
    [IndexerName("Option")]
    HtmlElement this[string name] { get; }

    [IndexerName("Option")]
    [ScriptName("item")]
    HtmlElement this[int index] { get; }

    [ScriptName("length")]
    int Length { get; }

    [ScriptName("namedItem")]
    HtmlElement NamedItem(string name);
}
