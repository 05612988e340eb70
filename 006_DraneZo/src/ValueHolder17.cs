/// <summary>
/// Keeps its value in ContextScope2, keyed by this instance; a null lookup yields default(T).
/// </summary>
sealed class ValueHolder17<T> : IValueHolder5<T>, BindingKey
{
    public T GetValue()
    {
        object item = ContextScope2.GetValue(this);
        return item == null ? default(T) : (T)item;
    }

    public void SetValue(T value) => ContextScope2.SetValue(this, value);
}
