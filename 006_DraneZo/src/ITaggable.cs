/// <summary>
/// Exposes an arbitrary tag object.
/// </summary>
internal interface ITaggable
{
	object GetTag();
}
