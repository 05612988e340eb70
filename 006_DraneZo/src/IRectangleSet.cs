/// <summary>
/// Shape set that accepts integer rectangles and squares given by a single size.
/// </summary>
internal interface IRectangleSet : IShapeSet {
    void AddRectangle(int x, int y, int width, int height);
    void AddSquare(int x, int y, int size);
}
