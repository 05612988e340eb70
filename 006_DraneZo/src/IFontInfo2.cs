/*
 * Font entry node with a parent, embedded and subset flags that can be set, a content reference,
 * first and last character codes, a settable value node, a symbolic flag and a length.
 */
using System;

internal interface IFontInfo2 : INode2, IDocumentContext
{
    INode2 GetParent();

    Boolean IsEmbedded();

    void SetEmbedded(Boolean value);

    ContentRef GetContent();

    int GetFirstChar();

    int GetLastChar();

    INode2 GetValue();

    void SetValue(INode2 value);

    Boolean IsSubset();

    void SetSubset(Boolean value);

    Boolean IsSymbolic();

    long GetLength();
}
