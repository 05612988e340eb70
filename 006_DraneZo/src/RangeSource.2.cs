/*
 * Range source whose first and last items are the results of the first and last stages, with both
 * bound setters forwarding to the base update methods.
 */
using WrappedType = RangeSourceBase;

internal sealed class RangeSource : WrappedType
{
    protected override Result LastItem()
    {
        return GetStages()[GetStages().Count - 1].GetResult();
    }

    protected override Result FirstItem()
    {
        return GetStages()[0].GetResult();
    }

    protected override void SetLower(float value)
    {
        UpdateLower(value);
    }

    protected override void SetUpper(float value)
    {
        UpdateUpper(value);
    }
}
