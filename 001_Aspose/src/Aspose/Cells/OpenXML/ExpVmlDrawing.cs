/*
 * Writes a worksheet's VML drawing part: an `xml` root declaring the v, o and x prefixes, any VML
 * kept from an earlier load, a shape layout, the shape-type definitions, and then one element per
 * comment, picture or OLE object, group or form control. Write stores the writer in a field that
 * every other method uses, so it must be the entry point, and WriteData runs the steps in a fixed
 * order. Kept VML is replayed first, and UpdateShape records which shape types and layout it
 * already held so the defaults are not written a second time. WriteShapes dispatches on drawing
 * type and recurses through groups. Each shape writer emits v:shape attributes, then child
 * elements (fill, stroke, text box, image data), then an x:ClientData element with anchor and
 * control state. Z-indices come from one counter shared by every shape the instance writes.
 */
namespace Aspose.Cells.OpenXML
{
    using System;
    using System.Collections;
    using System.IO;
    using Aspose.Cells;
    using Aspose.Cells.Drawing;
    using Aspose.Cells.MsoDrawing;
    using Aspose.Cells.MsoDrawing.Direct;
    using Aspose.Cells.Xml;
    using System.Text;
    using Aspose.Cells.Drawing.Texts;
    using Aspose.Cells.Internal.Porting;

    internal class ExpVmlDrawing : EntryWriter
    {
        /// <summary>
        /// Per-worksheet export data: the worksheet and workbook, the VML drawing info, and the
        /// shared ExpData used to turn ranges into formula text.
        /// </summary>
        private DataExpWorksheet _expWorksheetData;
        /// <summary>
        /// VML drawing info taken from the worksheet data. It supplies the presence flags, the
        /// top-level shape list, the kept shapes and the fill-image registration used by
        /// WriteShapeFillNode.
        /// </summary>
        private DataExpVMLDrawing _vmlDrawings;
        /// <summary>
        /// Shape collection whose keptShapelayout string and keptVML bytes are replayed by
        /// ProcessKeptData before anything else is generated.
        /// </summary>
        private ShapeCollection _shapes;

        //Store the expored shape list.
        private ArrayList _expedCommentList = null;
        /// <summary>
        /// Both lists are created empty in the constructor. WriteShapes only reads them, skipping a
        /// picture or comment that is already contained.
        /// </summary>
        private ArrayList _expedPicList = null;

        /// <summary>
        /// Copied from the drawing info. When true, WriteData emits the comment shape type unless
        /// kept VML already supplied it.
        /// </summary>
        private bool _hasComment = false;
        /// <summary>
        /// These are set by UpdateShape when a kept v:shapetype carries the matching id. They
        /// suppress the generated shape-type node with that id, so the output holds only one
        /// definition.
        /// </summary>
        private bool _hasCommentShapeType = false;
        private bool _hasPictShapeType = false;

        /// <summary>
        /// Copied from the drawing info. It controls whether the form-control shape type is needed
        /// at all.
        /// </summary>
        private bool _hasFormControl = false; //No form ctrl by default
        private bool _hasFormControlShapeType = false; //No form ctrl shape type node by default
        /// <summary>
        /// Copied from the drawing info. It gates WritePictShapeTypeNode, together with
        /// _hasPictShapeType.
        /// </summary>
        private bool _hasVMLPics = false;

        /// <summary>
        /// Next z-index to hand out for shapes without a kept z-index. GetShapeZIndex moves it past
        /// every kept value it meets, so new indices do not collide with kept ones.
        /// </summary>
        private int _zIndex = 0;
        /**
         * Indicates if vml drawings contain shapelayout.
         */
        private bool hasShapelayout = false;

        /// <summary>
        /// Set only by Write. Every private writer method uses this field, so none of them may run
        /// before Write.
        /// </summary>
        private XmlTextWriter writer = null;

        /// <summary>
        /// Takes the presence flags, shape collection and shape list from the worksheet's
        /// VmlDrawingInfo once, up front. The kept-data flags stay false until ProcessKeptData
        /// runs.
        /// </summary>
        internal ExpVmlDrawing(DataExpWorksheet expWorksheetData)
        {
            _expWorksheetData = expWorksheetData;
            _vmlDrawings = expWorksheetData.VmlDrawingInfo;
            _hasComment = _vmlDrawings.HasComment;

            //For form controls
            _hasFormControl = _vmlDrawings.HasFormCtrol;

            //Check hasVMLPics
            _hasVMLPics = _vmlDrawings._hasVMLPics;

            _expedCommentList = new ArrayList();
            _expedPicList = new ArrayList();

            _shapes = _vmlDrawings._Shapes;
        }

        /// <summary>
        /// Stores the writer, switches it to VML mode, and writes the whole part. WriteHeader
        /// leaves the root `xml` element open, and the WriteEndElement here closes it even when an
        /// interrupt ended WriteData early.
        /// </summary>
        internal override void Write(XmlTextWriter writer)
        {
            this.writer = writer;
            writer.IsVML = true;
            this.WriteData();
            // Closes the root element started by WriteHeader inside WriteData. Without it the part
            // would not be well-formed.
            writer.WriteEndElement();
            writer.Flush();
        }

        /// <summary>
        /// Emits o:shapelayout with an o:idmap whose data attribute is derived from the worksheet's
        /// drawing container. WriteData calls it only when neither kept data nor a kept shapelayout
        /// node supplied one.
        /// </summary>
        private void WriteShapeLayout()
        {            
            writer.WriteStartElement("o:shapelayout", null);   
            writer.WriteAttributeString("v:ext", null, "edit");        
            writer.WriteStartElement("o:idmap", null);
            writer.WriteAttributeString("v:ext", null, "edit");

            
            int data = _expWorksheetData.Worksheet.m_Shapes.DgContainer.FirstFIDCL;
            // FirstFIDCL of -1 means there is no value, so the drawing's DgId is used directly.
            // Otherwise the value is shifted by one; for example, FirstFIDCL 0 yields data="1".
            if(data == -1)
            {
                data = _expWorksheetData.Worksheet.m_Shapes.DgContainer.Dg.DgId;
            }
            else
            {
                data++;
            }


            writer.WriteAttributeString("data", OpenXMLUtil.CvtToString(data));
            writer.WriteEndElement();

            writer.WriteEndElement();		
        }

        /// <summary>
        /// Opens the root `xml` element and declares the v, o and x namespace prefixes that every
        /// later element name relies on. The element is left open for the caller to close.
        /// </summary>
        internal static void WriteHeader(XmlTextWriter writer)
        {
            //Write the xml shetting
            writer.WriteStartElement("xml");
            writer.WriteAttributeString("xmlns", "v", null, "urn:schemas-microsoft-com:vml");
            writer.WriteAttributeString("xmlns", "o", null, "urn:schemas-microsoft-com:office:office");
            writer.WriteAttributeString("xmlns", "x", null, "urn:schemas-microsoft-com:office:excel");
        }
        
        /// <summary>
        /// Replays VML kept from an earlier load, and must run before the default shape types and
        /// layout are written. The kept shapelayout string is written raw and marks the layout as
        /// present. The keptVML bytes are parsed element by element, and each node goes through
        /// UpdateShape, which notes the shape types it defines and copies the node to the output.
        /// </summary>
        private void ProcessKeptData()
        {
            if (_shapes.keptShapelayout != null)
            {
                writer.WriteRaw(_shapes.keptShapelayout);
                hasShapelayout = true;
            }
            // The vml content of kept.
            if (_shapes.keptVML == null) return;

            // The reader is flagged so that special characters in the kept bytes are decoded while
            // nodes are read back.
            XmlTextReader reader = new VmlTextReader(new MemoryStream(_shapes.keptVML));
            if (reader != null) reader.IsDecodedMSChar = true;
            if (reader != null)
                reader.MoveToContent();

            // MoveToContent lands on the kept root element, and Read steps inside it. The root
            // itself is therefore not copied, only its child elements, which become children of
            // the newly written root.
            if (reader != null && reader.Read())
            {
                VmlDrawingNodeListener drawinglistener = new VmlDrawingNodeListener();
                // Each child element is turned into a DOM node with the drawing listener, written
                // out by UpdateShape, and disposed before the next element is read.
                while (PalXmlUtil.MoveToNextElement(reader))
                {
                    XmlNode nd = reader.ReadDomNode(drawinglistener,false);                    
                    UpdateShape(nd);
                    nd.Dispose();
                }
                reader.Close();
            }
        }

        /// <summary>
        /// Runs the export in the order the format needs: the root and its namespaces, then the
        /// kept VML, then the shape layout and shape-type definitions, then the shapes that
        /// reference those types through their type attribute. Each default piece is skipped when
        /// kept data already provided it, which avoids duplicate ids.
        /// </summary>
        private void WriteData()
        {
            //Write data
            WriteHeader(writer);
            ProcessKeptData();

            // An interrupt after the kept data stops the export here. Write still closes the root
            // element, so the output stays well-formed but holds only the kept content.
            if (_expWorksheetData.Workbook.m_InterruptMonitor.CheckInterrupt())
                return;

            if (!hasShapelayout)
                WriteShapeLayout();

            // A comment shape type is needed only when comments exist and kept VML did not define
            // one.
            if (_hasComment)
            {
                if (!_hasCommentShapeType)
                {
                    // The shape type node of the comment shape.
                    WriteCommentShapeTypeNode();
                }

            }

            //Write pict shape type
            if (_hasVMLPics && !_hasPictShapeType)
            {
                //Write pict shape type
                WritePictShapeTypeNode();
            }

            //Added for form controls.
            if (_hasFormControl)
            {
                if (!_hasFormControlShapeType)
                {
                    WriteFormControlShapeTypeNode();
                }
            }

            // Writes the top-level shapes with isInGroup false. Group children reach WriteShapes
            // again through WriteGroup, with isInGroup true.
            WriteShapes(_vmlDrawings.ShapeList, false);
        }

