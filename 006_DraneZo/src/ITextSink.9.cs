/// <summary>
/// Accepts text as strings, one call per piece.
/// </summary>
internal interface ITextSink
{
	void WriteText(string text);
}
