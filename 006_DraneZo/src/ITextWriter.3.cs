/// <summary>
/// Writes a string through a single Write method.
/// </summary>
internal interface ITextWriter
{
	void Write(string text);
}
