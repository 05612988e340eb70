/// <summary>
/// Applies a clip-region attribute to a render context and writes it back out as operator 98.
/// ApplyEntry takes one of two near-identical branches: a ClipShape target works on its Page2
/// container, and any other target works on its Form2 container. VisitNode fills the clipRegion
/// field from parsed attributes, and Write emits that attribute before the operator.
/// </summary>
internal sealed class ClipElement2 : AttributeValue2 {
    private Attribute3 clipRegion;

        public override void ApplyEntry(RenderContext2 context) {
            IIndexedCollection target = (IIndexedCollection)context;
            // The cast above requires the context to be an IIndexedCollection, and the container
            // of a target that is not a ClipShape must be a Form2, as cast below.
            if (target is ClipShape) {
                Page2 page = (Page2)target.GetContainer();
                if (this.clipRegion != null) {
                    target.SetClipping(true);
                    page.BeginClip();
                    // Any open figure is closed before the emptiness check and BuildClipPath read
                    // the page's state.
                    if (target.GetState().IsFigureOpen()) {
                        target.GetState().CloseFigure();
                    }
                    if (!page.IsEmpty() || page.GetSegments().Count != 0) {
                        page.BuildClipPath();
                        if (page.GetSegments().Count > 0) {
                            page.FlushSegments();
                        }
                        int region = AttributeValue2.GetIntValue(this.clipRegion);
                        page.GetClipState().SetActive(true);
                        // A region value of 1 selects Outside, and every other value, for example
                        // 0 or 2, selects Inside.
                        if (region == 1) {
                            page.GetClipState().SetMode(ClipMode2.Outside);
                        } else {
                            page.GetClipState().SetMode(ClipMode2.Inside);
                        }
                    } else {
                        // With nothing to clip against, the clip path is cleared instead of built.
                        page.SetClipPath(null);
                    }
                }
                // EndClip and clearing the current attribute run whether or not a clip region was
                // set.
                page.EndClip();
                target.GetState().SetCurrentAttribute(null);
                return;
            }
            Form2 form = (Form2)target.GetContainer();
            if (this.clipRegion != null) {
                target.SetClipping(true);
                form.BeginClip();
                if (target.GetState().IsFigureOpen()) {
                    target.GetState().CloseFigure();
                }
                if (!form.IsEmpty() || form.GetSegments().Count != 0) {
                    form.BuildClipPath();
                    if (form.GetSegments().Count > 0) {
                        form.FlushSegments();
                    }
                    int formRegion = AttributeValue2.GetIntValue(this.clipRegion);
                    form.GetClipState().SetActive(true);
                    if (formRegion == 1) {
                        form.GetClipState().SetMode(ClipMode2.Outside);
                    } else {
                        form.GetClipState().SetMode(ClipMode2.Inside);
                    }
                } else {
                    form.SetClipPath(null);
                }
            }
            form.EndClip();
            target.GetState().SetCurrentAttribute(null);
        }

        public override string ResolveKey() {
            return AttributeValue2.ToHexString(98);
        }

        public override void Write(Emitter4 emitter) {
            AttributeValue2.WriteAttribute(this.clipRegion, emitter);
            emitter.WriteOperator(98);
        }

        protected internal override void VisitNode(Attribute3 attribute) {
            // Only the ClipRegion attribute is kept; a later one replaces an earlier one, and
            // other names are ignored.
            if (attribute.GetAttrName() == Aspose.Pcl.Creader.Attr.AttrName.ClipRegion) {
                this.clipRegion = attribute;
            }
        }

        public Attribute3 GetClipRegion() {
            return this.clipRegion;
        }

        public void SetClipRegion(Attribute3 attribute) {
            this.clipRegion = attribute;
        }
}
