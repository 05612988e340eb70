/// <summary>
/// Reports whether scaling applies and computes X and Y scale results for a key.
/// </summary>
internal interface IScaleCalculator
{
    bool IsScaled();
    ValidationResult2 ComputeScaleX(LookupKey key, double value);
    ValidationResult2 ComputeScaleY(LookupKey key, double value);
}
