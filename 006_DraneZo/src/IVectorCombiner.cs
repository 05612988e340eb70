/// <summary>
/// Combines one token with an array of other tokens into one token.
/// </summary>
internal interface IVectorCombiner
{
    Token Combine(Token first, Token[] others);
}
