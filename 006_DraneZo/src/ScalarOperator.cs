/*
 * Represents an instruction carrying one number. The parse method pulls the number out of a raw
 * instruction string, and Write applies it as a rotation scaled by line spacing through the
 * graphics context. ToString rebuilds instruction text from the number. The flag is set when the
 * text has no '+' and the parsed value is zero or positive.
 */
using System;

internal sealed class ScalarOperator : Placeholder
{
    private float amount;
    private bool hasSign;

    public override string GetOperatorName() { return StringDecoder2.GetString(1581198965); }

    public float GetAmount() { return this.amount; }
    public void SetAmount(float value) { this.amount = value; }

    public bool GetHasSign() { return this.hasSign; }
    public void SetHasSign(bool value) { this.hasSign = value; }

    public override int __nffe9dc188f2578eaab895e81(string rawInstruction)
    {
        // Drops the first two characters and the last one; for example, an 8-character input keeps
        // indices 2 through 6.
        var str = rawInstruction.Substring(2, rawInstruction.Length - 1 - 2);
        // When a '+' appears anywhere, parsing starts after the first character of the trimmed
        // text, and the flag keeps its previous value.
        if (str.IndexOf('+') > -1)
            this.amount = float.Parse(str.Substring(1), (IFormatProvider)NumberFormatterBase.bbsu);
        else
        {
            this.amount = float.Parse(str, (IFormatProvider)NumberFormatterBase.bbsu);
            if (this.amount >= 0.0f)
                this.hasSign = true;
        }

        return 0;
    }

    public override void Write(IGraphicsContext3 context)
    {
        // The value is applied only within ±32767 and only when it is nonzero or flagged; for
        // example, 0 without the flag writes nothing.
        if (this.amount >= -32767.0f && this.amount <= 32767.0f && (this.amount != 0.0f || this.hasSign))
            context.SetRotation(PageGeometry.MultiplyByLineSpacing(this.amount, context.GetBlend().__n0de0537a93528183461949c6()), this.hasSign);
    }

    public override string ToString()
    {
        string str = this.amount.ToString((IFormatProvider)NumberFormatterBase.FourDigitFormat);
        // A positive value without the flag gets a fixed prefix before it is substituted into the
        // template.
        if (!this.hasSign && this.amount > 0.0f)
            str = StringDecoder2.GetString(1580665414) + str;
        return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581198863).Replace(StringDecoder2.GetString(1580711850), str);
    }
}
