/// <summary>
/// Bundles six getters, each returning a differently typed document component.
/// </summary>
internal interface IDocumentComponents {
    Camera GetResources();
    Node GetAnnotations();
    LayerList GetActions();
    jvu GetFonts();
    FilterFactoryResult<ofj> GetImages();
    EvalSupport GetOutlines();
}
