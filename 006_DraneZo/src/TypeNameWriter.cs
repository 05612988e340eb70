/*
 * JSON converter for Type objects. It accepts Type and any subclass, and writes each one as a
 * scalar text item holding the type's assembly-qualified name, with empty credential and font
 * values.
 */
#pragma warning disable CS8981
#pragma warning disable CS0169
#pragma warning disable CS0414
#pragma warning disable CS0649
#pragma warning disable CS1591

using System;

internal sealed class TypeNameWriter : IJsonConverter
{
    public bool CanConvert(Type value)
    {
        return typeof(Type).IsAssignableFrom(value);
    }

    public void Write(IElementAcceptor writer, object value, Type valueType)
    {
        Type type = (Type)value;
        writer.Emit(new TextItem2(Credentials.Empty, DefaultFont.Empty, type.AssemblyQualifiedName, ScalarStyle.Any, true, false));
    }
}
