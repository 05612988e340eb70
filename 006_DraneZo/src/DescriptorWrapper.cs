/// <summary>
/// Wraps another candidate, forwarding type, access, read-only checks and value reads and writes to
/// it while keeping its own name and order. The name is copied from the wrapped candidate at
/// construction, so renaming the wrapper leaves the wrapped candidate unchanged. The order starts
/// at zero and is never taken from the inner candidate.
/// </summary>
internal sealed class DescriptorWrapper : Candidate
{
    private readonly Candidate inner;
    private string name;
    private int order;

    public DescriptorWrapper(Candidate cpt)
    {
        inner = cpt;
        SetName(cpt.GetName());
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetName() => name;

    internal void SetName(string value) => name = value;

    [System.Runtime.CompilerServices.SpecialName]
    public System.Type GetPropertyType() => inner.GetPropertyType();

    [System.Runtime.CompilerServices.SpecialName]
    public System.Type GetValueType() => inner.GetValueType();

    /// <summary>
    /// Changes to value type and access go to the wrapped candidate rather than to the wrapper.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public void SetValueType(System.Type t) => inner.SetValueType(t);

    [System.Runtime.CompilerServices.SpecialName]
    public int GetOrder() => order;

    [System.Runtime.CompilerServices.SpecialName]
    public void SetOrder(int value) => order = value;

    [System.Runtime.CompilerServices.SpecialName]
    public ScalarStyle GetAccess() => inner.GetAccess();

    [System.Runtime.CompilerServices.SpecialName]
    public void SetAccess(ScalarStyle access) => inner.SetAccess(access);

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsReadOnly() => inner.IsReadOnly();

    public void SetValue(object key, object value) => inner.SetValue(key, value);

    public IBindingInfo ResolveValue(object key) => inner.ResolveValue(key);
}
