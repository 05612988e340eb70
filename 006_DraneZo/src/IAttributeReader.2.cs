/*
 * Describes one member to be serialized: its name, whether it is required, its member and declared
 * types, its order and its scalar style. GetValue reads the member from a target object and
 * SetValue writes it.
 */
using System;

internal interface IAttributeReader
{
    string GetName();

    bool IsRequired();

    Type GetMemberType();

    Type GetDeclaredType();

    void SetDeclaredType(Type type);

    int GetOrder();

    void SetOrder(int order);

    ScalarStyle GetScalarStyle();

    void SetScalarStyle(ScalarStyle style);

    T GetAttribute<T>() where T : Attribute;

    IValueHolder2 GetValue(object target);

    void SetValue(object target, object value);
}
