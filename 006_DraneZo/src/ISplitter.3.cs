/*
 * Splits text into a string array around a separator string.
 */
#pragma warning disable 1591
internal interface ISplitter
{
	string[] Split(string text, string separator);
}
