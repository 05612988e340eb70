/// <summary>
/// Makes token subclasses override IndexOf for a string value and Append into a ContentContext.
/// </summary>
internal abstract class HtmlNodeBase : TokenBase
{
	public abstract override int IndexOf(
		string value);

	public abstract override void Append(
		ContentContext context);
}
