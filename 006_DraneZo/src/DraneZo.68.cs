/// <summary>
/// Three layout and attribute types live here. DocumentLayout adds nothing beyond its base
/// constructor. NamedNodeMap keeps an element's attribute nodes in an ordered list, and its
/// instance members delegate to static helpers that look nodes up, append, replace or remove them.
/// Every change goes through the document context's azng and the modules' aznv, is passed to the
/// map's listeners, and updates a matching dcxi entry. PageFragmentLayout lays content out on a
/// scratch copy of a page and buffers the resulting operators and the largest right and bottom
/// edges. On each commit it packs these into a bqg and appends it to the caller's list.
/// </summary>
internal sealed class DocumentLayout : adu<kjm> {
    public DocumentLayout(DraneZo.Document doc, kjm style) : base(doc, style) {}
}

[jts("NamedNodeMap")]
[vq]
[ghp("Attr")]
internal sealed partial class NamedNodeMap : Range, System.Collections.Generic.IEnumerable<ReferenceKey>, System.Collections.IEnumerable, ry<ReferenceKey>, dgy<ReferenceKey>, System.IDisposable {
    internal NamedNodeMap(ngc owner) { listeners = new pbb<ReferenceKey>(); ownerElement = owner; attributes = new System.Collections.Generic.List<ReferenceKey>(); }
    [jts("length")]
    public int Length { get { return attributes.Count; } }
    [jts("item")]
    public ReferenceKey this[int index] { get { if(index < 0 || index >= attributes.Count) return null; return attributes[index]; } }
    [og((tnk)1)]
    public ReferenceKey this[string name] { get { return GetNamedItem(name); } }
    [jts("getNamedItem")]
    public ReferenceKey GetNamedItem(string name) { return FindAttribute(name, ownerElement); }
    [jts("getNamedItemNS")]
    public ReferenceKey GetNamedItemNS(string namespaceURI, string localName) { return FindAttributeNS(namespaceURI, localName, ownerElement); }
    [jts("setNamedItem")]
    public ReferenceKey SetNamedItem(ReferenceKey arg) { return SetAttributeNode(arg, ownerElement); }
    [jts("setNamedItemNS")]
    public ReferenceKey SetNamedItemNS(ReferenceKey arg) { return SetAttributeNode(arg, ownerElement); }
    [jts("removeNamedItem")]
    public ReferenceKey RemoveNamedItem(string name) { var item = RemoveAttribute(name, ownerElement); if(item == null) throw cds.akbl(); return item; }
    [jts("removeNamedItemNS")]
    public ReferenceKey RemoveNamedItemNS(string namespaceURI, string name) { var item = RemoveAttributeNS(namespaceURI, name, ownerElement); if(item == null) throw cds.akbl(); return item; }
    public System.Collections.Generic.IEnumerator<ReferenceKey> GetEnumerator() { return (System.Collections.Generic.IEnumerator<ReferenceKey>)attributes.GetEnumerator(); }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    System.IDisposable dgy<ReferenceKey>.aoiw(bvq<ReferenceKey> observer) { return listeners.aoiw(observer); }
    internal void TrackAttribute(ReferenceKey item) { listeners.aipp(item); }
    /// <summary>
    /// Compares by reference, so an equal but distinct node counts as absent.
    /// </summary>
    internal static bool ContainsAttribute(ngc owner, ReferenceKey attr) {
        foreach(var at in owner.Attributes.attributes)
        {
            if((object)at == (object)attr) return true;
        }
        return false;
    }
    internal static ReferenceKey FindAttribute(string name, ngc owner) {
        // The name is lowercased only when the owner's namespace is sxg.sxx.dbpp and its bnpw is a
        // bht. For such an element, "CLASS" becomes "class"; everywhere else the match is
        // case-sensitive and ordinal.
        if(owner.NamespaceURI == sxg.sxx.dbpp && owner.bnpw is bht) name = name.ToLowerInvariant();
        foreach(var item in owner.Attributes.attributes)
        {
            if(string.Equals(name, item.Name)) { return item; }
        }
        return null;
    }
    internal static ReferenceKey FindAttributeNS(string namespaceURI, string localName, ngc owner) {
        // An empty namespace is treated as null, so "" finds attributes stored with a null
        // namespace.
        if(string.IsNullOrEmpty(namespaceURI)) namespaceURI = null;
        foreach(var item in owner.Attributes.attributes)
        {
            if(string.Equals(namespaceURI, item.NamespaceURI) && string.Equals(localName, item.LocalName)) { return item; }
        }
        return null;
    }
    internal static ReferenceKey SetAttributeNode(ReferenceKey arg, ngc owner) {
        // A node still attached to a different element is rejected; a detached node or one already
        // owned here may proceed.
        if(arg.OwnerElement != null && (object)arg.OwnerElement != (object)owner) { throw cds.akbn(); }
        var retval = FindAttributeNS(arg.NamespaceURI, arg.LocalName, owner);
        // Setting the node that is already present returns it without firing any notifications.
        // Otherwise the return value is the replaced node, or null when the node was appended.
        if((object)arg == (object)retval) return arg;
        if(retval != null) { ReplaceAttribute(retval, arg, owner); }
        else { AppendAttribute(arg, owner); }
        return retval;
    }
    internal static ReferenceKey RemoveAttribute(string name, ngc owner) {
        var item = FindAttribute(name, owner);
        if(item != null) RemoveAttributeNode(item, owner);
        return item;
    }
    internal static ReferenceKey RemoveAttributeNS(string namespaceURI, string localName, ngc owner) {
        var item = FindAttributeNS(namespaceURI, localName, owner);
        if(item != null) RemoveAttributeNode(item, owner);
        return item;
    }
    internal static string GetAttributeValue(ngc owner, string namsespaceUri, string localName) {
        var attr = FindAttributeNS(namsespaceUri, localName, owner);
        // A missing attribute reads as an empty string, never null.
        if(attr == null) return string.Empty;
        return attr.Value;
    }
    internal static void SetAttribute(ngc owner, string localName, string qualifiedName, string namespaceURI, string value) {
        if(string.IsNullOrEmpty(namespaceURI)) namespaceURI = null;
        // An empty value is stored as null.
        if(string.IsNullOrEmpty(value)) value = null;
        var attr = FindAttributeNS(namespaceURI, localName, owner);
        if(attr == null)
        {
            attr = new ReferenceKey(bf.wuj(localName, namespaceURI, value, owner.bnpw), owner.OwnerDocument);
            ReferenceKey.clpm(owner, attr, qualifiedName);
            AppendAttribute(attr, owner);
        }
        else
        {
            // An existing attribute is never changed in place: a fresh node takes its slot and the
            // old one is detached.
            var newAttr = new ReferenceKey(bf.wuj(localName, namespaceURI, value, owner.bnpw), owner.OwnerDocument);
            ReferenceKey.clpm(owner, newAttr, qualifiedName);
            ReplaceAttribute(attr, newAttr, owner);
        }
    }
    internal static void ReplaceAttribute(ReferenceKey oldAttr, ReferenceKey newAttr, ngc owner) {
        ((ExecutionContext)owner.OwnerDocument.Context).azng((jln)owner, oldAttr.LocalName, oldAttr.NamespaceURI, oldAttr.Value);
        ExecutionContext.Modules.aznv(owner, oldAttr.LocalName, oldAttr.Value, newAttr.Value, oldAttr.NamespaceURI);
        var list = owner.Attributes.attributes;
        // Assigning by index keeps the attribute in its original position.
        list[list.IndexOf(oldAttr)] = newAttr;
        // Clearing the owner lets the old node pass the ownership check in SetAttributeNode when
        // it is added elsewhere.
        oldAttr.OwnerElement = null;
        newAttr.OwnerElement = owner;
        owner.Attributes.TrackAttribute(newAttr);
        // Only a dcxi entry registered under this name is refreshed with the new value.
        if(owner.dcxi.ecup(newAttr.Name))
        {
            owner.dcxi.cdzr(newAttr.Name).cdzv(newAttr.Value);
        }
    }
    internal static void AppendAttribute(ReferenceKey attr, ngc owner) {
        ((ExecutionContext)owner.OwnerDocument.Context).azng((jln)owner, attr.LocalName, attr.NamespaceURI, null);
        owner.Attributes.attributes.Add(attr);
        attr.OwnerElement = owner;
        ExecutionContext.Modules.aznv(owner, attr.LocalName, null, attr.Value, attr.NamespaceURI);
        owner.Attributes.TrackAttribute(attr);
        if(owner.dcxi.ecup(attr.Name))
        {
            owner.dcxi.cdzr(attr.Name).cdzv(attr.Value);
        }
    }
    internal static void RemoveAttributeNode(ReferenceKey attr, ngc owner) {
        ((ExecutionContext)owner.OwnerDocument.Context).azng((jln)owner, attr.LocalName, attr.NamespaceURI, attr.Value);
        // Removal reports null as the new value, and the matching dcxi entry is also set to null.
        ExecutionContext.Modules.aznv(owner, attr.LocalName, attr.Value, null, attr.NamespaceURI);
        owner.Attributes.attributes.Remove(attr);
        attr.OwnerElement = null;
        // Listeners receive the removed, now ownerless node.
        owner.Attributes.TrackAttribute(attr);
        if(owner.dcxi.ecup(attr.Name))
        {
            owner.dcxi.cdzr(attr.Name).cdzv(null);
        }
    }
    void System.IDisposable.Dispose() {
        // Only the listener collection is released; the attribute nodes are left as they are.
        if(listeners != null) listeners.Dispose();
    }
}

