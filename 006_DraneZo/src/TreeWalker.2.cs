/*
 * Walks an element tree depth first and hands each element to a pair of virtual hooks for its
 * kind, which subclasses override. VisitElement reads a key for the element through
 * AttributeAccessor.cudx and finds the first AttributeNameTable entry equal to it. It casts the
 * element to that entry's type and asks the matching CanEnter hook whether to descend. On true it
 * walks the children in sibling order, recursing into SvgElement children and passing text
 * children to VisitText. The matching Leave hook then runs whether or not the children were
 * entered. The base hooks return true and do nothing, so an unmodified walker visits every child
 * of each matched element and changes nothing.
 */
using System;
/// <summary>
/// Abstract and declares no fields of its own, so any state a walk needs is kept by a derived class
/// or by NodeVisitorBase.
/// </summary>
internal abstract class TreeWalker : NodeVisitorBase
{
    /// <summary>Visits an element, its child elements and text nodes, calling the enter and leave hooks of its kind.</summary>
    /// <param name="element">Element to be visited</param>
    public virtual void VisitElement(SvgElement element)
    {
        // The direct cast to Element6 has to succeed for every SvgElement passed in. Only the fexz
        // member of the value cudx returns is used.
        var names = AttributeAccessor.cudx((Element6)element);
        // The key is read once, before any hook runs, and the same local is tested in both
        // dispatch chains. The enter and leave calls for one element are therefore chosen from one
        // key value.
        AttributeKey3 key = names.fexz;
        // Starts false, so an element whose key equals no table entry has its children skipped and
        // gets no Leave call. A subclass that must walk such elements has to override
        // VisitElement.
        bool enterChildren = false;

        // Entries are tested in a fixed order, and the chain stops at the first whose Equals
        // returns true, so if two entries were equal the earlier one would win. Each cast goes
        // through object and is checked only at run time. An element whose key names a type it is
        // not an instance of throws InvalidCastException here. Example: a key equal to djcj
        // reaches CanEnterElementKind01 with the element cast to ElementKind01.
        if (AttributeNames.AttributeNameTable.dixz.Equals(key)) enterChildren = CanEnterElementKind26((SvgAnchorElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djca.Equals(key)) enterChildren = CanEnterElementKind27((ElementKind27)(object)element);
        else if (AttributeNames.AttributeNameTable.djcb.Equals(key)) enterChildren = CanEnterElementKind28((ElementKind28)(object)element);
        else if (AttributeNames.AttributeNameTable.djcc.Equals(key)) enterChildren = CanEnterElementKind29((ElementKind29)(object)element);
        else if (AttributeNames.AttributeNameTable.djcd.Equals(key)) enterChildren = CanEnterElementKind31((SvgCircleElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djce.Equals(key)) enterChildren = CanEnterElementKind32((ElementKind32)(object)element);
        else if (AttributeNames.AttributeNameTable.djcf.Equals(key)) enterChildren = CanEnterElementKind34((ElementKind34)(object)element);
        else if (AttributeNames.AttributeNameTable.djcg.Equals(key)) enterChildren = CanEnterElementKind35((ElementKind35)(object)element);
        else if (AttributeNames.AttributeNameTable.djch.Equals(key)) enterChildren = CanEnterElementKind36((ElementKind36)(object)element);
        else if (AttributeNames.AttributeNameTable.djci.Equals(key)) enterChildren = CanEnterElementKind37((ElementKind37)(object)element);
        else if (AttributeNames.AttributeNameTable.djcj.Equals(key)) enterChildren = CanEnterElementKind01((ElementKind01)(object)element);
        else if (AttributeNames.AttributeNameTable.djck.Equals(key)) enterChildren = CanEnterElementKind02((ElementKind02)(object)element);
        else if (AttributeNames.AttributeNameTable.djcl.Equals(key)) enterChildren = CanEnterElementKind03((SvgFeComponentTransferElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djcm.Equals(key)) enterChildren = CanEnterElementKind04((ElementKind04)(object)element);
        else if (AttributeNames.AttributeNameTable.djcn.Equals(key)) enterChildren = CanEnterElementKind05((ElementKind05)(object)element);
        else if (AttributeNames.AttributeNameTable.djco.Equals(key)) enterChildren = CanEnterElementKind06((DiffuseLightingElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djcp.Equals(key)) enterChildren = CanEnterElementKind07((DisplacementMapElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djcq.Equals(key)) enterChildren = CanEnterElementKind08((ElementKind08)(object)element);
        else if (AttributeNames.AttributeNameTable.djcr.Equals(key)) enterChildren = CanEnterElementKind09((ElementKind09)(object)element);
        else if (AttributeNames.AttributeNameTable.djcs.Equals(key)) enterChildren = CanEnterElementKind10((SvgFeFloodElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djct.Equals(key)) enterChildren = CanEnterElementKind11((ElementKind11)(object)element);
        else if (AttributeNames.AttributeNameTable.djcu.Equals(key)) enterChildren = CanEnterElementKind12((ElementKind12)(object)element);
        else if (AttributeNames.AttributeNameTable.djcv.Equals(key)) enterChildren = CanEnterElementKind13((ElementKind13)(object)element);
        else if (AttributeNames.AttributeNameTable.djcw.Equals(key)) enterChildren = CanEnterElementKind14((ElementKind14)(object)element);
        else if (AttributeNames.AttributeNameTable.djcx.Equals(key)) enterChildren = CanEnterElementKind15((ElementKind15)(object)element);
        else if (AttributeNames.AttributeNameTable.djcy.Equals(key)) enterChildren = CanEnterElementKind16((ElementKind16)(object)element);
        else if (AttributeNames.AttributeNameTable.djcz.Equals(key)) enterChildren = CanEnterElementKind17((ElementKind17)(object)element);
        else if (AttributeNames.AttributeNameTable.djda.Equals(key)) enterChildren = CanEnterElementKind18((ElementKind18)(object)element);
        else if (AttributeNames.AttributeNameTable.djdb.Equals(key)) enterChildren = CanEnterElementKind19((SvgFeMorphologyElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djdc.Equals(key)) enterChildren = CanEnterElementKind20((ElementKind20)(object)element);
        else if (AttributeNames.AttributeNameTable.djdd.Equals(key)) enterChildren = CanEnterElementKind21((ElementKind21)(object)element);
        else if (AttributeNames.AttributeNameTable.djde.Equals(key)) enterChildren = CanEnterElementKind22((SpecularLightingElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djdf.Equals(key)) enterChildren = CanEnterElementKind23((ElementKind23)(object)element);
        else if (AttributeNames.AttributeNameTable.djdg.Equals(key)) enterChildren = CanEnterElementKind24((ElementKind24)(object)element);
        else if (AttributeNames.AttributeNameTable.djdh.Equals(key)) enterChildren = CanEnterElementKind25((ElementKind25)(object)element);
        else if (AttributeNames.AttributeNameTable.djdi.Equals(key)) enterChildren = CanEnterElementKind38((FilterElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djdj.Equals(key)) enterChildren = CanEnterElementKind39((ElementKind39)(object)element);
        else if (AttributeNames.AttributeNameTable.djdk.Equals(key)) enterChildren = CanEnterElementKind40((ElementKind40)(object)element);
        else if (AttributeNames.AttributeNameTable.djaz.Equals(key)) enterChildren = CanEnterElementKind44((SvgImageElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djdl.Equals(key)) enterChildren = CanEnterElementKind46((SvgLineElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djdm.Equals(key)) enterChildren = CanEnterElementKind45((ElementKind45)(object)element);
        else if (AttributeNames.AttributeNameTable.djdn.Equals(key)) enterChildren = CanEnterElementKind47((ElementKind47)(object)element);
        else if (AttributeNames.AttributeNameTable.djdo.Equals(key)) enterChildren = CanEnterElementKind48((ElementKind48)(object)element);
        else if (AttributeNames.AttributeNameTable.djdp.Equals(key)) enterChildren = CanEnterElementKind49((ElementKind49)(object)element);
        else if (AttributeNames.AttributeNameTable.djdq.Equals(key)) enterChildren = CanEnterElementKind50((ElementKind50)(object)element);
        else if (AttributeNames.AttributeNameTable.djdr.Equals(key)) enterChildren = CanEnterElementKind51((ElementKind51)(object)element);
        else if (AttributeNames.AttributeNameTable.djds.Equals(key)) enterChildren = CanEnterElementKind52((ElementKind52)(object)element);
        else if (AttributeNames.AttributeNameTable.djdt.Equals(key)) enterChildren = CanEnterElementKind53((ElementKind53)(object)element);
        else if (AttributeNames.AttributeNameTable.djdu.Equals(key)) enterChildren = CanEnterElementKind54((PolylineElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djdv.Equals(key)) enterChildren = CanEnterElementKind55((ElementKind55)(object)element);
        else if (AttributeNames.AttributeNameTable.djdw.Equals(key)) enterChildren = CanEnterElementKind56((ColorValue2)(object)element);
        else if (AttributeNames.AttributeNameTable.djaq.Equals(key)) enterChildren = CanEnterElementKind57((ElementKind57)(object)element);
        else if (AttributeNames.AttributeNameTable.djdx.Equals(key)) enterChildren = CanEnterElementKind58((ElementKind58)(object)element);
        else if (AttributeNames.AttributeNameTable.djdy.Equals(key)) enterChildren = CanEnterElementKind59((SvgStopElement)(object)element);
        else if (AttributeNames.AttributeNameTable.diww.Equals(key)) enterChildren = CanEnterElementKind60((ElementKind60)(object)element);
        else if (AttributeNames.AttributeNameTable.djbe.Equals(key)) enterChildren = CanEnterElementKind61((SvgSvgElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djdz.Equals(key)) enterChildren = CanEnterElementKind62((ElementKind62)(object)element);
        else if (AttributeNames.AttributeNameTable.djea.Equals(key)) enterChildren = CanEnterElementKind63((SvgSymbol)(object)element);
        else if (AttributeNames.AttributeNameTable.djeb.Equals(key)) enterChildren = CanEnterElementKind65((ElementKind65)(object)element);
        else if (AttributeNames.AttributeNameTable.djec.Equals(key)) enterChildren = CanEnterElementKind66((ElementKind66)(object)element);
        else if (AttributeNames.AttributeNameTable.diws.Equals(key)) enterChildren = CanEnterElementKind68((ElementKind68)(object)element);
        else if (AttributeNames.AttributeNameTable.djed.Equals(key)) enterChildren = CanEnterElementKind69((ElementKind69)(object)element);
        else if (AttributeNames.AttributeNameTable.djee.Equals(key)) enterChildren = CanEnterElementKind70((ElementKind70)(object)element);
        else if (AttributeNames.AttributeNameTable.djef.Equals(key)) enterChildren = CanEnterElementKind71((ElementKind71)(object)element);
        // Only a true result from the matched CanEnter hook opens the children. A false result
        // prunes the whole subtree, but the Leave hook below still runs for this element.
        if (enterChildren)
        {
            // Children are taken in document order, from FirstChild along NextSibling. NextSibling
            // is read only after the current child's visit returns, so a hook that relinks that
            // child changes which node is visited next. An element with no children skips the
            // loop.
            for (Node3 child = element.FirstChild; child != null; child = child.NextSibling)
            {
                // Only node type values 1 and 3 lead to a call; a node of any other type is passed
                // over.
                if (child.NodeType == 1)
                {
                    // Uses as rather than a cast, so an element node that is not an SvgElement is
                    // skipped without error, together with all of its descendants.
                    SvgElement childElement = child as SvgElement;
                    // Recursion uses one call frame per nesting level, so stack use grows with the
                    // depth of the tree rather than its size.
                    if (childElement != null)
                    {
                        // Process child node further
                         VisitElement(childElement);
                    }
                }
                else if (child.NodeType == 3)
                {
                    // Unlike the element branch, this is a checked cast through object, so a type
                    // 3 node that is not a TextNode6 throws InvalidCastException. Text nodes get
                    // no enter or leave hooks, only VisitText, which does nothing unless
                    // overridden.
                    VisitText((TextNode6)(object)child);
                }
            }
        }
        // Perform post processing on the current element
        if (AttributeNames.AttributeNameTable.dixz.Equals(key)) LeaveElementKind26((SvgAnchorElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djca.Equals(key)) LeaveElementKind27((ElementKind27)(object)element);
        else if (AttributeNames.AttributeNameTable.djcb.Equals(key)) LeaveElementKind28((ElementKind28)(object)element);
        else if (AttributeNames.AttributeNameTable.djcc.Equals(key)) LeaveElementKind29((ElementKind29)(object)element);
        else if (AttributeNames.AttributeNameTable.djcd.Equals(key)) LeaveElementKind31((SvgCircleElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djce.Equals(key)) LeaveElementKind32((ElementKind32)(object)element);
        else if (AttributeNames.AttributeNameTable.djcf.Equals(key)) LeaveElementKind34((ElementKind34)(object)element);
        else if (AttributeNames.AttributeNameTable.djcg.Equals(key)) LeaveElementKind35((ElementKind35)(object)element);
        else if (AttributeNames.AttributeNameTable.djch.Equals(key)) LeaveElementKind36((ElementKind36)(object)element);
        else if (AttributeNames.AttributeNameTable.djci.Equals(key)) LeaveElementKind37((ElementKind37)(object)element);
        else if (AttributeNames.AttributeNameTable.djcj.Equals(key)) LeaveElementKind01((ElementKind01)(object)element);
        else if (AttributeNames.AttributeNameTable.djck.Equals(key)) LeaveElementKind02((ElementKind02)(object)element);
        else if (AttributeNames.AttributeNameTable.djcl.Equals(key)) LeaveElementKind03((SvgFeComponentTransferElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djcm.Equals(key)) LeaveElementKind04((ElementKind04)(object)element);
        else if (AttributeNames.AttributeNameTable.djcn.Equals(key)) LeaveElementKind05((ElementKind05)(object)element);
        else if (AttributeNames.AttributeNameTable.djco.Equals(key)) LeaveElementKind06((DiffuseLightingElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djcp.Equals(key)) LeaveElementKind07((DisplacementMapElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djcq.Equals(key)) LeaveElementKind08((ElementKind08)(object)element);
        else if (AttributeNames.AttributeNameTable.djcr.Equals(key)) LeaveElementKind09((ElementKind09)(object)element);
        else if (AttributeNames.AttributeNameTable.djcs.Equals(key)) LeaveElementKind10((SvgFeFloodElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djct.Equals(key)) LeaveElementKind11((ElementKind11)(object)element);
        else if (AttributeNames.AttributeNameTable.djcu.Equals(key)) LeaveElementKind12((ElementKind12)(object)element);
        else if (AttributeNames.AttributeNameTable.djcv.Equals(key)) LeaveElementKind13((ElementKind13)(object)element);
        else if (AttributeNames.AttributeNameTable.djcw.Equals(key)) LeaveElementKind14((ElementKind14)(object)element);
        else if (AttributeNames.AttributeNameTable.djcx.Equals(key)) LeaveElementKind15((ElementKind15)(object)element);
        else if (AttributeNames.AttributeNameTable.djcy.Equals(key)) LeaveElementKind16((ElementKind16)(object)element);
        else if (AttributeNames.AttributeNameTable.djcz.Equals(key)) LeaveElementKind17((ElementKind17)(object)element);
        else if (AttributeNames.AttributeNameTable.djda.Equals(key)) LeaveElementKind18((ElementKind18)(object)element);
        else if (AttributeNames.AttributeNameTable.djdb.Equals(key)) LeaveElementKind19((SvgFeMorphologyElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djdc.Equals(key)) LeaveElementKind20((ElementKind20)(object)element);
        else if (AttributeNames.AttributeNameTable.djdd.Equals(key)) LeaveElementKind21((ElementKind21)(object)element);
        else if (AttributeNames.AttributeNameTable.djde.Equals(key)) LeaveElementKind22((SpecularLightingElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djdf.Equals(key)) LeaveElementKind23((ElementKind23)(object)element);
        else if (AttributeNames.AttributeNameTable.djdg.Equals(key)) LeaveElementKind24((ElementKind24)(object)element);
        else if (AttributeNames.AttributeNameTable.djdh.Equals(key)) LeaveElementKind25((ElementKind25)(object)element);
        else if (AttributeNames.AttributeNameTable.djdi.Equals(key)) LeaveElementKind38((FilterElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djdj.Equals(key)) LeaveElementKind39((ElementKind39)(object)element);
        else if (AttributeNames.AttributeNameTable.djdk.Equals(key)) LeaveElementKind40((ElementKind40)(object)element);
        else if (AttributeNames.AttributeNameTable.djaz.Equals(key)) LeaveElementKind44((SvgImageElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djdl.Equals(key)) LeaveElementKind46((SvgLineElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djdm.Equals(key)) LeaveElementKind45((ElementKind45)(object)element);
        else if (AttributeNames.AttributeNameTable.djdn.Equals(key)) LeaveElementKind47((ElementKind47)(object)element);
        else if (AttributeNames.AttributeNameTable.djdo.Equals(key)) LeaveElementKind48((ElementKind48)(object)element);
        else if (AttributeNames.AttributeNameTable.djdp.Equals(key)) LeaveElementKind49((ElementKind49)(object)element);
        else if (AttributeNames.AttributeNameTable.djdq.Equals(key)) LeaveElementKind50((ElementKind50)(object)element);
        else if (AttributeNames.AttributeNameTable.djdr.Equals(key)) LeaveElementKind51((ElementKind51)(object)element);
        else if (AttributeNames.AttributeNameTable.djds.Equals(key)) LeaveElementKind52((ElementKind52)(object)element);
        else if (AttributeNames.AttributeNameTable.djdt.Equals(key)) LeaveElementKind53((ElementKind53)(object)element);
        else if (AttributeNames.AttributeNameTable.djdu.Equals(key)) LeaveElementKind54((PolylineElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djdv.Equals(key)) LeaveElementKind55((ElementKind55)(object)element);
        else if (AttributeNames.AttributeNameTable.djdw.Equals(key)) LeaveElementKind56((ColorValue2)(object)element);
        else if (AttributeNames.AttributeNameTable.djaq.Equals(key)) LeaveElementKind57((ElementKind57)(object)element);
        else if (AttributeNames.AttributeNameTable.djdx.Equals(key)) LeaveElementKind58((ElementKind58)(object)element);
        else if (AttributeNames.AttributeNameTable.djdy.Equals(key)) LeaveElementKind59((SvgStopElement)(object)element);
        else if (AttributeNames.AttributeNameTable.diww.Equals(key)) LeaveElementKind60((ElementKind60)(object)element);
        else if (AttributeNames.AttributeNameTable.djbe.Equals(key)) LeaveElementKind61((SvgSvgElement)(object)element);
        else if (AttributeNames.AttributeNameTable.djdz.Equals(key)) LeaveElementKind62((ElementKind62)(object)element);
        else if (AttributeNames.AttributeNameTable.djea.Equals(key)) LeaveElementKind63((SvgSymbol)(object)element);
        else if (AttributeNames.AttributeNameTable.djeb.Equals(key)) LeaveElementKind65((ElementKind65)(object)element);
        else if (AttributeNames.AttributeNameTable.djec.Equals(key)) LeaveElementKind66((ElementKind66)(object)element);
        else if (AttributeNames.AttributeNameTable.diws.Equals(key)) LeaveElementKind68((ElementKind68)(object)element);
        else if (AttributeNames.AttributeNameTable.djed.Equals(key)) LeaveElementKind69((ElementKind69)(object)element);
        else if (AttributeNames.AttributeNameTable.djee.Equals(key)) LeaveElementKind70((ElementKind70)(object)element);
        else if (AttributeNames.AttributeNameTable.djef.Equals(key)) LeaveElementKind71((ElementKind71)(object)element);
    }

    /// <summary>Visits a text node.</summary>
    /// <param name="text">Text node to be visited</param>
    public virtual void VisitText(TextNode6 text)
    {
    }

    /// <summary>
    /// Reached when the key equals djcj, the eleventh entry tested. Returning false skips this
    /// element's children.
    /// </summary>
    protected virtual bool CanEnterElementKind01(ElementKind01 element) { return true; }
    /// <summary>
    /// Leave hooks run in post-order: an element's Leave call comes after the Leave calls of all
    /// its entered descendants.
    /// </summary>
    protected virtual void LeaveElementKind01(ElementKind01 element) { }

    /// <summary>
    /// Reached when the key equals djck; the default true lets the walk descend.
    /// </summary>
    protected virtual bool CanEnterElementKind02(ElementKind02 element) { return true; }
    protected virtual void LeaveElementKind02(ElementKind02 element) { }

    /// <summary>
    /// Reached for key djcl with the element cast to SvgFeComponentTransferElement.
    /// </summary>
    protected virtual bool CanEnterElementKind03(SvgFeComponentTransferElement element) { return true; }
    protected virtual void LeaveElementKind03(SvgFeComponentTransferElement element) { }

    /// <summary>
    /// Reached when the key equals djcm; override to return false to prune this kind's subtree.
    /// </summary>
    protected virtual bool CanEnterElementKind04(ElementKind04 element) { return true; }
    protected virtual void LeaveElementKind04(ElementKind04 element) { }

    /// <summary>
    /// Reached when the key equals djcn.
    /// </summary>
    protected virtual bool CanEnterElementKind05(ElementKind05 element) { return true; }
    protected virtual void LeaveElementKind05(ElementKind05 element) { }

    /// <summary>
    /// Reached for key djco with the element cast to DiffuseLightingElement.
    /// </summary>
    protected virtual bool CanEnterElementKind06(DiffuseLightingElement element) { return true; }
    protected virtual void LeaveElementKind06(DiffuseLightingElement element) { }

    /// <summary>
    /// Reached for key djcp with the element cast to DisplacementMapElement.
    /// </summary>
    protected virtual bool CanEnterElementKind07(DisplacementMapElement element) { return true; }
    protected virtual void LeaveElementKind07(DisplacementMapElement element) { }

    /// <summary>
    /// Reached when the key equals djcq.
    /// </summary>
    protected virtual bool CanEnterElementKind08(ElementKind08 element) { return true; }
    protected virtual void LeaveElementKind08(ElementKind08 element) { }

    /// <summary>
    /// Reached when the key equals djcr.
    /// </summary>
    protected virtual bool CanEnterElementKind09(ElementKind09 element) { return true; }
    protected virtual void LeaveElementKind09(ElementKind09 element) { }

    /// <summary>
    /// Reached for key djcs with the element cast to SvgFeFloodElement.
    /// </summary>
    protected virtual bool CanEnterElementKind10(SvgFeFloodElement element) { return true; }
    protected virtual void LeaveElementKind10(SvgFeFloodElement element) { }

    /// <summary>
    /// Reached when the key equals djct.
    /// </summary>
    protected virtual bool CanEnterElementKind11(ElementKind11 element) { return true; }
    protected virtual void LeaveElementKind11(ElementKind11 element) { }

    /// <summary>
    /// Reached when the key equals djcu.
    /// </summary>
    protected virtual bool CanEnterElementKind12(ElementKind12 element) { return true; }
    protected virtual void LeaveElementKind12(ElementKind12 element) { }

    /// <summary>
    /// Reached when the key equals djcv.
    /// </summary>
    protected virtual bool CanEnterElementKind13(ElementKind13 element) { return true; }
    protected virtual void LeaveElementKind13(ElementKind13 element) { }

    /// <summary>
    /// Reached when the key equals djcw.
    /// </summary>
    protected virtual bool CanEnterElementKind14(ElementKind14 element) { return true; }
    protected virtual void LeaveElementKind14(ElementKind14 element) { }

    /// <summary>
    /// Reached when the key equals djcx.
    /// </summary>
    protected virtual bool CanEnterElementKind15(ElementKind15 element) { return true; }
    protected virtual void LeaveElementKind15(ElementKind15 element) { }

    /// <summary>
    /// Reached when the key equals djcy.
    /// </summary>
    protected virtual bool CanEnterElementKind16(ElementKind16 element) { return true; }
    protected virtual void LeaveElementKind16(ElementKind16 element) { }

    /// <summary>
    /// Reached when the key equals djcz.
    /// </summary>
    protected virtual bool CanEnterElementKind17(ElementKind17 element) { return true; }
    protected virtual void LeaveElementKind17(ElementKind17 element) { }

    /// <summary>
    /// Reached when the key equals djda.
    /// </summary>
    protected virtual bool CanEnterElementKind18(ElementKind18 element) { return true; }
    protected virtual void LeaveElementKind18(ElementKind18 element) { }

    /// <summary>
    /// Reached for key djdb with the element cast to SvgFeMorphologyElement.
    /// </summary>
    protected virtual bool CanEnterElementKind19(SvgFeMorphologyElement element) { return true; }
    protected virtual void LeaveElementKind19(SvgFeMorphologyElement element) { }

    /// <summary>
    /// Reached when the key equals djdc.
    /// </summary>
    protected virtual bool CanEnterElementKind20(ElementKind20 element) { return true; }
    protected virtual void LeaveElementKind20(ElementKind20 element) { }

    /// <summary>
    /// Reached when the key equals djdd.
    /// </summary>
    protected virtual bool CanEnterElementKind21(ElementKind21 element) { return true; }
    protected virtual void LeaveElementKind21(ElementKind21 element) { }

    /// <summary>
    /// Reached for key djde with the element cast to SpecularLightingElement.
    /// </summary>
    protected virtual bool CanEnterElementKind22(SpecularLightingElement element) { return true; }
    protected virtual void LeaveElementKind22(SpecularLightingElement element) { }

    /// <summary>
    /// Reached when the key equals djdf.
    /// </summary>
    protected virtual bool CanEnterElementKind23(ElementKind23 element) { return true; }
    protected virtual void LeaveElementKind23(ElementKind23 element) { }

    /// <summary>
    /// Reached when the key equals djdg.
    /// </summary>
    protected virtual bool CanEnterElementKind24(ElementKind24 element) { return true; }
    protected virtual void LeaveElementKind24(ElementKind24 element) { }

    /// <summary>
    /// Reached when the key equals djdh, the last entry before the chain moves on to djdi.
    /// </summary>
    protected virtual bool CanEnterElementKind25(ElementKind25 element) { return true; }
    protected virtual void LeaveElementKind25(ElementKind25 element) { }

    /// <summary>
    /// Reached for key dixz, the first entry tested in both chains, so this kind wins over any
    /// later entry equal to the same key.
    /// </summary>
    protected virtual bool CanEnterElementKind26(SvgAnchorElement element) { return true; }
    /// <summary>
    /// Called even when CanEnterElementKind26 returned false, so work placed here always pairs with
    /// the enter call for the same element.
    /// </summary>
    protected virtual void LeaveElementKind26(SvgAnchorElement element) { }

    /// <summary>
    /// Reached when the key equals djca, the second entry tested.
    /// </summary>
    protected virtual bool CanEnterElementKind27(ElementKind27 element) { return true; }
    protected virtual void LeaveElementKind27(ElementKind27 element) { }

    /// <summary>
    /// Reached when the key equals djcb.
    /// </summary>
    protected virtual bool CanEnterElementKind28(ElementKind28 element) { return true; }
    protected virtual void LeaveElementKind28(ElementKind28 element) { }

    /// <summary>
    /// Reached when the key equals djcc.
    /// </summary>
    protected virtual bool CanEnterElementKind29(ElementKind29 element) { return true; }
    protected virtual void LeaveElementKind29(ElementKind29 element) { }

    protected virtual bool CanEnterElementKind30(ElementKind30 element) { return true; }
    protected virtual void LeaveElementKind30(ElementKind30 element) { }

    /// <summary>
    /// Reached for key djcd with the element cast to SvgCircleElement.
    /// </summary>
    protected virtual bool CanEnterElementKind31(SvgCircleElement element) { return true; }
    protected virtual void LeaveElementKind31(SvgCircleElement element) { }

    /// <summary>
    /// Reached when the key equals djce.
    /// </summary>
    protected virtual bool CanEnterElementKind32(ElementKind32 element) { return true; }
    protected virtual void LeaveElementKind32(ElementKind32 element) { }

    protected virtual bool CanEnterElementKind33(SvgFeComponentTransferFunctionElement element) { return true; }
    protected virtual void LeaveElementKind33(SvgFeComponentTransferFunctionElement element) { }

    /// <summary>
    /// Reached when the key equals djcf.
    /// </summary>
    protected virtual bool CanEnterElementKind34(ElementKind34 element) { return true; }
    protected virtual void LeaveElementKind34(ElementKind34 element) { }

    /// <summary>
    /// Reached when the key equals djcg.
    /// </summary>
    protected virtual bool CanEnterElementKind35(ElementKind35 element) { return true; }
    protected virtual void LeaveElementKind35(ElementKind35 element) { }

    /// <summary>
    /// Reached when the key equals djch.
    /// </summary>
    protected virtual bool CanEnterElementKind36(ElementKind36 element) { return true; }
    protected virtual void LeaveElementKind36(ElementKind36 element) { }

    /// <summary>
    /// Reached when the key equals djci, the tenth entry and the last tested before djcj.
    /// </summary>
    protected virtual bool CanEnterElementKind37(ElementKind37 element) { return true; }
    protected virtual void LeaveElementKind37(ElementKind37 element) { }

    /// <summary>
    /// Reached for key djdi with the element cast to FilterElement.
    /// </summary>
    protected virtual bool CanEnterElementKind38(FilterElement element) { return true; }
    protected virtual void LeaveElementKind38(FilterElement element) { }

    /// <summary>
    /// Reached when the key equals djdj.
    /// </summary>
    protected virtual bool CanEnterElementKind39(ElementKind39 element) { return true; }
    protected virtual void LeaveElementKind39(ElementKind39 element) { }

    /// <summary>
    /// Reached when the key equals djdk.
    /// </summary>
    protected virtual bool CanEnterElementKind40(ElementKind40 element) { return true; }
    protected virtual void LeaveElementKind40(ElementKind40 element) { }

    protected virtual bool CanEnterElementKind41(ElementKind41 element) { return true; }
    protected virtual void LeaveElementKind41(ElementKind41 element) { }

    protected virtual bool CanEnterElementKind42(SvgGradientElement element) { return true; }
    protected virtual void LeaveElementKind42(SvgGradientElement element) { }

    protected virtual bool CanEnterElementKind43(SvgGraphicsElement element) { return true; }
    protected virtual void LeaveElementKind43(SvgGraphicsElement element) { }

    /// <summary>
    /// Reached for key djaz with the element cast to SvgImageElement. It is tested before the djdl
    /// and djdm entries.
    /// </summary>
    protected virtual bool CanEnterElementKind44(SvgImageElement element) { return true; }
    protected virtual void LeaveElementKind44(SvgImageElement element) { }

    /// <summary>
    /// Reached for key djdm, which is tested after djdl, so this kind is dispatched after kind 46
    /// in the chain, not in hook-number order.
    /// </summary>
    protected virtual bool CanEnterElementKind45(ElementKind45 element) { return true; }
    protected virtual void LeaveElementKind45(ElementKind45 element) { }

    /// <summary>
    /// Reached for key djdl with the element cast to SvgLineElement.
    /// </summary>
    protected virtual bool CanEnterElementKind46(SvgLineElement element) { return true; }
    protected virtual void LeaveElementKind46(SvgLineElement element) { }

    /// <summary>
    /// Reached when the key equals djdn.
    /// </summary>
    protected virtual bool CanEnterElementKind47(ElementKind47 element) { return true; }
    protected virtual void LeaveElementKind47(ElementKind47 element) { }

    /// <summary>
    /// Reached when the key equals djdo.
    /// </summary>
    protected virtual bool CanEnterElementKind48(ElementKind48 element) { return true; }
    protected virtual void LeaveElementKind48(ElementKind48 element) { }

    /// <summary>
    /// Reached when the key equals djdp.
    /// </summary>
    protected virtual bool CanEnterElementKind49(ElementKind49 element) { return true; }
    protected virtual void LeaveElementKind49(ElementKind49 element) { }

    /// <summary>
    /// Reached when the key equals djdq.
    /// </summary>
    protected virtual bool CanEnterElementKind50(ElementKind50 element) { return true; }
    protected virtual void LeaveElementKind50(ElementKind50 element) { }

    /// <summary>
    /// Reached when the key equals djdr.
    /// </summary>
    protected virtual bool CanEnterElementKind51(ElementKind51 element) { return true; }
    protected virtual void LeaveElementKind51(ElementKind51 element) { }

    /// <summary>
    /// Reached when the key equals djds.
    /// </summary>
    protected virtual bool CanEnterElementKind52(ElementKind52 element) { return true; }
    protected virtual void LeaveElementKind52(ElementKind52 element) { }

    /// <summary>
    /// Reached when the key equals djdt.
    /// </summary>
    protected virtual bool CanEnterElementKind53(ElementKind53 element) { return true; }
    protected virtual void LeaveElementKind53(ElementKind53 element) { }

    /// <summary>
    /// Reached for key djdu with the element cast to PolylineElement.
    /// </summary>
    protected virtual bool CanEnterElementKind54(PolylineElement element) { return true; }
    protected virtual void LeaveElementKind54(PolylineElement element) { }

    /// <summary>
    /// Reached when the key equals djdv.
    /// </summary>
    protected virtual bool CanEnterElementKind55(ElementKind55 element) { return true; }
    protected virtual void LeaveElementKind55(ElementKind55 element) { }

    /// <summary>
    /// Reached for key djdw with the element cast to ColorValue2; that cast is checked at run time
    /// like the others.
    /// </summary>
    protected virtual bool CanEnterElementKind56(ColorValue2 element) { return true; }
    protected virtual void LeaveElementKind56(ColorValue2 element) { }

    /// <summary>
    /// Reached for key djaq, which is tested between djdw and djdx.
    /// </summary>
    protected virtual bool CanEnterElementKind57(ElementKind57 element) { return true; }
    protected virtual void LeaveElementKind57(ElementKind57 element) { }

    /// <summary>
    /// Reached when the key equals djdx.
    /// </summary>
    protected virtual bool CanEnterElementKind58(ElementKind58 element) { return true; }
    protected virtual void LeaveElementKind58(ElementKind58 element) { }

    /// <summary>
    /// Reached for key djdy with the element cast to SvgStopElement.
    /// </summary>
    protected virtual bool CanEnterElementKind59(SvgStopElement element) { return true; }
    protected virtual void LeaveElementKind59(SvgStopElement element) { }

    /// <summary>
    /// Reached when the key equals diww.
    /// </summary>
    protected virtual bool CanEnterElementKind60(ElementKind60 element) { return true; }
    protected virtual void LeaveElementKind60(ElementKind60 element) { }

    /// <summary>
    /// Reached for key djbe with the element cast to SvgSvgElement. Returning false here skips
    /// everything beneath that element.
    /// </summary>
    protected virtual bool CanEnterElementKind61(SvgSvgElement element) { return true; }
    protected virtual void LeaveElementKind61(SvgSvgElement element) { }

    /// <summary>
    /// Reached when the key equals djdz.
    /// </summary>
    protected virtual bool CanEnterElementKind62(ElementKind62 element) { return true; }
    protected virtual void LeaveElementKind62(ElementKind62 element) { }

    /// <summary>
    /// Reached for key djea with the element cast to SvgSymbol.
    /// </summary>
    protected virtual bool CanEnterElementKind63(SvgSymbol element) { return true; }
    protected virtual void LeaveElementKind63(SvgSymbol element) { }

    protected virtual bool CanEnterElementKind64(SvgTextContentElement element) { return true; }
    protected virtual void LeaveElementKind64(SvgTextContentElement element) { }

    /// <summary>
    /// Reached when the key equals djeb.
    /// </summary>
    protected virtual bool CanEnterElementKind65(ElementKind65 element) { return true; }
    protected virtual void LeaveElementKind65(ElementKind65 element) { }

    /// <summary>
    /// Reached when the key equals djec.
    /// </summary>
    protected virtual bool CanEnterElementKind66(ElementKind66 element) { return true; }
    protected virtual void LeaveElementKind66(ElementKind66 element) { }

    protected virtual bool CanEnterElementKind67(ElementKind67 element) { return true; }
    protected virtual void LeaveElementKind67(ElementKind67 element) { }

    /// <summary>
    /// Reached for key diws, which is tested after djec and before djed.
    /// </summary>
    protected virtual bool CanEnterElementKind68(ElementKind68 element) { return true; }
    protected virtual void LeaveElementKind68(ElementKind68 element) { }

    /// <summary>
    /// Reached when the key equals djed.
    /// </summary>
    protected virtual bool CanEnterElementKind69(ElementKind69 element) { return true; }
    protected virtual void LeaveElementKind69(ElementKind69 element) { }

    /// <summary>
    /// Reached when the key equals djee.
    /// </summary>
    protected virtual bool CanEnterElementKind70(ElementKind70 element) { return true; }
    protected virtual void LeaveElementKind70(ElementKind70 element) { }

    /// <summary>
    /// Reached for key djef, the last entry tested. A key that fails this test as well gets no hook
    /// calls at all.
    /// </summary>
    protected virtual bool CanEnterElementKind71(ElementKind71 element) { return true; }
    /// <summary>
    /// Runs last for a djef element, after its children and their Leave hooks.
    /// </summary>
    protected virtual void LeaveElementKind71(ElementKind71 element) { }
}
