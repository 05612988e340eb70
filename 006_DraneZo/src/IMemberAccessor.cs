/*
 * Describes a reflected member: its name, static flag, declaring and return types, index, access
 * style and attributes. It also reads and writes the member's value on a target object.
 */
using System;

internal interface IMemberAccessor
{
    string GetName();
    bool IsStatic();
    Type GetDeclaringType();
    Type GetReturnType();
    void SetReturnType(Type type);
    int GetIndex();
    void SetIndex(int index);
    ScalarStyle GetAccess();
    void SetAccess(ScalarStyle access);
    T GetAttribute<T>() where T : Attribute;
    IValueConverter2 GetValue(object target);
    void SetValue(object target, object value);
}
