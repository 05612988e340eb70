/// <summary>
/// Holds a sequence number parsed from tag text. When applied, a value from 0 to 32767 sets the
/// gradient size from that number and the blend count.
/// </summary>
internal sealed class SequenceTag : NumberFormatterBase
{
    private int sequence;

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581198756);
    }

    public int GetSequence()
    {
        return sequence;
    }

    public void SetSequence(int a)
    {
        sequence = a;
    }

    public override int Parse(string text)
    {
        // Drops the first two characters and the last one, so "ab12c" gives "12".
        sequence = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        if (sequence >= 0 && sequence <= 32767)
            context.GetGradient().SetSize(PageGeometry.ScaleDividedByCount(sequence, (int)context.GetBlend().GetCount()));
    }

    public override string ToString()
    {
        return base.ToString() + StringDecoder2.GetString(1581198782).Replace(StringDecoder2.GetString(1580711850), sequence.ToString());
    }
}
