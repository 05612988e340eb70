/*
 * Value holder with emptiness and validity checks, text and byte views, byte replacement and
 * string index lookup.
 */
using DraneZo;

internal interface IValueHolder2
{
    bool IsEmpty();

    bool IsValid();

    string GetText();

    byte[] GetBytes();

    void SetBytes(byte[] bytes);

    int IndexOf(string value);

    void Compare(IGraphicsStateWriter2 writer);

    string ToString();
}
