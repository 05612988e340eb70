/// <summary>
/// A cloneable, disposable positioned object with get/set pairs for box geometry, paint, text
/// rendering mode, spacing, rise and a tag, plus matrix access and merging.
/// </summary>
internal interface IGraphicsObject : IGeometryShape2, IObserverRegistry, System.ICloneable, System.IDisposable {
    double GetX();
    void SetX(double x);
    double GetY();
    void SetY(double y);
    double GetWidth();
    void SetWidth(double width);
    IDocumentNode3 GetPaint();
    void SetPaint(IDocumentNode3 paint);
    double GetHeight();
    void SetHeight(double height);
    DraneZo.Text.TextRenderingMode GetRenderingMode();
    void SetRenderingMode(DraneZo.Text.TextRenderingMode mode);
    double GetSpacing();
    void SetSpacing(double spacing);
    double GetRise();
    void SetRise(double rise);
    /// <summary>
    /// The new modifier hides an inherited Clone so that callers see IMatrix, but ICloneable.Clone
    /// returning object must still be implemented.
    /// </summary>
    new IMatrix Clone();
    IMatrix GetMatrix();
    object GetTag();
    void SetTag(object tag);
    IMatrix Merge(IMatrix matrix);
}
