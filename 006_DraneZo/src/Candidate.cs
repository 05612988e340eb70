/// <summary>
/// Describes one member: its name, read-only flag, property and value types, settable order and
/// access, attribute lookup, and value get/set on a target.
/// </summary>
internal interface Candidate {
    string GetName();
    bool IsReadOnly();
    System.Type GetPropertyType();
    System.Type GetValueType();
    void SetValueType(System.Type value);
    int GetOrder();
    void SetOrder(int value);
    ScalarStyle GetAccess();
    void SetAccess(ScalarStyle value);
    T GetAttribute<T>() where T : System.Attribute;
    IBindingInfo ResolveValue(object target);
    void SetValue(object target, object value);
}
