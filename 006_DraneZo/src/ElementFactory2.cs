/// <summary>
/// Builds layout elements that share one layout builder given at construction, plus a text style
/// and theme that can be replaced later. Most creators take their width from the container's
/// bounds, so each element is as wide as the container it goes into. Text lines are made by
/// wrapping the text to that width, using styles taken from the layout builder along with the
/// current theme and text style. Changing the theme or text style only affects later CreateLines
/// calls, not lines already built.
/// </summary>
internal sealed class ElementFactory2
{
    public TextLine4[] CreateLines(string text, LayoutContainer container)
    {
        // The styles are fetched on every call, so each wrap uses whatever the layout builder
        // holds at that moment.
        TextLayoutBase3 styles = layout.GetStyles();
        System.Drawing.RectangleF bounds = container.GetBounds();
        return styles.Wrap(text, bounds.Width, Theme, TextStyle);
    }

    public StackedLayoutBox CreateBlock(Orientation2 orientation, float size, LayoutContainer container)
    {
        return new StackedLayoutBox(container.GetBounds().Width, orientation, size, layout);
    }

    public ImageItem2 CreateImage(System.Drawing.Image image, Orientation2 orientation, LayoutContainer container)
    {
        return new ImageItem2(image, orientation);
    }

    public GraphicElement2 CreateSpacer(int size, Orientation2 orientation, LayoutContainer container)
    {
        return new GraphicElement2(container.GetBounds().Width, orientation, size, layout);
    }

    public PositionedItem2 CreateSlots(int count, LayoutContainer container)
    {
        // The orientation is fixed to Orientation2.dbvb() here, not passed in by the caller.
        return new PositionedItem2(container.GetBounds().Width, Orientation2.dbvb(), count, layout);
    }

    public Element4 CreateRatio(PositionedItem2 item)
    {
        // The item's width is split evenly by its slot index, so a width of 300 with slot index 3
        // gives 100.
        return new Element4(item.GetBounds().Width / item.GetSlotIndex(), Orientation2.dbvb(), layout);
    }

    public SizedItem2 CreateSizedBlock(System.Drawing.SizeF size, Orientation2 orientation)
    {
        return new SizedItem2(size, orientation, layout);
    }

    public ResizableElement CreateResizable(Orientation2 orientation, LayoutContainer container)
    {
        return new ResizableElement(container.GetBounds().Width, orientation, layout);
    }

    public ImageItem2 CreateImage(System.Drawing.Image image, Orientation2 orientation)
    {
        return new ImageItem2(image, orientation);
    }

    public EmptyElement CreateEmpty()
    {
        return new EmptyElement();
    }

    protected TextFont TextStyle;
    protected ColorValue9 Theme;
    protected TableBuilder2 layout;

    public ElementFactory2(TextFont textStyle, ColorValue9 theme, TableBuilder2 layout)
    {
        TextStyle = textStyle;
        Theme = theme;
        this.layout = layout;
    }

    public void SetTheme(ColorValue9 theme)
    {
        Theme = theme;
    }

    public void SetTextStyle(TextFont textStyle)
    {
        TextStyle = textStyle;
    }
}
