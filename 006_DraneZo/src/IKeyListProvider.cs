/// <summary>
/// Supplies a key list together with the writer that goes with it.
/// </summary>
internal interface IKeyListProvider
{
	string[] GetKeys();

	ITextWriter GetWriter();
}
