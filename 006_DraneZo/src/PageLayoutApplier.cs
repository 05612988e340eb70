/// <summary>
/// Collects up to three attributes (page scale, measure and units per measure) as VisitNode meets
/// them, then turns them into x and y scale values on the render context in ApplyEntry. A page
/// scale takes priority: it multiplies the existing scales and returns without reading the other
/// two. Otherwise a measure of 0 to 2 picks a unit kind, and the converted units-per-measure pair
/// divides a state value to give new scales. The emit method writes all three attributes and then
/// operator 119, the same code GetKey turns into hex.
/// </summary>
internal sealed class PageLayoutApplier : AttributeValue2 {
    private Attribute3 pageScale;
    private Attribute3 measure;
    private Attribute3 unitsPerMeasure;
    public override void ApplyEntry(RenderContext2 context) {
        // The render context must also implement IIndexedCollection, or the cast throws.
        IIndexedCollection collection = (IIndexedCollection)(object)context;
        IGraphicsState2 state = context.__n9531c9536985e3676d8cee53();
        if (pageScale != null) {
            float[] scale = AttributeValue2.GetFloatPair(pageScale);
            // Existing x and y scales are multiplied, not replaced: an x of 2 with a scale pair of
            // (0.5, 3) becomes 1.
            collection.__nc6801e9380e9b8c4367ff749().__n0b9ebd95757abd6a18b1f106().dwmp(collection.__nc6801e9380e9b8c4367ff749().__n0b9ebd95757abd6a18b1f106().dwmo() * scale[0]);
            collection.__nc6801e9380e9b8c4367ff749().__n0b9ebd95757abd6a18b1f106().dwmr(collection.__nc6801e9380e9b8c4367ff749().__n0b9ebd95757abd6a18b1f106().dwmq() * scale[1]);
            collection.__nf531c49d05fe3b3ae56db00e(true);
            return;
        }
        if (measure != null) {
            int measureKind = ((CountSource)(object)measure).eavo();
            // Measure values outside 0 to 2 are ignored and leave the scales unchanged, as does a
            // missing units-per-measure attribute.
            if (measureKind >= 0 && measureKind <= 2) {
                BorderStyle2 unitKind = (BorderStyle2)measureKind;
                if (unitsPerMeasure != null) {
                    float[] units = AttributeValue2.GetFloatPair(unitsPerMeasure);
                    // If a unit converts to 0, the division gives an infinite scale.
                    float scaleX = state.__n9dcaa4a75fad8c332a92beca() / LayoutMath.ConvertByUnit(units[0], unitKind);
                    float scaleY = state.__n9dcaa4a75fad8c332a92beca() / LayoutMath.ConvertByUnit(units[1], unitKind);
                    collection.__nc6801e9380e9b8c4367ff749().__n0b9ebd95757abd6a18b1f106().dwmp(scaleX);
                    collection.__nc6801e9380e9b8c4367ff749().__n0b9ebd95757abd6a18b1f106().dwmr(scaleY);
                    collection.__nf531c49d05fe3b3ae56db00e(true);
                }
            }
        }
    }
    public override string GetKey() {
        return AttributeValue2.ToHexString(119);
    }
    public override void __ne615c8d6406eccdde53b4a9c(Emitter4 emitter) {
        AttributeValue2.WriteAttribute(pageScale, emitter);
        AttributeValue2.WriteAttribute(measure, emitter);
        AttributeValue2.WriteAttribute(unitsPerMeasure, emitter);
        // The operator code follows its attributes.
        emitter.godk(119);
    }
    protected internal override void VisitNode(Attribute3 attribute) {
        // Separate checks let each name fill its own slot; a later attribute with the same name
        // replaces the earlier one.
        if (attribute.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.PageScale) {
            pageScale = attribute;
        }
        if (attribute.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.Measure) {
            measure = attribute;
        }
        if (attribute.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.UnitsPerMeasure) {
            unitsPerMeasure = attribute;
        }
    }
    public Attribute3 GetPageScale() {
        return pageScale;
    }
    public void SetPageScale(Attribute3 value) {
        pageScale = value;
    }
    public Attribute3 GetMeasure() {
        return measure;
    }
    public void SetMeasure(Attribute3 value) {
        measure = value;
    }
    public Attribute3 GetUnitsPerMeasure() {
        return unitsPerMeasure;
    }
    public void SetUnitsPerMeasure(Attribute3 value) {
        unitsPerMeasure = value;
    }
}
