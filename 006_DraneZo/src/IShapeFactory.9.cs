/// <summary>
/// Creates a tnm from a ShapeBase in a single call.
/// </summary>
interface IShapeFactory
{
    tnm Create(ShapeBase p0);
}
