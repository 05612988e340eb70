/// <summary>
/// Walks an SVG element tree depth first and turns each element into a pair of typed callbacks.
/// Visit(ElementNode) reads the element's tag once and calls the matching Enter method. It walks
/// the children only when that Enter returned true, then calls the matching Leave method for the
/// same tag. Every Enter hook here returns true and every Leave hook is empty, so an unmodified
/// subclass walks all elements with matched tags, and their text nodes, in document order while
/// doing nothing. Subclasses override only the hooks they need.
/// </summary>
internal abstract class SvgElementVisitor : TreeNode
{
    public virtual void Visit(ElementNode element)
    {
        // The tag is read once and drives both the Enter dispatch and the Leave dispatch. Whatever
        // an Enter hook or a child visit does, the Leave call is chosen from the same tag as the
        // Enter call. The element must also be a DomElement, or this cast throws before any hook
        // runs.
        ElementTag tag = ElementData.Of((DomElement)element).Tag;
        // Starts false, so an element whose tag matches none of the branches gets no Enter call,
        // no Leave call and no child walk. For example, an element with an unmatched tag inside a
        // group is passed over together with everything nested inside it.
        bool visitChildren = false;
        // Each branch compares the tag and then casts the element through object to the type the
        // hook expects, and the first matching branch wins. If an element's tag matches but its
        // runtime type differs from that cast target, the cast throws InvalidCastException, and
        // neither the hook nor the children are reached.
        if (SvgNames.Elements.A.Equals(tag))
        {
            // The Enter hook's return value is the only thing that decides whether the children
            // are walked; the default returns true.
            visitChildren = EnterAnchor((SvgAnchorElement)(object)element);
        }
        else if (SvgNames.Elements.Animate.Equals(tag))
        {
            visitChildren = EnterAnimate((SvgAnimateElement)(object)element);
        }
        else if (SvgNames.Elements.AnimateMotion.Equals(tag))
        {
            visitChildren = EnterAnimateMotion((SvgAnimateMotionElement)(object)element);
        }
        else if (SvgNames.Elements.AnimateTransform.Equals(tag))
        {
            visitChildren = EnterAnimateTransform((SvgAnimateTransformElement)(object)element);
        }
        else if (SvgNames.Elements.Circle.Equals(tag))
        {
            visitChildren = EnterCircle((SvgCircleElement)(object)element);
        }
        else if (SvgNames.Elements.ClipPath.Equals(tag))
        {
            visitChildren = EnterClipPath((SvgClipPathElement)(object)element);
        }
        else if (SvgNames.Elements.Defs.Equals(tag))
        {
            visitChildren = EnterDefs((SvgDefsElement)(object)element);
        }
        else if (SvgNames.Elements.Desc.Equals(tag))
        {
            visitChildren = EnterDesc((SvgDescElement)(object)element);
        }
        else if (SvgNames.Elements.Discard.Equals(tag))
        {
            visitChildren = EnterDiscard((SvgDiscardElement)(object)element);
        }
        else if (SvgNames.Elements.Ellipse.Equals(tag))
        {
            visitChildren = EnterEllipse((SvgEllipseElement)(object)element);
        }
        else if (SvgNames.Elements.FeBlend.Equals(tag))
        {
            visitChildren = EnterFeBlend((SvgFeBlendElement)(object)element);
        }
        else if (SvgNames.Elements.FeColorMatrix.Equals(tag))
        {
            visitChildren = EnterFeColorMatrix((SvgFeColorMatrixElement)(object)element);
        }
        else if (SvgNames.Elements.FeComponentTransfer.Equals(tag))
        {
            visitChildren = EnterFeComponentTransfer((SvgFeComponentTransferElement)(object)element);
        }
        else
        {
            if (SvgNames.Elements.FeComposite.Equals(tag))
            {
                visitChildren = EnterFeComposite((SvgFeCompositeElement)(object)element);
            }
            else if (SvgNames.Elements.FeConvolveMatrix.Equals(tag))
            {
                visitChildren = EnterFeConvolveMatrix((SvgFeConvolveMatrixElement)(object)element);
            }
            else if (SvgNames.Elements.FeDiffuseLighting.Equals(tag))
            {
                visitChildren = EnterFeDiffuseLighting((SvgFeDiffuseLightingElement)(object)element);
            }
            else if (SvgNames.Elements.FeDisplacementMap.Equals(tag))
            {
                visitChildren = EnterFeDisplacementMap((SvgFeDisplacementMapElement)(object)element);
            }
            else if (SvgNames.Elements.FeDistantLight.Equals(tag))
            {
                visitChildren = EnterFeDistantLight((SvgFeDistantLight)(object)element);
            }
            else if (SvgNames.Elements.FeDropShadow.Equals(tag))
            {
                visitChildren = EnterFeDropShadow((SvgFeDropShadowElement)(object)element);
            }
            else if (SvgNames.Elements.FeFlood.Equals(tag))
            {
                visitChildren = EnterFeFlood((SvgFeFloodElement)(object)element);
            }
            else if (SvgNames.Elements.FeFuncA.Equals(tag))
            {
                visitChildren = EnterFeFuncA((SvgFeFuncAElement)(object)element);
            }
            else if (SvgNames.Elements.FeFuncB.Equals(tag))
            {
                visitChildren = EnterFeFuncB((SvgFeFuncBElement)(object)element);
            }
            else if (SvgNames.Elements.FeFuncG.Equals(tag))
            {
                visitChildren = EnterFeFuncG((SvgFeFuncGElement)(object)element);
            }
            else if (SvgNames.Elements.FeFuncR.Equals(tag))
            {
                visitChildren = EnterFeFuncR((SvgFeFuncRElement)(object)element);
            }
            else if (SvgNames.Elements.FeGaussianBlur.Equals(tag))
            {
                visitChildren = EnterFeGaussianBlur((SvgFeGaussianBlurElement)(object)element);
            }
            else if (SvgNames.Elements.FeImage.Equals(tag))
            {
                visitChildren = EnterFeImage((SvgFeImageElement)(object)element);
            }
            else if (SvgNames.Elements.FeMerge.Equals(tag))
            {
                visitChildren = EnterFeMerge((SvgFeMergeElement)(object)element);
            }
            else if (SvgNames.Elements.FeMergeNode.Equals(tag))
            {
                visitChildren = EnterFeMergeNode((SvgFeMergeNodeElement)(object)element);
            }
            else if (SvgNames.Elements.FeMorphology.Equals(tag))
            {
                visitChildren = EnterFeMorphology((SvgFeMorphologyElement)(object)element);
            }
            else if (SvgNames.Elements.FeOffset.Equals(tag))
            {
                visitChildren = EnterFeOffset((SvgFeOffsetElement)(object)element);
            }
            else if (SvgNames.Elements.FePointLight.Equals(tag))
            {
                visitChildren = EnterFePointLight((SvgFePointLightElement)(object)element);
            }
            else if (SvgNames.Elements.FeSpecularLighting.Equals(tag))
            {
                visitChildren = EnterFeSpecularLighting((SvgFeSpecularLightingElement)(object)element);
            }
            else if (SvgNames.Elements.FeSpotLight.Equals(tag))
            {
                visitChildren = EnterFeSpotLight((SvgFeSpotLightElement)(object)element);
            }
            else if (SvgNames.Elements.FeTile.Equals(tag))
            {
                visitChildren = EnterFeTile((SvgFeTileElement)(object)element);
            }
            else if (SvgNames.Elements.FeTurbulence.Equals(tag))
            {
                visitChildren = EnterFeTurbulence((SvgFeTurbulenceElement)(object)element);
            }
            else if (SvgNames.Elements.Filter.Equals(tag))
            {
                // Filter elements are passed on as ReferencedElement, so an EnterFilter or
                // LeaveFilter override receives that type; the cast through object throws if the
                // element is not one.
                visitChildren = EnterFilter((ReferencedElement)(object)element);
            }
            else if (SvgNames.Elements.ForeignObject.Equals(tag))
            {
                visitChildren = EnterForeignObject((SvgForeignObjectElement)(object)element);
            }
            else if (SvgNames.Elements.G.Equals(tag))
            {
                visitChildren = EnterGroup((SvgGroupElement)(object)element);
            }
            else if (SvgNames.Elements.Image.Equals(tag))
            {
                visitChildren = EnterImage((SvgImageElement)(object)element);
            }
            else if (SvgNames.Elements.Line.Equals(tag))
            {
                visitChildren = EnterLine((SvgLineElement)(object)element);
            }
            else if (SvgNames.Elements.LinearGradient.Equals(tag))
            {
                visitChildren = EnterLinearGradient((LinearGradientElement)(object)element);
            }
            else if (SvgNames.Elements.Marker.Equals(tag))
            {
                // Marker elements are cast to Vertex here, and the Leave branch below repeats the
                // same cast, so both hooks see the element as that type.
                visitChildren = EnterMarker((Vertex)(object)element);
            }
            else if (SvgNames.Elements.Mask.Equals(tag))
            {
                visitChildren = EnterMask((SvgMaskElement)(object)element);
            }
            else if (SvgNames.Elements.Metadata.Equals(tag))
            {
                visitChildren = EnterMetadata((SvgMetadataElement)(object)element);
            }
            else if (SvgNames.Elements.MPath.Equals(tag))
            {
                visitChildren = EnterMPath((SvgMPathElement)(object)element);
            }
            else if (SvgNames.Elements.Path.Equals(tag))
            {
                visitChildren = EnterPath((SvgPathElement)(object)element);
            }
            else if (SvgNames.Elements.Pattern.Equals(tag))
            {
                visitChildren = EnterPattern((SvgPatternElement)(object)element);
            }
            else if (SvgNames.Elements.Polygon.Equals(tag))
            {
                visitChildren = EnterPolygon((SvgPolygonElement)(object)element);
            }
            else if (SvgNames.Elements.Polyline.Equals(tag))
            {
                visitChildren = EnterPolyline((SvgPolylineElement)(object)element);
            }
            else if (SvgNames.Elements.RadialGradient.Equals(tag))
            {
                visitChildren = EnterRadialGradient((RadialGradientElement)(object)element);
            }
            else if (SvgNames.Elements.Rect.Equals(tag))
            {
                visitChildren = EnterRect((SvgRectElement)(object)element);
            }
            else if (SvgNames.Elements.Script.Equals(tag))
            {
                visitChildren = EnterScript((SvgScriptElement)(object)element);
            }
            else if (SvgNames.Elements.Set.Equals(tag))
            {
                visitChildren = EnterSet((SvgSetElement)(object)element);
            }
            else if (SvgNames.Elements.Stop.Equals(tag))
            {
                visitChildren = EnterStop((SvgStopElement)(object)element);
            }
            else if (SvgNames.Elements.Style.Equals(tag))
            {
                visitChildren = EnterStyle((SvgStyleElement)(object)element);
            }
            else if (SvgNames.Elements.Svg.Equals(tag))
            {
                // Dispatch depends only on the tag, not on position, so a nested svg element goes
                // through the same hooks as an outermost one.
                visitChildren = EnterSvg((SvgSvgElement)(object)element);
            }
            else if (SvgNames.Elements.Switch.Equals(tag))
            {
                visitChildren = EnterSwitch((SvgSwitchElement)(object)element);
            }
            else if (SvgNames.Elements.Symbol.Equals(tag))
            {
                visitChildren = EnterSymbol((SvgSymbolElement)(object)element);
            }
            else if (SvgNames.Elements.Text.Equals(tag))
            {
                visitChildren = EnterText((SvgTextElement)(object)element);
            }
            else if (SvgNames.Elements.TextPath.Equals(tag))
            {
                visitChildren = EnterTextPath((SvgTextPathElement)(object)element);
            }
            else if (SvgNames.Elements.Title.Equals(tag))
            {
                visitChildren = EnterTitle((SvgTitleElement)(object)element);
            }
            else if (SvgNames.Elements.TSpan.Equals(tag))
            {
                visitChildren = EnterTSpan((SvgTSpanElement)(object)element);
            }
            else if (SvgNames.Elements.Use.Equals(tag))
            {
                visitChildren = EnterUse((SvgUseElement)(object)element);
            }
            else if (SvgNames.Elements.View.Equals(tag))
            {
                visitChildren = EnterView((SvgViewElement)(object)element);
            }
        }
        // Children are walked only when the Enter hook returned true. An unmatched tag leaves this
        // false as well, so the descendants of an unmatched element are not reached even when
        // their own tags are matched.
        if (visitChildren)
        {
            // Siblings are followed from FirstChild through NextSibling. Each NextSibling is read
            // only after the current child's visit returns, so a visit that moves or detaches that
            // child changes which node comes next. A null FirstChild ends the loop at once.
            for (ChildNode child = element.FirstChild; child != null; child = child.NextSibling)
            {
                // Node type 1 is handled as an element and type 3 as text; nodes of any other type
                // are stepped over with no hook call.
                if (child.NodeType == 1u)
                {
                    // The pattern match, rather than a cast, means a type-1 node that is not an
                    // ElementNode is skipped without throwing.
                    if ((object)child is ElementNode childElement)
                    {
                        // The call goes through the virtual Visit, so an override of it sees every
                        // nested element too. Recursion depth grows by one call per level of
                        // element nesting.
                        Visit(childElement);
                    }
                }
                else if (child.NodeType == 3u)
                {
                    // Text children go to the Visit(TextNode) overload, which does nothing unless
                    // overridden. Unlike the element branch, this is a hard cast, so a type-3 node
                    // that is not a TextNode throws.
                    Visit((TextNode)(object)child);
                }
            }
        }
        // The Leave dispatch runs whether or not the children were walked, so a matched element
        // gets its Leave after its Enter even when Enter returned false. It is skipped only when
        // Enter or a child visit throws, since nothing here catches. Example: for a group whose
        // EnterGroup returns false, the calls are EnterGroup then LeaveGroup, with nothing in
        // between.
        if (SvgNames.Elements.A.Equals(tag))
        {
            // Leave hooks run after the whole subtree. In a tree svg > g > rect, with default
            // hooks the calls run EnterSvg, EnterGroup, EnterRect, LeaveRect, LeaveGroup,
            // LeaveSvg.
            LeaveAnchor((SvgAnchorElement)(object)element);
        }
        else if (SvgNames.Elements.Animate.Equals(tag))
        {
            LeaveAnimate((SvgAnimateElement)(object)element);
        }
        else if (SvgNames.Elements.AnimateMotion.Equals(tag))
        {
            LeaveAnimateMotion((SvgAnimateMotionElement)(object)element);
        }
        else if (SvgNames.Elements.AnimateTransform.Equals(tag))
        {
            LeaveAnimateTransform((SvgAnimateTransformElement)(object)element);
        }
        else if (SvgNames.Elements.Circle.Equals(tag))
        {
            LeaveCircle((SvgCircleElement)(object)element);
        }
        else if (SvgNames.Elements.ClipPath.Equals(tag))
        {
            LeaveClipPath((SvgClipPathElement)(object)element);
        }
        else if (SvgNames.Elements.Defs.Equals(tag))
        {
            LeaveDefs((SvgDefsElement)(object)element);
        }
        else if (SvgNames.Elements.Desc.Equals(tag))
        {
            LeaveDesc((SvgDescElement)(object)element);
        }
        else if (SvgNames.Elements.Discard.Equals(tag))
        {
            LeaveDiscard((SvgDiscardElement)(object)element);
        }
        else if (SvgNames.Elements.Ellipse.Equals(tag))
        {
            LeaveEllipse((SvgEllipseElement)(object)element);
        }
        else if (SvgNames.Elements.FeBlend.Equals(tag))
        {
            LeaveFeBlend((SvgFeBlendElement)(object)element);
        }
        else if (SvgNames.Elements.FeColorMatrix.Equals(tag))
        {
            LeaveFeColorMatrix((SvgFeColorMatrixElement)(object)element);
        }
        else if (SvgNames.Elements.FeComponentTransfer.Equals(tag))
        {
            LeaveFeComponentTransfer((SvgFeComponentTransferElement)(object)element);
        }
        else if (SvgNames.Elements.FeComposite.Equals(tag))
        {
            // This chain stays flat where the Enter chain nests, but its tags and their order
            // match the Enter chain. A tag added to one chain must be added to the other, or its
            // Enter and Leave calls stop pairing.
            LeaveFeComposite((SvgFeCompositeElement)(object)element);
        }
        else if (SvgNames.Elements.FeConvolveMatrix.Equals(tag))
        {
            LeaveFeConvolveMatrix((SvgFeConvolveMatrixElement)(object)element);
        }
        else if (SvgNames.Elements.FeDiffuseLighting.Equals(tag))
        {
            LeaveFeDiffuseLighting((SvgFeDiffuseLightingElement)(object)element);
        }
        else if (SvgNames.Elements.FeDisplacementMap.Equals(tag))
        {
            LeaveFeDisplacementMap((SvgFeDisplacementMapElement)(object)element);
        }
        else if (SvgNames.Elements.FeDistantLight.Equals(tag))
        {
            LeaveFeDistantLight((SvgFeDistantLight)(object)element);
        }
        else if (SvgNames.Elements.FeDropShadow.Equals(tag))
        {
            LeaveFeDropShadow((SvgFeDropShadowElement)(object)element);
        }
        else if (SvgNames.Elements.FeFlood.Equals(tag))
        {
            LeaveFeFlood((SvgFeFloodElement)(object)element);
        }
        else if (SvgNames.Elements.FeFuncA.Equals(tag))
        {
            LeaveFeFuncA((SvgFeFuncAElement)(object)element);
        }
        else if (SvgNames.Elements.FeFuncB.Equals(tag))
        {
            LeaveFeFuncB((SvgFeFuncBElement)(object)element);
        }
        else if (SvgNames.Elements.FeFuncG.Equals(tag))
        {
            LeaveFeFuncG((SvgFeFuncGElement)(object)element);
        }
        else if (SvgNames.Elements.FeFuncR.Equals(tag))
        {
            LeaveFeFuncR((SvgFeFuncRElement)(object)element);
        }
        else if (SvgNames.Elements.FeGaussianBlur.Equals(tag))
        {
            LeaveFeGaussianBlur((SvgFeGaussianBlurElement)(object)element);
        }
        else if (SvgNames.Elements.FeImage.Equals(tag))
        {
            LeaveFeImage((SvgFeImageElement)(object)element);
        }
        else if (SvgNames.Elements.FeMerge.Equals(tag))
        {
            LeaveFeMerge((SvgFeMergeElement)(object)element);
        }
        else if (SvgNames.Elements.FeMergeNode.Equals(tag))
        {
            LeaveFeMergeNode((SvgFeMergeNodeElement)(object)element);
        }
        else if (SvgNames.Elements.FeMorphology.Equals(tag))
        {
            LeaveFeMorphology((SvgFeMorphologyElement)(object)element);
        }
        else if (SvgNames.Elements.FeOffset.Equals(tag))
        {
            LeaveFeOffset((SvgFeOffsetElement)(object)element);
        }
        else if (SvgNames.Elements.FePointLight.Equals(tag))
        {
            LeaveFePointLight((SvgFePointLightElement)(object)element);
        }
        else if (SvgNames.Elements.FeSpecularLighting.Equals(tag))
        {
            LeaveFeSpecularLighting((SvgFeSpecularLightingElement)(object)element);
        }
        else if (SvgNames.Elements.FeSpotLight.Equals(tag))
        {
            LeaveFeSpotLight((SvgFeSpotLightElement)(object)element);
        }
        else if (SvgNames.Elements.FeTile.Equals(tag))
        {
            LeaveFeTile((SvgFeTileElement)(object)element);
        }
        else if (SvgNames.Elements.FeTurbulence.Equals(tag))
        {
            LeaveFeTurbulence((SvgFeTurbulenceElement)(object)element);
        }
        else if (SvgNames.Elements.Filter.Equals(tag))
        {
            LeaveFilter((ReferencedElement)(object)element);
        }
        else if (SvgNames.Elements.ForeignObject.Equals(tag))
        {
            LeaveForeignObject((SvgForeignObjectElement)(object)element);
        }
        else if (SvgNames.Elements.G.Equals(tag))
        {
            LeaveGroup((SvgGroupElement)(object)element);
        }
        else if (SvgNames.Elements.Image.Equals(tag))
        {
            LeaveImage((SvgImageElement)(object)element);
        }
        else if (SvgNames.Elements.Line.Equals(tag))
        {
            LeaveLine((SvgLineElement)(object)element);
        }
        else if (SvgNames.Elements.LinearGradient.Equals(tag))
        {
            LeaveLinearGradient((LinearGradientElement)(object)element);
        }
        else if (SvgNames.Elements.Marker.Equals(tag))
        {
            LeaveMarker((Vertex)(object)element);
        }
        else if (SvgNames.Elements.Mask.Equals(tag))
        {
            LeaveMask((SvgMaskElement)(object)element);
        }
        else if (SvgNames.Elements.Metadata.Equals(tag))
        {
            LeaveMetadata((SvgMetadataElement)(object)element);
        }
        else if (SvgNames.Elements.MPath.Equals(tag))
        {
            LeaveMPath((SvgMPathElement)(object)element);
        }
        else if (SvgNames.Elements.Path.Equals(tag))
        {
            LeavePath((SvgPathElement)(object)element);
        }
        else if (SvgNames.Elements.Pattern.Equals(tag))
        {
            LeavePattern((SvgPatternElement)(object)element);
        }
        else if (SvgNames.Elements.Polygon.Equals(tag))
        {
            LeavePolygon((SvgPolygonElement)(object)element);
        }
        else if (SvgNames.Elements.Polyline.Equals(tag))
        {
            LeavePolyline((SvgPolylineElement)(object)element);
        }
        else if (SvgNames.Elements.RadialGradient.Equals(tag))
        {
            LeaveRadialGradient((RadialGradientElement)(object)element);
        }
        else if (SvgNames.Elements.Rect.Equals(tag))
        {
            LeaveRect((SvgRectElement)(object)element);
        }
        else if (SvgNames.Elements.Script.Equals(tag))
        {
            LeaveScript((SvgScriptElement)(object)element);
        }
        else if (SvgNames.Elements.Set.Equals(tag))
        {
            LeaveSet((SvgSetElement)(object)element);
        }
        else if (SvgNames.Elements.Stop.Equals(tag))
        {
            LeaveStop((SvgStopElement)(object)element);
        }
        else if (SvgNames.Elements.Style.Equals(tag))
        {
            LeaveStyle((SvgStyleElement)(object)element);
        }
        else if (SvgNames.Elements.Svg.Equals(tag))
        {
            // When the walk starts at an svg element, this LeaveSvg call for it is the last hook
            // of the whole walk, since it runs only after every descendant has been handled.
            LeaveSvg((SvgSvgElement)(object)element);
        }
        else if (SvgNames.Elements.Switch.Equals(tag))
        {
            LeaveSwitch((SvgSwitchElement)(object)element);
        }
        else if (SvgNames.Elements.Symbol.Equals(tag))
        {
            LeaveSymbol((SvgSymbolElement)(object)element);
        }
        else if (SvgNames.Elements.Text.Equals(tag))
        {
            LeaveText((SvgTextElement)(object)element);
        }
        else if (SvgNames.Elements.TextPath.Equals(tag))
        {
            LeaveTextPath((SvgTextPathElement)(object)element);
        }
        else if (SvgNames.Elements.Title.Equals(tag))
        {
            LeaveTitle((SvgTitleElement)(object)element);
        }
        else if (SvgNames.Elements.TSpan.Equals(tag))
        {
            LeaveTSpan((SvgTSpanElement)(object)element);
        }
        else if (SvgNames.Elements.Use.Equals(tag))
        {
            LeaveUse((SvgUseElement)(object)element);
        }
        else if (SvgNames.Elements.View.Equals(tag))
        {
            // An element matching no branch gets no Leave call here, mirroring the missing Enter
            // call, so hooks stay paired for unmatched tags too.
            LeaveView((SvgViewElement)(object)element);
        }
    }

