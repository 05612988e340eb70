/// <summary>
/// A mutable pair of floats with a getter and setter for each. Both values start at 0.
/// </summary>
internal sealed class ValuePair
{
    public float GetPrimaryValue()
    {
        return this.primaryValue;
    }

    public void SetPrimaryValue(float a)
    {
        this.primaryValue = a;
    }

    public float GetSecondaryValue()
    {
        return this.secondaryValue;
    }

    public void SetSecondaryValue(float a)
    {
        this.secondaryValue = a;
    }

    private float primaryValue;

    private float secondaryValue;
}
