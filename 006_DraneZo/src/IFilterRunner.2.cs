/*
 * Filters a float array using a FloatPredicate and an IVectorMath helper.
 */
using DraneZo.Drawing;
internal interface IFilterRunner
{
    void Filter(float[] values, FloatPredicate predicate, IVectorMath math);
}
