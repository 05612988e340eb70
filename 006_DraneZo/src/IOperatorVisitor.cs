/// <summary>
/// Visitor with a single visit for TransformMatrix2 values.
/// </summary>
internal interface IOperatorVisitor
{
void Visit(TransformMatrix2 matrix);
}
