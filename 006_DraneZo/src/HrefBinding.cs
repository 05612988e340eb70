/*
 * Exposes a hyperlink record to the binding layer as a single read-only property. Its value is the
 * record's Href node wrapped through NodeFactory with the current context.
 */
using System;

internal sealed class HrefBinding : BindingBase<HyperlinkRecord>
{
    public HrefBinding(BindingContext b) : base(b) { }

    #region Properties implementation
    public override string DisplayName { get { return StringTable.GetString(1666238385); } }

    public override string Category { get { return StringTable.GetString(1666240604); } }

    protected override void Register(BindingRegistry<HyperlinkRecord>.Registrar i)
    {
        i.AddProperty(StringTable.GetString(1666568924), ValueKind.ReadOnly, new Func<HyperlinkRecord, ResultValue>(GetHref), (Action<HyperlinkRecord, ResultValue>)null);
    }

    private ResultValue GetHref(HyperlinkRecord link)
    {
        DomNode node = link.Href;
        // A record without an Href node reports null instead of a wrapped node.
        if (node == null)
        {
            return null;
        }
        return NodeFactory.Create(node, GetContext()).ToResult();
    }
    #endregion
}
