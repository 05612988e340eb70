/*
 * Pairs a target type with a converter factory and a flag set describing where the value comes
 * from. The constructor and setters are private, so the values stay fixed once an instance is
 * built.
 */
using System;

internal sealed class TypeMapping2
{
    private FlagSet3 valueSource;
    private Type targetType;
    private ServiceFactory converter;

    private TypeMapping2(Type type, ServiceFactory factory, FlagSet3 source)
    {
        SetTargetType(type);
        SetConverter(factory);
        SetValueSource(source);
    }

    internal FlagSet3 GetValueSource()
    {
        return valueSource;
    }

    private void SetValueSource(FlagSet3 value)
    {
        valueSource = value;
    }

    internal Type GetTargetType()
    {
        return targetType;
    }

    private void SetTargetType(Type value)
    {
        targetType = value;
    }

    internal ServiceFactory GetConverter()
    {
        return converter;
    }

    private void SetConverter(ServiceFactory value)
    {
        converter = value;
    }

    public override string ToString()
    {
        // The converter is not included in the text.
        return string.Format(StringDecoder2.GetString(1580450994), GetTargetType(), GetValueSource());
    }
}
