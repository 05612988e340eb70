/// <summary>
/// Shared singleton whose CreateSession builds a new iwu around the given writer and this factory.
/// </summary>
internal sealed class StandardFactory : SharedFlag
{
	public static readonly StandardFactory Instance = new StandardFactory();

	protected internal override Session2 CreateSession(ContentWriter4 writer)
	{
		return new iwu(writer, this);
	}
}
