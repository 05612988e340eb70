internal sealed class DisplayNameProvider5 : Strategy
{
    public override string GetDisplayName()
    {
        // A fixed display name.
        return StringDecoder2.GetString(1579421529);
    }
}