    /// <summary>
    /// Called for each text child of an element whose Enter returned true. Text under an unmatched
    /// element or a pruned element never arrives here. The default ignores the text; overriding
    /// this is how the character data inside elements such as title, desc or text is collected.
    /// </summary>
    public virtual void Visit(TextNode text)
    {
    }

    /// <summary>
    /// Every Enter hook follows the same contract: return true to have Visit walk the element's
    /// children, or false to skip them. The matching Leave hook runs either way. The default true
    /// keeps the walk going through filter primitives such as this one.
    /// </summary>
    protected virtual bool EnterFeBlend(SvgFeBlendElement element)
    {
        return true;
    }

    /// <summary>
    /// Leave hooks receive the same element reference that Enter received, after all of its
    /// descendants have been visited. State pushed in an Enter hook can therefore be popped here in
    /// matching order.
    /// </summary>
    protected virtual void LeaveFeBlend(SvgFeBlendElement element)
    {
    }

    protected virtual bool EnterFeColorMatrix(SvgFeColorMatrixElement element)
    {
        return true;
    }

    protected virtual void LeaveFeColorMatrix(SvgFeColorMatrixElement element)
    {
    }

    /// <summary>
    /// Returning false here means any feFuncR, feFuncG, feFuncB or feFuncA elements nested inside
    /// it never reach their own hooks, because they are visited only as children.
    /// </summary>
    protected virtual bool EnterFeComponentTransfer(SvgFeComponentTransferElement element)
    {
        return true;
    }

