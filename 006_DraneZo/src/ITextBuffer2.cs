/// <summary>
/// Text buffer that normalizes strings with trim and collapse options, appends content, reads
/// characters and char codes by index, and splits content into CharCode arrays. Several of its
/// calls take an extra bool flag.
/// </summary>
internal interface ITextBuffer2 : IStringTransform2
{
    EmbeddableFontDictionary CreateReader();
    void Reset();
    string Normalize(string text, bool trim, bool collapse);
    void Append(ContentObject content, bool flag);
    char CharAt(int index, bool flag);
    void ReadChar(int index, bool flag, ref CharSequence sequence);
    CharCode[] Split(ContentObject content);
    CharCode[] Split(ContentObject content, bool flag);
    CharCode GetItem(int index);
    CharCode GetItem(int index, bool flag);
}
