/// <summary>
/// Paints a named shading: the name comes from the constructor or from a single operand in
/// ReadName, and Render writes it back as the only operand. When the builder's options enable
/// shading, ApplyPattern drives a pattern renderer that fills the canvas.
/// </summary>
internal sealed class ShadingFillOperator : ContentOperator {
    private string name;
    public ShadingFillOperator(string name) : base(OperatorNames.ShadingFill) {
        SetName(name);
    }
    public string GetName() {
        return name;
    }
    private void SetName(string value) {
        name = value;
    }
    protected override void ApplyPattern(MatrixBuilder builder) {
        if (builder.GetOptions().IsShadingEnabled()) {
            IDataProcessor colorSpace = FontFactory.CreateColorSpace(ColorSpaceKind.Pattern);
            IItemCollection2 items = FontFactory.CreateItemCollection((IDocumentContext)builder.GetDocument());
            items.Add((INode2)FontFactory.CreateName(GetName()));
            IResettable2 fill;
            IChildSource source = FontFactory.CreateChildSource(builder.GetDocument(), items, colorSpace);
            // The renderer is limited to the canvas bounds, and the fill starts from a clone of
            // the canvas's current transform.
            fill = ((IPatternRenderer)builder.GetRendererFactory().CreateRenderer(builder.GetCanvas().GetBounds(), source, colorSpace, builder)).BeginFill(builder.GetCanvas(), builder.GetCanvas().GetTransform().Clone(), false, default(System.Nullable<EntryStore>));
            try {
                builder.GetCanvas().Apply(fill);
            } finally {
                // Sits in finally, so the fill is reset even if Apply throws.
                fill.Reset();
            }
        }
    }
    public override DraneZo.Operator CreateOperator(int index) {
        return new DraneZo.Operators.ShFill(index, this);
    }
    public override void ReadName(System.Collections.Generic.IList<ResourceRef> operands) {
        if (operands.Count == 1) {
            SetName(operands[0].GetText());
            return;
        }
        // Any operand count other than one marks the operator invalid and keeps the earlier name.
        IsValid = false;
    }
    protected override void Render(IStreamWriter3 writer) {
        WriteOperand(writer, GetName());
    }
}
