using System.Text;

/// <summary>
/// Provides methods for working with the CS operator.
/// </summary>
/// <seealso cref="T:Operator" />
internal sealed class StrokeColorSpaceCommand : NamedTypeReference {
    /// <inheritdoc />
    protected override void ExecuteCore(PageRenderer2 fontHelper) {
        // The colour space is resolved from the name through the renderer before it becomes the
        // stroke colour space.
        IImageProcessor colorSpace = this.ResolveType(fontHelper);
        fontHelper.GetCanvas().GetGraphicsState().SetStrokeColorSpace(colorSpace);
    }

    /// <inheritdoc />
    public override DraneZo.Operator GetOperator(int offset) {
        return new DraneZo.Operators.SetColorSpaceStroke(offset, this);
    }

    /// <inheritdoc />
    public override void AppendTo(StringBuilder operations) {
        // Writes the name, a space, then the operator, in the order of a PDF content stream.
        operations.Append(this.ReferenceName()).Append(' ');
        operations.Append(this.GetName());
    }
}
