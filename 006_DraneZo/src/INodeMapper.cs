/// <summary>
/// Maps a tup node to a tup result.
/// </summary>
internal interface INodeMapper
{
    tup Map(tup node);
}
