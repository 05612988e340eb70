/*
 * Reads, previews and writes annotations for slide presentations. Each public entry point rewinds
 * the input stream, opens it as a Presentation with an optional password, turns any open failure
 * into a CorruptedOrDamagedFileException with a localized message, and disposes the presentation
 * when its work is done. Reading hands the opened presentation to AnnotationExtractor2. Previewing
 * strips all comments and slide shapes and saves a PPTX copy. Writing routes each AnnotationInfo
 * by type to a method that adds shapes, comments, watermarks or text formatting, then saves in a
 * format chosen from a DocumentFormat. The text markup methods find the text box and paragraph
 * under the annotation rectangle and rebuild that paragraph's portions word by word, using
 * measured word widths.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using GalnoRas.Annotation.Domain;
using GalnoRas.Annotation.Exception;
using GalnoRas.Annotation.Common.Logger;
using Aspose.Slides;
using Aspose.Slides.Export;

/// <summary>
/// Represents PowerPoint presentation annotator.
/// </summary>
internal sealed class PresentationAnnotator : IAnnotationRenderer
{
    /// <summary>
    /// Culture passed to AnnotationExtractor2 and used to format the localized error messages. It
    /// is fixed at construction and shared by every call on this instance.
    /// </summary>
    private readonly System.Globalization.CultureInfo _cultureInfo;
    /// <summary>
    /// Source of the localized texts for the exceptions thrown when a presentation cannot be opened
    /// or annotated.
    /// </summary>
    private readonly IStringFormatter _localizer;

    /// <summary>
    /// Initializes a new instance of the <see cref="PresentationAnnotator"/> class.
    /// </summary>
    public PresentationAnnotator()
    {
        // Without an explicit culture, both the messages and the extraction use en-US formatting.
        _cultureInfo = new System.Globalization.CultureInfo("en-US");
        _localizer = new LocalizedResources();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PresentationAnnotator"/> class.
    /// </summary>
    /// <param name="cultureInfo">The culture information.</param>
    public PresentationAnnotator(System.Globalization.CultureInfo cultureInfo)
    {
        // The culture is stored as given and is not checked for null here.
        _cultureInfo = cultureInfo;
        _localizer = new LocalizedResources();
    }

    /// <summary>
    /// Gets the annotations.
    /// </summary>
    /// <param name="documentStream">The document stream.</param>
    /// <returns></returns>
    public AnnotationInfo[] GetAnnotations(Stream documentStream)
    {
        // An empty password means no password is set on the load options.
        return GetAnnotations(documentStream, "");
    }

    /// <summary>
    /// Gets the annotations.
    /// </summary>
    /// <param name="documentStream">The document stream.</param>
    /// <param name="password">The document password.</param>
    /// <returns></returns>
    /// <exception cref="CorruptedOrDamagedFileException"></exception>
    public AnnotationInfo[] GetAnnotations(Stream documentStream, string password)
    {
        var loadOptions = new LoadOptions();
        // Only a non-empty password is set on the load options. A call through the one-argument
        // overload therefore opens the file with no password.
        if (password != "")
        {
            loadOptions.Password = password;
        }

        Presentation presentation;
        try
        {
            // Rewinding lets a stream that was already read be opened again. A stream that cannot
            // seek throws here, and because this call is inside the try, that failure is also
            // reported as a corrupted file.
            documentStream.Seek(0, SeekOrigin.Begin);
            presentation = new Presentation(documentStream, loadOptions);
        }
        catch (System.Exception ex)
        {
            // Every load failure is logged and rethrown as CorruptedOrDamagedFileException with
            // the original exception kept as the inner exception, whatever the cause: wrong
            // password, unreadable format or non-seekable stream.
            AnnotationLogger.Error("Cannot open slides file.");
            throw new CorruptedOrDamagedFileException(_localizer.FormatText("CANNOT.OPEN.SLIDES", _cultureInfo), ex);
        }

        // The extractor gets the same culture as this annotator, so extracted values and messages
        // are formatted the same way.
        var pptInfoProvider = new AnnotationExtractor2(_cultureInfo);
        // The using block disposes the presentation after extraction, including when Extract
        // throws.
        using (presentation)
        {
            return pptInfoProvider.Extract(presentation);
        }
    }

    /// <summary>
    /// Generates the document thumbnail.
    /// </summary>
    /// <param name="documentStream">The document stream.</param>
    /// <returns></returns>
    public Stream GetDocumentPreview(Stream documentStream)
    {
        // The empty string is passed on as the password, and the two-argument overload assigns it
        // as is.
        return GetDocumentPreview(documentStream, "");
    }

    /// <summary>
    /// Generates the document thumbnail.
    /// </summary>
    /// <param name="documentStream">The document stream.</param>
    /// <param name="password">The document password.</param>
    /// <returns></returns>
    public Stream GetDocumentPreview(Stream documentStream, string password)
    {
        var loadOptions = new LoadOptions();
        // Unlike GetAnnotations, the password is assigned even when it is empty.
        loadOptions.Password = password;

        Presentation presentation;
        try
        {
            documentStream.Seek(0, SeekOrigin.Begin);
            presentation = new Presentation(documentStream, loadOptions);
        }
        catch (System.Exception ex)
        {
            AnnotationLogger.Error("Cannot open slides file.");
            throw new CorruptedOrDamagedFileException(_localizer.FormatText("CANNOT.OPEN.SLIDES", _cultureInfo), ex);
        }

        // The presentation is disposed only after the preview has been saved into its own stream,
        // so the returned stream does not depend on it.
        using (presentation)
        {
            return GetDocumentPreview(presentation);
        }
    }

    /// <summary>
    /// Generates the preview.
    /// </summary>
    /// <param name="presentation">The presentation.</param>
    /// <returns></returns>
    private Stream GetDocumentPreview(Presentation presentation)
    {
        // Comments are cleared before the shapes are removed. Both steps change only the in-memory
        // presentation and never write to the input stream.
        RemoveComments(presentation);
        RemoveShapes(presentation);

        // The result is a PPTX holding the slides without comments or slide shapes, whatever
        // format the input had.
        Stream documentPreview = new MemoryStream();
        presentation.Save(documentPreview, SaveFormat.Pptx);
        return documentPreview;
    }

    /// <summary>
    /// Removes the comments.
    /// </summary>
    /// <param name="presentation">The presentation.</param>
    private void RemoveComments(Presentation presentation)
    {
        foreach (var author in presentation.CommentAuthors)
        {
            // Removing from the highest index down keeps the remaining indexes valid. Counting
            // upward would skip an item after each removal, because every later item shifts down
            // by one.
            for (int i = author.Comments.Count - 1; i >= 0; i--)
            {
                author.Comments.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Removes the shapes.
    /// </summary>
    /// <param name="presentation">The presentation.</param>
    private void RemoveShapes(Presentation presentation)
    {
        foreach (var slide in presentation.Slides)
        {
            // The count is captured first because each removal shrinks the collection; removing
            // index 0 that many times empties it. Example: 3 shapes give three RemoveAt(0) calls,
            // each taking whatever is first at that moment.
            int shapesToRemove = slide.Shapes.Count;
            for (int i = 0; i < shapesToRemove; i++)
            {
                slide.Shapes.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Adds the annotations.
    /// </summary>
    /// <param name="documentStream">The document stream.</param>
    /// <param name="annotations">The annotations.</param>
    /// <param name="options">The source information.</param>
    /// <returns></returns>
    public Stream AddAnnotations(Stream documentStream, List<AnnotationInfo> annotations, SourceInfo options)
    {
        var loadOptions = new LoadOptions();
        // The value returned by options.GetName() is used as the load password. The two-argument
        // overload passes a new SourceInfo, so that call depends on SourceInfo's default values.
        loadOptions.Password = options.GetName();

        Presentation presentation;
        try
        {
            documentStream.Seek(0, SeekOrigin.Begin);
            presentation = new Presentation(documentStream, loadOptions);
        }
        catch (System.Exception ex)
        {
            AnnotationLogger.Error("Cannot open slides file.");
            throw new CorruptedOrDamagedFileException(_localizer.FormatText("CANNOT.OPEN.SLIDES", _cultureInfo), ex);
        }

        using (presentation)
        {
            // options.GetOwner() supplies the DocumentFormat that decides the save format of the
            // output.
            return AddAnnotations(presentation, annotations, options.GetOwner());
        }
    }

    /// <summary>
    /// Adds the annotations.
    /// </summary>
    /// <param name="documentStream">The document stream.</param>
    /// <param name="annotations">The annotations.</param>
    /// <returns></returns>
    public Stream AddAnnotations(Stream documentStream, List<AnnotationInfo> annotations)
    {
        // A new SourceInfo provides both the password and the output format for this overload.
        return AddAnnotations(documentStream, annotations, new SourceInfo());
    }

    /// <summary>
    /// Adds the annotations.
    /// </summary>
    /// <param name="presentation">The presentation.</param>
    /// <param name="annotations">The annotations.</param>
    /// <param name="fileType">The output format.</param>
    /// <returns></returns>
    private Stream AddAnnotations(Presentation presentation, List<AnnotationInfo> annotations, DocumentFormat fileType)
    {
        // Any exception raised while adding annotations or saving is logged with its message and
        // rethrown as AnnotatorException, with the original as inner exception. A failure halfway
        // through returns nothing, so callers never receive a partly annotated stream.
        try
        {
            AnnotationLogger.Debug("Add annotations");
            AddEmbeddedAnnotations(presentation, annotations);
            // The output format follows the requested DocumentFormat, not the format of the input
            // file.
            SaveFormat saveFormat = GetSaveFormat(fileType);
            // The output goes into a new MemoryStream that the caller receives and owns.
            Stream result = new MemoryStream();
            presentation.Save(result, saveFormat);
            return result;
        }
        catch (System.Exception ex)
        {
            AnnotationLogger.Error("Cannot add annotations to the presentation." + ex.Message);
            throw new AnnotatorException(_localizer.FormatText("CANNOT.ADD.ANNOTATIONS.TO.PRESENTATION", _cultureInfo), ex);
        }
    }

    /// <summary>
    /// Maps a DocumentFormat to the matching save format. Five values are mapped (Pptx, Ppt, Otp,
    /// Ppsx and Odp), and any other value falls back to PPTX. The dictionary is rebuilt on every
    /// call.
    /// </summary>
    private SaveFormat GetSaveFormat(DocumentFormat fileType)
    {
        var defaultFormat = SaveFormat.Pptx;
        var map = new Dictionary<DocumentFormat, SaveFormat>();
        map.Add(DocumentFormat.Pptx, SaveFormat.Pptx);
        map.Add(DocumentFormat.Ppt, SaveFormat.Ppt);
        map.Add(DocumentFormat.Otp, SaveFormat.Otp);
        map.Add(DocumentFormat.Ppsx, SaveFormat.Ppsx);
        map.Add(DocumentFormat.Odp, SaveFormat.Odp);

        // Example: DocumentFormat.Odp yields SaveFormat.Odp, while a format missing from the map
        // keeps the PPTX default set above.
        if (map.ContainsKey(fileType))
        {
            defaultFormat = map[fileType];
        }

        return defaultFormat;
    }

    /// <summary>
    /// Adds the embedded annotations.
    /// </summary>
    /// <param name="presentation">The presentation.</param>
    /// <param name="annotations">The annotations.</param>
    private void AddEmbeddedAnnotations(Presentation presentation, List<AnnotationInfo> annotations)
    {
        // Annotations are applied in list order. On the same slide, later ones are added after
        // earlier ones in the slide's shape collection.
        foreach (AnnotationInfo annotation in annotations)
        {
            // Arrow, Area, TextField and ResourcesRedaction are drawn directly here. Every other
            // type goes to the second dispatcher one at a time; it handles comments, polylines,
            // watermarks and the three text markups, and logs a warning for the rest.
            switch(annotation.Type)
            {
                case AnnotationType.Arrow:
                    AddArrow(presentation, annotation);
                    break;
               case AnnotationType.Area:
                    AddArea(presentation, annotation);
                    break;
 
                 case AnnotationType.TextField:
                    AddTextField(presentation, annotation);
                    break;

                 case AnnotationType.ResourcesRedaction:
                    AddResourcesRedaction(presentation, annotation);
                    break;

                 default:
                     // Wrapping one annotation in a list reuses the list-based dispatcher.
                     // Overload resolution picks the private Presentation overload because the
                     // first argument is a Presentation, not a Stream.
                     AddAnnotations(presentation, new List<AnnotationInfo> { annotation });
                    break;
            } 
        }
    }


    /// <summary>
    /// Adds the annotations.
    /// </summary>
    /// <param name="presentation">The presentation.</param>
    /// <param name="annotations">The annotations.</param>
    private void AddAnnotations(Presentation presentation, List<AnnotationInfo> annotations)
    {
        foreach (AnnotationInfo annotation in annotations)
        {
            // These cases are reached only through the default branch of AddEmbeddedAnnotations,
            // so each call here gets a one-item list.
            switch (annotation.Type)
            {
                case AnnotationType.Point:
                    AddPoint(presentation, annotation);
                    break;
                case AnnotationType.Polyline:
                    AddPolyline(presentation, annotation);
                    break;
                case AnnotationType.Watermark:
                    AddWatermark(presentation, annotation);
                    break;
                case AnnotationType.Text:
                    AddText(presentation, annotation);
                    break;
                case AnnotationType.TextUnderline:
                    AddUnderline(presentation, annotation);
                    break;
                case AnnotationType.TextStrikeout:
                    AddStrikeoutText(presentation, annotation);
                    break;
                default:
                    // An unsupported type is skipped with a warning rather than failing the whole
                    // save.
                    AnnotationLogger.Warn("Annotation not supported.");
                    break;
            }
        }
    }

    /// <summary>
    /// Adds the text.
    /// </summary>
    /// <param name="presentation">The presentation.</param>
    /// <param name="annotation">The annotation.</param>
    private void AddText(Presentation presentation, AnnotationInfo annotation)
    {
        // A missing page number means the first slide. The value is a zero-based slide index, so a
        // number past the last slide throws, and AddAnnotations rethrows that as
        // AnnotatorException.
        int pageNumber = (int)(annotation.PageNumber.HasValue ? annotation.PageNumber.Value : 0);
        string svgPath = annotation.SvgPath;
        RectangleF annotRect;
        // When Box has both X and Width within 0.01 of zero, the box counts as unset and the
        // rectangle is rebuilt from the SVG path points; otherwise Box is used as given. Example:
        // Box (0, 40, 0, 12) takes the SVG path branch, while Box (0, 40, 30, 12) is used
        // directly.
        if (Math.Abs(annotation.Box.X) < 0.01 && Math.Abs(annotation.Box.Width) < 0.01)
        {
            annotRect = GetRectangle(AnnotationShapeUtils.ParseCoordinateList(svgPath));
        }
        else
        {
            annotRect = new RectangleF(annotation.Box.X, annotation.Box.Y, annotation.Box.Width, annotation.Box.Height);
        }
        
        // Every AutoShape on the slide that has text is tested. More than one shape can match, and
        // each matching shape is processed.
        foreach (IShape shape in presentation.Slides[pageNumber].Shapes)
        {
            var autoshape = shape as AutoShape;
            if (autoshape != null && !string.IsNullOrEmpty(autoshape.TextFrame.Text))
            {
                // The shape must start at or left of the rectangle and cover its full height, with
                // 0.1 of slack at top and bottom. Example: a shape at Y 100 with height 50 and a
                // rectangle at Y 99.95 with height 50 pass, since 99.9 <= 99.95 and 150.1 >=
                // 149.95.
                if (autoshape.X <= annotRect.X && autoshape.Y - 0.1 <= annotRect.Y && autoshape.Y + 0.1 + autoshape.Height >= annotRect.Y + annotRect.Height)
                {
                    var tf = autoshape.TextFrame;
                    // Paragraph and portion positions are relative to the shape. Subtracting the
                    // shape's position moves the annotation rectangle into that same frame; width
                    // and height stay unchanged.
                    RectangleF relAnnotRect =
                        new RectangleF((float)(annotRect.X - autoshape.X), (float)(annotRect.Y - autoshape.Y), annotRect.Width, annotRect.Height);
                    for (int pIndex = 0; pIndex < tf.Paragraphs.Count; pIndex++)
                    {
                        var paragraph = tf.Paragraphs[pIndex];
                        var prect = paragraph.GetRect();
                        // A paragraph is considered only when the annotation's top is no more than
                        // 6.5 below the paragraph's top and its left edge lies within the
                        // paragraph's horizontal span.
                        if (IsWithinBounds(relAnnotRect, prect))
                        {
                            // Each portion except the last is tested against the span from its own
                            // start to the next portion's start. The last portion has no
                            // successor, so its start is used for both ends, and only the first
                            // half of IsSegmentInRange can match it.
                            int lastPortion = paragraph.Portions.Count - 1;
                            for (int ptIndex = 0; ptIndex <= lastPortion; ptIndex++) 
                            {
                                if (ptIndex < lastPortion)
                                {
                                    if (IsSegmentInRange(relAnnotRect, paragraph.Portions[ptIndex].GetCoordinates(), paragraph.Portions[ptIndex + 1].GetCoordinates()))
                                    {
                                        // AddText underlines whole portions. It does not split
                                        // them into words as AddUnderline does.
                                        paragraph.Portions[ptIndex].PortionFormat.FontUnderline = TextUnderlineType.Single;
                                    }
                                }
                                else
                                {
                                        if (IsSegmentInRange(relAnnotRect, paragraph.Portions[ptIndex].GetCoordinates(), paragraph.Portions[ptIndex].GetCoordinates()))
                                            paragraph.Portions[ptIndex].PortionFormat.FontUnderline = TextUnderlineType.Single;
                                }
                            }

                            // Processing of further paragraphs stops once a matched paragraph lies
                            // to the right of and below the annotation's left and bottom edges.
                            // This test compares prect as returned with annotRect in slide
                            // coordinates, not with the shifted rectangle.
                            if (prect.Left > annotRect.Left && prect.Bottom > annotRect.Bottom)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds the strikeout text.
    /// </summary>
    /// <param name="presentation">The presentation.</param>
    /// <param name="annotation">The annotation.</param>
    private void AddStrikeoutText(Presentation presentation, AnnotationInfo annotation)
    {
        // The page and the rectangle are chosen the same way as in AddText.
        int pageNumber = (int)(annotation.PageNumber.HasValue ? annotation.PageNumber.Value : 0);
        string svgPath = annotation.SvgPath;
        RectangleF annotRect;
        if (Math.Abs(annotation.Box.X) < 0.01 && Math.Abs(annotation.Box.Width) < 0.01)
        {
            annotRect = GetRectangle(AnnotationShapeUtils.ParseCoordinateList(svgPath));
        }
        else
        {
            annotRect = new RectangleF(annotation.Box.X, annotation.Box.Y, annotation.Box.Width, annotation.Box.Height);
        }
        
        IShapeCollection shapes = presentation.Slides[pageNumber].Shapes;
        foreach (IShape shape in shapes)
        {
            var autoshape = shape as AutoShape;
            // This is the same containment test as in AddText, but with 2 of vertical slack
            // instead of 0.1.
            if (autoshape != null 
                && !string.IsNullOrEmpty(autoshape.TextFrame.Text) 
                && autoshape.X <= annotRect.X 
                && autoshape.Y - 2 <= annotRect.Y
                && autoshape.Y + 2 + autoshape.Height >= annotRect.Y + annotRect.Height)
            {
                var tf = autoshape.TextFrame;
                // Shifted into the shape's frame so it can be compared with paragraph and portion
                // coordinates.
                RectangleF relAnnotRect = new RectangleF((float)(annotRect.X - autoshape.X), (float)(annotRect.Y - autoshape.Y), annotRect.Width, annotRect.Height);
                foreach (IParagraph paragraph in tf.Paragraphs)
                {
                    RectangleF prect = paragraph.GetRect();
                    // Only the magnitude of the paragraph's Y is used, so a negative Y is compared
                    // as if it were positive.
                    prect.Y = Math.Abs(prect.Y);
                    if (IsWithinBounds(relAnnotRect, prect))
                    {
                        // Create new collection of Portions in which annotated text will be placed
                        List<Portion> newPortions = new List<Portion>();
                        // lastPortion is the index of the final portion during the loop.
                        // Afterwards it drives how many original portions are removed.
                        int lastPortion = paragraph.Portions.Count - 1;
                        // Running horizontal offset for the next word. It carries across portions,
                        // so each word's X follows every word before it in the paragraph. Example:
                        // words measuring 20 and 30 wide get X 0 and 29, and the offset ends at
                        // 68, because 9 is added after each word.
                        float lastMesurededWidth = 0.0f;

                        for (int i = 0; i <= lastPortion; i++)
                        {
                            if (i < lastPortion)
                            {
                                // A portion other than the last is split into words only if the
                                // annotation reaches into the span from its start to the next
                                // portion's start.
                                PointF coordinates = paragraph.Portions[i].GetCoordinates();
                                PointF coordinatesNext = paragraph.Portions[i + 1].GetCoordinates();
                                if (IsSegmentInRange(
                                    relAnnotRect, coordinates, coordinatesNext))
                                {
                                    // Text inside annotated area, split it into words
                                    string[] chunks = paragraph.Portions[i].Text.Split(' ');

                                    // Use default size if size not specified
                                    paragraph.Portions[i].PortionFormat.FontHeight = float.IsNaN(paragraph.Portions[i].PortionFormat.FontHeight) ? 18 : paragraph.Portions[i].PortionFormat.FontHeight;
                                    // A missing Latin font is replaced with Garamond and written
                                    // back to the original portion, as is the default height of
                                    // 18. Copies made below inherit both values, and the original
                                    // portion keeps them in the saved file.
                                    paragraph.Portions[i].PortionFormat.LatinFont = paragraph.Portions[i].PortionFormat.LatinFont == null ? new FontData("Garamond") : new FontData(paragraph.Portions[i].PortionFormat.LatinFont.FontName);
                                    // The using statement covers only the foreach below, so the
                                    // measuring font is disposed when the word loop ends.
                                    using (System.Drawing.Font ft = new System.Drawing.Font(paragraph.Portions[i].PortionFormat.LatinFont.FontName, paragraph.Portions[i].PortionFormat.FontHeight, FontStyle.Regular, GraphicsUnit.Point))

                                    // Process each chunk separately, reconstructing text with a bit of left offset
                                    foreach (string chunk in chunks)
                                    {
                                        
                                        // Get measured words rectangle
                                        RectangleF measuredSize = MeasureString(chunk, ft, lastMesurededWidth);

                                        // Update width
                                        lastMesurededWidth += measuredSize.Width + 9;

                                        // Check for empty space between chunks
                                        if (!string.IsNullOrEmpty(chunk))
                                        {
                                            // Example with annotation X 50 and width 40: a word
                                            // measured at X 88 is marked, since 88 >= 50 and 83 <=
                                            // 90; a word at X 96 is not, since 91 > 90. Empty
                                            // chunks from repeated spaces were skipped above, but
                                            // still moved the offset on by 9.
                                            if (IsChunkIntersectsAnnot(relAnnotRect, measuredSize))
                                            {
                                                // This chunk is inside annotated area, need to add
                                                Portion detached = CopyPortion(paragraph.Portions[i]);
                                                // Each word becomes its own portion, and the
                                                // trailing space removed by Split is put back.
                                                // CopyPortion carries over the source portion's
                                                // effective formatting, so the word looks as it did
                                                // before.
                                                detached.Text = chunk + " ";
                                                // Only words that meet the annotation get the single
                                                // strikethrough.
                                                detached.PortionFormat.StrikethroughType = TextStrikethroughType.Single;
                                                newPortions.Add(detached);
                                            }
                                            else
                                            {
                                                // Not inside annotated area, just add
                                                Portion detached = CopyPortion(paragraph.Portions[i]);
                                                // Words outside the annotation are still copied, so
                                                // the rebuilt paragraph keeps the full text in its
                                                // original order.
                                                detached.Text = chunk + " ";
                                                newPortions.Add(detached);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Text outside annotated area, split into words like in previous case
                                    string[] chunks = paragraph.Portions[i].Text.Split(' ');

                                    // Use default size if size not specified
                                    paragraph.Portions[i].PortionFormat.FontHeight = float.IsNaN(paragraph.Portions[i].PortionFormat.FontHeight) ? 18 : paragraph.Portions[i].PortionFormat.FontHeight;
                                    paragraph.Portions[i].PortionFormat.LatinFont = paragraph.Portions[i].PortionFormat.LatinFont == null ? new FontData("Garamond") : new FontData(paragraph.Portions[i].PortionFormat.LatinFont.FontName);
                                    // Words in a portion outside the annotation are measured only
                                    // to move the running offset on, so later words keep positions
                                    // that match the text before them. The portion itself is kept
                                    // whole and unsplit.
                                    using (System.Drawing.Font ft = new System.Drawing.Font(paragraph.Portions[i].PortionFormat.LatinFont.FontName, paragraph.Portions[i].PortionFormat.FontHeight, FontStyle.Regular, GraphicsUnit.Point))

                                    // Process each chunk separately, reconstructing text with a bit of left offset
                                    foreach (string chunk in chunks)
                                    {
                                        // Get measured words rectangle
                                        RectangleF measuredSize = MeasureString(chunk, ft, lastMesurededWidth);

                                        // Update width
                                        lastMesurededWidth += measuredSize.Width + 9;
                                    }

                                    // Not inside annotated area, just add
                                    newPortions.Add((Portion)paragraph.Portions[i]);
                                }
                            }
                            else
                            {

                                // Split the last portion into words like in previous case
                                string[] chunks = paragraph.Portions[i].Text.Split(' ');

                                // Use default size if size not specified
                                paragraph.Portions[i].PortionFormat.FontHeight = float.IsNaN(paragraph.Portions[i].PortionFormat.FontHeight) ? 18 : paragraph.Portions[i].PortionFormat.FontHeight;
                                // The last portion is always split into words, with no range test
                                // on the portion as a whole.
                                paragraph.Portions[i].PortionFormat.LatinFont = paragraph.Portions[i].PortionFormat.LatinFont == null ? new FontData("Garamond") : new FontData(paragraph.Portions[i].PortionFormat.LatinFont.FontName);
                                using (System.Drawing.Font ft = new System.Drawing.Font(paragraph.Portions[i].PortionFormat.LatinFont.FontName, paragraph.Portions[i].PortionFormat.FontHeight, FontStyle.Regular, GraphicsUnit.Point))

                                // Process each chunk separately, reconstructing text with a bit of left offset
                                foreach (string chunk in chunks)
                                {
                                    // Get measured words rectangle
                                    RectangleF measuredSize = MeasureString(chunk, ft, lastMesurededWidth);

                                    // If it intersects with annot, we have to mark it
                                    if (IsChunkIntersectsAnnot(relAnnotRect, measuredSize))
                                    {
                                        // Unlike the earlier branches, empty chunks from repeated
                                        // spaces are not skipped here; each becomes a portion
                                        // holding a single space. The offset is also moved on
                                        // after the intersection test rather than before it.
                                        Portion detached = CopyPortion(paragraph.Portions[i]);
                                        detached.Text = chunk + " ";
                                        detached.PortionFormat.StrikethroughType = TextStrikethroughType.Single;
                                        newPortions.Add(detached);
                                    }
                                    else
                                    {
                                        // If not - just add it to collection
                                        Portion detached = CopyPortion(paragraph.Portions[i]);
                                        detached.Text = chunk + " ";
                                        newPortions.Add(detached);
                                    }

                                    // Update width
                                    lastMesurededWidth += measuredSize.Width + 9;
                                }
                            }
                        }

                        // The paragraph is rewritten only if something was collected. The do-while
                        // removes the first portion lastPortion + 1 times, which is every original
                        // portion; for example, 3 portions give lastPortion 2 and three removals.
                        // After the rebuild, the paragraph loop stops, so only the first matching
                        // paragraph in each shape changes.
                        if (newPortions.Count > 0)
                        {
                            do
                            {
                                paragraph.Portions.RemoveAt(0);
                                lastPortion--;
                            } while (lastPortion >= 0);

                            // New portions are appended in the order they were built, which keeps
                            // the word order. Portions kept whole in the out-of-range branch are
                            // the original portion objects, passed back to Add after being
                            // removed.
                            foreach (Portion portion in newPortions)
                            {
                                paragraph.Portions.Add(portion);
                            }

                            // No need to add more portions
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds the underline.
    /// </summary>
    /// <param name="presentation">The presentation.</param>
    /// <param name="annotation">The annotation.</param>
    private void AddUnderline(Presentation presentation, AnnotationInfo annotation)
    {
        // Same flow as AddStrikeoutText, with FontUnderline in place of strikethrough: choose the
        // slide and rectangle, find the containing text shape and paragraph, then rebuild that
        // paragraph's portions word by word.
        int pageNumber = (int)(annotation.PageNumber.HasValue ? annotation.PageNumber.Value : 0);

        IShapeCollection shapes = presentation.Slides[pageNumber].Shapes;

        string svgPath = annotation.SvgPath;

        RectangleF annotRect;
        // An unset Box, with X and Width near zero, makes the rectangle come from the SVG path
        // through GetRectangle.
        if (Math.Abs(annotation.Box.X) < 0.01 && Math.Abs(annotation.Box.Width) < 0.01)
        {
            annotRect = GetRectangle(AnnotationShapeUtils.ParseCoordinateList(svgPath));
        }
        else
        {
            annotRect = new RectangleF(annotation.Box.X, annotation.Box.Y, annotation.Box.Width, annotation.Box.Height);
        }

        foreach (IShape shape in shapes)
        {
            var autoshape = shape as AutoShape;
            // The text shape must start left of the annotation and span its height within 2 of
            // slack.
            if (autoshape != null 
                && !string.IsNullOrEmpty(autoshape.TextFrame.Text) 
                && autoshape.X <= annotRect.X 
                && autoshape.Y - 2 <= annotRect.Y
                && autoshape.Y + 2 + autoshape.Height >= annotRect.Y + annotRect.Height)
            {
                var tf = autoshape.TextFrame;
                
                // Annotation rectangle is shifted from autoshape's rectangle
                RectangleF relAnnotRect = new RectangleF((float)(annotRect.X - autoshape.X), (float)(annotRect.Y - autoshape.Y), annotRect.Width, annotRect.Height);
                foreach (var paragraph in tf.Paragraphs)
                {
                    RectangleF prect = paragraph.GetRect();
                    // A negative paragraph Y is compared by its magnitude, as in AddStrikeoutText.
                    prect.Y = Math.Abs(prect.Y);
                    if (IsWithinBounds(relAnnotRect, prect))
                    {
                        // Create new collection of Portions in which annotated text will be placed
                        List<Portion> newPortions = new List<Portion>();
                        int lastPortion = paragraph.Portions.Count - 1;
                        // Word offsets accumulate across every portion of the paragraph, each
                        // measured width plus a gap of 9.
                        float lastMesurededWidth = 0.0f;

                        for (int i = 0; i <= lastPortion; i++)
                        {
                            if (i < lastPortion)
                            {
                                PointF coordinates = paragraph.Portions[i].GetCoordinates();
                                PointF coordinatesNext = paragraph.Portions[i + 1].GetCoordinates();
                                // The in-range test for a non-final portion uses its own start and
                                // the next portion's start as the span.
                                if (IsSegmentInRange(
                                    relAnnotRect, coordinates, coordinatesNext))
                                {
                                    // Text inside annotated area, split it into words
                                    string[] chunks = paragraph.Portions[i].Text.Split(' ');

                                    // Use default size if size not specified
                                    paragraph.Portions[i].PortionFormat.FontHeight = float.IsNaN(paragraph.Portions[i].PortionFormat.FontHeight) ? 18 : paragraph.Portions[i].PortionFormat.FontHeight;
                                    // Fallback font and height are written back to the source
                                    // portion before it is measured and copied.
                                    paragraph.Portions[i].PortionFormat.LatinFont = paragraph.Portions[i].PortionFormat.LatinFont == null ? new FontData("Garamond") : new FontData(paragraph.Portions[i].PortionFormat.LatinFont.FontName);
                                    using (System.Drawing.Font ft = new System.Drawing.Font(paragraph.Portions[i].PortionFormat.LatinFont.FontName, paragraph.Portions[i].PortionFormat.FontHeight, FontStyle.Regular, GraphicsUnit.Point))

                                    // Process each chunk separately, reconstructing text with a bit of left offset
                                    foreach (string chunk in chunks)
                                    {
                                        // Get measured words rectangle
                                        RectangleF measuredSize = MeasureString(chunk, ft, lastMesurededWidth);

                                        // Update width
                                        lastMesurededWidth += measuredSize.Width + 9;

                                        // Check for empty space between chunks
                                        if (!string.IsNullOrEmpty(chunk))
                                        {
                                            // A word is underlined when its measured X lies at or
                                            // after the annotation's left edge and at most 5
                                            // beyond its right edge.
                                            if (IsChunkIntersectsAnnot(relAnnotRect, measuredSize))
                                            {
                                                // This chunk is inside annotated area, need to add
                                                Portion detached = CopyPortion(paragraph.Portions[i]);
                                                detached.Text = chunk + " ";
                                                // Only the copies of words that meet the annotation
                                                // are underlined; the other copies keep their
                                                // formatting.
                                                detached.PortionFormat.FontUnderline = TextUnderlineType.Single;
                                                newPortions.Add(detached);
                                            }
                                            else
                                            {
                                                // Not inside annotated area, just add
                                                Portion detached = CopyPortion(paragraph.Portions[i]);
                                                detached.Text = chunk + " ";
                                                newPortions.Add(detached);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Text outside annotated area, split into words like in previous case
                                    string[] chunks = paragraph.Portions[i].Text.Split(' ');

                                    // Use default size if size not specified
                                    paragraph.Portions[i].PortionFormat.FontHeight = float.IsNaN(paragraph.Portions[i].PortionFormat.FontHeight) ? 18 : paragraph.Portions[i].PortionFormat.FontHeight;
                                    paragraph.Portions[i].PortionFormat.LatinFont = paragraph.Portions[i].PortionFormat.LatinFont == null ? new FontData("Garamond") : new FontData(paragraph.Portions[i].PortionFormat.LatinFont.FontName);
                                    // Measuring here only moves the offset on; the out-of-range
                                    // portion is then kept unsplit.
                                    using (System.Drawing.Font ft = new System.Drawing.Font(paragraph.Portions[i].PortionFormat.LatinFont.FontName, paragraph.Portions[i].PortionFormat.FontHeight, FontStyle.Regular, GraphicsUnit.Point))

                                    // Process each chunk separately, reconstructing text with a bit of left offset
                                    foreach (string chunk in chunks)
                                    {
                                        // Get measured words rectangle
                                        RectangleF measuredSize = MeasureString(chunk, ft, lastMesurededWidth);

                                        // Update width
                                        lastMesurededWidth += measuredSize.Width + 9;
                                    }

                                    // Not inside annotated area, just add
                                    newPortions.Add((Portion)paragraph.Portions[i]);
                                }
                            }
                            else
                            {

                                // Split the last portion into words like in previous case
                                string[] chunks = paragraph.Portions[i].Text.Split(' ');

                                // Use default size if size not specified
                                paragraph.Portions[i].PortionFormat.FontHeight = float.IsNaN(paragraph.Portions[i].PortionFormat.FontHeight) ? 18 : paragraph.Portions[i].PortionFormat.FontHeight;
                                paragraph.Portions[i].PortionFormat.LatinFont = paragraph.Portions[i].PortionFormat.LatinFont == null ? new FontData("Garamond") : new FontData(paragraph.Portions[i].PortionFormat.LatinFont.FontName);
                                // The last portion is split and tested word by word without a
                                // portion-level range check.
                                using (System.Drawing.Font ft = new System.Drawing.Font(paragraph.Portions[i].PortionFormat.LatinFont.FontName, paragraph.Portions[i].PortionFormat.FontHeight, FontStyle.Regular, GraphicsUnit.Point))

                                // Process each chunk separately, reconstructing text with a bit of left offset
                                foreach (string chunk in chunks)
                                {
                                    // Get measured words rectangle
                                    RectangleF measuredSize = MeasureString(chunk, ft, lastMesurededWidth);

                                    // If it intersects with annot, we have to mark it
                                    if (IsChunkIntersectsAnnot(relAnnotRect, measuredSize))
                                    {
                                        // Empty chunks are not filtered in this branch, so
                                        // repeated spaces yield single-space portions.
                                        Portion detached = CopyPortion(paragraph.Portions[i]);
                                        detached.Text = chunk + " ";
                                        detached.PortionFormat.FontUnderline = TextUnderlineType.Single;
                                        newPortions.Add(detached);
                                    }
                                    else
                                    {
                                        // If not - just add it to collection
                                        Portion detached = CopyPortion(paragraph.Portions[i]);
                                        detached.Text = chunk + " ";
                                        newPortions.Add(detached);
                                    }

                                    // Update width
                                    lastMesurededWidth += measuredSize.Width + 9;
                                }
                            }
                        }

                        // All lastPortion + 1 original portions are removed from the front before
                        // the collected ones are appended, and then the paragraph loop stops.
                        if (newPortions.Count > 0)
                        {
                            do
                            {
                                paragraph.Portions.RemoveAt(0);
                                lastPortion--;
                            } while (lastPortion >= 0);

                            foreach (Portion portion in newPortions)
                            {
                                paragraph.Portions.Add(portion);
                            }

                            // No need to add more portions
                            break;
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Adds the arrow.
    /// </summary>
    /// <param name="presentation">The presentation.</param>
    /// <param name="annotation">The annotation.</param>
    private void AddArrow(Presentation presentation, AnnotationInfo annotation)
    {
        int pageNumber = (int)(annotation.PageNumber.HasValue ? annotation.PageNumber.Value : 0);
        // A null PenColor gives red. A set PenColor takes its alpha from Opacity through
        // ColorFromArgb.
        Color color = annotation.PenColor.HasValue ? ColorFromArgb(annotation.PenColor, annotation.Opacity) : Color.Red;
        ISlide slide = presentation.Slides[pageNumber];
        
        IConnector arrow;
        // For a negative height, the connector starts at the box's right end, one height above Y,
        // with negative width and positive height, and the head moves to the begin end. Example:
        // Box (100, 200, 50, -30) gives x 150, y 170, width -50 and height 30.
        if (annotation.Box.Height < 0)
        {
            float x = annotation.Box.X + annotation.Box.Width;
            float y = annotation.Box.Y - Math.Abs(annotation.Box.Height);
            arrow = slide.Shapes.AddConnector(ShapeType.StraightConnector1, x, y, -annotation.Box.Width, Math.Abs(annotation.Box.Height));
            arrow.LineFormat.BeginArrowheadStyle = LineArrowheadStyle.Stealth;
            arrow.LineFormat.EndArrowheadStyle = LineArrowheadStyle.None;
        }
        else
        {
            // A height of zero or more uses Box as given and puts the head on the end.
            arrow = slide.Shapes.AddConnector(ShapeType.StraightConnector1, annotation.Box.X, annotation.Box.Y, annotation.Box.Width, annotation.Box.Height);
            arrow.LineFormat.BeginArrowheadStyle = LineArrowheadStyle.None;
            arrow.LineFormat.EndArrowheadStyle = LineArrowheadStyle.Stealth;
        }

        arrow.LineFormat.Style = LineStyle.Single;
        arrow.LineFormat.DashStyle = LineDashStyle.Solid;
        // Only the end arrowhead length is set, so the begin head used for negative heights is not
        // given a length here.
        arrow.LineFormat.EndArrowheadLength = LineArrowheadLength.Short;
        arrow.LineFormat.FillFormat.FillType = FillType.Solid;
        arrow.LineFormat.FillFormat.SolidFillColor.Color = color;
    }

    /// <summary>
    /// Adds the area.
    /// </summary>
    /// <param name="presentation">The presentation.</param>
    /// <param name="annotation">The annotation.</param>
    private void AddArea(Presentation presentation, AnnotationInfo annotation)
    {
        int pageNumber = (int)(annotation.PageNumber.HasValue ? annotation.PageNumber.Value : 0);
        // A null PenColor gives black here, not the red that AddArrow uses.
        Color color = ColorFromArgb(annotation.PenColor, annotation.Opacity);
        ISlide slide = presentation.Slides[pageNumber];
        // Only the height is made absolute; a negative width is passed through unchanged.
        IShape rectangle = slide.Shapes.AddAutoShape(ShapeType.Rectangle, annotation.Box.X, annotation.Box.Y, annotation.Box.Width, Math.Abs(annotation.Box.Height));
        // With no fill and a solid 1-wide line, the area is drawn as an outline only.
        rectangle.FillFormat.FillType = FillType.NoFill;
        rectangle.LineFormat.FillFormat.FillType = FillType.Solid;
        rectangle.LineFormat.FillFormat.SolidFillColor.Color = color;
        rectangle.LineFormat.Width = 1;
    }

    /// <summary>
    /// Adds the resources redaction.
    /// </summary>
    /// <param name="presentation">The presentation.</param>
    /// <param name="annotation">The annotation.</param>
    private void AddResourcesRedaction(Presentation presentation, AnnotationInfo annotation)
    {
        int pageNumber = (int)(annotation.PageNumber.HasValue ? annotation.PageNumber.Value : 0);
        ISlide slide = presentation.Slides[pageNumber];
        // A solid black fill and outline cover whatever lies under Box; the height is made
        // absolute as in AddArea.
        IAutoShape shape = slide.Shapes.AddAutoShape(ShapeType.Rectangle, annotation.Box.X, annotation.Box.Y, annotation.Box.Width, Math.Abs(annotation.Box.Height));
        shape.FillFormat.FillType = FillType.Solid;
        shape.FillFormat.SolidFillColor.Color = Color.Black;
        shape.LineFormat.FillFormat.FillType = FillType.Solid;
        shape.LineFormat.FillFormat.SolidFillColor.Color = Color.Black;
        shape.LineFormat.Width = 1;
        // All five locks are set so that editors which honour them cannot move, resize, rotate,
        // retype or select the box.
        shape.AutoShapeLock.PositionLocked = true;
        shape.AutoShapeLock.SizeLocked = true;
        shape.AutoShapeLock.RotateLocked = true;
        shape.AutoShapeLock.ShapeTypeLocked = true;
        shape.AutoShapeLock.SelectLocked = true;
    }

    /// <summary>
    /// Adds the text field.
    /// </summary>
    /// <param name="presentation">The presentation.</param>
    /// <param name="annotation">The annotation.</param>
    private void AddTextField(Presentation presentation, AnnotationInfo annotation)
    {
        int pageNumber = (int)(annotation.PageNumber.HasValue ? annotation.PageNumber.Value : 0);
        // FieldText wins over Text. If both are null or empty, the next line makes the shape text
        // an empty string.
        string text = !string.IsNullOrEmpty(annotation.FieldText) ? annotation.FieldText : annotation.Text;
        text = !string.IsNullOrEmpty(text) ? text : "";
        ISlide slide = presentation.Slides[pageNumber];
        IAutoShape shape = slide.Shapes.AddAutoShape(ShapeType.Rectangle, annotation.Box.X, annotation.Box.Y, annotation.Box.Width, Math.Abs(annotation.Box.Height));
        shape.LineFormat.FillFormat.FillType = FillType.Solid;
        shape.LineFormat.FillFormat.SolidFillColor.Color = Color.Black;
        shape.FillFormat.FillType = FillType.Solid;
        // A null BackgroundColor gives a black fill at the annotation's opacity.
        shape.FillFormat.SolidFillColor.Color = ColorFromArgb(annotation.BackgroundColor, annotation.Opacity);
        shape.TextFrame.Text = text;
        ITextFrame textFrame = shape.TextFrame;
        // The code takes the first paragraph and its first portion, and expects setting
        // TextFrame.Text above to have produced them.
        IParagraph Portion = textFrame.Paragraphs[0];
        Portion.ParagraphFormat.Alignment = TextAlignment.Left;
        IPortion textPortion = Portion.Portions[0];
        IPortionFormat textFormat = textPortion.PortionFormat;
        // Font size defaults to 12 when FontSize has no value.
        textFormat.FontHeight = annotation.FontSize.HasValue ? (float)annotation.FontSize.Value : (float)12;
        // If creating FontData from FontFamily throws, Arial is used instead.
        try
        {
            FontData f = new FontData(annotation.FontFamily);  
            textFormat.LatinFont = f; 
        }
        catch(System.Exception)
        {
            FontData f = new FontData("Arial");  
            textFormat.LatinFont = f; 
        }

        // The shape is resized to the measured text, replacing the width and height from Box; X
        // and Y stay at Box's corner.
        System.Drawing.Font fnt = new System.Drawing.Font(textFormat.LatinFont.FontName, textFormat.FontHeight, FontStyle.Regular, GraphicsUnit.Point);
        System.Drawing.Size size = MeasureString(text, fnt);
        shape.Width = size.Width;
        shape.Height = size.Height;
    }

    /// <summary>
    /// Adds the point.
    /// </summary>
    /// <param name="presentation">The presentation.</param>
    /// <param name="annotation">The annotation.</param>
    private void AddPoint(Presentation presentation, AnnotationInfo annotation)
    {
        int pageNumber = (int)(annotation.PageNumber.HasValue ? annotation.PageNumber.Value : 0);
        // The comment is placed 16 above Box's top-left corner, on the slide chosen by PageNumber.
        PointF loc = new PointF(annotation.Box.X, annotation.Box.Y - 16);
        ISlide slide = presentation.Slides[pageNumber];
        // An existing author with the same name is reused, taking the first match; otherwise a new
        // one is added with empty initials. FindByName runs twice when a match exists.
        ICommentAuthor author = presentation.CommentAuthors.FindByName(annotation.CreatorName).Length == 0 ?
            presentation.CommentAuthors.AddAuthor(annotation.CreatorName, "") : presentation.CommentAuthors.FindByName(annotation.CreatorName)[0];
        // A CreatedOn equal to the default date, formatted as 00010101, counts as unset and is
        // replaced by the current local time.
        author.Comments.AddComment(annotation.FieldText, slide, loc, annotation.CreatedOn.ToString("yyyyMMdd").Equals("00010101") ? DateTime.Now : annotation.CreatedOn);
    }

    /// <summary>
    /// Adds the polyline.
    /// </summary>
    /// <param name="presentation">The presentation.</param>
    /// <param name="annotation">The annotation.</param>
    private void AddPolyline(Presentation presentation, AnnotationInfo annotation)
    {
        int pageNumber = (int)(annotation.PageNumber.HasValue ? annotation.PageNumber.Value : 0);
        Color color = ColorFromArgb(annotation.PenColor, annotation.Opacity);
        ISlide slide = presentation.Slides[pageNumber];
        // The SVG path is parsed into the vertices joined below, one line segment per consecutive
        // pair.
        List<GalnoRas.Annotation.Domain.Point> points = AnnotationShapeUtils.ParsePointString(annotation.SvgPath);
        IShapeCollection shapeCollection = slide.Shapes;
        // The group shape is added before the point count is checked, so an empty path still
        // leaves an empty group on the slide.
        IGroupShape groupShape = shapeCollection.AddGroupShape();

        if (points.Count > 0)
        {
            // The segments are added first, and then the group's frame is set to Box with no flips
            // and no rotation.
            AddShapes(groupShape, points, color);
            groupShape.Frame = new ShapeFrame(
                annotation.Box.X,
                annotation.Box.Y,
                annotation.Box.Width,
                annotation.Box.Height,
                NullableBool.False,
                NullableBool.False,
                (float)0);
        }
    }

    /// <summary>
    /// Adds the watermark.
    /// </summary>
    /// <param name="presentation">The presentation.</param>
    /// <param name="annotation">The annotation.</param>
    private void AddWatermark(Presentation presentation, AnnotationInfo annotation)
    {
        // Add watermark to all slides
        foreach (ISlide slide in presentation.Slides)
        {
            // One watermark shape is added to every slide, whatever PageNumber says. It starts
            // slide-wide and 25 high at Box's X and Y, and is resized to its text below.
            IAutoShape watermarkShape = slide.Shapes.AddAutoShape(ShapeType.Rectangle, annotation.Box.X, annotation.Box.Y, presentation.SlideSize.Size.Width, 25);
            // The locks stop selecting, resizing, text editing, moving and point editing in
            // editors that honour them.
            watermarkShape.ShapeLock.SelectLocked = true;
            watermarkShape.ShapeLock.SizeLocked = true;
            watermarkShape.ShapeLock.TextLocked = true;
            watermarkShape.ShapeLock.PositionLocked = true;
            watermarkShape.ShapeLock.EditPointsLocked = true;
            // FieldText takes precedence over Text, as in AddTextField.
            watermarkShape.TextFrame.Text = !string.IsNullOrEmpty(annotation.FieldText) ? annotation.FieldText : annotation.Text;
            // No fill and no outline leave only the text visible.
            watermarkShape.FillFormat.FillType = FillType.NoFill;
            watermarkShape.LineFormat.FillFormat.FillType = FillType.NoFill;

            IPortion textPart = watermarkShape.TextFrame.Paragraphs[0].Portions[0];
            try
            {
                // The font family comes from the annotation, and Arial is used if creating the
                // FontData throws.
                FontData f = new FontData(annotation.FontFamily);  
                textPart.PortionFormat.LatinFont = f; 
            }
            catch(System.Exception)
            {
                FontData f = new FontData("Arial");  
                textPart.PortionFormat.LatinFont = f; 
            }

            textPart.PortionFormat.FillFormat.FillType = FillType.Solid;
            // A FontColor of 0 falls back to black. Any other value is converted with the
            // annotation's opacity.
            textPart.PortionFormat.FillFormat.SolidFillColor.Color =
                annotation.FontColor != 0 ? ColorFromArgb(annotation.FontColor, annotation.Opacity) : Color.Black;
            textPart.PortionFormat.FontHeight = annotation.FontSize.HasValue ? (float)annotation.FontSize.Value : (float)12;
            System.Drawing.Font f1 = new System.Drawing.Font(textPart.PortionFormat.LatinFont.FontName, textPart.PortionFormat.FontHeight, FontStyle.Regular, GraphicsUnit.Point);
            System.Drawing.Size size = MeasureString(watermarkShape.TextFrame.Text, f1);
            // Height and width come from the measured text and replace the 25 and the slide width
            // used when the shape was created.
            watermarkShape.Height = size.Height;
            watermarkShape.Width = size.Width + 16; // Add extra width to fit 1 string only
        }
    }

    /// <summary>
    /// Measures the string.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="font">The font.</param>
    /// <returns></returns>
    private static System.Drawing.Size MeasureString(string text, System.Drawing.Font font)
    {
        // A 1x1 bitmap only provides a Graphics object to measure with. Both sizes are truncated
        // to whole numbers; for example, 81.7 by 18.4 becomes 81 by 18.
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(1, 1);
        System.Drawing.Graphics Graphics = System.Drawing.Graphics.FromImage(bitmap);
        int width = (int)Graphics.MeasureString(text, font).Width;
        int height = (int)Graphics.MeasureString(text, font).Height;
        Graphics.Dispose();
        bitmap.Dispose();
        return new System.Drawing.Size(width, height);
    }
            
    /// <summary>
    /// Colors from argb.
    /// </summary>
    /// <param name="color">The color.</param>
    /// <param name="opacity">The opacity.</param>
    /// <returns></returns>
    private static System.Drawing.Color ColorFromArgb(int? color, double? opacity)
    {
        // Alpha defaults to fully opaque. Opacity is scaled to 0..255 and truncated, so 0.5 gives
        // 127. Values outside 0..1 produce an alpha that Color.FromArgb rejects with an
        // ArgumentException.
        int alpha = 255;
        if (opacity.HasValue)
        {
            alpha = (int)(255 * opacity);
        }

        if (!color.HasValue)
        {
            // A null colour gives black, still with the alpha taken from opacity.
            return System.Drawing.Color.FromArgb(alpha, 0, 0, 0);
        }
        // The colour int is written as hex padded to six digits and parsed as an HTML colour.
        // Example: 16711680 becomes "#FF0000". Only R, G and B of the result are kept, and alpha
        // always comes from opacity.
        System.Drawing.Color c = System.Drawing.ColorTranslator.FromHtml("#" + color.Value.ToString("X6"));
        return System.Drawing.Color.FromArgb(alpha, c.R, c.G, c.B);
    }

    /// <summary>
    /// Gets the rectangle.
    /// </summary>
    /// <param name="annotPoints">The annot points.</param>
    /// <returns></returns>
    private RectangleF GetRectangle(List<PointF> annotPoints)
    {
        // Builds a bounding rectangle from a text-highlight path: the first point is the top-left
        // corner, the height is the last point's Y minus the first's, and the width is the sum of
        // per-line widths. Example: (10,20), (60,20), (60,32), (10,32) gives wArr[0] 50 and
        // lineHeight 12, so the result is (10, 20, 50, 12).
        RectangleF rectangle = new RectangleF();
        float height = 0f;
        float width = 0f;
        float lineHeight = 0f;
        // lineIndex is a byte index into wArr. It moves on when the path steps down to a new line.
        byte lineIndex = 0;
        float[] wArr = new float[annotPoints.Count];
        // The first point fixes X and Y, so an empty list throws at this index.
        rectangle.X = annotPoints[0].X;
        rectangle.Y = annotPoints[0].Y;
        
        for (int i = 1; i < annotPoints.Count; i++) 
        {
            // height is overwritten on each pass, so it ends as the last point's Y minus the first
            // point's Y.
            height = annotPoints[i].Y - rectangle.Y;
            // A point within 0.1 of the first point's Y sets the first line's width, measured from
            // the first point.
            if (Math.Abs(annotPoints[i].Y - rectangle.Y) < 0.1)
            {
                wArr[0] = annotPoints[i].X - rectangle.X;
            } 
            else if(annotPoints[i].Y > rectangle.Y + lineHeight && Math.Abs(lineHeight)>0.001)
            {
                // After lineHeight is known, a point further down either moves to the next line,
                // when the previous point was higher, or records that line's width from the
                // horizontal step between the two points.
                if (annotPoints[i - 1].Y < annotPoints[i].Y)
                {
                    lineIndex++;
                }
                else
                {
                    wArr[lineIndex] = annotPoints[i].X - annotPoints[i - 1].X;
                }
            } else if (Math.Abs(lineHeight) < 0.001)
            {
                // The first point off the first line, before any lineHeight is set, fixes
                // lineHeight.
                lineHeight = height;  
            }    
        }
        // The widths of all lines are added up. Unused slots are still zero, so they add nothing.
        foreach (float fl in wArr)
        {
            float f = fl;
            width += f;
        }
        rectangle.Width = width;
        rectangle.Height = height;
        return rectangle;
    }

    /// <summary>
    /// Determines whether the annotation lies within the specified rectangle.
    /// </summary>
    /// <param name="annot">The annot.</param>
    /// <param name="rect">The rect.</param>
    /// <returns>
    ///   <c>true</c> if the annotation lies within the rectangle; otherwise, <c>false</c>.
    /// </returns>
    internal bool IsWithinBounds(RectangleF annot, RectangleF rect)
    {
        // True when the annotation's top is at most 6.5 below the paragraph's top and its left
        // edge is inside the paragraph horizontally. Example: annotation (30, 10) against a
        // paragraph at (20, 5) with width 100 passes, since 10 <= 11.5 and 20 <= 30 <= 120.
        return annot.Y <= rect.Y + 6.5 && rect.X <= annot.X && annot.X <= rect.X + rect.Width;
    }

    /// <summary>
    /// Adds the shapes.
    /// </summary>
    /// <param name="shapes">The shapes.</param>
    /// <param name="points">The points.</param>
    /// <param name="color">The color.</param>
    private void AddShapes(IGroupShape shapes, List<GalnoRas.Annotation.Domain.Point> points, Color color)
    {
        // Consecutive points are joined by one line shape each. Fewer than two points add nothing.
        for (int i = 0; i < points.Count - 1; i++)
        {
            var width = (float)Math.Abs(points[i].X - points[i + 1].X);
            IAutoShape shape;

            // Segments going up and left, or straight up, start at the later point with a positive
            // width and the absolute height.
            if ((points[i + 1].X - points[i].X < 0 && points[i + 1].Y - points[i].Y < 0)
                || (points[i + 1].X == points[i].X && points[i + 1].Y - points[i].Y < 0))
            {
                shape = shapes.Shapes.AddAutoShape(ShapeType.Line, (float)points[i + 1].X,
                    (float)points[i + 1].Y, width, (float)Math.Abs(points[i + 1].Y - points[i].Y));
            }
            else if (points[i + 1].X - points[i].X > 0 && points[i + 1].Y - points[i].Y < 0)
            {
                // Segments going up and right start at the later point with a negative width.
                // Example: (10, 50) to (40, 20) gives x 40, y 20, width -30 and height 30.
                shape = shapes.Shapes.AddAutoShape(ShapeType.Line, (float)points[i + 1].X,
                    (float)points[i + 1].Y, -width, (float)Math.Abs(points[i + 1].Y - points[i].Y));
            }
            else
            {
                // Downward, level and zero-length segments are handed to AddSizeShape, which
                // starts them at the earlier point.
                shape = AddSizeShape(points, i, width, shapes);
            }

            // Every segment gets the same round-capped, round-joined solid line, 1.5 wide, in the
            // given colour.
            shape.LineFormat.Style = LineStyle.Single;
            shape.LineFormat.JoinStyle = LineJoinStyle.Round;
            shape.LineFormat.Width = 1.5;
            shape.LineFormat.CapStyle = LineCapStyle.Round;
            shape.LineFormat.FillFormat.FillType = FillType.Solid;
            shape.LineFormat.FillFormat.SolidFillColor.Color = color;
        }
    }

    /// <summary>
    /// Starts the line at point i. A leftward segment that goes down or stays level gets a negative
    /// width; every other case, such as rightward, straight down or zero-length, gets a positive
    /// width. The height is always the absolute vertical step.
    /// </summary>
    private IAutoShape AddSizeShape(List<GalnoRas.Annotation.Domain.Point> points, int i, float width, IGroupShape shapes)
    {
        if ((points[i + 1].X - points[i].X < 0 && points[i + 1].Y - points[i].Y > 0)
            || (points[i + 1].X - points[i].X < 0 && points[i + 1].Y == points[i].Y))
        {
            return shapes.Shapes.AddAutoShape(ShapeType.Line, (float)points[i].X, (float)points[i].Y, -width,
                (float)Math.Abs(points[i + 1].Y - points[i].Y));
        }

        return shapes.Shapes.AddAutoShape(ShapeType.Line, (float)points[i].X, (float)points[i].Y, width,
            (float)Math.Abs(points[i + 1].Y - points[i].Y));
    }

    /// <summary>
    /// Determines whether the annotation starts within the segment between the specified points.
    /// </summary>
    /// <param name="annot">The annot.</param>
    /// <param name="startPoint">The start point.</param>
    /// <param name="endPoint">The end point.</param>
    /// <returns>
    ///   <c>true</c> if the annotation is in range of the segment; otherwise, <c>false</c>.
    /// </returns>
    internal bool IsSegmentInRange(RectangleF annot, PointF startPoint, PointF endPoint)
    {
        // True when the annotation's left edge is at or before the start point and the annotation
        // extends past it, or when the left edge falls strictly between start and end. Example:
        // annotation X 50, width 40 matches start 60; with start 30 and end 70 it matches through
        // the second test.
        return (annot.X <= startPoint.X && annot.X + annot.Width > startPoint.X) || (annot.X > startPoint.X && annot.X < endPoint.X);
    }

    /// <summary>
    /// Copies the Portion.
    /// </summary>
    /// <param name="oldPortion">The old Portion.</param>
    /// <returns></returns>
    public static Portion CopyPortion(IPortion oldPortion)
    {
        // Copies formatting only, never Text, which callers set afterwards. Most values come from
        // the effective formatting, so settings the source inherited become explicit on the copy.
        Portion newPortion = new Portion();
        IPortionFormatEffectiveData portionFormat = oldPortion.CreatePortionFormatEffective();

        newPortion.PortionFormat.AlternativeLanguageId = portionFormat.AlternativeLanguageId;
        newPortion.PortionFormat.BookmarkId = portionFormat.BookmarkId;

        newPortion.PortionFormat.Escapement = portionFormat.Escapement;
        // FillType and HyperlinkClick come from the portion's own format rather than the effective
        // data.
        newPortion.PortionFormat.FillFormat.FillType = oldPortion.PortionFormat.FillFormat.FillType;
        newPortion.PortionFormat.FillFormat.SolidFillColor.Color = portionFormat.FillFormat.SolidFillColor;
        // Effective booleans are turned into explicit True or False, so the copy does not inherit
        // them from its paragraph.
        newPortion.PortionFormat.FontBold = portionFormat.FontBold ? NullableBool.True : NullableBool.False;
        newPortion.PortionFormat.FontHeight = portionFormat.FontHeight;

        newPortion.PortionFormat.FontItalic = portionFormat.FontItalic ? NullableBool.True : NullableBool.False;
        newPortion.PortionFormat.FontUnderline = portionFormat.FontUnderline;
        newPortion.PortionFormat.UnderlineFillFormat.FillType = portionFormat.UnderlineFillFormat.FillType;
        newPortion.PortionFormat.UnderlineFillFormat.SolidFillColor.Color = portionFormat.UnderlineFillFormat.SolidFillColor;

        newPortion.PortionFormat.IsHardUnderlineFill = portionFormat.IsHardUnderlineFill
            ? NullableBool.True
            : NullableBool.False;
        newPortion.PortionFormat.IsHardUnderlineLine = portionFormat.IsHardUnderlineLine
            ? NullableBool.True
            : NullableBool.False;
        newPortion.PortionFormat.KerningMinimalSize = portionFormat.KerningMinimalSize;

        newPortion.PortionFormat.Kumimoji = portionFormat.Kumimoji ? NullableBool.True : NullableBool.False;
        newPortion.PortionFormat.LanguageId = portionFormat.LanguageId;
        newPortion.PortionFormat.LatinFont = portionFormat.LatinFont;
        newPortion.PortionFormat.EastAsianFont = portionFormat.EastAsianFont;
        newPortion.PortionFormat.ComplexScriptFont = portionFormat.ComplexScriptFont;
        newPortion.PortionFormat.SymbolFont = portionFormat.SymbolFont;
        newPortion.PortionFormat.TextCapType = portionFormat.TextCapType;

        newPortion.PortionFormat.Spacing = portionFormat.Spacing;
        newPortion.PortionFormat.StrikethroughType = portionFormat.StrikethroughType;

        newPortion.PortionFormat.ProofDisabled = portionFormat.ProofDisabled
            ? NullableBool.True
            : NullableBool.False;
        newPortion.PortionFormat.NormaliseHeight = portionFormat.NormaliseHeight
            ? NullableBool.True
            : NullableBool.False;

        newPortion.PortionFormat.HyperlinkMouseOver = portionFormat.HyperlinkMouseOver;
        newPortion.PortionFormat.HyperlinkClick = oldPortion.PortionFormat.HyperlinkClick;
        newPortion.PortionFormat.HighlightColor.Color = portionFormat.HighlightColor;

        return newPortion;
    }

    /// <summary>
    /// Determines whether [is chunk intersects annot] [the specified annot].
    /// </summary>
    /// <param name="annot">The annot.</param>
    /// <param name="chunk">The chunk.</param>
    /// <returns>
    ///   <c>true</c> if [is chunk intersects annot] [the specified annot]; otherwise, <c>false</c>.
    /// </returns>
    private bool IsChunkIntersectsAnnot(RectangleF annot, RectangleF chunk)
    {
        // True when the word starts at or after the annotation's left edge and no more than 5 past
        // its right edge. Example: annotation X 50, width 40: X 94 matches (89 <= 90), X 96 does
        // not, and X 40 does not.
        return (chunk.X >= annot.X && chunk.X - 5 <= annot.X + annot.Width);
    }

    /// <summary>
    /// Measures the string.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="font">The font.</param>
    /// <param name="width">The width.</param>
    /// <returns></returns>
    private static RectangleF MeasureString(string text, System.Drawing.Font font, float width)
    {
        // Returns a rectangle at the given running offset whose width is half the measured width.
        // The cast to int happens before the division by 2, so the division is integer division.
        // Example: a measured width of 81.7 and offset 29 give X 29, width 40, Y 0. The bitmap
        // only provides a Graphics object.
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(960, 540);
        System.Drawing.Graphics Graphics = System.Drawing.Graphics.FromImage(bitmap);
        int formattedW = (int)Graphics.MeasureString(text, font).Width / 2;
        int formattedH = (int)Graphics.MeasureString(text, font).Height;
        Graphics.Dispose();
        bitmap.Dispose();
        return new RectangleF(width, 0, formattedW, formattedH);
    }
} // class
