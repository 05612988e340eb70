/// <summary>
/// Reference holder that its class constraint limits to reference types, getting and setting a
/// quj&lt;T&gt; wrapper.
/// </summary>
internal interface IHolder<T> : IReferenceHolder<T> where T : class
{
    quj<T> GetValue();

    void SetValue(quj<T> value);
}
