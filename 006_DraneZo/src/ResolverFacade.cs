/*
 * Wraps one nhw built from a ResourceContext and forwards each call to it. GetResolver returns
 * that same instance, so calls made through it act on the object the facade uses.
 */
using DraneZo;
using System.Runtime.CompilerServices;

internal sealed class ResolverFacade
{
    private readonly nhw resolver;
    internal ResolverFacade(ResourceContext context)
    {
        resolver = new nhw(context);
    }

    public void Subscribe(ContentRecord sig, PdfDocument resTable)
    {
        // sig.AddEntry is passed as a delegate, which gives dhwg a way to add entries to sig.
        resolver.dhwg(sig.GetStore(), resTable, sig.AddEntry);
    }

    public RuleList2 Resolve(muu nonStreamObj, PdfDocument resTable)
    {
        return resolver.dhwj(nonStreamObj, resTable);
    }

    public RuleList2 Resolve(kpc data, PdfDocument resTable)
    {
        return resolver.dhwj(data, resTable);
    }

    public RuleList2 ResolveStrict(kpc data, PdfDocument resTable)
    {
        return resolver.dhwk(data, resTable);
    }

    public dqz<lwv[]> FindMatches(AttributeKey3 color1, AttributeKey3 color2, bool resultChanBasedOnSecond)
    {
        return resolver.dhwp(color1, color2, resultChanBasedOnSecond);
    }

    public nhw GetResolver()
    {
        return resolver;
    }
}
