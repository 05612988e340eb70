/*
 * Fixed set of four tag values, each built from a decoded string; Parse maps text back to the
 * matching shared instance without regard to case, so tags can be compared by reference.
 */
using System;

internal sealed class Tag2
{
    private string _value;

    private Tag2(string name)
    {
        _value = name;
    }

    public static Tag2 First = new Tag2(StringDecoder2.GetString(1579530927));

    public static Tag2 Second = new Tag2(StringDecoder2.GetString(1579530912));

    public static Tag2 Third = new Tag2(StringDecoder2.GetString(1579530933));

    public static Tag2 Fourth = new Tag2(StringDecoder2.GetString(1579517257));

    public string GetValue()
    {
        return _value;
    }

    public static Tag2 Parse(string value)
    {
        // Both sides are lowered with the current culture before comparing; text that matches none
        // of the four throws ArgumentException with the input appended to the message.
        string text = value.ToLower();
        if (text == First.GetValue().ToLower())
        {
            return First;
        }
        if (text == Second.GetValue().ToLower())
        {
            return Second;
        }
        if (text == Third.GetValue().ToLower())
        {
            return Third;
        }
        if (text == Fourth.GetValue().ToLower())
        {
            return Fourth;
        }
        throw new ArgumentException(StringDecoder2.GetString(1579517277) + value);
    }

    private object Resolve()
    {
        return Parse(GetValue());
    }

    public override string ToString()
    {
        // Prefixes the raw value with a decoded string, so ToString and GetValue return different
        // text.
        return StringDecoder2.GetString(1579517307) + _value;
    }
}
