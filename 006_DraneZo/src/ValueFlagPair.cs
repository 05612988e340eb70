/// <summary>
/// An immutable pair of a float scale and a visibility flag. Both are set once in the constructor
/// through private setters.
/// </summary>
internal sealed class ValueFlagPair
{
    private float scale;
    private bool visible;

    public ValueFlagPair(float scale, bool visible)
    {
        SetScale(scale);
        SetVisible(visible);
    }

    internal float GetScale() => scale;

    private void SetScale(float value)
    {
        scale = value;
    }

    internal bool GetVisible() => visible;

    private void SetVisible(bool value)
    {
        visible = value;
    }
}
