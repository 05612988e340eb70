/// <summary>
/// The parameterless constructor marks presence; the value constructor leaves the flag false, so
/// IsPresent is true only for the parameterless form.
/// </summary>
internal sealed class Maybe<T>
{
    private bool flag;
    private T value;
    internal Maybe()
    {
        this.SetFlag(true);
    }
    internal Maybe(T value)
    {
        this.SetValue(value);
    }
    internal bool IsPresent()
    {
        return flag;
    }
    private void SetFlag(bool newFlag)
    {
        flag = newFlag;
    }
    internal T GetValue()
    {
        return value;
    }
    private void SetValue(T newValue)
    {
        value = newValue;
    }
}
