/// <summary>
/// Float math over value arrays and scalars: a predicate-driven transform, a validity check, a dot
/// product, an evaluation, and minimum, maximum, mean and norm.
/// </summary>
internal interface IVectorMath
{
    void Transform(float[] values, SamplePredicate predicate);

    bool IsValid(float[] values);

    float Dot(float first, float second);

    float Evaluate(float value);

    float GetMinimum();

    float GetMaximum();

    float GetMean();

    float GetNorm();
}
