/// <summary>
/// Abstract node that accepts a ClauseWriter and can produce a copy of itself as another
/// DocumentNode.
/// </summary>
internal abstract class DocumentNode
{
    public abstract void Accept(ClauseWriter p0);
    public abstract DocumentNode Copy();
}
