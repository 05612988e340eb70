/*
 * Draws from a float array together with a FloatPredicate and an IVectorMath2 helper.
 */
#pragma warning disable CS1591
internal interface IPatternRenderer
{
	void Draw(float[] values, FloatPredicate predicate, IVectorMath2 math);
}
#pragma warning restore CS1591
