/// <summary>
/// Scriptable check of whether a double is valid, plus its normalization.
/// </summary>
internal interface INumericFilter : IScriptable
{
    bool IsValid(double r);

    double Normalize(double a);
}
