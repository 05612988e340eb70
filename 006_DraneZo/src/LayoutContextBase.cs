/// <summary>
/// Base layout context adding abstract checks for a sealed state and for a placeholder value.
/// </summary>
internal abstract class LayoutContextBase : LayoutBase2
{
	public abstract bool IsSealed();
	public abstract PlaceholderValue GetPlaceholder();
}
