/// <summary>
/// Float vector with X, Y, Z and W components, plus scaling, addition and checks over float arrays.
/// </summary>
internal interface IMathVector
{
    void Multiply(float[] values, FloatArrayPredicate predicate);
    bool IsZero(float[] values);
    float Add(float x, float y);
    float Scale(float factor);
    float GetX();
    float GetY();
    float GetZ();
    float GetW();
}
