using System;

internal interface IReflectionInfo
{
    string GetName();

    bool IsReadOnly();

    Type GetTargetType();

    Type GetDeclaringType();

    void SetTargetType(Type type);

    int GetIndex();

    void SetIndex(int index);

    ScalarStyle GetMetadata();

    void SetMetadata(ScalarStyle metadata);

    /// <summary>
    /// The Attribute constraint makes a non-attribute T fail at compile time.
    /// </summary>
    T GetAttribute<T>() where T : Attribute;

    BindingBase Convert(object value);

    void SetValue(object target, object value);
}
