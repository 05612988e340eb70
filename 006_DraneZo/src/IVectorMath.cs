/// <summary>
/// Validates float arrays and applies predicates to them, plus lerp, absolute value, and min, max,
/// mean and sum.
/// </summary>
internal interface IVectorMath
{
    void Apply(float[] values, FloatArrayPredicate predicate);

    bool IsValid(float[] values);

    float Lerp(float from, float to);

    float Abs(float value);

    float GetMin();

    float GetMax();

    float GetMean();

    float GetSum();
}
