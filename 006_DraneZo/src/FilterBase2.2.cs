/// <summary>
/// Abstract pzp subtype adding one predicate, Matches, over an IMetadataSource.
/// </summary>
internal abstract class FilterBase2 : pzp
{
	public abstract bool Matches(IMetadataSource source);
}
