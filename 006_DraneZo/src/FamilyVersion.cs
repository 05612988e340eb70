/// <summary>
/// Three plain int fields, Major, Minor and Revision, each 0 until set; the class declares no
/// comparison or formatting.
/// </summary>
internal sealed class FamilyVersion
{
    internal int Major;
    internal int Minor;
    internal int Revision;
}
