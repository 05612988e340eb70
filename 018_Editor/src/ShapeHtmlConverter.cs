/*
 * Turns document shapes into HTML elements with CSS declarations. GetConversionMode sorts each
 * shape into a ShapeKind, and CreateNode acts on that kind: horizontal rules become styled blocks,
 * group shapes are rendered to PNG, OLE shapes are passed to OleControlConverter, image-like
 * shapes go through CreateSpanForShape, and shapes with child nodes become fragments or structured
 * tags. CreateNode returns the node to convert next, because the image and group paths also
 * consume following sibling shapes of the same kind. Floating shapes (square, tight or through
 * wrap) are positioned by ProcessShape and collected in SortedDictionary instances ordered by
 * BoundsComparer, so they are emitted from left to right. Image resources are named by
 * BuildShapeNodeName, which falls back to NameGenerator.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ZenbeMex;
using ZenbeMex.Drawing;
using ZenbeMex.Markup;
using ZenbeMex.Rendering;
using ZenbeMex.Saving;
using ImageType = GalnoRas.Editor.HtmlCss.Resources.Images.ImageType;
using RasterImageResourceBase = GalnoRas.Editor.HtmlCss.Resources.Images.Raster.RasterImageResourceBase;
using TiffImage = GalnoRas.Editor.HtmlCss.Resources.Images.Raster.TiffImage;
using SvgImage = GalnoRas.Editor.HtmlCss.Resources.Images.Vector.SvgImage;
using static GalnoRas.Editor.HtmlCss.Constants.Urls.Schemes;
using GalnoRas.Editor;
using GalnoRas.Editor.HtmlCss;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using GalnoRas.Editor.HtmlCss.Elements.Html;
using GalnoRas.Editor.HtmlCss.Elements.Html.Attributes;
using GalnoRas.Editor.HtmlCss.Resources.Images;
using static GalnoRas.Editor.Constants.Common;

/// <summary>
/// Creates HTML elements that represent specified shapes.
/// </summary>
internal static partial class ShapeHtmlConverter
{
    #region Static Methods

    /// <summary>
    /// Gets the kind of conversion that is used to convert specified shape to HTML.
    /// </summary>
    /// <param name="shape">A shape.</param>
    private static ShapeKind GetConversionMode(ShapeBase shape)
    {
        // Group shapes are classified before the cast on the next line, which needs every other
        // ShapeBase to be a Shape.
        if (shape is GroupShape)
        {
            return ShapeKind.TopLevelGroupShape;
        }

        Shape s = (Shape) shape;
        // A horizontal rule takes priority over every image and OLE check that follows.
        if (shape.IsHorizontalRule)
        {
            return ShapeKind.HorizontalRule;
        }

        // Every condition must hold: both HasImage flags set, non-empty bytes, a type other than
        // NoImage, and positive pixel height and width. A shape with bytes but a height of 0
        // pixels is not treated as an image.
        bool hasImage = s.HasImage &&
                        s.ImageData != null && s.ImageData.HasImage &&
                        !CollectionHelpers.IsEmpty(s.ImageData.ImageBytes) &&
                        s.ImageData.ImageType != ZenbeMex.Drawing.ImageType.NoImage &&
                        s.ImageData.ImageSize.HeightPixels > 0 &&
                        s.ImageData.ImageSize.WidthPixels > 0;
        // Bytes of Unknown type count as an image only if they validate as TIFF. If they fail,
        // hasImage becomes false even though the bytes are present.
        if (hasImage && s.ImageData.ImageType == ZenbeMex.Drawing.ImageType.Unknown)
        {
            using (MemoryStream ms = new MemoryStream(s.ImageData.ImageBytes))
            {
                ms.Position = 0;
                hasImage = TiffImage.IsValid(ms);
            }
        }

        // Flags a control only when its OLE format is present.
        bool isOleControl = s.ShapeType == ShapeType.OleControl &&
                            s.OleFormat != null;
        // A content strip is an OLE object whose ProgId equals ContentStripProgId and whose
        // package has both names set, with a display name that ends in DocPackageFileExtension,
        // ignoring case. It needs ShapeType.OleObject while isOleControl needs
        // ShapeType.OleControl, so at most one of the two flags can be true.
        bool isContentStrip = s.ShapeType == ShapeType.OleObject &&
                              s.OleFormat != null &&
                              s.OleFormat.ProgId == ContentStripProgId &&
                              s.OleFormat.OlePackage != null &&
                              s.OleFormat.OlePackage.DisplayName != null &&
                              s.OleFormat.OlePackage.FileName != null &&
                              s.OleFormat.OlePackage.DisplayName.EndsWith(DocPackageFileExtension,
                                                                          StringComparison.OrdinalIgnoreCase);

        // This is stricter than !hasImage. Bytes of Unknown type that fail the TIFF check make
        // both flags false, and such a shape drops through to ShapeKind.Unknown.
        bool noImageData = !s.HasImage &&
                           s.ImageData != null &&
                           !s.ImageData.HasImage &&
                           CollectionHelpers.IsEmpty(s.ImageData.ImageBytes) &&
                           s.ImageData.ImageType == ZenbeMex.Drawing.ImageType.Unknown &&
                           s.ImageData.ImageSize.HeightPixels == 0 &&
                           s.ImageData.ImageSize.WidthPixels == 0;
        // An empty shape has no image, no image data and no child nodes.
        if (!hasImage && noImageData && !s.HasChildNodes)
        {
            return ShapeKind.EmptyShape;
        }

        // The three image kinds below all need a shape with no child nodes. The OLE flags then
        // pick between a plain image, a control and a content strip.
        if (hasImage && !noImageData && !s.HasChildNodes && !isOleControl && !isContentStrip)
        {
            return ShapeKind.ImageShape;
        }

        if (hasImage && !noImageData && !s.HasChildNodes && isOleControl)
        {
            return ShapeKind.OleControl;
        }

        if (hasImage && !noImageData && !s.HasChildNodes && !isOleControl && isContentStrip)
        {
            return ShapeKind.ContentStrip;
        }
        
        // Any shape with children whose first child is not a structured document tag is grouped,
        // whatever its ShapeType.
        if (!hasImage && noImageData && s.HasChildNodes && s.FirstChild.NodeType != NodeType.StructuredDocumentTag)
        {
            return ShapeKind.ImageShapeGroup;
        }
        
        // A single structured-tag child is embedded only in a TextBox or Rectangle. The same child
        // in any other shape type matches nothing here and ends as Unknown.
        if (!hasImage && noImageData && s.HasChildNodes &&
            s.Count == 1 && s.FirstChild.NodeType == NodeType.StructuredDocumentTag &&
            (s.ShapeType == ShapeType.TextBox || s.ShapeType == ShapeType.Rectangle))
        {
            return ShapeKind.EmbeddedGroupShape;
        }
        
        // A structured tag as the first child of more than one child goes back to the grouping
        // path.
        if (!hasImage && noImageData && s.HasChildNodes &&
            s.FirstChild.NodeType == NodeType.StructuredDocumentTag && s.Count > 1)
        {
            return ShapeKind.ImageShapeGroup;
        }

        // Reached for combinations not matched above, such as image data that is present but
        // invalid.
        return ShapeKind.Unknown;
    }

    /// <summary>
    /// Creates HTML node that represents specified <paramref name="shape"/>.
    /// </summary>
    /// <param name="shape">Shape to convert to HTML node.</param>
    /// <param name="elementCollection">HTML element to which the new node is added.</param>
    /// <param name="context">Stylesheet used during conversion.</param>
    /// <returns>
    /// <see cref="Node"/> representing next node after cast shape to node.
    /// If shape was a part of group of floating shapes, then this is a shape after
    /// the group. Otherwise this is a <see cref="Node.NextSibling">shape's next sibling</see>.
    /// </returns>
    internal static Node CreateNode(ShapeBase shape, Element3 elementCollection, CssStylesheet context)
    {
        // All three arguments are checked before any output is written.
        if (shape == null)
        {
            throw new ArgumentNullException(nameof(shape));
        }

        if (elementCollection == null)
        {
            throw new ArgumentNullException(nameof(elementCollection));
        }

        if (context == null)
        {
            throw new ArgumentNullException(nameof(context));
        }

        // For revision shapes, all output goes into the element returned by
        // RevisionAnnotationBuilder instead of directly into elementCollection.
        Element3 destination = elementCollection;
        if (shape.IsDeleteRevision || shape.IsInsertRevision)
        {
            destination = RevisionAnnotationBuilder.BuildRevisionAnnotation(shape, elementCollection, context);
        }

        Node result = null;

        // A group shape yields a null s. Only the group branch works with it, and that branch
        // reads the shape through groupShape instead.
        ShapeKind type = GetConversionMode(shape);
        Shape s = shape as Shape;
        
        if (type == ShapeKind.HorizontalRule)
        {
            // When the shape is not a Shape, nothing is emitted and conversion moves on to the
            // next sibling.
            if (s == null)
            {
                return shape.NextSibling;
            }

            // A GenericBlockElement is prepended to the destination, and the rule's format is
            // written into its style declarations.
            DeclarationCollection declarations = StyleEntries.GetOrCreateEntries(
                destination.PrependElement(new GenericBlockElement()), null, context);

            HorizontalRuleFormat horizontalRuleFormat = s.HorizontalRuleFormat;

            // Left alignment adds an automatic right margin and Right alignment an automatic left
            // margin. Center and any other value add neither.
            switch (horizontalRuleFormat.Alignment)
            {
                case HorizontalRuleAlignment.Left:
                    declarations.Add(MarginRightValue.Auto);
                    break;
                case HorizontalRuleAlignment.Right:
                    declarations.Add(MarginLeft.Auto);
                    break;
            }

            // The width is a percentage of the container, the height is in points, and the rule
            // color becomes the background color.
            declarations.Add(CssWidth.FromLength(
                Length.FromValueWithUnit(horizontalRuleFormat.WidthPercent, Length.Unit.Percent)));
            declarations.Add(Height.FromLength(
                Length.FromValueWithUnit(horizontalRuleFormat.Height, Length.Unit.Point)));
            declarations.Add(BackgroundColorValue.FromColor(PackedColor.FromColor(horizontalRuleFormat.Color)));

            // The rule consumes only itself and returns at once, without reaching the common
            // return at the end.
            return shape.NextSibling;
        }

        if (type == ShapeKind.TopLevelGroupShape)
        {
            GroupShape groupShape = (GroupShape) shape;
            // The whole group is rendered as one PNG with transparent paper, so its child shapes
            // are not converted separately.
            ShapeRenderer renderer = groupShape.GetShapeRenderer();

            ImageSaveOptions options = new ImageSaveOptions(SaveFormat.Png);
            options.PaperColor = Color.Transparent;

            MemoryStream ms = new MemoryStream();
            renderer.Save(ms, options);
            ms.Position = 0;

            // The resource name comes from the group and from the document of elementCollection,
            // not from the revision destination.
            RasterImageResourceBase resource = (RasterImageResourceBase)ImageLoader.LoadImage(ms,
                BuildShapeNodeName(groupShape, ((NodeWrapper)elementCollection).As()), ImageType.Png, true);

            // Pixel size at scale 1 and 96 dpi. CreateImageElement sets it as the image's height
            // and width.
            Size imageSize = renderer.GetSizeInPixels(1, 96);
            DeclarationCollection declarations = StyleEntries.GetOrCreateEntries(
                CreateImageElement(resource, destination, imageSize.Height, imageSize.Width, false, context),
                null, context);
            // Adds the wrap type, position and relative position entries that describe the shape.
            AddShapeAttributes(groupShape, declarations);

            // Side distances become margins only when they are non-zero.
            if (MathHelper.IsNotZero(groupShape.DistanceLeft))
            {
                declarations.Add(MarginLeft.FromLength(Length.FromValueWithUnit(
                    groupShape.DistanceLeft, Length.Unit.Point)));
            }

            if (MathHelper.IsNotZero(groupShape.DistanceRight))
            {
                declarations.Add(MarginRightValue.FromLength(Length.FromValueWithUnit(
                    groupShape.DistanceRight, Length.Unit.Point)));
            }
            
            // For floating groups, the right edge of the bounds is compared with the width of the
            // text area. Example: page 612 minus margins 72 and 72 gives 468, and X 300 plus width
            // 160 gives 460. The gap of 8 is below 30, so PrimitiveKind.Level2 is added. A group
            // at X 0 with width 200 leaves a gap of 268 and gets Level1.
            if (groupShape.WrapType == WrapType.Square || groupShape.WrapType == WrapType.Tight ||
                  groupShape.WrapType == WrapType.Through)
            {
                double pageWidth = groupShape.ParentParagraph.ParentSection.PageSetup.PageWidth -
                    groupShape.ParentParagraph.ParentSection.PageSetup.LeftMargin -
                    groupShape.ParentParagraph.ParentSection.PageSetup.RightMargin;
                RectangleF bounds = groupShape.BoundsInPoints;
                double shapeWidth = bounds.X + bounds.Width;
                if (Math.Abs(pageWidth - shapeWidth) < 30)
                {
                    declarations.Add(PrimitiveKind.Level2);
                }
                else
                {
                    declarations.Add(PrimitiveKind.Level1);
                }
            }                

            // A group consumes only itself.
            result = groupShape.NextSibling;
        }
        else if (type == ShapeKind.OleControl)
        {
            // A true result means the converter produced the output for the control. Otherwise the
            // shape falls back to an image.
            if (OleControlConverter.ConvertOleControl(s.OleFormat, destination))
            {
                result = s.NextSibling;
            }
            else
            {
                result = CreateSpanForShape(s, destination, context, false);
            }
        }
        else if (type == ShapeKind.ContentStrip)
        {
            // The image is emitted first, then OleControlConverter.InsertMp3Audio adds its output
            // to the same destination.
            result = CreateSpanForShape(s, destination, context, false);
            OleControlConverter.InsertMp3Audio(s.OleFormat, destination);
        }
        else if (type == ShapeKind.ImageShape)
        {
            // Like the empty-shape and fallback branches, this goes through CreateSpanForShape,
            // which may also consume following ImageShape siblings and returns the node after
            // them.
            result = CreateSpanForShape(s, destination, context, false);
        }
        else if (type == ShapeKind.EmptyShape)
        {
            result = CreateSpanForShape(s, destination, context, false);
        }
        else if (type == ShapeKind.ImageShapeGroup)
        {
            // Find all subsequent shapes that contain nodes and may be grouped together
            SortedDictionary<RectangleF, Shape> sortedNodeBlocks = 
                new SortedDictionary<RectangleF, Shape>(new BoundsComparer());
            // functionNodeBlocks keeps document order, while sortedNodeBlocks orders the same
            // shapes by their left edge.
            List<Shape> functionNodeBlocks = new List<Shape>();
            Shape nextShape = s;
            // Collects the run of consecutive sibling shapes classified as ImageShapeGroup. The
            // loop stops at a sibling that is not a Shape or has another kind, and result then
            // holds that sibling.
            do
            {
                // BoundsComparer never reports two keys as equal, so shapes with identical bounds
                // do not make Add throw.
                sortedNodeBlocks.Add(nextShape.BoundsInPoints, nextShape);
                functionNodeBlocks.Add(nextShape);
                result = nextShape.NextSibling;
                Shape sibling = result as Shape;
                if (sibling == null)
                {
                    break;
                }

                nextShape = sibling;
            } while (GetConversionMode(nextShape) == ShapeKind.ImageShapeGroup);

            // prevRight holds the right edge of the previous block in left-to-right order, so each
            // left margin is the horizontal gap from that block.
            float prevRight = 0;
            foreach (KeyValuePair<RectangleF, Shape> pair in sortedNodeBlocks)
            {
                // Each shape gets its own FragmentElement, and its child nodes are converted into
                // it by NodeCollectionProcessor.
                FragmentElement fragment = destination.PrependElement(new FragmentElement());
                NodeCollectionProcessor.ProcessNodes(pair.Value.ChildNodes, fragment, context);
                DeclarationCollection declarations = StyleEntries.GetOrCreateEntries(fragment, null, context);
                declarations.Add(DisplayValue.Top);

                // A background is added only for a filled shape with a non-empty color that is not
                // fully transparent and not white. White fills produce no background.
                if (pair.Value.Filled && !pair.Value.FillColor.IsEmpty && pair.Value.FillColor.A != 0 &&
                    pair.Value.FillColor.ToArgb() != Color.White.ToArgb())
                {
                    declarations.Add(BackgroundColorValue.FromColor(PackedColor.FromColor(pair.Value.FillColor)));
                }

                // A zero width or height is left out instead of being written as 0pt.
                if (MathHelper.IsNotZero(pair.Value.BoundsInPoints.Width))
                {
                    declarations.Add(CssWidth.FromLength(Length.FromValueWithUnit(
                        pair.Value.BoundsInPoints.Width, Length.Unit.Point)));
                }

                if (MathHelper.IsNotZero(pair.Value.BoundsInPoints.Height))
                {
                    declarations.Add(Height.FromLength(Length.FromValueWithUnit(
                        pair.Value.BoundsInPoints.Height, Length.Unit.Point)));
                }

                // The top margin is the shape's top in points.
                declarations.Add(MarginTop.FromLength(Length.FromValueWithUnit(pair.Key.Top, Length.Unit.Point)));

                // Example: blocks spanning 10–110 and 150–250 get left margins of 10 and 150 − 110
                // = 40. An overlapping block would give a negative gap, which is clamped to 0. The
                // shape's DistanceLeft is added after that.
                float left = pair.Key.Left - prevRight;
                prevRight = pair.Key.Right;
                if (left < 0)
                {
                    left = 0;
                }

                left += (float)pair.Value.DistanceLeft;
                declarations.Add(MarginLeft.FromLength(Length.FromValueWithUnit(
                    left
                  , Length.Unit.Point)));
                // A z-index, from ZOrder cast to short, is written only for top-level shapes.
                if (pair.Value.IsTopLevel)
                {
                    declarations.Add(ZIndex.FromNumber((short)pair.Value.ZOrder));
                }

                declarations.Add(MarginRightValue.Auto);

                // Only a TextBox or Rectangle with an active stroke and a text box gets a border:
                // solid, with the stroke weight in points and the stroke color.
                if (pair.Value.ShapeType == ShapeType.TextBox || pair.Value.ShapeType == ShapeType.Rectangle)
                {
                    if (pair.Value.Stroke != null && pair.Value.Stroke.On && pair.Value.TextBox != null)
                    {
                        declarations.Add(new BorderValue(
                        BorderStyle.FromStyle(BorderStyle2.Solid),
                        BorderWidth.FromLength(
                        Length.FromValueWithUnit(pair.Value.Stroke.Weight, Length.Unit.Point)),
                        BorderColor.FromColorValue(PackedColor.FromColor(pair.Value.Stroke.Color))));
                    }
                }
            }

            // After all fragments exist, Contains2 is called once with ClearValue.Left on the
            // destination's declarations.
            StyleEntries.GetOrCreateEntries(destination, null, context).Contains2(ClearValue.Left);

            // The returned node is the sibling after the last collected shape in document order.
            Node functionlast = functionNodeBlocks[functionNodeBlocks.Count - 1].NextSibling;
            if (result != functionlast)
            {
                result = functionlast;
            }
        }
        else if (type == ShapeKind.EmbeddedGroupShape)
        {
            // The structured tag is the only child in this kind, and the node returned by its
            // converter becomes the result.
            result = StructuredTagConverter.ConvertTag((StructuredDocumentTag)s.FirstChild, destination, context);
            DeclarationCollection declarations = StyleEntries.GetOrCreateEntries(
                destination.AllowsChildren().As<HtmlNode>(), null, context);

            WrapType wrapType = s.WrapType;
            // ProcessShape throws for other wrap types, so only floating shapes receive its
            // positioning.
            if (wrapType == WrapType.Square || wrapType == WrapType.Tight || wrapType == WrapType.Through)
            {
                ProcessShape(s, declarations);
            }

            // The same fill rule as the grouped fragments: white or transparent fills are skipped.
            if (s.Filled && !s.FillColor.IsEmpty && s.FillColor.A != 0 &&
                s.FillColor.ToArgb() != Color.White.ToArgb())
            {
                declarations.Add(BackgroundColorValue.FromColor(PackedColor.FromColor(s.FillColor)));
            }

            // Unlike the grouped fragments, width and height are written even when they are zero.
            declarations.Add(CssWidth.FromLength(Length.FromValueWithUnit(s.BoundsInPoints.Width, Length.Unit.Point)));
            declarations.Add(Height.FromLength(Length.FromValueWithUnit(s.BoundsInPoints.Height, Length.Unit.Point)));
        }
        else if (type == ShapeKind.Unknown)
        {
            // Only the Unknown kind allows a linked source or vector image through
            // CreateShapeHtmlImageElement.
            result = CreateSpanForShape(s, destination, context, true);
        }

        return result;
    }

    /// <summary>
    /// Processes shape wrap mode and position.
    /// </summary>
    /// <remarks>Should be used only for shapes with square, tight or through wrap types.</remarks>
    /// <exception cref="ArgumentException">If wrap mode of specified <paramref name="shape"/> is not square, not tight and not through.</exception>
    private static void ProcessShape(ShapeBase shape, DeclarationCollection declarations)
    {
        // Precondition: only square, tight or through wraps are accepted. Any other wrap type
        // throws ArgumentException.
        if (shape.WrapType != WrapType.Square && shape.WrapType != WrapType.Tight && shape.WrapType != WrapType.Through)
        {
            throw new ArgumentException(Resource.ShapeMustBeSquare, nameof(shape));
        }

        // The width of the text area is the page width minus the left and right margins, in
        // points.
        double pageWidth = shape.ParentParagraph.ParentSection.PageSetup.PageWidth - 
            shape.ParentParagraph.ParentSection.PageSetup.LeftMargin -
            shape.ParentParagraph.ParentSection.PageSetup.RightMargin;

        // alignLeft stays null for explicit alignments, so only the declaration added in the
        // switch applies. Alignment values not listed add nothing here.
        bool? alignLeft = null;
        switch (shape.HorizontalAlignment)
        {
            case HorizontalAlignment.Left:
            case HorizontalAlignment.Center:
                declarations.Add(PrimitiveKind.Level1);
                break;
            case HorizontalAlignment.Right:
                declarations.Add(PrimitiveKind.Level2);
                break;
            // With default alignment the side comes from WrapSide: Both and Right give false, Left
            // gives true, and Largest compares the free space on each side.
            case HorizontalAlignment.Default:
                // If default alignment is used, the closest to text side is chosen
                RectangleF bounds = shape.BoundsInPoints;
                double shapeRight = bounds.Right;
                
                if (shape.WrapSide == WrapSide.Both || shape.WrapSide == WrapSide.Right)
                {
                    alignLeft = false;
                }
                else if (shape.WrapSide == WrapSide.Left)
                {
                    alignLeft = true;
                }
                else if (shape.WrapSide == WrapSide.Largest)
                {
                    // Example: text width 468, bounds 100 to 200 and DistanceRight 9 give a right
                    // space of 277. The left space of 100 is smaller, so alignLeft becomes false.
                    double pageRight = pageWidth - shapeRight  + shape.DistanceRight;
                    if (bounds.Left < pageRight)
                    {
                        alignLeft = false;
                    }
                    else
                    {
                        alignLeft = true;
                    }
                }
                else
                {
                    // Any WrapSide other than the four handled values stops conversion with
                    // InvalidOperationException.
                    throw new InvalidOperationException($"Shape wrap side value is WrapSide.{shape.WrapSide} ({(int)shape.WrapSide}), but only Both, Largest, Left and Right are allowed.");
                }

                break;
        }

        // For false, Level1 is added and the left margin is the shape's left edge plus
        // DistanceLeft. A zero sum writes no margin.
        if (alignLeft == false)
        {
            declarations.Add(PrimitiveKind.Level1);
            double xMargin = shape.DistanceLeft + shape.BoundsInPoints.Left;
            if (MathHelper.IsNotZero(xMargin))
            {
                declarations.Add(MarginLeft.FromLength(Length.FromValueWithUnit(xMargin, Length.Unit.Point)));
            }
            if (MathHelper.IsNotZero(shape.DistanceRight))
            {
                declarations.Add(MarginRightValue.FromLength(Length.FromValueWithUnit(shape.DistanceRight, Length.Unit.Point)));
            }
        }
        else if (alignLeft == true)
        {
            // For true, a shape whose X is under 30 points is treated like the false case but
            // without its bounds offset. Otherwise Level2 is added with a right margin equal to
            // the space right of the shape. Example: 468 − 400 + 9 = 77pt.
            if (shape.BoundsInPoints.X < 30)
            {
                declarations.Add(PrimitiveKind.Level1);
                if (MathHelper.IsNotZero(shape.DistanceLeft))
                {
                    declarations.Add(MarginLeft.FromLength(Length.FromValueWithUnit(shape.DistanceLeft,
                    Length.Unit.Point)));
                }

                if (MathHelper.IsNotZero(shape.DistanceRight))
                {
                    declarations.Add(MarginRightValue.FromLength(Length.FromValueWithUnit(shape.DistanceRight,
                                                                                           Length.Unit.Point)));
                }
            }
            else
            {
                declarations.Add(PrimitiveKind.Level2);
                double xMargin = pageWidth - shape.BoundsInPoints.Right + shape.DistanceRight;
                declarations.Add(MarginRightValue.FromLength(Length.FromValueWithUnit(xMargin, Length.Unit.Point)));
                if (MathHelper.IsNotZero(shape.DistanceLeft))
                {
                    declarations.Add(MarginLeft.FromLength(Length.FromValueWithUnit(shape.DistanceLeft, Length.Unit.Point)));
                }
            }
        }

        // The top margin applies on every path, including explicit alignments, and is DistanceTop
        // plus the top of the bounds.
        double yMargin = shape.DistanceTop + shape.BoundsInPoints.Top;
        if (MathHelper.IsNotZero(yMargin))
        {
            declarations.Add(MarginTop.FromLength(Length.FromValueWithUnit(yMargin, Length.Unit.Point)));
        }
    }

    /// <summary>
    /// Adds declarations with details of the shape so shapes can be treated as a separate entities and converted back to <see cref="Shape"/> if needed.
    /// </summary>
    /// <param name="shape">A shape.</param>
    /// <param name="declarations">Declarations to which the details are added.</param>
    private static void AddShapeAttributes(ShapeBase shape, DeclarationCollection declarations)
    {
        // Each entry is a CssDeclaration2 keyed by an HtmlAttributeNames name. Enum values are
        // written lowercase and positions as point lengths through SerializeDefault.
        declarations.Add(new CssDeclaration2(HtmlAttributeNames.ShapeType, shape.WrapType.ToString().ToLowerInvariant()));
        declarations.Add(new CssDeclaration2(HtmlAttributeNames.ShapeLeft,
            Length.FromValueWithUnit(shape.BoundsInPoints.Left, Length.Unit.Point).SerializeDefault()));
        declarations.Add(new CssDeclaration2(HtmlAttributeNames.ShapeTop,
            Length.FromValueWithUnit(shape.BoundsInPoints.Top, Length.Unit.Point).SerializeDefault()));
        declarations.Add(new CssDeclaration2(HtmlAttributeNames.ShapeHorizontalPosition,
            shape.RelativeHorizontalPosition.ToString().ToLowerInvariant()));
        declarations.Add(new CssDeclaration2(HtmlAttributeNames.ShapeVerticalPosition,
            GetRelativeVerticalPositionSerializable(shape.RelativeVerticalPosition)));
    }

    /// <summary>
    /// Returns value of <see cref="RelativeVerticalPosition"/> that is serializable in XML branch.
    /// </summary>
    /// <param name="value">Value of shape's <see cref="ShapeBase.RelativeVerticalPosition">RelativeVerticalPosition</see>.</param>
    private static string GetRelativeVerticalPositionSerializable(RelativeVerticalPosition value)
    {
        // Margin is written as "Page" and Paragraph keeps its capital, as "Paragraph". Every other
        // value is its enum name in lowercase.
        switch (value)
        {
            case RelativeVerticalPosition.Margin:
                return "Page";
            case RelativeVerticalPosition.Paragraph:
                return "Paragraph";
            default:
                return value.ToString().ToLowerInvariant();
        }
    }

    /// <summary>
    /// Converts specified shape and the following shapes of the same kind to image elements.
    /// </summary>
    /// <param name="shape">First shape to convert.</param>
    /// <param name="elementCollection">HTML element to which the image elements are added.</param>
    /// <param name="context">Stylesheet used during conversion.</param>
    /// <param name="vectorAllowed">Whether the shape may be represented by its source or by a vector image.</param>
    /// <returns>The node after the converted shapes.</returns>
    private static Node CreateSpanForShape(Shape shape, Element3 elementCollection, CssStylesheet context, bool vectorAllowed)
    {
        // Floating shapes are deferred into this dictionary, ordered left to right. zIndex counts
        // them as a byte, starting at 1 for the first.
        Node result = null;
        SortedDictionary<RectangleF, ShapeEntry> floatingEntries =
            new SortedDictionary<RectangleF, ShapeEntry>(new BoundsComparer());
        // Set when a non-floating shape follows floating ones. That shape is left unconverted for
        // the caller.
        bool stopped = false;
        Shape current = shape;
        byte zIndex = 0;
        do
        {
            // vectorAllowed picks between a linked or SVG image and a raster image. Both name the
            // resource through BuildShapeNodeName.
            ImageElement2 image = vectorAllowed
                ? CreateShapeHtmlImageElement(current, BuildShapeNodeName(current, ((NodeWrapper)elementCollection).As()))
                : CreateShapeRasterImage(current, BuildShapeNodeName(current, ((NodeWrapper)elementCollection).As()));
            DeclarationCollection declarations = new DeclarationCollection();
            // The declarations are built detached. Floating shapes keep them until they are
            // emitted after the loop.
            AddShapeAttributes(current, declarations);
            // Floating shapes are positioned by ProcessShape and held back, so they can be emitted
            // together in left-to-right order.
            if (current.WrapType == WrapType.Square || current.WrapType == WrapType.Tight ||
                current.WrapType == WrapType.Through)
            {
                ProcessShape(current, declarations);
                floatingEntries.Add(current.BoundsInPoints, new ShapeEntry(++zIndex, current, image, declarations));
            }
            else
            {
                // A non-floating shape ends the run once floating shapes are pending, so the
                // pending group is emitted before that shape is converted.
                if (floatingEntries.Count > 0)
                {
                    stopped = true;
                    break;
                }

                // A non-floating shape is inserted immediately with its declarations.
                elementCollection.PrependElement(image);
                StyleEntries.GetOrCreateEntries(image, declarations, context);
                // Inline shapes need no further styling.
                if (current.WrapType != WrapType.Inline)
                {
                    if (current.WrapType == WrapType.None)
                    {
                        // A None wrap is positioned absolutely, which needs a paragraph reached
                        // through the shape's parent.
                        if (current.ParentNode == null)
                        {
                            throw new InvalidOperationException(Resource.ShapeHasNoParent);
                        }

                        // When the shape has no paragraph of its own, its parent must be a
                        // GroupShape that has one.
                        Paragraph paragraph = current.ParentParagraph != null
                            ? current.ParentParagraph
                            : ((GroupShape)current.ParentNode).ParentParagraph;

                        // The paragraph's space before is subtracted from the shape's top.
                        // Example: a top of 30pt with 12pt space before gives a top margin of
                        // 18pt.
                        double top = -(double)ParagraphConverter.BuildSpaceBefore(paragraph.ParagraphFormat).GetLength().FloatValue +
                                     current.BoundsInPoints.Top;
                        declarations.Add(MarginTop.FromLength(Length.FromValueWithUnit(top, Length.Unit.Point)));
                        declarations.Add(MarginLeft.FromLength(Length.FromValueWithUnit(current.BoundsInPoints.Left, Length.Unit.Point)));
                        declarations.Add(PositionKeyword.Absolute);
                        // Shapes behind the text get z-index −1.
                        if (current.BehindText)
                        {
                            declarations.Add(ZIndex.FromNumber(-1));
                        }

                        // The image is attached to outer, and outer to inner. inner receives the
                        // shape's size and DisplayValue.End, and outer receives absolute position
                        // and DisplayValue.End.
                        TextElement2 inner = new TextElement2();
                        TextElement2 outer = new TextElement2();
                        image.AttachTo(outer);
                        outer.AttachTo(inner);

                        DeclarationCollection innerDeclarations = StyleEntries.GetOrCreateEntries(inner, null, context);
                        innerDeclarations.Add(Height.FromLength(Length.FromValueWithUnit(current.BoundsInPoints.Height, Length.Unit.Point)));
                        innerDeclarations.Add(CssWidth.FromLength(Length.FromValueWithUnit(current.BoundsInPoints.Width, Length.Unit.Point)));
                        innerDeclarations.Add(DisplayValue.End);

                        DeclarationCollection outerDeclarations = StyleEntries.GetOrCreateEntries(outer, null, context);
                        outerDeclarations.Add(PositionKeyword.Absolute);
                        outerDeclarations.Add(DisplayValue.End);
                    }
                    else if (current.WrapType == WrapType.TopBottom)
                    {
                        // A TopBottom wrap adds a FlowElement as a child of the image.
                        image.InsertChild(new FlowElement());
                    }
                    else
                    {
                        // Any other wrap type stops conversion with InvalidOperationException.
                        throw new InvalidOperationException(string.Format(Resource.UnsupportedWrapType,
                            current.WrapType, (int)current.WrapType));
                    }
                }
            }

            // The loop advances only while the next sibling is classified as ImageShape. The first
            // shape is converted whatever its kind, for example EmptyShape.
            result = current.NextSibling;
            Shape sibling = result as Shape;
            if (sibling == null)
            {
                break;
            }

            current = sibling;
        } while (GetConversionMode(current) == ShapeKind.ImageShape);

        // The shape that ended the run is returned, so the caller converts it next.
        if (stopped)
        {
            result = current;
        }

        // A single floating shape has its float declaration removed and is inserted like a normal
        // image.
        if (floatingEntries.Count == 1)
        {
            ShapeEntry entry = CollectionHelpers.First(floatingEntries).Value;
            entry.GetDeclarations().Remove(HtmlStyleAttributeNames.Float);
            elementCollection.PrependElement(entry.GetImage());
            StyleEntries.GetOrCreateEntries(entry.GetImage(), entry.GetDeclarations(), context);
        }
        else if (floatingEntries.Count > 1)
        {
            // Several floating shapes are inserted left to right, each with a left margin equal to
            // the gap from the previous one. Example: 0–100 then 120–200 gives margins of none and
            // 20. For 0–100 then 80–150, the −20 overlap pushes prevRight to 170.
            float prevRight = 0f;
            foreach (KeyValuePair<RectangleF, ShapeEntry> pair in floatingEntries)
            {
                ImageElement2 image = pair.Value.GetImage();
                elementCollection.PrependElement(image);
                DeclarationCollection declarations = StyleEntries.GetOrCreateEntries(image, pair.Value.GetDeclarations(), context);
                float left = pair.Key.Left - prevRight;
                if (left > 0f)
                {
                    declarations.Contains2(MarginLeft.FromLength(Length.FromValueWithUnit(left, Length.Unit.Point)));
                    prevRight = pair.Key.Right;
                }
                else
                {
                    prevRight = pair.Key.Right + Math.Abs(left);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Creates raster image element for specified <paramref name="shape"/>.
    /// </summary>
    /// <param name="shape">Shape to convert to image.</param>
    /// <param name="resourceName">Full name of result shape image resource.</param>
    private static ImageElement2 CreateShapeRasterImage(Shape shape, string resourceName)
    {
        MemoryStream rawImage;
        Size size;
        ImageElement2 result;

        // Maps the stored type and throws for values GetImageType does not list.
        ImageType type = GetImageType(shape.ImageData.ImageType);

        // Stored bytes are reused when no crop, rotation, flip, shadow or stroke applies. The size
        // comes from the bounds at 96 dpi, so 72 × 36 points gives 96 × 48 pixels.
        if (CanBeDirectlyConverted(shape, type))
        {
            // Simply copy original shape image
            rawImage = new MemoryStream(shape.ImageData.ImageBytes);
            size = GetImageSize(shape.BoundsInPoints.Width, shape.BoundsInPoints.Height, 1F, 96F);
        }
        else
        {
            // Render shape to image
            ShapeRenderer renderer = shape.GetShapeRenderer();

            // Otherwise the shape is rendered as a transparent PNG, with the renderer's pixel
            // size, and the type becomes Png.
            ImageSaveOptions options = new ImageSaveOptions(SaveFormat.Png);
            options.PaperColor = Color.Transparent;

            rawImage = new MemoryStream();
            renderer.Save(rawImage, options);
            rawImage.Position = 0;

            size = renderer.GetSizeInPixels(1, 96);

            type = ImageType.Png;
        }

        // The element's width and height are set from the size chosen above.
        result = new ImageElement2(ImageLoader.LoadImage(rawImage, resourceName, type, false));
        result.SetWidth(size.Width);
        result.SetHeight(size.Height);
        // A title is set only when the alternative text is not blank.
        if (!StringHelpers.IsBlank(shape.AlternativeText))
        {
            result.SetTitle(shape.AlternativeText);
        }

        return result;
    }

    /// <summary>
    /// Creates <see cref="ImageElement2"/> for specified <paramref name="shape"/>.
    /// </summary>
    /// <param name="shape">A shape.</param>
    /// <param name="resourceName">Name of image resource, that will be created to serve as image source.</param>
    private static ImageElement2 CreateShapeHtmlImageElement(Shape shape, string resourceName)
    {
        // Known image types with bytes take the raster path. Unknown bytes, such as TIFF accepted
        // by GetConversionMode, fall through to the checks below.
        if (shape.ImageData.ImageType != ZenbeMex.Drawing.ImageType.Unknown && shape.ImageData.ImageBytes != null)
        {
            return CreateShapeRasterImage(shape, resourceName);
        }

        ImageElement2 result;
        // A shape with no bytes but a source name may be emitted as a link to that source.
        if (shape.ImageData.ImageBytes == null && !string.IsNullOrEmpty(shape.ImageData.SourceFullName))
        {
            string path;
            // Absolute URIs with the embedded-resource or external-URL scheme are used as given,
            // with no file check.
            bool isEmbeddedResource = Uri.TryCreate(shape.ImageData.SourceFullName,
                                                    UriKind.Absolute,
                                                    out Uri uri) &&
                                      (uri.Scheme.Equals(EmbeddedResourceScheme, StringComparison.OrdinalIgnoreCase) ||
                                       uri.Scheme.Equals(ExternalUrlScheme, StringComparison.OrdinalIgnoreCase));
            if (!isEmbeddedResource)
            {
                // Any other source is resolved to a full path and used only if that file exists.
                path = Path.GetFullPath(shape.ImageData.SourceFullName);    
            }
            else
            {
                path = string.Empty;
            }
            
            // The source set is the original SourceFullName, not the resolved path.
            if (isEmbeddedResource || (!string.IsNullOrEmpty(path) && File.Exists(path)))
            {
                result = new ImageElement2();
                result.SetSource(shape.ImageData.SourceFullName);

                if (!StringHelpers.IsBlank(shape.AlternativeText))
                {
                    result.SetTitle(shape.AlternativeText);
                }

                return result;
            }
        }
        
        // Just render shape to an Image, because it is not an image by itself
        SvgImage resource = new SvgImage(resourceName, ConversionHelper.GetImageResourceFileName(resourceName));

        Size size;
        // ImageType.Svg is never Undefined, Emf or Wmf, so this depends only on crop, rotation,
        // flip, shadow and stroke. If they all pass, the size comes from the bounds. Otherwise it
        // is the renderer's pixel size.
        if (CanBeDirectlyConverted(shape, ImageType.Svg))
        {
            size = GetImageSize(
                shape.BoundsInPoints.Width, shape.BoundsInPoints.Height, 1F, 96F);
        }
        else
        {
            ShapeRenderer renderer = shape.GetShapeRenderer();

            ImageSaveOptions options = new ImageSaveOptions(SaveFormat.Png);
            options.PaperColor = Color.Transparent;
            size = renderer.GetSizeInPixels(1, 96);
        }

        // The element refers to the SvgImage resource created above, whose file name comes from
        // ConversionHelper.
        result = new ImageElement2(resource);
        result.SetWidth(size.Width);
        result.SetHeight(size.Height);
        if (!StringHelpers.IsBlank(shape.AlternativeText))
        {
            result.SetTitle(shape.AlternativeText);
        }

        return result;
    }

    /// <summary>
    /// Gets if original shape bytes may be used as resource bytes or if shape rendering is needed.
    /// </summary>
    /// <param name="shape">A shape.</param>
    /// <param name="imageType"><see cref="ImageType"/> equivalent for original raw image bytes.</param>
    private static bool CanBeDirectlyConverted(Shape shape, ImageType imageType)
    {
        // Any crop, rotation, flip, shadow or stroke, or an EMF, WMF or undefined type, forces
        // rendering. Example: a JPEG rotated by 90 degrees returns false and is rendered to PNG.
        return imageType != ImageType.Undefined &&
               MathHelper.IsZero(shape.ImageData.CropTop) &&
               MathHelper.IsZero(shape.ImageData.CropRight) &&
               MathHelper.IsZero(shape.ImageData.CropBottom) &&
               MathHelper.IsZero(shape.ImageData.CropLeft) &&
               MathHelper.IsZero(shape.Rotation) &&
               shape.FlipOrientation == FlipOrientation.None &&
               !shape.ShadowEnabled &&
               !shape.Stroked &&
               imageType != ImageType.Emf && 
               imageType != ImageType.Wmf;
    }

    /// <summary>
    /// Builds name of the image resource for a shape.
    /// </summary>
    /// <param name="shape">A shape.</param>
    /// <param name="document">Document that owns the resource.</param>
    private static string BuildShapeNodeName(ShapeBase shape, HtmlCssDocument document)
    {
        // The first candidate that passes PathChecks.IsValidFileName wins: Name, then Title, then
        // the image-data overload for plain shapes. A null shape, or a group without a usable
        // name, gets a generated id.
        string result = null;

        if (shape != null)
        {
            if (PathChecks.IsValidFileName(shape.Name))
            {
                result = shape.Name;
            }
            else if (PathChecks.IsValidFileName(shape.Title))
            {
                result = shape.Title;
            }
            else if (shape is Shape)
            {
                result = BuildShapeNodeName(((Shape)shape).ImageData, document);
            }
        }

        if (result == null)
        {
            result = NameGenerator.GetFor(document).NextId();
        }

        return result;
    }

    /// <summary>
    /// Uses the image title if it is a valid file name, otherwise the source file name without
    /// extension, otherwise a generated id.
    /// </summary>
    internal static string BuildShapeNodeName(ImageData imageData, HtmlCssDocument document)
    {
        string result = null;
        if (imageData != null)
        {
            if (PathChecks.IsValidFileName(imageData.Title))
            {
                result = imageData.Title;
            }
            else if (!StringHelpers.IsBlank(imageData.SourceFullName) &&
                     Path.GetFileNameWithoutExtension(imageData.SourceFullName) != null)
            {
                result = Path.GetFileNameWithoutExtension(imageData.SourceFullName);
            }
        }
        
        if (result == null)
        {
            result = NameGenerator.GetFor(document).NextId();
        }

        return result;
    }

    /// <summary>
    /// Gets value of <see cref="ImageType"/> that is equivalent to <see cref="ZenbeMex.Drawing.ImageType"/>.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    internal static ImageType GetImageType(ZenbeMex.Drawing.ImageType value)
    {
        // NoImage, Unknown and Pict all map to Undefined, which CanBeDirectlyConverted rejects.
        // Any value not listed throws ArgumentException.
        switch (value)
        {
            case ZenbeMex.Drawing.ImageType.Jpeg:
                return ImageType.Jpeg;
            case ZenbeMex.Drawing.ImageType.Png:
                return ImageType.Png;
            case ZenbeMex.Drawing.ImageType.Bmp:
                return ImageType.Bmp;
            case ZenbeMex.Drawing.ImageType.Wmf:
                return ImageType.Wmf;
            case ZenbeMex.Drawing.ImageType.Emf:
                return ImageType.Emf;
            case ZenbeMex.Drawing.ImageType.NoImage:
            case ZenbeMex.Drawing.ImageType.Unknown:
            case ZenbeMex.Drawing.ImageType.Pict:
                return ImageType.Undefined;
            default:
                throw new ArgumentException(
                    String.Format(Resource.UnsupportedImageType, value, (int) value),
                    nameof(value));
        }
    }

    /// <summary>
    /// Calculates number of pixels for specified size and resolution in pixels per inch.
    /// </summary>
    /// <param name="widthPoints">Width of an object in points.</param>
    /// <param name="heightPoints">Height of an object in points.</param>
    /// <param name="scale">Scale factor by which width and height are multiplied.</param>
    /// <param name="dpi">Image resolution in pixels per inch.</param>
    /// <remarks>This method returns non-zero sizes even for very small images (down to 1x1 pixels).</remarks>
    private static Size GetImageSize(double widthPoints, double heightPoints, float scale, float dpi)
    {
        // All four inputs must be positive, otherwise ArgumentOutOfRangeException is thrown,
        // naming the input.
        if (widthPoints <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(widthPoints), widthPoints,
                                                  String.Format(Resource.ValueMustBeGreaterThanZero, "widthPoints"));
        }

        if (heightPoints <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(heightPoints), heightPoints,
                                                  String.Format(Resource.ValueMustBeGreaterThanZero, "heightPoints"));
        }

        if (scale <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(scale), scale,
                                                  String.Format(Resource.ValueMustBeGreaterThanZero, "scale"));
        }

        if (dpi <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(dpi), dpi,
                                                  String.Format(Resource.ValueMustBeGreaterThanZero, "dpi"));
        }

        // Pixels are points × scale ÷ 72 × dpi, rounded up with a minimum of 1. Example: 10pt at
        // 96 dpi is 13.33, which gives 14, and 0.1pt gives 1.
        int w = Math.Max((int) Math.Ceiling(widthPoints * scale / 72d * dpi), 1);
        int h = Math.Max((int) Math.Ceiling(heightPoints * scale / 72d * dpi), 1);
        return new Size(w, h);
    }

    /// <summary>
    /// Gets a <see cref="MemoryStream"/> containing specified shape representation as a PNG.
    /// </summary>
    /// <param name="shape">A shape.</param>
    internal static MemoryStream GetShapeMemoryStream(ShapeBase shape)
    {
        // Renders the shape as PNG on transparent paper. The stream is returned rewound to
        // position 0 and left open for the caller.
        ShapeRenderer renderer = shape.GetShapeRenderer();

        ImageSaveOptions options = new ImageSaveOptions(SaveFormat.Png);
        options.PaperColor = Color.Transparent;

        MemoryStream ms = new MemoryStream();
        renderer.Save(ms, options);
        ms.Position = 0;
        return ms;
    }

    /// <summary>
    /// Creates image element for specified resource and adds it to <paramref name="elementCollection"/>.
    /// </summary>
    /// <param name="resource">Image resource.</param>
    /// <param name="elementCollection">HTML element to which the image element is added.</param>
    /// <param name="height">Height of the image, if known.</param>
    /// <param name="width">Width of the image, if known.</param>
    /// <param name="absolute">Whether the image is positioned absolutely.</param>
    /// <param name="context">Stylesheet used during conversion.</param>
    private static ImageElement2 CreateImageElement(RasterImageResourceBase resource, Element3 elementCollection,
        int? height, int? width, bool absolute, CssStylesheet context)
    {
        // Both arguments are checked. The height and width may be null and are then not set.
        if (resource == null)
        {
            throw new ArgumentNullException(nameof(resource));
        }

        if (elementCollection == null)
        {
            throw new ArgumentNullException(nameof(elementCollection));
        }

        // The element is prepended to the collection before its resource is set.
        ImageElement2 image = elementCollection.PrependElement(new ImageElement2());
        image.SetResource(resource);
        if (width.HasValue)
        {
            image.SetWidth(width.Value);
        }

        if (height.HasValue)
        {
            image.SetHeight(height.Value);
        }

        // Absolute placement adds PositionKeyword.Absolute to the image's style entries.
        if (absolute)
        {
            StyleEntries.GetOrCreateEntries(image, null, context).Add(PositionKeyword.Absolute);
        }

        return image;
    }
    #endregion

    /// <summary>
    /// Carries a deferred floating shape from its collection to its insertion in
    /// CreateSpanForShape. The constructor stores the four values as given.
    /// </summary>
    private sealed class ShapeEntry
    {
        #region Constructors

        internal ShapeEntry(byte zIndex, Shape shape, ImageElement2 image, DeclarationCollection declarations)
        {
            _zIndex = zIndex; 
            _shape = shape;
            _image = image;
            _declarations = declarations;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Sequence number of the shape within its group of floating shapes.
        /// </summary>
        private readonly byte _zIndex;
        
        /// <summary>
        /// <see cref="Shape"/> associated with <see cref="ShapeEntry"/>.
        /// </summary>
        private readonly Shape _shape;
        
        /// <summary>
        /// <see cref="ImageElement2"/> that represents shape associated with this <see cref="ShapeEntry"/>.
        /// </summary>
        private readonly ImageElement2 _image;

        /// <summary>
        /// Style declarations of the image associated with this <see cref="ShapeEntry"/>.
        /// </summary>
        private readonly DeclarationCollection _declarations;
        #endregion

        #region Methods

        internal ImageElement2 GetImage()
        {
            return _image;
        }

        internal DeclarationCollection GetDeclarations()
        {
            return _declarations;
        }
        #endregion
    }

    /// <summary>
    /// Serves as the key comparer of both SortedDictionary instances, so iterating them yields
    /// shapes ordered by the left edge of their bounds.
    /// </summary>
    private sealed class BoundsComparer : IComparer<RectangleF>
    {
        #region IComparer<RectangleF> interface

        public int Compare(RectangleF x, RectangleF y)
        {
            // Shapes are ordered by their left sides; equal left sides are never reported as equal,
            // so every shape is kept.
            int xLeftToYLeftComparison = x.Left.CompareTo(y.Left);
            if (xLeftToYLeftComparison != 0)
            {
                return xLeftToYLeftComparison;
            }

            return 1;
        }

        #endregion
    }
}
