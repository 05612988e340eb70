using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using ZenbeMex;
using ZenbeMex.Drawing;
using ZenbeMex.Layout;
using GalnoRas.Annotation.Common.Logger;
using GalnoRas.Annotation.Domain;
using GalnoRas.Annotation.Exception;

/// <summary>
/// Class for annotating Words document.
/// </summary>
internal sealed class AnnotationDocxExporter : IAnnotationRenderer
{
    /// <summary>
    /// Index of comment for adding in document.
    /// </summary>
    private int _commentId;

    /// <summary>
    /// Localized resources.
    /// </summary>
    private readonly IStringFormatter _resources;

    /// <summary>
    /// Culture info.
    /// </summary>
    private readonly CultureInfo _culture = new CultureInfo("en-US");

    /// <summary>
    /// Initializes a new instance of the <see cref="AnnotationDocxExporter"/> class.
    /// Constructor.
    /// </summary>
    public AnnotationDocxExporter()
    {
        // Called on the type rather than on this instance, with en-US unless another culture is
        // given.
        AnnotationTextMapper.SetCulture(this._culture);
        this._resources = new LocalizedResources();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AnnotationDocxExporter"/> class.
    /// </summary>
    /// <param name="culture">Culture info.</param>
    public AnnotationDocxExporter(CultureInfo culture)
    {
        AnnotationTextMapper.SetCulture(culture);
        this._culture = culture;
        this._resources = new LocalizedResources();
    }

    /// <summary>
    /// Return stream with edited document.
    /// </summary>
    /// <param name="documentStream"> Document stream. </param>
    /// <param name="shapes"> List of annotation objects. </param>
    /// <param name="loadOptions"> Options with password for load document from stream.</param>
    /// <returns> Stream. </returns>
    public Stream AddAnnotations(Stream documentStream, List<AnnotationInfo> shapes, SourceInfo loadOptions)
    {
        // The single-string LoadOptions constructor takes a password, read here from GetName;
        // GetOwner gives the format used when saving.
        var options = new LoadOptions(loadOptions.GetName());
        var document = new Document(documentStream, options);
        return this.RenderAnnotations(document, shapes, loadOptions.GetOwner());
    }

    /// <summary>
    /// Return stream with edited document.
    /// </summary>
    /// <param name="documentStream"> Document stream. </param>
    /// <param name="shapes"> List of annotation objects. </param>
    /// <returns> Stream. </returns>
    public Stream AddAnnotations(Stream documentStream, List<AnnotationInfo> shapes)
    {
        return this.AddAnnotations(documentStream, shapes, new SourceInfo());
    }

    /// <summary>
    /// Annotate AnnotationInfo document.
    /// </summary>
    /// <param name="document"> Document for annotation. </param>
    /// <param name="shapes"> List with array with shapes. </param>
    /// <param name="fileType"> Type of file. </param>
    /// <returns> Stream with edited document. </returns>
    internal Stream RenderAnnotations(Document document, List<AnnotationInfo> shapes, DocumentFormat fileType) 
    {
        foreach (var item in shapes)
        {
            // Input page numbers are zero-based while LayoutCollector page indexes start at 1. The
            // items in the caller's list are changed in place, and a null page number stays null.
            item.PageNumber = item.PageNumber + 1;
        }

        // Comment ids restart at 0 for each render.
        this._commentId = 0;

        // use document wrapper to find text positions
        var wordsDocument = new AnnotationDocument(document);
        // Replacements run last among the text annotations; they remove runs and rewrite text, so
        // anything applied after them would see the changed runs.
        this.ApplyTextComments(wordsDocument, shapes);
        this.ApplyStrikeouts(wordsDocument, shapes);
        this.ApplyUnderlines(wordsDocument, shapes);
        this.ApplyRedactions(wordsDocument, shapes);
        this.ApplyTextReplacements(wordsDocument, shapes);

        // adding shapes into document to show right position of shapes
        this.AddTextFieldAnnotations(document, shapes);
        this.AddRectangleAnnotations(document, shapes);
        this.AddAreaAnnotations(document, shapes);
        this.AddArrowAnnotations(document, shapes);
        this.AddPointAnnotations(document, shapes);

        // save document
        {
            var saveFormat = this.GetSaveFormat(fileType);
            // Save writes into the stream and leaves its position at the end; readers must rewind
            // it.
            var mStream = new MemoryStream();
            document.Save(mStream, saveFormat);
            return mStream;
        }
    }

    /// <summary>
    /// Return save format for the file type.
    /// </summary>
    /// <param name="fileType"> Type of file. </param>
    /// <returns> Save format, Docx by default. </returns>
    private SaveFormat GetSaveFormat(DocumentFormat fileType)
    {
        // Formats not listed fall back to Docx.
        var result = SaveFormat.Docx;
        var formats = new Dictionary<DocumentFormat, SaveFormat>();
        formats.Add(DocumentFormat.Doc, SaveFormat.Doc);
        formats.Add(DocumentFormat.Docx, SaveFormat.Docx);
        formats.Add(DocumentFormat.Dot, SaveFormat.Dot);
        formats.Add(DocumentFormat.Dotm, SaveFormat.Dotm);
        formats.Add(DocumentFormat.Dotx, SaveFormat.Dotx);
        formats.Add(DocumentFormat.Docm, SaveFormat.Docm);
        formats.Add(DocumentFormat.Rtf, SaveFormat.Rtf);
        formats.Add(DocumentFormat.Txt, SaveFormat.Text);
        formats.Add(DocumentFormat.Odt, SaveFormat.Odt);
        formats.Add(DocumentFormat.Ott, SaveFormat.Ott);
        if (formats.ContainsKey(fileType))
        {
            result = formats[fileType];
        }

        return result;
    }

    /// <summary>
    /// Return info of all objects in document.
    /// </summary>
    /// <param name="documentStream"> Document stream. </param>
    /// <returns> List of info of objects. </returns>
    public AnnotationInfo[] GetDocumentInfo(Stream documentStream)
    {
        var document = new Document(documentStream);
        var documentService = new DocumentAnnotationConverter();
        return documentService.GetAnnotations(document);
    }

    /// <summary>
    ///  Return info of all objects in document.
    /// </summary>
    /// <param name="documentStream"> Document stream. </param>
    /// <param name="password">Load options.</param>
    /// <returns> List of info of objects. </returns>
    public AnnotationInfo[] GetDocumentInfo(Stream documentStream, string password)
    {
        var options = new LoadOptions(password);
        var document = new Document(documentStream, options);
        var documentService = new DocumentAnnotationConverter();
        return documentService.GetAnnotations(document);
    }

    /// <summary>
    /// Return flatten document.
    /// </summary>
    /// <param name="documentStream"> Document stream. </param>
    /// <returns> Stream with edited document. </returns>
    public Stream ExportDocument(Stream documentStream)
    {
        var document = new Document(documentStream);
        return this.ExportToDocx(document);
    }

    /// <summary>
    /// Return flatten document.
    /// </summary>
    /// <param name="documentStream"> Document stream. </param>
    /// <param name="password"> Load options.</param>
    /// <returns> Stream with edited document. </returns>
    public Stream ExportDocumentWithOptions(Stream documentStream, string password)
    {
        var options = new LoadOptions(password);
        var document = new Document(documentStream, options);

        return this.ExportToDocx(document);
    }

    /// <summary>
    /// Return flatten document.
    /// </summary>
    /// <param name="document"> Document. </param>
    /// <returns> Stream with edited document. </returns>
    internal Stream ExportToDocx(Document document)
    {
        // Comment ranges are read to reset run formatting and removed in the same step;
        // RemoveShapes then drops the drawn annotations.
        this.ApplyCommentRangeMarkup(document);
        this.RemoveShapes(document);
        Stream result = new MemoryStream();
        // Always saved as Docx, whatever the input format.
        document.Save(result, SaveFormat.Docx);

        return result;
    }

    /// <summary>
    ///  Remove text annotations and left only content. 
    /// </summary>
    /// <param name="document"> Document. </param>
    internal void ApplyCommentRangeMarkup(Document document)
    {
        NodeCollection starts = document.GetChildNodes(NodeType.CommentRangeStart, true);
        NodeCollection ends = document.GetChildNodes(NodeType.CommentRangeEnd, true);
        NodeCollection comments = document.GetChildNodes(NodeType.Comment, true);

        // Each start is compared with every end and every comment by id, so the work grows with
        // the product of the three counts.
        foreach (CommentRangeStart start in starts)
        {
            foreach (CommentRangeEnd end in ends)
            {
                if (start.Id == end.Id)
                {
                    foreach (Comment comment in comments)
                    {
                        if (comment.Id == start.Id)
                        {
                            // get content
                            Node node = start.NextSibling;
                            // Looks for the first run after the range start among its siblings;
                            // with none the comment is skipped.
                            while (node != end && node != null)
                            {
                                if (node is Run)
                                {
                                    break;
                                }

                                node = node.NextSibling;
                            }

                            if (!(node is Run))
                            {
                                // This break leaves only the loop over comments; the search
                                // carries on with the next end.
                                break;
                            }

                            Node prevNode = end.PreviousSibling;
                            while (prevNode != start && prevNode != null)
                            {
                                if (prevNode is Run)
                                {
                                    break;
                                }

                                prevNode = prevNode.PreviousSibling;
                            }

                            if (!(prevNode is Run))
                            {
                                break;
                            }

                            // The kind is read from the first run only: strikethrough wins over
                            // single underline, and that over black highlight. Plain comments keep
                            // Text, which ResetRunFormatting logs as unsupported for each run.
                            var type = AnnotationType.Text;
                            Run run = node as Run;
                            if (run.Font.StrikeThrough)
                            {
                                type = AnnotationType.TextStrikeout;
                            }
                            else if (run.Font.Underline == Underline.Single)
                            {
                                type = AnnotationType.TextUnderline;
                            }
                            else if (run.Font.HighlightColor == Color.Black)
                            {
                                type = AnnotationType.TextRedaction;
                            }
                            
                            this.ResetRunFormatting(type, run);
                            // Clears the formatting on each run from the first found to the last;
                            // if GetNextRun runs out first, the walk stops.
                            while (run != prevNode)
                            {
                                run = AnnotationTextMapper.GetNextRun(run);
                                if (run == null)
                                {
                                    break;
                                }

                                this.ResetRunFormatting(type, run);
                            }
                        }
                    }
                }
            }
        }

        // Clear on a live NodeCollection also removes its nodes from the document, so every
        // comment and range marker goes, including ranges skipped above.
        ends.Clear();
        starts.Clear();
        comments.Clear();
    }

    /// <summary>
    /// Make run styles appropriate.
    /// </summary>
    /// <param name="annotationType"> Annotation type. </param>
    /// <param name="run"> Run. </param>
    internal void ResetRunFormatting(AnnotationType annotationType, Run run)
    {
        switch (annotationType)
        {
            case AnnotationType.TextStrikeout:
                run.Font.StrikeThrough = false;
                break;
            case AnnotationType.TextUnderline:
                run.Font.Underline = ZenbeMex.Underline.None;
                break;
            case AnnotationType.TextRedaction:
                // Color.Empty clears the highlight.
                run.Font.HighlightColor = Color.Empty;
                break;
            default:
                // Text, the kind given to plain comments, lands here and is only logged; the run
                // is left unchanged.
                AnnotationLogger.Warn("Unsupported annotation type.");
                break;
        }
    }

    /// <summary>
    /// Remove shape annotations and left only background.
    /// </summary>
    /// <param name="document"> Document. </param>
    internal void RemoveShapes(Document document)
    {
        NodeCollection nc = document.GetChildNodes(NodeType.Shape, true);
        // Shapes are collected first and removed afterwards, since removing nodes while
        // enumerating the live collection would change it under the loop.
        ArrayList array = new ArrayList();
        foreach (Shape shape in nc)
        {
            // Every shape of these types is removed, whether or not an annotation added it. Point
            // markers are ShapeType.Image and not in this list, so they stay.
            if (shape.ShapeType == ShapeType.Rectangle 
                || shape.ShapeType == ShapeType.Line
                || shape.ShapeType == ShapeType.StraightConnector1
                || shape.ShapeType == ShapeType.TextBox)
            {
                array.Add(shape);
            }
        }

        foreach (Shape shape in array)
        {
            shape.Remove();
        }
    }

    /// <summary>
    /// Add point annotations on document.
    /// </summary>
    /// <param name="document"> Document for Annotation Type.Point. </param>
    /// <param name="shapes"> List of shapes with Annotation Type.Point. </param>
    internal void AddPointAnnotations(Document document, IEnumerable<AnnotationInfo> shapes)
    {
        var pointAnnotations = this.SelectPointAnnotations(shapes, AnnotationType.Point);
        if (pointAnnotations.Count == 0)
        {
            return;
        }

        var layoutCollector = new LayoutCollector(document);
        foreach (var pointAnnotation in pointAnnotations)
        {
            // Only AnnotatorException is caught; any other failure propagates out of
            // RenderAnnotations.
            try
            {
                var pointShape = this.CreatePointShape(pointAnnotation, layoutCollector.Document);
                this.InsertShapeOnPage(pointShape, layoutCollector, pointAnnotation.PageIndex);
            }
            catch (AnnotatorException e)
            {
                AnnotationLogger.Error("Cannot find annotation position in document.", e);
            }
        }
    }

    /// <summary>
    /// Get annotations of AnnotationInfo Point type.
    /// </summary>
    /// <param name="annotationInfos">List with annotation info.</param>
    /// <param name="annotationType">Annotation type.</param>
    /// <returns> Array with Point type. </returns>
    internal List<PageSummary> SelectPointAnnotations(IEnumerable<AnnotationInfo> annotationInfos, AnnotationType annotationType)
    {
        var result = new List<PageSummary>();
        foreach (var annotationInfo in annotationInfos)
        {
            if (annotationInfo.Type != annotationType)
            {
                continue;
            }

            // Any exception while reading one annotation is logged with its Guid and only that
            // annotation is skipped.
            try
            {
                var annotation = new PageSummary();
                // Points keep only the position; the size comes from the marker image.
                annotation.SetArea(new RectangleF(annotationInfo.Box.X, annotationInfo.Box.Y, 0, 0));
                // A null page number becomes 0, which no section covers since layout pages start
                // at 1, so such a shape is logged and dropped by InsertShapeOnPage.
                annotation.PageIndex = annotationInfo.PageNumber.HasValue ? annotationInfo.PageNumber.Value : 0;
                result.Add(annotation);
            }
            catch (System.Exception e)
            {
                AnnotationLogger.Error("Error occurred with InnerAnnotation. Guid: " + annotationInfo.Guid, e);
            }
        }

        return result;
    }

    /// <summary>
    /// Add arrow annotations on document.
    /// </summary>
    /// <param name="document"> Document for Annotation Type.Arrow. </param>
    /// <param name="shapes"> List of shapes with Annotation Type.Arrow. </param>
    internal void AddArrowAnnotations(Document document, IEnumerable<AnnotationInfo> shapes)
    {
        var arrowAnnotations = this.SelectArrowAnnotations(shapes, AnnotationType.Arrow);
        if (arrowAnnotations.Count == 0)
        {
            return;
        }

        var layoutCollector = new LayoutCollector(document);
        foreach (var arrowAnnotation in arrowAnnotations)
        {
            try
            {
                var arrowShape = this.CreateArrowShape(arrowAnnotation, layoutCollector.Document);
                this.InsertShapeOnPage(arrowShape, layoutCollector, arrowAnnotation.PageIndex);
            }
            catch (AnnotatorException e)
            {
                AnnotationLogger.Error("Cannot find annotation position in document.", e);
            }
        }
    }

    /// <summary>
    /// Get annotations of AnnotationInfo with box and opacity.
    /// </summary>
    /// <param name="annotationInfos">List with annotation info.</param>
    /// <param name="annotationType">Annotation type.</param>
    /// <returns> List of annotations of given type. </returns>
    internal List<PageSummary> SelectArrowAnnotations(IEnumerable<AnnotationInfo> annotationInfos, AnnotationType annotationType)
    {
        var result = new List<PageSummary>();
        foreach (var annotationInfo in annotationInfos)
        {
            if (annotationInfo.Type != annotationType)
            {
                continue;
            }

            try
            {
                var annotation = new PageSummary();
                annotation.SetArea(new RectangleF(annotationInfo.Box.X, annotationInfo.Box.Y, annotationInfo.Box.Width, annotationInfo.Box.Height));
                annotation.PageIndex = annotationInfo.PageNumber.HasValue ? annotationInfo.PageNumber.Value : 0;
                // A missing opacity falls back to 0.5.
                annotation.SetThreshold(new double?(annotationInfo.Opacity.HasValue ? annotationInfo.Opacity.Value : 0.5));
                result.Add(annotation);
            }
            catch (System.Exception e)
            {
                AnnotationLogger.Error("Error occurred with InnerAnnotation. Guid: " + annotationInfo.Guid, e);
            }
        }

        return result;
    }

    /// <summary>
    /// Create and return point shape.
    /// </summary>
    /// <param name="pointAnnotation"> Data of point. </param>
    /// <param name="document">Document.</param>
    /// <returns> Point shape. </returns>
    private Shape CreatePointShape(PageSummary pointAnnotation, Document document)
    {
        var shape = new Shape(document, ShapeType.Image);
        var assembly = Assembly.GetExecutingAssembly();
        // GetManifestResourceStream returns null when the name matches no embedded resource, and
        // Image.FromStream then throws.
        using (var stream = assembly.GetManifestResourceStream("GalnoRas.Annotation.Words.resources.pointanno_cursor.png"))
        using (var image = System.Drawing.Image.FromStream(stream))
        {
            shape.ImageData.SetImage(image);
            // The image's width and height are used directly as the shape's size.
            shape.Bounds = new RectangleF(pointAnnotation.GetArea().X, pointAnnotation.GetArea().Y, image.Width, image.Height);
        }
        shape.BehindText = false;
        shape.WrapType = WrapType.None;
        shape.Fill.Opacity = pointAnnotation.GetThreshold().HasValue ? pointAnnotation.GetThreshold().Value : 0.5;
        return shape;
    }

    /// <summary>
    /// Create and return arrow line.
    /// </summary>
    /// <param name="arrowAnnotation"> Data of arrow. </param>
    /// <param name="document">Document.</param>
    /// <returns> Arrow line. </returns>
    private Shape CreateArrowShape(PageSummary arrowAnnotation, Document document)
    {
        var shape = new Shape(document, ShapeType.Line);
        shape.Stroke.StartArrowType = ArrowType.Arrow;
        shape.Fill.Opacity = arrowAnnotation.GetThreshold().HasValue ? arrowAnnotation.GetThreshold().Value : 0.5;

        var area = arrowAnnotation.GetArea();
        // The flip comes from the signs of the box: width >= 0 (within 0.01) with height > 0 flips
        // both ways; width > 0 with height <= 0 flips horizontally; width < 0 with height > 0
        // flips vertically; other cases, such as both negative, set no flip.
        if ((area.Width > 0 || Math.Abs(area.Width) < 0.01f) && area.Height > 0)
        {
            shape.FlipOrientation = FlipOrientation.Both;
        }
        else if (area.Width > 0 && (area.Height < 0 || Math.Abs(area.Height) < 0.01f))
        {
            shape.FlipOrientation = FlipOrientation.Horizontal;
        }
        else if (area.Width < 0 && area.Height > 0)
        {
            shape.FlipOrientation = FlipOrientation.Vertical;
        }

        shape.RelativeHorizontalPosition = RelativeHorizontalPosition.Page;
        shape.RelativeVerticalPosition = RelativeVerticalPosition.Page;
        var left = this.GetArrowLeft(arrowAnnotation);
        var top = this.GetArrowTop(arrowAnnotation);
        // Width and height are stored positive; the sign only chose the flip and shifted the
        // corner. Example: X=100, Y=200, W=-50, H=30 gives a vertical flip and bounds (50, 200,
        // 50, 30).
        shape.Bounds = new RectangleF(left, top, Math.Abs(arrowAnnotation.GetArea().Width), Math.Abs(arrowAnnotation.GetArea().Height));
        return shape;
    }

    /// <summary>
    /// Return left coordinate of arrow.
    /// </summary>
    /// <param name="arrowAnnotation"> Data of arrow. </param>
    /// <returns> Left coordinate. </returns>
    private float GetArrowLeft(PageSummary arrowAnnotation)
    {
        float left = arrowAnnotation.GetArea().X;
        if (arrowAnnotation.GetArea().Width < 0)
        {
            // A leftward box has a negative width, so the left edge is X plus that width: X=100,
            // W=-50 gives 50.
            left += arrowAnnotation.GetArea().Width;
        }

        return left;
    }

    /// <summary>
    /// Return top coordinate of arrow.
    /// </summary>
    /// <param name="arrowAnnotation"> Data of arrow. </param>
    /// <returns> Top coordinate. </returns>
    private float GetArrowTop(PageSummary arrowAnnotation)
    {
        float top = arrowAnnotation.GetArea().Y;
        if (arrowAnnotation.GetArea().Height < 0)
        {
            // Same rule vertically: Y=200, H=-40 gives a top of 160.
            top += arrowAnnotation.GetArea().Height;
        }

        return top;
    }

    /// <summary>
    /// Add resources redaction annotations on document.
    /// </summary>
    /// <param name="document"> Document for Annotation Type.ResourcesRedaction. </param>
    /// <param name="shapes"> List of shapes with Annotation Type.ResourcesRedaction. </param>
    internal void AddAreaAnnotations(Document document, IEnumerable<AnnotationInfo> shapes)
    {
        // Area redactions share the arrow selection, since both need only box, page and opacity.
        var redactionAnnotations = this.SelectArrowAnnotations(shapes, AnnotationType.ResourcesRedaction);
        if (redactionAnnotations.Count == 0)
        {
            return;
        }

        var layoutCollector = new LayoutCollector(document);
        foreach (var redactionAnnotation in redactionAnnotations)
        {
            try
            {
                var redactionShape = this.CreateRedactionShape(redactionAnnotation, layoutCollector.Document);
                this.InsertShapeOnPage(redactionShape, layoutCollector, redactionAnnotation.PageIndex);
            }
            catch (AnnotatorException e)
            {
                AnnotationLogger.Error("Cannot find annotation position in document.", e);
            }
        }
    }

    /// <summary>
    /// Create and return black redaction rectangle.
    /// </summary>
    /// <param name="redactionAnnotation"> Data of redaction. </param>
    /// <param name="document">Document.</param>
    /// <returns> Redaction rectangle. </returns>
    private Shape CreateRedactionShape(PageSummary redactionAnnotation, Document document)
    {
        var shape = new Shape(document, ShapeType.Rectangle) 
        {
            RelativeHorizontalPosition = RelativeHorizontalPosition.Page,
            RelativeVerticalPosition = RelativeVerticalPosition.Page,
            Bounds = redactionAnnotation.GetArea()
        };

        shape.Width = redactionAnnotation.GetArea().Width;
        shape.Height = redactionAnnotation.GetArea().Height;
        shape.Fill.Opacity = redactionAnnotation.GetThreshold().HasValue ? redactionAnnotation.GetThreshold().Value : 0.5;
        // Opacity defaults to 0.5, so without one the black box is half transparent.
        shape.FillColor = Color.Black;
        return shape;
    }

    /// <summary>
    /// Add area annotations on document.
    /// </summary>
    /// <param name="document"> Document for Annotation Type.Area. </param>
    /// <param name="shapes"> List of shapes with Annotation Type.Area. </param>
    internal void AddRectangleAnnotations(Document document, IEnumerable<AnnotationInfo> shapes)
    {
        var areaAnnotations = this.SelectRectangleAnnotations(shapes, AnnotationType.Area);
        if (areaAnnotations.Count == 0)
        {
            return;
        }

        var layoutCollector = new LayoutCollector(document);
        foreach (var areaAnnotation in areaAnnotations)
        {
            try
            {
                var areaShape = this.CreateAreaShape(areaAnnotation, layoutCollector.Document);    
                this.InsertShapeOnPage(areaShape, layoutCollector, areaAnnotation.PageIndex);
            }
            catch (AnnotatorException e)
            {
                AnnotationLogger.Error("Cannot find annotation position in document.", e);
            }
        }
    }

    /// <summary>
    /// Get annotations of AnnotationInfo with box, background color and replies.
    /// </summary>
    /// <param name="annotationInfos">List with annotation info.</param>
    /// <param name="annotationType">Annotation type.</param>
    /// <returns> List of annotations of given type. </returns>
    internal List<PageSummary> SelectRectangleAnnotations(IEnumerable<AnnotationInfo> annotationInfos, AnnotationType annotationType)
    {
        var result = new List<PageSummary>();
        foreach (var annotationInfo in annotationInfos)
        {
            if (annotationInfo.Type != annotationType)
            {
                continue;
            }

            try
            {
                var annotation = new PageSummary();
                annotation.SetArea(new RectangleF(annotationInfo.Box.X, annotationInfo.Box.Y, annotationInfo.Box.Width, annotationInfo.Box.Height));
                annotation.PageIndex = annotationInfo.PageNumber.HasValue ? annotationInfo.PageNumber.Value : 0;
                // A missing background colour becomes 0.
                annotation.SetColumns(annotationInfo.BackgroundColor.HasValue ? annotationInfo.BackgroundColor.Value : 0);
                if (annotationInfo.Replies != null)
                {
                    // Replies are kept so InsertComment can add each one as an extra comment over
                    // the same runs.
                    annotation.SetItems(AnnotationTextMapper.ConvertReplies(annotationInfo.Replies));
                }

                result.Add(annotation);
            }
            catch (System.Exception e)
            {
                AnnotationLogger.Error("Error occurred with InnerAnnotation. Guid: " + annotationInfo.Guid, e);
            }
        }

        return result;
    }

    /// <summary>
    /// Create and return area rectangle.
    /// </summary>
    /// <param name="areaAnnotation"> Data of area. </param>
    /// <param name="document">Document.</param>
    /// <returns> Area rectangle. </returns>
    private Shape CreateAreaShape(PageSummary areaAnnotation, Document document)
    {
        var shape = new Shape(document, ShapeType.Rectangle) 
        {
            RelativeHorizontalPosition = RelativeHorizontalPosition.Page,
            RelativeVerticalPosition = RelativeVerticalPosition.Page,
            Bounds = areaAnnotation.GetArea()
        };

        shape.Width = areaAnnotation.GetArea().Width;
        shape.Height = areaAnnotation.GetArea().Height;
        shape.Fill.Opacity = areaAnnotation.GetThreshold().HasValue ? areaAnnotation.GetThreshold().Value : 0.5;
        // The colour is written as hex padded to six digits, so 0xFF0000 gives "#FF0000" and
        // 0x0000FF gives "#0000FF".
        shape.FillColor = System.Drawing.ColorTranslator.FromHtml("#" + areaAnnotation.GetColumns().ToString("X6"));
        return shape;
    }

    /// <summary>
    /// Add text field annotations on document.
    /// </summary>
    /// <param name="document"> Document for Annotation Type.TextField. </param>
    /// <param name="shapes"> List of shapes with Annotation Type.TextField. </param>
    internal void AddTextFieldAnnotations(Document document, IEnumerable<AnnotationInfo> shapes)
    {
        var textFieldAnnotations = this.SelectTextFieldAnnotations(shapes, AnnotationType.TextField);
        if (textFieldAnnotations.Count == 0)
        {
            return;
        }

        var layoutCollector = new LayoutCollector(document);
        foreach (var textFieldAnnotation in textFieldAnnotations)
        {
            try
            {
                var textFieldShape = this.CreateTextFieldShape(textFieldAnnotation, layoutCollector.Document);
                this.InsertShapeOnPage(textFieldShape, layoutCollector, textFieldAnnotation.PageIndex);
            }
            catch (AnnotatorException e)
            {
                AnnotationLogger.Error("Cannot find annotation position in document.", e);
            }
        }
    }

    /// <summary>
    /// Get annotations of AnnotationInfo with box and field text.
    /// </summary>
    /// <param name="annotationInfos">List with annotation info.</param>
    /// <param name="annotationType">Annotation type.</param>
    /// <returns> List of annotations of given type. </returns>
    internal List<PageSummary> SelectTextFieldAnnotations(IEnumerable<AnnotationInfo> annotationInfos, AnnotationType annotationType)
    {
        var result = new List<PageSummary>();
        foreach (var annotationInfo in annotationInfos)
        {
            if (annotationInfo.Type != annotationType)
            {
                continue;
            }

            try
            {
                var annotation = new PageSummary();
                annotation.SetArea(new RectangleF(annotationInfo.Box.X, annotationInfo.Box.Y, annotationInfo.Box.Width, annotationInfo.Box.Height));
                annotation.PageIndex = annotationInfo.PageNumber.HasValue ? annotationInfo.PageNumber.Value : 0;
                // PageSummary slots carry the text-field data: author holds the field text, rows
                // the font colour, caption the font family and scale the size, 12 when unset.
                annotation.SetAuthor(annotationInfo.FieldText != null ? annotationInfo.FieldText : string.Empty);
                annotation.SetRows(annotationInfo.FontColor);
                annotation.SetCaption(annotationInfo.FontFamily);
                annotation.SetScale(annotationInfo.FontSize.HasValue ? annotationInfo.FontSize.Value : 12d);
                result.Add(annotation);
            }
            catch (System.Exception e)
            {
                AnnotationLogger.Error("Error occurred with InnerAnnotation. Guid: " + annotationInfo.Guid, e);
            }
        }

        return result;
    }

    /// <summary>
    /// Create and return text field box.
    /// </summary>
    /// <param name="textFieldAnnotation"> Data of text field. </param>
    /// <param name="document">Document.</param>
    /// <returns> Text box. </returns>
    private Shape CreateTextFieldShape(PageSummary textFieldAnnotation, Document document)
    {
        var shape = new Shape(document, ShapeType.TextBox) 
        {
            RelativeHorizontalPosition = RelativeHorizontalPosition.Page,
            RelativeVerticalPosition = RelativeVerticalPosition.Page,
            Bounds = textFieldAnnotation.GetArea()
        };

        shape.Width = textFieldAnnotation.GetArea().Width;
        shape.Height = textFieldAnnotation.GetArea().Height;

        var paragraph = new Paragraph(document);
        var run = new Run(document, textFieldAnnotation.GetAuthor());
        run.Font.Size = textFieldAnnotation.GetScale();
        // An empty or null font family falls back to Arial.
        run.Font.Name = string.IsNullOrEmpty(textFieldAnnotation.GetCaption()) ? "Arial" : textFieldAnnotation.GetCaption();
        // Same padded hex conversion as the area fill.
        run.Font.Color = System.Drawing.ColorTranslator.FromHtml("#" + textFieldAnnotation.GetRows().ToString("X6"));

        paragraph.AppendChild(run);
        shape.AppendChild(paragraph);
        return shape;
    }

    /// <summary>
    /// Return shape to exact position.
    /// </summary>
    /// <param name="shape"> Shape for inserting in the document. </param>
    /// <param name="layoutCollector"> Layout collector. </param>
    /// <param name="pageNumber"> Page number. </param>
    internal void InsertShapeOnPage(Shape shape, LayoutCollector layoutCollector, int pageNumber)
    {
        // insert shape in exact paragraph
        Section rightSection = null;
        foreach (Section section in layoutCollector.Document.Sections)
        {
            if (this.CheckParagraphContainsShape(layoutCollector, section, pageNumber))
            {
                rightSection = section;
                break;
            }
        }

        if (this.InsertShapeBySection(rightSection, layoutCollector, pageNumber, shape))
        {
            return;
        }

        // Callers catch this and log it, so a shape that cannot be placed is dropped without
        // failing the render.
        throw new AnnotatorException(this._resources.FormatText("CANNOT.FIND.SECTION.ON.PAGE" + pageNumber, this._culture));
    }

    /// <summary>
    /// Try to insert shape into section.
    /// </summary>
    /// <param name="section">Section.</param>
    /// <param name="layoutCollector">Layout collector.</param>
    /// <param name="pageNumber">Page number.</param>
    /// <param name="shape">Shape for inserting.</param>
    /// <returns>True if has been inserted.</returns>
    private bool InsertShapeBySection(Section section, LayoutCollector layoutCollector, int pageNumber, Shape shape)
    {
        Paragraph oddParagraph = null;
        if (section == null)
        {
            return false;
        }

        // The shape goes into the first paragraph that starts or ends on the page; for shapes
        // positioned relative to the page, the anchor paragraph only picks the page, not the spot
        // on it.
        foreach (Paragraph paragraph in section.Body.Paragraphs)
        {
            if (layoutCollector.GetStartPageIndex(paragraph) == pageNumber)
            {
                paragraph.AppendChild(shape);
                return true;
            }

            if (layoutCollector.GetEndPageIndex(paragraph) == pageNumber)
            {
                paragraph.AppendChild(shape);
                return true;
            }

            if (this.CheckParagraphContainsShape(layoutCollector, paragraph, pageNumber))
            {
                oddParagraph = paragraph;
                // A paragraph running across the whole page has no start or end there, so the
                // shape is anchored next to one of its runs instead.
                break;
            }
        }

        return this.InsertShapeByParagraph(oddParagraph, layoutCollector, pageNumber, shape);
    }

    /// <summary>
    /// Check that section contains this page number.
    /// </summary>
    /// <param name="layoutCollector">Layout collector.</param>
    /// <param name="section">Section for check.</param>
    /// <param name="pageNumber">Page number.</param>
    /// <returns>True if contains.</returns>
    private bool CheckParagraphContainsShape(LayoutCollector layoutCollector, Section section, int pageNumber)
    {
        // True when the section's page span covers the page, start <= page <= end. Example: a
        // section on pages 2 to 4 matches pages 3 and 4 but not 5.
        return layoutCollector.GetStartPageIndex(section) == pageNumber ||
               layoutCollector.GetStartPageIndex(section) < pageNumber &&
               !(layoutCollector.GetEndPageIndex(section) < pageNumber);
    }

    /// <summary>
    /// Check that paragraph spans over this page number.
    /// </summary>
    /// <param name="layoutCollector">Layout collector.</param>
    /// <param name="paragraph">Paragraph for check.</param>
    /// <param name="pageNumber">Page number.</param>
    /// <returns>True if contains.</returns>
    private bool CheckParagraphContainsShape(LayoutCollector layoutCollector, Paragraph paragraph, int pageNumber)
    {
        // Only a paragraph that starts before the page and ends after it matches, which is the one
        // kind with no start or end on that page.
        return layoutCollector.GetStartPageIndex(paragraph) < pageNumber &&
               layoutCollector.GetEndPageIndex(paragraph) > pageNumber;
    }

    /// <summary>
    /// Insert shape into paragraph.
    /// </summary>
    /// <param name="potentualParagraph">Paragraph for inserting.</param>
    /// <param name="layoutCollector">Layout collector.</param>
    /// <param name="pageNumber">Page number.</param>
    /// <param name="shape">Shape for inserting.</param>
    /// <returns>True if inserted.</returns>
    private bool InsertShapeByParagraph(Paragraph potentualParagraph, LayoutCollector layoutCollector, int pageNumber, Shape shape)
    {
        if (potentualParagraph == null)
        {
            AnnotationLogger.Error("Cant find paragraph on page: " + pageNumber);
            return false;
        }

        // A run starting on the page gets the shape before it, a run ending on it gets the shape
        // after it. If one run covers the whole page neither matches and false is returned.
        foreach (Run run in potentualParagraph.Runs)
        {
            if (layoutCollector.GetStartPageIndex(run) == pageNumber)
            {
                potentualParagraph.InsertBefore(shape, run);
                return true;
            }

            if (layoutCollector.GetEndPageIndex(run) == pageNumber)
            {
                potentualParagraph.InsertAfter(shape, run);
                return true;
            }
        }

        AnnotationLogger.Error("Cant find run on page: " + pageNumber);
        return false;
    }
    
    /// <summary>
    /// Add redaction annotations on document.
    /// </summary>
    /// <param name="document"> Document. </param>
    /// <param name="shapes"> List of shapes with Annotation Type.TextRedaction. </param>
    internal void ApplyRedactions(AnnotationDocument document, IEnumerable<AnnotationInfo> shapes)
    {
        var redactors = AnnotationTextMapper.BuildAnnotations(shapes, AnnotationType.TextRedaction);
        if (redactors.Count == 0)
        {
            return;
        }

        foreach (var rectanglesInfo in redactors)
        {
            List<Run> text = AnnotationTextMapper.FindRunsForAnnotation(document, rectanglesInfo);
            // FindRunsForAnnotation gives the first run at [0] and the last at [1]; if either is
            // missing only this annotation is skipped.
            if (text[0] == null || text[1] == null)
            {
                AnnotationLogger.Error("Cannot find annotation position.");
                continue;
            }

            this.RedactRuns(text, rectanglesInfo);
        }
    }

    /// <summary>
    /// Add TextRedaction annotation.
    /// </summary>
    /// <param name="text"> List with runs. </param>
    /// <param name="rectanglesInfo"> Annotation info. </param>
    internal void RedactRuns(List<Run> text, PageSummary rectanglesInfo)
    {
        RunRange wordsService = new RunRange();
        wordsService.SetFirstElementByDistance(text[0]);
        wordsService.SetLastElementByDistance(text[1]);

        // Redaction is a black highlight over the runs, with a comment attached over the same
        // runs.
        this.ChangeStyleByWordsDocumentService(wordsService, "Redaction", Color.Black);
        this.InsertComment(wordsService, rectanglesInfo);
    }

    /// <summary>
    /// Add underline annotations on document.
    /// </summary>
    /// <param name="document"> Document. </param>
    /// <param name="shapes"> List of shapes with Annotation Type.TextUnderline. </param>
    internal void ApplyUnderlines(AnnotationDocument document, IEnumerable<AnnotationInfo> shapes)
    {
        var underlinesInfo = AnnotationTextMapper.BuildAnnotations(shapes, AnnotationType.TextUnderline);
        if (underlinesInfo.Count == 0)
        {
            return;
        }

        foreach (var rectanglesInfo in underlinesInfo)
        {
            List<Run> text = AnnotationTextMapper.FindRunsForAnnotation(document, rectanglesInfo);
            if (text[0] == null || text[1] == null)
            {
                AnnotationLogger.Error("Cannot find annotation position.");
                continue;
            }

            this.UnderlineRuns(text, rectanglesInfo);
        }
    }

    /// <summary>
    /// Add TextUnderline annotation.
    /// </summary>
    /// <param name="text"> List with runs. </param>
    /// <param name="rectanglesInfo"> Annotation info. </param>
    internal void UnderlineRuns(List<Run> text, PageSummary rectanglesInfo)
    {
        RunRange wordsService = new RunRange();
        wordsService.SetFirstElementByDistance(text[0]);
        wordsService.SetLastElementByDistance(text[1]);

        // The underline colour comes from the annotation's columns value, written as hex padded to six digits.
        this.ChangeStyleByWordsDocumentService(
            wordsService, "Underline", System.Drawing.ColorTranslator.FromHtml("#" + rectanglesInfo.GetColumns().ToString("X6")));

        this.InsertComment(wordsService, rectanglesInfo);
    }

    /// <summary>
    /// Change styles of runs in range.
    /// </summary>
    /// <param name="wordsService"> Range of runs. </param>
    /// <param name="style"> Style. </param>
    /// <param name="color"> New color. </param>
    private void ChangeStyleByWordsDocumentService(RunRange wordsService, string style, Color color)
    {
        Run first = wordsService.GetFirstElement();
        // True while inside the range: it becomes true at the first run and false again once the
        // last run is formatted, so a range may continue across paragraphs and cells.
        bool finished = false;
        // Only the first section's body is walked, its top-level paragraphs and the cells of its
        // top-level tables; runs in other sections, headers, footers or tables nested in cells are
        // not formatted.
        foreach (Node defChildNode in (((Document)first.Document).ChildNodes[0] as Section).Body.ChildNodes)
        {
            if (defChildNode is Paragraph)
            {
                Paragraph paragraph = defChildNode as Paragraph;
                if (paragraph.Runs.Contains(first) || finished)
                {
                    finished = this.FormatParagraphRuns(paragraph, wordsService, first, finished, style, color);
                }
            }

            if (!(defChildNode is ZenbeMex.Tables.Table))
            {
                continue;
            }

            ZenbeMex.Tables.Table table = defChildNode as ZenbeMex.Tables.Table;
            foreach (ZenbeMex.Tables.Row row in table.Rows)
            {
                foreach (ZenbeMex.Tables.Cell cell in row.Cells)
                {
                    foreach (Paragraph paragraph in cell.Paragraphs)
                    {
                        if (paragraph.Runs.Contains(first) || finished)
                        {
                            finished = this.FormatParagraphRuns(paragraph, wordsService, first, finished, style, color);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Change run style.
    /// </summary>
    /// <param name="paragraph">Paragraph.</param>
    /// <param name="wordsService">Range of runs.</param>
    /// <param name="first">First run.</param>
    /// <param name="finished">Paragraph finished.</param>
    /// <param name="style">Style.</param>
    /// <param name="color">New color.</param>
    /// <returns>Is Paragraph finished.</returns>
    internal bool FormatParagraphRuns(Paragraph paragraph, RunRange wordsService, Run first, bool finished, string style, Color color)
    {
        bool isFinished = finished;
        foreach (Run r in paragraph.Runs)
        {
            if (r == first || isFinished)
            {
                isFinished = true;
                this.ApplyFontStyle(r, style, color);
                if (r == wordsService.GetLastElement())
                {
                    // Returning false ends the range, so later paragraphs are skipped by the
                    // caller.
                    return false;
                }
            }
        }

        // True when the range runs past the end of this paragraph, so formatting carries into the
        // next one.
        return isFinished;
    }

    /// <summary>
    /// Change style.
    /// </summary>
    /// <param name="exactRun"> Run element. </param>
    /// <param name="style"> New style. </param>
    /// <param name="color"> Color. </param>
    internal void ApplyFontStyle(Run exactRun, string style, Color color)
    {
        try
        {
            // Style strings must match exactly; any other string changes nothing.
            switch(style)
            {
                case "Underline":
                    exactRun.Font.Underline = Underline.Single;
                    exactRun.Font.UnderlineColor = color;
                    break;
                case "StrikeThrough":
                    exactRun.Font.StrikeThrough = true;
                    break;
                case "Redaction":
                    exactRun.Font.HighlightColor = color;
                    break;
            }
        }
        catch (System.Exception e)
        {
            // An error while setting the font is logged and the run keeps whatever was already
            // applied.
            AnnotationLogger.Error("Font is unknown " + e.Message, e);
        }
    }

    /// <summary>
    /// Add strikeout annotations on document.
    /// </summary>
    /// <param name="document"> Document. </param>
    /// <param name="shapes"> List of shapes with Annotation Type.TextStrikeout. </param>
    internal void ApplyStrikeouts(AnnotationDocument document, IEnumerable<AnnotationInfo> shapes)
    {
        var strikeoutInfo = AnnotationTextMapper.BuildAnnotations(shapes, AnnotationType.TextStrikeout);
        if (strikeoutInfo.Count == 0)
        {
            return;
        }

        foreach (var strikeout in strikeoutInfo)
        {
            List<Run> text = AnnotationTextMapper.FindRunsForAnnotation(document, strikeout);
            if (text[0] == null || text[1] == null)
            {
                AnnotationLogger.Error("Cannot find annotation position.");
                continue;
            }

            this.StrikeRuns(text, strikeout);
        }
    }

    /// <summary>
    /// Insert TextStrikeout annotation.
    /// </summary>
    /// <param name="text"> List with runs. </param>
    /// <param name="rectanglesInfo"> Annotation info. </param>
    internal void StrikeRuns(List<Run> text, PageSummary rectanglesInfo)
    {
        RunRange wordsService = new RunRange();
        wordsService.SetFirstElementByDistance(text[0]);
        wordsService.SetLastElementByDistance(text[1]);

        // Strikethrough takes no colour, so an empty Color is passed.
        this.ChangeStyleByWordsDocumentService(wordsService, "StrikeThrough", new Color());
        this.InsertComment(wordsService, rectanglesInfo);
    }

    /// <summary>
    /// Add text comment annotations on document.
    /// </summary>
    /// <param name="document"> Document. </param>
    /// <param name="shapes"> List of shapes with Annotation Type.Text. </param>
    internal void ApplyTextComments(AnnotationDocument document, IEnumerable<AnnotationInfo> shapes)
    {
        var textInfo = AnnotationTextMapper.BuildAnnotations(shapes, AnnotationType.Text);
        if (textInfo.Count == 0)
        {
            return;
        }

        foreach (var textAnnotation in textInfo)
        {
            List<Run> text = AnnotationTextMapper.FindRunsForAnnotation(document, textAnnotation);
            if (text[0] == null || text[1] == null)
            {
                AnnotationLogger.Error("Cannot find annotation position.");
                continue;
            }

            RunRange wordsService = new RunRange();
            wordsService.SetFirstElementByDistance(text[0]);
            wordsService.SetLastElementByDistance(text[1]);
            this.InsertComment(wordsService, textAnnotation);
        }
    }

    /// <summary>
    /// Add text replacement annotations on document.
    /// </summary>
    /// <param name="document"> Document. </param>
    /// <param name="shapes"> List of shapes with text replacement annotations. </param>
    internal void ApplyTextReplacements(AnnotationDocument document, IEnumerable<AnnotationInfo> shapes)
    {
        var replacementInfo = AnnotationTextMapper.BuildTextReplacements(shapes);
        if (replacementInfo.Count == 0)
        {
            return;
        }

        foreach (var replacement in replacementInfo)
        {
            List<Run> text = AnnotationTextMapper.FindRunsForAnnotation(document, replacement);
            if (text[0] == null || text[1] == null)
            {
                AnnotationLogger.Error("Cannot find annotation position.");
                continue;
            }

            this.ReplaceRunText(text, replacement);
        }
    }

    /// <summary>
    /// Replace text of runs with annotation message.
    /// </summary>
    /// <param name="text"> List with texts. </param>
    /// <param name="rectanglesInfo"> Annotation info. </param>
    internal void ReplaceRunText(List<Run> text, PageSummary rectanglesInfo)
    {
        Run first = text[0];
        Run last = text[1];
        // Slot 0 records that the last run has been reached, slot 1 that the range has started.
        // RemoveRunsBetween takes them as (checkFirst, checkLast) but returns {last reached,
        // started}, so the calls below pass them in reverse order to keep this layout.
        bool[] checkStatus = new bool[2] { false, false };
        // Same walk as for styling: first section's body only, top-level paragraphs and top-level
        // table cells.
        foreach (Node defChildNode in (((Document)first.Document).ChildNodes[0] as Section).Body.ChildNodes)
        {
            // Once the last run has been reached no further paragraphs or tables are visited.
            if (defChildNode is Paragraph && !checkStatus[0])
            {
                Paragraph paragraph = defChildNode as Paragraph;
                if (paragraph.Runs.Contains(first) || checkStatus[1])
                {
                    if (!checkStatus[0])
                    {
                        checkStatus = this.RemoveRunsBetween(paragraph, first, checkStatus[1], checkStatus[0], last);
                    }
                }
            }

            if (!(defChildNode is ZenbeMex.Tables.Table) || checkStatus[0])
            {
                continue;
            }

            ZenbeMex.Tables.Table table = defChildNode as ZenbeMex.Tables.Table;
            foreach (ZenbeMex.Tables.Row row in table.Rows)
            {
                foreach (ZenbeMex.Tables.Cell cell in row.Cells)
                {
                    foreach (Paragraph paragraph in cell.Paragraphs)
                    {
                        if (paragraph.Runs.Contains(first) || checkStatus[1])
                        {
                            if (!checkStatus[0])
                            {
                                checkStatus = this.RemoveRunsBetween(paragraph, first, checkStatus[1], checkStatus[0], last);
                            }
                        }
                    }
                }
            }
        }

        // The replacement text takes the first run's formatting. Example: from "The " to "brown"
        // over runs "The ", "quick ", "brown" with title "A" leaves "A" and an empty run, "quick "
        // removed, and the comment spanning both.
        first.Text = rectanglesInfo.GetTitle();
        if (first != last)
        {
            // Emptied rather than removed, so the comment range below still has a last run in the
            // tree to end after.
            last.Text = string.Empty;
        }

        RunRange wordsService = new RunRange();
        wordsService.SetFirstElementByDistance(first);
        wordsService.SetLastElementByDistance(last);
        this.InsertComment(wordsService, rectanglesInfo);
    }

    /// <summary>
    /// Get new status of checking.
    /// </summary>
    /// <param name="paragraph">Element for check.</param>
    /// <param name="first">First element.</param>
    /// <param name="checkFirst">Check first element.</param>
    /// <param name="checkLast">Check last element.</param>
    /// <param name="last">Last element.</param>
    /// <returns>New status.</returns>
    internal bool[] RemoveRunsBetween(Paragraph paragraph, Run first, bool checkFirst, bool checkLast, Run last)
    {
        Run tempFirst;
        bool checkLastElement = checkLast;
        bool checkFirstElement = checkFirst;
        tempFirst = first;
        foreach (Run run in paragraph.Runs.ToArray())
        {
            if (run == tempFirst || checkFirstElement)
            {
                try
                {
                    // The first run is kept and only marks the start; runs after it are removed
                    // until the last run, which is also kept.
                    if (run == tempFirst && run != last)
                    {
                        tempFirst = run;
                        checkFirstElement = true;
                        continue;
                    }

                    // First and last are the same run: its text is cleared here and ReplaceRunText
                    // then writes the replacement into it.
                    if (run == last && run == tempFirst)
                    {
                        run.Text = string.Empty;
                        checkLastElement = true;
                        break;
                    }

                    if (run == last)
                    {
                        checkLastElement = true;
                        break;
                    }
                    
                    run.Remove();
                }
                catch (System.Exception e)
                {
                    // A run that fails to remove is logged and the walk goes on with the next one.
                    AnnotationLogger.Error("Cannot remove run " + e.Message, e);
                }
            }
        }

        // Returned as {last reached, range started}, the reverse of the parameter order.
        return new[] { checkLastElement, checkFirstElement };
    }

    /// <summary>
    /// Insert comment into document.
    /// </summary>
    /// <param name="wordsDocumentService">Range of runs for inserting.</param>
    /// <param name="annotation">Annotation</param>
    private void InsertComment(RunRange wordsDocumentService, LabeledTimestamp annotation)
    {
        // The initials are always "AU"; the author comes from the label and the comment text from
        // the name.
        var comment = new Comment(wordsDocumentService.GetFirstElement().Document, annotation.GetLabel(), "AU", annotation.GetTimestamp());
        var commentStart = new CommentRangeStart(wordsDocumentService.GetFirstElement().Document, comment.Id);
        var commentEnd = new CommentRangeEnd(wordsDocumentService.GetLastElement().Document, comment.Id);
        comment.SetText(annotation.GetName() != null ? annotation.GetName() : string.Empty);

        wordsDocumentService.GetFirstElement().ParentNode.InsertBefore(commentStart, wordsDocumentService.GetFirstElement());
        // Both nodes go directly after the last run, so the end marker inserted second lands
        // between the run and the comment: start, runs, end, comment.
        wordsDocumentService.GetLastElement().ParentNode.InsertAfter(comment, wordsDocumentService.GetLastElement());
        wordsDocumentService.GetLastElement().ParentNode.InsertAfter(commentEnd, wordsDocumentService.GetLastElement());
        // The range markers take the comment's own id; the counter still advances for the reply
        // branch.
        _commentId++;
    }

    /// <summary>
    /// Insert comment into document.
    /// </summary>
    /// <param name="wordsDocumentService">Range of runs for inserting.</param>
    /// <param name="annotation">Annotation</param>
    private void InsertComment(RunRange wordsDocumentService, PageSummary annotation)
    {
        try
        {
            if (annotation.GetItems() != null && annotation.GetItems().Count > 0)
            {
                if (string.IsNullOrEmpty(annotation.GetNotes()))
                {
                    // An empty or null author becomes "Anonymous", and the annotation itself is
                    // changed.
                    annotation.SetNotes("Anonymous");
                }

                var comment = new Comment(
                    wordsDocumentService.GetFirstElement().Document, 
                    annotation.GetNotes(), 
                    "AU", 
                    annotation.GetCreated());

                var commentStart = new CommentRangeStart(wordsDocumentService.GetFirstElement().Document, _commentId);
                var commentEnd = new CommentRangeEnd(wordsDocumentService.GetLastElement().Document, _commentId);
                comment.SetText(annotation.GetTitle() != null 
                                ? annotation.GetTitle() 
                                : string.Empty);

                wordsDocumentService.GetFirstElement().ParentNode.InsertBefore(
                    commentStart, 
                    wordsDocumentService.GetFirstElement());

                var newComments = new List<Comment>();
                foreach (var reply in annotation.GetItems())
                {
                    // The counter moves before each reply, so replies take the ids after the
                    // parent's and the parent keeps the id read for its start.
                    this._commentId++;
                    var replyComment = new Comment(
                        wordsDocumentService.GetFirstElement().Document, 
                        reply.GetLabel(), 
                        "AU", 
                        reply.GetTimestamp());

                    var replyCommentStart = new CommentRangeStart(
                        wordsDocumentService.GetFirstElement().Document, 
                        this._commentId);

                    replyComment.SetText(reply.GetName() != null 
                                         ? reply.GetName() 
                                         : string.Empty);

                    // Each InsertBefore puts the node directly before the first run and after any
                    // start already placed there, so starts end up in id order.
                    wordsDocumentService.GetFirstElement().ParentNode.InsertBefore(
                        replyCommentStart,
                        wordsDocumentService.GetFirstElement());
                    newComments.Add(replyComment);
                }

                // With replies the parent holds id n and the replies n+1 to n+k. Ends are inserted
                // from the last reply backwards, each directly after the last run, so they come
                // out in ascending order. Example: starting id 5 with two replies gives starts 5,
                // 6, 7 before the first run and, after the last run, end 5, parent, end 6, reply
                // 1, end 7, reply 2; the counter is left at 8.
                var count = newComments.Count - 1;
                var startId = this._commentId;
                foreach (var annotationReply in annotation.GetItems())
                {
                    // startId counts down from the last reply's id while count walks newComments
                    // backwards, pairing each end with its own reply.
                    var replyCommentEnd = new CommentRangeEnd(wordsDocumentService.GetLastElement().Document, startId);
                    wordsDocumentService.GetLastElement().ParentNode.InsertAfter(
                        newComments[count],
                        wordsDocumentService.GetLastElement());
                    wordsDocumentService.GetLastElement().ParentNode.InsertAfter(
                        replyCommentEnd,
                        wordsDocumentService.GetLastElement());
                    startId--;
                    count--;
                }

                // The parent goes in last so it sits nearest the last run, ahead of its replies.
                wordsDocumentService.GetLastElement().ParentNode.InsertAfter(
                    comment,
                    wordsDocumentService.GetLastElement());
                wordsDocumentService.GetLastElement().ParentNode.InsertAfter(
                    commentEnd, 
                    wordsDocumentService.GetLastElement());
                this._commentId++;
            } 
            else
            {
                var docAnnotation = new LabeledTimestamp(
                    annotation.GetTitle() != null ? annotation.GetTitle() : string.Empty, 
                    annotation.GetCreated(), 
                    annotation.GetNotes());
                // Only a null author becomes "Anonymous" here; an empty one stays empty, unlike
                // the reply branch.
                if (annotation.GetNotes() == null)
                {
                    docAnnotation.SetLabel("Anonymous");
                }

                this.InsertComment(wordsDocumentService, docAnnotation);
            }
        }
        catch (System.Exception e)
        {
            // Any failure is logged and not rethrown; nodes inserted before it stay in the
            // document.
            AnnotationLogger.Error("Cannot insert comment " + e.Message, e);
        }
    }
}
