/// <summary>
/// Reads a minimum and a maximum width as integers from parse-context fields 208 and 205 after the
/// base identity is read. Its __n719701aefac49ebdb4abe2dc override delegates to the base only when
/// DepthOfKind(70) is non-negative. Otherwise it reports through ajwv with ajwk, ajwp().ajxd(), a
/// decoded scope, its own name and another decoded string, and the base handling is skipped.
/// GetKindCode returns 64.
/// </summary>
internal sealed class Marker2 : TreeWalker5
{
    private int minimumWidth;

    private int maximumWidth;

    public override void __n719701aefac49ebdb4abe2dc(string name, IViewportInfo viewport, IStringTable strings, ParseContext parseContext)
    {
        if (DepthOfKind(70) < 0)
        {
            ajwv(ajwk, ajwp().ajxd(), StringDecoder2.GetString(1580666737), __n3fabb84777053298af0acb1f(), StringDecoder2.GetString(1579541334));
        }
        else
        {
            base.__n719701aefac49ebdb4abe2dc(name, viewport, strings, parseContext);
        }
    }

    public override void ReadIdentity(ParseContext parseContext)
    {
        base.ReadIdentity(parseContext);
        minimumWidth = parseContext.alau(208).__n89fb19598f301a1da5586b5c();
        maximumWidth = parseContext.alau(205).__n89fb19598f301a1da5586b5c();
    }

    public int GetMinimumWidth()
    {
        return minimumWidth;
    }

    public int GetMaximumWidth()
    {
        return maximumWidth;
    }

    public override string __n3fabb84777053298af0acb1f()
    {
        return StringDecoder2.GetString(1580716761);
    }

    public override int GetKindCode()
    {
        return 64;
    }
}
