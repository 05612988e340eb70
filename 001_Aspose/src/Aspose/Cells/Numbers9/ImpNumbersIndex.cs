/*
 * Reads one spreadsheet index XML stream into a workbook. Read walks the element tree recursively
 * and hands sheets, rows, columns, styles, gridlines, cell data, pictures and charts to dedicated
 * readers; each reader consumes its whole element and leaves the reader on the next sibling.
 * Styles, vector styles, strokes, patterns and number, date and duration formats are registered by
 * ID in the shared NumbersData, so later elements and cells can look them up. A tabular-model
 * element selects the target worksheet by name; rows, columns and datasource cells then write into
 * it, and a running row and column cursor places the cells. Gridline style runs collected while
 * reading become cell borders at the end of each datasource. Pictures are only created and
 * positioned during Read, and DoAfterRead must run afterwards with the package to load their image
 * bytes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells.Drawing;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;
using System.Drawing;
using System.IO;
using Aspose.Cells.Internal.Porting;
using System.Text;

namespace Aspose.Cells.Numbers9
{
    /// <summary>
    /// The fields below hold cursor and scratch state shared by all the recursive readers. They
    /// change as elements are consumed, so every result depends on document order.
    /// </summary>
    internal class ImpNumbersIndex
    {
        /// <summary>
        /// Shared registry of the workbook, styles, formats, vector styles, strokes and patterns;
        /// every ID-bearing element read here is added to it.
        /// </summary>
        [CXXRawPointerMember]
        NumbersData _numbersData = null;
        /// <summary>
        /// Scratch outputs of ReadSubNumber. They are reset to null on each call, and ReadCellStyle
        /// reads number right after the call returns.
        /// </summary>
        string number = null;
        string type = null;

        /// <summary>
        /// Gridline style runs collected by ReadGridlineStyles; DoAferReadDataSource turns them
        /// into borders and then sets both lists back to null.
        /// </summary>
        List<NumbersGridlineStyle> HorizontalGridlineStyles;
        List<NumbersGridlineStyle> VerticalGridlineStyles;

        /// <summary>
        /// FontSetting runs for the cell currently being read; ReadCell clears it on entry and
        /// ReadTextBody fills it.
        /// </summary>
        ArrayList _chs;
        /// <summary>
        /// Name of the current workspace element; ReadTabularModel puts it in front of the model
        /// name to form the worksheet name.
        /// </summary>
        string _workspaceName = null;
        /// <summary>
        /// Target sheet. ReadTabularModel sets it, ReadWorkspace clears it and the Worksheet
        /// property fills it lazily when it is null.
        /// </summary>
        [CXXRawPointerMember]
        Worksheet _worksheet = null;
        /// <summary>
        /// Datasource cell cursor: row and columnIndex hold the position of the last placed cell,
        /// and ReadDatasource resets both.
        /// </summary>
        [CXXRawPointerMember]
        Row row = null;
        int columnIndex = 0;

        /// <summary>
        /// Shapes created for media and chart-info elements, kept so DoAfterRead can load picture
        /// bytes after the XML pass.
        /// </summary>
        List<Number9ShapeData> shapes;

        /// <summary>
        /// Formula parser, created for the first formula and reused for every later one.
        /// </summary>
        FormulaParseRelInfo formulaParser;

        /// <summary>
        /// Index of the sheet chosen by the last tabular-model. Its initial value of -1 makes the
        /// Worksheet property pick sheet 0.
        /// </summary>
        int sheetIndex = -1;

        internal ImpNumbersIndex(NumbersData numbersData)
        {
            _numbersData = numbersData;
            _chs = new ArrayList();
            shapes = new List<Number9ShapeData>();
        }

        
        /// <summary>
        /// Runs after Read with the package that holds the stream. Each picture shape with a path
        /// gets the bytes of the matching zip entry; chart shapes and pictures without a path are
        /// left alone.
        /// </summary>
        internal void DoAfterRead(ZipFile zipFile)
        {
            foreach (Number9ShapeData shapeData in shapes)
            {
                if (shapeData.type == MsoDrawingType.Picture && shapeData.imagePath != null)
                {
                    // When ReadEntryToArray yields null, the path is kept as the picture's
                    // SourceFullName instead of its data.
                    byte[] data = ZipHelper.ReadEntryToArray(zipFile, shapeData.imagePath);
                    Picture pic = shapeData.Shape as Picture;
                    if (data == null)
                    {
                        pic.SourceFullName = shapeData.imagePath;
                    }
                    else
                    {
                        pic.Data = data;
                    }
                }
            }
        }

        /// <summary>
        /// Consumes the current element's children, or skips the element if it is empty, and
        /// dispatches each child by local name. Container names recurse into Read itself, so their
        /// children meet the same dispatch table; unknown elements are skipped whole. Every reader
        /// called here consumes its complete element, which keeps the sibling loop in step.
        /// </summary>
        internal void Read(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            if (rdr.Read())
            {
                while (rdr.MoveToNextElement())
                {
                    switch (rdr.LocalName)
                    {
                        case "workspace":
                            ReadWorkspace(rdr);
                            break;
                        case "rows":
                            ReadRows(rdr);
                            break;
                        case "tabular-model":
                            ReadTabularModel(rdr);
                            break;
                        case "media":
                            // The picture is added now with a null stream at (0,0). ReadMedia
                            // fills position, size and image path, the placement is set below, and
                            // DoAfterRead supplies the bytes later.
                            Number9ShapeData imageData = new Number9ShapeData(Worksheet);
                            shapes.Add(imageData);
                            ReadMedia(rdr, imageData);
                            Stream buffer = null;
                            // Add returns the new picture's index in m_Pictures, which is used to
                            // fetch the picture back.
                            int index = imageData.sheet.InitPictures().Add(0, 0, buffer);
                            Picture pic = imageData.sheet.m_Pictures[index];
                            // Geometry is read in points; each of x, y, width and height is
                            // converted to pixels at UnitHelper.DPI before free-floating
                            // placement.
                            pic.SetLocation(PlacementType.FreeFloating, false, UnitHelper.PtToPx(imageData.X, UnitHelper.DPI),
                                UnitHelper.PtToPx(imageData.Y, UnitHelper.DPI),
                                UnitHelper.PtToPx(imageData.Width, UnitHelper.DPI),
                                UnitHelper.PtToPx(imageData.Height, UnitHelper.DPI));
                            imageData.Shape = pic;
                            break;
                        case "chart-info":
                            // ImpNumber09Chart consumes the chart element and fills chartShape;
                            // the shape is added to the same list as pictures.
                            Number9ShapeData chartShape = new Number9ShapeData(Worksheet);
                            shapes.Add(chartShape);
                            ImpNumber09Chart imp = new ImpNumber09Chart(_numbersData, Worksheet, chartShape);
                            imp.Read(rdr);
                            break;
                        case "columns":
                            ReadColumns(rdr);
                            break;
                        case "datasource":
                            ReadDatasource(rdr);
                            break;
                        // Top-level style definitions pass null, so ReadStyle creates a new style
                        // and registers it under its ID.
                        case "cell-style":
                        case "layoutstyle":
                        case "paragraphstyle":
                        case "characterstyle":
                            ReadStyle(rdr, null);
                            break;
                        case "vector-style":
                            ReadVectorStyle(rdr, null);
                            break;
                        case "vertical-gridline-styles":
                            ReadGridlineStyles(rdr, true);
                            break;
                        case "horizontal-gridline-styles":
                            ReadGridlineStyles(rdr, false);
                            break;
                        // Pure containers: recursing into Read flattens them so their children
                        // reach the same dispatch table.
                        case "stylesheet":
                        case "document":
                        case "workspace-array":
                        case "page-info":
                        case "layers":
                        case "layer":
                        case "drawables":
                        case "tabular-info":
                        case "grid":
                        case "styles":
                        case "anon-styles":
                            Read(rdr);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// Walks nested content, image-media and filtered-image wrappers down to geometry and the
        /// unfiltered image data, filling the same shapeData at any depth.
        /// </summary>
        private void ReadMedia(XmlTextReader rdr, Number9ShapeData shapeData)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case "geometry":
                        ReadMediaGeometry(rdr, shapeData);
                        break;
                    case "content":
                    case "image-media":
                    case "filtered-image":
                        ReadMedia(rdr, shapeData);
                        break;
                    case "unfiltered":
                        ReadMediaImageUnfiltered(rdr, shapeData);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Takes the path attribute of a data child. Only a non-empty path marks the shape as a
        /// picture, and DoAfterRead checks for that before loading bytes.
        /// </summary>
        private void ReadMediaImageUnfiltered(XmlTextReader rdr, Number9ShapeData shapeData)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case "data":
                        string path = rdr.GetAttribute("path");
                        if (!string.IsNullOrEmpty(path))
                        {
                            shapeData.imagePath = path;
                            shapeData.type = MsoDrawingType.Picture;
                        }
                        rdr.Skip();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the position (x, y) and size (w, h) attributes into shapeData. The values stay in
        /// points and the caller converts them; a missing child leaves the previous values.
        /// </summary>
        internal static void ReadMediaGeometry(XmlTextReader rdr, Number9ShapeData shapeData)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }


            rdr.Read();

            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case "position":
                        shapeData.X = rdr.GetAttributeDoubleValue("x");
                        shapeData.Y = rdr.GetAttributeDoubleValue("y");
                        rdr.Skip();
                        break;
                    case "size":
                        shapeData.Width = rdr.GetAttributeDoubleValue("w");
                        shapeData.Height = rdr.GetAttributeDoubleValue("h");

                        rdr.Skip();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Returns vectorStyle, creating it when null, and registers it under its ID before its
        /// children are read, so nested stroke data lands in the registered object.
        /// </summary>
        private NumbersVectorStyle ReadVectorStyle(XmlTextReader rdr, NumbersVectorStyle vectorStyle)
        {

            string id = rdr.GetAttribute("ID");
            if (vectorStyle == null)
            {
                vectorStyle = new NumbersVectorStyle();
            }
            if (id != null)
            {
                _numbersData.AddVectorStyle(id, vectorStyle);
            }
            ReadVectorStyleElement(rdr, vectorStyle);
            return vectorStyle;
        }

        /// <summary>
        /// Builds a stroke from the element's attributes, registers it by ID, attaches it to
        /// vectorStyle, then reads color and pattern children into it. MoveToElement returns from
        /// the attributes to the element, so IsEmptyElement and Read act on the element itself.
        /// </summary>
        private void ReadStroke(XmlTextReader rdr, NumbersVectorStyle vectorStyle)
        {
            NumbersStrokeProperty strokeProperty = new NumbersStrokeProperty();
            string id = null;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "ID":
                            id = rdr.GetStringValue();
                            break;
                        case "miter-limit":
                            strokeProperty.MiterLimit = rdr.GetStringValue();
                            break;
                        case "width":
                            strokeProperty.Width = rdr.GetDoubleValue(0);
                            break;
                        case "cap":
                            strokeProperty.Cap = rdr.GetStringValue();
                            break;
                        case "join":
                            strokeProperty.Join = rdr.GetStringValue();
                            break;
                        default:
                            break;
                    }

                }
                rdr.MoveToElement();
            }
            if (id != null)
            {
                // The stroke is registered before its children are read, so the registered object
                // also receives the color and pattern set below.
                _numbersData.StrokeProperty.Add(id, strokeProperty);
            }
            vectorStyle.Stroke = strokeProperty;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case "color":
                        strokeProperty.Color = ReadColor(rdr, false);
                        break;
                    case "pattern":
                        strokeProperty.Pattern = ReadPattern(rdr);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the pattern attributes, registers the pattern by ID and collects the values of
        /// nested pattern/element children. An empty element returns the pattern with its
        /// attributes only.
        /// </summary>
        private NumbersPattern ReadPattern(XmlTextReader rdr)
        {
            NumbersPattern p = new NumbersPattern();
            string id = null;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "ID":
                            id = rdr.GetStringValue();
                            break;
                        case "type":
                            p.Type = rdr.Value0;
                            break;
                        case "phase":
                            p.Phase = rdr.GetStringValue();
                            break;
                        default:
                            break;
                    }

                }
                rdr.MoveToElement();
            }
            if (id != null)
            {
                _numbersData.Patterns.Add(id, p);
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return p;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "pattern")
                {
                    ReadPatternPattern(rdr, p);
                }
                else
                {
                    rdr.Skip();
                }
            }
            return p;
        }

        /// <summary>
        /// Appends each element child's val, parsed as a double, to p.Elements and creates the list
        /// on the first value. Children without val add nothing, so Elements stays null when no
        /// child has one.
        /// </summary>
        private void ReadPatternPattern(XmlTextReader rdr, NumbersPattern p)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "element")
                {
                    string val = rdr.GetAttribute("val");
                    if (val != null)
                    {
                        if (p.Elements == null)
                        {
                            p.Elements = new List<Double>();
                        }
                        p.Elements.Add(PalFormatter.ParseDouble(val));
                    }
                }
                rdr.Skip();
            }
        }

        /// <summary>
        /// Descends through property-map and SFTStrokeProperty wrappers until it reaches stroke
        /// elements; everything else is skipped.
        /// </summary>
        private void ReadVectorStyleElement(XmlTextReader rdr, NumbersVectorStyle vectorStyle)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();


            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case "property-map":
                    case "SFTStrokeProperty":
                        ReadVectorStyleElement(rdr, vectorStyle);
                        break;
                    case "stroke":
                        ReadStroke(rdr, vectorStyle);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Picks the vertical or horizontal list, creating it on first use, and appends one entry
        /// per vector-style-ref found in style-run children. Entries accumulate across calls until
        /// DoAferReadDataSource clears the lists.
        /// </summary>
        private void ReadGridlineStyles(XmlTextReader rdr, bool isVertical)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            List<NumbersGridlineStyle> list = null;
            if (isVertical)
            {
                if (VerticalGridlineStyles == null)
                {
                    VerticalGridlineStyles = new List<NumbersGridlineStyle>();
                }
                list = VerticalGridlineStyles;
            }
            else
            {
                if (HorizontalGridlineStyles == null)
                {
                    HorizontalGridlineStyles = new List<NumbersGridlineStyle>();
                }
                list = HorizontalGridlineStyles;

            }

            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "style-run")
                {
                    ReadStyleRun(rdr, list);
                }
                else
                {
                    rdr.Skip();
                }
            }

        }

        /// <summary>
        /// The gridline-index attribute is required; an empty run, or a run without it, is skipped.
        /// int.Parse throws on a non-integer value. Each vector-style-ref with attributes adds one
        /// NumbersGridlineStyle, and its StartIndex and StopIndex bound the cells the border
        /// covers.
        /// </summary>
        private void ReadStyleRun(XmlTextReader rdr, List<NumbersGridlineStyle> list)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            string gridlineIndexAtt = rdr.GetAttribute("gridline-index");
            if (gridlineIndexAtt == null)
            {
                rdr.Skip();
                return;
            }
            int gridlineIndex = int.Parse(gridlineIndexAtt);
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "vector-style-ref")
                {
                    if (rdr.HasAttributes)
                    {
                        NumbersGridlineStyle gs = new NumbersGridlineStyle();
                        gs.gridlineIndex = gridlineIndex;
                        list.Add(gs);

                        while (rdr.MoveToNextAttribute())
                        {
                            switch (rdr.LocalName)
                            {
                                case "IDREF":
                                    gs.IDREF = rdr.GetStringValue();
                                    break;
                                case "start-index":
                                    gs.StartIndex = rdr.GetIntValue(0);
                                    break;
                                case "stop-index":
                                    gs.StopIndex = rdr.GetIntValue(0);
                                    break;
                                default:
                                    break;
                            }
                        }
                        rdr.MoveToElement();
                    }
                }
                // Skip runs for every child, including a vector-style-ref just read, because its
                // attributes are all it carries.
                rdr.Skip();
            }
        }


        /// <summary>
        /// When no style is passed, creates a NumbersStyle that wraps a new workbook Style, then
        /// registers it under the element's ID. Nested layoutstyle and paragraphstyle elements call
        /// back here with the outer style, so they write into the same object and are registered as
        /// that object too.
        /// </summary>
        private NumbersStyle ReadStyle(XmlTextReader rdr, NumbersStyle style)
        {
            string id = rdr.GetAttribute("ID");
            if (style == null)
            {
                style = new NumbersStyle();
                style.style = _numbersData.Workbook.Worksheets.Workbook.CreateStyle();
            }
            if (id != null)
            {
                _numbersData.AddStyle(id, style);

            }

            ReadCellStyle(rdr, style);
            return style;
        }

        /// <summary>
        /// Reads style properties into style and recurses through property-map and
        /// SFTCellStyleProperty wrappers. Boolean and numeric properties come through
        /// ReadSubNumber, which leaves its result in the number field that each case reads
        /// immediately afterwards.
        /// </summary>
        private void ReadCellStyle(XmlTextReader rdr, NumbersStyle style)
        {

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case "property-map":
                    case "SFTCellStylePropertyParagraphStyle":
                    case "SFTCellStylePropertyNumberFormat":
                    case "SFTCellStylePropertyDateTimeFormat":
                    case "SFTCellStylePropertyLayoutStyle":
                    case "SFTCellStylePropertyDurationFormat":
                    case "layoutParagraphStyle":
                        ReadCellStyle(rdr, style);
                        break;
                    case "layoutstyle":
                    case "paragraphstyle":
                        ReadStyle(rdr, style);
                        break;

                    case "SFTCellTextWrapProperty":
                        ReadSubNumber(rdr);
                        // Only the exact value "1" turns wrapping on; any other value leaves the
                        // current setting.
                        if (number != null && number == "1")
                        {
                            style.style.IsTextWrapped = true;
                        }
                        break;
                    case "fill":
                        ReadFill(rdr, style);
                        break;
                    case "bold":
                        ReadSubNumber(rdr);
                        // bold, italic, underline and strikethru each read one number as a
                        // boolean, passing false as the default, so each of these elements always
                        // writes its flag.
                        style.style.Font.IsBold = OpenXMLUtil.GetBooleanValue(number, false);
                        break;
                    case "italic":
                        ReadSubNumber(rdr);
                        style.style.Font.IsItalic = OpenXMLUtil.GetBooleanValue(number, false);
                        break;
                    case "underline":
                        ReadSubNumber(rdr);
                        style.style.Font.Underline = OpenXMLUtil.GetBooleanValue(number, false) ? FontUnderlineType.Single : FontUnderlineType.None;
                        break;
                    case "strikethru":
                        ReadSubNumber(rdr);
                        style.style.Font.IsStrikeout = OpenXMLUtil.GetBooleanValue(number, false);
                        break;
                    case "textShadow":
                        rdr.Skip();
                        break;
                    case "fontName":
                        string fontName = ReadSubString(rdr);
                        if (fontName != null)
                        {
                            style.style.Font.Name = ParseFontName(fontName);
                        }
                        break;
                    case "fontColor":
                        style.style.Font.Color = ReadSubColor(rdr, false);
                        break;
                    case "fontSize":
                        ReadSubNumber(rdr);
                        if (number != null)
                        {
                            // number holds the size as text and is parsed as a double; a missing
                            // number keeps the current size.
                            style.style.Font.DoubleSize = OpenXMLUtil.ParseDouble(number);
                        }
                        break;
                    case "alignment":
                        ReadSubNumber(rdr);
                        // Codes map as 2 to center, 1 to right and 3 to justify, while 4 sets
                        // vertical alignment to top. "0" and other values leave alignment
                        // unchanged, and a missing number sets left.
                        if (number != null)
                        {
                            if (number == "2")
                            {
                                style.style.HorizontalAlignment = TextAlignmentType.Center;
                            }
                            else if (number == "1")
                            {
                                style.style.HorizontalAlignment = TextAlignmentType.Right;
                            }
                            else if (number == "3")
                            {
                                style.style.HorizontalAlignment = TextAlignmentType.Justify;
                            }
                            else if (number == "4")
                            {
                                style.style.VerticalAlignment = TextAlignmentType.Top;
                            }
                        }
                        else
                        {
                            style.style.HorizontalAlignment = TextAlignmentType.Left;
                        }

                        break;
                    case "verticalAlignment":
                        ReadSubNumber(rdr);
                        // Codes map as 2 to bottom and 1 to center; a missing number sets top, and
                        // other values change nothing.
                        if (number != null)
                        {

                            if (number == "2")
                            {
                                style.style.VerticalAlignment = TextAlignmentType.Bottom;
                            }
                            else if (number == "1")
                            {
                                style.style.VerticalAlignment = TextAlignmentType.Center;
                            }
                        }
                        else
                        {
                            style.style.VerticalAlignment = TextAlignmentType.Top;
                        }
                        break;
                    case "date-format":
                        style.DateFormat = ReadDateFormat(rdr);
                        break;
                    // The reference resolves through DateFormatMap, so it only finds formats
                    // registered by a date-format element read earlier.
                    case "date-format-ref":
                        style.DateFormat = ReadDateFormatRef(rdr);
                        break;
                    case "number-format":
                        style.NumberFormat = ReadNumberFormat(rdr);
                        break;
                    case "duration-format":
                        style.DuFormat = ReadDuration(rdr);
                        break;
                    case "paragraphstyle-ref":
                        // Copies font, both alignments and wrapping from the referenced style only
                        // where this style has not modified them yet. Properties read before the
                        // reference therefore win over it, and properties read after it overwrite
                        // as usual.
                        string idRef = rdr.GetAttribute("IDREF");
                        Style idRefStyle = _numbersData.GetStyle(idRef);
                        if (idRefStyle != null)
                        {
                            if (!style.style.IsModified(StyleModifyFlag.Font))
                            {
                                style.style.Font.Copy(idRefStyle.Font, _numbersData._CopyOptions);
                            }
                            if (!style.style.IsModified(StyleModifyFlag.HorizontalAlignment))
                            {
                                style.style.HorizontalAlignment = idRefStyle.HorizontalAlignment;
                            }
                            if (!style.style.IsModified(StyleModifyFlag.VerticalAlignment))
                            {
                                style.style.VerticalAlignment = idRefStyle.VerticalAlignment;
                            }
                            if (!style.style.IsModified(StyleModifyFlag.WrapText))
                            {
                                style.style.IsTextWrapped = idRefStyle.IsTextWrapped;
                            }
                        }
                        rdr.Skip();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        

        /// <summary>
        /// Registers a duration format by ID and returns it. The pattern "hhhh mmmm ssss" becomes a
        /// format with elapsed hours followed by spelled-out hours, minutes and seconds; every
        /// other fmt, including a missing one, becomes h:mm:ss.
        /// </summary>
        private string ReadDuration(XmlTextReader rdr)
        {
            string id = null;
            string fmt = null;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "ID":
                            id = rdr.GetStringValue();
                            break;
                        case "fmt":
                            fmt = rdr.GetStringValue();
                            break;
                        default:
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            
            rdr.Skip();
            switch (fmt)
            {
                case "hhhh mmmm ssss":
                    fmt = "[h]\" hours\" m\" minutes\" s\" seconds\"";
                    break;
                default:
                    fmt = "h:mm:ss";
                    break;
            }
            _numbersData.DurationMap.Add(id, fmt);

            return fmt;


        }

        /// <summary>
        /// Cuts the name at the first '-' and puts a space before every capital letter, including
        /// the first one. Example: HelveticaNeue-Bold gives " Helvetica Neue" with a leading space;
        /// a name without '-' is converted whole.
        /// </summary>
        private static string ParseFontName(String text)
        {
            StringBuilder sb = new StringBuilder();
            char[] s = text.ToCharArray();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '-')
                {
                    return sb.ToString();
                }
                else if (s[i] >= 'A' && s[i] <= 'Z')
                {
                    sb.Append(' ');
                }
                sb.Append(s[i]);
            }
            return sb.ToString();
        }


        /// <summary>
        /// Returns the string attribute of the last string child. It returns null for an empty
        /// element or when there is no string child.
        /// </summary>
        private string ReadSubString(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return null;
            }
            rdr.Read();
            string myStr = null;
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "string")
                {
                    myStr = rdr.GetAttribute("string");
                }
                rdr.Skip();
            }
            return myStr;
        }

        /// <summary>
        /// Builds a number format from the attributes and registers it under the element's ID.
        /// Types 0, 1 and 2 build a digit part with optional currency, accounting fill, thousands
        /// separator, decimals and percent, then add a negative section. Type 4 builds a fraction,
        /// and any other type keeps format-string as it is.
        /// </summary>
        private string ReadNumberFormat(XmlTextReader rdr)
        {
            string id = null;
            string formatType = null;
            int decimalPlaces = 0;
            string formatString = null;
            bool showThousandsSeparator = false;
            string currencyCode = null;
            string negativeStyle = null;
            string basePlaces = null;
            bool useAccountingStyle = false;
            int fractionAccuracy = 0;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "format-type":
                            formatType = rdr.Value0;
                            break;
                        case "ID":
                            id = rdr.GetStringValue();
                            break;
                        case "format-decimal-places":
                            decimalPlaces = rdr.GetIntValue(0);
                            break;
                        case "format-string":
                            formatString = rdr.GetStringValue();
                            break;
                        case "format-show-thousands-separator":
                            showThousandsSeparator = rdr.GetBooleanValue(true);
                            break;
                        case "format-currency-code":
                            currencyCode = rdr.GetStringValue();
                            break;
                        case "format-negative-style":
                            negativeStyle = rdr.GetStringValue();
                            break;
                        case "format-base-places":
                            basePlaces = rdr.GetStringValue();
                            break;

                        case "format-use-accounting-style":
                            useAccountingStyle = rdr.GetBooleanValue(true);
                            break;
                        case "format-fraction-accuracy":
                            fractionAccuracy = rdr.GetIntValue(0);
                            break;
                        default:
                            break;
                    }

                }
                rdr.MoveToElement();
            }

            String format = formatString;
            switch (formatType)
            {
                case "0":
                case "1":
                case "2":
                    // Example: type 1 with accounting style, separator and 2 decimal places gives
                    // the symbol from GetCurrency followed by "* #,##0.00"; type 2 with 1 decimal
                    // place gives "0.0%".
                    StringBuilder sb = new StringBuilder();
                    if (formatType == "1")
                    {
                        sb.Append(FormattingHelper.GetCurrency(currencyCode));
                        if (useAccountingStyle)
                        {
                            sb.Append("* ");
                        }

                    }
                    if (showThousandsSeparator)
                    {
                        sb.Append("#,##");
                    }
                    sb.Append("0");
                    if (decimalPlaces != 0)
                    {
                        sb.Append('.');
                        for (int i = 0; i < decimalPlaces; i++)
                        {
                            sb.Append('0');
                        }

                    }
                    if (formatType == "2")
                    {
                        sb.Append("%");
                    }
                    format = sb.ToString();

                    // sb still holds the positive section, so each style appends a second section
                    // built from it. Example: "0.00" becomes "0.00;[Red]0.00" with style 1 and
                    // "0.00_);(0.00)" with style 2; style 0 and other values keep a single
                    // section.
                    switch (negativeStyle)
                    {
                        case "0":
                            break;
                        case "1":
                            sb.Append(";[Red]");
                            sb.Append(format);
                            break;
                        case "2":
                            sb.Append("_);(");
                            sb.Append(format);
                            sb.Append(")");
                            break;
                        case "3":
                            sb.Append("_);[Red](");
                            sb.Append(format);
                            sb.Append(")");
                            break;
                        default:
                            break;
                    }
                    format = sb.ToString();
                    break;
                case "4":
                    // A positive accuracy is a fixed denominator: 16 gives ceil(log10 16) = 2
                    // numerator digits and "# ##/16". A negative accuracy is a digit count: -3
                    // gives "# ###/###". An accuracy of 0 gives just "#".
                    StringBuilder sb2 = new StringBuilder();
                    sb2.Append("#");
                    if (fractionAccuracy != 0)
                    {
                        sb2.Append(" ");
                        if (fractionAccuracy > 0)
                        {
                            int maxNum = (int)Math.Ceiling(Math.Log10(fractionAccuracy));
                            for (int i = 0; i < maxNum; i++)
                            {
                                sb2.Append("#");
                            }
                            sb2.Append("/");
                            String maxStr = PalFormatter.IntToStr(fractionAccuracy);
                            sb2.Append(maxStr);
                        }
                        else
                        {
                            fractionAccuracy = -fractionAccuracy;
                            for (int i = 0; i < fractionAccuracy; i++)
                            {
                                sb2.Append("#");
                            }
                            sb2.Append("/");
                            for (int i = 0; i < fractionAccuracy; i++)
                            {
                                sb2.Append("#");
                            }
                        }
                    }

                    format = sb2.ToString();
                    break;
                default:
                    break;
            }
            // The format is registered before the element is skipped; the returned string also
            // becomes the caller's NumberFormat.
            _numbersData.NumberFormatMap.Add(id, format);

            rdr.Skip();
            return format;
        }

        /// <summary>
        /// The result is whatever DateFormatMap holds for IDREF at this point, so the referenced
        /// date-format must already have been read.
        /// </summary>
        private string ReadDateFormatRef(XmlTextReader rdr)
        {
            string idRef = rdr.GetAttribute("IDREF");
            string value = (string)_numbersData.DateFormatMap[idRef];
            rdr.Skip();
            return value;
        }

        /// <summary>
        /// Converts the fmt attribute with ParseDateFormat and registers the result by ID.
        /// ReadCellCf also calls this for per-cell formats, which registers those too.
        /// </summary>
        private string ReadDateFormat(XmlTextReader rdr)
        {
            string id = null;
            string fmt = null;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "ID":
                            id = rdr.GetStringValue();
                            break;
                        case "fmt":
                            fmt = rdr.GetStringValue();

                            break;
                        default:
                            break;
                    }

                }
                rdr.MoveToElement();
            }
            fmt = ParseDateFormat(fmt);

            _numbersData.DateFormatMap.Add(id, fmt);
            rdr.Skip();

            return fmt;
        }

        /// <summary>
        /// Rewrites a date pattern one character at a time: quoted runs are copied unchanged, 'y'
        /// handling widens years, 'a' becomes am/pm only at the end, and everything else is copied.
        /// Example: "d/M/y h:mm a" becomes "d/M/yyyy h:mm am/pm".
        /// </summary>
        private static string ParseDateFormat(string fmt)
        {
            char[] fchs = fmt.ToCharArray();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < fchs.Length; i++)
            {
                switch (fchs[i])
                {
                    case '"':
                    case '\'':
                        // The result of Search is used as the position of the matching closing
                        // quote, with -1 meaning none. The loop copies through that position and
                        // steps i back one so the for-loop increment lands just past it; an
                        // unmatched quote is copied alone.
                        int index = FormulaHelper.Search(fchs, fchs[i], fchs[i], i);
                        if (index == -1)
                        {

                            sb.Append(fchs[i]); ;
                        }
                        else
                        {

                            for (; i <= index; i++)
                            {
                                sb.Append(fchs[i]);
                            }
                            --i;
                        }
                        break;
                    case 'y':
                        // Only the last 'y' of a run is expanded, so "yy" becomes "yyyyy": the
                        // first y is copied and the final one turns into "yyyy".
                        if (i + 1 == fchs.Length || fchs[i + 1] != 'y')
                        {
                            sb.Append("yyyy");

                        }
                        else
                        {
                            sb.Append(fchs[i]);
                        }

                        break;
                    // An 'a' anywhere but last, or a final 'a' that follows another 'a' or stands
                    // alone, is dropped.
                    case 'a':
                        if (i + 1 == fchs.Length)
                        {
                            if (i > 0 && fchs[i - 1] != 'a')
                            {
                                sb.Append("am/pm");
                            }
                        }
                        break;
                    default:
                        sb.Append(fchs[i]);
                        break;

                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Keeps the number and type attributes of the last number child in the fields. Both are
        /// reset first, so a value from an earlier property never carries over, and they stay null
        /// for an empty element.
        /// </summary>
        private void ReadSubNumber(XmlTextReader rdr)
        {
            number = type = null;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "number")
                {
                    if (rdr.HasAttributes)
                    {
                        while (rdr.MoveToNextAttribute())
                        {
                            switch (rdr.LocalName)
                            {
                                case "number":
                                    number = rdr.GetStringValue();
                                    break;
                                case "type":
                                    type = rdr.Value0;
                                    break;
                                default:
                                    break;
                            }
                        }
                        rdr.MoveToElement();
                    }
                }
                rdr.Skip();
            }
        }

        /// <summary>
        /// Each color child sets a solid pattern with that color as foreground, so the last color
        /// wins; other fill children are ignored.
        /// </summary>
        private void ReadFill(XmlTextReader rdr, NumbersStyle style)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            if (rdr.Read())
            {
                while (rdr.MoveToNextElement())
                {
                    if (rdr.LocalName == "color")
                    {
                        style.style.Pattern = BackgroundType.Solid;
                        style.style.ForegroundColor = ReadColor(rdr, false);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the color of the last color child, or Color.Empty for an empty element or when
        /// there is none.
        /// </summary>
        private Color ReadSubColor(XmlTextReader rdr, bool isShape)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return Color.Empty;
            }
            Color color = Color.Empty;
            if (rdr.Read())
            {
                while (rdr.MoveToNextElement())
                {
                    if (rdr.LocalName == "color")
                    {
                        
                        color = ReadColor(rdr, isShape);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
            return color;
        }

        /// <summary>
        /// Only calibrated RGB colors are converted. Components default to 255, and each given one
        /// is scaled from 0..1 to 0..255 with rounding; for example, 0.5 gives (int)(127.5 + 0.5) =
        /// 128. Other types give Color.Empty, and the element is skipped either way.
        /// </summary>
        private Color ReadColor(XmlTextReader rdr, bool isShape)
        {
            string type = rdr.GetAttribute("type");
            Color color = Color.Empty;
            if (type == "sfa:calibrated-rgb-color-type")
            {
                int r = 255, g = 255, b = 255, a = 255;
                if (rdr.HasAttributes)
                {
                    while (rdr.MoveToNextAttribute())
                    {
                        switch (rdr.LocalName)
                        {
                            case "r":
                                r = (int)((rdr.GetDoubleValue(0) * 255) + 0.5);
                                break;
                            case "g":
                                g = (int)((rdr.GetDoubleValue(0) * 255) + 0.5);
                                break;
                            case "b":
                                b = (int)((rdr.GetDoubleValue(0) * 255) + 0.5);
                                break;
                            case "a":
                                a = (int)((rdr.GetDoubleValue(0) * 255) + 0.5);
                                break;
                            default:
                                break;
                        }
                    }
                    rdr.MoveToElement();
                    color = Color.FromArgb(a, r, g, b);
                }

            }
            rdr.Skip();
            return color;
        }

        /// <summary>
        /// Resets the cell cursor, reads each child as a cell in order, then applies the collected
        /// gridline borders to those cells.
        /// </summary>
        private void ReadDatasource(XmlTextReader rdr)
        {
            row = null;
            columnIndex = 0;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                ReadCell(rdr);
            }
            DoAferReadDataSource();

        }

        /// <summary>
        /// A horizontal run puts a top border along one row: gridlineIndex is the row and must be
        /// in 0..MaxRow, and the cells from StartIndex up to but not including StopIndex are
        /// bordered, clamped to 0 and MaxColumn+1. A vertical run does the same down a column with
        /// a left border. Runs without IDREF, or whose vector style yields no border or a None
        /// line, are dropped, and both lists are cleared at the end.
        /// </summary>
        private void DoAferReadDataSource()
        {
            Cells cells = _worksheet.Cells;
            WorkbookSettings settings = _worksheet.Workbook.Settings;
            int maxRow = settings.MaxRow;
            int maxColumn = settings.MaxColumn;
            if (HorizontalGridlineStyles != null)
            {
                foreach (NumbersGridlineStyle gs in HorizontalGridlineStyles)
                {
                    if (gs.IDREF == null)
                    {
                        continue;
                    }
                    // A fresh map for each run records which new XF index each original XF index
                    // became under this run's border.
                    Hashtable hash = new Hashtable();
                    Border border = _numbersData.GetVectorBorder(gs.IDREF);
                    if (border == null || border.LineStyle == CellBorderType.None)
                    {
                        continue;
                    }
                    int columnIndex = gs.gridlineIndex;
                    if (columnIndex < 0 || columnIndex > maxRow)
                    {
                        continue;
                    }
                    int start = Math.Max(gs.StartIndex, 0);
                    int stop = Math.Min(gs.StopIndex, maxColumn + 1);
                    for (int i = start; i < stop; i++)
                    {
                        Cell cell = cells[columnIndex, i];
                        SetBorder(hash, border, cell, BorderType.TopBorder);
                    }
                }
            }
            if (VerticalGridlineStyles != null)
            {
                foreach (NumbersGridlineStyle gs in VerticalGridlineStyles)
                {
                    if (gs.IDREF == null)
                    {
                        continue;
                    }
                    Hashtable hash = new Hashtable();
                    Border border = _numbersData.GetVectorBorder(gs.IDREF);
                    if (border == null || border.LineStyle == CellBorderType.None)
                    {
                        continue;
                    }
                    int rowIndex = gs.gridlineIndex;
                    if (rowIndex < 0 || rowIndex > maxColumn)
                    {
                        continue;
                    }
                    int start = Math.Max(gs.StartIndex, 0);
                    int stop = Math.Min(gs.StopIndex, maxRow + 1);
                    for (int i = start; i < stop; i++)
                    {
                        Cell cell = cells[i, rowIndex];
                        SetBorder(hash, border, cell, BorderType.LeftBorder);
                    }
                }
            }
            HorizontalGridlineStyles = null;
            VerticalGridlineStyles = null;
        }

        /// <summary>
        /// Applies one side of border to cell. If the cell's XF index was already converted for
        /// this run, the cell takes the cached result, so cells that shared a format still share
        /// one. Otherwise the border gets the line style, plus the color unless it is automatic,
        /// the style is set on the cell and the resulting XF index is cached.
        /// </summary>
        private void SetBorder(Hashtable xfMap, Border border, Cell cell, BorderType type)
        {
            int id = cell.XFIndexRead;
            object value = xfMap[id];
            if (value != null)
            {
                cell.XFIndexRead = (int)value;
                return;
            }
            Style style = cell.GetOriginalStyle();
            Border b = style.Borders[type];
            b.LineStyle = border.LineStyle;

            if (!border.InternalColor.InnerAuto)
            {
                b.InternalColor.SetInnerColor(border.InternalColor.ColorType, border.InternalColor.ColorValue);
            }
            // Rich text runs are captured before SetStyle. Afterwards, when the style font is
            // black and runs still exist, the captured runs are put back so the per-character
            // fonts survive the style change.
            ArrayList chArray = null;
            if (cell.CellData.Value is RichText)
            {
                RichText r = (RichText)cell.CellData.Value;
                chArray = r.m_CharsList;
            }
            cell.SetStyle(style);
            if (cell.CellData.Value is RichText)
            {
                if (style.Font.Color == Color.Black)
                {
                    RichText r = (RichText)cell.CellData.Value;
                    if (r.m_CharsList != null && r.m_CharsList.Count != 0)
                    {
                        r.m_CharsList = chArray;
                    }
                }
            }
            xfMap[id] = cell.XFIndexRead;
        }

        /// <summary>
        /// Reads one cell element. Its attributes give the style ID, value, advance count and merge
        /// span, its local name gives the value type, and its children give rich text, a formula, a
        /// per-cell date format and list validation. The value is written at the end unless a
        /// formula was set.
        /// </summary>
        private void ReadCell(XmlTextReader rdr)
        {
            // _chs is shared across cells, so it is cleared here to keep runs from the previous
            // cell off this one.
            _chs.Clear();
            string s = null, v = null, ct = null, colspan = null;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "s":
                            s = rdr.Value0;
                            break;
                        case "v":
                        case "cell-date":
                        case "du":
                            v = rdr.Value0;
                            break;
                        case "ct":
                            ct = rdr.Value0;
                            break;
                        case "col-span":
                            colspan = rdr.Value0;
                            break;
                        default:
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            // ct is the number of positions to advance from the last cell, 1 by default, and
            // positions wrap at 256 columns. With columnIndex 255 and no ct, num is 256, so the
            // row moves down 1 and the column becomes 0. From the reset state, a first cell
            // without ct lands in column 1 of row 0.
            int colSpan = 1;
            if (ct != null)
            {
                colSpan = PalFormatter.ParseInt(ct);
            }
            int num = columnIndex + colSpan;
            int t = num / 256;
            if (t > 0)
            {
                // A jump of t rows counts from the current row, or from row 0 when no row has been
                // placed yet.
                row = _worksheet.Cells.Rows[(row == null ? 0 : row.Index) + t];
                columnIndex = num % 256;
            }
            else
            {
                columnIndex = num;
                if (row == null)
                {
                    row = _worksheet.Cells.Rows[0];
                }
            }
            // col-span merges this cell with the columns to its right on the same row; "0" or a
            // missing value means no merge.
            if (colspan != null && colspan != "0")
            {
                _worksheet.Cells.Merge(row.Index, columnIndex, 1, PalFormatter.ParseInt(colspan));
            }
            Cell cell = row[columnIndex];
            string nodeName = rdr.LocalName;
            // The XF is chosen from the style ID together with the node name; -1 leaves the cell's
            // format untouched.
            int xf = _numbersData.GetXF(s, nodeName);
            if (xf != -1)
            {
                cell.XFIndexRead = xf;
            }
            CellValueType type = CellValueType.IsUnknown;
            switch (nodeName)
            {
                case "g":
                    type = CellValueType.IsNull;
                    break;

                case "t":
                    type = CellValueType.IsString;
                    break;
                case "n":
                    type = CellValueType.IsNumeric;
                    // An empty or missing v gives 0.
                    cell.PutValue(string.IsNullOrEmpty(v) ? 0 : OpenXMLUtil.ParseDouble(v));
                    break;
                case "du":
                    type = CellValueType.IsDateTime;
                    // du holds seconds and is stored as a fraction of a day, so 3600 gives 1/24. A
                    // non-empty du element later gets the date form below instead.
                    double title = OpenXMLUtil.ParseDouble(v);
                    cell.PutValue( title / 86400);
                    break;
                case "d":
                    type = CellValueType.IsDateTime;
                    // v is a count of seconds added to this reference DateTime; 86400 adds one
                    // day.
                    DateTime date = new DateTime(2001, 1, 1);
                    date = date.AddSeconds(OpenXMLUtil.ParseDouble(v));
                    cell.PutValue(date);
                    break;
                case "b":
                    type = CellValueType.IsBool;
                    cell.PutValue(OpenXMLUtil.GetBooleanValue(v));
                    break;
                case "f":
                    break;
                case "pm":
                    type = CellValueType.IsString;
                    break;
                default:
                    break;
            }
            // For an empty element only the values set above remain; string and null types get no
            // value here.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            
            rdr.Read();
            // menuHash stays null unless a menu-choices child appears; itemRef comes from a
            // proxied-cell-ref child.
            Hashtable menuHash = null;
            string itemRef = null;
            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case "ct":
                        v = ReadCt(rdr, _chs);
                        break;
                    case "cf":
                        ReadCellCf(rdr, cell);
                        break;
                    case "fo":
                        string fs = rdr.GetAttribute("fs");
                        SetFormula(cell,fs);
                        rdr.Skip();
                        break;
                    case "menu-choices":
                        menuHash = ReadValidationData(rdr, cell);
                        break;
                    case "proxied-cell-ref":
                        itemRef = ReadCellRef(rdr, cell);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
            // Builds a list validation on this one cell whose items are the menu values joined by
            // commas. They appear in the Hashtable's enumeration order, which is not tied to
            // document order.
            if (menuHash != null )
            {
                Validation validation = _worksheet.m_Validations[_worksheet.m_Validations.Add(CellArea.CreateCellArea(cell.Name))];
                validation.Type = ValidationType.List;
                StringBuilder sb = new StringBuilder();
                int index = 0;
                foreach (object value in menuHash.Values)
                {
                    index++;
                    sb.Append(value);
                    if (index < menuHash.Count)
                    {
                        sb.Append(",");
                    }
                }
                validation.Value1 = sb.ToString();
            }

            // A formula cell keeps its formula; no literal value is written over it.
            if (cell.IsFormula)
            {
                return;
            }
            switch (type) 
            {
                case CellValueType.IsNull:
                    cell.ClearValue();
                    break;
                case CellValueType.IsString:
                    // A menu cell shows the entry whose ID matches the proxied-cell-ref. Any other
                    // string cell takes the text from v or from the ct child, together with its
                    // font runs.
                    if (menuHash != null)
                    {
                        cell.PutValue(menuHash[itemRef]);
                    }
                    else
                    {
                        cell.PutValue(v);
                        if (_chs.Count > 0)
                        {
                            FontSetting[] chs = new FontSetting[_chs.Count];
                            for (int i = 0; i < _chs.Count; i++)
                            {
                                chs[i] = (FontSetting)_chs[i];
                            }
                            cell.SetCharacters(chs);
                        }
                    }
                    break;
                case CellValueType.IsNumeric:
                    if (string.IsNullOrEmpty(v))
                    {
                        cell.PutValue(0.0);
                    }else
                    {
                        cell.PutValue(OpenXMLUtil.ParseDouble(v));
                    }
                    break;
                case CellValueType.IsDateTime:
                    // After the date is stored, the style's Number is set to built-in format 14
                    // when the style is not already a date format.
                    DateTime date = new DateTime(2001, 1, 1);
                    date = date.AddSeconds(OpenXMLUtil.ParseDouble(v));
                    cell.PutValue(date);
                    Style style = cell.GetStyle();
                    if (!style.IsDateTime)
                    {
                        style.Number = 14;
                    }
                    break;
                case CellValueType.IsBool:
                    cell.PutValue(OpenXMLUtil.GetBooleanValue(v));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Collects the choices of a menu-choices element as ID-to-text pairs. An empty element
        /// returns null, so no validation is created.
        /// </summary>
        private Hashtable ReadValidationData(XmlTextReader rdr, Cell cell)
        {
            Hashtable validataHash = new Hashtable();
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return null;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case "t":
                        ReadValidationDatas(rdr, cell, validataHash);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }

            } 
            return validataHash;

        }

        /// <summary>
        /// Reads one choice: the ID attribute is the key, and the s attribute of a ct child is the
        /// value, with the last ct winning. Hashtable.Add throws on a repeated or null key.
        /// </summary>
        private void ReadValidationDatas(XmlTextReader rdr, Cell cell, Hashtable validataHash)
        {
            string key = null;
            string value = null;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "ID":
                            key = rdr.Value0;
                            break;
                        case "f":
                            break;
                        case "col-span":
                            break;
                        case "row-span":
                            break;
                        default:
                            break;
                    }
                }
            }
            rdr.Read();

            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case "ct":
                        if (rdr.HasAttributes)
                        {
                            while (rdr.MoveToNextAttribute())
                            {
                                switch (rdr.LocalName)
                                {
                                    case "s":
                                        value = rdr.Value0;
                                        break;
                                    default:
                                        break;

                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
                rdr.Skip();
            }
            validataHash.Add(key, value);


        }

        /// <summary>
        /// Returns the IDREF attribute, which ReadCell uses to pick the cell's text from the menu
        /// choices.
        /// </summary>
        private string ReadCellRef(XmlTextReader rdr, Cell cell)
        {
            string idRef = null;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "IDREF":
                            idRef = rdr.Value0;
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            rdr.Skip();
            return idRef;
        }


        /// <summary>
        /// A non-empty s attribute is plain text and is returned as is. Otherwise the so and sn
        /// children are read as rich text: their text goes into one buffer and their font runs into
        /// chs.
        /// </summary>
        private string ReadCt(XmlTextReader rdr, ArrayList chs)
        {
            string s = rdr.GetAttribute("s");
            if (!string.IsNullOrEmpty(s))
            {
                rdr.Skip();
                return s;
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return s;
            }
            rdr.Read();
            StringBuilder sb = new StringBuilder();
            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case "so":
                    case "sn":
                        ReadTextBody(rdr, sb, chs, null);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads mixed content up to the element's end tag. Text nodes are appended to sb; br and
        /// lnbr add a newline; p and span may switch the font; text-body and link recurse with the
        /// same font. ReadEndElement consumes the closing tag.
        /// </summary>
        private void ReadTextBody(XmlTextReader rdr, StringBuilder sb, ArrayList chs, Font font)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (rdr.NodeType != XmlNodeType.EndElement)
            {
                rdr.MoveToContent();
                if (rdr.NodeType != XmlNodeType.Element)
                {
                    if (rdr.NodeType == XmlNodeType.Text)
                    {
                        string text = rdr.GetStringValue();
                        if (font != null)
                        {
                            // Runs are positioned in the combined text: with "Ab" already in sb, a
                            // "cd" text node makes a run at start 2 with length 2.
                            FontSetting fs = new FontSetting(sb.Length, text.Length, _worksheet.Sheets);
                            fs.Font.Copy(font);
                            chs.Add(fs);
                        }
                        sb.Append(text);
                    }
                    rdr.Skip();
                    continue;
                }

                switch (rdr.LocalName)
                {
                    case "text-body":
                        ReadTextBody(rdr, sb, chs, font);
                        break;
                    case "br":
                    case "lnbr":
                        sb.Append("\n");
                        rdr.Skip();
                        break;
                    case "p":
                    case "span":
                        ReadTextSpan(rdr, sb, chs, font);
                        break;
                    case "link":
                        ReadTextBody(rdr, sb, chs, font);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
            rdr.ReadEndElement();
        }

        /// <summary>
        /// Whitespace is kept while a span is read, so spaces between words count as text, and is
        /// set back to None afterwards. A span whose style ID is found uses that style's font;
        /// otherwise it inherits the caller's font.
        /// </summary>
        private void ReadTextSpan(XmlTextReader rdr, StringBuilder sb, ArrayList chs, Font font)
        {
            string styleAtt = rdr.GetAttribute("style");
            rdr.WhitespaceHandling = WhitespaceHandling.All;

            Font currentFont = font;

            if (styleAtt != null)
            {
                Style s = _numbersData.GetStyle(styleAtt);
                if (s != null)
                {
                    currentFont = s.Font;
                }
            }
            ReadTextBody(rdr, sb, chs, currentFont);
            rdr.WhitespaceHandling = WhitespaceHandling.None;
        }

        /// <summary>
        /// Maps sheet names in the formula text through MapFormulaSheet and parses the result
        /// relative to the cell, skipping a leading '='. The parser is built on first use for the
        /// sheet current at that time, with ExceptionForInvalid off; a null parse result leaves the
        /// cell without a formula.
        /// </summary>
        private void SetFormula(Cell cell,string fs)
        {
            char[] chs = _numbersData.MapFormulaSheet(fs).ToCharArray();
            if (formulaParser == null)
            {
                formulaParser = new FormulaParseRelInfo(_numbersData.Workbook, CellsSs.CellsProcessType.Loading, false, FileFormatType.Numbers);
                formulaParser.ExceptionForInvalid = false;
                formulaParser.ResetSheet(_worksheet);
                formulaParser.ResetForCell();
            }
            formulaParser.BaseRow = cell.Row;
            formulaParser.BaseColumn = (short)cell.Column;
            byte[] refData = formulaParser.Parse(chs, chs[0] == '=' ? 1 : 0, chs.Length, false);
            if (refData != null)
            {
                cell.SetFormula(refData, null, formulaParser.Volatile);
            }
        }

        /// <summary>
        /// Per-cell date-format children set a custom number format on the cell's style, which is
        /// applied once after all children are read; other children are skipped.
        /// </summary>
        private void ReadCellCf(XmlTextReader rdr, Cell cell)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            Style style = null;
            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case "date-format":
                        if (style == null)
                        {
                            style = cell.GetStyle();
                        }
                        style.Custom = ReadDateFormat(rdr);
                        break;
                    case "t":
                        rdr.Skip();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
                
            }
            if (style != null)
            {
                cell.SetStyle(style);
            }
        }

        /// <summary>
        /// Returns the current sheet and chooses one lazily when none is set: the sheet after
        /// sheetIndex if it exists, otherwise the first sheet.
        /// </summary>
        Worksheet Worksheet
        {
            get
            {
                if (_worksheet == null)
                {
                    _worksheet = sheetIndex + 1 < _numbersData.Workbook.Worksheets.Count ? _numbersData.Workbook.Worksheets[sheetIndex + 1] : _numbersData.Workbook.Worksheets[0];
                }
                return _worksheet;

            }
        }

        /// <summary>
        /// Starts a new workspace: records its name for sheet naming and clears the current sheet
        /// before reading the children.
        /// </summary>
        private void ReadWorkspace(XmlTextReader rdr)
        {
            _workspaceName = rdr.GetAttribute("workspace-name");
            _worksheet = null;
            Read(rdr);
        }

        /// <summary>
        /// Numbers grid-column children from 0 in order; other children do not advance the index.
        /// </summary>
        private void ReadColumns(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            int columnIndex = 0;
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "grid-column")
                {
                    ReadGridColumn(rdr, columnIndex);
                    columnIndex++;
                }
                else
                {
                    rdr.Skip();
                }
            }

        }

        /// <summary>
        /// Width is given in points and converted to pixels at CellsHelper.DPI; hiding-state sets
        /// the hidden flag. This uses _worksheet directly, so a sheet must already be chosen.
        /// </summary>
        private void ReadGridColumn(XmlTextReader rdr, int colIndex)
        {
            Column col = _worksheet.Cells.Columns[colIndex];
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "width":
                            col.WidthPixel = UnitHelper.PtToPx(rdr.GetDoubleValue(0), CellsHelper.DPI);
                            break;
                        case "hiding-state":
                            col.IsHidden = rdr.GetBooleanValue(false);
                            break;
                        default:
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            rdr.Skip();
        }

        private void ReadRows(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            int rowIndex = 0;
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "grid-row")
                {
                    ReadGridRow(rdr, rowIndex);
                    rowIndex++;
                }
                else
                {
                    rdr.Skip();
                }
            }

        }

        /// <summary>
        /// Height is assigned as read, unlike column width, which is converted; ReadRows numbers
        /// the rows from 0.
        /// </summary>
        private void ReadGridRow(XmlTextReader rdr, int rowIndex)
        {
            Row row = _worksheet.Cells.Rows[rowIndex];
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "height":
                            row.Height = rdr.GetDoubleValue(0);
                            break;
                        case "hiding-state":
                            row.IsHidden = rdr.GetBooleanValue(false);
                            break;
                        default:
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            rdr.Skip();
        }

        /// <summary>
        /// Selects the existing worksheet whose name is the workspace name, a space and the model
        /// name. A name of 32 characters or more is cut to 28 characters plus "...", giving 31, so
        /// a 40-character name keeps its first 28. The sheet index is recorded for the Worksheet
        /// property before the children are read.
        /// </summary>
        private void ReadTabularModel(XmlTextReader rdr)
        {
            string name = rdr.GetAttribute("name");
            string uid = rdr.GetAttribute("id");
            string workSheetName = _workspaceName + " " + name;
            if (!(workSheetName.Length < 32))
            {
                workSheetName = workSheetName.Substring(0, 32 - 4) + "...";
            }
            _worksheet = _numbersData.Workbook.Worksheets[workSheetName];
            sheetIndex = _worksheet.Index;
            Read(rdr);
        }
    }
}