internal sealed partial class PageFragmentLayout : adu<kjm> {
    public PageFragmentLayout(DraneZo.Document doc, kjm style) : base(doc, style) {
        operators = new gsk();
    }
    public PageFragmentLayout(DraneZo.Page page, kjm style, System.Collections.Generic.IList<bqg> pages, DraneZo.Matrix matrix) : this(page.dqwg, style) {
        targetPages = pages;
        // The working page is created through the document's page collection and deleted from it
        // at once, so it never stays in the document's pages. dqwj then receives the source page's
        // number.
        workPage = page.dqwg.Pages.Add();
        page.dqwg.Pages.Delete(workPage.Number);
        workPage.dqwj(page.Number);
        sourcePage = page;
        transform = matrix;
    }
    internal DraneZo.Page GetPage() { return workPage; }
    public gsk GetOperators() { return operators; }
    public void SetOperators(gsk value) { operators = value; }
    protected override void FormatFragment(System.Drawing.SizeF size) {
        DraneZo.FormattedFragment.dpzi(sourcePage, workPage);
    }
    protected override gsk CreateState() { return new gsk(); }
    protected override void OnLayoutReset(System.Drawing.SizeF size) {}
    public override void Arrange(System.Drawing.SizeF size) {
        base.Arrange(size);
        // Extents are reset after each arrange pass, so every pass measures its own children from
        // zero.
        maxRight = maxBottom = 0f;
    }
    protected override void ApplyContents() {
        // When chch does not yield an mfe, nothing is applied and no operators are buffered.
        mfe resources = workPage.dqwh.chch() as mfe;
        if(resources != null)
        {
            abyo.droo().bogl().dxjm();
            // The page contents are cleared and refilled from abyn. Everything left on the page
            // after processing is then appended to the operator buffer.
            workPage.Contents.ejgf().Clear();
            workPage.Contents.Add((System.Collections.Generic.ICollection<DraneZo.Operator>)abyn);
            abyp.cfmf((plr)resources);
            abyp.cfmf(workPage.dqwh);
            abyp.cfmf();
            workPage.dqwn();
            resources.azqp(-1);
            for(int i = 0; i < workPage.Contents.ejgf().Count; i++)
            {
                GetOperators().Add(workPage.Contents.ejgf()[i]);
            }
            workPage.dqwq();
        }
    }
    protected override void TransformRect(ref DraneZo.Rectangle rect) {
        rect = transform.Transform(rect);
    }
    public override bool ArrangeChild(ngc element, System.Drawing.RectangleF bounds) {
        try
        {
            return base.ArrangeChild(element, bounds);
        }
        finally
        {
            // This runs in finally, so extents grow even when the base call throws. Reassigning
            // bounds changes only the local copy. Example: if abzs gives right 120 and bottom 80
            // while the maxima are 100 and 90, they become 120 and 90.
            bounds = abzs(bounds);
            if(bounds.Right > maxRight) maxRight = bounds.Right;
            if(bounds.Bottom > maxBottom) maxBottom = bounds.Bottom;
        }
    }
    public override void CommitFragment() {
        base.CommitFragment();
        bqg fragment = new bqg();
        foreach(DraneZo.Operator op in GetOperators())
        {
            fragment.ahth().Add(op);
        }
        // A fresh buffer keeps the next fragment's operators separate from those just committed.
        // The extents are not reset here; that happens in Arrange.
        SetOperators(new gsk());
        fragment.ahth(workPage);
        fragment.ahth(workPage.Annotations);
        // The fragment records the furthest right and bottom edges seen among its arranged
        // children.
        fragment.ahth(new System.Drawing.PointF(maxRight, maxBottom));
        targetPages.Add(fragment);
    }
    protected override void OnFinish() {}
}
