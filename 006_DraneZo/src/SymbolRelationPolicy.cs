/// <summary>
/// An inline policy that always reports itself as a container. Both update methods change
/// newBaseObject and return false: one sets Magnification and the other calls ajcz. ResolveRelation
/// returns ContainerElementExist in two cases: when nodeParent and baseObjectParent.ajbm() both
/// carry ElementParentPresentationBlockWithOverflow, or when nodeParent's ajbe is a container
/// without ElementParentBodyDardRedirect. Otherwise it returns WordShiftedByTextElement.
/// GetParentRelation returns ContainerElementExist only when ajbg is non-null and a container.
/// CheckFlag and CheckFlagAlt are identical: GlyphElementSubsetParent on baseObjectParent gives
/// ContainerElementExist, and its absence gives WordIsContainerForLink.
/// </summary>
sealed class SymbolRelationPolicy : mer
{
    public override bool SetFlagsAndDeny(Context oldBaseObject, adn newBaseObject)
    {
        newBaseObject.ajda(adm.Magnification);
        return false;
    }
    public override bool ResetAndDeny(Context oldBaseObject, adn newBaseObject)
    {
        newBaseObject.ajcz();
        return false;
    }
    public override bpa ResolveRelation(adn nodeParent, adn baseObjectParent)
    {
        if ((nodeParent.ajbe().__n0277254f041dde7ca15749c6() & oyn.ElementParentPresentationBlockWithOverflow) == oyn.ElementParentPresentationBlockWithOverflow
            && (baseObjectParent.ajbm().ajbe().__n0277254f041dde7ca15749c6() & oyn.ElementParentPresentationBlockWithOverflow) == oyn.ElementParentPresentationBlockWithOverflow)
        {
            return bpa.ContainerElementExist;
        }
        if (nodeParent.ajbe().IsContainer() && (nodeParent.ajbe().__n0277254f041dde7ca15749c6() & oyn.ElementParentBodyDardRedirect) != oyn.ElementParentBodyDardRedirect)
        {
            return bpa.ContainerElementExist;
        }
        return bpa.WordShiftedByTextElement;
    }
    public override bpa GetParentRelation(adn nodeParent)
    {
        if (nodeParent.ajbg() != null && nodeParent.ajbg().ajbe().IsContainer())
        {
            return bpa.ContainerElementExist;
        }
        return bpa.WordShiftedByTextElement;
    }
    public override bool IsContainer()
    {
        return true;
    }
    public override rsx GetKind()
    {
        return rsx.Inline;
    }
    public override bpa CheckFlag(adn nodeParent, adn baseObjectParent)
    {
        if ((baseObjectParent.ajbe().__n0277254f041dde7ca15749c6() & oyn.GlyphElementSubsetParent) == oyn.GlyphElementSubsetParent)
        {
            return bpa.ContainerElementExist;
        }
        return bpa.WordIsContainerForLink;
    }
    public override bpa CheckFlagAlt(adn nodeParent, adn baseObjectParent)
    {
        if ((baseObjectParent.ajbe().__n0277254f041dde7ca15749c6() & oyn.GlyphElementSubsetParent) == oyn.GlyphElementSubsetParent)
        {
            return bpa.ContainerElementExist;
        }
        return bpa.WordIsContainerForLink;
    }
}
