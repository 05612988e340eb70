/// <summary>
/// Maps a name to an IValidator.
/// </summary>
internal interface INameLookup
{
IValidator GetValidator(string name);
}
