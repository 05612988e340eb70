/// <summary>
/// Accepts every message. On release, it builds a hyperlink from fixed strings, a value from the
/// arguments, the Base64 of a byte array and a hash, then passes the link on.
/// </summary>
internal sealed class SignatureValidator : MessageDispatcher
{
    public override bool HandleMessage(ActionArgs args)
    {
        return true;
    }

    public override void HandleRelease(ActionArgs args)
    {
        string encoded = System.Convert.ToBase64String(args.gfnv().edbn().elgf());
        args.gfnr().eloq().efge(new Hyperlink2(StringTable5.Lookup(-844768866) + (string)args.gfnv().edbm().exli().ftim() + StringTable5.Lookup(-844706312) + encoded + args.gfnr().eloi().Hash));
    }
}
