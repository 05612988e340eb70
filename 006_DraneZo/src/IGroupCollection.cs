/// <summary>
/// Exposes a character group, its codes with an optional search pattern filter, and the mapping for
/// each code.
/// </summary>
internal interface IGroupCollection
{
    CharGroup GetGroup();
    CharCode[] GetCodes();
    CharCode[] GetCodes(string searchPattern);
    CharMapping GetMapping(CharCode code);
}
