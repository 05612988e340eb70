/// <summary>
/// Abstract rule deciding whether a metadata record matches.
/// </summary>
internal abstract class MatchRule : hpq
{
    public abstract bool Matches(IMetadataRecord2 record);
}
