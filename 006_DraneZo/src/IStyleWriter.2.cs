/// <summary>
/// Writes a header, body, separator and trailer to a wld, and formats pairs of ints.
/// </summary>
internal interface IStyleWriter
{
    void WriteHeader(wld writer);
    void WriteBody(wld writer);
    void WriteSeparator(wld writer);
    void WriteTrailer(wld writer);
    string? FormatPair(int first, int second);
}
