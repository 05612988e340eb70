/// <summary>
/// Sink that both accepts text and hands text back.
/// </summary>
internal interface ITextSink
{
	void WriteText(string text);

	string ReadText();
}
