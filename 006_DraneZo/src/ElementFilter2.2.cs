/// <summary>
/// Marks a node for removal when it matches one of three name-based rules. Each rule is switched
/// off by setting its own flag to true, and all flags start false, so every rule is active by
/// default. Evaluate turns the match into Remove, or None otherwise.
/// </summary>
internal sealed class ElementFilter2 : ElementRewriteBase
{
    private bool skipWhitespace;

    private bool keepElement;

    private bool processOnce;

    internal bool IsSkipWhitespace()
    {
        return skipWhitespace;
    }

    internal void SetSkipWhitespace(bool value)
    {
        skipWhitespace = value;
    }

    internal bool IsKeepElement()
    {
        return keepElement;
    }

    internal void SetKeepElement(bool value)
    {
        keepElement = value;
    }

    internal bool IsProcessOnce()
    {
        return processOnce;
    }

    internal void SetProcessOnce(bool value)
    {
        processOnce = value;
    }

    public override RewriteResult Evaluate(Node3 element)
    {
        if (!IsRemovable(element))
        {
            return RewriteResult.None;
        }
        return RewriteResult.Remove;
    }

    private bool IsRemovable(Node3 element)
    {
        // The first two rules need a name match and an empty gnlf result.
        if (!IsSkipWhitespace() && element.LocalName == StringTable5.Lookup(-844711529) && Node3.ChildIterator.gnlf(element).Length == 0)
        {
            return true;
        }
        if (!IsKeepElement() && element.LocalName == StringTable5.Lookup(-844942397) && Node3.ChildIterator.gnlf(element).Length == 0)
        {
            return true;
        }
        // The third rule needs a name match and a false result from fgrg. The cast assumes any
        // node with that name is an Element6.
        if (!IsProcessOnce() && element.LocalName == StringTable5.Lookup(-845110208) && !((Element6)element).fgrg(StringTable5.Lookup(-844916108)))
        {
            return true;
        }
        return false;
    }
}