    protected virtual void LeaveFeComponentTransfer(SvgFeComponentTransferElement element)
    {
    }

    protected virtual bool EnterFeComposite(SvgFeCompositeElement element)
    {
        return true;
    }

    protected virtual void LeaveFeComposite(SvgFeCompositeElement element)
    {
    }

    protected virtual bool EnterFeConvolveMatrix(SvgFeConvolveMatrixElement element)
    {
        return true;
    }

    protected virtual void LeaveFeConvolveMatrix(SvgFeConvolveMatrixElement element)
    {
    }

    /// <summary>
    /// Light source elements nested in the lighting primitive, such as feDistantLight, fePointLight
    /// or feSpotLight, are reached only when this returns true.
    /// </summary>
    protected virtual bool EnterFeDiffuseLighting(SvgFeDiffuseLightingElement element)
    {
        return true;
    }

    protected virtual void LeaveFeDiffuseLighting(SvgFeDiffuseLightingElement element)
    {
    }

    protected virtual bool EnterFeDisplacementMap(SvgFeDisplacementMapElement element)
    {
        return true;
    }

    protected virtual void LeaveFeDisplacementMap(SvgFeDisplacementMapElement element)
    {
    }

    /// <summary>
    /// Visit dispatches the FeDistantLight tag with the element cast to SvgFeDistantLight. An
    /// override must take that exact parameter type to replace this hook.
    /// </summary>
    protected virtual bool EnterFeDistantLight(SvgFeDistantLight element)
    {
        return true;
    }

