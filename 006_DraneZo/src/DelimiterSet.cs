/// <summary>
/// Pairs a single delimiter character with an array of delimiter characters.
/// </summary>
internal struct DelimiterSet
{
	public char Delimiter;
	public char[] Delimiters;
}
