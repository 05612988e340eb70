/// <summary>
/// Writer contract: start and end markers, prefixed elements, text, character buffer slices, and
/// Flush.
/// </summary>
internal interface ITextWriter

{

	public abstract void WriteElement(string prefix, string localName, string value);

	public abstract void WriteStart();

	public abstract void WriteText(string text);

	public abstract void WriteEnd();

	public abstract void Flush();

	public abstract void WriteChars(char[] buffer, int index, int count);
}
