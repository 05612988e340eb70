/// <summary>
/// Draws between two graphics contexts or between two ypn values, and exposes a map from fonts to
/// fonts.
/// </summary>
internal interface IDrawingOperations
{
    void Draw(IGraphicsContext source, IGraphicsContext target, IChildCollection children);

    void Draw(ypn source, ypn target);

    global::System.Collections.Generic.Dictionary<global::DraneZo.Text.Font, global::DraneZo.Text.Font> GetFontMap();
}
