using System;

internal sealed class NumericCharacterReference : ValueBase3
{
    private int codePoint;

    public override string GetText()
    {
        return StringTable5.Lookup(-844198066);
    }

    /// <summary>Returns the unicode number as integer</summary>
    public int GetCodePoint()
    {
        return this.codePoint;
    }

    /// <summary>Sets the unicode number by the given value</summary>
    /// <param name="number"></param>
    public void SetCodePoint(int number)
    {
        this.codePoint = number;
    }

    /// <summary>Sets the unicode symbol by the given string.</summary>
    /// <param name="text"></param>
    public override int ParseCodePoint(string text)
    {
        // Drops the first two characters and the last one, then parses the rest as decimal. For
        // example, "&#65;" becomes "65" and then 65. The text must be at least three characters
        // long, and non-decimal digits make int.Parse throw.
        this.codePoint = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return this.codePoint;
    }

    public override void WriteTo(RenderContext2 writer)
    {
        // Only code points from 0 to 32767 are written. Anything outside that range writes
        // nothing.
        if ((this.codePoint >= 0) && (this.codePoint <= 32767))
        {
            writer.__n2ff75555c49f1df140bf29d8(__n5514c7aa17a58222ba8d7ef4(), this.codePoint, true);
        }
    }

    /// <summary>
    /// Overriden. Returns a String that represents the current Object.
    /// </summary>
    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(ValueBase3.bmms + StringTable5.Lookup(-844198060).Replace(StringTable5.Lookup(-844751025), this.codePoint.ToString()));
        return builder.ToString();
    }
}
