/// <summary>
/// Maps a name string to a single character.
/// </summary>
internal interface ICharMapper
{
    char MapName(string name);
}
