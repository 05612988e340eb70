/// <summary>
/// Joins, appends, merges, attaches and closes PathNode instances; Merge also takes a reverse flag.
/// </summary>
internal interface IPathOperations
{
    void Join(PathNode first, PathNode second);
    void Append(PathNode node);
    void Merge(PathNode first, PathNode second, NodeSource source, bool reverse);
    void Attach(PathNode node, NodeSource source);
    void Close(PathNode node);
}
