/// <summary>
/// Decodes bytes or a string into text under a named encoding, with an overload that also takes vua
/// options.
/// </summary>
internal interface ITextDecoder
{
    string Decode(byte[] data, vua options, string encoding);
    string Decode2(byte[] data, string encoding);
    string Decode(byte[] data, string encoding);
    string Decode(string text, string encoding);
}
