/// <summary>
/// Accepts tokens whose dtfv value has kind atno and azum false; Process casts that value to
/// eai&lt;ContentItem&gt; and forwards its bidm result.
/// </summary>
internal class NodeFilter2 : rjl
{
    public override bool Accepts(ofl token)
    {
        if (token.dtfv().azuh() == FormatCatalog.ccb.atno)
        {
            return !token.dtfv().azum();
        }
        return false;
    }

    public override void Process(ofl token)
    {
        eai<ContentItem> elementToken = (eai<ContentItem>)token.dtfv();

        Process(token, elementToken.bidm());
    }
}
