/// <summary>
/// Holds mutable layout settings behind getter and setter pairs: two integers that both start at
/// zero, and enabled and visible flags that start false and true. It also holds a DrawState2
/// created with the object, which has a getter but no setter.
/// </summary>
internal sealed class LayoutState5
{
    private int firstValue = 0;

    private int secondValue;

    private bool isEnabled = false;

    private bool isVisible = true;

    private DrawState2 innerState = new DrawState2();

    public int GetFirstValue()
    {
        return firstValue;
    }

    public void SetFirstValue(int value)
    {
        firstValue = value;
    }

    public int GetSecondValue()
    {
        return secondValue;
    }

    public void SetSecondValue(int value)
    {
        secondValue = value;
    }

    public bool GetIsEnabled()
    {
        return isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        isEnabled = value;
    }

    public bool GetIsVisible()
    {
        return isVisible;
    }

    public void SetIsVisible(bool value)
    {
        isVisible = value;
    }

    public DrawState2 GetInnerState()
    {
        return innerState;
    }
}
