/// <summary>
/// Text codec with settings that encodes and decodes byte arrays using a jtn and a string. It also
/// resolves a name by reference, saves text, reads and writes streams, and formats an integer
/// range.
/// </summary>
internal interface ITextEncoder3
{
    vtj GetSettings();
    string EncodeBytes(byte[] p0, jtn p1, string p2);
    string DecodeBytes(byte[] p0, jtn p1, string p2);
    bool TryResolve(string p0, ref string p1);
    void SaveText(string p0, string p1);
    string ReadStream(System.IO.Stream p0, string p1);
    void WriteStream(System.IO.Stream p0, string p1);
    string FormatRange(int p0, int p1);
    string ReadStreamWithKey(System.IO.Stream p0, string p1);
    string ToText();
}
