/// <summary>
/// Returns a value and accepts an INotifiable listener.
/// </summary>
interface IValueHolder2
{
    object GetValue();
    void SetListener(INotifiable p0);
}
