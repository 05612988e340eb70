/// <summary>
/// Maps an input string to an output string in one call.
/// </summary>
internal interface ITextTransform2
{
	string Transform(string text);
}
