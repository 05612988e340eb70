/*
 * Reads a format key, two counts and an enabled flag from a parse context after the base identity,
 * then exposes them through getters. The same call on its owner runs both when the element
 * registers and when it detaches.
 */
#nullable enable
internal sealed class ElementState5 : BlockProperties
{
    private CellFormatKey formatKey;
    private int primaryCount;
    private int secondaryCount;
    private bool enabled;
    public override void ReadIdentity(ParseContext context)
    {
        base.ReadIdentity(context);
        this.formatKey = context.albt();
        this.primaryCount = context.alau(311).__n1b5b28726e7004ba7e36b5cc().__nfdddb520be426e978c75bfbd();
        this.secondaryCount = context.alau(310).__n1b5b28726e7004ba7e36b5cc().__nfdddb520be426e978c75bfbd();
        // bool.Parse accepts only True or False, ignoring case and surrounding whitespace, and
        // throws FormatException on any other text.
        this.enabled = bool.Parse(context.alau(309).ToString());
    }
    public override string __n3fabb84777053298af0acb1f()
    {
        return StringDecoder2.GetString(1579517351);
    }
    public CellFormatKey GetRootNode()
    {
        return this.formatKey;
    }
    public bool IsEnabled()
    {
        return this.enabled;
    }
    public int GetSecondaryCount()
    {
        return this.secondaryCount;
    }
    public int GetPrimaryCount()
    {
        return this.primaryCount;
    }
    internal override void RegisterIdentity()
    {
        base.RegisterIdentity();
        this.__nae3b982c77d919d21e4f6715().fyyu().dbvt(this);
    }
    internal override void OnDetaching()
    {
        this.__nae3b982c77d919d21e4f6715().fyyu().dbvt(this);
        base.OnDetaching();
    }
    public override int GetNodeType()
    {
        return 84;
    }
}
