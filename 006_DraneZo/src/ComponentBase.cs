/// <summary>
/// Abstract base class that makes every concrete subclass return a tag name string.
/// </summary>
internal abstract class ComponentBase : ComponentRoot
{
	internal abstract string GetTagName();
}
