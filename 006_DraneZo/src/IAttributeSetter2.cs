/// <summary>
/// Applies a CSS style declaration to a DOM element in a single call.
/// </summary>
internal interface IAttributeSetter2 {
void Apply(DomElement element, CssStyleDeclaration style);
}
