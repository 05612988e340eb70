/// <summary>
/// String-backed node whose text can be read whole or one char at a time. Callers can check a
/// CharAt index first with IsValidIndex or GetLength. ToString is listed as a member, but any class
/// satisfies it through object.ToString.
/// </summary>
internal interface IDocumentNode : IDocumentObject
{
    bool IsEmpty();

    void SetEmpty(bool p0);

    string GetText();

    string GetPrefix();

    string GetSuffix();

    char CharAt(int p0);

    bool IsValidIndex(int p0);

    IStringNormalizer GetEncodingInfo();

    void SetEncodingInfo(IStringNormalizer p0);

    int GetLength();

    IColorTable GetParent();

    void Reset();

    string GetTag();

    void SetTag(string p0);

    string GetValue();

    string ToString();
}
