/// <summary>
/// Character reader over a string set by SetSource. It offers peek, read and fast read, symbol and
/// escape reads, index access, position, line and column queries, and matching of BoundsFilter keys
/// singly or from a dictionary.
/// </summary>
internal interface ICharReader2
{
    int GetLength();

    char PeekChar();

    char ReadChar();

    char ReadCharFast();

    int Match(BoundsFilter wa);

    int Match(System.Collections.Generic.Dictionary<BoundsFilter, object> p_TempWordAttributes);

    int GetPosition();

    int Contains(BoundsFilter wa);

    int ContainsAny(System.Collections.Generic.Dictionary<BoundsFilter, object> p_TempWordAttributes);

    char ReadSymbol();

    char ReadEscape();

    int GetLine();

    int GetColumn();

    void SetSource(string source);

    System.Collections.Generic.Dictionary<string, object> GetAttributes();

    System.Collections.Generic.IDictionary<BoundsFilter, object> GetAttributeMap();

    char CharAt(int index);

    int GetIndex();
}
