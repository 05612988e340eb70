/// <summary>
/// Text codec contract that decodes and encodes byte arrays using a charset and a name, reads and
/// writes text on streams, and stores string settings. TryGet passes back the value it finds
/// through a ref argument.
/// </summary>
internal interface ITextCodec
{
    ITextOptions Options();
    string Decode(byte[] data, ICharset charset, string name);
    string Encode(byte[] data, ICharset charset, string name);
    bool TryGet(string key, ref string value);
    void Set(string key, string value);
    string ReadText(System.IO.Stream stream, string name);
    void WriteText(System.IO.Stream stream, string text);
    string Format(int first, int second);
    string ReadLine(System.IO.Stream stream, string name);
    string Name();
}
