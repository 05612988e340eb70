/// <summary>
/// Abstract builder that tests whether an IDataRecord matches.
/// </summary>
internal abstract class SelectorMatcher : BuilderBase
{
public abstract bool Matches(IDataRecord record);
}
