/// <summary>
/// Tests whether a string, or a value's bzic() text, has exactly the length given at construction.
/// Where and Filter ignore their argument and return a new pattern with the same length.
/// IndexOfName and CountMatches return the length minus the text's length, so length 5 with "abc"
/// gives 2.
/// </summary>
internal sealed class FixedLengthPattern : IQueryBuilder, IComparableName
{
	public FixedLengthPattern(int length)
	{
		this.length = length;
	}

	public IQueryBuilder Where(string text)
	{
		return new FixedLengthPattern(this.length);
	}

	public IQueryBuilder Filter(StringValue2 value)
	{
		return new FixedLengthPattern(this.length);
	}

	public bool MatchesLength(string text)
	{
		return text.Length == this.length;
	}

	public bool IsActive()
	{
		return true;
	}

	public string Label()
	{
		return new string('?', this.length);
	}

	public bool Matches(StringValue2 value)
	{
		return value.bzic().Length == this.length;
	}

	public int IndexOfName(string text)
	{
		return this.length - text.Length;
	}

	public int CountMatches(StringValue2 value)
	{
		return this.length - value.bzic().Length;
	}

	private readonly int length;
}
