/// <summary>
/// Renders a float array using a predicate and a vector math helper.
/// </summary>
internal interface IShapeRenderer
{
    void Render(float[] values, FloatArrayPredicate predicate, IVectorMath math);
}
