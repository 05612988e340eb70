/*
 * A token holding a float that is parsed from text. It is written out only when it lies in 0 to
 * 32767, and it is rendered back to text through a string-table template.
 */
using System;
using DraneZo.Filters;

internal sealed class RealObject: TokenBase
{
    float number;
    [System.Runtime.CompilerServices.SpecialName()]
    public override string GetKeyword()
    {
        return StringTable.aeqn(-567139680);
    }
    public float GetValue()
    {
        return number;
    }
    public void SetValue(float value)
    {
        number = value;
    }
    public override int __n62dede681863b3feb9f840ed(string text)
    {
        // Drops the first two characters and the last one. For a 6-character text this is
        // Substring(2, 3), keeping indices 2 to 4. Text shorter than 3 characters throws.
        string digits = text.Substring(2, text.Length - 1 - 2);
        number = float.Parse(digits, gkus);
        return 0;
    }
    public override void WriteTo(IDocumentWriter writer)
    {
        // Negative values, values above 32767 and NaN all fail this test, so nothing is written
        // for them.
        if (number >= 0 && number <= 32767)
        {
            writer.GetImage().__n6d54d8770c542d1432e1f49f(number);
        }
    }
    public override string ToString()
    {
        string text = __nd2db88c73c200d303fe45045(number, gkur);
        return gkup + StringTable.aeqn(-567139670).Replace(StringTable.aeqn(-566604829), text);
    }
};
