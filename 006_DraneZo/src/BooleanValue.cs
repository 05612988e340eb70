/*
 * Script value that holds one bool and presents it as an object, a bool, a number and one of two
 * decoded strings. Its type names also come from the string decoder.
 */
using System;

[Serializable]

internal sealed class BooleanValue : mcg

{

    private bool booleanValue;

    public BooleanValue(ScriptValue scriptValue)

        : this(false, scriptValue)

    {

        booleanValue = false;

    }

    public BooleanValue(bool value, ScriptValue scriptValue)

        : base(scriptValue)

    {

        booleanValue = value;

    }

    public override object GetValue()

    {

        return booleanValue;

    }

    public override string GetTypeName()

    {

        return StringDecoder2.GetString(1580226420);

    }

    public override string GetFullName()

    {

        return StringDecoder2.GetString(1580888184);

    }

    public override bool GetBoolean()

    {

        return booleanValue;

    }

    public override string ToString()

    {

        return booleanValue ? StringDecoder2.GetString(1580669102) : StringDecoder2.GetString(1580717535);

    }

    public static double ToNumber(bool input)

    {

        // Maps true to 1 and false to 0, so GetDouble on a true value returns 1.0.
        return input ? 1 : 0;

    }

    public override double GetDouble()

    {

        return ToNumber(booleanValue);

    }
}
