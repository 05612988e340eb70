/// <summary>
/// Reads a token from an hwo source; the position passed by ref lets the call move it, and the bool
/// reports the outcome.
/// </summary>
internal interface ITokenReader {
    bool ReadToken(hwo source, ref int position);
}
