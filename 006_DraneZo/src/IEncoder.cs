/// <summary>
/// Single-method contract mapping one string to an encoded string.
/// </summary>
internal interface IEncoder
{
	string Encode(string value);
}
