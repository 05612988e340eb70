/// <summary>
/// Collects up to three bindings by parameter kind and, on Accept, sets the current row's transform
/// scale from them, turning on auto-close whenever it changes the scale. A page-scale binding takes
/// precedence and multiplies the existing scale; otherwise a measure of 0 to 2 together with a
/// units binding replaces the scale. Serialize writes the three bindings in fixed order and then
/// byte 119, the same code GetKey uses.
/// </summary>
internal sealed class PageScaleApplier : GraphicsObjectBase {
    private NodeBinding2 pageScale;
    private NodeBinding2 measure;
    private NodeBinding2 unitsPerMeasure;

    public override void Accept(IGraphicsContext3 context) {
        ITableModel model = (ITableModel)context;
        IShape blend = context.GetBlend();
        if (pageScale != null) {
            float[] values = GraphicsObjectBase.GetPointValues(pageScale);
            // The scale is multiplied rather than replaced, e.g. existing 2 and 2 with values
            // [0.5, 3] become 1 and 6, so repeated Accept calls compound.
            model.CurrentRow().GetTransform().SetScaleX(model.CurrentRow().GetTransform().GetScaleX() * values[0]);
            model.CurrentRow().GetTransform().SetScaleY(model.CurrentRow().GetTransform().GetScaleY() * values[1]);
            model.SetAutoClose(true);
            // Returning here means measure and units are ignored whenever pageScale is set.
            return;
        }

        if (measure != null) {
            int kind = ((IntegerNode)measure).GetValue();
            // A measure outside 0 to 2, or a missing units binding, leaves the transform and
            // auto-close untouched.
            if (kind >= 0 && kind <= 2) {
                FillStyle style = (FillStyle)kind;
                if (unitsPerMeasure != null) {
                    float[] units = GraphicsObjectBase.GetPointValues(unitsPerMeasure);
                    // Each axis becomes the blend's alpha divided by the converted unit, e.g.
                    // alpha 72 and a converted unit of 36 give 2; earlier scale is overwritten.
                    float scaleX = blend.GetAlpha() / PageGeometry.ConvertByUnitKind(units[0], style);
                    float scaleY = blend.GetAlpha() / PageGeometry.ConvertByUnitKind(units[1], style);
                    model.CurrentRow().GetTransform().SetScaleX(scaleX);
                    model.CurrentRow().GetTransform().SetScaleY(scaleY);
                    model.SetAutoClose(true);
                }
            }
        }
    }

    public override string GetKey() {
        return GraphicsObjectBase.ToHexString(119);
    }

    public override void Serialize(CompactBinaryWriter writer) {
        GraphicsObjectBase.WriteAttribute(pageScale, writer);
        GraphicsObjectBase.WriteAttribute(measure, writer);
        GraphicsObjectBase.WriteAttribute(unitsPerMeasure, writer);
        writer.WriteByte(119);
    }

    protected internal override void ApplyAttribute(NodeBinding2 binding) {
        // The three checks are independent, so a binding is stored in the field matching its link,
        // and a later binding of the same kind replaces the earlier one.
        if (binding.GetLink() == PclParameter.PageScale) {
            pageScale = binding;
        }

        if (binding.GetLink() == PclParameter.Measure) {
            measure = binding;
        }

        if (binding.GetLink() == PclParameter.UnitsPerMeasure) {
            unitsPerMeasure = binding;
        }
    }

    public NodeBinding2 GetPageScale() {
        return pageScale;
    }

    public void SetPageScale(NodeBinding2 value) {
        pageScale = value;
    }

    public NodeBinding2 GetMeasure() {
        return measure;
    }

    public void SetMeasure(NodeBinding2 value) {
        measure = value;
    }

    public NodeBinding2 GetUnitsPerMeasure() {
        return unitsPerMeasure;
    }

    public void SetUnitsPerMeasure(NodeBinding2 value) {
        unitsPerMeasure = value;
    }
}
