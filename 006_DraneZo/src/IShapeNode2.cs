/// <summary>
/// Shape node with an integer id, a measure and a closed flag, and a Combine over regions by
/// CombineMode.
/// </summary>
internal interface IShapeNode2
{
    int GetId();
    IMeasurable GetMeasure();
    ShapeRegion Combine(ShapeRegion[] regions, CombineMode mode);
    bool GetIsClosed();
}
