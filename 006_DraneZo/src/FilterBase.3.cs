/// <summary>
/// Abstract base deriving from rsf that makes each subclass decide, from an IHeaderInfo, whether it
/// accepts what that header describes.
/// </summary>
internal abstract class FilterBase : rsf
{
	public abstract bool Accepts(IHeaderInfo header);
}
