/// <summary>
/// Encodes text with the encoding EscapeHelper supplies and writes it straight to the wrapped
/// stream, flushing after each write.
/// </summary>
internal class Visitor
{
    internal System.IO.Stream BaseStream;
    internal string Content = string.Empty;
    internal Visitor(System.IO.Stream stream)
    {
        BaseStream = stream;
    }
    internal void WriteText(string text)
    {
        byte[] bytes = EscapeHelper.GetEncoding().GetBytes(text);
        BaseStream.Write(bytes, 0, bytes.Length);
        BaseStream.Flush();
    }
}
