internal interface ITokenReader
{
    /// <summary>
    /// Tries to read a token from the input at an offset passed by ref, so the offset can be
    /// updated.
    /// </summary>
    bool TryReadToken(IMatchInput input, ref int offset);
}
