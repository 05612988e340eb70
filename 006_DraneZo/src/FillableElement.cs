/*
 * Holds an element that must always have a fill, kept in a paf holder referenced by fillReference.
 * The constructor checks the fill shape and applies it; reading XML resolves the same reference
 * from an attribute. Visitors see the fill before the base content. Copies either share the
 * source's fill element (shallow) or clone it into the target context (deep). A null fill is
 * rejected with ArgumentException when the element is built, when the fill is set and when it is
 * reattached.
 */
using System;
using System.Xml;

internal sealed partial class FillableElement : oyc
{
    #region FillableElement()
    internal FillableElement(XpsContext xpsDocument, XpsElement xpsShape, System.Drawing.RectangleF fill_area
                       , System.Drawing.RectangleF textEellementBounds
                        )
        : base(xpsDocument, fill_area, textEellementBounds)
    {
        // A null shape throws here, before any holder is created.
        ValidateFill(xpsShape);
        ApplyFill(xpsShape);
    }
    #endregion
    #region ReadAttributes()
    internal override void ReadAttributes(XmlElement xElement)
    {
        // The attribute key is the same one SetFillHolder uses, so loaded and assigned fills are
        // stored the same way.
        felz.cyyh.ebui<paf>(this, xElement, ref fillReference, StringResources.wuy(923087580));
        base.ReadAttributes(xElement);
    }
    #endregion
    internal override void Accept(XpsVisitor x)
    {
        // The enter callback runs first and the exit callback runs last, with the fill and base
        // children visited in between.
        x.__nfeed0c219f003c538a30ea11(this);

        this.Traverse(x);

        x.__n0be113e6c4a12de61a95d99f(this);
    }

    internal override void Traverse(XpsVisitor x)
    {
        // The fill reference is visited before the base children.
        fillReference.ctge(x);
        base.Traverse(x);
    }
    #region GetFillHolder()
    private paf GetFillHolder()
    {
        return felz.cyyh.ebuj<paf>(fillReference);
    }
    #endregion
    #region SetFillHolder ( paf child )
    private void SetFillHolder(paf child)
    {
        ValidateFill(child.duxo());
        felz.cyyh.ebul<paf>(this, ref this.fillReference, StringResources.wuy(923087580), child);
    }
    #endregion

    #region GetFillResource()
    public XpsElement GetFillResource()
    {
        // Returns null when there is no holder yet; otherwise it returns the element wrapped by
        // the holder.
        return GetFillHolder() == null ? null : GetFillHolder().duxo();
    }
    #endregion

    #region ApplyFill(XpsElement value)
    private void ApplyFill(XpsElement value)
    {
        this.ValidateFill(value);
        // The first assignment wraps the value in a new paf, which is registered through
        // SetFillHolder. Later assignments keep the holder and only replace its content through
        // duxp.
        if (this.GetFillHolder() == null)
        {
            this.SetFillHolder(new paf(value, this.felz));
            return;
        }
        this.GetFillHolder().duxp(value);
    }
    #endregion

    #region SetFill(XpsElement value)
    public void SetFill(XpsElement value)
    {
        this.ApplyFill(value);
    }
    #endregion

    internal override void Reattach()
    {
        // Throws ArgumentException if the holder's element has become null.
        this.ValidateFill(this.GetFillHolder().duxo());
        base.Reattach();
    }

    #region ValidateFill(XpsElement value)
    private void ValidateFill(XpsElement value)
    {
        if (value == null)
        {
            throw new ArgumentException(string.Format(StringResources.wuy(923074637), StringResources.wuy(923087580), StringResources.wuy(923067415)));
        }
    }
    #endregion

    #region RefreshAll(bool includeSubCanvasImages = true)
    internal override void RefreshAll(bool includeSubCanvasImages = true)
    {
        // Only the fill holder is refreshed; base content is not refreshed here.
        this.GetFillHolder().Refresh(includeSubCanvasImages);
    }
    #endregion

    #region PropagateFlags( XpsParentNode parentPage, eus cmmToBeApplied, bool includeSubCanvasImages = true )
    internal override void PropagateFlags(XpsParentNode parentPage, eus cmmToBeApplied, bool includeSubCanvasImages = true)
    {
        // Clears the ebov bit before the flags go to the children. For example, ebov|X becomes X.
        // The XOR runs only when the bit is set, so it can never turn the bit on.
        if ((cmmToBeApplied & eus.ebov) == eus.ebov)
        {
            cmmToBeApplied ^= eus.ebov;
        }
        // Every child from femf gets the same adjusted flags, parent page and image option.
        foreach (XpsCopySource child in this.femf())
        {
            child.__n77777c584ccdef9e55ead56c(parentPage, cmmToBeApplied, includeSubCanvasImages);
        }
    }
    #endregion

    #region         CopyContent(...)
    public FillableElement Duplicate() //Clone
    {
        bool copyAnnotations = true;
        // The copy includes annotations and goes into this element's own context felz.
        return (FillableElement)this.__n4e0370979fa1b01ea8f18545(copyAnnotations, this.felz);
    }

    internal override XpsCopySource CreateCopy(bool copyAnnotations, XpsContext xpsDocument)
    {
        femg();
        FillableElement result = new FillableElement(xpsDocument);
        // With copyAnnotations the fill is cloned; otherwise CopyShallow makes the copy share the
        // same fill element. The plain fields are copied in both cases.
        if (copyAnnotations)
            result.__n16ccac849125f1ede73fb834(this);
        else result.CopyShallow(this);
        result.CopyFields(this);
        return result;
    }

    internal override void CopyShallow(XpsCopySource an)
    {
        FillableElement other = (FillableElement)an;

        // The source's fill element is reused, not cloned. ApplyFill throws if the source has no
        // fill.
        this.ApplyFill(other.GetFillResource());

        base.CopyShallow(an);
    }

    internal override void __n16ccac849125f1ede73fb834(XpsCopySource an)
    {
        FillableElement other = (FillableElement)an;
        // The fill is cloned with annotations into this.felz. A source with no fill is skipped
        // here.
        if (other.GetFillResource() != null)
            this.ApplyFill((XpsElement)other.GetFillResource().__n4e0370979fa1b01ea8f18545(true, this.felz, null, -1));

        base.__n16ccac849125f1ede73fb834(other);
    }

    internal override void ReleaseResources()
    {
        // The fill reference is released before the base resources.
        this.fillReference.ctgg();
        base.ReleaseResources();
    }
    #endregion
}
