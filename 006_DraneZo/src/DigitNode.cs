/// <summary>
/// Abstract node holding one byte digit; WriteDigit first passes the prefix to gyfv, then writes
/// the digit itself.
/// </summary>
internal abstract class DigitNode : BaseNode
{
    private byte digit;

    internal DigitNode(byte digit, ParseContext context) : base(context)
    {
        this.digit = digit;
    }

    internal byte GetDigit()
    {
        byte result = digit;
        return result;
    }

    internal void WriteDigit(OutputWriter writer, string prefix)
    {
        writer.gyfv(prefix);

        // Values 0 to 15 go to gyfy as numbers; 16 becomes '*' and anything above 16 becomes '-'.
        if (digit < 16)
            writer.gyfy(digit);
        else
            writer.gyfr(digit == 16 ? '*' : '-');
    }
}
