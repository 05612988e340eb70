/*
 * Walks an element tree depth first, choosing hooks for each element by comparing its NameKey
 * (read through Accessors.GetContextValue) with a fixed list of Config2.ActionKeys constants. For
 * a matched element it calls the enter hook for that key and visits the children only if the hook
 * returned true. It then calls the matching Leave hook, whether or not the children were walked.
 * Element children recurse through VisitNode(SvgElement), and children of node type 3 go to the
 * VisitNode(TextNode5) overload. By default every bool hook returns true and every other hook does
 * nothing, so a subclass overrides only the pairs it needs. An element whose key matches no
 * constant gets neither hook, and its children are not walked.
 */
#region Imports
using System;

#endregion

/// <summary>
/// Walks an element tree, calling an enter hook before and a leave hook after the children of each element.
/// </summary>
internal abstract class NodeVisitor3 : PathSegmentVisitor
{
    #region methods

    /// <summary>
    /// Entry point for one element and, through recursion, for its whole subtree. Results come only
    /// from side effects in overridden hooks, because nothing is returned. Recursion depth grows
    /// with the nesting depth of the tree.
    /// </summary>
    public virtual void VisitNode(SvgElement node)
    {
        // The key is read once into a local. Both dispatch chains use this same value, so a hook
        // that changes the node's context while its children are visited cannot switch which Leave
        // hook is chosen.
        NullableText type = Accessors.GetContextValue((Element6)node).NameKey;

        // Stays false when no constant matches. Such an element is neither entered nor descended
        // into, and the second chain also finds no match, so it gets no Leave call either.
        bool iterate = false;

        // The chain is first-match. If two constants were equal, only the earlier branch would
        // ever run. Each branch casts with an explicit cast, so a node whose key says one type but
        // whose runtime class is another throws InvalidCastException. For example, a key equal to
        // ActionKey150 casts to BlendFilterElement and asks CanEnterKh.
        if (Config2.ActionKeys.ActionKey036.Equals(type))
        {
            iterate = CanEnterHer((SvgAnchorElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey141.Equals(type))
        {
            iterate = CanEnterKhg((RowElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey142.Equals(type))
        {
            iterate = CanEnterKg((ColumnElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey143.Equals(type))
        {
            iterate = CanEnterYnc((SvgAnimateTransformElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey144.Equals(type))
        {
            iterate = CanEnterNhq((SvgCircleElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey145.Equals(type))
        {
            iterate = CanEnterDsa((ClipPathElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey146.Equals(type))
        {
            iterate = CanEnterYji((ReferencedElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey147.Equals(type))
        {
            iterate = CanEnterSxe((SvgDefsElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey148.Equals(type))
        {
            iterate = CanEnterElementNode2((ElementNode2)node);
        }
        else
        if (Config2.ActionKeys.ActionKey149.Equals(type))
        {
            iterate = CanEnterSvgEllipseElement((SvgEllipseElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey150.Equals(type))
        {
            iterate = CanEnterKh((BlendFilterElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey151.Equals(type))
        {
            iterate = CanEnterEvu((FilterEffect)node);
        }
        else
        if (Config2.ActionKeys.ActionKey152.Equals(type))
        {
            iterate = CanEnterXzi((ComponentTransferElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey153.Equals(type))
        {
            iterate = CanEnterVet((SVGFECompositeElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey154.Equals(type))
        {
            iterate = CanEnterConvolveMatrixElement((ConvolveMatrixElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey155.Equals(type))
        {
            iterate = CanEnterDiffuseLightingElement((DiffuseLightingElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey156.Equals(type))
        {
            iterate = CanEnterDisplacementMapElement((DisplacementMapElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey157.Equals(type))
        {
            iterate = CanEnterDistantLightElement((DistantLightElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey158.Equals(type))
        {
            iterate = CanEnterDropShadowFilterElement((DropShadowFilterElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey159.Equals(type))
        {
            iterate = CanEnterSvgFeFloodElement((SvgFeFloodElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey160.Equals(type))
        {
            iterate = CanEnterContainerElement2((ContainerElement2)node);
        }
        else
        if (Config2.ActionKeys.ActionKey161.Equals(type))
        {
            iterate = CanEnterItemElement((ItemElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey162.Equals(type))
        {
            iterate = CanEnterTurbulenceEffect((TurbulenceEffect)node);
        }
        else
        if (Config2.ActionKeys.ActionKey163.Equals(type))
        {
            iterate = CanEnterMergeEffect((MergeEffect)node);
        }
        else
        if (Config2.ActionKeys.ActionKey164.Equals(type))
        {
            iterate = CanEnterFeGaussianBlurElement((FeGaussianBlurElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey165.Equals(type))
        {
            iterate = CanEnterSvgFeImageElement((SvgFeImageElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey166.Equals(type))
        {
            iterate = CanEnterBindingSet((BindingSet)node);
        }
        else
        if (Config2.ActionKeys.ActionKey167.Equals(type))
        {
            iterate = CanEnterFeMergeNodeElement((FeMergeNodeElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey168.Equals(type))
        {
            iterate = CanEnterSvgFeMorphologyElement((SvgFeMorphologyElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey169.Equals(type))
        {
            iterate = CanEnterSvgFeOffsetElement((SvgFeOffsetElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey170.Equals(type))
        {
            iterate = CanEnterFilterRegion((FilterRegion)node);
        }
        else
        if (Config2.ActionKeys.ActionKey171.Equals(type))
        {
            iterate = CanEnterSpecularLightingFilter((SpecularLightingFilter)node);
        }
        else
        if (Config2.ActionKeys.ActionKey172.Equals(type))
        {
            iterate = CanEnterSpotLightElement((SpotLightElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey173.Equals(type))
        {
            iterate = CanEnterFeTileElement((FeTileElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey174.Equals(type))
        {
            iterate = CanEnterFeTurbulenceElement((FeTurbulenceElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey175.Equals(type))
        {
            iterate = CanEnterSvgFilterElement((SvgFilterElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey176.Equals(type))
        {
            // From here several enter hooks carry Visit-prefixed names, such as VisitInput,
            // VisitComment and VisitLabel. They work like the CanEnter hooks: their bool result
            // gates the children.
            iterate = VisitInput((SvgForeignObjectElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey177.Equals(type))
        {
            iterate = VisitComment((Comment2)node);
        }
        else
        if (Config2.ActionKeys.ActionKey114.Equals(type))
        {
            iterate = VisitLabel((ImageElement3)node);
        }
        else
        if (Config2.ActionKeys.ActionKey178.Equals(type))
        {
            iterate = VisitStyleSheet((SVGLineElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey179.Equals(type))
        {
            iterate = CanEnterSvgLinearGradientElement((SvgLinearGradientElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey180.Equals(type))
        {
            iterate = VisitTable((SvgMarkerElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey181.Equals(type))
        {
            iterate = CanEnterSvgMaskElement((SvgMaskElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey182.Equals(type))
        {
            iterate = CanEnterAnimationElement2((AnimationElement2)node);
        }
        else
        if (Config2.ActionKeys.ActionKey183.Equals(type))
        {
            iterate = CanEnterSvgMPathElement((SvgMPathElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey184.Equals(type))
        {
            iterate = VisitImage((SvgPathElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey185.Equals(type))
        {
            iterate = VisitRange((SvgPatternElement2)node);
        }
        else
        if (Config2.ActionKeys.ActionKey186.Equals(type))
        {
            iterate = CanEnterSvgPolygonElement((SvgPolygonElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey187.Equals(type))
        {
            iterate = VisitButton((PolylineElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey188.Equals(type))
        {
            iterate = CanEnterRadialGradientElement((RadialGradientElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey189.Equals(type))
        {
            iterate = VisitOption((SvgRectElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey105.Equals(type))
        {
            iterate = CanEnterSvgScriptElement((SvgScriptElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey190.Equals(type))
        {
            iterate = CanEnterSvgSetElement((SvgSetElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey191.Equals(type))
        {
            iterate = CanEnterSvgStopElement((SvgStopElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey007.Equals(type))
        {
            iterate = CanEnterSvgStyleElement2((SvgStyleElement2)node);
        }
        else
        if (Config2.ActionKeys.ActionKey119.Equals(type))
        {
            // With ActionKey119 the node is treated as Document7. If it is the root and
            // VisitDocument returns false, the walk ends after LeaveDocument7 without touching any
            // descendant.
            iterate = VisitDocument((Document7)node);
        }
        else
        if (Config2.ActionKeys.ActionKey192.Equals(type))
        {
            iterate = CanEnterTextNode6((TextNode6)node);
        }
        else
        if (Config2.ActionKeys.ActionKey193.Equals(type))
        {
            iterate = VisitSlot((SymbolElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey194.Equals(type))
        {
            iterate = CanEnterClipElement((ClipElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey195.Equals(type))
        {
            iterate = VisitAnchor((SvgTextPath)node);
        }
        else
        if (Config2.ActionKeys.ActionKey003.Equals(type))
        {
            iterate = CanEnterContentNode6((ContentNode6)node);
        }
        else
        if (Config2.ActionKeys.ActionKey196.Equals(type))
        {
            iterate = CanEnterDocumentType2((DocumentType2)node);
        }
        else
        if (Config2.ActionKeys.ActionKey197.Equals(type))
        {
            iterate = VisitProcessingInstruction((SVGUseElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey198.Equals(type))
        {
            iterate = CanEnterSvgViewElement((SvgViewElement)node);
        }

        // The only gate on descent is the enter hook's result. Returning false prunes the whole
        // subtree below this element, but not the Leave call further down.
        if (iterate)
        {
            // Children are reached by following FirstChild and then NextSibling until null, so an
            // element with no children simply skips the loop.
            for (Node4 child = node.FirstChild; child != null; )
            {
                // Only node types 1 and 3 are handled. Children with any other NodeType are
                // stepped over without a call.
                if (child.NodeType == 1)
                {
                    // The safe cast yields null for a type-1 child that is not an SvgElement, and
                    // such a child is silently skipped rather than failing.
                    SvgElement tmp = child as SvgElement;
                    if (null != tmp)
                    {
                        // Recurses, so the child's own enter hook, its descendants and its Leave
                        // hook all finish before the next sibling is read.
                        VisitNode(tmp);
                    }
                }
                else
                if (child.NodeType == 3)
                {
                    // The explicit cast throws if a type-3 child is not a TextNode5. Overload
                    // resolution picks the TextNode5 overload here, not the element walker.
                    VisitNode((TextNode5)child);
                }

                // The sibling is read after the child's visit. Hooks that add, remove or move
                // nodes during that visit therefore affect which siblings the walk reaches next.
                child = child.NextSibling;
            }
        }

        // The Leave chain repeats the enter chain's keys in the same order, so a key selects the
        // same node type and cast in both. It runs even when the enter hook returned false.
        if (Config2.ActionKeys.ActionKey036.Equals(type))
        {
            // An anchor's Leave runs after all of its descendants' Leave hooks, giving post-order
            // callbacks.
            LeaveHer((SvgAnchorElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey141.Equals(type))
        {
            LeaveKhg((RowElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey142.Equals(type))
        {
            LeaveKg((ColumnElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey143.Equals(type))
        {
            LeaveYnc((SvgAnimateTransformElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey144.Equals(type))
        {
            LeaveNhq((SvgCircleElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey145.Equals(type))
        {
            LeaveDsa((ClipPathElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey146.Equals(type))
        {
            LeaveYji((ReferencedElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey147.Equals(type))
        {
            LeaveSxe((SvgDefsElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey148.Equals(type))
        {
            LeaveElementNode2((ElementNode2)node);
        }
        else
        if (Config2.ActionKeys.ActionKey149.Equals(type))
        {
            LeaveSvgEllipseElement((SvgEllipseElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey150.Equals(type))
        {
            // The Leave name differs from its enter partner CanEnterKh, but both are picked by
            // ActionKey150.
            LeaveBlendFilterElement((BlendFilterElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey151.Equals(type))
        {
            LeaveEvu((FilterEffect)node);
        }
        else
        if (Config2.ActionKeys.ActionKey152.Equals(type))
        {
            LeaveXzi((ComponentTransferElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey153.Equals(type))
        {
            LeaveVet((SVGFECompositeElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey154.Equals(type))
        {
            LeaveConvolveMatrixElement((ConvolveMatrixElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey155.Equals(type))
        {
            LeaveDiffuseLightingElement((DiffuseLightingElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey156.Equals(type))
        {
            LeaveDisplacementMapElement((DisplacementMapElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey157.Equals(type))
        {
            LeaveDistantLightElement((DistantLightElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey158.Equals(type))
        {
            LeaveDropShadowFilterElement((DropShadowFilterElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey159.Equals(type))
        {
            LeaveSvgFeFloodElement((SvgFeFloodElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey160.Equals(type))
        {
            LeaveContainerElement2((ContainerElement2)node);
        }
        else
        if (Config2.ActionKeys.ActionKey161.Equals(type))
        {
            LeaveItemElement((ItemElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey162.Equals(type))
        {
            LeaveTurbulenceEffect((TurbulenceEffect)node);
        }
        else
        if (Config2.ActionKeys.ActionKey163.Equals(type))
        {
            LeaveMergeEffect((MergeEffect)node);
        }
        else
        if (Config2.ActionKeys.ActionKey164.Equals(type))
        {
            LeaveFeGaussianBlurElement((FeGaussianBlurElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey165.Equals(type))
        {
            LeaveSvgFeImageElement((SvgFeImageElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey166.Equals(type))
        {
            LeaveBindingSet((BindingSet)node);
        }
        else
        if (Config2.ActionKeys.ActionKey167.Equals(type))
        {
            LeaveFeMergeNodeElement((FeMergeNodeElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey168.Equals(type))
        {
            LeaveSvgFeMorphologyElement((SvgFeMorphologyElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey169.Equals(type))
        {
            LeaveSvgFeOffsetElement((SvgFeOffsetElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey170.Equals(type))
        {
            LeaveFilterRegion((FilterRegion)node);
        }
        else
        if (Config2.ActionKeys.ActionKey171.Equals(type))
        {
            LeaveSpecularLightingFilter((SpecularLightingFilter)node);
        }
        else
        if (Config2.ActionKeys.ActionKey172.Equals(type))
        {
            LeaveSpotLightElement((SpotLightElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey173.Equals(type))
        {
            LeaveFeTileElement((FeTileElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey174.Equals(type))
        {
            LeaveFeTurbulenceElement((FeTurbulenceElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey175.Equals(type))
        {
            LeaveSvgFilterElement((SvgFilterElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey176.Equals(type))
        {
            LeaveSvgForeignObjectElement((SvgForeignObjectElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey177.Equals(type))
        {
            LeaveComment2((Comment2)node);
        }
        else
        if (Config2.ActionKeys.ActionKey114.Equals(type))
        {
            LeaveImageElement3((ImageElement3)node);
        }
        else
        if (Config2.ActionKeys.ActionKey178.Equals(type))
        {
            LeaveSVGLineElement((SVGLineElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey179.Equals(type))
        {
            LeaveSvgLinearGradientElement((SvgLinearGradientElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey180.Equals(type))
        {
            LeaveSvgMarkerElement((SvgMarkerElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey181.Equals(type))
        {
            LeaveSvgMaskElement((SvgMaskElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey182.Equals(type))
        {
            LeaveAnimationElement2((AnimationElement2)node);
        }
        else
        if (Config2.ActionKeys.ActionKey183.Equals(type))
        {
            LeaveSvgMPathElement((SvgMPathElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey184.Equals(type))
        {
            LeaveSvgPathElement((SvgPathElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey185.Equals(type))
        {
            LeaveSvgPatternElement2((SvgPatternElement2)node);
        }
        else
        if (Config2.ActionKeys.ActionKey186.Equals(type))
        {
            LeaveSvgPolygonElement((SvgPolygonElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey187.Equals(type))
        {
            LeavePolylineElement((PolylineElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey188.Equals(type))
        {
            LeaveRadialGradientElement((RadialGradientElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey189.Equals(type))
        {
            LeaveSvgRectElement((SvgRectElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey105.Equals(type))
        {
            LeaveSvgScriptElement((SvgScriptElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey190.Equals(type))
        {
            LeaveSvgSetElement((SvgSetElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey191.Equals(type))
        {
            LeaveSvgStopElement((SvgStopElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey007.Equals(type))
        {
            LeaveSvgStyleElement2((SvgStyleElement2)node);
        }
        else
        if (Config2.ActionKeys.ActionKey119.Equals(type))
        {
            LeaveDocument7((Document7)node);
        }
        else
        if (Config2.ActionKeys.ActionKey192.Equals(type))
        {
            LeaveTextNode6((TextNode6)node);
        }
        else
        if (Config2.ActionKeys.ActionKey193.Equals(type))
        {
            LeaveSymbolElement((SymbolElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey194.Equals(type))
        {
            LeaveClipElement((ClipElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey195.Equals(type))
        {
            LeaveSvgTextPath((SvgTextPath)node);
        }
        else
        if (Config2.ActionKeys.ActionKey003.Equals(type))
        {
            LeaveContentNode6((ContentNode6)node);
        }
        else
        if (Config2.ActionKeys.ActionKey196.Equals(type))
        {
            LeaveDocumentType2((DocumentType2)node);
        }
        else
        if (Config2.ActionKeys.ActionKey197.Equals(type))
        {
            LeaveSVGUseElement((SVGUseElement)node);
        }
        else
        if (Config2.ActionKeys.ActionKey198.Equals(type))
        {
            LeaveSvgViewElement((SvgViewElement)node);
        }
    }

    /// <summary>
    /// Receives children whose NodeType is 3. The default does nothing, so text is ignored unless a
    /// subclass overrides this. It returns nothing and has no Leave partner, so it cannot prune the
    /// walk.
    /// </summary>
    public virtual void VisitNode(TextNode5 node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey150 (BlendFilterElement). An override returning false skips the
    /// element's children, and LeaveBlendFilterElement still runs afterwards.
    /// </summary>
    protected virtual bool CanEnterKh(BlendFilterElement node)
    {
        return true;
    }

    /// <summary>
    /// Runs after the BlendFilterElement's children, or right after CanEnterKh when that declined
    /// to descend.
    /// </summary>
    protected virtual void LeaveBlendFilterElement(BlendFilterElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey151, with the node cast to FilterEffect. Its result decides whether
    /// the children are walked before LeaveEvu.
    /// </summary>
    protected virtual bool CanEnterEvu(FilterEffect node)
    {
        return true;
    }

    protected virtual void LeaveEvu(FilterEffect node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey152 (ComponentTransferElement). It is paired with LeaveXzi, which
    /// runs even if this returns false.
    /// </summary>
    protected virtual bool CanEnterXzi(ComponentTransferElement node)
    {
        return true;
    }

    protected virtual void LeaveXzi(ComponentTransferElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey153 (SVGFECompositeElement). LeaveVet is its partner in the second
    /// chain.
    /// </summary>
    protected virtual bool CanEnterVet(SVGFECompositeElement node)
    {
        return true;
    }

    protected virtual void LeaveVet(SVGFECompositeElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey154. Returning false keeps the walk out of the
    /// ConvolveMatrixElement's subtree.
    /// </summary>
    protected virtual bool CanEnterConvolveMatrixElement(ConvolveMatrixElement node)
    {
        return true;
    }

    protected virtual void LeaveConvolveMatrixElement(ConvolveMatrixElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey155 (DiffuseLightingElement). By default the walk descends into its
    /// children.
    /// </summary>
    protected virtual bool CanEnterDiffuseLightingElement(DiffuseLightingElement node)
    {
        return true;
    }

    protected virtual void LeaveDiffuseLightingElement(DiffuseLightingElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey156 (DisplacementMapElement). It is followed by
    /// LeaveDisplacementMapElement.
    /// </summary>
    protected virtual bool CanEnterDisplacementMapElement(DisplacementMapElement node)
    {
        return true;
    }

    protected virtual void LeaveDisplacementMapElement(DisplacementMapElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey157 (DistantLightElement). Overriding it to false prunes only this
    /// element's children.
    /// </summary>
    protected virtual bool CanEnterDistantLightElement(DistantLightElement node)
    {
        return true;
    }

    protected virtual void LeaveDistantLightElement(DistantLightElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey158 (DropShadowFilterElement). It is paired with
    /// LeaveDropShadowFilterElement.
    /// </summary>
    protected virtual bool CanEnterDropShadowFilterElement(DropShadowFilterElement node)
    {
        return true;
    }

    protected virtual void LeaveDropShadowFilterElement(DropShadowFilterElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey159 (SvgFeFloodElement). Its bool result gates the child loop.
    /// </summary>
    protected virtual bool CanEnterSvgFeFloodElement(SvgFeFloodElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgFeFloodElement(SvgFeFloodElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey160 (ContainerElement2). Returning false here skips every nested
    /// element beneath the container.
    /// </summary>
    protected virtual bool CanEnterContainerElement2(ContainerElement2 node)
    {
        return true;
    }

    protected virtual void LeaveContainerElement2(ContainerElement2 node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey161 (ItemElement). LeaveItemElement runs after its children.
    /// </summary>
    protected virtual bool CanEnterItemElement(ItemElement node)
    {
        return true;
    }

    protected virtual void LeaveItemElement(ItemElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey162 (TurbulenceEffect). Its partner is LeaveTurbulenceEffect.
    /// </summary>
    protected virtual bool CanEnterTurbulenceEffect(TurbulenceEffect node)
    {
        return true;
    }

    protected virtual void LeaveTurbulenceEffect(TurbulenceEffect node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey163 (MergeEffect). The walk descends into its children unless an
    /// override returns false.
    /// </summary>
    protected virtual bool CanEnterMergeEffect(MergeEffect node)
    {
        return true;
    }

    protected virtual void LeaveMergeEffect(MergeEffect node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey164 (FeGaussianBlurElement). It is paired with
    /// LeaveFeGaussianBlurElement.
    /// </summary>
    protected virtual bool CanEnterFeGaussianBlurElement(FeGaussianBlurElement node)
    {
        return true;
    }

    protected virtual void LeaveFeGaussianBlurElement(FeGaussianBlurElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey165 (SvgFeImageElement). Its result gates the child loop.
    /// </summary>
    protected virtual bool CanEnterSvgFeImageElement(SvgFeImageElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgFeImageElement(SvgFeImageElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey166, with the node cast to BindingSet. LeaveBindingSet follows.
    /// </summary>
    protected virtual bool CanEnterBindingSet(BindingSet node)
    {
        return true;
    }

    protected virtual void LeaveBindingSet(BindingSet node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey167 (FeMergeNodeElement). By default its children are visited.
    /// </summary>
    protected virtual bool CanEnterFeMergeNodeElement(FeMergeNodeElement node)
    {
        return true;
    }

    protected virtual void LeaveFeMergeNodeElement(FeMergeNodeElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey168 (SvgFeMorphologyElement). It is paired with
    /// LeaveSvgFeMorphologyElement.
    /// </summary>
    protected virtual bool CanEnterSvgFeMorphologyElement(SvgFeMorphologyElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgFeMorphologyElement(SvgFeMorphologyElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey169 (SvgFeOffsetElement). Returning false prunes its subtree.
    /// </summary>
    protected virtual bool CanEnterSvgFeOffsetElement(SvgFeOffsetElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgFeOffsetElement(SvgFeOffsetElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey170, with the node cast to FilterRegion. LeaveFilterRegion runs
    /// afterwards.
    /// </summary>
    protected virtual bool CanEnterFilterRegion(FilterRegion node)
    {
        return true;
    }

    protected virtual void LeaveFilterRegion(FilterRegion node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey171 (SpecularLightingFilter). Its partner is
    /// LeaveSpecularLightingFilter.
    /// </summary>
    protected virtual bool CanEnterSpecularLightingFilter(SpecularLightingFilter node)
    {
        return true;
    }

    protected virtual void LeaveSpecularLightingFilter(SpecularLightingFilter node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey172 (SpotLightElement). Its bool result gates the children.
    /// </summary>
    protected virtual bool CanEnterSpotLightElement(SpotLightElement node)
    {
        return true;
    }

    protected virtual void LeaveSpotLightElement(SpotLightElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey173 (FeTileElement). It is paired with LeaveFeTileElement.
    /// </summary>
    protected virtual bool CanEnterFeTileElement(FeTileElement node)
    {
        return true;
    }

    protected virtual void LeaveFeTileElement(FeTileElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey174 (FeTurbulenceElement). By default the walk descends.
    /// </summary>
    protected virtual bool CanEnterFeTurbulenceElement(FeTurbulenceElement node)
    {
        return true;
    }

    protected virtual void LeaveFeTurbulenceElement(FeTurbulenceElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey036, the first key tested in both chains. Its node is cast to
    /// SvgAnchorElement, and LeaveHer is its partner.
    /// </summary>
    protected virtual bool CanEnterHer(SvgAnchorElement node)
    {
        return true;
    }

    protected virtual void LeaveHer(SvgAnchorElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey141, with the node cast to RowElement. LeaveKhg follows.
    /// </summary>
    protected virtual bool CanEnterKhg(RowElement node)
    {
        return true;
    }

    protected virtual void LeaveKhg(RowElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey142, with the node cast to ColumnElement. LeaveKg follows.
    /// </summary>
    protected virtual bool CanEnterKg(ColumnElement node)
    {
        return true;
    }

    protected virtual void LeaveKg(ColumnElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey143 (SvgAnimateTransformElement). It is paired with LeaveYnc.
    /// </summary>
    protected virtual bool CanEnterYnc(SvgAnimateTransformElement node)
    {
        return true;
    }

    protected virtual void LeaveYnc(SvgAnimateTransformElement node)
    {
    }

    protected virtual bool CanEnterAnimationElement(AnimationElement node)
    {
        return true;
    }

    protected virtual void LeaveAnimationElement(AnimationElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey144 (SvgCircleElement). LeaveNhq runs after its children.
    /// </summary>
    protected virtual bool CanEnterNhq(SvgCircleElement node)
    {
        return true;
    }

    protected virtual void LeaveNhq(SvgCircleElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey145 (ClipPathElement). Returning false skips the clip path's
    /// contents, but LeaveDsa still runs.
    /// </summary>
    protected virtual bool CanEnterDsa(ClipPathElement node)
    {
        return true;
    }

    protected virtual void LeaveDsa(ClipPathElement node)
    {
    }

    protected virtual bool CanEnterComponentTransferFunctionElement(ComponentTransferFunctionElement node)
    {
        return true;
    }

    protected virtual void LeaveComponentTransferFunctionElement(ComponentTransferFunctionElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey146, with the node cast to ReferencedElement. LeaveYji follows.
    /// </summary>
    protected virtual bool CanEnterYji(ReferencedElement node)
    {
        return true;
    }

    protected virtual void LeaveYji(ReferencedElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey147 (SvgDefsElement). Returning false skips everything defined
    /// inside it.
    /// </summary>
    protected virtual bool CanEnterSxe(SvgDefsElement node)
    {
        return true;
    }

    protected virtual void LeaveSxe(SvgDefsElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey148 (ElementNode2). It is paired with LeaveElementNode2.
    /// </summary>
    protected virtual bool CanEnterElementNode2(ElementNode2 node)
    {
        return true;
    }

    protected virtual void LeaveElementNode2(ElementNode2 node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey149 (SvgEllipseElement). By default its children are visited.
    /// </summary>
    protected virtual bool CanEnterSvgEllipseElement(SvgEllipseElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgEllipseElement(SvgEllipseElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey175 (SvgFilterElement). Returning false prunes all filter primitives
    /// nested in it.
    /// </summary>
    protected virtual bool CanEnterSvgFilterElement(SvgFilterElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgFilterElement(SvgFilterElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey176, with the node cast to SvgForeignObjectElement.
    /// LeaveSvgForeignObjectElement is its partner.
    /// </summary>
    protected virtual bool VisitInput(SvgForeignObjectElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgForeignObjectElement(SvgForeignObjectElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey177, with the node cast to Comment2. LeaveComment2 follows.
    /// </summary>
    protected virtual bool VisitComment(Comment2 node)
    {
        return true;
    }

    protected virtual void LeaveComment2(Comment2 node)
    {
    }

    protected virtual bool CanEnterSvgPathElement2(SvgPathElement2 node)
    {
        return true;
    }

    protected virtual void LeaveSvgPathElement2(SvgPathElement2 node)
    {
    }

    protected virtual bool CanEnterSvgGradientElement(SvgGradientElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgGradientElement(SvgGradientElement node)
    {
    }

    protected virtual bool CanEnterSvgGraphicsElement(SvgGraphicsElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgGraphicsElement(SvgGraphicsElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey114, with the node cast to ImageElement3. LeaveImageElement3 is its
    /// partner.
    /// </summary>
    protected virtual bool VisitLabel(ImageElement3 node)
    {
        return true;
    }

    protected virtual void LeaveImageElement3(ImageElement3 node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey179 (SvgLinearGradientElement). Returning false skips its children.
    /// </summary>
    protected virtual bool CanEnterSvgLinearGradientElement(SvgLinearGradientElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgLinearGradientElement(SvgLinearGradientElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey178, with the node cast to SVGLineElement. It is paired with
    /// LeaveSVGLineElement.
    /// </summary>
    protected virtual bool VisitStyleSheet(SVGLineElement node)
    {
        return true;
    }

    protected virtual void LeaveSVGLineElement(SVGLineElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey180, with the node cast to SvgMarkerElement. LeaveSvgMarkerElement
    /// follows.
    /// </summary>
    protected virtual bool VisitTable(SvgMarkerElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgMarkerElement(SvgMarkerElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey181 (SvgMaskElement). Returning false prunes the mask's contents.
    /// </summary>
    protected virtual bool CanEnterSvgMaskElement(SvgMaskElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgMaskElement(SvgMaskElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey182, with the node cast to AnimationElement2. LeaveAnimationElement2
    /// follows.
    /// </summary>
    protected virtual bool CanEnterAnimationElement2(AnimationElement2 node)
    {
        return true;
    }

    protected virtual void LeaveAnimationElement2(AnimationElement2 node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey183 (SvgMPathElement). It is paired with LeaveSvgMPathElement.
    /// </summary>
    protected virtual bool CanEnterSvgMPathElement(SvgMPathElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgMPathElement(SvgMPathElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey184, with the node cast to SvgPathElement. LeaveSvgPathElement is
    /// its partner.
    /// </summary>
    protected virtual bool VisitImage(SvgPathElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgPathElement(SvgPathElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey185, with the node cast to SvgPatternElement2.
    /// LeaveSvgPatternElement2 follows.
    /// </summary>
    protected virtual bool VisitRange(SvgPatternElement2 node)
    {
        return true;
    }

    protected virtual void LeaveSvgPatternElement2(SvgPatternElement2 node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey186 (SvgPolygonElement). Its bool result gates the children.
    /// </summary>
    protected virtual bool CanEnterSvgPolygonElement(SvgPolygonElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgPolygonElement(SvgPolygonElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey187, with the node cast to PolylineElement. LeavePolylineElement is
    /// its partner.
    /// </summary>
    protected virtual bool VisitButton(PolylineElement node)
    {
        return true;
    }

    protected virtual void LeavePolylineElement(PolylineElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey188 (RadialGradientElement). By default its children are visited.
    /// </summary>
    protected virtual bool CanEnterRadialGradientElement(RadialGradientElement node)
    {
        return true;
    }

    protected virtual void LeaveRadialGradientElement(RadialGradientElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey189, with the node cast to SvgRectElement. LeaveSvgRectElement
    /// follows.
    /// </summary>
    protected virtual bool VisitOption(SvgRectElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgRectElement(SvgRectElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey105 (SvgScriptElement). Returning false skips its children.
    /// </summary>
    protected virtual bool CanEnterSvgScriptElement(SvgScriptElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgScriptElement(SvgScriptElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey190 (SvgSetElement). It is paired with LeaveSvgSetElement.
    /// </summary>
    protected virtual bool CanEnterSvgSetElement(SvgSetElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgSetElement(SvgSetElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey191 (SvgStopElement). LeaveSvgStopElement runs afterwards.
    /// </summary>
    protected virtual bool CanEnterSvgStopElement(SvgStopElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgStopElement(SvgStopElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey007 (SvgStyleElement2). Returning false skips its children.
    /// </summary>
    protected virtual bool CanEnterSvgStyleElement2(SvgStyleElement2 node)
    {
        return true;
    }

    protected virtual void LeaveSvgStyleElement2(SvgStyleElement2 node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey119 (Document7). On a root node, returning false stops the entire
    /// walk below it.
    /// </summary>
    protected virtual bool VisitDocument(Document7 node)
    {
        return true;
    }

    /// <summary>
    /// For a root Document7 this is the final callback of the walk, after every descendant's Leave
    /// hook.
    /// </summary>
    protected virtual void LeaveDocument7(Document7 node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey192 (TextNode6). It is selected by key and is separate from the
    /// VisitNode(TextNode5) overload used for type-3 children.
    /// </summary>
    protected virtual bool CanEnterTextNode6(TextNode6 node)
    {
        return true;
    }

    protected virtual void LeaveTextNode6(TextNode6 node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey193, with the node cast to SymbolElement. LeaveSymbolElement is its
    /// partner.
    /// </summary>
    protected virtual bool VisitSlot(SymbolElement node)
    {
        return true;
    }

    protected virtual void LeaveSymbolElement(SymbolElement node)
    {
    }

    protected virtual bool CanEnterSvgTextContentElement(SvgTextContentElement node)
    {
        return true;
    }

    protected virtual void LeaveSvgTextContentElement(SvgTextContentElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey194 (ClipElement). It is paired with LeaveClipElement.
    /// </summary>
    protected virtual bool CanEnterClipElement(ClipElement node)
    {
        return true;
    }

    protected virtual void LeaveClipElement(ClipElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey195, with the node cast to SvgTextPath. LeaveSvgTextPath follows.
    /// </summary>
    protected virtual bool VisitAnchor(SvgTextPath node)
    {
        return true;
    }

    protected virtual void LeaveSvgTextPath(SvgTextPath node)
    {
    }

    protected virtual bool CanEnterPositionedElement4(PositionedElement4 node)
    {
        return true;
    }

    protected virtual void LeavePositionedElement4(PositionedElement4 node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey003 (ContentNode6). Its bool result gates the children.
    /// </summary>
    protected virtual bool CanEnterContentNode6(ContentNode6 node)
    {
        return true;
    }

    protected virtual void LeaveContentNode6(ContentNode6 node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey196 (DocumentType2). It is paired with LeaveDocumentType2.
    /// </summary>
    protected virtual bool CanEnterDocumentType2(DocumentType2 node)
    {
        return true;
    }

    protected virtual void LeaveDocumentType2(DocumentType2 node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey197, with the node cast to SVGUseElement. LeaveSVGUseElement is its
    /// partner.
    /// </summary>
    protected virtual bool VisitProcessingInstruction(SVGUseElement node)
    {
        return true;
    }

    protected virtual void LeaveSVGUseElement(SVGUseElement node)
    {
    }

    /// <summary>
    /// Enter hook for ActionKey198 (SvgViewElement), the last key tested in both chains.
    /// </summary>
    protected virtual bool CanEnterSvgViewElement(SvgViewElement node)
    {
        return true;
    }

    /// <summary>
    /// Runs after the SvgViewElement's children, or directly after its enter hook declined to
    /// descend.
    /// </summary>
    protected virtual void LeaveSvgViewElement(SvgViewElement node)
    {
    }

    #endregion
}
