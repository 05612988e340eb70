/// <summary>
/// Base for sources that return a page's resources and its fallback resources.
/// </summary>
internal abstract class PageResourceSource
{
	public abstract jof GetResources();

	public abstract jof GetFallbackResources();
}
