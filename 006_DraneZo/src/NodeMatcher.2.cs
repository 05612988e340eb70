/// <summary>
/// Abstract base that decides whether an IRecordReader2 record matches.
/// </summary>
internal abstract class NodeMatcher : twl
{
    public abstract bool Matches(IRecordReader2 record);
}
