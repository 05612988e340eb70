/*
 * Get and set contract over integer and float measures, byte data, a PointF origin, a matrix and a
 * style, plus write and encode methods. Most values pair a getter with a setter, but descent,
 * margin, count, length, total, flags and the matrix are read-only here.
 */
using System.Drawing;

internal interface IPdfFontData
{
    IGraphicsState2 GetFlags();

    int GetAscent();

    void SetAscent(int value);

    int Basis();

    void SetBasis(int value);

    int GetDescent();

    int Scale();

    void SetScale(int value);

    float GetWidth();

    void SetWidth(float value);

    float GetHeight();

    void SetHeight(float value);

    int GetLeading();

    void SetLeading(int value);

    int GetOffset();

    void SetOffset(int value);

    int GetMargin();

    int GetPadding();

    void SetPadding(int value);

    int GetCount();

    byte[] GetData();

    void SetData(byte[] data);

    PointF GetOrigin();

    void SetOrigin(PointF origin);

    apf GetMatrix();

    float GetTension();

    void SetTension(float value);

    /// <summary>
    /// SetStyle takes a usu while GetStyle returns a bnz, so the value read back has a different
    /// type from the one set.
    /// </summary>
    void SetStyle(usu style);

    bnz GetStyle();

    int GetIndex(int code);

    void Write(byte[] buffer, int offset, bool flush);

    /// <summary>
    /// Unlike the three-argument Write, this overload also takes a count and an ImageEncoding and
    /// returns an int.
    /// </summary>
    int Write(byte[] buffer, int offset, int count, ImageEncoding encoding, bool flush);

    int GetFirst();

    int GetLast();

    int GetLength();

    void SetFirst(int value);

    void SetLast(int value);

    byte[] GetBytes();

    byte[] Encode(bool compress);

    byte[] Encode(bool compress, bool embed);

    int GetTotal();

    void SetState(object state);

    int GetValue(int index);
}
