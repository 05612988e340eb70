/// <summary>
/// Reads and writes a value on a holder object, with a settable IFactory2 descriptor.
/// </summary>
internal interface IPropertyAccessor
{
    object GetValue(object holder);

    void SetValue(object holder, object value);

    IFactory2 GetDescriptor();

    void SetDescriptor(IFactory2 descriptor);
}
