/// <summary>
/// Exposes a key, a value and a replaceable list of IValueWrapper items.
/// </summary>
internal interface IAttributeSet2
{
    object GetKey();
    object GetValue();
    System.Collections.Generic.IList<IValueWrapper> GetWrappers();
    void SetWrappers(System.Collections.Generic.IList<IValueWrapper> value);
}
