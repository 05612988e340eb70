/// <summary>
/// Maps a string name to a single char through one GetChar method.
/// </summary>
internal interface ICharLookup

{
	char GetChar(string name);

}
