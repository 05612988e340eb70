/// <summary>
/// Maps a dhl key to a tsw result through Resolve, its only member.
/// </summary>
internal interface IContentResolver
{
    tsw Resolve(dhl key);
}
