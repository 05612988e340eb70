/// <summary>
/// Works on float arrays and single values, and exposes four matrix entries M11, M12, M21 and M22.
/// </summary>
internal interface IMatrixMath
{
    void Apply(float[] values, IFloatArrayPredicate predicate);

    bool IsIdentity(float[] values);

    float Combine(float first, float second);

    float Transform(float value);

    float GetM11();

    float GetM12();

    float GetM21();

    float GetM22();
}
