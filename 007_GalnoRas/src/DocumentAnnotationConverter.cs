/*
 * Converts a word-processing document model into an array of AnnotationInfo records.
 * GetAnnotations first turns each shape node into an area, redaction, arrow or text-field
 * annotation, moving its box from anchor-relative to page-relative coordinates with page setup
 * margins and paragraph heights. It then pairs comment range start and end nodes with their
 * comment by Id, and turns the laid-out text between them into one annotation, or two when the
 * range starts and ends on different pages. Text geometry is gathered in a shared RectangleF list
 * whose Y values are flipped against the page height, and GetStrikeout serializes that list into
 * an SVG path. GetRectangleAnnotation writes back into the source shape, changing its bounds and
 * relative position while it reads them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using ZenbeMex;
using ZenbeMex.Drawing;
using ZenbeMex.Layout;
using GalnoRas.Annotation.Common.Logger;
using GalnoRas.Annotation.Domain;
using Rectangle = GalnoRas.Annotation.Domain.Rectangle;

/// <summary>
/// Extracts annotations from text document annotations.
/// </summary>
internal sealed class DocumentAnnotationConverter
{
    private readonly IStringFormatter _formatter;
    /// <summary>
    /// Defaults to en-US; only the CultureInfo constructor replaces it with the culture the caller
    /// passes.
    /// </summary>
    private readonly CultureInfo _culture = new CultureInfo("en-US");

    public DocumentAnnotationConverter()
    {
        // Both constructors create the same LocalizedResources formatter, so the only difference
        // between them is the culture.
        this._formatter = new LocalizedResources();
    }

    public DocumentAnnotationConverter(CultureInfo culture)
    {
        this._culture = culture;
        this._formatter = new LocalizedResources();
    }

    /// <summary>
    /// Returns all the annotations for the specified text document.
    /// </summary>
    /// <param name="textDocument">Object representing the text document.</param>
    /// <returns>Returns all the annotations for the specified text document.</returns>
    public AnnotationInfo[] GetAnnotations(ZenbeMex.Document textDocument)
    {
        // Built once from the whole document and handed to every shape extractor so each can ask
        // which page a shape starts on.
        LayoutCollector layoutCollector = new LayoutCollector(textDocument);
        List<AnnotationInfo> annotations = new List<AnnotationInfo>();

        // Extract embed annotations
        annotations.AddRange(GetEmbedAnnotations(textDocument, layoutCollector));

        // Extract additional annotations
        annotations.AddRange(GetAdditionalAnnotations(textDocument));
        
        // Shape annotations come first in the array, followed by the comment-range annotations in
        // the order their start tags were found.
        return annotations.ToArray();
    }

    /// <summary>
    /// Returns all the embeded annotations from text document.
    /// </summary>
    /// <param name="textDocument">Object representing the text document.</param>
    /// <returns>Returns list of embeded annotations.</returns>
    private List<AnnotationInfo> GetEmbedAnnotations(ZenbeMex.Document textDocument, 
        LayoutCollector layoutCollector)
    {
        // Stays empty and is returned as is when the document yields no shape collection.
        List<AnnotationInfo> annotations = new List<AnnotationInfo>();

        // Every shape node is gathered here, and each one is then routed by its ShapeType in the
        // loop below.
        NodeCollection shapes = textDocument.GetChildNodes(NodeType.Shape, true);
        if (shapes == null)
        {
            return annotations;
        }

        foreach (Shape shape in shapes)
        {
            AnnotationInfo annotation = null;
            ShapeType shapeType = shape.ShapeType;
            // Only rectangles, lines, straight connectors and text boxes are converted; every
            // other shape type is logged as a warning and leaves annotation null.
            switch (shapeType)
            {
                case ShapeType.Rectangle:
                    {
                        annotation = GetRectangleAnnotation(shape, layoutCollector);
                        break;
                    }
                // Lines and straight connectors share one path, which returns null unless exactly
                // one end carries an arrow head, so a plain line is dropped.
                case ShapeType.Line:
                case ShapeType.StraightConnector1:
                    {
                        annotation = GetArrowAnnotation(shape, layoutCollector);
                        break;
                    }
                case ShapeType.TextBox:
                    {
                        annotation = GetTextFieldAnnotation(shape, layoutCollector);
                        break;
                    }
                default:
                {
                    AnnotationLogger.Warn("Unsupported annotation type.");
                    break;
                }
            }

            // Null results from the default branch or from a line without an arrow head are
            // filtered out here.
            if (annotation != null)
            {
                annotations.Add(annotation);
            }
        }

        return annotations;
    }

    /// <summary>
    /// Returns the rectangle annotation extracted from a shape.
    /// </summary>
    /// <param name="shape">A shape which bounds used as annotation position.</param>
    /// <returns>Extracted rectangle annotation.</returns>
    private AnnotationInfo GetRectangleAnnotation(Shape shape, LayoutCollector layoutCollector)
    {
        AnnotationInfo annotation = new AnnotationInfo();

        // The collector's start page index is reduced by one, so a shape whose start page index is
        // 1 gets PageNumber 0.
        annotation.PageNumber = layoutCollector.GetStartPageIndex(shape) - 1;

        // Starts from the raw shape bounds; the later steps may replace this box when the shape is
        // not positioned relative to the page.
        annotation.Box = new Rectangle(shape.Bounds.X, shape.Bounds.Y,
            shape.Bounds.Width, shape.Bounds.Height);
        
        // ColorTranslator.ToHtml yields a form such as "#FF8000"; removing the '#' leaves
        // "FF8000", which the next line parses as hexadecimal to 16744448.
        string formFillColor = System.Drawing.ColorTranslator.ToHtml(shape.FillColor).Replace("#", "");
        annotation.BackgroundColor = int.Parse(formFillColor, NumberStyles.HexNumber);

        annotation.Type = AnnotationType.Area;

        // Opacity is scaled by dividing by 255, so a value of 255 becomes 1.0 and 127.5 becomes
        // 0.5.
        annotation.Opacity = Convert.ToSingle(shape.Fill.Opacity) / 255;

        // When the shape is anchored horizontally to anything other than the page, the box is
        // rebuilt with a margin-based X shift and the shape itself is switched to page-relative,
        // so the document is modified.
        if (shape.RelativeHorizontalPosition != RelativeHorizontalPosition.Page)
        {
            annotation.Box = GetHorizontalRectangle(shape);
            shape.RelativeHorizontalPosition = RelativeHorizontalPosition.Page;
        }
        // For a vertically flipped shape, its bounds are moved so that their Y starts at the
        // former bottom edge.
        if (shape.FlipOrientation.Equals(FlipOrientation.Vertical))
        {
            shape.Bounds = new RectangleF(annotation.Box.X, shape.Bounds.Bottom, shape.Bounds.Width, shape.Bounds.Height);
        }

        // Writes the box's X back into the shape bounds; this must happen before the vertical
        // step, because GetVerticalRectangle and its helpers read X from shape.Bounds and would
        // otherwise lose the horizontal shift.
        shape.Bounds = new RectangleF(annotation.Box.X, shape.Bounds.Y, shape.Bounds.Width, shape.Bounds.Height);

        // When the shape is not anchored vertically to the page, the whole box is replaced by one
        // whose Y is shifted by the top margin and, depending on the anchor kind, the heights of
        // preceding paragraphs.
        if (shape.RelativeVerticalPosition != RelativeVerticalPosition.Page)
        {
            annotation.Box = GetVerticalRectangle(shape);
            shape.RelativeHorizontalPosition = RelativeHorizontalPosition.Page;
        }
        // A vertically flipped shape gets a negative box height, so the box extends upward from
        // its Y.
        if (shape.FlipOrientation.Equals(FlipOrientation.Vertical))
        {
            annotation.Box = new Rectangle(annotation.Box.X, annotation.Box.Y, annotation.Box.Width, -annotation.Box.Height);
        }

        // A pure black fill turns the area into a ResourcesRedaction; arrow and text-field callers
        // overwrite Type afterwards, so this only sticks for plain rectangles.
        if (formFillColor == "000000")
        {
            annotation.Type = AnnotationType.ResourcesRedaction;
        }

        // Each call issues a fresh random Guid, so converting the same document twice produces
        // different identifiers.
        annotation.Guid = Guid.NewGuid().ToString();

        return annotation;
    }

    /// <summary>
    /// Returns horizontal rectangle annotation.
    /// </summary>
    /// <param name="shape">Original shape.</param>
    /// <returns>Horizontal rectangle.</returns>
    private Rectangle GetHorizontalRectangle(Shape shape)
    {
        // Maps the anchor kind to a helper: Character uses the page-width based shift, Column adds
        // the left margin and Margin adds the right margin. Any other kind is logged and produces
        // an empty Rectangle, which then becomes the annotation box.
        switch (shape.RelativeHorizontalPosition)
        {
            case RelativeHorizontalPosition.Character:
                return GetLeftMarginHorizontalRectangle(shape);
            case RelativeHorizontalPosition.Column:
                return GetColumnCharacterHorizontalRectangle(shape);
            case RelativeHorizontalPosition.Margin:
                return GetRightMarginHorizontalRectangle(shape);
            default:
                AnnotationLogger.Warn("Unresolved RelativeHorizontalPosition.");
                return new Rectangle();
        }
    }

    /// <summary>
    /// Returns vertical rectangle annotation.
    /// </summary>
    /// <param name="shape">Original shape.</param>
    /// <returns>Vertical rectangle.</returns>
    private Rectangle GetVerticalRectangle(Shape shape)
    {
        // Line anchors use the next-sibling-aware paragraph walk, Paragraph anchors use the plain
        // paragraph walk and Margin anchors only add the top margin. Any other kind is logged and
        // yields an empty Rectangle.
        switch (shape.RelativeVerticalPosition)
        {
            case RelativeVerticalPosition.Line:
                return GetBottomMarginVerticalRectangle(shape);
            case RelativeVerticalPosition.Paragraph:
                return GetTopMarginVerticalRectangle(shape);
            case RelativeVerticalPosition.Margin:
                return GetParagraphVerticalRectangle(shape);
            default:
                AnnotationLogger.Warn("Unresolved RelativeVerticalPosition.");
                return new Rectangle();
        }
    }

    /// <summary>
    /// Returns vertical shifted rectangle annotation.
    /// </summary>
    /// <param name="shape">Original shape.</param>
    /// <returns>Vertical shifted rectangle.</returns>
    private Rectangle GetParagraphVerticalRectangle(Shape shape)
    {
        // Adds the section's top margin to Y and keeps the rest; for example Y 20 with a top
        // margin of 72 gives 92.
        Rectangle verticalRectangle = new Rectangle(shape.Bounds.X,
            shape.Bounds.Y + (float)shape.ParentParagraph.ParentSection.PageSetup.TopMargin,
            shape.Bounds.Width, shape.Bounds.Height);
        return verticalRectangle;
    }

    /// <summary>
    /// Returns paragraph top margin vertical shifted rectangle annotation.
    /// </summary>
    /// <param name="shape">Original shape.</param>
    /// <returns>Paragraph top margin vertical shifted rectangle.</returns>
    private Rectangle GetBottomMarginVerticalRectangle(Shape shape)
    {
        // Sums the heights of paragraphs laid out before the shape's paragraph on its page, then
        // offsets Y by that sum plus the top margin.
        Paragraph parentParagraph = shape.ParentParagraph;
        float outHeight = 0;
        // Text of the node right after the shape, used to choose among layout entries of the same
        // paragraph; it is empty when there is no next sibling, and then the first entry of the
        // paragraph is accepted.
        string moveText = shape.NextSibling != null ? shape.NextSibling.GetText() : "";
        double topMargin = shape.ParentParagraph.ParentSection.PageSetup.TopMargin;
        bool find = false;
        ZenbeMex.Document doc = (ZenbeMex.Document)shape.ParentParagraph.ParentSection.Document;
        // A new AnnotationDocument is built from the owning document on each call, and its page
        // list is indexed with the shape's page index minus one.
        AnnotationDocument annotationDocument = new AnnotationDocument(doc);
        ItemSequence<BodyEntity> bodies = annotationDocument.GetPages()[
            annotationDocument.GetLayoutEntities(shape).GetFirst().GetPageIndex() - 1].GetBodyEntities();
        // Paragraph entries are visited in body order; the search stops at the first entry for the
        // parent paragraph whose text overlaps moveText in either direction.
        foreach (BodyEntity body in bodies)
        {
            foreach (ParagraphLocator paragraph in body.GetCkItems())
            {
                // An entry for the parent paragraph that fails the text test is not a match, so
                // the walk goes on and its height is counted like any other paragraph.
                if (paragraph.GetParagraph() == parentParagraph)
                {
                    if (moveText == ""
                        || ((LayoutEntity)paragraph).GetText().Contains(moveText) || moveText.Contains(((LayoutEntity)paragraph).GetText()))
                    {
                        find = true;
                        break;
                    }
                }
                // Paragraphs whose range text is only "\r" add no height. If no entry matches,
                // outHeight ends as the total of every non-empty paragraph on the page.
                if (paragraph.GetParagraph().Range.Text != "\r")
                {
                    outHeight += paragraph.GetRectangle().Height;
                }
            }
            if (find)
            {
                break;
            }
        }

        // Example: Y 5, preceding paragraph heights 14 and 28 and top margin 72 give 5 + 42 + 72 =
        // 119.
        Rectangle verticalRectangle =
            new Rectangle(shape.Bounds.X,
                shape.Bounds.Y + outHeight + (float)topMargin, 
                shape.Bounds.Width,
                shape.Bounds.Height);
        return verticalRectangle;
    }

    /// <summary>
    /// Returns paragraph top margin vertical shifted rectangle annotation.
    /// </summary>
    /// <param name="shape">Original shape.</param>
    /// <returns>Paragraph top margin vertical shifted rectangle.</returns>
    private Rectangle GetTopMarginVerticalRectangle(Shape shape)
    {
        // Same walk as GetBottomMarginVerticalRectangle, but it stops at the first entry for the
        // parent paragraph without any text comparison.
        Paragraph parentParagraph = shape.ParentParagraph;
        float outHeight = 0;
        double topMargin = shape.ParentParagraph.ParentSection.PageSetup.TopMargin;
        bool find = false;
        ZenbeMex.Document doc = (ZenbeMex.Document)shape.ParentParagraph.ParentSection.Document;
        AnnotationDocument annotationDocument = new AnnotationDocument(doc);
        ItemSequence<BodyEntity> bodies = annotationDocument.GetPages()[
            annotationDocument.GetLayoutEntities(shape).GetFirst().GetPageIndex() - 1].GetBodyEntities();
        foreach (BodyEntity body in bodies)
        {
            foreach (ParagraphLocator paragraph in body.GetCkItems())
            {
                // Heights are summed only for entries before the match; the matching paragraph's
                // own height is not included.
                if (paragraph.GetParagraph() == parentParagraph)
                {
                    find = true;
                    break;
                }
                if (paragraph.GetParagraph().Range.Text != "\r")
                {
                    outHeight += paragraph.GetRectangle().Height;
                }
            }
            if (find)
            {
                break;
            }
        }
        // Example: Y 10, one preceding paragraph of height 20 and top margin 72 give 102.
        Rectangle verticalRectangle =
            new Rectangle(shape.Bounds.X,
                shape.Bounds.Y + outHeight + (float)topMargin, shape.Bounds.Width, shape.Bounds.Height);
        return verticalRectangle;
    }

    /// <summary>
    /// Returns column margin horizontal shifted rectangle annotation.
    /// </summary>
    /// <param name="shape">Original shape.</param>
    /// <returns>Column margin horizontal shifted rectangle.</returns>
    private Rectangle GetColumnCharacterHorizontalRectangle(Shape shape)
    {
        // Adds the section's left margin to X; for example X 30 with a left margin of 72 gives
        // 102.
        Rectangle horizontalRectangle = new Rectangle(
            (float)(shape.ParentParagraph.ParentSection.PageSetup.LeftMargin + shape.Bounds.X), 
            shape.Bounds.Y, 
            shape.Bounds.Width, 
            shape.Bounds.Height);
        return horizontalRectangle;
    }

    /// <summary>
    /// Returns right margin horizontal shifted rectangle annotation.
    /// </summary>
    /// <param name="shape">Original shape.</param>
    /// <returns>Right margin horizontal shifted rectangle.</returns>
    private Rectangle GetRightMarginHorizontalRectangle(Shape shape)
    {
        // Adds the section's right margin to X; for example X 30 with a right margin of 90 gives
        // 120.
        Rectangle horizontalRectangle =
            new Rectangle(shape.Bounds.X + (float)shape.ParentParagraph.ParentSection.PageSetup.RightMargin,
                shape.Bounds.Y, shape.Bounds.Width, shape.Bounds.Height);
        return horizontalRectangle;
    }

    /// <summary>
    /// Returns left margin horizontal shifted rectangle annotation.
    /// </summary>
    /// <param name="shape">Original shape.</param>
    /// <returns>Left margin horizontal shifted rectangle.</returns>
    private Rectangle GetLeftMarginHorizontalRectangle(Shape shape)
    {
        // X is measured back from the page width: width minus left margin plus 8, minus the
        // shape's X. With width 612, left margin 72 and X 100 that is 612 - 72 + 8 - 100 = 448.
        Rectangle horizontalRectangle = new Rectangle(
            (float)(shape.ParentParagraph.ParentSection.PageSetup.PageWidth -
                    shape.ParentParagraph.ParentSection.PageSetup.LeftMargin + 8) - shape.Bounds.X,
            shape.Bounds.Y, shape.Bounds.Width, shape.Bounds.Height);
        return horizontalRectangle;
    }

    /// <summary>
    /// Returns arrow annotation extracted from a shape.
    /// </summary>
    /// <param name="shape">Object representing a shape.</param>
    /// <param name="layoutCollector">Object representing a layout collector.</param>
    /// <returns>Extracted arrow annotation.</returns>
    private AnnotationInfo GetArrowAnnotation(Shape shape, LayoutCollector layoutCollector)
    {
        // Stays null, and the shape is skipped by the caller, unless the stroke ends pass the
        // arrow test.
        AnnotationInfo annotation = null;

        ArrowType startArrowType = shape.Stroke.StartArrowType;
        ArrowType endArrowType = shape.Stroke.EndArrowType;

        // Checking both orders accepts a line with an arrow head on exactly one end and None on
        // the other; a line with heads on both ends, or with none at all, is rejected.
        if (IsArrow(startArrowType, endArrowType) || IsArrow(endArrowType, startArrowType))
        {
            // Reuses the rectangle path for page, box, colour and position handling, then
            // overrides the Type it set, including a possible redaction type.
            annotation = GetRectangleAnnotation(shape, layoutCollector);
            annotation.Type = AnnotationType.Arrow;
            annotation.Opacity = Convert.ToSingle(shape.Fill.Opacity) / 255;
        }

        return annotation;
    }

    /// <summary>
    /// Checks if the specified shape is an arrow shape.
    /// </summary>
    /// <param name="startArrowType">Object representing a beginning of a line.</param>
    /// <param name="endArrowType">Object representing an end of a line.</param>
    /// <returns>True if the specified shape is an arrow shape, otherwise false.</returns>
    private bool IsArrow(ArrowType startArrowType, ArrowType endArrowType)
    {
        // True only when the second end is None and the first end is one of the arrow head kinds.
        return endArrowType.Equals(ArrowType.None) && IsArrow(startArrowType);
    }

    /// <summary>
    /// Checks if the specified shape is an arrow shape. 
    /// Arrow, Open and Stealth ends are treated equally.
    /// </summary>
    /// <param name="arrowType">Object representing a beginning or end of a line.</param>
    /// <returns>True if the specified shape is an arrow shape, otherwise false.</returns>
    private bool IsArrow(ArrowType arrowType)
    {
        // Arrow, Open and Stealth heads count as arrows; every other ArrowType, such as None,
        // returns false.
        return arrowType.Equals(ArrowType.Arrow)
               || arrowType.Equals(ArrowType.Open)
               || arrowType.Equals(ArrowType.Stealth);
    }

    /// <summary>
    /// Returns text field annotation extracted from a shape.
    /// </summary>
    /// <param name="shape">Object representing a shape.</param>
    /// <param name="layoutCollector">Object representing a layout collector.</param>
    /// <returns>Extracted text field annotation.</returns>
    private AnnotationInfo GetTextFieldAnnotation(Shape shape, LayoutCollector layoutCollector)
    {
        // Page, box and position come from the rectangle path; its area or redaction type is
        // replaced just below.
        AnnotationInfo annotation = GetRectangleAnnotation(shape, layoutCollector);

        annotation.Type = AnnotationType.TextField;
        // The text box's full range text becomes the field text as is, including any paragraph
        // marks it contains.
        annotation.FieldText = shape.Range.Text;

        // Font settings come from the first run of the first paragraph only; with no runs,
        // FontColor, FontFamily and FontSize keep their defaults.
        if (shape.FirstParagraph.Runs.Count > 0)
        {
            string fontColor = System.Drawing.ColorTranslator.ToHtml(shape.FirstParagraph.Runs[0].Font.Color).Replace("#", "");
            // An empty colour string falls back to "000000", so the parse yields 0 instead of
            // failing on empty input.
            annotation.FontColor = int.Parse(fontColor != "" ? fontColor : "000000", NumberStyles.HexNumber);
            annotation.FontFamily = shape.FirstParagraph.Runs[0].Font.Name;
            annotation.FontSize = shape.FirstParagraph.Runs[0].Font.Size;
        }
        // Reassigns opacity with the same formula GetRectangleAnnotation already used.
        annotation.Opacity = Convert.ToSingle(shape.Fill.Opacity) / 255;

        return annotation;
    }

    /// <summary>
    /// Returns additional annotations from text document.
    /// </summary>
    /// <param name="textDocument">Object representing the text document.</param>
    /// <returns>Returns list of additional annotations.</returns>
    private List<AnnotationInfo> GetAdditionalAnnotations(ZenbeMex.Document textDocument)
    {
        // Collects annotations for commented text ranges; shape annotations are handled separately
        // by GetEmbedAnnotations.
        List<AnnotationInfo> additionalAnnotations = new List<AnnotationInfo>();

        // Retrieve all the annotation start tags from the page
        NodeCollection commentStartRages = textDocument.GetChildNodes(NodeType.CommentRangeStart, true);

        // Retrieve all the annotation end tags from the page
        NodeCollection commentEndRages = textDocument.GetChildNodes(NodeType.CommentRangeEnd, true);

        // Retrieve all the annotation from the page
        NodeCollection comments = textDocument.GetChildNodes(NodeType.Comment, true);

        // One layout view of the document is shared by all the comment ranges processed below.
        AnnotationDocument annotationDocument = new AnnotationDocument(textDocument);
        
        // Each start tag is paired with every end tag of equal Id, and each pair with the first
        // comment of that Id. A start with no matching end or comment yields nothing, and repeated
        // end tags with one Id each produce their own annotations.
        foreach (CommentRangeStart commentRageStart in commentStartRages)
        {
            foreach (CommentRangeEnd commentRageEnd in commentEndRages)
            {
                if (commentRageStart.Id == commentRageEnd.Id)
                {
                    foreach (Comment comment in comments)
                    {
                        if (comment.Id != commentRageStart.Id)
                        {
                            continue;
                        }

                        additionalAnnotations.AddRange(
                            GetTextAnnotations(commentRageStart, commentRageEnd, comment, annotationDocument));
                        // Stops at the first comment with the matching Id; the loop over end tags
                        // keeps running.
                        break;
                    }
                }
            }
        }

        return additionalAnnotations;
    }

    /// <summary>
    /// Returns text annotations from text document.
    /// </summary>
    /// <param name="startTag">Starting annotation tag.</param>
    /// <param name="endTag">Ending annotation tag.</param>
    /// <returns>Returns list of text annotations.</returns>
    private List<AnnotationInfo> GetTextAnnotations(CommentRangeStart startTag, CommentRangeEnd endTag,
        Comment comment, AnnotationDocument annotationDocument)
    {
        // Finds the first Run among the siblings after the start tag, stopping at the end tag or
        // the end of the siblings. The resulting node is a Run, the end tag or null, and only a
        // Run later decides the formatting-based annotation type.
        Node node = startTag.NextSibling;
        while (node != endTag && node != null)
        {
            if (node is Run)
            {
                break;
            }

            node = node.NextSibling;
        }
        
        List<AnnotationInfo> annotations = new List<AnnotationInfo>();

        // Starts empty and is filled by the helpers below; GetStrikeout turns its contents into
        // the path and box.
        List<RectangleF> rectangleFList = new List<RectangleF>();

        ItemSequence<LayoutEntity> startEntities = annotationDocument.GetLayoutEntities(startTag);
        ItemSequence<LayoutEntity> endEntities = annotationDocument.GetLayoutEntities(endTag);

        // A range that starts and ends on the same page becomes a single annotation; otherwise
        // GetStrikeoutAnnotation returns two, one for the start page and one for the end page.
        if (startEntities.GetFirst().GetPageIndex() == endEntities.GetFirst().GetPageIndex())
        {
            annotations.Add(GetWordWrapAnnotation(comment, annotationDocument, 
                startEntities, endEntities, rectangleFList, node));
        }
        else
        {
            List<AnnotationInfo> strikeoutAnnotation = GetStrikeoutAnnotation(comment, annotationDocument, 
                startEntities, endEntities, rectangleFList, node);
            annotations.Add(strikeoutAnnotation[0]);
            annotations.Add(strikeoutAnnotation[1]);
        }
        
        return annotations;
    }

    /// <summary>
    /// Returns strikeout annotation from text document.
    /// </summary>
    /// <param name="comment">Object representing the text document's annotation.</param>
    /// <param name="annotationDocument">Object representing the document layout.</param>
    /// <param name="startEntities">Layout entities of the annotation start.</param>
    /// <param name="endEntities">Layout entities of the annotation end.</param>
    /// <param name="rectangleFList">Collection of annotation rectangles.</param>
    /// <param name="runningNode">Object representing node.</param>
    /// <returns>Returns strikeout annotation.</returns>
    private List<AnnotationInfo> GetStrikeoutAnnotation(Comment comment, AnnotationDocument annotationDocument,
        ItemSequence<LayoutEntity> startEntities, ItemSequence<LayoutEntity> endEntities,
        List<RectangleF> rectangleFList, Node runningNode)
    {
        // The page height is the reference for flipping Y: a line whose top is at 100 on a
        // 792-high page is stored at 692.
        RectangleF pageBounds = annotationDocument.GetPages()[startEntities.GetFirst().GetPageIndex() - 1].GetRectangle();
        float paraHeight = pageBounds.Height;

        // The parent of the first start entity is the line holding the start of the range.
        LayoutEntity parLine = startEntities.GetFirst().GetParent();

        // For a start inside a table cell, the walk goes line to cell to row to the container
        // holding the row. It then collects the start row and everything after it on the page.
        if (parLine.GetParent().GetNode().NodeType == NodeType.Cell)
        {
            bool ifFoundEnd = false;
            foreach (LayoutEntity currentNode in parLine.GetParent().GetParent().GetParent().GetChildEntities(false))
            {
                // The start row is recognised by being the cell's parent node and by its text
                // containing the start line's text; all non-empty lines of all its cells are
                // added.
                if (currentNode.GetNode().NodeType == NodeType.Row &&
                    currentNode.GetNode() == parLine.GetParent().GetNode().ParentNode &&
                    currentNode.GetText().Contains(parLine.GetText()))
                {
                    foreach (LayoutEntity cell in currentNode.GetChildEntities(LayoutEntityType.Cell, false))
                    {
                        foreach (LayoutEntity line in cell.GetChildEntities(LayoutEntityType.Line, false))
                        {
                            if (line.GetText() != "")
                            {
                                AddRectangle(rectangleFList, paraHeight, line);
                            }
                        }
                    }

                    ifFoundEnd = true;
                }
                else if (ifFoundEnd)
                {
                    // After the start row, later rows add their non-empty cell lines, and other
                    // blocks are added whole unless their text is empty or just "\r".
                    if (currentNode.GetNode().NodeType == NodeType.Row)
                    {
                        foreach (LayoutEntity cell in currentNode.GetChildEntities(LayoutEntityType.Cell, false))
                        {
                            foreach (LayoutEntity line in cell.GetChildEntities(LayoutEntityType.Line, false))
                            {
                                if (line.GetText() != "")
                                {
                                    AddRectangle(rectangleFList, paraHeight, line);
                                }
                            }
                        }

                        continue;
                    }

                    if (currentNode.GetText() != "\r" && currentNode.GetText() != "")
                    {
                        AddRectangle(rectangleFList, paraHeight, currentNode);
                    }
                }
            }
        }
        else if (parLine.GetParent().GetNode().NodeType == NodeType.Body)
        {
            RectangleF startBounds = startEntities.GetFirst().GetRectangle();
            // Example: start X 150 on a line spanning X 72 with width 468 gives a width of 72 +
            // 468 - 150 = 390.
            rectangleFList.Add(new RectangleF(startBounds.X, paraHeight - startBounds.Y,
                parLine.GetRectangle().X + parLine.GetRectangle().Width - startBounds.X,
                startBounds.Height));
            bool founder = false;
            foreach (LayoutEntity layoutBlock in parLine.GetParent().GetChildEntities(false))
            {
                if (layoutBlock == parLine)
                {
                    founder = true;
                    continue;
                }

                if (!founder)
                {
                    continue;
                }

                if (layoutBlock.GetNode().NodeType == NodeType.Row)
                {
                    foreach (LayoutEntity cell in layoutBlock.GetChildEntities(LayoutEntityType.Cell, false))
                    {
                        foreach (LayoutEntity line in cell.GetChildEntities(LayoutEntityType.Line, false))
                        {
                            if (line.GetText() != "")
                            {
                                AddRectangle(rectangleFList, paraHeight, line);
                            }
                        }
                    }

                    continue;
                }

                if (layoutBlock.GetText() != "\r" && layoutBlock.GetText() != "")
                {
                    AddRectangle(rectangleFList, paraHeight, layoutBlock);
                }
            }
        }

        // The start-page annotation is built here, converting the page index to zero-based;
        // GetStrikeout has already serialized the list into SvgPath, so clearing it afterwards is
        // safe and lets the end page start fresh.
        AnnotationInfo strikeout1 = GetStrikeout(comment, runningNode, rectangleFList, startEntities.GetFirst().GetPageIndex() - 1, paraHeight);
        rectangleFList.Clear();

        // The end page has its own height, so Y values for the second half are flipped against
        // that page.
        RectangleF endPageBounds = annotationDocument.GetPages()[endEntities.GetFirst().GetPageIndex() - 1].GetRectangle();
        paraHeight = endPageBounds.Height;

        // endLine decides whether the end sits in a cell or the body, and lastLine, the parent of
        // the last end entity, marks where collection stops.
        LayoutEntity endLine = endEntities.GetFirst().GetParent();
        LayoutEntity lastLine = endEntities.GetLast().GetParent();

        // For an end inside a cell, the walk starts at the top of the container and adds rows and
        // blocks until lastLine is reached.
        if (endLine.GetParent().GetNode().NodeType == NodeType.Cell)
        {
            bool i = false;
            foreach (LayoutEntity layoutBlock1 in endLine.GetParent().GetParent().GetParent().GetChildEntities(false))
            {
                if (i)
                {
                    break;
                }

                if (layoutBlock1.GetNode().NodeType == NodeType.Row)
                {
                    foreach (LayoutEntity cell in layoutBlock1.GetChildEntities(LayoutEntityType.Cell, false))
                    {
                        foreach (LayoutEntity line in cell.GetChildEntities(LayoutEntityType.Line, false))
                        {
                            // Lines with text are added whole. The last line is also added whole
                            // when it has text, and then its spans are added one by one up to, but
                            // not including, the span whose rectangle equals the end entity's.
                            if (line.GetText() != "" || line == lastLine)
                            {
                                if (line != lastLine || line.GetText() != "")
                                {
                                    AddRectangle(rectangleFList, paraHeight, line);
                                }

                                if (line == lastLine)
                                {
                                    foreach (LayoutEntity span in line.GetChildEntities(LayoutEntityType.Span, false))
                                    {
                                        if (span.GetRectangle() == endEntities.GetFirst().GetRectangle())
                                        {
                                            i = true;
                                            break;
                                        }

                                        AddRectangle(rectangleFList, paraHeight, span);
                                    }

                                    // Reaching lastLine ends the walk even if no span matched the
                                    // end rectangle.
                                    i = true;
                                    break;
                                }
                            }
                        }

                        if (i)
                        {
                            break;
                        }
                    }

                    continue;
                }

                // In the body, the last line is cut at the end entity: from the line's X to the
                // end's X, so an end at X 200 on a line at X 72 gives a width of 128.
                if (layoutBlock1 == lastLine)
                {
                    rectangleFList.Add(new RectangleF(layoutBlock1.GetRectangle().X,
                        paraHeight - layoutBlock1.GetRectangle().Y,
                        endEntities.GetFirst().GetRectangle().X - layoutBlock1.GetRectangle().X,
                        layoutBlock1.GetRectangle().Height));
                    break;
                }

                if (layoutBlock1.GetText() != "\r" && layoutBlock1.GetText() != "")
                {
                    AddRectangle(rectangleFList, paraHeight, layoutBlock1);
                }
            }
        }
        else if (endLine.GetParent().GetNode().NodeType == NodeType.Body)
        {
            // For an end in the body, every block from the top of the end page's body is added
            // until lastLine, applying the same row and span rules as the cell branch.
            bool ifBreak = false;
            foreach (LayoutEntity layoutBlock1 in endLine.GetParent().GetChildEntities(false))
            {
                if (ifBreak)
                {
                    break;
                }

                if (layoutBlock1.GetNode().NodeType == NodeType.Row)
                {
                    foreach (LayoutEntity cell in layoutBlock1.GetChildEntities(LayoutEntityType.Cell, false))
                    {
                        foreach (LayoutEntity line in cell.GetChildEntities(LayoutEntityType.Line, false))
                        {
                            if (line.GetText() != "" || line == lastLine)
                            {
                                if (line != lastLine || line.GetText() != "")
                                {
                                    AddRectangle(rectangleFList, paraHeight, line);
                                }

                                if (line == lastLine)
                                {
                                    foreach (LayoutEntity span in line.GetChildEntities(LayoutEntityType.Span, false))
                                    {
                                        if (span.GetRectangle() == endEntities.GetFirst().GetRectangle())
                                        {
                                            ifBreak = true;
                                            break;
                                        }

                                        AddRectangle(rectangleFList, paraHeight, span);
                                    }

                                    ifBreak = true;
                                    break;
                                }
                            }
                        }

                        if (ifBreak)
                        {
                            break;
                        }
                    }

                    continue;
                }

                if (layoutBlock1 == lastLine)
                {
                    rectangleFList.Add(new RectangleF(layoutBlock1.GetRectangle().X,
                        paraHeight - layoutBlock1.GetRectangle().Y,
                        endEntities.GetFirst().GetRectangle().X - layoutBlock1.GetRectangle().X,
                        layoutBlock1.GetRectangle().Height));
                    break;
                }

                if (layoutBlock1.GetText() != "\r" && layoutBlock1.GetText() != "")
                {
                    AddRectangle(rectangleFList, paraHeight, layoutBlock1);
                }
            }
        }

        // The second annotation uses the end page's zero-based index and height; both share the
        // same comment and running node.
        AnnotationInfo strikeout2 = GetStrikeout(comment, runningNode, rectangleFList, endEntities.GetFirst().GetPageIndex() - 1, paraHeight);
        List<AnnotationInfo> wordWrapAnnotation = new List<AnnotationInfo>();
        wordWrapAnnotation.Add(strikeout1);
        wordWrapAnnotation.Add(strikeout2);
        return wordWrapAnnotation;
    }

    /// <summary>
    /// Returns word wrap annotation from text document.
    /// </summary>
    /// <param name="comment">Object representing the text document's annotation.</param>
    /// <param name="annotationDocument">Object representing the document layout.</param>
    /// <param name="startEntities">Layout entities of the annotation start.</param>
    /// <param name="endEntities">Layout entities of the annotation end.</param>
    /// <param name="rectangleFList">Collection of annotation rectangles.</param>
    /// <param name="runningNode">Object representing node.</param>
    /// <returns>Returns word wrap annotation.</returns>
    private AnnotationInfo GetWordWrapAnnotation(Comment comment, AnnotationDocument annotationDocument,
        ItemSequence<LayoutEntity> startEntities, ItemSequence<LayoutEntity> endEntities,
        List<RectangleF> rectangleFList, Node runningNode)
    {
        // Handles ranges whose start and end are on the same page and builds a single annotation
        // from the rectangles it collects.
        RectangleF pageBounds = annotationDocument.GetPages()[startEntities.GetFirst().GetPageIndex() - 1].GetRectangle();
        float paraHeight = pageBounds.Height;
        RectangleF paragraphBounds = startEntities.GetFirst().GetRectangle();
        AnnotationInfo wordWrap;
        // Start and end tops less than 3 units apart count as one line: one rectangle from start X
        // to end X, so X 72 to X 200 gives width 128.
        if (Math.Abs(paragraphBounds.Y - endEntities.GetFirst().GetRectangle().Y) < 3)
        {
            rectangleFList.Add(new RectangleF(startEntities.GetFirst().GetRectangle().X, paraHeight - startEntities.GetFirst().GetRectangle().Y,
                endEntities.GetFirst().GetRectangle().X - startEntities.GetFirst().GetRectangle().X, startEntities.GetFirst().GetRectangle().Height));
        }
        else
        {
            LayoutEntity currentNode = startEntities.GetFirst().GetParent();
            LayoutEntity endParagraphV = endEntities.GetFirst().GetParent();
            // The four branches cover every pairing of body and cell for the start and end lines;
            // a container of any other kind adds nothing, and GetStrikeout then receives an empty
            // list and sets no Box.
            if (endParagraphV.GetParent().GetNode().NodeType == NodeType.Body &&
                currentNode.GetParent().GetNode().NodeType == NodeType.Cell)
            {
                HandleFirstPartCellBodyCase(currentNode, endParagraphV, endEntities, rectangleFList, paraHeight);
            }
            else if (endParagraphV.GetParent().GetNode().NodeType == NodeType.Body &&
                     currentNode.GetParent().GetNode().NodeType == NodeType.Body)
            {
                HandleFirstPartBodyBodyCase(annotationDocument, startEntities, currentNode, endParagraphV, endEntities, rectangleFList);
            }
            else if (currentNode.GetParent().GetNode().NodeType == NodeType.Body &&
                     endParagraphV.GetParent().GetNode().NodeType == NodeType.Cell)
            {
                HandleFirstPartBodyCellCase(annotationDocument, startEntities, currentNode, endParagraphV, endEntities, rectangleFList);
            }
            else if (currentNode.GetParent().GetNode().NodeType == NodeType.Cell &&
                     endParagraphV.GetParent().GetNode().NodeType == NodeType.Cell)
            {
                HandleFirstPartCellCellCase(currentNode, endParagraphV, endEntities, rectangleFList, paraHeight);
            }
        }
        // The single annotation is placed on the start page, converted to a zero-based index.
        wordWrap = GetStrikeout(comment, runningNode, rectangleFList, startEntities.GetFirst().GetPageIndex() - 1, paraHeight);
        return wordWrap;
    }

    /// <summary>
    /// Collects the rectangles of a range that starts and ends inside table cells.
    /// </summary>
    private void HandleFirstPartCellCellCase(LayoutEntity startLine, LayoutEntity endLine,
        ItemSequence<LayoutEntity> endEntities, List<RectangleF> rectangleFList, float paraHeight)
    {
        // done stops the walk once the end span is reached, and found marks that the start row has
        // been passed.
        bool done = false;
        bool found = false;
        foreach (LayoutEntity entity in startLine.GetParent().GetParent().GetParent().GetChildEntities(false))
        {
            if (done)
            {
                break;
            }

            // The start row is the cell's parent node whose text contains the start line's text;
            // its non-empty lines are added until the end line is reached.
            if (entity.GetNode().NodeType == NodeType.Row &&
                entity.GetNode() == startLine.GetParent().GetNode().ParentNode &&
                entity.GetText().Contains(startLine.GetText()))
            {
                foreach (LayoutEntity cell in entity.GetChildEntities(LayoutEntityType.Cell, false))
                {
                    foreach (LayoutEntity line in cell.GetChildEntities(LayoutEntityType.Line, false))
                    {
                        if (line.GetText() != "")
                        {
                            if (line != endLine)
                            {
                                AddRectangle(rectangleFList, paraHeight, line);
                            }

                            // In the end line only the spans before the one whose rectangle equals
                            // the end entity's are added, and the walk then stops.
                            if (line == endLine)
                            {
                                foreach (LayoutEntity span in line.GetChildEntities(LayoutEntityType.Span, false))
                                {
                                    if (span.GetRectangle() == endEntities.GetFirst().GetRectangle())
                                    {
                                        done = true;
                                        break;
                                    }

                                    AddRectangle(rectangleFList, paraHeight, span);
                                }

                                done = true;
                                break;
                            }
                        }
                    }

                    if (done)
                    {
                        break;
                    }
                }

                found = true;
            }
            else if (found)
            {
                if (entity.GetNode().NodeType == NodeType.Row)
                {
                    foreach (LayoutEntity cell in entity.GetChildEntities(LayoutEntityType.Cell, false))
                    {
                        foreach (LayoutEntity line in cell.GetChildEntities(LayoutEntityType.Line, false))
                        {
                            if (line.GetText() != "")
                            {
                                if (line != endLine)
                                {
                                    AddRectangle(rectangleFList, paraHeight, line);
                                }

                                if (line == endLine)
                                {
                                    foreach (LayoutEntity span in line.GetChildEntities(LayoutEntityType.Span, false))
                                    {
                                        if (span.GetRectangle() == endEntities.GetFirst().GetRectangle())
                                        {
                                            done = true;
                                            break;
                                        }

                                        AddRectangle(rectangleFList, paraHeight, span);
                                    }

                                    done = true;
                                    break;
                                }
                            }
                        }

                        if (done)
                        {
                            break;
                        }
                    }

                    continue;
                }

                AddRectangle(rectangleFList, paraHeight, entity);
            }
        }
    }

    /// <summary>
    /// Collects the rectangles of a range that starts and ends in the document body.
    /// </summary>
    private void HandleFirstPartBodyBodyCase(AnnotationDocument annotationDocument, ItemSequence<LayoutEntity> startEntities,
        LayoutEntity startLine, LayoutEntity endLine, ItemSequence<LayoutEntity> endEntities, List<RectangleF> rectangleFList)
    {
        // Both values come from the same start page rectangle; paraHeight is the height used to
        // flip Y.
        RectangleF pageBounds = annotationDocument.GetPages()[startEntities.GetFirst().GetPageIndex() - 1].GetRectangle();
        float paraHeight = pageBounds.Height;
        RectangleF pageSize = annotationDocument.GetPages()[startEntities.GetFirst().GetPageIndex() - 1].GetRectangle();
        float pageWidth = pageSize.Width;
        RectangleF startBounds = startEntities.GetFirst().GetRectangle();
        // The first rectangle runs from the start entity to the right edge of the start line.
        rectangleFList.Add(new RectangleF(startBounds.X, paraHeight - startBounds.Y,
            startLine.GetRectangle().X + startLine.GetRectangle().Width - startBounds.X,
            startBounds.Height));

        bool found = false;
        // Only entries after the start line contribute, including rows, whose non-empty cell lines
        // are all added.
        foreach (LayoutEntity entity in startLine.GetParent().GetChildEntities(false))
        {
            if (entity == startLine)
            {
                found = true;
            }
            else if (found)
            {
                if (entity.GetNode().NodeType == NodeType.Row)
                {
                    foreach (LayoutEntity cell in entity.GetChildEntities(LayoutEntityType.Cell, false))
                    {
                        foreach (LayoutEntity line in cell.GetChildEntities(LayoutEntityType.Line, false))
                        {
                            if (line.GetText() != "")
                            {
                                AddRectangle(rectangleFList, paraHeight, line);
                            }
                        }
                    }

                    continue;
                }

                // The end line is cut at the end entity's X; if the end lies at or left of the
                // line's X, the width would be zero or negative, so nothing is added and the walk
                // stops.
                if (entity == endLine)
                {
                    RectangleF endBounds = endEntities.GetFirst().GetRectangle();
                    if (!(endBounds.X - entity.GetRectangle().X > 0f))
                    {
                        break;
                    }

                    rectangleFList.Add(new RectangleF(entity.GetRectangle().X, paraHeight - entity.GetRectangle().Y,
                        endEntities.GetFirst().GetRectangle().X - entity.GetRectangle().X, entity.GetRectangle().Height));
                    break;
                }

                // Blocks between the start and end lines are added whole.
                AddRectangle(rectangleFList, paraHeight, entity);
            }
        }
    }

    /// <summary>
    /// Collects the rectangles of a range that starts in a table cell and ends in the document body.
    /// </summary>
    private void HandleFirstPartCellBodyCase(LayoutEntity startLine, LayoutEntity endLine,
        ItemSequence<LayoutEntity> endEntities, List<RectangleF> rectangleFList, float paraHeight)
    {
        bool found = false;
        // Walks the body that holds the end line; the start row is matched by node and text, and
        // all its non-empty cell lines are added.
        foreach (LayoutEntity entity in endLine.GetParent().GetChildEntities(false))
        {
            if (entity.GetNode().NodeType == NodeType.Row &&
                entity.GetNode() == startLine.GetParent().GetNode().ParentNode &&
                entity.GetText().Contains(startLine.GetText()))
            {
                foreach (LayoutEntity cell in entity.GetChildEntities(LayoutEntityType.Cell, false))
                {
                    foreach (LayoutEntity line in cell.GetChildEntities(LayoutEntityType.Line, false))
                    {
                        if (line.GetText() != "")
                        {
                            AddRectangle(rectangleFList, paraHeight, line);
                        }
                    }
                }

                found = true;
            }
            else if (found)
            {
                if (entity.GetNode().NodeType == NodeType.Row)
                {
                    foreach (LayoutEntity cell in entity.GetChildEntities(LayoutEntityType.Cell, false))
                    {
                        foreach (LayoutEntity line in cell.GetChildEntities(LayoutEntityType.Line, false))
                        {
                            if (line.GetText() != "")
                            {
                                AddRectangle(rectangleFList, paraHeight, line);
                            }
                        }
                    }

                    continue;
                }

                if (entity == endLine)
                {
                    RectangleF endBounds = endEntities.GetFirst().GetRectangle();
                    // An end at or left of the line's own X adds nothing, and the walk stops
                    // there.
                    if (!(endBounds.X - entity.GetRectangle().X > 0f))
                    {
                        break;
                    }

                    rectangleFList.Add(new RectangleF(entity.GetRectangle().X, paraHeight - entity.GetRectangle().Y,
                        endEntities.GetFirst().GetRectangle().X - entity.GetRectangle().X, entity.GetRectangle().Height));
                    break;
                }

                AddRectangle(rectangleFList, paraHeight, entity);
            }
        }
    }

    /// <summary>
    /// Adds the bounds of a layout entity, flipped against the given height.
    /// </summary>
    private void AddRectangle(List<RectangleF> rectangleFList, float paraHeight, LayoutEntity entity)
    {
        // Only Y changes: it becomes height minus Y, so a rectangle at (72, 100, 300, 14) on a
        // 792-high page is stored as (72, 692, 300, 14).
        rectangleFList.Add(new RectangleF(entity.GetRectangle().X, paraHeight - entity.GetRectangle().Y,
            entity.GetRectangle().Width, entity.GetRectangle().Height));
    }

    /// <summary>
    /// Collects the rectangles of a range that starts in the document body and ends in a table cell.
    /// </summary>
    private void HandleFirstPartBodyCellCase(AnnotationDocument annotationDocument, ItemSequence<LayoutEntity> startEntities,
        LayoutEntity startLine, LayoutEntity endLine, ItemSequence<LayoutEntity> endEntities, List<RectangleF> rectangleFList)
    {
        // Both values come from the same start page rectangle; paraHeight is the height used to
        // flip Y.
        RectangleF pageBounds = annotationDocument.GetPages()[startEntities.GetFirst().GetPageIndex() - 1].GetRectangle();
        float paraHeight = pageBounds.Height;
        RectangleF pageSize = annotationDocument.GetPages()[startEntities.GetFirst().GetPageIndex() - 1].GetRectangle();
        float pageWidth = pageSize.Width;
        RectangleF startBounds = startEntities.GetFirst().GetRectangle();
        // The first rectangle runs from the start entity to the right edge of the start line.
        rectangleFList.Add(new RectangleF(startBounds.X, paraHeight - startBounds.Y,
            startLine.GetRectangle().X + startLine.GetRectangle().Width - startBounds.X,
            startBounds.Height));

        bool found = false;
        bool done = false;
        // After the start line, body blocks are added whole and rows follow the last-line span
        // rules; done ends the walk once the end line's spans have been handled.
        foreach (LayoutEntity entity in startLine.GetParent().GetChildEntities(false))
        {
            if (done)
            {
                break;
            }

            if (entity == startLine)
            {
                found = true;
            }
            else if (found)
            {
                if (entity.GetNode().NodeType == NodeType.Row)
                {
                    foreach (LayoutEntity cell in entity.GetChildEntities(LayoutEntityType.Cell, false))
                    {
                        foreach (LayoutEntity line in cell.GetChildEntities(LayoutEntityType.Line, false))
                        {
                            if (line.GetText() != "" || line == endLine)
                            {
                                if (line != endLine || line.GetText() != "")
                                {
                                    AddRectangle(rectangleFList, paraHeight, line);
                                }

                                if (line == endLine)
                                {
                                    foreach (LayoutEntity span in line.GetChildEntities(LayoutEntityType.Span, false))
                                    {
                                        if (span.GetRectangle() == endEntities.GetFirst().GetRectangle())
                                        {
                                            done = true;
                                            break;
                                        }

                                        AddRectangle(rectangleFList, paraHeight, span);
                                    }

                                    done = true;
                                    break;
                                }
                            }
                        }

                        if (done)
                        {
                            break;
                        }
                    }

                    continue;
                }

                // A body block equal to the end line is added whole rather than clipped.
                if (entity == endLine)
                {
                    AddRectangle(rectangleFList, paraHeight, entity);
                    break;
                }

                AddRectangle(rectangleFList, paraHeight, entity);
            }
        }
    }

    /// <summary>
    /// Computes the text annotation Bounds and text content for the specified set of annotation rectangles. 
    /// </summary>
    /// <param name="comment">Object representing the text document's annotation.</param>
    /// <param name="runningNode">Object representing node.</param>
    /// <param name="rectangleFList">Collection of strikeout rectangles.</param>
    /// <param name="i">An integer that represents the index of the page.</param>
    /// <param name="h">A number that represents the height of the page.</param>
    /// <returns>The annotation built from the rectangles.</returns>
    private AnnotationInfo GetStrikeout(Comment comment, Node runningNode, List<RectangleF> rectangleFList, int i, float h)
    {
        // Builds a text annotation from the collected rectangles, with a single reply that carries
        // the comment's text, author and date.
        var annotationInfo = new AnnotationInfo();
        annotationInfo.Replies =
            new AnnotationReplyInfo[]
            {
                new AnnotationReplyInfo()
            };
        annotationInfo.Replies[0].Guid = Guid.NewGuid().ToString();
        // Every \x0005 character is removed from the comment text before it is stored as the reply
        // message.
        annotationInfo.Replies[0].Message = comment.GetText().Replace("\x0005", "");
        annotationInfo.Replies[0].UserName = comment.Author;
        annotationInfo.Replies[0].RepliedOn = comment.DateTime;
        Run run = runningNode as Run;
        // A Run decides the type through its formatting; the end tag or null falls back to plain
        // Text.
        annotationInfo.Type = (run != null) ? GetRunType(run) : AnnotationType.Text;

        // Only underlined runs take a background colour, parsed from the underline colour's HTML
        // form without '#'; an empty string leaves the default.
        if (annotationInfo.Type == AnnotationType.TextUnderline && run != null)
        {
            var underlyingColor = System.Drawing.ColorTranslator.ToHtml(run.Font.UnderlineColor).Replace("#", "");
            if (underlyingColor != "")
            {
                annotationInfo.BackgroundColor = int.Parse(underlyingColor, NumberStyles.HexNumber);
            }
        }

        annotationInfo.PageNumber = i;
        // Each rectangle becomes four corner points, and these are serialized into the SVG path
        // that is stored on the annotation.
        annotationInfo.SvgPath = AnnotationShapeUtils.SerializePoints(GetArrayOfPointsFromRectanglesArray(rectangleFList));
        // The path is parsed back into rectangles, and the box is computed from the first and last
        // of them.
        List<RectangleF> rect = AnnotationShapeUtils.ToRectangles(AnnotationShapeUtils.ParseCoordinateList(annotationInfo.SvgPath));
        if (rect.Count > 0)
        {
            // X is the first rectangle's X and Y is unflipped with h. Width runs to the last
            // rectangle's right edge and height from the first Y down to the bottom of the last.
            // Example with h 792, first (72, 692, 300, 14) and last (72, 650, 120, 14): box (72,
            // 100, 120, 28).
            annotationInfo.Box = new Rectangle(rect[0].X, h - rect[0].Y, Math.Abs((rect[rect.Count - 1].X + rect[rect.Count - 1].Width - rect[0].X)), rect[0].Y - (rect[rect.Count - 1].Y + rect[rect.Count - 1].Height));
            // The position keeps a fixed X of 852 and takes the box's Y; with no rectangles,
            // neither Box nor position is set.
            annotationInfo.AnnotationPosition = new GalnoRas.Annotation.Domain.Point(852, annotationInfo.Box.Y);
        }
        return annotationInfo;
    }

    /// <summary>
    /// The checks run in a fixed priority: a run that is both struck through and underlined is
    /// reported as TextStrikeout.
    /// </summary>
    private AnnotationType GetRunType(Run run)
    {
        if (run.Font.StrikeThrough)
        {
            return AnnotationType.TextStrikeout;
        }
        // Only single underlines qualify; other underline styles fall through to the highlight
        // check.
        if (run.Font.Underline == Underline.Single)
        {
            return AnnotationType.TextUnderline;
        } 
        // Color equality also compares whether a colour is named, so a black built from ARGB
        // values differs from Color.Black; the Name comparison covers that case.
        if (run.Font.HighlightColor == System.Drawing.Color.Black || run.Font.HighlightColor.Name == "ff000000")
        {
            return AnnotationType.TextRedaction;
        }
        return AnnotationType.Text;
    }

    /// <summary>
    /// Produces four points per rectangle, so n rectangles give 4n points, in the order (X, Y),
    /// (X+W, Y), (X, Y+H), (X+W, Y+H); for example (10, 20, 5, 2) gives (10,20), (15,20), (10,22),
    /// (15,22).
    /// </summary>
    internal List<PointF> GetArrayOfPointsFromRectanglesArray(List<RectangleF> inputRectangles)
    {
        List<PointF> returnPoints = new List<PointF>();
        foreach (RectangleF inputRectangle in inputRectangles)
        {
            returnPoints.Add(new PointF(inputRectangle.X, inputRectangle.Y));
            returnPoints.Add(new PointF(inputRectangle.X + inputRectangle.Width, inputRectangle.Y));
            returnPoints.Add(new PointF(inputRectangle.X, inputRectangle.Y + inputRectangle.Height));
            returnPoints.Add(new PointF(inputRectangle.X + inputRectangle.Width, inputRectangle.Y + inputRectangle.Height));
        }

        return returnPoints;
    }

}
