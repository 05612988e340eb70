/// <summary>
/// Abstract source with display name, description, category and enabled flag.
/// </summary>
internal abstract class NamedSource
{
	public abstract string GetDisplayName();

	public abstract string GetDescription();

	public abstract string GetCategoryName();

	public abstract bool IsEnabled();
}
