/*
 * Copies an element's styled text into a slide text frame that belongs to an auto shape, a table
 * cell or a SmartArt shape. BindText chooses the frame by component type, and for auto shapes and
 * SmartArt it may stop the fill from rotating with the shape. ApplyTextFrame then sets wrapping,
 * the four margins and the anchoring from the resolved CSS lengths and the parent's text format,
 * and rewrites the paragraphs.
 */
using Aspose.Slides;
using Aspose.Slides.SmartArt;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;


internal sealed class TextFrameShapeAdapter : ShapeFactoryBase, ISlideTextBinder
{
    public TextFrameShapeAdapter(ShapeBase2 owner, NodeWrapper node) : base(owner, node)
    {
    }
    public void BindText(ISlideComponent component, ITextFrame textFrame = null)
    {
        IAutoShape autoShape = component as IAutoShape;
        if (autoShape != null)
        {
            // The fill stops rotating with the shape when this element's text rotation is the
            // exact negative of the parent's. For example, 30 here and -30 on the parent gives -30
            // == -30. Two zero rotations also match, because -0 equals 0.
            if (Resolver.TextFormat.Rotation() * -1f == GetParent().Resolver.TextFormat.Rotation())
            {
                ((IShape)autoShape).FillFormat.RotateWithShape = NullableBool.False;
            }
            ApplyTextFrame(this, autoShape.TextFrame);
        }
        else if (component is ICell)
        {
            // Cells use their own frame and ignore the textFrame argument, while SmartArt relies
            // on it. Any other component type is left untouched.
            ICell cell = (ICell)(object)component;
            ApplyTextFrame(this, cell.TextFrame);
        }
        else if (component is ISmartArtShape)
        {
            ISmartArtShape smartArtShape = (ISmartArtShape)(object)component;
            if (Resolver.TextFormat.Rotation() * -1f == GetParent().Resolver.TextFormat.Rotation())
            {
                ((IShape)smartArtShape).FillFormat.RotateWithShape = NullableBool.False;
            }
            ApplyTextFrame(this, textFrame);
        }
    }
    private static void ApplyTextFrame(ShapeBase2 shape, ITextFrame textFrame)
    {
        if (textFrame == null)
        {
            return;
        }
        Element3 element = shape.GetShape();
        if (element == null)
        {
            return;
        }
        ITextFrameFormat format = textFrame.TextFrameFormat;
        CssLengthResolver lengths = shape.Resolver.Lengths;
        // Wrapping is only ever switched on here; when the element is not display block, the frame
        // keeps its current WrapText setting.
        if (lengths.HasDisplayBlock())
        {
            format.WrapText = NullableBool.True;
        }
        ITextFrameFormat bottomFormat = format;
        Length length = lengths.ResolveMinWidth();
        bottomFormat.MarginBottom = length.FloatValue;
        ITextFrameFormat rightFormat = format;
        length = lengths.ResolveHeight();
        rightFormat.MarginRight = length.FloatValue;
        ITextFrameFormat topFormat = format;
        length = lengths.ResolveWidth();
        topFormat.MarginTop = length.FloatValue;
        ITextFrameFormat leftFormat = format;
        length = lengths.ResolveLineHeight();
        leftFormat.MarginLeft = length.FloatValue;
        ShapeTextFormat anchorFormat = null;
        ShapeFactoryBase parent = shape.GetParent() as ShapeFactoryBase;
        if (parent != null)
        {
            anchorFormat = parent.Resolver.TextFormat.ReadAll();
        }
        else if (shape.GetParent() is SmartArtShape)
        {
            anchorFormat = ((SmartArtShape)(object)shape.GetParent()).Resolver.TextFormat.ReadAll();
        }
        if (anchorFormat != null)
        {
            format.AnchoringType = anchorFormat.Anchor();
        }
        // The old paragraphs are removed first, so the writer's output replaces the frame's text
        // instead of following it. Writing starts at the element's first child element with index
        // 0.
        textFrame.Paragraphs.Clear();
        new ParagraphWriter(shape, element.FirstElementChild() as Element3, textFrame).WriteParagraphs(0);
    }
}
