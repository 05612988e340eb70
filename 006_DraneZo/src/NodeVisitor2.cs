/// <summary>
/// Walks an element tree depth-first and gives subclasses a Begin and End hook for each of the 64
/// element kinds it recognizes. VisitElement reads the element's kind once through DomAttributes
/// and tests it against FormatCatalog.FormatKind values in a fixed order. On a match it casts the
/// element to that kind's type and calls the Begin hook. If Begin returns true, element children
/// are visited recursively and text children go to VisitText, in sibling order. The matching End
/// hook then runs whether or not the children were visited. Every hook here returns true or does
/// nothing, so an unmodified subclass walks the whole tree without acting on it.
/// </summary>
internal abstract class NodeVisitor2 : ContainerNode
{
    /// <summary>
    /// One call walks the whole subtree under element in document order. The element must cast to
    /// ContainerElement, and to the type its kind maps to; otherwise an InvalidCastException is
    /// thrown before any hook for it runs.
    /// </summary>
    public virtual void VisitElement(ElementNode3 element)
    {
        // The kind is read once and reused by the End chain below, so a Begin override that
        // changes the element's attributes cannot send it to a different End hook.
        AttributeName2 kind = DomAttributes.Get((ContainerElement)element).Name;
        // Stays false when no kind matches, so an unrecognized element gets no hook and its
        // children are never visited. A Begin that returns false leaves it false as well.
        bool visitChildren = false;
        // The first match wins, and each branch casts only after its own comparison succeeds, so
        // one cast runs per element. A kind in position n costs n Equals calls here; for example,
        // Svg is in position 56.
        if (FormatCatalog.FormatKind.A.Equals(kind))
        {
            visitChildren = BeginA((SvgAElement)element);
        }
        else if (FormatCatalog.FormatKind.Animate.Equals(kind))
        {
            visitChildren = BeginAnimate((SvgAnimateElement)element);
        }
        else if (FormatCatalog.FormatKind.AnimateMotion.Equals(kind))
        {
            visitChildren = BeginAnimateMotion((SvgAnimateMotionElement)element);
        }
        else if (FormatCatalog.FormatKind.AnimateTransform.Equals(kind))
        {
            visitChildren = BeginAnimateTransform((SvgAnimateTransformElement)element);
        }
        else if (FormatCatalog.FormatKind.Circle.Equals(kind))
        {
            visitChildren = BeginCircle((SvgCircleElement)element);
        }
        else if (FormatCatalog.FormatKind.ClipPath.Equals(kind))
        {
            visitChildren = BeginClipPath((SvgClipPathElement)element);
        }
        else if (FormatCatalog.FormatKind.Defs.Equals(kind))
        {
            visitChildren = BeginDefs((SvgDefsElement)element);
        }
        else if (FormatCatalog.FormatKind.Desc.Equals(kind))
        {
            visitChildren = BeginDesc((SvgDescElement)element);
        }
        else if (FormatCatalog.FormatKind.Discard.Equals(kind))
        {
            visitChildren = BeginDiscard((SvgDiscardElement)element);
        }
        else if (FormatCatalog.FormatKind.Ellipse.Equals(kind))
        {
            visitChildren = BeginEllipse((SvgEllipseElement)element);
        }
        else if (FormatCatalog.FormatKind.FeBlend.Equals(kind))
        {
            visitChildren = BeginFeBlend((FeBlendElement)element);
        }
        else if (FormatCatalog.FormatKind.FeColorMatrix.Equals(kind))
        {
            visitChildren = BeginFeColorMatrix((FeColorMatrixElement)element);
        }
        else if (FormatCatalog.FormatKind.FeComponentTransfer.Equals(kind))
        {
            visitChildren = BeginFeComponentTransfer((FeComponentTransferElement)element);
        }
        else if (FormatCatalog.FormatKind.FeComposite.Equals(kind))
        {
            visitChildren = BeginFeComposite((FeCompositeElement)element);
        }
        else if (FormatCatalog.FormatKind.FeConvolveMatrix.Equals(kind))
        {
            visitChildren = BeginFeConvolveMatrix((FeConvolveMatrixElement)element);
        }
        else if (FormatCatalog.FormatKind.FeDiffuseLighting.Equals(kind))
        {
            visitChildren = BeginFeDiffuseLighting((FeDiffuseLightingElement)element);
        }
        else if (FormatCatalog.FormatKind.FeDisplacementMap.Equals(kind))
        {
            visitChildren = BeginFeDisplacementMap((FeDisplacementMapElement)element);
        }
        else if (FormatCatalog.FormatKind.FeDistantLight.Equals(kind))
        {
            visitChildren = BeginFeDistantLight((FeDistantLightElement)element);
        }
        else if (FormatCatalog.FormatKind.FeDropShadow.Equals(kind))
        {
            visitChildren = BeginFeDropShadow((FeDropShadowElement)element);
        }
        else if (FormatCatalog.FormatKind.FeFlood.Equals(kind))
        {
            visitChildren = BeginFeFlood((FeFloodElement)element);
        }
        else if (FormatCatalog.FormatKind.FeFuncA.Equals(kind))
        {
            visitChildren = BeginFeFuncA((FeFuncAElement)element);
        }
        else if (FormatCatalog.FormatKind.FeFuncB.Equals(kind))
        {
            visitChildren = BeginFeFuncB((FeFuncBElement)element);
        }
        else if (FormatCatalog.FormatKind.FeFuncG.Equals(kind))
        {
            visitChildren = BeginFeFuncG((FeFuncGElement)element);
        }
        else if (FormatCatalog.FormatKind.FeFuncR.Equals(kind))
        {
            visitChildren = BeginFeFuncR((FeFuncRElement)element);
        }
        else if (FormatCatalog.FormatKind.FeGaussianBlur.Equals(kind))
        {
            visitChildren = BeginFeGaussianBlur((FeGaussianBlurElement)element);
        }
        else if (FormatCatalog.FormatKind.FeImage.Equals(kind))
        {
            visitChildren = BeginFeImage((FeImageElement)element);
        }
        else if (FormatCatalog.FormatKind.FeMerge.Equals(kind))
        {
            visitChildren = BeginFeMerge((FeMergeElement)element);
        }
        else if (FormatCatalog.FormatKind.FeMergeNode.Equals(kind))
        {
            visitChildren = BeginFeMergeNode((FeMergeNodeElement)element);
        }
        else if (FormatCatalog.FormatKind.FeMorphology.Equals(kind))
        {
            visitChildren = BeginFeMorphology((FeMorphologyElement)element);
        }
        else if (FormatCatalog.FormatKind.FeOffset.Equals(kind))
        {
            visitChildren = BeginFeOffset((FeOffsetElement)element);
        }
        else if (FormatCatalog.FormatKind.FePointLight.Equals(kind))
        {
            visitChildren = BeginFePointLight((FePointLightElement)element);
        }
        else if (FormatCatalog.FormatKind.FeSpecularLighting.Equals(kind))
        {
            visitChildren = BeginFeSpecularLighting((FeSpecularLightingElement)element);
        }
        else if (FormatCatalog.FormatKind.FeSpotLight.Equals(kind))
        {
            visitChildren = BeginFeSpotLight((FeSpotLightElement)element);
        }
        else if (FormatCatalog.FormatKind.FeTile.Equals(kind))
        {
            visitChildren = BeginFeTile((FeTileElement)element);
        }
        else if (FormatCatalog.FormatKind.FeTurbulence.Equals(kind))
        {
            visitChildren = BeginFeTurbulence((FeTurbulenceElement)element);
        }
        else if (FormatCatalog.FormatKind.Filter.Equals(kind))
        {
            visitChildren = BeginFilter((SvgFilterElement)element);
        }
        else if (FormatCatalog.FormatKind.ForeignObject.Equals(kind))
        {
            visitChildren = BeginForeignObject((SvgForeignObjectElement)element);
        }
        else if (FormatCatalog.FormatKind.G.Equals(kind))
        {
            visitChildren = BeginG((SvgGElement)element);
        }
        else if (FormatCatalog.FormatKind.Image.Equals(kind))
        {
            visitChildren = BeginImage((SvgImageElement)element);
        }
        else if (FormatCatalog.FormatKind.Line.Equals(kind))
        {
            visitChildren = BeginLine((SvgLineElement)element);
        }
        else if (FormatCatalog.FormatKind.LinearGradient.Equals(kind))
        {
            visitChildren = BeginLinearGradient((SvgLinearGradientElement)element);
        }
        else if (FormatCatalog.FormatKind.Marker.Equals(kind))
        {
            visitChildren = BeginMarker((SvgMarkerElement)element);
        }
        else if (FormatCatalog.FormatKind.Mask.Equals(kind))
        {
            visitChildren = BeginMask((SvgMaskElement)element);
        }
        else if (FormatCatalog.FormatKind.Metadata.Equals(kind))
        {
            visitChildren = BeginMetadata((SvgMetadataElement)element);
        }
        else if (FormatCatalog.FormatKind.MPath.Equals(kind))
        {
            visitChildren = BeginMPath((SvgMPathElement)element);
        }
        else if (FormatCatalog.FormatKind.Path.Equals(kind))
        {
            visitChildren = BeginPath((SvgPathElement)element);
        }
        else if (FormatCatalog.FormatKind.Pattern.Equals(kind))
        {
            visitChildren = BeginPattern((SvgPatternElement)element);
        }
        else if (FormatCatalog.FormatKind.Polygon.Equals(kind))
        {
            visitChildren = BeginPolygon((SvgPolygonElement)element);
        }
        else if (FormatCatalog.FormatKind.Polyline.Equals(kind))
        {
            visitChildren = BeginPolyline((SvgPolylineElement)element);
        }
        else if (FormatCatalog.FormatKind.RadialGradient.Equals(kind))
        {
            visitChildren = BeginRadialGradient((SvgRadialGradientElement)element);
        }
        else if (FormatCatalog.FormatKind.Rect.Equals(kind))
        {
            visitChildren = BeginRect((SvgRectElement)element);
        }
        else if (FormatCatalog.FormatKind.Script.Equals(kind))
        {
            visitChildren = BeginScript((SvgScriptElement)element);
        }
        else if (FormatCatalog.FormatKind.Set.Equals(kind))
        {
            visitChildren = BeginSet((SvgSetElement)element);
        }
        else if (FormatCatalog.FormatKind.Stop.Equals(kind))
        {
            visitChildren = BeginStop((SvgStopElement)element);
        }
        else if (FormatCatalog.FormatKind.Style.Equals(kind))
        {
            visitChildren = BeginStyle((SvgStyleElement)element);
        }
        else if (FormatCatalog.FormatKind.Svg.Equals(kind))
        {
            visitChildren = BeginSvg((SvgSvgElement)element);
        }
        else if (FormatCatalog.FormatKind.Switch.Equals(kind))
        {
            visitChildren = BeginSwitch((SvgSwitchElement)element);
        }
        else if (FormatCatalog.FormatKind.Symbol.Equals(kind))
        {
            visitChildren = BeginSymbol((SvgSymbolElement)element);
        }
        else if (FormatCatalog.FormatKind.Text.Equals(kind))
        {
            visitChildren = BeginText((SvgTextElement)element);
        }
        else if (FormatCatalog.FormatKind.TextPath.Equals(kind))
        {
            visitChildren = BeginTextPath((SvgTextPathElement)element);
        }
        else if (FormatCatalog.FormatKind.Title.Equals(kind))
        {
            visitChildren = BeginTitle((SvgTitleElement)element);
        }
        else if (FormatCatalog.FormatKind.TSpan.Equals(kind))
        {
            visitChildren = BeginTSpan((SvgTSpanElement)element);
        }
        else if (FormatCatalog.FormatKind.Use.Equals(kind))
        {
            visitChildren = BeginUse((SvgUseElement)element);
        }
        else if (FormatCatalog.FormatKind.View.Equals(kind))
        {
            visitChildren = BeginView((SvgViewElement)element);
        }
        // Begin's result controls only whether the children are visited; the End chain below runs
        // either way.
        if (visitChildren)
        {
            // NextSibling is read after the child's visit returns, so any change a visit makes to
            // that child's sibling links changes what is visited next. A null FirstChild ends the
            // loop at once.
            for (ContentItem child = element.FirstChild; child != null; child = child.NextSibling)
            {
                // Node type 1 is handled as an element and type 3 as text; a child of any other
                // type is passed over with no call.
                if (child.NodeType == 1)
                {
                    // A type-1 node that is not an ElementNode3 is skipped rather than cast. The
                    // text branch below casts directly and throws if the node is not a TextNode.
                    ElementNode3 childElement = child as ElementNode3;
                    // Recursion uses one VisitElement frame per nesting level, so the depth of the
                    // call stack grows with the depth of the tree.
                    if (childElement != null)
                        VisitElement(childElement);
                }
                else if (child.NodeType == 3)
                    VisitText((TextNode)child);
            }
        }
        // Repeats the first chain's order using the same captured kind, so a recognized element
        // gets one End after its Begin and children. An exception thrown from Begin or from a
        // child's visit leaves this chain unreached.
        if (FormatCatalog.FormatKind.A.Equals(kind))
            EndA((SvgAElement)element);
        else if (FormatCatalog.FormatKind.Animate.Equals(kind))
            EndAnimate((SvgAnimateElement)element);
        else if (FormatCatalog.FormatKind.AnimateMotion.Equals(kind))
            EndAnimateMotion((SvgAnimateMotionElement)element);
        else if (FormatCatalog.FormatKind.AnimateTransform.Equals(kind))
            EndAnimateTransform((SvgAnimateTransformElement)element);
        else if (FormatCatalog.FormatKind.Circle.Equals(kind))
            EndCircle((SvgCircleElement)element);
        else if (FormatCatalog.FormatKind.ClipPath.Equals(kind))
            EndClipPath((SvgClipPathElement)element);
        else if (FormatCatalog.FormatKind.Defs.Equals(kind))
            EndDefs((SvgDefsElement)element);
        else if (FormatCatalog.FormatKind.Desc.Equals(kind))
            EndDesc((SvgDescElement)element);
        else if (FormatCatalog.FormatKind.Discard.Equals(kind))
            EndDiscard((SvgDiscardElement)element);
        else if (FormatCatalog.FormatKind.Ellipse.Equals(kind))
            EndEllipse((SvgEllipseElement)element);
        else if (FormatCatalog.FormatKind.FeBlend.Equals(kind))
            EndFeBlend((FeBlendElement)element);
        else if (FormatCatalog.FormatKind.FeColorMatrix.Equals(kind))
            EndFeColorMatrix((FeColorMatrixElement)element);
        else if (FormatCatalog.FormatKind.FeComponentTransfer.Equals(kind))
            EndFeComponentTransfer((FeComponentTransferElement)element);
        else if (FormatCatalog.FormatKind.FeComposite.Equals(kind))
            EndFeComposite((FeCompositeElement)element);
        else if (FormatCatalog.FormatKind.FeConvolveMatrix.Equals(kind))
            EndFeConvolveMatrix((FeConvolveMatrixElement)element);
        else if (FormatCatalog.FormatKind.FeDiffuseLighting.Equals(kind))
            EndFeDiffuseLighting((FeDiffuseLightingElement)element);
        else if (FormatCatalog.FormatKind.FeDisplacementMap.Equals(kind))
            EndFeDisplacementMap((FeDisplacementMapElement)element);
        else if (FormatCatalog.FormatKind.FeDistantLight.Equals(kind))
            EndFeDistantLight((FeDistantLightElement)element);
        else if (FormatCatalog.FormatKind.FeDropShadow.Equals(kind))
            EndFeDropShadow((FeDropShadowElement)element);
        else if (FormatCatalog.FormatKind.FeFlood.Equals(kind))
            EndFeFlood((FeFloodElement)element);
        else if (FormatCatalog.FormatKind.FeFuncA.Equals(kind))
            EndFeFuncA((FeFuncAElement)element);
        else if (FormatCatalog.FormatKind.FeFuncB.Equals(kind))
            EndFeFuncB((FeFuncBElement)element);
        else if (FormatCatalog.FormatKind.FeFuncG.Equals(kind))
            EndFeFuncG((FeFuncGElement)element);
        else if (FormatCatalog.FormatKind.FeFuncR.Equals(kind))
            EndFeFuncR((FeFuncRElement)element);
        else if (FormatCatalog.FormatKind.FeGaussianBlur.Equals(kind))
            EndFeGaussianBlur((FeGaussianBlurElement)element);
        else if (FormatCatalog.FormatKind.FeImage.Equals(kind))
            EndFeImage((FeImageElement)element);
        else if (FormatCatalog.FormatKind.FeMerge.Equals(kind))
            EndFeMerge((FeMergeElement)element);
        else if (FormatCatalog.FormatKind.FeMergeNode.Equals(kind))
            EndFeMergeNode((FeMergeNodeElement)element);
        else if (FormatCatalog.FormatKind.FeMorphology.Equals(kind))
            EndFeMorphology((FeMorphologyElement)element);
        else if (FormatCatalog.FormatKind.FeOffset.Equals(kind))
            EndFeOffset((FeOffsetElement)element);
        else if (FormatCatalog.FormatKind.FePointLight.Equals(kind))
            EndFePointLight((FePointLightElement)element);
        else if (FormatCatalog.FormatKind.FeSpecularLighting.Equals(kind))
            EndFeSpecularLighting((FeSpecularLightingElement)element);
        else if (FormatCatalog.FormatKind.FeSpotLight.Equals(kind))
            EndFeSpotLight((FeSpotLightElement)element);
        else if (FormatCatalog.FormatKind.FeTile.Equals(kind))
            EndFeTile((FeTileElement)element);
        else if (FormatCatalog.FormatKind.FeTurbulence.Equals(kind))
            EndFeTurbulence((FeTurbulenceElement)element);
        else if (FormatCatalog.FormatKind.Filter.Equals(kind))
            EndFilter((SvgFilterElement)element);
        else if (FormatCatalog.FormatKind.ForeignObject.Equals(kind))
            EndForeignObject((SvgForeignObjectElement)element);
        else if (FormatCatalog.FormatKind.G.Equals(kind))
            EndG((SvgGElement)element);
        else if (FormatCatalog.FormatKind.Image.Equals(kind))
            EndImage((SvgImageElement)element);
        else if (FormatCatalog.FormatKind.Line.Equals(kind))
            EndLine((SvgLineElement)element);
        else if (FormatCatalog.FormatKind.LinearGradient.Equals(kind))
            EndLinearGradient((SvgLinearGradientElement)element);
        else if (FormatCatalog.FormatKind.Marker.Equals(kind))
            EndMarker((SvgMarkerElement)element);
        else if (FormatCatalog.FormatKind.Mask.Equals(kind))
            EndMask((SvgMaskElement)element);
        else if (FormatCatalog.FormatKind.Metadata.Equals(kind))
            EndMetadata((SvgMetadataElement)element);
        else if (FormatCatalog.FormatKind.MPath.Equals(kind))
            EndMPath((SvgMPathElement)element);
        else if (FormatCatalog.FormatKind.Path.Equals(kind))
            EndPath((SvgPathElement)element);
        else if (FormatCatalog.FormatKind.Pattern.Equals(kind))
            EndPattern((SvgPatternElement)element);
        else if (FormatCatalog.FormatKind.Polygon.Equals(kind))
            EndPolygon((SvgPolygonElement)element);
        else if (FormatCatalog.FormatKind.Polyline.Equals(kind))
            EndPolyline((SvgPolylineElement)element);
        else if (FormatCatalog.FormatKind.RadialGradient.Equals(kind))
            EndRadialGradient((SvgRadialGradientElement)element);
        else if (FormatCatalog.FormatKind.Rect.Equals(kind))
            EndRect((SvgRectElement)element);
        else if (FormatCatalog.FormatKind.Script.Equals(kind))
            EndScript((SvgScriptElement)element);
        else if (FormatCatalog.FormatKind.Set.Equals(kind))
            EndSet((SvgSetElement)element);
        else if (FormatCatalog.FormatKind.Stop.Equals(kind))
            EndStop((SvgStopElement)element);
        else if (FormatCatalog.FormatKind.Style.Equals(kind))
            EndStyle((SvgStyleElement)element);
        else if (FormatCatalog.FormatKind.Svg.Equals(kind))
            EndSvg((SvgSvgElement)element);
        else if (FormatCatalog.FormatKind.Switch.Equals(kind))
            EndSwitch((SvgSwitchElement)element);
        else if (FormatCatalog.FormatKind.Symbol.Equals(kind))
            EndSymbol((SvgSymbolElement)element);
        else if (FormatCatalog.FormatKind.Text.Equals(kind))
            EndText((SvgTextElement)element);
        else if (FormatCatalog.FormatKind.TextPath.Equals(kind))
            EndTextPath((SvgTextPathElement)element);
        else if (FormatCatalog.FormatKind.Title.Equals(kind))
            EndTitle((SvgTitleElement)element);
        else if (FormatCatalog.FormatKind.TSpan.Equals(kind))
            EndTSpan((SvgTSpanElement)element);
        else if (FormatCatalog.FormatKind.Use.Equals(kind))
            EndUse((SvgUseElement)element);
        else if (FormatCatalog.FormatKind.View.Equals(kind))
            EndView((SvgViewElement)element);
    }
    /// <summary>
    /// Called for each type-3 child of an element whose Begin returned true, after that child's
    /// earlier siblings and before its later ones. Text directly under an unrecognized kind never
    /// reaches this method.
    /// </summary>
    public virtual void VisitText(TextNode text)
    {
    }
    /// <summary>
    /// Eleventh test in each chain, so an FeBlend element costs 11 Equals calls before this hook
    /// and 11 more before EndFeBlend. Returning false skips its children, but EndFeBlend still
    /// runs.
    /// </summary>
    protected virtual bool BeginFeBlend(FeBlendElement element)
    {
        return true;
    }
    protected virtual void EndFeBlend(FeBlendElement element)
    {
    }
    /// <summary>
    /// Reached after 12 Equals tests. VisitElement casts the element to FeColorMatrixElement first,
    /// so if the kind and the runtime type do not match, InvalidCastException is thrown before this
    /// hook is entered.
    /// </summary>
    protected virtual bool BeginFeColorMatrix(FeColorMatrixElement element)
    {
        return true;
    }
    protected virtual void EndFeColorMatrix(FeColorMatrixElement element)
    {
    }
    /// <summary>
    /// Returning true lets VisitElement recurse into this element's children before
    /// EndFeComponentTransfer runs. Each child is dispatched by its own kind, not by this parent's.
    /// </summary>
    protected virtual bool BeginFeComponentTransfer(FeComponentTransferElement element)
    {
        return true;
    }
    protected virtual void EndFeComponentTransfer(FeComponentTransferElement element)
    {
    }
    /// <summary>
    /// Fourteenth test. An override that returns false still gets EndFeComposite, so state opened
    /// here can be closed there in both cases.
    /// </summary>
    protected virtual bool BeginFeComposite(FeCompositeElement element)
    {
        return true;
    }
    protected virtual void EndFeComposite(FeCompositeElement element)
    {
    }
    /// <summary>
    /// Fifteenth test. Begin sees the element before any of its descendants and End sees it after
    /// all of them, so an override can bracket the subtree, for instance with a depth counter.
    /// </summary>
    protected virtual bool BeginFeConvolveMatrix(FeConvolveMatrixElement element)
    {
        return true;
    }
    protected virtual void EndFeConvolveMatrix(FeConvolveMatrixElement element)
    {
    }
    /// <summary>
    /// Sixteenth test. Text children of this element reach VisitText only when this hook returns
    /// true.
    /// </summary>
    protected virtual bool BeginFeDiffuseLighting(FeDiffuseLightingElement element)
    {
        return true;
    }
    protected virtual void EndFeDiffuseLighting(FeDiffuseLightingElement element)
    {
    }
    /// <summary>
    /// Seventeenth test. If this hook throws, the exception leaves VisitElement and
    /// EndFeDisplacementMap is not called.
    /// </summary>
    protected virtual bool BeginFeDisplacementMap(FeDisplacementMapElement element)
    {
        return true;
    }
    protected virtual void EndFeDisplacementMap(FeDisplacementMapElement element)
    {
    }
    /// <summary>
    /// Eighteenth test. With the default true, the child loop still runs even when there are no
    /// children; it then ends at once on a null FirstChild.
    /// </summary>
    protected virtual bool BeginFeDistantLight(FeDistantLightElement element)
    {
        return true;
    }
    protected virtual void EndFeDistantLight(FeDistantLightElement element)
    {
    }
    /// <summary>
    /// Nineteenth test, so one visit takes 38 Equals calls across both chains.
    /// </summary>
    protected virtual bool BeginFeDropShadow(FeDropShadowElement element)
    {
        return true;
    }
    protected virtual void EndFeDropShadow(FeDropShadowElement element)
    {
    }
    /// <summary>
    /// Twentieth test, which makes 40 Equals calls across both chains.
    /// </summary>
    protected virtual bool BeginFeFlood(FeFloodElement element)
    {
        return true;
    }
    protected virtual void EndFeFlood(FeFloodElement element)
    {
    }
    /// <summary>
    /// FeFuncA, FeFuncB, FeFuncG and FeFuncR are tested 21st to 24th, and each has its own pair of
    /// hooks. An override that wants the same handling for all four must override all four Begin
    /// hooks.
    /// </summary>
    protected virtual bool BeginFeFuncA(FeFuncAElement element)
    {
        return true;
    }
    protected virtual void EndFeFuncA(FeFuncAElement element)
    {
    }
    /// <summary>
    /// Tested 22nd; the element arrives already cast to FeFuncBElement.
    /// </summary>
    protected virtual bool BeginFeFuncB(FeFuncBElement element)
    {
        return true;
    }
    protected virtual void EndFeFuncB(FeFuncBElement element)
    {
    }
    /// <summary>
    /// Tested 23rd. The matching End hook is found by a second chain that repeats the same test
    /// order with the kind captured before Begin.
    /// </summary>
    protected virtual bool BeginFeFuncG(FeFuncGElement element)
    {
        return true;
    }
    protected virtual void EndFeFuncG(FeFuncGElement element)
    {
    }
    /// <summary>
    /// Tested 24th, the last of the four FeFunc hooks in the chain.
    /// </summary>
    protected virtual bool BeginFeFuncR(FeFuncRElement element)
    {
        return true;
    }
    protected virtual void EndFeFuncR(FeFuncRElement element)
    {
    }
    /// <summary>
    /// Tested 25th. Returning false hides the whole subtree, both element and text children, from
    /// every other hook.
    /// </summary>
    protected virtual bool BeginFeGaussianBlur(FeGaussianBlurElement element)
    {
        return true;
    }
    protected virtual void EndFeGaussianBlur(FeGaussianBlurElement element)
    {
    }
    /// <summary>
    /// Tested 26th. Children are visited in order from FirstChild along NextSibling, between this
    /// call and EndFeImage.
    /// </summary>
    protected virtual bool BeginFeImage(FeImageElement element)
    {
        return true;
    }
    protected virtual void EndFeImage(FeImageElement element)
    {
    }
    /// <summary>
    /// Tested 27th. Each of its children is fully begun and ended before EndFeMerge runs.
    /// </summary>
    protected virtual bool BeginFeMerge(FeMergeElement element)
    {
        return true;
    }
    protected virtual void EndFeMerge(FeMergeElement element)
    {
    }
    /// <summary>
    /// Tested 28th. When this element is nested in another, this hook runs after the parent's Begin
    /// has returned and before the parent's End.
    /// </summary>
    protected virtual bool BeginFeMergeNode(FeMergeNodeElement element)
    {
        return true;
    }
    protected virtual void EndFeMergeNode(FeMergeNodeElement element)
    {
    }
    /// <summary>
    /// Tested 29th, so one visit makes 58 Equals calls across both chains.
    /// </summary>
    protected virtual bool BeginFeMorphology(FeMorphologyElement element)
    {
        return true;
    }
    protected virtual void EndFeMorphology(FeMorphologyElement element)
    {
    }
    /// <summary>
    /// Tested 30th. This default ignores the element and only allows descent into its children.
    /// </summary>
    protected virtual bool BeginFeOffset(FeOffsetElement element)
    {
        return true;
    }
    protected virtual void EndFeOffset(FeOffsetElement element)
    {
    }
    /// <summary>
    /// Tested 31st. Returning false here also keeps any text directly inside this element from
    /// VisitText.
    /// </summary>
    protected virtual bool BeginFePointLight(FePointLightElement element)
    {
        return true;
    }
    protected virtual void EndFePointLight(FePointLightElement element)
    {
    }
    /// <summary>
    /// Tested 32nd, which makes 64 Equals calls across both chains.
    /// </summary>
    protected virtual bool BeginFeSpecularLighting(FeSpecularLightingElement element)
    {
        return true;
    }
    protected virtual void EndFeSpecularLighting(FeSpecularLightingElement element)
    {
    }
    /// <summary>
    /// Tested 33rd. The per-kind hooks are protected, so code outside the class hierarchy can enter
    /// only through VisitElement or VisitText.
    /// </summary>
    protected virtual bool BeginFeSpotLight(FeSpotLightElement element)
    {
        return true;
    }
    protected virtual void EndFeSpotLight(FeSpotLightElement element)
    {
    }
    /// <summary>
    /// Tested 34th, so one visit makes 68 Equals calls across both chains.
    /// </summary>
    protected virtual bool BeginFeTile(FeTileElement element)
    {
        return true;
    }
    protected virtual void EndFeTile(FeTileElement element)
    {
    }
    /// <summary>
    /// Tested 35th, the last Fe kind in the chain before Filter.
    /// </summary>
    protected virtual bool BeginFeTurbulence(FeTurbulenceElement element)
    {
        return true;
    }
    protected virtual void EndFeTurbulence(FeTurbulenceElement element)
    {
    }
    /// <summary>
    /// First test in both chains, so an A element needs one Equals call before Begin and one before
    /// End.
    /// </summary>
    protected virtual bool BeginA(SvgAElement element)
    {
        return true;
    }
    protected virtual void EndA(SvgAElement element)
    {
    }
    /// <summary>
    /// Tested 2nd. Animate, AnimateMotion and AnimateTransform each have separate hooks, and none
    /// of them calls another.
    /// </summary>
    protected virtual bool BeginAnimate(SvgAnimateElement element)
    {
        return true;
    }
    protected virtual void EndAnimate(SvgAnimateElement element)
    {
    }
    /// <summary>
    /// Tested 3rd. VisitElement performs the cast to SvgAnimateMotionElement, so this hook can rely
    /// on the declared type.
    /// </summary>
    protected virtual bool BeginAnimateMotion(SvgAnimateMotionElement element)
    {
        return true;
    }
    protected virtual void EndAnimateMotion(SvgAnimateMotionElement element)
    {
    }
    /// <summary>
    /// Tested 4th. Because End runs even after a false return, a skipped element still gets exactly
    /// one Begin and one End.
    /// </summary>
    protected virtual bool BeginAnimateTransform(SvgAnimateTransformElement element)
    {
        return true;
    }
    protected virtual void EndAnimateTransform(SvgAnimateTransformElement element)
    {
    }
    protected virtual bool BeginAnimation(SvgAnimationElement element)
    {
        return true;
    }
    protected virtual void EndAnimation(SvgAnimationElement element)
    {
    }
    /// <summary>
    /// Tested 5th. With the default true, a circle's children are walked like those of any
    /// container.
    /// </summary>
    protected virtual bool BeginCircle(SvgCircleElement element)
    {
        return true;
    }
    protected virtual void EndCircle(SvgCircleElement element)
    {
    }
    /// <summary>
    /// Tested 6th. An override can return false to ignore everything inside a clip path and still
    /// receive EndClipPath.
    /// </summary>
    protected virtual bool BeginClipPath(SvgClipPathElement element)
    {
        return true;
    }
    protected virtual void EndClipPath(SvgClipPathElement element)
    {
    }
    protected virtual bool BeginComponentTransferFunction(SvgComponentTransferFunctionElement element)
    {
        return true;
    }
    protected virtual void EndComponentTransferFunction(SvgComponentTransferFunctionElement element)
    {
    }
    /// <summary>
    /// Tested 7th. By default the contents of defs are walked in document order like any other
    /// content, so an override that wants to skip them returns false.
    /// </summary>
    protected virtual bool BeginDefs(SvgDefsElement element)
    {
        return true;
    }
    protected virtual void EndDefs(SvgDefsElement element)
    {
    }
    /// <summary>
    /// Tested 8th. Text directly inside desc reaches VisitText only while this hook returns true.
    /// </summary>
    protected virtual bool BeginDesc(SvgDescElement element)
    {
        return true;
    }
    protected virtual void EndDesc(SvgDescElement element)
    {
    }
    /// <summary>
    /// Tested 9th. VisitElement reads FirstChild only after this hook returns, so the children
    /// walked are the ones present at that moment.
    /// </summary>
    protected virtual bool BeginDiscard(SvgDiscardElement element)
    {
        return true;
    }
    protected virtual void EndDiscard(SvgDiscardElement element)
    {
    }
    /// <summary>
    /// Tested 10th, the last kind before the Fe block that starts with FeBlend.
    /// </summary>
    protected virtual bool BeginEllipse(SvgEllipseElement element)
    {
        return true;
    }
    protected virtual void EndEllipse(SvgEllipseElement element)
    {
    }
    /// <summary>
    /// Tested 36th. Its children are dispatched by their own kinds, and each child's Begin and End
    /// pair runs inside this one.
    /// </summary>
    protected virtual bool BeginFilter(SvgFilterElement element)
    {
        return true;
    }
    protected virtual void EndFilter(SvgFilterElement element)
    {
    }
    /// <summary>
    /// Tested 37th. Children inside it whose node type is neither 1 nor 3 are passed over with no
    /// call.
    /// </summary>
    protected virtual bool BeginForeignObject(SvgForeignObjectElement element)
    {
        return true;
    }
    protected virtual void EndForeignObject(SvgForeignObjectElement element)
    {
    }
    /// <summary>
    /// Tested 38th. For a g inside a g, the order is outer Begin, inner Begin, inner End, outer
    /// End.
    /// </summary>
    protected virtual bool BeginG(SvgGElement element)
    {
        return true;
    }
    protected virtual void EndG(SvgGElement element)
    {
    }
    protected virtual bool BeginElementBase(SvgElementBase element)
    {
        return true;
    }
    protected virtual void EndElementBase(SvgElementBase element)
    {
    }
    protected virtual bool BeginGradient(SvgGradientElement element)
    {
        return true;
    }
    protected virtual void EndGradient(SvgGradientElement element)
    {
    }
    protected virtual bool BeginGraphics(SvgGraphicsElement element)
    {
        return true;
    }
    protected virtual void EndGraphics(SvgGraphicsElement element)
    {
    }
    /// <summary>
    /// Tested 39th, so one visit makes 78 Equals calls across both chains.
    /// </summary>
    protected virtual bool BeginImage(SvgImageElement element)
    {
        return true;
    }
    protected virtual void EndImage(SvgImageElement element)
    {
    }
    /// <summary>
    /// Tested 41st. Each child is visited fully, from its Begin through its End, before
    /// EndLinearGradient runs.
    /// </summary>
    protected virtual bool BeginLinearGradient(SvgLinearGradientElement element)
    {
        return true;
    }
    protected virtual void EndLinearGradient(SvgLinearGradientElement element)
    {
    }
    /// <summary>
    /// Tested 40th. It is declared after LinearGradient but tested before it, so the order of hooks
    /// in the class has no effect on dispatch.
    /// </summary>
    protected virtual bool BeginLine(SvgLineElement element)
    {
        return true;
    }
    protected virtual void EndLine(SvgLineElement element)
    {
    }
    /// <summary>
    /// Tested 42nd. The kind is read only once, so an override that changes the element's
    /// attributes here still reaches EndMarker.
    /// </summary>
    protected virtual bool BeginMarker(SvgMarkerElement element)
    {
        return true;
    }
    protected virtual void EndMarker(SvgMarkerElement element)
    {
    }
    /// <summary>
    /// Tested 43rd, so one visit makes 86 Equals calls across both chains.
    /// </summary>
    protected virtual bool BeginMask(SvgMaskElement element)
    {
        return true;
    }
    protected virtual void EndMask(SvgMaskElement element)
    {
    }
    /// <summary>
    /// Tested 44th. Returning false keeps the walker out of everything under the metadata element.
    /// </summary>
    protected virtual bool BeginMetadata(SvgMetadataElement element)
    {
        return true;
    }
    protected virtual void EndMetadata(SvgMetadataElement element)
    {
    }
    /// <summary>
    /// Tested 45th. The element is cast to SvgMPathElement, the declared parameter type, before
    /// this hook is called.
    /// </summary>
    protected virtual bool BeginMPath(SvgMPathElement element)
    {
        return true;
    }
    protected virtual void EndMPath(SvgMPathElement element)
    {
    }
    /// <summary>
    /// Tested 46th, so a path element reaches this hook after 45 failed comparisons.
    /// </summary>
    protected virtual bool BeginPath(SvgPathElement element)
    {
        return true;
    }
    protected virtual void EndPath(SvgPathElement element)
    {
    }
    /// <summary>
    /// Tested 47th. An override can return false to skip the pattern's children here and visit them
    /// later with its own VisitElement calls.
    /// </summary>
    protected virtual bool BeginPattern(SvgPatternElement element)
    {
        return true;
    }
    protected virtual void EndPattern(SvgPatternElement element)
    {
    }
    /// <summary>
    /// Tested 48th, so one visit makes 96 Equals calls across both chains.
    /// </summary>
    protected virtual bool BeginPolygon(SvgPolygonElement element)
    {
        return true;
    }
    protected virtual void EndPolygon(SvgPolygonElement element)
    {
    }
    /// <summary>
    /// Tested 49th, directly after Polygon.
    /// </summary>
    protected virtual bool BeginPolyline(SvgPolylineElement element)
    {
        return true;
    }
    protected virtual void EndPolyline(SvgPolylineElement element)
    {
    }
    /// <summary>
    /// Tested 50th. It shares no hook with LinearGradient, so both must be overridden to handle the
    /// two kinds the same way.
    /// </summary>
    protected virtual bool BeginRadialGradient(SvgRadialGradientElement element)
    {
        return true;
    }
    protected virtual void EndRadialGradient(SvgRadialGradientElement element)
    {
    }
    /// <summary>
    /// Tested 51st. Children are walked by default even though this hook ignores the element.
    /// </summary>
    protected virtual bool BeginRect(SvgRectElement element)
    {
        return true;
    }
    protected virtual void EndRect(SvgRectElement element)
    {
    }
    /// <summary>
    /// Tested 52nd. When this returns true, its text children go to VisitText like any other text.
    /// </summary>
    protected virtual bool BeginScript(SvgScriptElement element)
    {
        return true;
    }
    protected virtual void EndScript(SvgScriptElement element)
    {
    }
    /// <summary>
    /// Tested 53rd. A false return skips the children, and EndSet is called right after.
    /// </summary>
    protected virtual bool BeginSet(SvgSetElement element)
    {
        return true;
    }
    protected virtual void EndSet(SvgSetElement element)
    {
    }
    /// <summary>
    /// Tested 54th. Stops nested in a gradient are begun and ended between the gradient's own Begin
    /// and End.
    /// </summary>
    protected virtual bool BeginStop(SvgStopElement element)
    {
        return true;
    }
    protected virtual void EndStop(SvgStopElement element)
    {
    }
    /// <summary>
    /// Tested 55th. Returning false keeps the style element's text from VisitText.
    /// </summary>
    protected virtual bool BeginStyle(SvgStyleElement element)
    {
        return true;
    }
    protected virtual void EndStyle(SvgStyleElement element)
    {
    }
    /// <summary>
    /// Tested 56th, so each svg element costs 56 Equals calls before Begin and 56 more before
    /// EndSvg, 112 in total.
    /// </summary>
    protected virtual bool BeginSvg(SvgSvgElement element)
    {
        return true;
    }
    protected virtual void EndSvg(SvgSvgElement element)
    {
    }
    /// <summary>
    /// Tested 57th. By default every element and text child is visited, not just one of them.
    /// </summary>
    protected virtual bool BeginSwitch(SvgSwitchElement element)
    {
        return true;
    }
    protected virtual void EndSwitch(SvgSwitchElement element)
    {
    }
    /// <summary>
    /// Tested 58th. Like every per-kind Begin here, this default ignores its argument.
    /// </summary>
    protected virtual bool BeginSymbol(SvgSymbolElement element)
    {
        return true;
    }
    protected virtual void EndSymbol(SvgSymbolElement element)
    {
    }
    protected virtual bool BeginTextContent(SvgTextContentElement element)
    {
        return true;
    }
    protected virtual void EndTextContent(SvgTextContentElement element)
    {
    }
    /// <summary>
    /// Tested 59th. Text nodes directly under it reach VisitText, while its element children go
    /// back through VisitElement and their own hooks.
    /// </summary>
    protected virtual bool BeginText(SvgTextElement element)
    {
        return true;
    }
    protected virtual void EndText(SvgTextElement element)
    {
    }
    /// <summary>
    /// Tested 60th, so one visit makes 120 Equals calls across both chains.
    /// </summary>
    protected virtual bool BeginTextPath(SvgTextPathElement element)
    {
        return true;
    }
    protected virtual void EndTextPath(SvgTextPathElement element)
    {
    }
    protected virtual bool BeginTextPositioning(SvgTextPositioningElement element)
    {
        return true;
    }
    protected virtual void EndTextPositioning(SvgTextPositioningElement element)
    {
    }
    /// <summary>
    /// Tested 61st. Title text reaches VisitText only when this hook returns true.
    /// </summary>
    protected virtual bool BeginTitle(SvgTitleElement element)
    {
        return true;
    }
    protected virtual void EndTitle(SvgTitleElement element)
    {
    }
    /// <summary>
    /// Tested 62nd. Nested TSpans recurse, with the inner pair of hooks running inside the outer
    /// pair.
    /// </summary>
    protected virtual bool BeginTSpan(SvgTSpanElement element)
    {
        return true;
    }
    protected virtual void EndTSpan(SvgTSpanElement element)
    {
    }
    /// <summary>
    /// Tested 63rd. Only the use element's own children are walked; the walker follows no other
    /// link.
    /// </summary>
    protected virtual bool BeginUse(SvgUseElement element)
    {
        return true;
    }
    protected virtual void EndUse(SvgUseElement element)
    {
    }
    /// <summary>
    /// Tested 64th and last. A View costs 128 Equals calls, the same number as an unrecognized
    /// kind, which gets neither hook.
    /// </summary>
    protected virtual bool BeginView(SvgViewElement element)
    {
        return true;
    }
    protected virtual void EndView(SvgViewElement element)
    {
    }
}
