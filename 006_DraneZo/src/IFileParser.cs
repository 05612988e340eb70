/// <summary>
/// Three byte-array parsers, each reporting success as a bool and handing back text-run properties
/// through an out parameter.
/// </summary>
internal interface IFileParser
{
    bool TryLoad(byte[] data, out ITextRunProperties properties);
    bool TryLoadNamed(byte[] data, string name, out ITextRunProperties properties);
    bool TryParseBytes(byte[] data, out ITextRunProperties properties);
}
