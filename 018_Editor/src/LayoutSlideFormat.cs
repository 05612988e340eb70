/*
 * Base for shape wrappers that draw an element's contents onto the background of a presentation
 * slide. The constructor requires a PresentationLoader parent and collects declarations into
 * Resolver from stylesheet blocks matched by the element's classes and from its inline style
 * attribute. The element's classes decide whether the current slide, its layout slide or that
 * layout's master is the target. ApplyBackground checks the target's shape collection, fills the
 * target's background from this shape, and then creates and renders a shape for each element
 * child.
 */
using System;

abstract class LayoutSlideFormat : ShapeBase2
{
    protected LayoutSlideFormat(ShapeBase2 parent, NodeWrapper node) : base(parent, node)
    {
        // GetSlide depends on this, because it reads the current slide from the parent cast to
        // PresentationLoader.
        if (!((object)parent is PresentationLoader))
        {
            throw new ArgumentException(StringResolver.Resolve(-1069179692), StringResolver.Resolve(-1069179743));
        }
        Resolver = CollectDeclarations(this);
    }

    public PresentationContext GetBackgroundKind() => DetermineBackgroundKind(GetShape());

    /// <summary>
    /// A kind with value zero selects the master of the current slide's layout, Layout selects the
    /// layout slide, and any other kind selects the current slide.
    /// </summary>
    internal Aspose.Slides.IBaseSlide GetBackgroundSlide()
    {
        PresentationContext kind = GetBackgroundKind();
        if (kind != 0)
        {
            if (kind == PresentationContext.Layout)
            {
                return GetSlide().LayoutSlide;
            }
        }
        else
        {
            return GetSlide().LayoutSlide.MasterSlide;
        }
        return GetSlide();
    }

    internal Aspose.Slides.IShapeCollection GetShapes() => GetBackgroundSlide().Shapes;

    private Aspose.Slides.ISlide GetSlide()
    {
        PresentationLoader loader = this.GetParent() as PresentationLoader;
        if (loader != null)
        {
            return loader.GetCurrentSlide();
        }
        return null;
    }

    /// <summary>
    /// The first class wins: an element with both classes counts as Master. An element without the
    /// second class counts as Slide.
    /// </summary>
    internal static PresentationContext DetermineBackgroundKind(Element3 element)
    {
        if (element.GetAttributes().GetClassSet().Contains(StringResolver.Resolve(-1069179714)))
        {
            return PresentationContext.Master;
        }
        if (!element.GetAttributes().GetClassSet().Contains(StringResolver.Resolve(-1069179837)))
        {
            return PresentationContext.Slide;
        }
        return PresentationContext.Layout;
    }

    /// <summary>
    /// Returns an empty resolver when there is no shape element. For each class it looks up a
    /// stylesheet block by the string form of an IdSelector built from the class name, and adds the
    /// contents of each block found in class order. The inline style declarations are added last.
    /// </summary>
    private static Resolver CollectDeclarations(ShapeBase2 shape)
    {
        Resolver resolver = new Resolver();
        if (shape.GetShape() == null)
        {
            return resolver;
        }
        CssStylesheet stylesheet = shape.GetStylesheet();
        CssClassList classes = shape.GetShape().GetAttributes().GetClassSet().GetEntry();
        StyleBlock block;
        DeclarationBlock inlineStyle;
        IdSelector selector;
        if (classes != null)
        {
            foreach(string className in classes)
            {
                selector = new IdSelector(className);
                if (stylesheet != null)
                {
                    block = stylesheet[selector.ToString(), false];
                    if (block != null)
                    {
                        resolver.AddItem(block.GetContents());
                    }
                }
            }
        }
        inlineStyle = (DeclarationBlock)(object)shape.GetShape().GetAttributes().GetParsedAttribute(StringResolver.Resolve(-1069087677));
        if (inlineStyle != null)
        {
            resolver.AddItem(inlineStyle.Declarations());
        }
        return resolver;
    }

    /// <summary>
    /// NotDefined and NoFill leave the background as it is. Any other fill sets the background to
    /// OwnBackground before the fill is copied, so the slide uses its own background instead of the
    /// one it inherits.
    /// </summary>
    private static void ApplyBackgroundFill(Aspose.Slides.IBackground background, ShapeBase2 shape)
    {
        Aspose.Slides.FillType fillType = shape.GetFillType();
        if (fillType == Aspose.Slides.FillType.NotDefined || fillType == Aspose.Slides.FillType.NoFill)
        {
            return;
        }
        background.Type = Aspose.Slides.BackgroundType.OwnBackground;
        FillApplier.ApplyFill(background.FillFormat, shape);
    }

    /// <summary>
    /// Throws ArgumentNullException when the target slide's shape collection is null.
    /// </summary>
    protected void ValidateShapes()
    {
        if (ValueValidator2.IsNull(GetShapes()))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069179824), string.Format(StringResolver.Resolve(-1069179805), StringResolver.Resolve(-1069179860), StringResolver.Resolve(-1069179855)));
        }
    }

    /// <summary>
    /// Searches only the current slide's layout slide and returns the first shape whose placeholder
    /// type matches, or null when none matches.
    /// </summary>
    internal Aspose.Slides.IShape FindPlaceholder(Aspose.Slides.PlaceholderType placeholderType)
    {
        Aspose.Slides.ISlide slide = GetSlide();
        Aspose.Slides.IShapeCollection shapeCollection = slide.LayoutSlide.Shapes;
        foreach (Aspose.Slides.IShape shape in shapeCollection.ToArray())
        {
            if (shape.Placeholder != null)
            {
                Aspose.Slides.PlaceholderType type = shape.Placeholder.Type;
                if (type == placeholderType)
                {
                    return shape;
                }
            }
        }
        return null;
    }

    public void ApplyBackground()
    {
        // Checked first, so a missing shape collection stops the call before the background is
        // changed.
        ValidateShapes();
        Aspose.Slides.IBaseSlide baseSlide = GetBackgroundSlide();
        Aspose.Slides.IBackground background = baseSlide.Background;
        ShapeBase2 shape = this;

        ApplyBackgroundFill(background, shape);

        // The walk steps from each child to its next element sibling, so every element child is
        // created.
        Element3 child = GetShape().FirstElementChild() as Element3;
        while (child != null)
        {
            // Each child gets a shape built by the factory for this wrapper and is rendered with
            // no extra arguments.
            ShapeFactoryBase.CreateShape(shape, child).Render(null, null);
            child = child.NextHtmlNode as Element3;
        }
    }
}
