/// <summary>
/// Splits one string, given a second string argument, into an array of strings.
/// </summary>
internal interface ISplitter
{
	string[] Split(string p0, string p1);
}
