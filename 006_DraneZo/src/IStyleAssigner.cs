/// <summary>
/// Assigns a CSS style declaration to a container element.
/// </summary>
internal interface IStyleAssigner
{
	void Set(ContainerElement element, CssStyleDeclaration style);
}
