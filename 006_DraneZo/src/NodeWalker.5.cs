/// <summary>
/// Represents a base walker over the SVG element tree.
/// </summary>
internal abstract class NodeWalker : WalkerBase
{
    #region Public Methods

    /// <summary>
    /// Visits an element, its children and then calls the matching after-hook.
    /// </summary>
    /// <param name="entity">
    /// Node to be visited
    /// </param>
    public virtual void Visit(DomElement entity)
    {
        // The branch is chosen from the element's name as returned by ElementInfo, not from the
        // runtime class of entity. Each branch below then casts entity to the class that goes with
        // that name, so a node whose name and class disagree makes the explicit cast throw
        // InvalidCastException.
        ElementName nodeType = ElementInfo.Get((Element2)entity).Name;
        // Starts false, so an element whose name matches none of the branches below gets no typed
        // hook. Its children are skipped entirely: none of its descendants reach Visit(DomElement)
        // or Visit(DomText), and no After hook runs for it either.
        bool needToVisitChildren = false;
        // then take the corresponding action;
        if (SvgNames.Elements.A.Equals(nodeType))
        {
            // The names are tested in a fixed order and the first match wins. The typed hook's
            // return value alone decides whether the subtree is walked. With the defaults further
            // down, every recognized element returns true, so a subclass that overrides nothing
            // walks every recognized element in the tree.
            needToVisitChildren = this.Visit((SvgAElement)entity);
        }
        else if (SvgNames.Elements.Animate.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgAnimateElement)entity);
        }
        else if (SvgNames.Elements.AnimateColor.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgAnimateColorElement)entity);
        }
        else if (SvgNames.Elements.AnimateMotion.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgAnimateMotionElement)entity);
        }
        else if (SvgNames.Elements.AnimateTransform.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgAnimateTransformElement)entity);
        }
        else if (SvgNames.Elements.Circle.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgCircleElement)entity);
        }
        else if (SvgNames.Elements.ClipPath.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgClipPathElement)entity);
        }
        else if (SvgNames.Elements.Cursor.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgCursorElement)entity);
        }
        else if (SvgNames.Elements.Defs.Equals(nodeType))
        {
            // A subclass that returns false here prunes everything inside the defs element from
            // the walk. After(SvgDefsElement) is still called, because the closing chain below
            // does not look at the flag.
            needToVisitChildren = this.Visit((SvgDefsElement)entity);
        }
        else if (SvgNames.Elements.Desc.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgDescElement)entity);
        }
        else if (SvgNames.Elements.Ellipse.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgEllipseElement)entity);
        }
        else if (SvgNames.Elements.FeBlend.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeBlendElement)entity);
        }
        else if (SvgNames.Elements.FeColorMatrix.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeColorMatrixElement)entity);
        }
        else if (SvgNames.Elements.FeComponentTransfer.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeComponentTransferElement)entity);
        }
        else if (SvgNames.Elements.FeComposite.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeCompositeElement)entity);
        }
        else if (SvgNames.Elements.FeConvolveMatrix.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeConvolveMatrixElement)entity);
        }
        else if (SvgNames.Elements.FeDiffuseLighting.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeDiffuseLightingElement)entity);
        }
        else if (SvgNames.Elements.FeDisplacementMap.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeDisplacementMapElement)entity);
        }
        else if (SvgNames.Elements.FeDistantLight.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeDistantLightElement)entity);
        }
        else if (SvgNames.Elements.FeFlood.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeFloodElement)entity);
        }
        else if (SvgNames.Elements.FeFuncA.Equals(nodeType))
        {
            // The four feFunc hooks are reached only when their parent's hook returned true, for
            // example the feComponentTransfer branch above. If that hook is overridden to return
            // false, none of them fire for that parent's children.
            needToVisitChildren = this.Visit((SvgFeFuncAElement)entity);
        }
        else if (SvgNames.Elements.FeFuncB.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeFuncBElement)entity);
        }
        else if (SvgNames.Elements.FeFuncG.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeFuncGElement)entity);
        }
        else if (SvgNames.Elements.FeFuncR.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeFuncRElement)entity);
        }
        else if (SvgNames.Elements.FeGaussianBlur.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeGaussianBlurElement)entity);
        }
        else if (SvgNames.Elements.FeImage.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeImageElement)entity);
        }
        else if (SvgNames.Elements.FeMerge.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeMergeElement)entity);
        }
        else if (SvgNames.Elements.FeMergeNode.Equals(nodeType))
        {
            // feMergeNode elements usually sit under feMerge, so they are visited only through the
            // child loop after Visit(SvgFeMergeElement) returned true.
            needToVisitChildren = this.Visit((SvgFeMergeNodeElement)entity);
        }
        else if (SvgNames.Elements.FeMorphology.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeMorphologyElement)entity);
        }
        else if (SvgNames.Elements.FeOffset.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeOffsetElement)entity);
        }
        else if (SvgNames.Elements.FePointLight.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFePointLightElement)entity);
        }
        else if (SvgNames.Elements.FeSpecularLighting.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeSpecularLightingElement)entity);
        }
        else if (SvgNames.Elements.FeSpotLight.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeSpotLightElement)entity);
        }
        else if (SvgNames.Elements.FeTile.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeTileElement)entity);
        }
        else if (SvgNames.Elements.FeTurbulence.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFeTurbulenceElement)entity);
        }
        else if (SvgNames.Elements.Filter.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFilterElement)entity);
        }
        else if (SvgNames.Elements.Font.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgFontElement)entity);
        }
        else if (SvgNames.Elements.ForeignObject.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgForeignObjectElement)entity);
        }
        else if (SvgNames.Elements.G.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgGElement)entity);
        }
        else if (SvgNames.Elements.Image.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgImageElement)entity);
        }
        else if (SvgNames.Elements.Line.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgLineElement)entity);
        }
        else if (SvgNames.Elements.LinearGradient.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgLinearGradientElement)entity);
        }
        else if (SvgNames.Elements.Marker.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgMarkerElement)entity);
        }
        else if (SvgNames.Elements.Mask.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgMaskElement)entity);
        }
        else if (SvgNames.Elements.Metadata.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgMetadataElement)entity);
        }
        else if (SvgNames.Elements.MPath.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgMPathElement)entity);
        }
        else if (SvgNames.Elements.Path.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgPathElement)entity);
        }
        else if (SvgNames.Elements.Pattern.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgPatternElement)entity);
        }
        else if (SvgNames.Elements.Polygon.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgPolygonElement)entity);
        }
        else if (SvgNames.Elements.Polyline.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgPolylineElement)entity);
        }
        else if (SvgNames.Elements.RadialGradient.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgRadialGradientElement)entity);
        }
        else if (SvgNames.Elements.Rect.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgRectElement)entity);
        }
        else if (SvgNames.Elements.Script.Equals(nodeType))
        {
            // If this returns true, which is the default, the script element's text children are
            // passed to Visit(DomText) like any other text. A subclass that handles text and must
            // not see script content has to return false here.
            needToVisitChildren = this.Visit((SvgScriptElement)entity);
        }
        else if (SvgNames.Elements.Set.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgSetElement)entity);
        }
        else if (SvgNames.Elements.Stop.Equals(nodeType))
        {
            // Stop elements are normally children of gradients, so they are reached only when the
            // gradient hook, linear or radial, returned true for their parent.
            needToVisitChildren = this.Visit((SvgStopElement)entity);
        }
        else if (SvgNames.Elements.Style.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgStyleElement)entity);
        }
        else if (SvgNames.Elements.Svg.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgSvgElement)entity);
        }
        else if (SvgNames.Elements.Switch.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgSwitchElement)entity);
        }
        else if (SvgNames.Elements.Symbol.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgSymbolElement)entity);
        }
        else if (SvgNames.Elements.Text.Equals(nodeType))
        {
            // Character data under a text element reaches Visit(DomText) only when this returns
            // true. Nested tspan, tref and textPath children are dispatched to their own hooks
            // through the same loop.
            needToVisitChildren = this.Visit((SvgTextElement)entity);
        }
        else if (SvgNames.Elements.TextPath.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgTextPathElement)entity);
        }
        else if (SvgNames.Elements.Title.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgTitleElement)entity);
        }
        else if (SvgNames.Elements.TRef.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgTRefElement)entity);
        }
        else if (SvgNames.Elements.TSpan.Equals(nodeType))
        {
            needToVisitChildren = this.Visit((SvgTSpanElement)entity);
        }
        else if (SvgNames.Elements.Use.Equals(nodeType))
        {
            // The child loop below follows only the use element's own DOM children. Content that
            // the element points at elsewhere is visited only where it sits in the tree, not
            // through this branch.
            needToVisitChildren = this.Visit((SvgUseElement)entity);
        }

        // When the typed hook returned false, the loop is skipped. The After chain still runs for
        // a recognized element, so a subclass that prunes a subtree still gets its closing call.
        if (needToVisitChildren)
        {
            // Children are walked in document order through the sibling links. NextSibling of the
            // current child is read only after that child's whole subtree has been visited. The
            // recursion is as deep as the element nesting, so very deep documents use a call-stack
            // frame per level.
            for (DomNode child = entity.FirstChild; child != null; child = child.NextSibling)
            {
                // Only element and text nodes are passed on. A child with any other NodeType value
                // fails both tests and is ignored, along with anything beneath it.
                if (child.NodeType == NodeType.Element)
                {
                    // The as-cast plus the null test on the next line means a node that reports
                    // Element but is not a DomElement is skipped silently instead of throwing.
                    DomElement outChild = child as DomElement;
                    if (outChild != null)
                    {
                        // The recursion goes through the public virtual Visit(DomElement). A
                        // subclass override of that method therefore applies to every descendant,
                        // not only to the node the walk started from.
                        Visit(outChild);
                    }
                }
                else if (child.NodeType == NodeType.TextNode)
                {
                    // This is an explicit cast, so a node reporting TextNode must really be a
                    // DomText or the cast throws. Text under any element whose hook returned true
                    // ends up here, including title, desc, style and script content.
                    Visit((DomText)child);
                }
            }
        }

        // OnAfterVisiting the node
        if (SvgNames.Elements.A.Equals(nodeType))
        {
            // This chain repeats the first one branch for branch, in the same order. Adding an
            // element kind therefore needs a branch in both chains plus a Visit/After pair below;
            // otherwise one hook fires without its partner. Example: for a g holding a rect and
            // the text "abc", the calls are Visit(SvgGElement), Visit(SvgRectElement),
            // After(SvgRectElement), Visit(DomText), After(SvgGElement). Each After comes after
            // all calls made for its descendants.
            this.After((SvgAElement)entity);
        }
        else if (SvgNames.Elements.Animate.Equals(nodeType))
        {
            this.After((SvgAnimateElement)entity);
        }
        else if (SvgNames.Elements.AnimateColor.Equals(nodeType))
        {
            this.After((SvgAnimateColorElement)entity);
        }
        else if (SvgNames.Elements.AnimateMotion.Equals(nodeType))
        {
            this.After((SvgAnimateMotionElement)entity);
        }
        else if (SvgNames.Elements.AnimateTransform.Equals(nodeType))
        {
            this.After((SvgAnimateTransformElement)entity);
        }
        else if (SvgNames.Elements.Circle.Equals(nodeType))
        {
            this.After((SvgCircleElement)entity);
        }
        else if (SvgNames.Elements.ClipPath.Equals(nodeType))
        {
            this.After((SvgClipPathElement)entity);
        }
        else if (SvgNames.Elements.Cursor.Equals(nodeType))
        {
            this.After((SvgCursorElement)entity);
        }
        else if (SvgNames.Elements.Defs.Equals(nodeType))
        {
            this.After((SvgDefsElement)entity);
        }
        else if (SvgNames.Elements.Desc.Equals(nodeType))
        {
            this.After((SvgDescElement)entity);
        }
        else if (SvgNames.Elements.Ellipse.Equals(nodeType))
        {
            this.After((SvgEllipseElement)entity);
        }
        else if (SvgNames.Elements.FeBlend.Equals(nodeType))
        {
            this.After((SvgFeBlendElement)entity);
        }
        else if (SvgNames.Elements.FeColorMatrix.Equals(nodeType))
        {
            this.After((SvgFeColorMatrixElement)entity);
        }
        else if (SvgNames.Elements.FeComponentTransfer.Equals(nodeType))
        {
            this.After((SvgFeComponentTransferElement)entity);
        }
        else if (SvgNames.Elements.FeComposite.Equals(nodeType))
        {
            this.After((SvgFeCompositeElement)entity);
        }
        else if (SvgNames.Elements.FeConvolveMatrix.Equals(nodeType))
        {
            this.After((SvgFeConvolveMatrixElement)entity);
        }
        else if (SvgNames.Elements.FeDiffuseLighting.Equals(nodeType))
        {
            this.After((SvgFeDiffuseLightingElement)entity);
        }
        else if (SvgNames.Elements.FeDisplacementMap.Equals(nodeType))
        {
            this.After((SvgFeDisplacementMapElement)entity);
        }
        else if (SvgNames.Elements.FeDistantLight.Equals(nodeType))
        {
            this.After((SvgFeDistantLightElement)entity);
        }
        else if (SvgNames.Elements.FeFlood.Equals(nodeType))
        {
            this.After((SvgFeFloodElement)entity);
        }
        else if (SvgNames.Elements.FeFuncA.Equals(nodeType))
        {
            this.After((SvgFeFuncAElement)entity);
        }
        else if (SvgNames.Elements.FeFuncB.Equals(nodeType))
        {
            this.After((SvgFeFuncBElement)entity);
        }
        else if (SvgNames.Elements.FeFuncG.Equals(nodeType))
        {
            this.After((SvgFeFuncGElement)entity);
        }
        else if (SvgNames.Elements.FeFuncR.Equals(nodeType))
        {
            this.After((SvgFeFuncRElement)entity);
        }
        else if (SvgNames.Elements.FeGaussianBlur.Equals(nodeType))
        {
            this.After((SvgFeGaussianBlurElement)entity);
        }
        else if (SvgNames.Elements.FeImage.Equals(nodeType))
        {
            this.After((SvgFeImageElement)entity);
        }
        else if (SvgNames.Elements.FeMerge.Equals(nodeType))
        {
            this.After((SvgFeMergeElement)entity);
        }
        else if (SvgNames.Elements.FeMergeNode.Equals(nodeType))
        {
            this.After((SvgFeMergeNodeElement)entity);
        }
        else if (SvgNames.Elements.FeMorphology.Equals(nodeType))
        {
            this.After((SvgFeMorphologyElement)entity);
        }
        else if (SvgNames.Elements.FeOffset.Equals(nodeType))
        {
            this.After((SvgFeOffsetElement)entity);
        }
        else if (SvgNames.Elements.FePointLight.Equals(nodeType))
        {
            this.After((SvgFePointLightElement)entity);
        }
        else if (SvgNames.Elements.FeSpecularLighting.Equals(nodeType))
        {
            this.After((SvgFeSpecularLightingElement)entity);
        }
        else if (SvgNames.Elements.FeSpotLight.Equals(nodeType))
        {
            this.After((SvgFeSpotLightElement)entity);
        }
        else if (SvgNames.Elements.FeTile.Equals(nodeType))
        {
            this.After((SvgFeTileElement)entity);
        }
        else if (SvgNames.Elements.FeTurbulence.Equals(nodeType))
        {
            this.After((SvgFeTurbulenceElement)entity);
        }
        else if (SvgNames.Elements.Filter.Equals(nodeType))
        {
            // Runs after every filter primitive nested in the filter has had both its Visit and
            // After calls, provided Visit(SvgFilterElement) returned true. It is the point where a
            // subclass sees the filter's children as already processed.
            this.After((SvgFilterElement)entity);
        }
        else if (SvgNames.Elements.Font.Equals(nodeType))
        {
            this.After((SvgFontElement)entity);
        }
        else if (SvgNames.Elements.ForeignObject.Equals(nodeType))
        {
            this.After((SvgForeignObjectElement)entity);
        }
        else if (SvgNames.Elements.G.Equals(nodeType))
        {
            this.After((SvgGElement)entity);
        }
        else if (SvgNames.Elements.Image.Equals(nodeType))
        {
            this.After((SvgImageElement)entity);
        }
        else if (SvgNames.Elements.Line.Equals(nodeType))
        {
            this.After((SvgLineElement)entity);
        }
        else if (SvgNames.Elements.LinearGradient.Equals(nodeType))
        {
            this.After((SvgLinearGradientElement)entity);
        }
        else if (SvgNames.Elements.Marker.Equals(nodeType))
        {
            this.After((SvgMarkerElement)entity);
        }
        else if (SvgNames.Elements.Mask.Equals(nodeType))
        {
            this.After((SvgMaskElement)entity);
        }
        else if (SvgNames.Elements.Metadata.Equals(nodeType))
        {
            this.After((SvgMetadataElement)entity);
        }
        else if (SvgNames.Elements.MPath.Equals(nodeType))
        {
            this.After((SvgMPathElement)entity);
        }
        else if (SvgNames.Elements.Path.Equals(nodeType))
        {
            this.After((SvgPathElement)entity);
        }
        else if (SvgNames.Elements.Pattern.Equals(nodeType))
        {
            this.After((SvgPatternElement)entity);
        }
        else if (SvgNames.Elements.Polygon.Equals(nodeType))
        {
            this.After((SvgPolygonElement)entity);
        }
        else if (SvgNames.Elements.Polyline.Equals(nodeType))
        {
            this.After((SvgPolylineElement)entity);
        }
        else if (SvgNames.Elements.RadialGradient.Equals(nodeType))
        {
            this.After((SvgRadialGradientElement)entity);
        }
        else if (SvgNames.Elements.Rect.Equals(nodeType))
        {
            this.After((SvgRectElement)entity);
        }
        else if (SvgNames.Elements.Script.Equals(nodeType))
        {
            this.After((SvgScriptElement)entity);
        }
        else if (SvgNames.Elements.Set.Equals(nodeType))
        {
            this.After((SvgSetElement)entity);
        }
        else if (SvgNames.Elements.Stop.Equals(nodeType))
        {
            this.After((SvgStopElement)entity);
        }
        else if (SvgNames.Elements.Style.Equals(nodeType))
        {
            this.After((SvgStyleElement)entity);
        }
        else if (SvgNames.Elements.Svg.Equals(nodeType))
        {
            // When the walk starts at the root svg element, this is the last hook called, because
            // it runs only after the whole subtree has returned.
            this.After((SvgSvgElement)entity);
        }
        else if (SvgNames.Elements.Switch.Equals(nodeType))
        {
            this.After((SvgSwitchElement)entity);
        }
        else if (SvgNames.Elements.Symbol.Equals(nodeType))
        {
            this.After((SvgSymbolElement)entity);
        }
        else if (SvgNames.Elements.Text.Equals(nodeType))
        {
            this.After((SvgTextElement)entity);
        }
        else if (SvgNames.Elements.TextPath.Equals(nodeType))
        {
            this.After((SvgTextPathElement)entity);
        }
        else if (SvgNames.Elements.Title.Equals(nodeType))
        {
            this.After((SvgTitleElement)entity);
        }
        else if (SvgNames.Elements.TRef.Equals(nodeType))
        {
            this.After((SvgTRefElement)entity);
        }
        else if (SvgNames.Elements.TSpan.Equals(nodeType))
        {
            this.After((SvgTSpanElement)entity);
        }
        else if (SvgNames.Elements.Use.Equals(nodeType))
        {
            // A name that matched nothing in the first chain also matches nothing here, so such an
            // element produces no hook calls at all.
            this.After((SvgUseElement)entity);
        }
    }

    /// <summary>
    /// Visits a text node.
    /// </summary>
    /// <param name="entity">
    /// Text node to be visited
    /// </param>
    public virtual void Visit(DomText entity)
    {
    }
    #endregion

    #region Protected Methods

    /// <summary>
    /// Every typed Visit default returns true, so the walker descends, and every After default does
    /// nothing. A subclass overrides only the kinds it cares about. The bool is read only by
    /// Visit(DomElement), which uses it to decide whether to walk the element's children.
    /// </summary>
    protected virtual bool Visit(SvgFeBlendElement element) { return true; }

    protected virtual void After(SvgFeBlendElement element) { }

    protected virtual bool Visit(SvgFeColorMatrixElement element) { return true; }

    protected virtual void After(SvgFeColorMatrixElement element) { }

    protected virtual bool Visit(SvgFeComponentTransferElement element) { return true; }

    protected virtual void After(SvgFeComponentTransferElement element) { }

    protected virtual bool Visit(SvgFeCompositeElement element) { return true; }

    protected virtual void After(SvgFeCompositeElement element) { }

    protected virtual bool Visit(SvgFeConvolveMatrixElement element) { return true; }

    protected virtual void After(SvgFeConvolveMatrixElement element) { }

    /// <summary>
    /// The light-source elements declared below (distant, point and spot lights) are usually
    /// children of the lighting primitives. They are reached only because these lighting hooks,
    /// diffuse and specular, return true by default.
    /// </summary>
    protected virtual bool Visit(SvgFeDiffuseLightingElement element) { return true; }

    protected virtual void After(SvgFeDiffuseLightingElement element) { }

    protected virtual bool Visit(SvgFeDisplacementMapElement element) { return true; }

    protected virtual void After(SvgFeDisplacementMapElement element) { }

    protected virtual bool Visit(SvgFeDistantLightElement element) { return true; }

    protected virtual void After(SvgFeDistantLightElement element) { }

    protected virtual bool Visit(SvgFeFloodElement element) { return true; }

    protected virtual void After(SvgFeFloodElement element) { }

    protected virtual bool Visit(SvgFeFuncAElement element) { return true; }

    protected virtual void After(SvgFeFuncAElement element) { }

    protected virtual bool Visit(SvgFeFuncBElement element) { return true; }

    protected virtual void After(SvgFeFuncBElement element) { }

    protected virtual bool Visit(SvgFeFuncGElement element) { return true; }

    protected virtual void After(SvgFeFuncGElement element) { }

    protected virtual bool Visit(SvgFeFuncRElement element) { return true; }

    protected virtual void After(SvgFeFuncRElement element) { }

    protected virtual bool Visit(SvgFeGaussianBlurElement element) { return true; }

    protected virtual void After(SvgFeGaussianBlurElement element) { }

    protected virtual bool Visit(SvgFeImageElement element) { return true; }

    protected virtual void After(SvgFeImageElement element) { }

    protected virtual bool Visit(SvgFeMergeElement element) { return true; }

    protected virtual void After(SvgFeMergeElement element) { }

    protected virtual bool Visit(SvgFeMergeNodeElement element) { return true; }

    protected virtual void After(SvgFeMergeNodeElement element) { }

    protected virtual bool Visit(SvgFeMorphologyElement element) { return true; }

    protected virtual void After(SvgFeMorphologyElement element) { }

    protected virtual bool Visit(SvgFeOffsetElement element) { return true; }

    protected virtual void After(SvgFeOffsetElement element) { }

    protected virtual bool Visit(SvgFePointLightElement element) { return true; }

    protected virtual void After(SvgFePointLightElement element) { }

    protected virtual bool Visit(SvgFeSpecularLightingElement element) { return true; }

    protected virtual void After(SvgFeSpecularLightingElement element) { }

    protected virtual bool Visit(SvgFeSpotLightElement element) { return true; }

    protected virtual void After(SvgFeSpotLightElement element) { }

    protected virtual bool Visit(SvgFeTileElement element) { return true; }

    protected virtual void After(SvgFeTileElement element) { }

    protected virtual bool Visit(SvgFeTurbulenceElement element) { return true; }

    protected virtual void After(SvgFeTurbulenceElement element) { }

    /// <summary>
    /// Returning false here skips every fe* hook beneath this filter element.
    /// After(SvgFilterElement) still runs, so any state a subclass opened in this hook can be
    /// closed there.
    /// </summary>
    protected virtual bool Visit(SvgFilterElement element) { return true; }

    protected virtual void After(SvgFilterElement element) { }

    protected virtual bool Visit(SvgAElement element) { return true; }

    protected virtual void After(SvgAElement element) { }

    /// <summary>
    /// The animation hooks (animate, animateColor, animateMotion, animateTransform and set) fire
    /// where these elements appear in the tree. An mpath child under animateMotion is reached only
    /// if Visit(SvgAnimateMotionElement) returns true.
    /// </summary>
    protected virtual bool Visit(SvgAnimateElement element) { return true; }

    protected virtual void After(SvgAnimateElement element) { }

    protected virtual bool Visit(SvgAnimateColorElement element) { return true; }

    protected virtual void After(SvgAnimateColorElement element) { }

    protected virtual bool Visit(SvgAnimateMotionElement element) { return true; }

    protected virtual void After(SvgAnimateMotionElement element) { }

    protected virtual bool Visit(SvgAnimateTransformElement element) { return true; }

    protected virtual void After(SvgAnimateTransformElement element) { }

    protected virtual bool Visit(SvgCircleElement element) { return true; }

    protected virtual void After(SvgCircleElement element) { }

    protected virtual bool Visit(SvgClipPathElement element) { return true; }

    protected virtual void After(SvgClipPathElement element) { }

    protected virtual bool Visit(SvgColorProfileElement element) { return true; }

    protected virtual void After(SvgColorProfileElement element) { }

    protected virtual bool Visit(SvgCursorElement element) { return true; }

    protected virtual void After(SvgCursorElement element) { }

    protected virtual bool Visit(SvgDefsElement element) { return true; }

    protected virtual void After(SvgDefsElement element) { }

    protected virtual bool Visit(SvgDescElement element) { return true; }

    protected virtual void After(SvgDescElement element) { }

    protected virtual bool Visit(SvgEllipseElement element) { return true; }

    protected virtual void After(SvgEllipseElement element) { }

    protected virtual bool Visit(SvgFontElement element) { return true; }

    protected virtual void After(SvgFontElement element) { }

    protected virtual bool Visit(SvgForeignObjectElement element) { return true; }

    protected virtual void After(SvgForeignObjectElement element) { }

    /// <summary>
    /// Groups can nest to any depth. Each nested g gets its own Visit/After pair, and the pairs
    /// nest the same way the elements do, so a subclass can keep a stack pushed in Visit and popped
    /// in After.
    /// </summary>
    protected virtual bool Visit(SvgGElement element) { return true; }

    protected virtual void After(SvgGElement element) { }

    protected virtual bool Visit(SvgGlyphElement element) { return true; }

    protected virtual void After(SvgGlyphElement element) { }

    protected virtual bool Visit(SvgGlyphRefElement element) { return true; }

    protected virtual void After(SvgGlyphRefElement element) { }

    protected virtual bool Visit(SvgHKernElement element) { return true; }

    protected virtual void After(SvgHKernElement element) { }

    protected virtual bool Visit(SvgImageElement element) { return true; }

    protected virtual void After(SvgImageElement element) { }

    /// <summary>
    /// Returning false here, or from the radial gradient hook, keeps the gradient's stop children
    /// out of the walk. After is still called for the gradient.
    /// </summary>
    protected virtual bool Visit(SvgLinearGradientElement element) { return true; }

    protected virtual void After(SvgLinearGradientElement element) { }

    protected virtual bool Visit(SvgLineElement element) { return true; }

    protected virtual void After(SvgLineElement element) { }

    protected virtual bool Visit(SvgMarkerElement element) { return true; }

    protected virtual void After(SvgMarkerElement element) { }

    protected virtual bool Visit(SvgMaskElement element) { return true; }

    protected virtual void After(SvgMaskElement element) { }

    protected virtual bool Visit(SvgMetadataElement element) { return true; }

    protected virtual void After(SvgMetadataElement element) { }

    protected virtual bool Visit(SvgMPathElement element) { return true; }

    protected virtual void After(SvgMPathElement element) { }

    protected virtual bool Visit(SvgPathElement element) { return true; }

    protected virtual void After(SvgPathElement element) { }

    protected virtual bool Visit(SvgPatternElement element) { return true; }

    protected virtual void After(SvgPatternElement element) { }

    protected virtual bool Visit(SvgPolygonElement element) { return true; }

    protected virtual void After(SvgPolygonElement element) { }

    protected virtual bool Visit(SvgPolylineElement element) { return true; }

    protected virtual void After(SvgPolylineElement element) { }

    protected virtual bool Visit(SvgRadialGradientElement element) { return true; }

    protected virtual void After(SvgRadialGradientElement element) { }

    protected virtual bool Visit(SvgRectElement element) { return true; }

    protected virtual void After(SvgRectElement element) { }

    protected virtual bool Visit(SvgScriptElement element) { return true; }

    protected virtual void After(SvgScriptElement element) { }

    protected virtual bool Visit(SvgSetElement element) { return true; }

    protected virtual void After(SvgSetElement element) { }

    protected virtual bool Visit(SvgStopElement element) { return true; }

    protected virtual void After(SvgStopElement element) { }

    /// <summary>
    /// Style text children reach Visit(DomText) under the default true. A subclass that reads style
    /// sheets itself can return false here and handle the content in this hook instead.
    /// </summary>
    protected virtual bool Visit(SvgStyleElement element) { return true; }

    protected virtual void After(SvgStyleElement element) { }

    /// <summary>
    /// Nested svg elements are ordinary children, so this hook can run more than once in one walk,
    /// once for each svg element encountered. After(SvgSvgElement) closes each of them in reverse
    /// order of opening.
    /// </summary>
    protected virtual bool Visit(SvgSvgElement element) { return true; }

    protected virtual void After(SvgSvgElement element) { }

    protected virtual bool Visit(SvgSwitchElement element) { return true; }

    protected virtual void After(SvgSwitchElement element) { }

    protected virtual bool Visit(SvgSymbolElement element) { return true; }

    protected virtual void After(SvgSymbolElement element) { }

    protected virtual bool Visit(SvgTBreakElement element) { return true; }

    protected virtual void After(SvgTBreakElement element) { }

    protected virtual bool Visit(SvgTextElement element) { return true; }

    protected virtual void After(SvgTextElement element) { }

    protected virtual bool Visit(SvgTextPathElement element) { return true; }

    protected virtual void After(SvgTextPathElement element) { }

    protected virtual bool Visit(SvgTextAreaElement element) { return true; }

    protected virtual void After(SvgTextAreaElement element) { }

    /// <summary>
    /// Title and desc text goes to Visit(DomText) under the default true. A renderer-style subclass
    /// that should not treat that text as drawn content must return false from these hooks.
    /// </summary>
    protected virtual bool Visit(SvgTitleElement element) { return true; }

    protected virtual void After(SvgTitleElement element) { }

    protected virtual bool Visit(SvgTRefElement element) { return true; }

    protected virtual void After(SvgTRefElement element) { }

    protected virtual bool Visit(SvgTSpanElement element) { return true; }

    protected virtual void After(SvgTSpanElement element) { }

    /// <summary>
    /// The default true sends the walk into the use element's DOM children only, as the loop in
    /// Visit(DomElement) reads FirstChild and NextSibling of this element and nothing else.
    /// </summary>
    protected virtual bool Visit(SvgUseElement element) { return true; }

    /// <summary>
    /// Last of the paired hooks. Like every After here, it is called only from the second chain in
    /// Visit(DomElement), after the element's children have been handled or skipped.
    /// </summary>
    protected virtual void After(SvgUseElement element) { }
    #endregion

}
