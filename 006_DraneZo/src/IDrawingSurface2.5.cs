/// <summary>
/// Declares a surface that draws text at a position and size, adds layers and applies box styles.
/// </summary>
interface IDrawingSurface2 {
    FontRef GetTextStyle();

    void DrawText(EntryValue value, double x, double y, string text, double width, double height);

    void AddLayer(LayerRef layer);

    void ApplyStyle(ILayoutBox box);

    SurfaceRef GetSurface();
}
