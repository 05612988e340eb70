/// <summary>
/// Graphics command that collects five attribute bindings, applies them to the context, and writes
/// them back followed by the byte 176. ApplyAttribute routes each incoming binding to its field by
/// its link parameter, so bindings may arrive in any order and a repeated one replaces the earlier
/// one. Accept acts only when all five are set. It converts the color mapping to a node kind, sets
/// the color depth on the current row style, and passes the source width, source height and
/// destination size to the context's shadow.
/// </summary>
internal sealed class ImageFilter2 : GraphicsObjectBase
{
    private NodeBinding2 colorMapping;

    private NodeBinding2 colorDepth;

    private NodeBinding2 sourceWidth;

    private NodeBinding2 sourceHeight;

    private NodeBinding2 destinationSize;

    /// <inheritdoc />
    public override void Accept(IGraphicsContext3 context)
    {
        // If any binding is missing the whole command does nothing, and the row style and shadow
        // stay as they were.
        if (this.colorMapping != null && this.colorDepth != null && this.sourceWidth != null && this.sourceHeight != null && this.destinationSize != null)
        {
            IStyleSheet style = ((ITableModel)context).CurrentRow();
            int mapping = GetIntScalar(this.colorMapping);
            style.SetKind(KindConverter10.ToNodeKind(mapping));
            int depth = GetIntScalar(this.colorDepth);
            // Only 0, 1 and 2 are cast to ColorMode3. Any other depth, such as 3, leaves the
            // current effect unchanged.
            if (depth >= 0 && depth <= 2)
            {
                style.SetEffect((ColorMode3)depth);
            }

            int width = GetIntScalar(this.sourceWidth);
            context.GetShadow().SetSourceWidth(width);
            int height = GetIntScalar(this.sourceHeight);
            context.GetShadow().SetSourceHeight(height);
            // The destination size is read as a pair, with index 0 as the width and index 1 as the
            // height.
            float[] size = GetPointValues(this.destinationSize);
            context.GetShadow().SetDestinationWidth(size[0]);
            context.GetShadow().SetDestinationHeight(size[1]);
            context.SetDash(0);
        }
    }

    /// <inheritdoc />
    public override string GetKey()
    {
        // The key is the hex form of the same code 176 that Write emits last.
        return ToHexString(176);
    }

    /// <inheritdoc />
    public override void Write(CompactBinaryWriter writer)
    {
        // Attributes are written in a fixed order and then followed by the command byte.
        WriteAttribute(this.colorMapping, writer);
        WriteAttribute(this.colorDepth, writer);
        WriteAttribute(this.sourceWidth, writer);
        WriteAttribute(this.sourceHeight, writer);
        WriteAttribute(this.destinationSize, writer);
        writer.WriteByte(176);
    }

    /// <inheritdoc />
    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
        if (binding.GetLink() == PclParameter.ColorMapping)
        {
            this.colorMapping = binding;
            return;
        }

        if (binding.GetLink() == PclParameter.ColorDepth)
        {
            this.colorDepth = binding;
            return;
        }

        if (binding.GetLink() == PclParameter.SourceWidth)
        {
            this.sourceWidth = binding;
            return;
        }

        if (binding.GetLink() == PclParameter.SourceHeight)
        {
            this.sourceHeight = binding;
            return;
        }

        // A binding with any other link matches no branch and is ignored.
        if (binding.GetLink() == PclParameter.DestinationSize)
        {
            this.destinationSize = binding;
        }
    }

    public NodeBinding2 GetColorMapping()
    {
        return this.colorMapping;
    }

    public void SetColorMapping(NodeBinding2 value)
    {
        this.colorMapping = value;
    }

    public NodeBinding2 GetColorDepth()
    {
        return this.colorDepth;
    }

    public void SetColorDepth(NodeBinding2 value)
    {
        this.colorDepth = value;
    }

    public NodeBinding2 GetSourceWidth()
    {
        return this.sourceWidth;
    }

    public void SetSourceWidth(NodeBinding2 value)
    {
        this.sourceWidth = value;
    }

    public NodeBinding2 GetSourceHeight()
    {
        return this.sourceHeight;
    }

    public void SetSourceHeight(NodeBinding2 value)
    {
        this.sourceHeight = value;
    }

    public NodeBinding2 GetDestinationSize()
    {
        return this.destinationSize;
    }

    public void SetDestinationSize(NodeBinding2 value)
    {
        this.destinationSize = value;
    }
}
