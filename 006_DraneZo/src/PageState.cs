/// <summary>
/// Mutable holder of a source object, a target object and an integer index.
/// </summary>
internal sealed class PageState
{
	public object Source;

	public object Target;

	public int Index;
}
