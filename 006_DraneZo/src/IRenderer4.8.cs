/// <summary>
/// Draws, measures and arranges onto a render target with a matrix.
/// </summary>
internal interface IRenderer4 {
    void Draw(RenderTarget target, Matrix2 matrix);
    void Measure(RenderTarget target, Matrix2 matrix);
    void Arrange(RenderTarget target, Matrix2 matrix);
}
