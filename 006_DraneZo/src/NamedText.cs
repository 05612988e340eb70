/*
 * Wraps one mutable string that both GetValue and GetLabelText return; ToString puts a decoded
 * constant in front of it.
 */
using System;

[Serializable]
internal sealed class NamedText : ExceptionWrapper
{
    private String text;

    public NamedText(String v)
    {
        text = v;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Object GetValue()
    {
        return text;
    }

    public String GetLabelText()
    {
        return text;
    }

    public void SetLabelText(String v)
    {
        text = v;
    }

    public override String ToString()
    {
        return StringDecoder2.GetString(1581188485) + text;
    }
}
