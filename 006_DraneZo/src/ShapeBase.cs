/// <summary>
/// Declares rendering into an image fill and copying into a new shape.
/// </summary>
internal interface ShapeBase {
    void Render(ImageFill2 writer, RenderContext6 domHelpers, ScaledBounds ecManager);
    ShapeBase CreateCopy();
}
