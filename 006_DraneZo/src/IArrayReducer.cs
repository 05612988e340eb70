/// <summary>
/// Contract that combines a seed Token with an array of Tokens to produce a single Token.
/// </summary>
internal interface IArrayReducer
{
	Token Reduce(Token seed, Token[] items);
}
