/*
 * Reflection-style member descriptor with name, public flag, declaring and settable return Type,
 * numeric id, ScalarStyle owner, typed attribute lookup, and value get and set on a container.
 */
using System;

internal interface IReflectionInfo
{
    string GetName();

    bool IsPublic();

    Type GetDeclaringType();

    Type GetReturnType();

    void SetReturnType(Type idType);

    int GetId();

    void SetId(int id);

    ScalarStyle GetOwner();

    void SetOwner(ScalarStyle marker);

    T GetAttribute<T>() where T : System.Attribute;

    IScalarInfo GetValue(object container);

    void SetValue(object container, object value);
}
