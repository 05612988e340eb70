/*
 * A script value for undefined, shared through one static instance that is created with kind
 * Undefined. It reports length 0, ignores length writes and returns no property. It converts to
 * null, false and NaN, and takes its type name, class name and text from the lookup table.
 */
using System;
using System.Runtime.CompilerServices;

[Serializable]
internal sealed class UndefinedValue : ScriptValue
{
    public static UndefinedValue Instance;

    static UndefinedValue()
    {
        var value = new UndefinedValue();
        value.SetKind(ParameterKind.Undefined);
        Instance = value;
    }

    public override int GetLength()
    {
        return 0;
    }

    public override void SetLength(int i)
    {
    }

    public override ConfigurableBase GetProperty(string s)
    {
        return default(ConfigurableBase);
    }

    public override string GetTypeName()
    {
        return StringTable5.Lookup(-845030916);
    }

    public override string GetClassName()
    {
        return StringTable5.Lookup(-844992969);
    }

    public override string ToString()
    {
        return StringTable5.Lookup(-844992969);
    }

    public override object ToObject()
    {
        return null;
    }

    public override bool ToBoolean()
    {
        return default(bool);
    }

    public override double ToNumber()
    {
        return Double.NaN;
    }
}