    protected virtual void LeaveFeDistantLight(SvgFeDistantLight element)
    {
    }

    protected virtual bool EnterFeDropShadow(SvgFeDropShadowElement element)
    {
        return true;
    }

    protected virtual void LeaveFeDropShadow(SvgFeDropShadowElement element)
    {
    }

    protected virtual bool EnterFeFlood(SvgFeFloodElement element)
    {
        return true;
    }

    protected virtual void LeaveFeFlood(SvgFeFloodElement element)
    {
    }

    /// <summary>
    /// The four channel function hooks are separate. A subclass that treats all channels alike must
    /// override each of FeFuncA, FeFuncB, FeFuncG and FeFuncR, since Visit picks one of them by
    /// tag.
    /// </summary>
    protected virtual bool EnterFeFuncA(SvgFeFuncAElement element)
    {
        return true;
    }

    protected virtual void LeaveFeFuncA(SvgFeFuncAElement element)
    {
    }

    protected virtual bool EnterFeFuncB(SvgFeFuncBElement element)
    {
        return true;
    }

    protected virtual void LeaveFeFuncB(SvgFeFuncBElement element)
    {
    }

    protected virtual bool EnterFeFuncG(SvgFeFuncGElement element)
    {
        return true;
    }

    protected virtual void LeaveFeFuncG(SvgFeFuncGElement element)
    {
    }

