/*
 * Base for slide shape wrappers built from tagged markup elements. The constructor reads the
 * primary and secondary placeholder values from the element and finds the layout format, reaching
 * through a smart-art parent when there is one. It then builds the style resolver that later
 * supplies geometry. CreateShape picks the concrete wrapper class from the element's kind string.
 * The static helpers then create, clone or update the actual slide shape: each reads size,
 * position and rotation from the resolver's format and uses the secondary placeholder value as the
 * shape name.
 */
using Aspose.Slides;
using Aspose.Slides.SmartArt;

abstract class ShapeFactoryBase : PlaceholderShapeBase
{
    private readonly LayoutSlideFormat layoutFormat;

    protected ShapeFactoryBase(ShapeBase2 parentGroup, NodeWrapper tag) : base(parentGroup, tag)
    {
        // The primary placeholder found here decides whether AddClonedShape and
        // UpdateGeometryShape do anything, because both return null without it.
        this.SetPrimaryPlaceholder(CssSpecialValue.Initial.FindIn(GetShape()));
        SetSecondaryPlaceholder(CssSpecialValue.Inherit.FindIn(GetShape()));

        // Inside smart art, the direct parent is the styler, so the layout format is taken from
        // the styler's own parent. Otherwise the parent is cast directly, and the result is null
        // if it is not a layout format.
        layoutFormat = parentGroup is SmartArtStyler ? parentGroup.GetParent() as LayoutSlideFormat :
                                                       parentGroup as LayoutSlideFormat;
        // The resolver is built last, after the placeholders and the layout format have been set
        // on this instance.
        Resolver = BuildStyleList(this);
    }

    /// <summary>
    /// Gets the shape type of shape.
    /// </summary>
    internal ShapeType GetShapeType()
    {
        INamedValue type = CssSpecialValue.Auto.FindIn(GetShape());

        // A missing value or a non-integer value both give -1 cast to the shape type.
        int result = -1;
        if (type == null)
        { return (ShapeType)result; }

        if (!int.TryParse(type.GetValue(), out result))
        { result = -1; }

        return (ShapeType)result;
    }

    /// <summary>
    /// Gets the type of the smart art layout.
    /// </summary>
    /// <returns>SmartArtLayoutType.</returns>
    internal SmartArtLayoutType GetSmartArtLayout()
    {
        INamedValue type = KeywordValue2.Secondary.FindIn(GetShape());

        if (type == null)
        { return SmartArtLayoutType.Custom; }

        // A missing value gives Custom. A value that is present but does not parse leaves 0 from
        // TryParse, which is then cast.
        int value;
        int.TryParse(type.GetValue(), out value);

        return (SmartArtLayoutType)value;
    }

    /// <summary>
    /// Gets the type of the smart art color.
    /// </summary>
    /// <returns>SmartArtColorType.</returns>
    internal SmartArtColorType GetSmartArtColor()
    {
        INamedValue type = KeywordValue2.Tertiary.FindIn(GetShape());

        if (type == null)
        { return SmartArtColorType.ColoredFillAccent1; }

        // Same scheme as the layout getter: a missing value gives ColoredFillAccent1, and an
        // unparsable value becomes 0.
        int value;
        int.TryParse(type.GetValue(), out value);

        return (SmartArtColorType)value;
    }

    /// <summary>
    /// Gets the type of the smart art quick style.
    /// </summary>
    /// <returns>SmartArtQuickStyleType.</returns>
    internal SmartArtQuickStyleType GetSmartArtQuickStyle()
    {
        INamedValue type = KeywordValue2.Primary.FindIn(GetShape());

        if (type == null)
        { return SmartArtQuickStyleType.Simple; }

        // A missing value gives Simple, and an unparsable value becomes 0.
        int value;
        int.TryParse(type.GetValue(), out value);

        return (SmartArtQuickStyleType)value;
    }

    internal virtual IShapeCollection GetShapes()
    {
        // Shapes inside a group go into the group's collection, and all others go into the layout
        // format's collection.
        GroupShapeWrapper level = GetParent() as GroupShapeWrapper;
        if (level == null)
        { return layoutFormat.GetShapes(); }

        return level.GetShapes();
    }

