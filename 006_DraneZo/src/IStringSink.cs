/// <summary>
/// Receives text one string at a time through Write.
/// </summary>
internal interface IStringSink
{
	void Write(string text);
}
