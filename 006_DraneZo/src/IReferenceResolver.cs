/// <summary>
/// Resolves a reference against a layout container, and is marked COM-visible as a component.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Component)]
internal interface IReferenceResolver
{
	ResolvedReference Resolve(ILayoutContainer container);
}
