/*
 * Reflection-style member description: name, abstractness, base and element types, integer flags
 * and members. It also offers typed attribute lookup, converter creation for a target, and
 * property assignment.
 */
using System;

internal interface IMemberInfo
{
    string GetName();
    bool IsAbstract();
    Type GetBaseType();
    Type GetElementType();
    void SetBaseType(Type type);
    int GetFlags();
    void SetFlags(int flags);
    ScalarStyle GetMembers();
    void SetMembers(ScalarStyle members);
    T GetAttribute<T>() where T : Attribute;
    IValueConverter4 CreateConverter(object target);
    void SetProperty(object target, object value);
}