    /// <summary>
    /// Creates the shape.
    /// </summary>
    /// <param name="parentElement">The parent element.</param>
    /// <param name="tag">The tag.</param>
    /// <returns>The new shape.</returns>
    internal static ISlideTextBinder CreateShape(ShapeBase2 parentElement, Element3 tag)
    {
        // A missing kind, a recognised kind and an unknown kind all map to a wrapper, with
        // DefaultShape used both for the first matched kind and as the fallback.
        PlatformKind shapeTag = PlatformKind.FindMatching(tag);
        if (shapeTag == null)
        {
            return new DefaultShape(parentElement, tag);
        }
        string shapeKind = shapeTag.GetValue();
        if (shapeKind == StringResolver.Resolve(-1069100793))
        {
            return new DefaultShape(parentElement, tag);
        }
        if (shapeKind == StringResolver.Resolve(-1069100777))
        {
            return new SlideComponentWrapper(parentElement, tag);
        }
        if (shapeKind == StringResolver.Resolve(-1069100761))
        {
            return new GroupShapeWrapper(parentElement, tag);
        }
        if (shapeKind == StringResolver.Resolve(-1069100804))
        {
            return new SmartArtNodeShape(parentElement, tag);
        }
        if (shapeKind == StringResolver.Resolve(-1069100837))
        {
            return new SmartArtStyler(parentElement, tag);
        }
        if (shapeKind == StringResolver.Resolve(-1069100746))
        {
            return new ImagePartRenderer(parentElement, tag);
        }
        if (shapeKind == StringResolver.Resolve(-1069100907))
        {
            return new TableBuilder(parentElement, tag);
        }
        return new DefaultShape(parentElement, tag);
    }

    /// <summary>
    /// Clones the layout placeholder shape onto the shape collection.
    /// </summary>
    /// <param name="pptElement">The PPT element.</param>
    /// <returns>The cloned shape or <c>null</c>.</returns>
    internal static IShape AddClonedShape(ShapeFactoryBase pptElement)
    {
        // Cloning needs both a primary placeholder on this element and a matching placeholder on
        // the layout.
        if (!pptElement.HasPrimaryPlaceholder())
        { return null; }

        IShape baseShape = pptElement.GetPlaceholder(pptElement.GetPlaceholderType());
        if (baseShape == null)
        {
            return null;
        }

        IShape clonedShape = pptElement.GetShapes().AddClone(baseShape);

        // Geometry maps as follows: width to Width, height from Thickness, Y from Indent and X
        // from Spacing.
        ShapeTextFormat size = pptElement.Resolver.Format.ReadAll();
        clonedShape.Width = size.Width();
        clonedShape.Height = size.Thickness();
        clonedShape.Y = size.Indent();
        clonedShape.X = size.Spacing();
        clonedShape.Rotation = size.Rotation();
        return clonedShape;
    }

    /// <summary>
    /// Updates the geometry shape.
    /// </summary>
    /// <typeparam name="T">Type of the shape.</typeparam>
    /// <param name="pptElement">The PPT element.</param>
    /// <returns>T.</returns>
    internal static T UpdateGeometryShape<T>(ShapeFactoryBase pptElement) where T : class, IGeometryShape
    {
        if (!pptElement.HasPrimaryPlaceholder())
        { return null; }

        ShapeTextFormat size = pptElement.Resolver.Format.ReadAll();
        if (size == null)
        {
            return null;
        }

        // Only the first shape of type T whose placeholder type equals this element's placeholder
        // type is updated and returned. If there is none, the result is null.
        foreach (IShape shape in pptElement.GetShapes())
        {
            T geometryShape = shape as T;
            if (geometryShape != null && geometryShape.Placeholder != null && geometryShape.Placeholder.Type == pptElement.GetPlaceholderType())
            {
                geometryShape.Width = size.Width();
                geometryShape.Height = size.Thickness();
                geometryShape.Y = size.Indent();
                geometryShape.X = size.Spacing();
                geometryShape.Rotation = size.Rotation();
                // The name is replaced only when a secondary placeholder value exists.
                if (pptElement.GetSecondaryPlaceholder() != null)
                {
                    geometryShape.Name = pptElement.GetSecondaryPlaceholder().GetValue();
                }
                // The shape type is written as well, so a missing or unparsable type value sets
                // -1.
                geometryShape.ShapeType = pptElement.GetShapeType();
                return geometryShape;
            }
        }
        return null;
    }

