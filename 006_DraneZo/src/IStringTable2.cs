/// <summary>
/// Provides an array of names and an IContentWriter.
/// </summary>
internal interface IStringTable2
{
	string[] GetNames();

	IContentWriter GetWriter();
}
