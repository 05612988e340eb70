/// <summary>
/// Maps a dhl key to a zgg result through Resolve.
/// </summary>
internal interface IResolver3
{
    zgg Resolve(dhl key);
}
