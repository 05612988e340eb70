/*
 * Tree node that can be walked through its parent, first child and previous and next siblings, and
 * that carries a kind, index, number, name, text and value.
 */
using System;

internal interface IDataValue
{
    short GetKind();

    IDataValue GetParent();

    IDataValue GetFirstChild();

    IDataValue GetNextSibling();

    int GetIndex();

    float GetNumber();

    string GetName();

    String GetText();

    IDataValue GetPreviousSibling();

    Boolean IsEmpty();

    string GetValue();
}
