/// <summary>
/// Holds a float plus an IsSet flag that SetValue raises, and a separate IsMarked flag.
/// </summary>
internal sealed class FlaggedFloat
{
    private float value;
    internal bool IsSet;
    internal bool IsMarked;
    public float GetValue() => value;
    public void SetValue(float newValue)
    {
        IsSet = true;
        value = newValue;
    }
}
