/// <summary>
/// Describes a property by its name, read-only flag, declaring type, property type and index, and
/// the property type and index can be set. It also reads an attribute of a requested type, returns
/// a value descriptor for a target object, and sets the value on a target.
/// </summary>
internal interface IPropertyDescriptor
{
    string GetName();
    bool IsReadOnly();
    System.Type GetDeclaringType();
    System.Type GetPropertyType();
    void SetPropertyType(System.Type type);
    int GetIndex();
    void SetIndex(int index);
    ScalarStyle GetConverter();
    void SetConverter(ScalarStyle converter);
    T GetAttribute<T>() where T : System.Attribute;
    IValueDescriptor GetValueInfo(object target);
    void SetValue(object target, object value);
}
