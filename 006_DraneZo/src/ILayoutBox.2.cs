/// <summary>
/// Box whose width, height and border transform can be set and whose bounds can be read back.
/// </summary>
internal interface ILayoutBox {
    void SetSize(double width, double height);
    void SetBorder(AffineTransform transform);
    wuy GetBounds();
}
