/// <summary>
/// Maps a string to an encoded string; the encoding lives in each implementer.
/// </summary>
internal interface ITextEncoder2 {
    string Encode(string text);
}
