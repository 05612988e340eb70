/// <summary>
/// Holds one character read through bsdx and written through bsdy; PushIfMismatch stores text's
/// first character only when it differs, reporting true, and CreateCopy yields a new slot carrying
/// the current value.
/// </summary>
internal sealed class CharSlot : CharSourceBase
{
    public override bool PushIfMismatch(String text)
    {
        Char candidate;
        candidate = text[0];
        if ((Char) this.bsdx() != candidate)
        {
            this.bsdy((Object) candidate);
            return true;
        }
        else
        {
            return false;
        }
    }

    public override String ToText()
    {
        return this.bsdx().ToString();
    }

    protected override CharSourceBase CreateCopy()
    {
        CharSlot copy = new CharSlot();
        copy.bsdy(this.bsdx());
        return copy;
    }
}