    protected virtual bool EnterFeFuncR(SvgFeFuncRElement element)
    {
        return true;
    }

    protected virtual void LeaveFeFuncR(SvgFeFuncRElement element)
    {
    }

    protected virtual bool EnterFeGaussianBlur(SvgFeGaussianBlurElement element)
    {
        return true;
    }

    protected virtual void LeaveFeGaussianBlur(SvgFeGaussianBlurElement element)
    {
    }

    protected virtual bool EnterFeImage(SvgFeImageElement element)
    {
        return true;
    }

    protected virtual void LeaveFeImage(SvgFeImageElement element)
    {
    }

    /// <summary>
    /// Returning false skips every feMergeNode nested under the merge, so EnterFeMergeNode and
    /// LeaveFeMergeNode are not called for them.
    /// </summary>
    protected virtual bool EnterFeMerge(SvgFeMergeElement element)
    {
        return true;
    }

    protected virtual void LeaveFeMerge(SvgFeMergeElement element)
    {
    }

    protected virtual bool EnterFeMergeNode(SvgFeMergeNodeElement element)
    {
        return true;
    }

    protected virtual void LeaveFeMergeNode(SvgFeMergeNodeElement element)
    {
    }

    protected virtual bool EnterFeMorphology(SvgFeMorphologyElement element)
    {
        return true;
    }

