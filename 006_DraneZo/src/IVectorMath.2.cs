/// <summary>
/// Float helpers that apply a FloatPredicate over an array, validate an array, combine two floats
/// and clamp one. They also report minimum, maximum, mean and spread.
/// </summary>
internal interface IVectorMath
{
    void Apply(float[] p0, FloatPredicate p1);

    bool IsValid(float[] p0);

    float Combine(float p0, float p1);

    float Clamp(float p0);

    float GetMinimum();

    float GetMaximum();

    float GetMean();

    float GetSpread();
}