        /// <summary>
        /// Writes each entry of shapeList by its drawing type: pictures and OLE objects as picture
        /// shapes, comments through their embedded Comment, groups recursively, and every other
        /// type as a form control. On interrupt it returns early, and each caller still closes its
        /// own open element.
        /// </summary>
        private void WriteShapes(ArrayList shapeList, bool isInGroup)
        {
            AbstractInterruptMonitor monitor = _expWorksheetData.Workbook.m_InterruptMonitor;

            if (monitor.CheckInterrupt())
                return;

            //Write shape by shape
            foreach (DataExpVMLShape vmlShape in shapeList)
            {
                //Get the shape which has been created in the DataExpVMLDrawing
                Shape shape = vmlShape.Shape;
                // The switch tests the drawing type of the wrapped Shape. The cast to
                // DataExpVMLPicture or DataExpVMLGroup relies on the drawing info having built
                // that wrapper type for that drawing type.
                switch (shape.MsoDrawingType)
                {
                    case MsoDrawingType.Picture:
                    case MsoDrawingType.OleObject:
                        // A picture already present in _expedPicList is skipped. The Count check
                        // only avoids a Contains scan of an empty list.
                        if (_expedPicList.Count > 0 && _expedPicList.Contains(shape))
                            continue;

                        WriteShapeNode((DataExpVMLPicture)vmlShape, isInGroup);
                        break;
                    case MsoDrawingType.Comment:
                        // Comments are written from the Comment that the CommentShape embeds.
                        // Duplicate checks therefore compare Comment objects, not shapes.
                        Comment comm = ((CommentShape)shape).Embedded;
                        if (_expedCommentList.Count > 0 && _expedCommentList.Contains(comm))
                            continue;

                        WriteShapeNode(comm, isInGroup);
                        break;
                    case MsoDrawingType.Group:
                        WriteGroup((DataExpVMLGroup)vmlShape, isInGroup);
                        break;
                    // Anything not matched above, such as buttons, check boxes, list boxes and
                    // combo boxes, goes through the form-control writer.
                    default://Deals with form controls here.
                        this.WriteFormControl(vmlShape, isInGroup);
                        break;
                }

                // The interrupt is checked again after each shape, so a large sheet can be stopped
                // between shapes. Shapes not yet written are dropped.
                if (monitor.CheckInterrupt(10))
                    return;
            }
        }

        /// <summary>
        /// Writes a v:group whose coordinate space comes from the group's Spgr rectangle, then its
        /// children with isInGroup true. GetShapeStyleStr then places each child in that space
        /// rather than in points.
        /// </summary>
        private void WriteGroup(DataExpVMLGroup vmlGroup, bool isInGroup)
        {
            Shape shape = vmlGroup.Shape;
            writer.WriteStartElement("v:group");
            writer.WriteAttributeString("id", vmlGroup.Id);
            writer.WriteAttributeString("style", GetShapeStyleStr(shape, isInGroup));
            GroupShape group = (GroupShape)shape;
            Spgr spgr = group.Spgr;
            // The origin is the Spgr top-left corner and the size is its width and height. For
            // example, Spgr 0,0,1000,500 gives coordorigin="0,0" and coordsize="1000,500".
            writer.WriteAttributeString("coordorigin", OpenXMLUtil.CvtToString(spgr.Left) 
                + "," + OpenXMLUtil.CvtToString(spgr.Top));
            writer.WriteAttributeString("coordsize", OpenXMLUtil.CvtToString(spgr.Width)
                + "," + OpenXMLUtil.CvtToString(spgr.Height));

            // Every group gets an o:lock with text="t", written raw so no extra attribute handling
            // is needed.
            writer.WriteRaw("<o:lock v:ext=\"edit\" text=\"t\"/>");

            WriteShapes(vmlGroup.Children, true);

            writer.WriteEndElement();
        }

        //Update shape properties on the basis of keeping data.
        private void UpdateShape(XmlNode node)
        {
            // Inspects a kept node before copying it. Shapetype ids matching the ids written by
            // the three Write...ShapeTypeNode methods set the matching flag, and a shapelayout
            // element sets hasShapelayout. Every node, element or not, is then written unchanged.
            if (node.NodeType == XmlNodeType.Element)
            {
                XmlElement xe = (XmlElement)node;
                switch (node.LocalName)
                {
                    case "shapetype":
                        XmlAttribute xa = PalXmlUtil.GetNamedAttributes((XmlElement)node, "id");
                        if (xa != null)
                        {
                            string sid = xa.Value;
                            // These literals are the same ids that WriteCommentShapeTypeNode,
                            // WritePictShapeTypeNode and WriteFormControlShapeTypeNode write. The
                            // comparisons must stay in step with those methods, or duplicate shape
                            // types will be emitted.
                            if (sid == "\0t202")
                                _hasCommentShapeType = true;
                            else if (sid == "\0t75")
                                _hasPictShapeType = true;
                            else if (sid == "\0t201")
                                _hasFormControlShapeType = true;
                        }
                        break;
                    case "shapelayout":
                        hasShapelayout = true;
                        break;
                }
            }

            // The node is copied whether or not it matched, so kept shapes and other kept content
            // survive in the output.
            node.WriteTo(writer);
        }

        /// <summary>
        /// Writes the style and inset attributes of a v:textbox from the shape's text alignment
        /// settings. It writes nothing when the shape has no text options or no alignment, so the
        /// text box keeps default direction and margins.
        /// </summary>
        private void WriteInset(
            Shape shape, XmlTextWriter writer)
        {
            FontSettingCollection txo = shape.m_txo;
            if (txo == null)
                return;
            ShapeTextAlignment textAlignment = txo.m_TextAlignment;
            if (textAlignment == null)
                return;

            // The direction stays "auto" unless the Direction property was explicitly set to
            // left-to-right or right-to-left. Any other set value also stays "auto".
            string direction = "auto";
            if (textAlignment.IsSet(ShapeTextAlignmentType.Direction))
            {
                switch (textAlignment.Direction)
                {
                    case TextDirectionType.LeftToRight:
                        direction = "LTR";
                        break;
                    case TextDirectionType.RightToLeft:
                        direction = "RTL";
                        break;
                }
            }

            // For example, RTL direction with inner auto-size gives
            // "mso-direction-alt:RTL;mso-fit-shape-to-text:t".
            string style = "mso-direction-alt:" + direction;
            if (textAlignment.InnerAutoSize)
            {
                style += ";mso-fit-shape-to-text:t";
            }            
            writer.WriteAttributeString("style", style);

            // Writing margines of the text box.
            string insetValue = null;
            // Fixed margins are converted from points to millimetres in left, top, right, bottom
            // order. For example, 72 pt on every side gives "25.4mm,25.4mm,25.4mm,25.4mm". With
            // auto margins no inset attribute is written.
            if (!textAlignment.IsAutoMargin)
            {
                insetValue = OpenXMLUtil.CvtToString(UnitHelper.PtToMM(textAlignment.LeftMarginPt)) + "mm,"
                + OpenXMLUtil.CvtToString(UnitHelper.PtToMM(textAlignment.TopMarginPt)) + "mm,"
                + OpenXMLUtil.CvtToString(UnitHelper.PtToMM(textAlignment.RightMarginPt)) + "mm,"
                + OpenXMLUtil.CvtToString(UnitHelper.PtToMM(textAlignment.BottomMarginPt)) + "mm";
            }

            if (insetValue != null)
            {
                writer.WriteAttributeString("inset", insetValue);
            }
        }

        //Write text box node and return optional txo node.
        private FontSettingCollection WriteTextBoxNode(Shape shape)
        {
            // Only button, check box, radio button, label, dialog box and group box controls get a
            // v:textbox. For those the shape's TextBody is returned so WriteFormControlClientData
            // can write its alignment. Every other type writes nothing and returns null.
            FontSettingCollection txo = null;

            //Judge the type of the shape
            switch (shape.MsoDrawingType)
            {
                case MsoDrawingType.Button:
                case MsoDrawingType.CheckBox:
                case MsoDrawingType.RadioButton:
                case MsoDrawingType.Label:
                case MsoDrawingType.DialogBox:
                case MsoDrawingType.GroupBox:
                    txo = shape.TextBody;
                    break;
                default:
                    return null;
            }

            //Write text box node
            writer.WriteStartElement("v:textbox");
            this.WriteInset(shape, writer);
            writer.WriteAttributeString("o:singleclick", "f");
            writer.WriteStartElement("div");
            writer.WriteAttributeString("style", "text-align:left");
            writer.WriteAttributeString("o:singleclick", "f");
            // The collection's own font is the fallback for text outside any run and for runs
            // without an internal font.
            Font globalfont = txo.Font;

            //Check if it is a font array
            ArrayList fontList = txo.GetCharacters(false, false);
            // With formatted runs, the text is split into font nodes. Text before the first run
            // uses the global font, each run uses its own font, and text after the last run uses
            // the global font again. For example, "Hello world" with one run at 6 of length 5
            // writes "Hello " and "world" and nothing after it.
            if (fontList != null && fontList.Count > 0)
            {
                int count = fontList.Count;
                for (int i = 0; i < count; i++)
                {
                    FontSetting fs = (FontSetting)fontList[i];
                    Font font = fs.GetInternalFont();

                    if (font == null)
                        font = globalfont;

                    // Text before the first run is written only when that run does not start at
                    // index 0.
                    if (i == 0 && fs.StartIndex != 0)
                    {
                        this.WriteFontNode(globalfont,
                            txo.Text.Substring(0, fs.StartIndex), i == 0);
                    }

                    //Write the font node
                    this.WriteFontNode(font, txo.Text.Substring(fs.StartIndex, fs.Length), i == 0);

                    // After the last run, the remaining tail of the text is written. For "Hello
                    // world!" with a run at 6 of length 5, startPos is 11 and restLength is 1, so
                    // "!" goes out in the global font.
                    if (i == (count - 1))
                    {
                        int startPos = fs.StartIndex + fs.Length;
                        int restLength = txo.Text.Length - startPos;
                        if (restLength > 0)
                        {
                            this.WriteFontNode(globalfont, txo.Text.Substring(startPos, restLength), i == 0);
                        }
                    }
                }
            }
            else if (txo.Text != null)
            {
                // Plain text without runs becomes a single font node. A null Text writes an empty
                // div.
                WriteFontNode(globalfont, txo.Text, true);
            }

            writer.WriteEndElement(); //Close the "div" node
            writer.WriteEndElement(); //Close the "v:textbox" node
            return txo;
        }

