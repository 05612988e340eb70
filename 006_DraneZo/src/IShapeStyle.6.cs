/// <summary>
/// Describes a shape's fill, outline, edges, offset, rotation, scale per axis and z order.
/// </summary>
internal interface IShapeStyle
{
    FillInfo GetFill();
    OutlineStyle.Settings GetOutline();
    float GetLeft();
    float GetTop();
    float GetRight();
    float GetBottom();
    float GetOffset();
    float GetRotation();
    float GetScaleX();
    float GetScaleY();
    int GetZOrder();
}
