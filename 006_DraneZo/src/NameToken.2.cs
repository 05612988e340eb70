/// <summary>
/// Token base whose name, parsing, index lookup and string form are all left abstract for
/// subclasses.
/// </summary>
internal abstract class NameToken : TokenBase
{
	public abstract override string GetName();

	public abstract override void Parse(ITextRenderer renderer);

	public abstract override int IndexOf(string value);

	public abstract override string ToString();
}
