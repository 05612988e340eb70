/// <summary>
/// Filters a float array by predicate, tests it for zero, combines pairs, scales, and reports min,
/// max, mean and total.
/// </summary>
internal interface IVectorMath2
{
    void Filter(float[] values, FloatPredicate predicate);
    bool IsZero(float[] values);
    float Combine(float first, float second);
    float Scale(float value);
    float GetMin();
    float GetMax();
    float GetMean();
    float GetTotal();
}