    protected virtual void LeaveFeMorphology(SvgFeMorphologyElement element)
    {
    }

    protected virtual bool EnterFeOffset(SvgFeOffsetElement element)
    {
        return true;
    }

    protected virtual void LeaveFeOffset(SvgFeOffsetElement element)
    {
    }

    protected virtual bool EnterFePointLight(SvgFePointLightElement element)
    {
        return true;
    }

    protected virtual void LeaveFePointLight(SvgFePointLightElement element)
    {
    }

    /// <summary>
    /// As with EnterFeDiffuseLighting, a false return here also hides any light source elements
    /// nested in it.
    /// </summary>
    protected virtual bool EnterFeSpecularLighting(SvgFeSpecularLightingElement element)
    {
        return true;
    }

    protected virtual void LeaveFeSpecularLighting(SvgFeSpecularLightingElement element)
    {
    }

    protected virtual bool EnterFeSpotLight(SvgFeSpotLightElement element)
    {
        return true;
    }

    protected virtual void LeaveFeSpotLight(SvgFeSpotLightElement element)
    {
    }

    protected virtual bool EnterFeTile(SvgFeTileElement element)
    {
        return true;
    }

    protected virtual void LeaveFeTile(SvgFeTileElement element)
    {
    }

    protected virtual bool EnterFeTurbulence(SvgFeTurbulenceElement element)
    {
        return true;
    }

    protected virtual void LeaveFeTurbulence(SvgFeTurbulenceElement element)
    {
    }

    /// <summary>
    /// Returning false hides everything nested inside the element from the rest of the walk,
    /// including shapes and text.
    /// </summary>
    protected virtual bool EnterAnchor(SvgAnchorElement element)
    {
        return true;
    }

    protected virtual void LeaveAnchor(SvgAnchorElement element)
    {
    }

    /// <summary>
    /// Animate, animateMotion and animateTransform each get their own hook, chosen by tag in Visit.
    /// A subclass that handles all animations alike has to override each of them.
    /// </summary>
    protected virtual bool EnterAnimate(SvgAnimateElement element)
    {
        return true;
    }

    protected virtual void LeaveAnimate(SvgAnimateElement element)
    {
    }

    /// <summary>
    /// An mpath element nested in the motion animation reaches EnterMPath only if this returns
    /// true.
    /// </summary>
    protected virtual bool EnterAnimateMotion(SvgAnimateMotionElement element)
    {
        return true;
    }

