/// <summary>
/// Holds a binding for the clip-mode parameter. When applied to a context, it sets the clip mode of
/// the owner of the current row: nonzero winding when the binding's integer value is 1, and
/// even-odd otherwise. ApplyAttribute captures the binding, and WriteTo serializes it followed by
/// byte 127.
/// </summary>
internal sealed class TargetClipHandler : GraphicsObjectBase {
    private NodeBinding2 target;
    
    public override void Accept(IGraphicsContext3 context)
    {
        // The context must be an ITableModel; any other context makes this cast throw.
        ITableModel model = (ITableModel) context;
        if (this.target != null) {
            // Rows of a DocumentEditor are ItemStateContainer, and rows of other models are
            // ShapeLayer. Both branches apply the same rule, and a null owner leaves the clip mode
            // unchanged.
            if (model is DocumentEditor) {
                ItemStateContainer container = (ItemStateContainer) model.CurrentRow();
                if (container.ReadOwner() != null) {
                    // Any value other than 1, for example 0 or 2, selects even-odd.
                    if (GraphicsObjectBase.GetIntScalar(target) == 1) {
                        container.ReadOwner().SetClipMode(ClipMode.WIND_NONZERO);
                    }                     else {
                        container.ReadOwner().SetClipMode(ClipMode.WIND_EVEN_ODD);
                    }
                    
                }
                
            }             else {
                ShapeLayer layer = (ShapeLayer) model.CurrentRow();
                if (layer.ReadOwner() != null) {
                    if (GraphicsObjectBase.GetIntScalar(target) == 1) {
                        layer.ReadOwner().SetClipMode(ClipMode.WIND_NONZERO);
                    }                     else {
                        layer.ReadOwner().SetClipMode(ClipMode.WIND_EVEN_ODD);
                    }
                    
                }
                
            }
            
        }
        
    }
    
    /// <summary>
    /// The key is built from 127, the same number that WriteTo writes after the attribute.
    /// </summary>
    public override string GetKey()
    {
        return ToHexString(127);
    }
    
    public override void WriteTo(CompactBinaryWriter writer)
    {
        // The attribute is written before the byte 127, so a reader meets the binding first.
        GraphicsObjectBase.WriteAttribute(this.target, writer);
        writer.WriteByte(127);
    }
    
    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
        // Bindings for other parameters are ignored, and a later ClipMode binding replaces an
        // earlier one.
        if (binding.GetLink() == PclParameter.ClipMode) {
            this.target = binding;
        }
        
    }
    
    public NodeBinding2 GetTarget()
    {
        return this.target;
    }
    
    public void SetTarget(NodeBinding2 value)
    {
        this.target = value;
    }
}
