/// <summary>
/// Writer contract: WriteElement takes three strings, and WriteEndElement takes none. Text goes
/// through WriteText as a string or through WriteChars as a char array with two Int32 arguments,
/// and Flush and Close come last.
/// </summary>
internal interface IWriter
{
    void WriteElement(
        global::System.String p0,
        global::System.String p1,
        global::System.String p2);

    void WriteEndElement();

    void WriteText(global::System.String p0);

    void Flush();

    void Close();

    void WriteChars(
        global::System.Char[] p0,
        global::System.Int32 p1,
        global::System.Int32 p2);
}
