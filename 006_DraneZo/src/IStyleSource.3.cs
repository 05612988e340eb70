/// <summary>
/// Returns an object's own style and its default style.
/// </summary>
internal interface IStyleSource : IObject {
    IPdfParent GetStyle();
    IPdfParent GetDefaultStyle();
}
