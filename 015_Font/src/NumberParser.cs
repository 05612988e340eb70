/*
 * Recognises a decimal number in a byte input for the search-node framework. A match may start
 * only at a digit. Digits and at most one '.' are added to a text buffer one byte at a time, and
 * the first other byte ends the number. When the host is notified, the text is parsed into number.
 * Reset sets number to double.MinValue, clears the text and allows one decimal point again.
 */
using System.Text;

internal sealed class NumberParser : SearchNode
{
    private double number;
    private StringBuilder text;
    private bool allowDecimalPoint;
    private bool decimalPointSeen;

    public NumberParser(SearchNode parent, byte[] input)
        : base(parent, input)
    {
        this.Suffixes = new byte[0][];
        this.Prefixes = new byte[0][];
        this.text = new StringBuilder();
    }

    public double GetNumber()
    {
        return this.number;
    }

    public void SetNumber(double value)
    {
        this.number = value;
    }

    public override void Reset()
    {
        this.number = double.MinValue;
        this.text = new StringBuilder();
        this.allowDecimalPoint = true;
        this.decimalPointSeen = false;
        base.Reset();
    }

    protected override bool TryMatchAt(int index, out byte[] match, out int position)
    {
        position = -1;
        match = null;
        // A number can begin only where a digit starts. The match bytes are empty because the
        // number's text is gathered separately by Advance.
        if (!NumericText.StartsWithDigit(this.Input, index))
        {
            return false;
        }
        position = index;
        match = new byte[0];
        return true;
    }

    protected override byte[] FindMatch(int index, out int position)
    {
        byte[] match;

        position = -1;
        // A digit continues the number, so this returns null with position -1.
        if (NumericText.StartsWithDigit(this.Input, index))
        {
            return null;
        }
        // Byte 46 is '.', accepted once per number; e.g. in "3.1.4" the second '.' ends the number
        // with position at the preceding digit.
        if (this.allowDecimalPoint && !this.decimalPointSeen && this.Input[index] == 46)
        {
            this.decimalPointSeen = true;
            match = null;
        }
        else
        {
            // Any other byte ends the number at the previous byte; e.g. for "12a" the end position
            // is the index of '2'.
            position = index - 1;
            match = new byte[0];
        }
        return match;
    }

    protected override void Advance(int index)
    {
        // Each consumed byte is decoded as ASCII and appended before the base advances.
        this.text.Append(Encoding.ASCII.GetString(new byte[] { this.Input[index] }));
        base.Advance(index);
    }

    protected override void NotifyHost()
    {
        // Parsing happens only on notification, so number holds the Reset value until a match
        // completes.
        this.number = NumericText.ParseDouble(this.text.ToString());
        base.NotifyHost();
    }
}
