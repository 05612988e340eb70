using System;




using DraneZo;

/// <summary>
/// Byte and string inputs each take an extra string argument.
/// </summary>
internal interface IStringDecoder
{
    string Decode(byte[] p0, txu p1, string p2);

    string DecodeBytes(byte[] p0, string p1);

    string Convert(byte[] p0, string p1);

    string Convert(string p0, string p1);
}
