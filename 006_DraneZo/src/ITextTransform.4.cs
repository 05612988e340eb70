/// <summary>
/// Transforms a string, with a reverse flag passed in.
/// </summary>
internal interface ITextTransform
{
	string Transform(string text, bool reverse);
}
