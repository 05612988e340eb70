/// <summary>
/// Single-method contract that receives a TransformValue through SetTransform.
/// </summary>
internal interface IVisitable
{
    void SetTransform(TransformValue transform);
}
