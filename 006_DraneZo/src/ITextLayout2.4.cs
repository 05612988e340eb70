/*
 * COM-visible text layout contract that exposes style, cursor, selection and format. It can find
 * one range by query, enumerate all ranges, return the current range and add ranges. It can insert
 * content at a given range or without one, and it enumerates rules and transformers.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersion(ComVersion.Level1)]
internal interface ITextLayout2
{
    TextStyle GetStyle();
    TextCursor GetCursor();
    TextSelection GetSelection();
    TextFormat GetFormat();
    TextRange Find(TextQuery query);
    IEnumerable<TextRange> FindAll();
    TextRange GetCurrent();
    void Add(TextRange range);
    void Insert(TextRange range, TextContent content);
    void Insert(TextContent content);
    IEnumerable<IRule> GetRanges();
    IEnumerable<Transformer> GetSegments();
}
