/*
 * Renders over a float rect array using a SamplePredicate and an IVectorMath.
 */
#pragma warning disable


internal interface IPathRenderer
{
    void Render(float[] rect, SamplePredicate predicate, IVectorMath vectorMath);
}
