/// <summary>
/// Encodes one string into another through a single method.
/// </summary>
internal interface IStringEncoder
{
	string Encode(string value);
}
