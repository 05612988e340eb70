/*
 * Builds an Aspose.Slides auto shape for the wrapped node, styles its outline and fill, then
 * passes its first child element to TextFrameShapeAdapter so the text lands in the new shape.
 * BindText reuses a cloned shape when a primary placeholder exists and falls back to adding a new
 * auto shape otherwise. ApplyLineFormat copies the outline settings that the Resolver loads from
 * the source.
 */
using Aspose.Slides;

/// <summary>
/// Default auto shape handler.
/// </summary>
internal sealed class DefaultShape : ShapeFactoryBase, ISlideTextBinder
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DefaultShape"/> class.
    /// </summary>
    /// <param name="data">Data.</param>
    /// <param name="node">Node.</param>
    public DefaultShape(ShapeBase2 data, NodeWrapper node) : base(data, node) { }

    /// <summary>
    /// Creates the auto shape and binds its text.
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="textFrame">Text frame.</param>
    public void BindText(ISlideComponent target, ITextFrame textFrame = null)
    {
        IAutoShape autoShape;
        if (HasPrimaryPlaceholder())
        {
            IShape shape;
            if (!IsPlainShape())
            {
                shape = AddClonedShape(this);
            }
            else
            {
                shape = AddClonedShape<IAutoShape>(this);
            }

            autoShape = (IAutoShape)shape;
            // When no clone comes back and the shape is not plain, a new auto shape is created
            // instead; a plain shape with no clone stops at the null check below.
            if (autoShape == null && !IsPlainShape())
            {
                autoShape = AddAutoShape(this) as IAutoShape;
            }
        }
        else
        {
            autoShape = AddAutoShape(this) as IAutoShape;
        }

        // If neither path yields an auto shape, there is nothing to style or bind.
        if (autoShape == null)
        {
            return;
        }

        ApplyLineFormat(autoShape, Resolver);
        // The resolver's flag chooses one of two fills: the slide background shows through, or
        // FillApplier sets an explicit fill.
        if (Resolver.GetFlag())
        {
            autoShape.UseBackgroundFill = true;
        }
        else
        {
            FillApplier.ApplyFill(autoShape.FillFormat, this);
        }

        // With no child node there is no text, so the shape stays styled but empty.
        if (GetElement().TreeLink.GetFirstChild() == null)
        {
            return;
        }

        // Text is bound only when the first child is an Element3; any other child leaves the text
        // frame untouched.
        var paragraph = GetShape().FirstElementChild as Element3;
        if (paragraph != null)
        {
            new TextFrameShapeAdapter(this, paragraph).BindText(autoShape, null);
        }
    }

    public static void ApplyLineFormat(IAutoShape autoSapeOriginal, Resolver resolver)
    {
        LineFormat lnBorder = resolver.Nodes.LoadFromShape();
        // When the loaded format has no line, the shape keeps its current outline.
        if (!lnBorder.HasLine())
            return;
        autoSapeOriginal.LineFormat.FillFormat.FillType = lnBorder.GetFillType();
        autoSapeOriginal.LineFormat.FillFormat.SolidFillColor.Color = lnBorder.GetLineColor();
        autoSapeOriginal.LineFormat.Width = lnBorder.GetLineWidth();
        autoSapeOriginal.LineFormat.DashStyle = lnBorder.GetDashStyle();
    }
}
