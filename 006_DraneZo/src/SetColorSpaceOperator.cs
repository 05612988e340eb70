using System.Text;
using DraneZo;
using DraneZo.Operators;

/// <summary>
/// Represents the set color space operator
/// </summary>
internal sealed class SetColorSpaceOperator : NamedTypeReference
{
    /// <summary>
    /// Performs the operator
    /// </summary>
    /// <param name="renderer">The renderer whose canvas receives the color space</param>
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        // The colour space is resolved from the renderer before it is stored in the canvas
        // graphics state, so later colour operators on this page are read against it.
        IImageProcessor colorSpace = ResolveType(renderer);
        renderer.GetCanvas().GetGraphicsState().SetColorSpace(colorSpace);
    }

    /// <summary>
    /// Writes the operator with its color space name.
    /// </summary>
    /// <param name="builder">The builder.</param>
    public override void AppendTo(StringBuilder builder)
    {
        // Writes the name operand as "/Name " before the operator name, matching the
        // operand-then-operator order of a content stream.
        builder.Append('/').Append(ReferenceName()).Append(' ');
        builder.Append(GetName());
    }

    /// <summary>
    /// Creates the set color space (cs) operator
    /// </summary>
    /// <param name="position">Operator position in collection</param>
    /// <returns>Set color space operator</returns>
    public override Operator GetOperator(int position)
    {
        // The position is handed through so the created operator knows its place in the operator
        // collection.
        return new SetColorSpace(position, this);
    }

}
