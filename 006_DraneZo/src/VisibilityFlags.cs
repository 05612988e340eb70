/// <summary>
/// Holds three independent boolean flags with plain getters and setters.
/// </summary>
internal sealed class VisibilityFlags
{
    public VisibilityFlags()
    {
        // A new instance is visible, while isLocked and isSelected keep the default false until
        // set.
        SetIsVisible(true);
    }

    public bool GetIsLocked()
    {
        bool result = this.isLocked;
        return result;
    }

    public void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    public bool GetIsVisible()
    {
        bool result = this.isVisible;
        return result;
    }

    public void SetIsVisible(bool value)
    {
        isVisible = value;
    }

    public bool GetIsSelected()
    {
        bool result = this.isSelected;
        return result;
    }

    public void SetIsSelected(bool value)
    {
        isSelected = value;
    }

    // Fields

    private bool isLocked;
    private bool isVisible;
    private bool isSelected;
}
