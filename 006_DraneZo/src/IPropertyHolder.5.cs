/// <summary>
/// Holds an enabled flag, a settable PropertyValue and a getter-only tag object.
/// </summary>
internal interface IPropertyHolder
{
    bool GetEnabled();
    void SetEnabled(bool enabled);

    PropertyValue GetValue();
    void SetValue(PropertyValue value);
    object GetTag();

}
