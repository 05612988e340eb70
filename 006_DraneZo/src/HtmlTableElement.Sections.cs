[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[DomName("HTMLTableElement")]
[Exposure(ExposureLevel.Window)]
sealed partial class HtmlTableElement : ElementBase2 {
    /// <summary>
    /// Filled by GetLastBody, and only a null value here makes it look at TBodies again.
    /// </summary>
    xsq lastBody;
    [DomName("tHead")]
    [mob]
    public xsq THead { get { return FindSection(eyv.ezk.bqcp); } }
    [DomName("tFoot")]
    [mob]
    public xsq TFoot { get { return FindSection(eyv.ezk.bqcq); } }
    /// <summary>
    /// Returns the first child that jdj.cofk matches for the kind, or null when the filtered
    /// collection is empty or its first item is not an xsq.
    /// </summary>
    xsq FindSection(NodeKind kind) {
        var filter = jdj.cofk(kind, this);
        var collection = new hfd(this, filter);
        if (collection.Length > 0)
            return collection[0] as xsq;
        return null;
    }
    [DomName("rows")]
    public orb Rows { get { var filter = jdj.cofk(eyv.ezk.bqcr, this); return new hfd(this, filter); } }
    [DomName("tBodies")]
    public orb TBodies { get { var filter = jdj.cofk(eyv.ezk.bqco, this); return new hfd(this, filter); } }
    /// <summary>
    /// Takes the last entry of TBodies, so with three bodies it reads index 2; with none the field
    /// stays null and null is returned.
    /// </summary>
    internal xsq GetLastBody() {
        if (lastBody == null) {
            var bodies = TBodies;
            if (bodies.Length != 0)
                lastBody = bodies[bodies.Length - 1] as xsq;
        }
        return lastBody;
    }
    [DomName("align")]
    public string Align { get { return cfjo(eyv.ezi.bpvs, string.Empty); } set { cfjq(eyv.ezi.bpvs, value); } }
    [DomName("bgColor")]
    public string BgColor { get { return cfjo(eyv.ezi.bpwa, string.Empty); } set { cfjq(eyv.ezi.bpwa, value); } }
    [DomName("border")]
    public string Border { get { return cfjo(eyv.ezi.bpxb, string.Empty); } set { cfjq(eyv.ezi.bpxb, value); } }
    [DomName("cellPadding")]
    public string CellPadding { get { return cfjo(eyv.ezi.bpyr, string.Empty); } set { cfjq(eyv.ezi.bpyr, value); } }
    [DomName("cellSpacing")]
    public string CellSpacing { get { return cfjo(eyv.ezi.bpyq, string.Empty); } set { cfjq(eyv.ezi.bpyq, value); } }
    [DomName("frame")]
    public string Frame { get { return cfjo(eyv.ezi.bpyp, string.Empty); } set { cfjq(eyv.ezi.bpyp, value); } }
    [DomName("rules")]
    public string Rules { get { return cfjo(eyv.ezi.bpyo, StringTable.bcuv(516007341)); } set { cfjq(eyv.ezi.bpyo, value); } }
    [DomName("summary")]
    public string Summary { get { return cfjo(eyv.ezi.bpyn, string.Empty); } set { cfjq(eyv.ezi.bpyn, value); } }
    [DomName("width")]
    public string Width { get { return cfjo(eyv.ezi.bpvj, string.Empty); } set { cfjq(eyv.ezi.bpvj, value); } }
    [DomName("createTHead")]
    public CodeEntry CreateTHead() {
        // An existing head is returned as it is. Otherwise the new element goes to eclm with the
        // caption's next sibling as reference, or FirstElementChild when there is no caption.
        var head = THead; if (head != null)
            return head;
        var created = OwnerDocument.gfbu(StringTable.bcuv(516207519)) as ElementBase2;
        var caption = Caption;
        if (caption != null)
            return eclm(created, caption.NextSibling) as ElementBase2;
        return eclm(created, FirstElementChild) as ElementBase2;
    }
    [DomName("deleteTHead")]
    public void DeleteTHead() {
        RemoveSection(THead);
    }
    [DomName("createTFoot")]
    public CodeEntry CreateTFoot() {
        // A footer is created only when none exists, and the result is read back through TFoot
        // instead of using the created element.
        if (TFoot == null)
            eclp(OwnerDocument.gfbu(StringTable.bcuv(516207587)));
        return TFoot;
    }
    [DomName("deleteTFoot")]
    public void DeleteTFoot() {
        RemoveSection(TFoot);
    }
    [DomName("createCaption")]
    public CodeEntry CreateCaption() {
        // A new caption is placed with FirstElementChild as the reference, then read back through
        // Caption.
        if (Caption == null)
            eclm(OwnerDocument.gfbu(StringTable.bcuv(516207979)), FirstElementChild);
        return Caption;
    }
    [DomName("deleteCaption")]
    public void DeleteCaption() {
        RemoveSection(Caption);
    }
    void RemoveSection(ElementBase2 section) {
        // Null sections are ignored, so deleting a part the table lacks does nothing.
        if (section != null) eclo(section);
    }
    [DomName("deleteRow")]
    public void DeleteRow(int index) {
        var rows = Rows;
        if (index == -1 && rows.Length == 0)
            return;
        if (index < -1 || index >= rows.Length) {
            ReadOnlyErrors.ebtw();
        }
        var row = (index != -1 ? rows[index] : rows[rows.Length - 1]) as ElementBase2;
        // The row is removed from its own parent element, not from this table.
        row.ParentElement.eclo(row);
    }
}