    /// <summary>
    /// Gets the new shape.
    /// </summary>
    /// <param name="pptElement">The PPT element.</param>
    /// <returns>New shape.</returns>
    protected static IShape AddAutoShape(ShapeFactoryBase pptElement)
    {
        // Equivalent to creating the shape with no image.
        return GetNewShapeWithImage(pptElement, null);
    }

    /// <summary>
    /// Gets the new shape.
    /// </summary>
    /// <param name="pptElement">The PPT element.</param>
    /// <param name="image">The image.</param>
    /// <returns>IShape.</returns>
    protected static IShape AddShapeWithImage(ShapeFactoryBase pptElement, IPPImage image)
    {
        // A null image falls back to the auto-shape path, which reaches the same builder with
        // null.
        if (image != null)
        {
            return GetNewShapeWithImage(pptElement, image);
        }

        return AddAutoShape(pptElement);
    }

    private static IShape GetNewShapeWithImage(ShapeFactoryBase pptElement, IPPImage image)
    {
        // The format itself is used here, not the ReadAll result, and a null format means no shape
        // is created.
        ShapeTextFormat size = pptElement.Resolver.Format;
        if (size == null)
        {
            return null;
        }

        PlatformKind elementType = PlatformKind.FindMatching(pptElement.GetShape());
        // ReadAll is called on the format for every kind except Variant3.
        if (elementType == null || !elementType.Equals(PlatformKind.Variant3))
        {
            size.ReadAll();
        }

        IShape shape;
        IShapeCollection shapes = pptElement.GetShapes();
        // The insertion index comes from the format and is capped at the collection count. For
        // example, 7 with 3 shapes becomes 3, so the shape is inserted at the end.
        int index = size.ColumnCount();
        if (index >= shapes.Count)
        {
            index = shapes.Count;
        }

        string elementName = elementType == null ? null : elementType.GetValue();
        // The kind strings match those used in CreateShape. Smart art is added at the end, not at
        // the computed index.
        if (elementName == StringResolver.Resolve(-1069100837))
        {
            shape = shapes.AddSmartArt(size.Spacing(), size.Indent(), size.Width(), size.Thickness(), pptElement.GetSmartArtLayout());
        }
        else if (elementName == StringResolver.Resolve(-1069100793))
        {
            shape = shapes.InsertAutoShape(index, pptElement.GetShapeType(), size.Spacing(), size.Indent(), size.Width(), size.Thickness());
        }
        else if (elementName == StringResolver.Resolve(-1069100777))
        {
            shape = shapes.InsertConnector(index, pptElement.GetShapeType(), size.Spacing(), size.Indent(), size.Width(), size.Thickness());
        }
        else if (elementName == StringResolver.Resolve(-1069100761))
        {
            shape = shapes.InsertGroupShape(index);
        }
        else if (elementName == StringResolver.Resolve(-1069100746))
        {
            shape = shapes.InsertPictureFrame(index, pptElement.GetShapeType(), size.Spacing(), size.Indent(), size.Width(), size.Thickness(), image);
        }
        else if (elementName == StringResolver.Resolve(-1069100907))
        {
            // The table kind is delegated to the wrapper itself, which assumes this element is the
            // table builder created for that kind.
            shape = ((TableBuilder)pptElement).AddToSlide(size);
        }
        else
        {
            // Kinds without a branch here, including the smart-art node kind, become auto shapes.
            shape = shapes.InsertAutoShape(index, pptElement.GetShapeType(), size.Spacing(), size.Indent(), size.Width(), size.Thickness());
        }
        // Rotation and name are applied to every shape created by the branches above.
        shape.Rotation = size.Rotation();
        if (pptElement.GetSecondaryPlaceholder() != null)
        {
            shape.Name = pptElement.GetSecondaryPlaceholder().GetValue();
        }
        return shape;
    }

    /// <summary>
    /// Placeholder lookup always goes to the layout format set in the constructor, even for shapes
    /// inside a group.
    /// </summary>
    internal IShape GetPlaceholder(PlaceholderType placeholderType)
    {
        return layoutFormat.FindPlaceholder(placeholderType);
    }
}