    protected virtual void LeaveAnimateMotion(SvgAnimateMotionElement element)
    {
    }

    protected virtual bool EnterAnimateTransform(SvgAnimateTransformElement element)
    {
        return true;
    }

    protected virtual void LeaveAnimateTransform(SvgAnimateTransformElement element)
    {
    }

    protected virtual bool EnterAnimation(SvgAnimationElement element)
    {
        return true;
    }

    protected virtual void LeaveAnimation(SvgAnimationElement element)
    {
    }

    /// <summary>
    /// Shapes are walked into as well. Any animation, title or desc elements nested in a shape are
    /// reached only through a true return here.
    /// </summary>
    protected virtual bool EnterCircle(SvgCircleElement element)
    {
        return true;
    }

    protected virtual void LeaveCircle(SvgCircleElement element)
    {
    }

    /// <summary>
    /// Shapes nested inside the clip path are visited through their own hooks exactly as shapes
    /// elsewhere are. A subclass that must tell them apart has to track being inside it, for
    /// example by setting a flag here and clearing it in LeaveClipPath.
    /// </summary>
    protected virtual bool EnterClipPath(SvgClipPathElement element)
    {
        return true;
    }

    protected virtual void LeaveClipPath(SvgClipPathElement element)
    {
    }

    protected virtual bool EnterComponentTransferFunction(SvgComponentTransferFunctionElement element)
    {
        return true;
    }

    protected virtual void LeaveComponentTransferFunction(SvgComponentTransferFunctionElement element)
    {
    }

    /// <summary>
    /// Content inside defs is walked like any other content by default; returning false keeps all
    /// of its definitions from reaching their hooks.
    /// </summary>
    protected virtual bool EnterDefs(SvgDefsElement element)
    {
        return true;
    }

    protected virtual void LeaveDefs(SvgDefsElement element)
    {
    }

    /// <summary>
    /// The description's character data reaches Visit(TextNode) only when this returns true.
    /// </summary>
    protected virtual bool EnterDesc(SvgDescElement element)
    {
        return true;
    }

    protected virtual void LeaveDesc(SvgDescElement element)
    {
    }

    protected virtual bool EnterDiscard(SvgDiscardElement element)
    {
        return true;
    }

    protected virtual void LeaveDiscard(SvgDiscardElement element)
    {
    }

    protected virtual bool EnterEllipse(SvgEllipseElement element)
    {
        return true;
    }

    protected virtual void LeaveEllipse(SvgEllipseElement element)
    {
    }

    /// <summary>
    /// Every filter primitive nested in the filter is reached only through this return value;
    /// returning false skips all the fe hooks for that filter.
    /// </summary>
    protected virtual bool EnterFilter(ReferencedElement element)
    {
        return true;
    }

    protected virtual void LeaveFilter(ReferencedElement element)
    {
    }

    /// <summary>
    /// Children whose tags match no branch in Visit are skipped with their subtrees; any child with
    /// a matching tag goes through its hook as usual.
    /// </summary>
    protected virtual bool EnterForeignObject(SvgForeignObjectElement element)
    {
        return true;
    }

    protected virtual void LeaveForeignObject(SvgForeignObjectElement element)
    {
    }

    /// <summary>
    /// Nested groups reenter this hook once per level, and the LeaveGroup calls unwind in reverse
    /// order.
    /// </summary>
    protected virtual bool EnterGroup(SvgGroupElement element)
    {
        return true;
    }

    protected virtual void LeaveGroup(SvgGroupElement element)
    {
    }

    protected virtual bool EnterGeometry(SvgGeometryElement element)
    {
        return true;
    }

    protected virtual void LeaveGeometry(SvgGeometryElement element)
    {
    }

    protected virtual bool EnterGradient(GradientElement element)
    {
        return true;
    }

    protected virtual void LeaveGradient(GradientElement element)
    {
    }

    protected virtual bool EnterGraphics(SvgGraphicsElement element)
    {
        return true;
    }

    protected virtual void LeaveGraphics(SvgGraphicsElement element)
    {
    }

    /// <summary>
    /// Only the Image tag lands here; the FeImage tag has its own hook, EnterFeImage.
    /// </summary>
    protected virtual bool EnterImage(SvgImageElement element)
    {
        return true;
    }

    protected virtual void LeaveImage(SvgImageElement element)
    {
    }

    /// <summary>
    /// Stop elements nested in the gradient reach EnterStop only when this returns true.
    /// </summary>
    protected virtual bool EnterLinearGradient(LinearGradientElement element)
    {
        return true;
    }

    protected virtual void LeaveLinearGradient(LinearGradientElement element)
    {
    }

    protected virtual bool EnterLine(SvgLineElement element)
    {
        return true;
    }

    protected virtual void LeaveLine(SvgLineElement element)
    {
    }

    protected virtual bool EnterMarker(Vertex element)
    {
        return true;
    }

    protected virtual void LeaveMarker(Vertex element)
    {
    }

    protected virtual bool EnterMask(SvgMaskElement element)
    {
        return true;
    }

    protected virtual void LeaveMask(SvgMaskElement element)
    {
    }

    protected virtual bool EnterMetadata(SvgMetadataElement element)
    {
        return true;
    }

    protected virtual void LeaveMetadata(SvgMetadataElement element)
    {
    }

    protected virtual bool EnterMPath(SvgMPathElement element)
    {
        return true;
    }

