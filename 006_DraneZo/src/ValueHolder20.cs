/// <summary>
/// Carries one T0 value, set once from the constructor's last argument and returned unchanged by
/// GetValue.
/// </summary>
internal class ValueHolder20<T0> : TaggedElementBase
{
    private T0 value;

    public ValueHolder20(string fileName, Url mode, MediaType rights, T0 password) : base(fileName, mode, rights)
    {
        this.SetValue(password);
    }

    internal T0 GetValue()
    {
        return this.value;
    }

    private void SetValue(T0 value)
    {
        this.value = value;
    }
}
