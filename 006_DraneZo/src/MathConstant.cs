/*
 * A CSS math keyword that resolves to a numeric length through a table mapping five keyword names
 * to PI, E, positive infinity, negative infinity and NaN.
 */
#region Using directives
using System;
using System.Collections.Generic;
#endregion

internal sealed class MathConstant : CssValue2
{
    private String text;

    public static readonly Dictionary<String, Double> Constants = new()
    {
        {StringDecoder2.GetString(1580608891), Math.PI},
        {StringDecoder2.GetString(1580565547), Math.E},
        {StringDecoder2.GetString(1580596644), Double.PositiveInfinity},
        {StringDecoder2.GetString(1580384092), Double.NegativeInfinity},
        {StringDecoder2.GetString(1580384108), Double.NaN}
    };

    public MathConstant(String keywordName) : base(1)
    {
        SetText(keywordName);
    }

    internal String GetText()
    {
        return this.text;
    }

    internal void SetText(String keywordName)
    {
        this.text = keywordName;
    }

    public override String CSSText
    {
        get
        {
            return this.GetText();
        }

        // Assigning CSSText throws NotSupportedException, so only SetText changes the keyword.
        set => throw new NotSupportedException();
    }

    /// <summary>
    /// A name missing from Constants throws KeyNotFoundException. The double is narrowed to float,
    /// so PI and E lose precision, while infinities and NaN carry through.
    /// </summary>
    public override CssValue2 Resolve(EvaluationContext cfg, EvaluationOptions stack)
    {
        return new LengthValue3((float)Constants[GetText()], 1);
    }
}