        //Write the font
        private void WriteFontNode(Font font, string text, bool first)
        {
            //Write begin tag of font node
            writer.WriteStartElement("font");
            //Set the attribute of the font node
            writer.WriteAttributeString("face", font.Name);
            // The size is the point size times 20, so an 11 pt font is written as size="220".
            writer.WriteAttributeString("size", OpenXMLUtil.CvtToString(font.Size * 20));
            // An automatic colour is written as "auto". Otherwise the font's colour index (not an
            // RGB value) is written.
            string colorValue = "auto";
            if (!font.IsAutoColor)
            {
                Boolean isColored = false;
                int colorCode = font.GetColorIndex(false, out isColored);
                colorValue = OpenXMLUtil.CvtToString(colorCode);
            }
            writer.WriteAttributeString("color", colorValue);

            //Handle the bold attribute

            //Write begin tag of 'B'
            if (font.IsBold)
            {
                writer.WriteStartElement("b");
            }

            //Confirm the first blank token in the text is replaced by
            //&nbsp token in the text field
            if (first && text.Length > 0 && text[0] == ' ')
            {
                // &nbsp; ' '
                writer.WriteString("\u00A0");
                writer.WriteString(text.Substring(1, text.Length - 1), true);
            }
            else
            {
                writer.WriteString(text, true);
            }

            //Write close tag of 'B'
            if (font.IsBold)
            {
                writer.WriteEndElement();
            }

            //Close the font node
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a form control as a v:shape: attributes first (they must precede any child
        /// element on the open tag), then the fill, stroke, optional path, lock, text box and
        /// client data. The text options returned by WriteTextBoxNode feed the alignment written in
        /// the client data.
        /// </summary>
        private void WriteFormControl(DataExpVMLShape vmlShape, bool isInGroup)
        {           
            //Get the shape
            Shape shape = vmlShape.Shape;
            MsoDrawingType msoDrawingType = shape.MsoDrawingType;
            //Write v:shape node.
            writer.WriteStartElement("v:shape");

            this.WriteAttrsOfFormControl(vmlShape, isInGroup);
            this.WriteShapeFillNode(shape);
            this.WriteStroke(shape);

            // Check boxes and radio buttons get a v:path that re-enables shadow, stroke and fill.
            // The form-control shape type switches these off.
            if (msoDrawingType == MsoDrawingType.CheckBox ||
                msoDrawingType == MsoDrawingType.RadioButton)
            {
                writer.WriteStartElement("v:path");
                writer.WriteAttributeString("shadowok", "t");
                writer.WriteAttributeString("strokeok", "t");
                writer.WriteAttributeString("fillok", "t");
                writer.WriteEndElement();
            }

            //Write the object locking condition.
            writer.WriteStartElement("o:lock");
            writer.WriteAttributeString("v:ext", "edit");
            if (shape.IsAspectRatioLocked)
            {
                writer.WriteAttributeString("aspectratio", "t");
            }
            writer.WriteAttributeString("rotation", "t");

            // Text locking is written for buttons and for list-like or scrolling controls,
            // combined with rotation locking, and with aspect-ratio locking when that is set.
            if (msoDrawingType == MsoDrawingType.Button ||
                msoDrawingType == MsoDrawingType.ComboBox ||
                msoDrawingType == MsoDrawingType.ListBox ||
                msoDrawingType == MsoDrawingType.ScrollBar ||
                msoDrawingType == MsoDrawingType.Spinner)
            {
                writer.WriteAttributeString("text", "t");
            }

            writer.WriteEndElement();

            //Write text box node
            FontSettingCollection txb = this.WriteTextBoxNode(shape);
            // txb is null for controls without a text box, and the client data then skips text
            // alignment.
            this.WriteFormControlClientData(shape, txb);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes v:stroke only for visible outlines. The dotted styles map to a fixed "1 1" dash,
        /// with round caps for round dots. Other dash styles go through the OpenXMLUtil mapping,
        /// together with the compound line style.
        /// </summary>
        private void WriteStroke(Shape shape)
        {
            if (!shape.IsOutlineVisible)
                return;

            LineFormat line = shape.InnerFormat.Line;

            writer.WriteStartElement("v:stroke");
            switch (line.DashStyle)
            {
                case MsoLineDashStyle.RoundDot:
                    writer.WriteAttributeString("dashstyle", "1 1");
                    writer.WriteAttributeString("endcap", "round");
                    break;
                case MsoLineDashStyle.SquareDot:
                    writer.WriteAttributeString("dashstyle", "1 1");
                    break;
                default:
                    writer.WriteAttributeString("dashstyle", OpenXMLUtil.MsoLineDashStyleToVMLStrokeString(line.DashStyle));
                    writer.WriteAttributeString("linestyle", OpenXMLUtil.MsoLineStyleToVMLStrokeString(line.CompoundType));
                    break;
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the v:shape attributes of a form control. Ids come from the export wrapper, the
        /// type references the form-control shape type, and the style comes from GetShapeStyleStr.
        /// Fill and stroke attributes depend on the control type and line fill.
        /// </summary>
        private void WriteAttrsOfFormControl(DataExpVMLShape vmlShape, bool isInGroup)
        {
            //Get the shape
            Shape shape = vmlShape.Shape;
            MsoDrawingType msoDrawingType = shape.MsoDrawingType;

            string id            = vmlShape.Id;
            string shapeId       = vmlShape.SpId;
            if (id       != null) writer.WriteAttributeString("id", id);
            if (shapeId  != null) writer.WriteAttributeString("o:spid", shapeId);
            // This id must match the one WriteFormControlShapeTypeNode writes, or the kept shape
            // type recognised by UpdateShape.
            writer.WriteAttributeString("type", "#\0t201");

            //alt attribute
            string alternativeText = shape.InnerAlternativeText;
            if (!string.IsNullOrEmpty(alternativeText))
            {
                writer.WriteAttributeString("alt", alternativeText);
            }

            //Write href
            Hyperlink link = shape.Hyperlink;
            if (link != null) writer.WriteAttributeString("href", link.Address);

            writer.WriteAttributeString("style", GetShapeStyleStr(shape, isInGroup));            

            //Write o:button        
            if (msoDrawingType == MsoDrawingType.Button)
            {                               
                // Buttons are marked with o:button instead of a filled attribute. List boxes and
                // scroll bars get neither attribute.
                writer.WriteAttributeString("o:button", "t");
            }
            else if ((msoDrawingType != MsoDrawingType.ListBox) && !(msoDrawingType == MsoDrawingType.ScrollBar))
            {               
                // Other controls write their own IsFilled flag as "t" or "f". Fill colour is
                // skipped for list boxes and scroll bars, for which GetFillColorStr would return
                // null.
                string Filled = shape.IsFilled ? "t" : "f";
                writer.WriteAttributeString("filled", Filled);
            }

            //Write fillcolor
            if (msoDrawingType != MsoDrawingType.ListBox && !(msoDrawingType == MsoDrawingType.ScrollBar))
            {
                writer.WriteAttributeString("fillcolor", this.GetFillColorStr(shape, 1));
            }        
       
            LineFormat line = shape.InnerFormat.Line;
            string fillStr = "t";
            // A line with no fill makes the shape unstroked, and stroke colour and weight are then
            // omitted.
            if (line.FillType == FillType.None)
                fillStr = "f";
            writer.WriteAttributeString("stroked", fillStr);

            if (line.FillType != FillType.None)
            {
                //Write stroke color
                writer.WriteAttributeString("strokecolor", GetStrokeColor(line.ForegroundColor));

                //Write stroke weight
                writer.WriteAttributeString("strokeweight", OpenXMLUtil.CvtToString(line.Weight) + "pt");
            }

            //Write auto margin
            if (shape.IsAutoMargin)
            {
                writer.WriteAttributeString("o:insetmode", "auto");
            }
        }

        /// <summary>
        /// Writes the x:ClientData element of a form control. It holds the object type, placement
        /// and anchor (or DefaultSize inside a group), lock and print flags, auto-fill flags,
        /// macro, text alignment, linked cell, 3-D flag, and the state of each control type. The
        /// element order follows the sequence of calls below.
        /// </summary>
        private void WriteFormControlClientData(Shape shape, FontSettingCollection txo)
        {
            //Get the type of the shape
            MsoDrawingType msoDrawingType = shape.MsoDrawingType;

            //Write begin client date node
            writer.WriteStartElement("x:ClientData");

            //Get the Object type of the shape
            string objectType = GetObjectType(shape);

            //Write ObjectType attribute
            writer.WriteAttributeString("ObjectType", objectType);

            // Grouped controls take their position from the group, so they get x:DefaultSize
            // instead of placement flags and an anchor.
            if (shape.IsInGroup)
            {
                writer.WriteRaw("<x:DefaultSize/>");
            }
            else
            {

                #region Write write the Placement property

                //Write "MoveWithCells" and "SizeWithCells" node

                if (shape.Placement0 == PlacementType.FreeFloating)
                    writer.WriteElementString("x:MoveWithCells", null);

                // Free-floating shapes write both placement flags. Shapes that move but do not
                // size write only SizeWithCells. Any other placement writes neither.
                if (shape.Placement0 == PlacementType.FreeFloating ||
                    shape.Placement0 == PlacementType.Move)
                    writer.WriteElementString("x:SizeWithCells", null);
                #endregion

                #region Write Anchor Node
                //Write Anchor Node
                writer.WriteElementString("x:Anchor", this.GetShapeAnchor(shape));
                #endregion
            }

            //Covert to bool value.
            if (!shape.IsLocked)
            {
                writer.WriteElementString("x:Locked", "False");
            }

            //Write convert to string bool value.
            if (!shape.IsPrintable)
            {
                writer.WriteElementString("x:PrintObject", "False");
            }

            // AutoFill is turned off for every control except spinners and scroll bars. AutoLine
            // is turned off as well, except for list boxes and group boxes.
            if (msoDrawingType != MsoDrawingType.Spinner && !(msoDrawingType == MsoDrawingType.ScrollBar))
            {
                writer.WriteElementString("x:AutoFill", "False");

                if (msoDrawingType != MsoDrawingType.ListBox && !(msoDrawingType == MsoDrawingType.GroupBox))
                {
                    writer.WriteElementString("x:AutoLine", "False");
                }
            }


            //Write macro name
            string macroName;
            // The macro name is read only when the object record carries a macro entry, and an
            // empty name writes nothing.
            if (shape.m_obj.FtMacro != null)
            {
                macroName = shape.MacroName;
                if (!string.IsNullOrEmpty(macroName))
                {
                    writer.WriteElementString("x:FmlaMacro", macroName);
                }
            }

            //写文本对齐
            if (msoDrawingType != MsoDrawingType.GroupBox) this.WriteFormControlClientDataTextAlign(txo);

            //Write CheckBox Value
            if (msoDrawingType == MsoDrawingType.CheckBox) this.WriteFormControlClientDataCheckBoxVal(shape);

            //Write Linked Cell
            if (shape.m_linkedCell != null)
            {
                string NodeName = "x:FmlaLink";
                // Buttons and group boxes link their text to the cell with x:FmlaTxbx. All other
                // controls link their value with x:FmlaLink.
                if (msoDrawingType == MsoDrawingType.Button || msoDrawingType == MsoDrawingType.GroupBox) NodeName = "x:FmlaTxbx";
                writer.WriteElementString(NodeName, shape.LinkedCell);
            }

            //Write the NoThreeD node of the Client Data node
            this.WriteFormControlClientDataNoThreeD(shape);

            //Select data according to control type
            switch (msoDrawingType)
            {
                //Write specific node according to the shape  type

                //For combobox
                case MsoDrawingType.ComboBox:
                    this.WriteFormControlClientDataComboBoxVal(shape);
                    break;
                //For spinner
                case MsoDrawingType.Spinner:
                    this.WriteFormControlClientDataSpinnerVal(shape);
                    break;
                //For listbox
                case MsoDrawingType.ListBox:
                    this.WriteFormControlClientDataListBoxVal(shape);
                    break;
                //For Radio Button
                case MsoDrawingType.RadioButton:
                    this.WriteFormControlClientRadioButtonVal(shape);
                    break;
                //For scroll bar
                case MsoDrawingType.ScrollBar:
                    this.WriteFormControlClientScrollBarVal(shape);
                    break;
                //For Button
                case MsoDrawingType.Button:
                    Button button = (Button)shape;
                    if (!button.LockText)
                    {
                        writer.WriteElementString("x:LockText", "False");
                    }
                    break;
            }

            //Write Button attrs
            if (shape.MsoDrawingType == MsoDrawingType.Button)
            {
                // For buttons, txo is re-read from TextBody, so the default, help, cancel and
                // dismiss flags are written even if no text box object was passed in.
                txo = shape.TextBody;
                if (txo.IsDefaultControl)
                {
                    writer.WriteRaw("<x:Default/>");
                }

                if (txo.IsHelpControl)
                {
                    writer.WriteRaw("<x:Help/>");
                }

                if (txo.IsCancelControl)
                {
                    writer.WriteRaw("<x:Cancel/>");
                }

                if (txo.IsDismissControl)
                {
                    writer.WriteRaw("<x:Dismiss/>");
                }
            }

            //Write close client data tag
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes x:Checked as 1 only for a checked radio button. An unchecked button writes
        /// nothing.
        /// </summary>
        private void WriteFormControlClientRadioButtonVal(Shape shape)
        {
            RadioButton radioButton = (RadioButton)shape;

            //Write checked value
            if (radioButton.IsChecked)
            {
                writer.WriteElementString("x:Checked", "1");
            }
        }

        /// <summary>
        /// Writes the scroll bar's value, range, step sizes, orientation and width in that order.
        /// x:Horiz appears only for horizontal bars.
        /// </summary>
        private void WriteFormControlClientScrollBarVal(Shape shape)
        {
            ScrollBar scrollBar = (ScrollBar)shape;

            //Write current value
            writer.WriteElementString("x:Val", OpenXMLUtil.CvtToString(scrollBar.CurrentValue));

            //Write Min value
            writer.WriteElementString("x:Min", OpenXMLUtil.CvtToString(scrollBar.Min));

            //Write Max value
            writer.WriteElementString("x:Max", OpenXMLUtil.CvtToString(scrollBar.Max));

            //Write IncrementalChange value
            writer.WriteElementString("x:Inc", OpenXMLUtil.CvtToString(scrollBar.IncrementalChange));

            //Write PageChange value
            writer.WriteElementString("x:Page", OpenXMLUtil.CvtToString(scrollBar.PageChange));

            //Write Horizon value
            if (scrollBar.IsHorizontal)
                writer.WriteElementString("x:Horiz", null);

            //Write dx value
            writer.WriteElementString("x:Dx", OpenXMLUtil.CvtToString(scrollBar.Dx));
            // A missing shadow adds a NoThreeD element after the width.
            if (!scrollBar.Shadow)
                writer.WriteElementString("NoThreeD", null);
        }

        /// <summary>
        /// Writes the list box's scroll state, source range, selection and selection type.
        /// </summary>
        private void WriteFormControlClientDataListBoxVal(Shape shape)
        {
            ListBox listBox = (ListBox)shape;

            //Write first item index
            writer.WriteElementString("x:Val", OpenXMLUtil.CvtToString(listBox.FirstItemIndex));

            //Write Min value
            writer.WriteElementString("x:Min", OpenXMLUtil.CvtToString(listBox.MinIndex));

            //Write Max value
            writer.WriteElementString("x:Max", OpenXMLUtil.CvtToString(listBox.MaxIndex));

            //Write IncrementalChange value
            writer.WriteElementString("x:Inc", OpenXMLUtil.CvtToString(listBox.IncrementalChange));

            //Write PageChange value
            writer.WriteElementString("x:Page", OpenXMLUtil.CvtToString(listBox.PageChange));

            //Write dx value
            writer.WriteElementString("x:Dx", OpenXMLUtil.CvtToString(listBox.Dx));

            //Write Range Formula
            string rangeFormula = _expWorksheetData.ExpData.GetShapeFormula(listBox, listBox.m_inputRange);
            if (rangeFormula != null)
            {
                writer.WriteElementString("x:FmlaRange", rangeFormula);
            }

            //Write Selected cell
            int selCell = listBox.SelectedIndex + 1;
            // The stored index is zero-based and x:Sel is one-based. SelectedIndex 2 is written as
            // 3, and -1 (no selection) as 0.
            writer.WriteElementString("x:Sel", OpenXMLUtil.CvtToString(selCell));

            //Write attrs shadow
            if (!listBox.Shadow)
                writer.WriteElementString("x:NoThreeD2", null);

            //Write the select type
            writer.WriteElementString("x:SelType", OpenXMLUtil.SelectionTypeToString(listBox.SelectionType));

            // Only multi-select lists with a non-empty selection write x:MultiSel.
            if (listBox.SelectionType == SelectionType.Multi &&
                (listBox.Selectlist != null && listBox.Selectlist.Count > 0))
            {
                // Selected indices are written one-based and separated by ", ". For example, {0,
                // 2, 5} becomes "1, 3, 6".
                StringBuilder sb = new StringBuilder(PalFormatter.IntToStr((ushort)listBox.Selectlist[0] + 1));
                for (int i = 1; i < listBox.Selectlist.Count; i++)
                {
                    sb.Append(", ").Append(PalFormatter.IntToStr((ushort)listBox.Selectlist[i] + 1));
                }

                writer.WriteElementString("x:MultiSel", sb.ToString());
            }

            //Write the default attribute
            writer.WriteElementString("x:LCT", "Normal");
        }

        /// <summary>
        /// Writes x:NoThreeD for check boxes, spinners, radio buttons and group boxes whose Shadow
        /// is off. Other control types write nothing here.
        /// </summary>
        private void WriteFormControlClientDataNoThreeD(Shape shape)
        {
            //Get the type of the shape
            MsoDrawingType msoDrawingType = shape.MsoDrawingType;

            //Write "NoThreeD" attribute
            if (msoDrawingType == MsoDrawingType.CheckBox)
            {
                CheckBox checkBox = (CheckBox)shape;
                if (!checkBox.Shadow)
                {
                    writer.WriteElementString("x:NoThreeD", null);
                }
            }
            else if (msoDrawingType == MsoDrawingType.Spinner)
            {
                Spinner spinner = (Spinner)shape;
                if (!spinner.Shadow)
                {
                    writer.WriteElementString("x:NoThreeD", null);
                }
            }
            else if (msoDrawingType == MsoDrawingType.RadioButton)
            {
                RadioButton radioButton = (RadioButton)shape;
                if (!radioButton.Shadow)
                {
                    writer.WriteElementString("x:NoThreeD", null);
                }
            }
            else if (msoDrawingType == MsoDrawingType.GroupBox)
            {
                GroupBox groupBox = (GroupBox)shape;
                if (!groupBox.Shadow)
                {
                    writer.WriteElementString("x:NoThreeD", null);
                }
            }
        }

        /// <summary>
        /// Writes the spinner's value, range, step sizes and width in that order.
        /// </summary>
        private void WriteFormControlClientDataSpinnerVal(Shape shape)
        {
            Spinner spinner = (Spinner)shape;

            //Write current value
            writer.WriteElementString("x:Val", OpenXMLUtil.CvtToString(spinner.CurrentValue));

            //Write Min value
            writer.WriteElementString("x:Min", OpenXMLUtil.CvtToString(spinner.Min));

            //Write Max value
            writer.WriteElementString("x:Max", OpenXMLUtil.CvtToString(spinner.Max));

            //Write IncrementalChange value
            writer.WriteElementString("x:Inc", OpenXMLUtil.CvtToString(spinner.IncrementalChange));

            //Write PageChange value
            writer.WriteElementString("x:Page", OpenXMLUtil.CvtToString(spinner.PageChange));

            //Write dx value
            writer.WriteElementString("x:Dx", OpenXMLUtil.CvtToString(spinner.Dx));

            //Write attrs shadow
            if (!spinner.Shadow)
                writer.WriteElementString("NoThreeD", null);
        }

        /// <summary>
        /// Writes combo box client data. The increment is fixed at 1 and the width at 15, followed
        /// by the source range, selection, list items, drop style and line count.
        /// </summary>
        private void WriteFormControlClientDataComboBoxVal(Shape shape)
        {
            ComboBox comboBox = (ComboBox)shape;

            //Write IncrementalChange value as '1'
            writer.WriteElementString("x:Inc", OpenXMLUtil.CvtToString(1));

            //Write dx value
            writer.WriteElementString("x:Dx", OpenXMLUtil.CvtToString(15));

            //Write Range Formula
            string rangeFormula = _expWorksheetData.ExpData.GetShapeFormula(comboBox, comboBox.m_inputRange);
            if (rangeFormula != null)
            {
                writer.WriteElementString("x:FmlaRange", rangeFormula);
            }

            //Write Selected cell
            int selCell = Math.Max(0, comboBox.SelectedIndex + 1);
            // The selection is made one-based and clamped at zero. SelectedIndex -1 gives 0, and 3
            // gives 4.
            writer.WriteElementString("x:Sel", OpenXMLUtil.CvtToString(selCell));

            //Write attrs shadow
            if (!comboBox.Shadow)
                writer.WriteElementString("x:NoThreeD2", null);

            //Write "x:LCT" node
            writer.WriteElementString("x:LCT", "Normal");

            //Write "x:ListitemItem" node
            if (comboBox.CacheArray != null)
            {
                // Each cached list entry becomes its own x:ListItem, in array order. A null cache
                // writes no items.
                int count = comboBox.CacheArray.Length;
                for (int i = 0; i < count; i++)
                {
                    string itemStr = comboBox.CacheArray[i];
                    writer.WriteElementString("x:ListItem", itemStr);
                }
            }

            //Write the "x:DropStyle" node
            writer.WriteElementString("x:DropStyle", "Combo");

            //Write the "x:DropLines" node
            writer.WriteElementString("x:DropLines", OpenXMLUtil.CvtToString(comboBox.DropDownLines));
        }

        /// <summary>
        /// Writes the check state of a check box. An internal value of 0 writes nothing.
        /// </summary>
        private void WriteFormControlClientDataCheckBoxVal(Shape shape)
        {
            CheckBox checkBox = (CheckBox)shape;

            //Check if the value of the checkbox is valid, if valid then write the value node
            if ((int)checkBox.GetInternalCheckValue() != 0)
            {
                // Mixed is written as 2, and any other non-zero state as 1.
                string str = "1";
                if (checkBox.GetInternalCheckValue() == CheckValueType.Mixed) str = "2"; //--->2: mixed
                writer.WriteElementString("x:Checked", str);
            }
        }

        /// <summary>
        /// Writes vertical and then horizontal text alignment from the control's text options. It
        /// does nothing for a null txo, skips General alignments, and skips any alignment that
        /// OpenXMLUtil cannot map to a string.
        /// </summary>
        private void WriteFormControlClientDataTextAlign(FontSettingCollection txo)
        {
            //Check if the txo is null;
            if(txo!=null)
            {
                ShapeTextAlignment textAlignment = txo.TextAlignment;

                //Write "x:TextVAlign" node
                if (textAlignment.TextVerticalAlignment != TextAlignmentType.General )
                {
                    string textVAlign =
                            OpenXMLUtil.ShapeTxoAlignToString(textAlignment.TextVerticalAlignment);
                    if (textVAlign != null)
                    {
                        writer.WriteElementString("x:TextVAlign", textVAlign);
                    }
                }

                //Write "x:TextHAlign" node
                if (textAlignment.TextHorizontalAlignment != TextAlignmentType.General)
                {
                    string textHAlign =
                            OpenXMLUtil.ShapeTxoAlignToString(textAlignment.TextHorizontalAlignment);
                    if (textHAlign != null)
                    {
                        writer.WriteElementString("x:TextHAlign", textHAlign);
                    }
                }
            }            
        }

        /// <summary>
        /// Maps a drawing type to the ObjectType value of x:ClientData. Types without a specific
        /// mapping fall back to "Shape", and combo boxes, for example, map to "Drop".
        /// </summary>
        internal static string GetObjectType(Shape shape)
        {
            switch (shape.MsoDrawingType)
            {
                case MsoDrawingType.CheckBox:
                    return "Checkbox";                
                case MsoDrawingType.Label:
                    return "Label";
                case MsoDrawingType.Button:
                    return "Button";
                case MsoDrawingType.ComboBox:
                    return "Drop";
                case MsoDrawingType.Spinner:
                    return "Spin";
                case MsoDrawingType.ListBox:
                    return "List";
                case MsoDrawingType.RadioButton:
                    return "Radio";
                case MsoDrawingType.GroupBox:
                    return "GBox";
                case MsoDrawingType.ScrollBar:
                    return "Scroll";
                case MsoDrawingType.DialogBox:
                    return "Dialog";
                default:
                    return "Shape";
            }
        }

        //Write shape node
        private void WriteShapeNode(Comment comment, bool isInGroup)
        {
            // Writes a comment as a v:shape that uses the comment shape type. It writes the id,
            // fill, stroke, shadow, lock and path, and an empty text box div that carries only the
            // horizontal alignment. The x:ClientData element has ObjectType Note, with placement,
            // anchor, alignment, cell row and column, and visibility.
            CommentShape commentShape = comment.CommentShape;
            //Write v:shape node in front of this node
            writer.WriteStartElement("v:shape");

            //Write the attributes of the shape
            string commentId = this.GetShapeId(commentShape);
            if(commentId!=null)
            {
                writer.WriteAttributeString("id", commentId);
            }


            // The o:spid is written only when it was kept from an earlier load. Comments do not
            // generate one.
            if (commentShape.OpenXMLKeepData != null && commentShape.OpenXMLKeepData.VmlShape_Spid != null)
            {
                writer.WriteAttributeString("o:spid", commentShape.OpenXMLKeepData.VmlShape_Spid);
            }


            string fillColorStr = this.GetFillColorStr(commentShape, 1);
            // This type must match the id written by WriteCommentShapeTypeNode, or the kept shape
            // type detected by UpdateShape.
            writer.WriteAttributeString("type", "#\0t202");
            //Write href node
            Hyperlink link = commentShape.Hyperlink;
            if (link != null)
            {
                string linkString = link.address;
                if (!string.IsNullOrEmpty(linkString))
                {
                    writer.WriteAttributeString("href", linkString);
                }
            }

            //alt attribute
            string alternativeText = comment.CommentShape.InnerAlternativeText;
            if (!string.IsNullOrEmpty(alternativeText))
            {
                writer.WriteAttributeString("alt", alternativeText);
            }

            // Style is computed with the same helper as other shapes. For comments it always ends
            // with a visible or hidden visibility entry.
            writer.WriteAttributeString("style", this.GetShapeStyleStr(commentShape, isInGroup));
            if (comment.CommentShape.RelativeToOriginalPictureSize)
            {
                writer.WriteAttributeString("o:preferrelative", "t");
            }
            writer.WriteAttributeString("fillcolor", fillColorStr);

            LineFormat line = commentShape.InnerFormat.Line;
            // Stroke colour and weight are written only when the outline has a fill type other
            // than None.
            if (line.FillType != FillType.None)
            {
                //Write stroke color
                string strokeColorStr = this.GetStrokeColor(line.ForegroundColor);
                writer.WriteAttributeString("strokecolor", strokeColorStr);

                //writer stroke weight
                writer.WriteAttributeString("strokeweight", OpenXMLUtil.CvtToString(line.Weight) + "pt");
            }

            //Write the insetmode attribute of the v:shape node
            if (commentShape.IsAutoMargin)
            {
                writer.WriteAttributeString("o:insetmode", "auto");
            }

            //Write v:fill node
            this.WriteShapeFillNode(commentShape);

            this.WriteStroke(commentShape);

            //Write v:shadow node
            if (commentShape.HasShadow)
            {
                writer.WriteStartElement("v:shadow");
                writer.WriteAttributeString("on", "t");

                MsoShadowStyle shadowStyle = commentShape.ShadowStyle;
                string colorValue = this.GetStrokeColor(shadowStyle.ForeColor);
                writer.WriteAttributeString("color", colorValue);
                writer.WriteAttributeString("opacity", OpenXMLUtil.CvtToString(shadowStyle.Opacity));

                if (shadowStyle.HasShadowObscured)
                {
                    writer.WriteAttributeString("obscured", "t");
                }

                writer.WriteEndElement();
            }

            //Write Lock Node
            if (commentShape.IsAspectRatioLocked)
            {
                writer.WriteRaw("<o:lock v:ext=\"edit\" aspectratio=\"t\"/>");
            }

            //Write v:path node
            writer.WriteStartElement("v:path");
            writer.WriteAttributeString("o:connecttype", "none");
            writer.WriteEndElement();

            //Write v:textbox node
            writer.WriteStartElement("v:textbox");
            this.WriteInset(commentShape, writer);
            writer.WriteStartElement("div");
            
            // The alignment defaults to "left". A non-General horizontal alignment is mapped
            // through OpenXMLUtil and reused for x:TextHAlign below.
            string align = "left";
            if (comment.TextHorizontalAlignment!=TextAlignmentType.General)align=OpenXMLUtil.ShapeTxoAlignToString(comment.TextHorizontalAlignment);
            
            writer.WriteAttributeString("style", "text-align:"+align);
            writer.WriteEndElement();
            writer.WriteEndElement();

            //Write x:ClientData node
            writer.WriteStartElement("x:ClientData");
            //Write the value of the ObjectType attribute which has a certain value 'Note'
            writer.WriteAttributeString("ObjectType", "Note");

            //Write "MoveWithCells" and "SizeWithCells" node
            switch (commentShape.Placement0)
            {
                // Free-floating comments write both placement flags and moving comments write only
                // SizeWithCells. Other placements write neither, unlike the form-control path,
                // which uses WriteElementString for the same flags.
                case PlacementType.FreeFloating:
                    writer.WriteRaw("<x:MoveWithCells/>");
                    writer.WriteRaw("<x:SizeWithCells/>");
                    break;
                case PlacementType.Move:
                    writer.WriteRaw("<x:SizeWithCells/>");
                    break;
            }

            //Write Anchor node
            writer.WriteElementString("x:Anchor", this.GetShapeAnchor(commentShape));

            // Alignment elements appear only for non-General values. The vertical mapping reuses
            // the align variable after the text box has already been written.
            if (comment.TextHorizontalAlignment!=TextAlignmentType.General)
            {
                writer.WriteElementString("x:TextHAlign", align);
            }

            if (comment.TextVerticalAlignment != TextAlignmentType.General)
            {
                align = OpenXMLUtil.ShapeTxoAlignToString(comment.TextVerticalAlignment);
                writer.WriteElementString("x:TextVAlign", align);
            }

            //Write "x:Row" node
            writer.WriteElementString("x:Row", OpenXMLUtil.CvtToString(comment.Row));

            //Write "x:Column" node
            writer.WriteElementString("x:Column", OpenXMLUtil.CvtToString(comment.Column));

            //Write "Visible" node
            if (comment.IsVisible)
            {
                writer.WriteRaw("<x:Visible/>");
            }

            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Formats a colour as "#" followed by its RGB hex string, for stroke and shadow colours.
        /// </summary>
        private string GetStrokeColor(System.Drawing.Color color)
        {
            return "#" + OpenXMLUtil.SysColorToRGBHexStr(color);
        }

        /// <summary>
        /// Returns the VML fill colour for a shape, or null for list boxes and scroll bars. colorId
        /// 1 selects the first gradient colour or the pattern foreground, and 2 selects the second
        /// gradient colour or the pattern background. Solid fills ignore colorId.
        /// </summary>
        private string GetFillColorStr(Shape shape, int colorId)
        {
            string str = null;

            MsoDrawingType type = shape.MsoDrawingType;
            if ((MsoDrawingType.ListBox == type) || (MsoDrawingType.ScrollBar == type))
            {
                return null;
            }

            switch (shape.Fill.FillType)
            {
                case FillType.Solid:
                    System.Drawing.Color color = shape.Fill.SolidFill.Color;
                    return ColorToString(color);

                case FillType.Gradient:
                    GradientFill gradientFill = shape.Fill.GradientFill;
                    System.Drawing.Color color2 = (colorId == 1) ? gradientFill.GradientColor1 : gradientFill.GradientColor2;
                    return ColorToString(color2);

                case FillType.Pattern:
                    PatternFill patternFill = shape.Fill.PatternFill;
                    System.Drawing.Color color3 = (colorId == 1) ? patternFill.ForegroundColor : patternFill.BackgroundColor;
                    return ColorToString(color3);
            }

            // Fill types other than solid, gradient and pattern fall back to a named system
            // colour: button face for buttons and window for everything else.
            if (type == MsoDrawingType.Button)
                str = "buttonFace [67]";
            else
                str = "window [65]";

            return str;
        }

        /// <summary>
        /// An empty colour is written as the window system colour. Any other colour becomes "#"
        /// plus its RGB hex string.
        /// </summary>
        private static string ColorToString(System.Drawing.Color c)
        {
            string str = null;
            if (c.IsEmpty)
                str = "window [65]";
            else
                str = "#" + OpenXMLUtil.SysColorToRGBHexStr(c);

            return str;
        }

        /// <summary>
        /// Picks the id attribute. The kept VML id is used first, a non-empty name stored in the
        /// shape's option table overrides it, and non-OLE shapes fall back to shape.Name when both
        /// are missing. The result goes through XmlConvert.EncodeName so it is usable as an XML
        /// name.
        /// </summary>
        private string GetShapeId(Shape shape)
        {
            string shapeId = null;

            if (shape.OpenXMLKeepData != null)
            {
                shapeId = shape.OpenXMLKeepData.VmlShape_Id;
            }

            string val = shape.SpContainer.Opt.GetStringValue(OptKey.WzName);
            if (!string.IsNullOrEmpty(val))
            {
                shapeId = val;
            }
            // OLE objects skip the shape.Name fallback, so their id comes only from kept data or
            // the option table.
            if (shape.MsoDrawingType == MsoDrawingType.OleObject)
            {
                return XmlConvert.EncodeName(shapeId);
            }
            else
            {
                if (shapeId == null)
                {
                    shapeId = shape.Name;
                }

                return XmlConvert.EncodeName(shapeId);
            }
        }

        /// <summary>
        /// Writes the v:fill child. It first registers any fill image with the drawing info, which
        /// returns the relation id (or null when none applies). The attributes then depend on the
        /// drawing type: OLE objects, comments and buttons have their own branches, and other
        /// shapes get a fill only when an image or non-opaque fill exists.
        /// </summary>
        private void WriteShapeFillNode(Shape shape)
        {
            // AddFillImage is called before the branch for every type, so buttons also register
            // their fill image even though their branch writes no relation id.
            string id = _expWorksheetData.VmlDrawingInfo.AddFillImage(shape.Fill);
            double fillOpacity = shape.Fill.Opacity;

            MsoDrawingType type = shape.MsoDrawingType;
            
            // OLE objects describe gradient and pattern fills with a second colour taken from
            // colour slot 2. Other fills get the window colour, and a frame type when an image is
            // attached.
            if (type == MsoDrawingType.OleObject)
            {
                writer.WriteStartElement("v:fill");
                if(id!=null) writer.WriteAttributeString("o:relid", id);

                FillType fillType = shape.Fill.FillType;
                if (fillType == FillType.Gradient)
                {
                    GradientFill gradientFill = shape.Fill.GradientFill;
                    writer.WriteAttributeString("type", "gradient");
                    writer.WriteAttributeString("color2", this.GetFillColorStr(shape, 2));
                    writer.WriteAttributeString("recolor", "t");
                    writer.WriteAttributeString("rotate", gradientFill.RotWithShape ? "t" : "f");
                    writer.WriteAttributeString("focus", "100%");
                }
                else if (fillType == FillType.Pattern)
                {
                    PatternFill patternFill = shape.Fill.PatternFill;
                    writer.WriteAttributeString("type", "pattern");
                    writer.WriteAttributeString("color2", this.GetFillColorStr(shape, 2));
                    writer.WriteAttributeString("recolor", "t");
                }
                else
                {
                    writer.WriteAttributeString("color2", "window [65]");
                    if (id != null) writer.WriteAttributeString("type", "frame");
                }
                writer.WriteEndElement();
            }            
            else if (type == MsoDrawingType.Comment)
            {
                // Comments write the relation id, a non-default opacity and color2 from colour
                // slot 1. An attached image also adds the frame type, plus recolor when the
                // picture keeps its original size ratio.
                writer.WriteStartElement("v:fill");
                if (id != null) writer.WriteAttributeString("o:relid", id);
                if (fillOpacity != 1.0) writer.WriteAttributeString("opacity", OpenXMLUtil.CvtToString(fillOpacity));
                this.writer.WriteAttributeString("color2", this.GetFillColorStr(shape, 1));                
                if (id != null)
                {
                    if (shape.RelativeToOriginalPictureSize)
                    {
                        writer.WriteAttributeString("recolor", "t");
                    }
                    writer.WriteAttributeString("type", "frame");
                }
                writer.WriteEndElement();                
            } 
            else if (type == MsoDrawingType.Button)
            {
                // Buttons always get a fixed button-face fill with mouse-click detection. Their
                // own fill settings are ignored here.
                writer.WriteStartElement("v:fill");
                writer.WriteAttributeString("color2", "buttonFace [67]");
                writer.WriteAttributeString("o:detectmouseclick", "t");
                writer.WriteEndElement();
            }
            else if ((id != null) || (fillOpacity != 1.0))
            {
                // For example, a check box with fill opacity 0.5 and no image writes only
                // opacity="0.5".
                writer.WriteStartElement("v:fill");
                if(id!=null) this.writer.WriteAttributeString("o:relid", id);
                if (fillOpacity != 1.0) this.writer.WriteAttributeString("opacity", OpenXMLUtil.CvtToString(fillOpacity));
                if (id != null) this.writer.WriteAttributeString("type", "frame");
                writer.WriteEndElement();
            }
        }

        //Write the shape of native picture
        private void WriteShapeNode(DataExpVMLPicture picData, bool isInGroup)
        {
            // Writes a picture or OLE object as a v:shape. It writes the attributes, fill and
            // stroke, the v:imagedata element with crop and colour adjustments when an image
            // relation exists, an optional signature line and lock, and the x:ClientData element
            // with ObjectType Pict.
            Shape shape = picData.Shape;
            //Write v:shape node in front of this node
            writer.WriteStartElement("v:shape");

            //Write the attribute of the v:shape node
            writer.WriteAttributeString("id", picData.Id);
            if (picData.SpId != null)
            {
                this.writer.WriteAttributeString("o:spid", picData.SpId);
            }

            // The shape type comes from the export wrapper. It is not fixed here because pictures
            // and OLE objects can reference different shape types.
            writer.WriteAttributeString("type", picData.ShapeType);

            //Write alt attribute
            string alternativeText = shape.AlternativeText;
            if (!string.IsNullOrEmpty(alternativeText))
            {
                writer.WriteAttributeString("alt", alternativeText);
            }

            //Write href attribute
            Hyperlink link = shape.Hyperlink;
            if (link != null)
            {
                writer.WriteAttributeString("href", link.Address);
            }
            //Write the style attribute of the v:shape node
            writer.WriteAttributeString("style", this.GetShapeStyleStr(shape, isInGroup));
            // o:preferrelative is written only in its "f" form. Omitting it leaves the value set
            // by the shape type.
            if (!shape.RelativeToOriginalPictureSize)
            {
                writer.WriteAttributeString("o:preferrelative", "f");
            }
            writer.WriteAttributeString("filled", shape.IsFilled ? "t" : "f");            
            writer.WriteAttributeString("fillcolor", this.GetFillColorStr(shape, 1));

            //Write stroked Attribute
            LineFormat line = shape.InnerFormat.Line;
            // Stroke details are written only for outlines with a fill. The weight is included
            // only when it was explicitly set.
            if (line.FillType != FillType.None)
            {
                writer.WriteAttributeString("stroked", "t");

                //Write stroke color
                writer.WriteAttributeString("strokecolor", this.GetStrokeColor(line.ForegroundColor));

                //Write stroke weight
                if(line.IsSet(LineProperType.Weight))
                {
                    writer.WriteAttributeString("strokeweight", OpenXMLUtil.CvtToString(line.Weight) + "pt");
                }
            }

            //Write insetmode Attribute
            writer.WriteAttributeString("o:insetmode", "auto");
            //Write v:fill node
            this.WriteShapeFillNode(shape);

            this.WriteStroke(shape);
            
            //Write v:imagedata node
            if (picData.VmlShapeImageDataRId != null)
            {
                writer.WriteStartElement("v:imagedata");

                //Write relation id
                writer.WriteAttributeString("o:relid", picData.VmlShapeImageDataRId);

                //Write title attribute
                writer.WriteAttributeString("o:title", "");

                double sCrop;

                //Write crop attributes
                sCrop = shape.FormatPicture.TopCrop;
                // Crop fractions are written in 1/65536 units with an "f" suffix. A top crop of
                // 0.25 becomes croptop="16384f", and zero crops are omitted.
                if (sCrop != 0.0)
                {
                    writer.WriteAttributeString("croptop", PalFormatter.IntToStr((int)(sCrop * 65536)) + "f");
                }

                sCrop = shape.FormatPicture.BottomCrop;
                if (sCrop != 0.0)
                {
                    writer.WriteAttributeString("cropbottom", PalFormatter.IntToStr((int)(sCrop * 65536)) + "f");
                }

                sCrop = shape.FormatPicture.LeftCrop;
                if (sCrop != 0.0)
                {
                    writer.WriteAttributeString("cropleft", PalFormatter.IntToStr((int)(sCrop * 65536)) + "f");
                }

                sCrop = shape.FormatPicture.RightCrop;
                if (sCrop != 0.0)
                {
                    writer.WriteAttributeString("cropright", PalFormatter.IntToStr((int)(sCrop * 65536)) + "f");
                }

                //Write gain attribute, Invert and convert the value of 'ContrastMills' to 'gain' value
                if (shape.FormatPicture.InnerContrast != 65536)
                {
                    // Contrast is already held in 1/65536 units, and 65536 is the value that is
                    // skipped. For example, an InnerContrast of 98304 is written as gain="98304f".
                    writer.WriteAttributeString("gain", PalFormatter.IntToStr(shape.FormatPicture.InnerContrast) + "f");
                }

                //Write blacklevel attribute
                sCrop = shape.FormatPicture.InnertBrightness;
                // Brightness and gamma are written with two decimals, and only when they differ
                // from 0 and 1.0 respectively.
                if( sCrop != 0.0 )
                {
                    writer.WriteAttributeString("blacklevel", PalFormatter.DoubleToStr(sCrop, 2));
                }

                //Write grayscale attribute
                if(shape.FormatPicture.IsGray)
                {
                    writer.WriteAttributeString("grayscale", "t");
                }

                //Write bialevel
                if(shape.FormatPicture.IsBiLevel)
                {
                    writer.WriteAttributeString("bilevel", "t");
                }

                //Write gamma
                if(shape.FormatPicture.Gamma!=1.0)
                {
                    writer.WriteAttributeString("gamma", PalFormatter.DoubleToStr(shape.FormatPicture.Gamma, 2));
                }

                writer.WriteEndElement();
            }

            // Only pictures can carry a signature line. OLE objects never reach
            // WriteSignatureline.
            if (shape.MsoDrawingType == MsoDrawingType.Picture)
            {
                Picture pic = (Picture)shape;

                //Write SignatureLine
                if (pic.m_SignatureLine != null)
                {
                    this.WriteSignatureline(writer, pic.m_SignatureLine);
                }
            }

            //Write the lock elemet
            if (shape.MsoDrawingType == MsoDrawingType.Picture 
                || shape.MsoDrawingType == MsoDrawingType.OleObject)
            {
                // The lock element is written only when the aspect ratio is unlocked, and then it
                // says aspectratio="f".
                if (!shape.GetLockedProperty(ShapeLockType.AspectRatio))
                {
                    writer.WriteStartElement("o:lock");
                    writer.WriteAttributeString("v:ext", "edit");

                    if (!shape.GetLockedProperty(ShapeLockType.AspectRatio))
                    {
                        writer.WriteAttributeString("aspectratio", "f");
                    }
                    writer.WriteEndElement();
                }
            }

            //Write client data node
            writer.WriteStartElement("x:ClientData");
            writer.WriteAttributeString("ObjectType", "Pict");

            // Grouped pictures take their position from the group, so placement and anchor are
            // written only for ungrouped shapes.
            if (!picData.Shape.IsInGroup)
            {
                #region Write Placement element
                if (shape.Placement0 == PlacementType.FreeFloating)
                    writer.WriteElementString("x:MoveWithCells", null);

                if (shape.Placement0 == PlacementType.FreeFloating ||
                    shape.Placement0 == PlacementType.Move)
                    writer.WriteElementString("x:SizeWithCells", null);
                #endregion

                //Write Anchor node
                writer.WriteElementString("x:Anchor", this.GetShapeAnchor(shape));
            }

            //Write macro name
            if (shape.m_obj.FtMacro != null)
            {
                string macroName = shape.MacroName;
                if (!string.IsNullOrEmpty(macroName))
                {
                    writer.WriteElementString("x:FmlaMacro", macroName);
                }
            }

            //Write range name of camera shape
            if (shape.m_CameraSourceRange != null)
            {
                writer.WriteElementString("x:FmlaPict", _expWorksheetData.ExpData.GetShapeFormula(shape, shape.m_CameraSourceRange));
            }

            //Write for OLE control
            if (shape.KeepActiveX != null)
            {
                // Shapes holding ActiveX data write their linked cell and input range as formulas.
                // Either one is skipped when GetShapeFormula returns null.
                string referValue = _expWorksheetData.ExpData.GetShapeFormula(shape, shape.ByteLinkedCell);
                if (referValue != null) writer.WriteElementString("x:FmlaLink", referValue);

                referValue = _expWorksheetData.ExpData.GetShapeFormula(shape, shape.m_inputRange);
                if (referValue != null) writer.WriteElementString("x:FmlaRange", referValue);
            }

            if (!shape.IsLocked)
            {
                writer.WriteElementString("x:Locked", "False");
            }

            // With an image relation the clipboard format is Pict. Without one the shape is
            // written as a DDE object.
            if (picData.VmlShapeImageDataRId != null)
            {
                writer.WriteElementString("x:CF", "Pict");
            }
            else
            {
                writer.WriteElementString("x:DDE", null);
            }

            if (shape.m_CameraSourceRange != null) writer.WriteElementString("x:Camera", null);

            if (shape.MsoDrawingType == MsoDrawingType.OleObject)
            {
                //Write attribute of OLE shape
                OleObject ole = (OleObject)shape;
                // OLE objects that size themselves automatically add x:AutoPict.
                if (ole.IsAutoSize)
                    writer.WriteElementString("x:AutoPict", null);
            }

            //Write close client data node tag.
            writer.WriteEndElement();

            //Write picture close of v:shape
            writer.WriteEndElement();  
        }

        /// <summary>
        /// Builds the comma-separated x:Anchor value. Chart shapes use their in-shape left, top,
        /// width and height with zero offsets. Other shapes use their location anchor, clamped by
        /// RebuildAnchor.
        /// </summary>
        private string GetShapeAnchor(Shape shape)
        {
            int dpi = UnitHelper.DPI;

            StringBuilder sb = new StringBuilder();

            // For a chart shape at left 10 and top 20 with width 100 and height 50, the result is
            // "10,0,20,0,110,0,70,0".
            if (shape.IsInChart)
            {
                //Left to start edge
                int left = shape.LeftInShape;
                sb.Append(PalFormatter.IntToStr(left));
                sb.Append(",0,");

                //Top to start edge
                int top = shape.TopInShape;
                sb.Append(PalFormatter.IntToStr(top));
                sb.Append(",0,");

                //Right to start edge
                sb.Append(PalFormatter.IntToStr(left + shape.WidthInShape));
                sb.Append(",0,");

                //Bottom to start edge
                sb.Append(PalFormatter.IntToStr(top + shape.HeightInShape));
                sb.Append(",0");
            }
            else
            {                
                // The anchor is modified in place by RebuildAnchor before formatting, so the
                // clamped columns and offsets are the ones written.
                int[] anchor = shape.GetLocationAnchor();
                
                RebuildAnchor(anchor, shape);

                //To write each node of the anchor
                sb.Append(OpenXMLUtil.CvtToString(anchor[0]));
    
                // The first entry is written as is. After it, odd positions are converted from
                // EMUs to pixels at UnitHelper.DPI and even positions are written unchanged. At 96
                // DPI, {2, 9525, 3, 0, 6, 19050, 8, 0} gives "2,1,3,0,6,2,8,0".
                for (int i = 1; i < anchor.Length; i++)
                {
                    sb.Append(',');
                    if (i % 2 == 1)
                    {
                        //The odd value is 'x' scale
                        //The 'x' scale of AnchorFrom and AnchorTo element
                        sb.Append(PalFormatter.IntToStr(UnitHelper.EMUsToPixels(anchor[i], dpi)));
                    }
                    else
                    {
                        //The 'y' scale of AnchorFrom and AnchorTo element
                        sb.Append(PalFormatter.IntToStr(anchor[i]));
                    }                    
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Limits the anchor columns to the last column of the sheet.
        /// </summary>
        /// <param name="anchor"></param>
        private void RebuildAnchor(int[] anchor, Shape shape )
        {
            // Entries 0 and 4 hold the start and end column, and entries 1 and 5 their offsets in
            // EMUs. Column 16383 is the last zero-based column of a 16384-column sheet.
            if (anchor[0] > 16383)
            {
                anchor[0] = 16383;
                // The offset is replaced with the pixel width that GetColumnsWidth reports for
                // column 16383 up to 16384, converted back to EMUs so GetShapeAnchor can turn it
                // into pixels again.
                int pixels =  ClientAnchorHelper.GetColumnsWidth(shape, 16383, 0, 16384, 0);
                anchor[1] = UnitHelper.PixelsToEMUs(pixels, (int)CellsHelper.DPI);
            }
            if (anchor[4] > 16383)
            {
                anchor[4] = 16383;
                int pixels = ClientAnchorHelper.GetColumnsWidth(shape, 16383, 0, 16384, 0);
                anchor[5] =  UnitHelper.PixelsToEMUs(pixels, (int)CellsHelper.DPI)  ;   
            }       
        }

        /// <summary>
        /// Convert the pixel value to point value according to the default DPI.
        /// </summary>
        /// <param name="px"></param>
        /// <returns></returns>
        private string ToExpPtFromPx(int px)
        {
            // Pixels are converted to points at UnitHelper.DPI and formatted with two decimals. At
            // 96 DPI, 100 px becomes "75".
            double dblPou = UnitHelper.PxToPt(px, UnitHelper.DPI);
            return PalFormatter.DoubleToStr(dblPou, 2);
        }

        /// <summary>
        /// Builds the CSS-like style attribute: absolute position, margins, size and z-index, then
        /// visibility and, for buttons, wrap style. Each call takes a z-index from GetShapeZIndex,
        /// so it must be called exactly once per written shape to keep indices in sequence.
        /// </summary>
        private string GetShapeStyleStr(Shape shape, bool isInGroup)
        {
            string str = null;

            // Chart shapes and ordinary shapes are both placed in points converted from pixels.
            // For example, at 96 DPI a 200 by 100 px shape at the corner gets width:150pt and
            // height:75pt.
            if (shape.IsInChart)
            {
                int leftToCorner = shape.LeftToCorner;
                int topToCorner = shape.TopToCorner;
                int width = shape.Width;
                int height = shape.Height;

                str = "position:absolute;"
                    + "margin-left:" + this.ToExpPtFromPx(leftToCorner) + "pt;"
                    + "margin-top:" + this.ToExpPtFromPx(topToCorner) + "pt;"
                    + "width:" + this.ToExpPtFromPx(width) + "pt;" + "height:" + this.ToExpPtFromPx(height) + "pt;"
                    + "z-index:" + PalFormatter.IntToStr(this.GetShapeZIndex(shape)) + ";";
            }
            else if (shape.IsInGroup & isInGroup)
            {
                // A child written inside a v:group uses its client anchor values without units, so
                // they are read in the coordsize space set by WriteGroup. DRight and DBottom fill
                // the width and height slots.
                ClientAnchor clientAnchor = shape.SpContainer.ClientAnchor;
                str = "position:absolute;"
                    + "margin-left:" + PalFormatter.DoubleToStr(clientAnchor.DLeft, 2) + ";"
                    + "margin-top:" + PalFormatter.DoubleToStr(clientAnchor.DTop, 2) + ";"
                    + "width:" + PalFormatter.DoubleToStr(clientAnchor.DRight, 2) + ";"
                    + "height:" + PalFormatter.DoubleToStr(clientAnchor.DBottom, 2) + ";"
                    + "z-index:" + PalFormatter.IntToStr(this.GetShapeZIndex(shape)) + ";";
            }
            else
            {                
                str = "position:absolute;"
                    + "margin-left:" + this.ToExpPtFromPx(shape.LeftToCorner) + "pt;"
                    + "margin-top:" + this.ToExpPtFromPx(shape.TopToCorner) + "pt;"
                    + "width:" + this.ToExpPtFromPx(shape.Width) + "pt;"
                    + "height:" + this.ToExpPtFromPx(shape.Height) + "pt;"
                    + "z-index:" + PalFormatter.IntToStr(this.GetShapeZIndex(shape)) + ";";
            }
            // Comments always get an explicit visibility taken from the comment's IsVisible. Other
            // shapes add visibility only when hidden.
            if (shape.MsoDrawingType == MsoDrawingType.Comment)
            {
                Comment comment = ((CommentShape)shape).Embedded;
                if (comment.IsVisible)
                    str += " visibility:visible;";
                else
                    str += " visibility:hidden;";
            }
            else
            {                
                if (shape.IsHidden)
                    str += " visibility:hidden;";
            }
            // The button wrap style is appended last and has no trailing semicolon.
            if (shape.MsoDrawingType == MsoDrawingType.Button)
            {
                str += "mso-wrap-style:tight";
            }
            return str;
        }

        /// <summary>
        /// Returns the kept z-index when there is one, and raises the counter past it. Otherwise it
        /// returns the counter and increments it. For example, with the counter at 2, a kept index
        /// of 5 returns 5 and sets the counter to 6, and the next new shape then gets 6.
        /// </summary>
        private int GetShapeZIndex(Shape shape)
        {
            if ((shape.OpenXMLKeepData != null) && !(shape.OpenXMLKeepData.VmlShape_ZIndex == -1))
            {
                if (_zIndex <= shape.OpenXMLKeepData.VmlShape_ZIndex)
                    _zIndex = shape.OpenXMLKeepData.VmlShape_ZIndex + 1;

                return shape.OpenXMLKeepData.VmlShape_ZIndex;
            }
            else return _zIndex++;
        }

        /// <summary>
        /// Writes the comment shape type: a 21600 by 21600 coordinate space, spt 202, a fixed path,
        /// mitre joins and a rect connect type. Its id is what comment shapes reference in their
        /// type attribute.
        /// </summary>
        private void WriteCommentShapeTypeNode()
        {
            writer.WriteStartElement("v:shapetype");

            //Write ID for the shape type node
            writer.WriteAttributeString("id", "\0t202");

            //Write attribute
            writer.WriteAttributeString("coordsize", "21600,21600");
            writer.WriteAttributeString("o:spt", "202");
            writer.WriteAttributeString("path", "m,l,21600r21600,l21600,xe");

            //Write v:stroke node
            writer.WriteStartElement("v:stroke");
            writer.WriteAttributeString("joinstyle", "miter");
            writer.WriteEndElement();

            //Write v:path node
            writer.WriteStartElement("v:path");
            writer.WriteAttributeString("gradientshapeok", "t");
            writer.WriteAttributeString("o:connecttype", "rect");
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the picture shape type (spt 75): preferrelative, unfilled and unstroked, with the
        /// formula chain its path refers to through @ references. It also locks the aspect ratio.
        /// </summary>
        private void WritePictShapeTypeNode()
        {
            writer.WriteStartElement("v:shapetype");
            //Write ID for the shape type node
            writer.WriteAttributeString("id", "\0t75");

            //Write attributes
            writer.WriteAttributeString("coordsize", "21600,21600");
            writer.WriteAttributeString("o:spt", "75");
            writer.WriteAttributeString("o:preferrelative", "t");
            writer.WriteAttributeString("path", "m@4@5l@4@11@9@11@9@5xe");
            writer.WriteAttributeString("filled", "f");
            writer.WriteAttributeString("stroked", "f");

            //Write v:stroke node
            writer.WriteStartElement("v:stroke");
            writer.WriteAttributeString("joinstyle", "miter");
            writer.WriteEndElement();

            //Write v:formulas element
            writer.WriteStartElement("v:formulas");

            //Write all the v:f nodes
            WritefElement("if lineDrawn pixelLineWidth 0");
            // In a VML formula list, @n refers to the result of the nth v:f before it, and the
            // path above uses @4, @5, @9 and @11. The order of these calls must therefore not
            // change.
            WritefElement("sum @0 1 0");
            WritefElement("sum 0 0 @1");
            WritefElement("prod @2 1 2");
            WritefElement("prod @3 21600 pixelWidth");
            WritefElement("prod @3 21600 pixelHeight");
            WritefElement("sum @0 0 1");
            WritefElement("prod @6 1 2");
            WritefElement("prod @7 21600 pixelWidth");
            WritefElement("sum @8 21600 0");
            WritefElement("prod @7 21600 pixelHeight");
            WritefElement("sum @10 21600 0");

            //Write end formulas element
            writer.WriteEndElement();

            //Write v:path and lock element
            writer.WriteRaw("<v:path o:extrusionok=\"f\" gradientshapeok=\"t\" o:connecttype=\"rect\"/>");
            writer.WriteRaw("<o:lock v:ext=\"edit\" aspectratio=\"t\"/>");

            //Write end shape type node.
            writer.WriteEndElement();
        }

        //Write Form Control Shape Type Node
        private void WriteFormControlShapeTypeNode()
        {
            // Writes the form-control shape type (spt 201). It switches off shadow, extrusion,
            // stroke and fill on the path and locks the shape type. Check boxes and radio buttons
            // switch some of these back on with their own v:path.
            writer.WriteStartElement("v:shapetype");
            //Write ID for the shape type node
            writer.WriteAttributeString("id", "\0t201");

            //Write attributes
            writer.WriteAttributeString("coordsize", "21600,21600");
            writer.WriteAttributeString("o:spt", "201");
            writer.WriteAttributeString("path", "m,l,21600r21600,l21600,xe");

            //Write v:stroke node
            writer.WriteStartElement("v:stroke");
            writer.WriteAttributeString("joinstyle", "miter");
            writer.WriteEndElement();

            //Write v:path node
            writer.WriteStartElement("v:path");
            writer.WriteAttributeString("shadowok", "f");
            writer.WriteAttributeString("o:extrusionok", "f");
            writer.WriteAttributeString("strokeok", "f");
            writer.WriteAttributeString("fillok", "f");
            writer.WriteAttributeString("o:connecttype", "rect");
            writer.WriteEndElement();

            //Write "o:lock" node
            writer.WriteStartElement("o:lock");
            writer.WriteAttributeString("v:ext", "edit");
            writer.WriteAttributeString("shapetype", "t");
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one v:f element with the given equation, used only to build the picture shape
        /// type's formula list.
        /// </summary>
        private void WritefElement(string eqn)
        {
            writer.WriteStartElement("v:f");
            writer.WriteAttributeString("eqn", eqn);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes an o:signatureline element for a picture. Optional attributes appear only when
        /// their value is set, while the id, provider id and issignatureline flag are always
        /// written.
        /// </summary>
        private void WriteSignatureline(XmlTextWriter writer, SignatureLine s)
        {
            writer.WriteStartElement("o:signatureline");
            if(s.AdditionalXml!=null)
            {
                writer.WriteAttributeString("addlxml", s.AdditionalXml);
            }
            if(s.AllowComments)
            {
                writer.WriteAttributeString("allowcomments", "t");
            }
            if(s.ExtensionHanldingType!=null)
            {
                writer.WriteAttributeString("v:ext", s.ExtensionHanldingType);
            }
            // The signature and provider GUIDs are written through OpenXMLUtil.GuidToString from
            // their byte arrays, not through Guid.ToString.
            writer.WriteAttributeString("id", OpenXMLUtil.GuidToString(s.InternalId.ToByteArray()));
            writer.WriteAttributeString("issignatureline", s.IsLine ? "t":"f");
            writer.WriteAttributeString("provid", OpenXMLUtil.GuidToString(s.InternalProviderId.ToByteArray()));
            if(s.Instructions!=null)
            {
                // Instructions set two attributes: a flag saying instructions exist, and the text
                // itself.
                writer.WriteAttributeString("signinginstructionsset", "t");
                writer.WriteAttributeString("o:signinginstructions", s.Instructions);
            }
            // The signed date is shown by default, so only the "f" form is written.
            if(!s.ShowSignedDate)
            {
                writer.WriteAttributeString("showsigndate", "f");
            }
            if(s.Signer!=null)
            {
                writer.WriteAttributeString("o:suggestedsigner", s.Signer);
            }
            if(s.Title!=null)
            {
                writer.WriteAttributeString("o:suggestedsigner2", s.Title);
            }
            if(s.Email!=null)
            {
                writer.WriteAttributeString("o:suggestedsigneremail", s.Email);
            }
            if(s.m_ProviderUrl!=null)
            {
                writer.WriteAttributeString("o:sigprovurl", s.m_ProviderUrl);
            }
            writer.WriteEndElement();
        }
    }
}
