/// <summary>
/// Splits a string into an array of parts by a separator string.
/// </summary>
internal interface ISplitter
{
	string[] Split(string text, string separator);
}
