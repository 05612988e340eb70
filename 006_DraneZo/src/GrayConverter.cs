/*
 * Converts a page's color content to grayscale in place: embedded images, form XObjects, patterns
 * and shadings with their functions, annotation and field colors, and the color operators of each
 * content stream. ProcessPage drives the order: resources, forms and patterns first, then the
 * background, annotations and fields, and last the page's own operators. Forms and patterns
 * recurse through the same methods, and a shared set of object ids stops any object from being
 * converted twice or looping forever. While operators are scanned, a stack of color spaces follows
 * the save/restore nesting so that color-setting operators can be converted through the space
 * currently in effect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Operators;

internal sealed class GrayConverter
{
    /// <summary>
    /// Document of the last page processed; ProcessPage compares it with the next page's document
    /// to decide whether the processed-id set carries over.
    /// </summary>
    private Document _document;
    /// <summary>
    /// Color spaces chosen by color-space operators; the top entry is the space in effect. A null
    /// entry means the named space was not found in the resources or could not be loaded, so later
    /// color operators fall back to direct RGB or gray detection.
    /// </summary>
    private Stack<IBufferOperations> _colorSpaceStack = new Stack<IBufferOperations>();
    /// <summary>
    /// Current save/restore nesting depth within the content stream being scanned: GSave adds one
    /// and GRestore subtracts one.
    /// </summary>
    private int _operatorCount;
    /// <summary>
    /// Nesting depth at which the top color-space entry was pushed; when a restore takes the depth
    /// below it, that entry is popped and this is reset to 0.
    /// </summary>
    private int _gsCount;
    private ResourceFactory3 _operationExecutorEx = new ResourceFactory3();
    /// <summary>
    /// Ids from GetDepth of every image, form, shading and function already converted. It survives
    /// ResetState and is kept across pages of one document, so shared resources are converted only
    /// once and self-referencing forms terminate.
    /// </summary>
    private readonly HashSet<int> _processedObjectsId = new HashSet<int>();
    /// <summary>
    /// Color spaces loaded for the current stream, keyed by resource name. Loading overwrites the
    /// resource entry with a name, so later operators that use the same name must take the original
    /// space from here instead of reloading it.
    /// </summary>
    private Dictionary<string, IBufferOperations> _colorSpaceCache;

    public GrayConverter()
    {
        _colorSpaceCache = new Dictionary<string, IBufferOperations>();
    }

    /// <summary>
    /// Clears the per-stream scanning state before a new content stream is read. The processed-id
    /// set and the current document are deliberately left as they are.
    /// </summary>
    private void ResetState()
    {
        _colorSpaceStack.Clear();
        _operatorCount = 0;
        _gsCount = 0;
        _operationExecutorEx = new ResourceFactory3();
        _colorSpaceCache.Clear();
    }

    public void ProcessPage(Page page)
    {
        // Ids are only meaningful within one document, so a page from a different document starts
        // with an empty set; the very first page finds _document null and keeps the set.
        if (_document != null && _document != page.Document)
            _processedObjectsId.Clear();

        _document = page.Document;
        TransformResources(page.Resources);
        TransformForms(page.Resources);
        TransformColorSpaceResource(page.Resources.GetResourceHandle().GetPatterns());
        // Reset after forms and patterns because their scans leave depth and color-space state
        // behind, which must not leak into the page's own operators.
        ResetState();

        // Only an RGB background is replaced; gray, CMYK or other backgrounds are left as they
        // are.
        if (ColorTypeHelper.GetColorType(page.Background) == ColorType.Rgb)
            page.Background = ColorConverter3.ToGray(page.Background);

        UpdatePageAnnotations(page);
        UpdatePageFieldAnnotations(page);
        TransformOperators(page.Contents, page.Resources.GetResourceHandle());
    }

    #region DocumentResources

    private void TransformResources(Resources msg)
    {
        // Only images are converted here; forms and patterns are handled by separate calls so that
        // each caller can choose the order.
        TransformImagesColorSpaces(msg.Images);
    }

    /// <summary>
    /// A null collection is a no-op; entries that are not IFlowNode are skipped.
    /// </summary>
    private void TransformColorSpaceResource(INamedNodeCollection res)
    {
        if (res != null)
        {
            foreach (KeyValuePair<string, PdfObject> kvp in res)
            {
                var value = kvp.Value as IFlowNode;
                if (value != null)
                    TransformPattern(value);
            }
        }
    }

    /// <summary>
    /// A pattern that carries content is processed like a form, and a shading pattern has its
    /// functions converted; any other object is left unchanged.
    /// </summary>
    private void TransformPattern(IFlowNode color)
    {
        IDocumentNode node = PdfObjectFactory.CreateObject(color);
        var formBase = node as PageContents;
        if (formBase != null)
        {
            ProcessAVForm(formBase);
            return;
        }

        var shading = node as DeviceFactory;
        if (shading != null)
        {
            ProcessAvEmbeddedFiles(shading);
        }
    }

    private void ProcessAvEmbeddedFiles(DeviceFactory shading)
    {
        // The id is marked before the functions are converted, so a shading reached again through
        // another resource is skipped.
        if (!_processedObjectsId.Contains(shading.GetDepth())) // Check for loop
        {
            _processedObjectsId.Add(shading.GetDepth());
            IAttributeCollection attributes = shading.GetInstance();
            // Each function is converted against the color space taken from the shading's
            // attribute list. The entry written afterwards receives the same name value that
            // TransformColors stores over loaded color-space resources, and it is written only
            // when functions were found.
            IVector[] functions = (attributes as ColorSpaceCollection).BuildColorSpaces();
            if (functions != null)
            {
                foreach (IVector function in functions)
                {
                    ProcessDataObject(function, attributes.GetAttributeList());
                }
                ((INamedNodeCollection)attributes).Set(StringTable5.Lookup(-845037446), new PdfName(StringTable5.Lookup(-844685079)));
            }
        }
    }

    private void ProcessDataObject(IVector tdo, IBufferOperations colorSpace)
    {
        // The function is marked only at the end, after any stitched children have been converted;
        // a function that is already marked is skipped.
        if (_processedObjectsId.Contains(tdo.GetDepth()))
        {
            return;
        }
        switch (tdo.GetFunctionKind())
        {
            case FunctionKind2.Sampled:
                {
                    var tdo1 = tdo as MultilinearLookupTable;
                    // Each group of size table values is one sample, reduced to a single gray
                    // byte. For example, a table of 12 values with size 3 gives 4 output bytes; a
                    // gray value of 0.5 becomes (byte)127.5, which is 127.
                    int size = tdo1.GetCount();
                    var newDataArray = new byte[tdo1.GetTable().Length / size];
                    int i = 0;
                    int newid = 0;
                    while (i < tdo1.GetTable().Length)
                    {
                        var pxz = new double[size];
                        for (int k = 0; k < size; k++)
                        {
                            pxz[k] = tdo1.GetTable()[i++];
                        }
                        double grayVal = GetPixelValue(pxz, colorSpace);
                        newDataArray[newid++] = (byte)(grayVal * 255.0);
                    }
                    // The new one-byte-per-sample data is compressed and written back into the
                    // function's own stream, replacing the original samples.
                    IPackageWriter writer = tdo1.GetStream().GetWriter();
                    var ms = new ByteCompressor();
                    var imgstream = new MemoryStream(ms.Compress(newDataArray, new object[0]));
                    writer.Write(ms, writer.GetEntryInfo(), imgstream);
                    writer.GetEntryInfo().Set(StringTable5.Lookup(-845033705), new PdfNumber(8d));
                    // The two listed arrays are cut down to their first pair, because only one
                    // output component remains after conversion.
                    CheckDecodeParm(writer.GetEntryInfo(), StringTable5.Lookup(-845037291));
                    CheckDecodeParm(writer.GetEntryInfo(), StringTable5.Lookup(-845037361));
                }
                break;
            case FunctionKind2.Stitching:
                // A stitching function has no colors of its own; each segment is converted through
                // the same color space, and already-processed segments are skipped.
                foreach (IVector child in (tdo as PiecewiseFunction2).GetSegments())
                {
                    ProcessDataObject(child, colorSpace);
                }
                break;
            case FunctionKind2.Exponential:
                {
                    var tda = tdo as ColorStopItem;
                    INamedNodeCollection dict = tda.GetDictionary();
                    double rminValue = GetPixelValue(tda.GetC0(), colorSpace);
                    var rmin = new PdfArray2((INodeContainer)tdo);
                    rmin.Add(new PdfNumber(rminValue));
                    dict.Set(StringTable5.Lookup(-845037357), rmin);
                    double rmaxValue = GetPixelValue(tda.GetC1(), colorSpace);
                    var rmax = new PdfArray2((INodeContainer)tdo);
                    rmax.Add(new PdfNumber(rmaxValue));
                    dict.Set(StringTable5.Lookup(-844778655), rmax);
                    CheckDecodeParm(dict, StringTable5.Lookup(-845037291));
                    CheckDecodeParm(dict, StringTable5.Lookup(-845037361));
                }
                break;
            // PostScript functions are left unchanged but are still marked as processed.
            case FunctionKind2.PostScript:
                break;
        }
        _processedObjectsId.Add(tdo.GetDepth());
    }

    /// <summary>
    /// Keeps only the first two items of the named array when it has more than two; for example, [0
    /// 1 0 1 0 1] becomes [0 1]. A missing key, or an array of two or fewer items, is left alone.
    /// </summary>
    private void CheckDecodeParm(INamedNodeCollection dict, string decodeParm)
    {
        if (dict.Contains(decodeParm))
        {
            IItemList3 decodeBase = dict.Get(decodeParm).AsArray();
            if (decodeBase.Count() > 2)
            {
                var first = decodeBase[0];
                var last = decodeBase[1];
                decodeBase.Clear();
                decodeBase.Append(first);
                decodeBase.Append(last);
            }
        }
    }

    private void ProcessAVForm(PageContents form)
    {
        // The form is marked before its contents are converted, so a form that refers to itself is
        // not entered again.
        if (!_processedObjectsId.Contains(form.GetDepth())) // Check for loop
        {
            // Each form's content stream has its own save/restore nesting and its own resource
            // names, so the scanning state is cleared before its operators are read.
            ResetState();
            _processedObjectsId.Add(form.GetDepth());
            var msg = form.GetResources();
            TransformOperators(form.Contents, msg.GetResourceHandle());
            TransformResources(msg);
            TransformColorSpaceResource(msg.GetResourceHandle().GetPatterns());
            TransformForms(msg);
        }
    }

    /// <summary>
    /// The image collection is 1-based. Each image stream is converted at most once across all
    /// resources that share it.
    /// </summary>
    private void TransformImagesColorSpaces(XImageCollection images)
    {
        ImageStreamWrapper imgpl = null;
        for (int i = 1; i <= images.Count; i++)
        {
            var ximg = images[i];
            if (_processedObjectsId.Contains(ximg.GetStreamObject().GetDepth()))
            {
                continue;
            }

            _processedObjectsId.Add(ximg.GetStreamObject().GetDepth());
            var imgppp = ximg.Source as ImageStreamWrapper;
            if (imgppp != null)
                imgpl = imgppp;
            else
                imgpl = new ImageStreamWrapper(ximg.Source);

            bool isImgContained = imgpl.GetColorSpace() is ColorSpaceConverter2;

            // CCITT fax images, images whose color space is a ColorSpaceConverter2, and images the
            // wrapper reports as encoded are left as they are. All other images are replaced by a
            // grayscale Flate stream, and the soft-mask flag is passed along.
            if (ximg.FilterType != ImageFilterType.CCITTFax && !isImgContained && !imgpl.IsEncoded())
            {
                Stream stream = ximg.GetGrayscaleStream();
                images.ImportFlateStream(i, stream, 100, ximg.HasSoftMask());
            }
        }
    }

    private void TransformForms(Resources msg)
    {
        // Form collections are 1-based, so the loop runs from 1 to Count inclusive.
        for (int i = 1; i <= msg.Forms.Count; i++)
        {
            TransformForm(msg.Forms[i]);
        }
    }

    private void TransformForm(XForm form)
    {
        if (!_processedObjectsId.Contains(form.BaseObject.GetDepth())) // Check for loop
        {
            ResetState();
            _processedObjectsId.Add(form.BaseObject.GetDepth());
            // This form's operators are scanned before its nested forms, so the ResetState inside
            // each nested call cannot disturb this form's color-space stack.
            TransformOperators(form.Contents, form.Resources.GetResourceHandle());
            TransformImagesColorSpaces(form.Resources.Images);
            TransformColorSpaceResource(form.Resources.GetResourceHandle().GetPatterns());
            for (int i = 1; i <= form.Resources.Forms.Count; i++)
            {
                TransformForm(form.Resources.Forms[i]);
            }
        }
    }

    #endregion

    private static void UpdatePageFieldAnnotations(Page page)
    {
        // Pages without fields return early; each field's color is converted only when it is RGB.
        if (null == page.FieldsInTabOrder)
            return;

        foreach (DraneZo.Forms.Field field in page.FieldsInTabOrder)
        {
            if (ColorTypeHelper.GetColorType(field.Color) == ColorType.Rgb)
                field.Color = ColorConverter3.ToGray(field.Color);

            System.Drawing.Color mk_BC = field.Characteristics.Background;
            // An alpha of 0 means the field has no background or border color, so that color is
            // skipped. A visible color is converted through a DraneZo color and stored back in RGB
            // form.
            if (mk_BC.A != 0)
            {
                DraneZo.Color vBC = ColorTypeHelper.FromSystemColor(field.Characteristics.Background);
                if (ColorTypeHelper.GetColorType(vBC) == ColorType.Rgb)
                    field.Characteristics.Background = ColorConverter3.ToGray(vBC).ToRgb();
            }

            System.Drawing.Color mk_BC_Bordercolor = field.Characteristics.Border;
            if (mk_BC_Bordercolor.A != 0)
            {
                DraneZo.Color vBC = ColorTypeHelper.FromSystemColor(field.Characteristics.Border);
                if (ColorTypeHelper.GetColorType(vBC) == ColorType.Rgb)
                    field.Characteristics.Border = ColorConverter3.ToGray(vBC).ToRgb();
            }
        }
    }

    private static void UpdatePageAnnotations(Page page)
    {
        // A null or empty annotation list returns at once.
        if (page.Annotations == null || page.Annotations.Count == 0)
            return;

        foreach (Annotation annotation in page.Annotations)
        {
            if (ColorTypeHelper.GetColorType(annotation.Color) == ColorType.Rgb)
                annotation.Color = ColorConverter3.ToGray(annotation.Color);

            if (annotation is FreeTextAnnotation freeTextAnnotation)
            {
                DraneZo.Color textColor = ColorTypeHelper.FromSystemColor(freeTextAnnotation.TextStyle.Color);
                if (ColorTypeHelper.GetColorType(textColor) == ColorType.Rgb)
                {
                    freeTextAnnotation.TextStyle.Color = ColorConverter3.ToGray(textColor).ToRgb();
                }

                // Rich text is rewritten first and the appearance is then regenerated, so the
                // drawn annotation matches the new text colors.
                if (freeTextAnnotation.RichText != null)
                {
                    freeTextAnnotation.RichText = ChangeRichTextColor(freeTextAnnotation.RichText);
                    freeTextAnnotation.UpdateAppearance();
                }
            }
        }
    }

    #region Supporting methods

    /// <summary>
    /// Parses the rich-text XHTML with the resolver disabled, so no external resources are fetched.
    /// It rewrites the style attribute of each selected element that holds the color marker and
    /// returns the whole document as a string.
    /// </summary>
    private static string ChangeRichTextColor(string xml)
    {
        var xmlDocument = new XmlDocument();
        xmlDocument.XmlResolver = null;
        xmlDocument.LoadXml(xml);

        var nsmgr = new XmlNamespaceManager(xmlDocument.NameTable);
        nsmgr.AddNamespace(StringTable5.Lookup(-844354133), StringTable5.Lookup(-844745378));

        foreach (XmlElement element in xmlDocument.SelectNodes(StringTable5.Lookup(-844354113), nsmgr))
        {
            if (!element.HasAttribute(StringTable5.Lookup(-844747323)))
                continue;

            var style = element.GetAttribute(StringTable5.Lookup(-844747323));
            if (!style.Contains(StringTable5.Lookup(-844353951)))
                continue;

            var updatedStyle = ReplaceColor(style);
            element.SetAttribute(StringTable5.Lookup(-844747323), updatedStyle);
        }

        return xmlDocument.OuterXml;
    }

    /// <summary>
    /// Only the first color occurrence in the style is replaced. The value is read from 7
    /// characters past the marker's start up to the next closing string. For example, a marker at
    /// index 10 gives a value that starts at 17; a closing string at 24 gives Substring(17, 7). The
    /// converted code loses its first character before it is spliced back in.
    /// </summary>
    private static string ReplaceColor(string style)
    {
        int start = style.IndexOf(StringTable5.Lookup(-844353951));
        if (start >= 0)
        {
            int end = start + 7;
            int closingParenthesisIndex = style.IndexOf(StringTable5.Lookup(-844749501), end);
            // If the closing string is missing or sits directly at the value's start, the style is
            // returned unchanged.
            if (closingParenthesisIndex > end)
            {
                string currentColorCode = ColorConverter3.ToGray(style.Substring(end, closingParenthesisIndex - end));
                return style.Substring(0, end) + currentColorCode.Substring(1) + style.Substring(closingParenthesisIndex);
            }
        }
        return style;
    }

    /// <summary>
    /// Walks one content stream in order and replaces color operators by index. Replacements happen
    /// between SuppressUpdate and ResumeUpdate. A null collection does nothing.
    /// </summary>
    private void TransformOperators(OperatorCollection operators, IDictionaryMap msg)
    {
        if (operators == null)
            return;

        operators.SuppressUpdate();

        foreach (Operator operatorselection in operators)
        {
            if (operatorselection is GSave)
            {
                _operatorCount++;
            }
            else if (operatorselection is GRestore)
            {
                _operatorCount--;
                // remove color space from stack if "gs" is ending
                if (_gsCount > _operatorCount)
                {
                    _gsCount = 0;
                    _colorSpaceStack.Pop();
                }
            }

            if (ColorTypeHelper.IsColorOperator(operatorselection))
                TransformColors(operators, operatorselection, msg);
        }

        operators.ResumeUpdate();
    }

    /// <summary>
    /// Dispatches on the operator type and returns after the first match. Operators that take
    /// components convert them through the current color space when one is known; otherwise they
    /// are rewritten only when their values are detected as RGB or gray, and left unchanged in
    /// every other case.
    /// </summary>
    private void TransformColors(OperatorCollection operators, Operator operatorselection, IDictionaryMap msg)
    {
        var nonStrockeAdvanced = operatorselection as SetAdvancedColorStroke;
        if (nonStrockeAdvanced != null)
        {
            if (_colorSpaceStack.Count > 0 && _colorSpaceStack.Peek() != null && nonStrockeAdvanced.Color.Length != 0)
            {
                // With a known space the components collapse to one gray value. The fallback below
                // writes the gray value three times instead, keeping three components.
                double newDoubleValueAdv = GetPixelValue(nonStrockeAdvanced.Color);
                operators[nonStrockeAdvanced.Index] = new SetAdvancedColorStroke(newDoubleValueAdv, (string)null);
            }
            else
            {
                var grayValue = AvGetColorTone(nonStrockeAdvanced.Color);
                if (grayValue.HasValue)
                    operators[nonStrockeAdvanced.Index] = new SetAdvancedColorStroke(
                        grayValue.Value,
                        grayValue.Value,
                        grayValue.Value,
                        (string)null);
            }
            return;
        }

        var setColorSpace = operatorselection as SetColorSpace;
        var setStrockedColorSpace = operatorselection as SetColorSpaceStroke;
        if (setColorSpace != null || setStrockedColorSpace != null)
        {
            var colorSpaceName = (setColorSpace != null) ? setColorSpace.Name : setStrockedColorSpace.Name;
            var csResource = msg.GetColorSpaces();
            // A name missing from the resources still pushes an entry: null, so later color
            // operators use direct detection rather than a stale outer space.
            if (csResource == null || !csResource.Contains(colorSpaceName))
            {
                // A second color-space operator at the same depth replaces the top entry instead
                // of stacking on it. For example, two operators at depth 0 leave the stack one
                // entry deep.
                if (_colorSpaceStack.Count > 0 && _gsCount == _operatorCount)
                    _colorSpaceStack.Pop();
                _gsCount = _operatorCount;
                _colorSpaceStack.Push(null);
                return;
            }

            if (!_colorSpaceCache.TryGetValue(colorSpaceName, out IBufferOperations colorSpaceBase))
            {
                PdfObject csResValue = csResource[colorSpaceName];
                // A null result from Load is not cached, and the resource is not rewritten. In
                // that case null is pushed below, and color operators fall back to direct
                // detection.
                colorSpaceBase = ColorSpaceLoader.Load(msg.GetOwner(), csResValue);
                if (colorSpaceBase != null)
                {
                    _colorSpaceCache.Add(colorSpaceName, colorSpaceBase);
                    INamedValue colorSpace = PdfObjectFactory.CreateName(StringTable5.Lookup(-844685079));
                    csResource.Set(colorSpaceName, (PdfObject)colorSpace);
                }
            }

            if (_colorSpaceStack.Count > 0 && _gsCount == _operatorCount)
                _colorSpaceStack.Pop();
            _gsCount = _operatorCount;
            _colorSpaceStack.Push(colorSpaceBase);
            return;
        }

        var advancedColor = operatorselection as SetAdvancedColor;
        if (advancedColor != null)
        {
            if (_colorSpaceStack.Count > 0 && _colorSpaceStack.Peek() != null && advancedColor.Color.Length != 0)
            {
                double newDoubleValue = GetPixelValue(advancedColor.Color);
                operators[advancedColor.Index] = new SetAdvancedColor(newDoubleValue, (string)null);
                return;
            }

            var grayValue = AvGetColorTone(advancedColor.Color);
            if (grayValue.HasValue)
                operators[advancedColor.Index] = new SetAdvancedColor(
                    grayValue.Value,
                    grayValue.Value,
                    grayValue.Value,
                    (string)null);
            return;
        }

        var rgbColorStroke = operatorselection as SetRGBColorStroke;
        if (rgbColorStroke != null)
        {
            // The RGB operators are converted only when the color is RGB. The gray result is
            // written back in RGB form, so the operator type stays the same.
            var colorValue = AvGetColorTone(rgbColorStroke.getColor());
            if (colorValue != null)
                operators[rgbColorStroke.Index] = new SetRGBColorStroke(colorValue.ToRgb());
            return;
        }

        var rgbColor = operatorselection as SetRGBColor;
        if (rgbColor != null)
        {
            var colorValue = AvGetColorTone(rgbColor.getColor());
            if (colorValue != null)
                operators[rgbColor.Index] = new SetRGBColor(colorValue.ToRgb());
            return;
        }

        var nonStrokeColor = operatorselection as SetColor;
        if (nonStrokeColor != null)
        {
            if (_colorSpaceStack.Count > 0 && _colorSpaceStack.Peek() != null && nonStrokeColor.Color.Length != 0)
            {
                double newDoubleValue = GetPixelValue(nonStrokeColor.Color);
                operators[nonStrokeColor.Index] = new SetColor(newDoubleValue);
            }
            else
            {
                var grayValue = AvGetColorTone(nonStrokeColor.Color);
                if (grayValue.HasValue)
                    operators[nonStrokeColor.Index] = new SetColor(
                        grayValue.Value,
                        grayValue.Value,
                        grayValue.Value);
            }
            return;
        }

        var colorStroke = operatorselection as SetColorStroke;
        if (colorStroke != null)
        {
            if (_colorSpaceStack.Count > 0 && _colorSpaceStack.Peek() != null && colorStroke.Color.Length != 0)
            {
                double newDoubleValue = GetPixelValue(colorStroke.Color);
                operators[colorStroke.Index] = new SetColorStroke(newDoubleValue);
            }
            else
            {
                var grayValue = AvGetColorTone(colorStroke.Color);
                if (grayValue.HasValue)
                    operators[colorStroke.Index] = new SetColorStroke(
                        grayValue.Value,
                        grayValue.Value,
                        grayValue.Value);
            }
            return;
        }

        var colorCMYK = operatorselection as SetCMYKColor;
        if (colorCMYK != null)
        {
            // CMYK operators become pure black ink of 1 minus the gray level; for example, gray
            // 0.25 gives K = 0.75. This happens only when the operator's color is detected as RGB.
            var colorValue = AvGetColorTone(colorCMYK.getColor());
            if (colorValue != null)
            {
                double[] data = colorValue.GetColorData().Data;
                operators[colorCMYK.Index] = new SetCMYKColor(0, 0, 0, 1 - data[0]);
            }
        }

        var colorCMYKStroke = operatorselection as SetCMYKColorStroke;
        if (colorCMYKStroke != null)
        {
            var colorValue = AvGetColorTone(colorCMYKStroke.getColor());
            if (colorValue != null)
            {
                double[] data = colorValue.GetColorData().Data;
                operators[colorCMYKStroke.Index] = new SetCMYKColorStroke(0, 0, 0, 1 - data[0]);
            }
        }
    }

    /// <summary>
    /// Returns null unless the color is RGB, which tells callers to leave the operator or property
    /// unchanged.
    /// </summary>
    private static DraneZo.Color AvGetColorTone(System.Drawing.Color xc)
    {
        DraneZo.Color color = null;
        if (ColorTypeHelper.GetColorType(ColorTypeHelper.FromSystemColor(xc)) == ColorType.Rgb)
            color = ColorConverter3.ToGray(ColorTypeHelper.FromSystemColor(xc));

        return color;
    }

    /// <summary>
    /// RGB values are reduced with ToGray, and gray or black-and-white values pass through as their
    /// first component. Any other type, such as CMYK, gives null.
    /// </summary>
    private static double? AvGetColorTone(double[] color)
    {
        double? result = null;

        ColorType colorType = ColorTypeHelper.DetectColorType(color);
        if (colorType == ColorType.Rgb)
        {
            result = ColorConverter3.ToGray(color);
        }
        else if (colorType == ColorType.Grayscale || colorType == ColorType.BlackAndWhite)
        {
            result = color[0];
        }

        return result;
    }

    /// <summary>
    /// Callers ensure that the stack is not empty and that its top entry is not null. The
    /// components are converted through that space, then reduced to one gray level.
    /// </summary>
    private double GetPixelValue(double[] value)
    {
        var pix = PdfObjectFactory.CreateVector(value, _colorSpaceStack.Peek(), false);
        return AvGetColorTone((_operationExecutorEx.Convert(pix, _colorSpaceStack.Peek()) as RangedValueSeries).GetValues()).Value;
    }

    /// <summary>
    /// Same conversion through an explicit color space; function conversion uses this form, since
    /// it runs outside any operator scan.
    /// </summary>
    private double GetPixelValue(double[] value, IBufferOperations colorSpace)
    {
        var pix = PdfObjectFactory.CreateVector(value, colorSpace, false);
        return AvGetColorTone((_operationExecutorEx.Convert(pix, colorSpace) as RangedValueSeries).GetValues()).Value;
    }

    #endregion
}
