/// <summary>
/// Float array operations: apply with a validator and a validity check, plus lerp, scale, minimum,
/// maximum, average and spread.
/// </summary>
interface IVectorMath {
    void Apply(float[] values, SampleValidator validator);

    bool IsValid(float[] values);

    float Lerp(float from, float to);

    float Scale(float value);

    float GetMinimum();

    float GetMaximum();

    float GetAverage();

    float GetSpread();
}
