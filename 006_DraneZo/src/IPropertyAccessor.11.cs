/// <summary>
/// Generic property accessor where every method ends with a context of T; CanAssign checks a target
/// type against either a source type info or a reflected field, and SetTypedValue and ConvertValue
/// take System.Type arguments.
/// </summary>
internal interface IPropertyAccessor<T>
{
    bool HasValue(IRuntimeTypeInfo info, T context);

    bool CanAssign(IRuntimeTypeInfo source, IRuntimeTypeInfo target, T context);

    bool CanAssign(IReflectedField field, IRuntimeTypeInfo target, T context);

    void SetValue(IRuntimeTypeInfo info, T context);

    void SetTypedValue(IRuntimeTypeInfo info, System.Type sourceType, System.Type targetType, T context);

    void AddValue(IRuntimeTypeInfo info, T context);

    void ConvertValue(IRuntimeTypeInfo info, System.Type type, T context);

    void RemoveValue(IRuntimeTypeInfo info, T context);
}
