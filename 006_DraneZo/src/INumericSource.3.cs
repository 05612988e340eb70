/// <summary>
/// Source of shapes and angles by index, with scale splitting and value normalization.
/// </summary>
internal interface INumericSource
{
    bool HasValue();
    ShapeItem GetShape(int index);
    System.Tuple<int, ShapeItem> SplitScale(float scale);
    float GetAngle(int index);
    float Normalize(float value);
}
