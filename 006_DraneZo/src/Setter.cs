/// <summary>
/// Set and Remove take the same arguments: two strings and an IFormattedText.
/// </summary>
internal interface Setter
{
	void Set(string p0, string p1, IFormattedText p2);

	void Remove(string p0, string p1, IFormattedText p2);
}
