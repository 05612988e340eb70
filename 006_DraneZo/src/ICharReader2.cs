/// <summary>
/// Returns one char for a given string.
/// </summary>
internal interface ICharReader2
{
	char GetCharAt(string p0);
}
