/// <summary>
/// Declares a disposable component that exposes its image-source owner.
/// </summary>
internal interface IElementVisitor2 : ComponentBase, System.IDisposable {
    IImageSource2 Owner();
}
