/// <summary>
/// Reflection-style view of one member: its name, static flag, types, index, flags, attribute
/// lookup, and value get and set on a target. Calling GetType through this interface runs the
/// interface member, not object.GetType.
/// </summary>
internal interface IMemberAccessor
{
    string GetName();
    bool IsStatic();
    System.Type GetType();
    System.Type GetDeclaringType();
    void SetDeclaringType(System.Type type);
    int GetIndex();
    void SetIndex(int index);
    IFlagsValue GetFlags();
    void SetFlags(IFlagsValue flags);
    T GetAttribute<T>() where T : System.Attribute;
    IValueProvider2 GetValue(object target);
    void SetValue(object target, object value);
}
