/// <summary>
/// Maps an input string to a transformed output string.
/// </summary>
internal interface IStringTransformer
{
	string Transform(string text);
}