    protected virtual void LeaveMPath(SvgMPathElement element)
    {
    }

    protected virtual bool EnterPath(SvgPathElement element)
    {
        return true;
    }

    protected virtual void LeavePath(SvgPathElement element)
    {
    }

    /// <summary>
    /// Content nested in the pattern is walked as ordinary content by default, so shapes inside it
    /// reach their hooks as well.
    /// </summary>
    protected virtual bool EnterPattern(SvgPatternElement element)
    {
        return true;
    }

    protected virtual void LeavePattern(SvgPatternElement element)
    {
    }

    protected virtual bool EnterPolygon(SvgPolygonElement element)
    {
        return true;
    }

    protected virtual void LeavePolygon(SvgPolygonElement element)
    {
    }

    protected virtual bool EnterPolyline(SvgPolylineElement element)
    {
        return true;
    }

    protected virtual void LeavePolyline(SvgPolylineElement element)
    {
    }

    /// <summary>
    /// As with the linear gradient hook, nested stops are visited only when this returns true.
    /// </summary>
    protected virtual bool EnterRadialGradient(RadialGradientElement element)
    {
        return true;
    }

    protected virtual void LeaveRadialGradient(RadialGradientElement element)
    {
    }

    protected virtual bool EnterRect(SvgRectElement element)
    {
        return true;
    }

    protected virtual void LeaveRect(SvgRectElement element)
    {
    }

    /// <summary>
    /// The default true walks the script element's children, so its text reaches Visit(TextNode);
    /// return false to keep that text out of the walk.
    /// </summary>
    protected virtual bool EnterScript(SvgScriptElement element)
    {
        return true;
    }

    protected virtual void LeaveScript(SvgScriptElement element)
    {
    }

    protected virtual bool EnterSet(SvgSetElement element)
    {
        return true;
    }

    protected virtual void LeaveSet(SvgSetElement element)
    {
    }

    protected virtual bool EnterStop(SvgStopElement element)
    {
        return true;
    }

    protected virtual void LeaveStop(SvgStopElement element)
    {
    }

    /// <summary>
    /// As with scripts, stylesheet text is delivered as text nodes to Visit(TextNode) unless this
    /// returns false.
    /// </summary>
    protected virtual bool EnterStyle(SvgStyleElement element)
    {
        return true;
    }

    protected virtual void LeaveStyle(SvgStyleElement element)
    {
    }

    /// <summary>
    /// Called for an outermost svg element and for every nested one alike. A subclass that needs to
    /// tell them apart must track depth itself, for example with a counter raised here and lowered
    /// in LeaveSvg.
    /// </summary>
    protected virtual bool EnterSvg(SvgSvgElement element)
    {
        return true;
    }

    protected virtual void LeaveSvg(SvgSvgElement element)
    {
    }

    /// <summary>
    /// Visit does not choose among the children of a switch. With the default true, every child is
    /// visited in document order.
    /// </summary>
    protected virtual bool EnterSwitch(SvgSwitchElement element)
    {
        return true;
    }

    protected virtual void LeaveSwitch(SvgSwitchElement element)
    {
    }

    protected virtual bool EnterSymbol(SvgSymbolElement element)
    {
        return true;
    }

    protected virtual void LeaveSymbol(SvgSymbolElement element)
    {
    }

    protected virtual bool EnterTextContent(SvgTextContentElement element)
    {
        return true;
    }

    protected virtual void LeaveTextContent(SvgTextContentElement element)
    {
    }

    /// <summary>
    /// Character data inside the text element arrives through Visit(TextNode) between EnterText and
    /// LeaveText. It is interleaved in document order with the hooks of any nested tspan or
    /// textPath elements.
    /// </summary>
    protected virtual bool EnterText(SvgTextElement element)
    {
        return true;
    }

    protected virtual void LeaveText(SvgTextElement element)
    {
    }

    protected virtual bool EnterTextPath(SvgTextPathElement element)
    {
        return true;
    }

    protected virtual void LeaveTextPath(SvgTextPathElement element)
    {
    }

    protected virtual bool EnterTextPositioning(SvgTextPositioningElement element)
    {
        return true;
    }

    protected virtual void LeaveTextPositioning(SvgTextPositioningElement element)
    {
    }

    protected virtual bool EnterTitle(SvgTitleElement element)
    {
        return true;
    }

    protected virtual void LeaveTitle(SvgTitleElement element)
    {
    }

    /// <summary>
    /// Nested tspan elements reenter this hook once per level, each followed by its own LeaveTSpan
    /// after its content.
    /// </summary>
    protected virtual bool EnterTSpan(SvgTSpanElement element)
    {
        return true;
    }

    protected virtual void LeaveTSpan(SvgTSpanElement element)
    {
    }

    /// <summary>
    /// Visit does not follow the reference a use element carries, only its child nodes. Referenced
    /// content is visited where it sits in the tree, not from here.
    /// </summary>
    protected virtual bool EnterUse(SvgUseElement element)
    {
        return true;
    }

    protected virtual void LeaveUse(SvgUseElement element)
    {
    }

    /// <summary>
    /// A hook pair added to this class is called only once both dispatch chains in Visit test for
    /// its tag; defining the methods alone wires nothing up.
    /// </summary>
    protected virtual bool EnterView(SvgViewElement element)
    {
        return true;
    }

    protected virtual void LeaveView(SvgViewElement element)
    {
    }
}
