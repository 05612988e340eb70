/// <summary>
/// Drawing context that supplies a title text block and three named-object collections for fonts,
/// images and format. Its operations take an item list and draw it with a math kernel, fill it as a
/// polygon from a flat double array, or place it using an array of matrix sources.
/// </summary>
internal interface IDrawingContext3
{
    ITextBlock GetTitle();
    INamedObjectCollection GetFonts();
    INamedObjectCollection GetImages();
    INamedObjectCollection GetFormat();
    void SetPaint(ITextBlock block, gcn paint);
    void Draw(IItemList3 items, IMathKernel kernel);
    void FillPolygon(IItemList3 items, double[] points);
    void SetNames(string[] names);
    void Place(IItemList3 items, IMatrixSource[] matrices);
}
