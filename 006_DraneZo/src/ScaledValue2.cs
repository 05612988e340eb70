/// <summary>
/// Holds a float that may be set only once; a repeat SetValue goes to ThrowHelper.ThrowError12.
/// Scale multiplies by 10^power_10 (1.5 with 2 gives 150) and ToFraction divides by 100; both leave
/// an unset value unset.
/// </summary>
internal sealed class ScaledValue2 : ValueHolder25<float>
{
    private float? _value;

    public void SetValue(float rise)
    {
        if (_value == null)
        {
            _value = rise;
        }
        else
        {
            ThrowHelper.ThrowError12();
        }
    }

    public void Scale(long power_10)
    {
        _value *= (float)System.Math.Pow(10.0, power_10);
    }

    public void ToFraction()
    {
        _value /= 100;
    }

    public override float GetValue()
    {
        if (!_value.HasValue)
        {
            ThrowHelper.ThrowError12();
        }

        return _value.Value;
    }
}
