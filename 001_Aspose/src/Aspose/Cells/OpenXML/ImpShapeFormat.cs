/*
 * Fills in-memory shape formatting from Office Open XML drawing markup, working through a
 * forward-only reader that is positioned on an element. Read dispatches each child of a
 * shape-properties element. Fills and the outline are parsed at once into FillFormat and
 * LineFormat. scene3d, sp3d, effectLst, effectDag and extLst are kept as raw outer-XML strings.
 * The scene3d, sp3d and effect-list strings are parsed later through ReadThreeDFormat and the
 * string overloads of ReadScene3d, ReadSp3d and ReadEffectLst, which open a reader on the stored
 * string, delegate to the reader overload and then null the string. The readers share one
 * convention: they are entered on an element's start tag and must leave the reader past that
 * element, so the caller's loop can go on to the next sibling.
 */
using System;
using System.IO;
using System.Collections;
using Aspose.Cells.Xml;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;

namespace Aspose.Cells.OpenXML
{
    using System;
    using System.Collections;
    using Aspose.Cells.Xml;
    using Aspose.Cells.Drawing;

    /// <summary>
    /// Static helpers only. The class has no fields, so all state travels through the reader
    /// argument and the target objects each method fills. Several methods come in pairs. The string
    /// forms open a reader and delegate to the reader forms. The Scene3D and ThreeDFormat forms
    /// walk the same child elements into different targets.
    /// </summary>
    class ImpShapeFormat
    {
        /// <summary>
        /// Nothing to initialise; the readers are called statically.
        /// </summary>
        internal ImpShapeFormat()
        {
        }

        /// <summary>
        /// Reads the children of a shape-properties element into shapeFormat. relMap maps
        /// relationship ids to DataRelationship objects and is consulted only for picture fills. An
        /// empty element is skipped and shapeFormat stays as it was. Children the loop does not
        /// know are skipped one by one, so their content never reaches the loop.
        /// </summary>
        internal static void Read(XmlTextReader rdr, ShapeFormat shapeFormat, Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }


            // Steps from the start tag into the content. The loop then visits one child element
            // per pass until MoveToNextElement reports none left. Each branch must consume its
            // element, or the next pass would see the same node again.
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                // All fill elements target shapeFormat.Fill. noFill and solidFill switch FillType
                // even when empty, while pattFill, gradFill and blipFill do so only when they have
                // content, so the last of these to act decides the fill kind.
                if (rdr.LocalName == "noFill")
                {
                    ImpShapeFormat.ReadNoFill(rdr, shapeFormat.Fill);
                }
                else if (rdr.LocalName == "solidFill")
                {
                    ImpShapeFormat.ReadSolidFill(rdr, shapeFormat.Fill);
                }
                else if (rdr.LocalName == "pattFill")
                {
                    ImpShapeFormat.ReadPattFill(rdr, shapeFormat.Fill);
                }
                else if (rdr.LocalName == "gradFill")
                {
                    ImpShapeFormat.ReadGradFill(rdr, shapeFormat.Fill);
                }
                else if (rdr.LocalName == "blipFill")
                {
                    ImpShapeFormat.ReadBlipFill(rdr, shapeFormat.Fill, relMap);
                }
                else if (rdr.LocalName == "ln")
                {
                    // The outline goes to shapeFormat.Line. Its attributes and its own fill, dash,
                    // join and arrowhead children are handled by ReadLn.
                    ImpShapeFormat.ReadLn(rdr, shapeFormat.Line);
                }
                else if (rdr.LocalName == "scene3d")
                {
                    // 3-D markup is not parsed here. It is kept as a string on the ThreeDFormat
                    // returned by GetReadThreeDFormat, and ReadThreeDFormat later parses it and
                    // sets it back to null.
                    shapeFormat.GetReadThreeDFormat().m_Scene3DXml = rdr.ReadOuterXml();
                }
                else if (rdr.LocalName == "sp3d")
                {
                    shapeFormat.GetReadThreeDFormat().m_Sp3DXml = rdr.ReadOuterXml();
                }
                else if (rdr.LocalName == "effectLst")
                {
                    // The effect list is likewise kept raw in EffectContainer.m_Xml. The string
                    // overload of ReadEffectLst parses that field and nulls it.
                    shapeFormat.EffectContainer.m_Xml = rdr.ReadOuterXml();
                }
                else if (rdr.LocalName == "effectDag")
                {
                    // effectDag markup is stored unparsed on the shape format by ReadEffectDag.
                    ImpShapeFormat.ReadEffectDag(rdr, shapeFormat);
                }
                else if (rdr.LocalName == "extLst")
                {
                    // The extension list is stored as raw markup in _extLst; nothing in this
                    // method looks inside it.
                    shapeFormat._extLst = rdr.ReadOuterXml();
                }
                else
                {
                    // Unsupported children, for example a custom geometry, are dropped whole so
                    // the loop can continue with the next sibling.
                    rdr.Skip();
                }
            }
        }


        /// <summary>
        /// Marks the fill as none and skips the element, which carries nothing else to read. Colour
        /// settings already held by fillFormat are not touched.
        /// </summary>
        internal static void ReadNoFill(XmlTextReader rdr, FillFormat fillFormat)
        {
            fillFormat.FillType = FillType.None;
            rdr.Skip();
        }

        /// <summary>
        /// FillType becomes Solid before the emptiness test, so an empty solidFill still switches
        /// the fill to solid but keeps whatever colour SolidFill already held.
        /// </summary>
        internal static void ReadSolidFill(XmlTextReader rdr, FillFormat fillFormat)
        {
            fillFormat.FillType = FillType.Solid;
            SolidFill solidFill = fillFormat.SolidFill;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            // No Skip follows, so moving the reader past the solidFill element is left to
            // ImpColor.ReadColor.
            solidFill.InternalColor = ImpColor.ReadColor(rdr);
        }

        /// <summary>
        /// Returns the colour inside a solid-fill element without touching any FillFormat. It
        /// returns null for an empty element, so a caller can tell that no colour was given.
        /// </summary>
        internal static InternalColor ReadSolidFillcolor(XmlTextReader rdr)
        {
            InternalColor tmpValue;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                tmpValue = null;
            }
            else
                tmpValue = ImpColor.ReadColor(rdr);
            return tmpValue;
        }

        /// <summary>
        /// Unlike ReadSolidFill, an empty pattFill returns before FillType is set, so the fill kind
        /// stays what it was.
        /// </summary>
        internal static void ReadPattFill(XmlTextReader rdr, FillFormat fillFormat)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            fillFormat.FillType = FillType.Pattern;
            PatternFill patternFill = fillFormat.PatternFill;

            // The preset name maps through ChartFillPatternFromString, where any name without a
            // case gives SolidDiamond. A missing prst keeps the current Pattern.
            String patternStr = rdr.GetAttribute("prst", null);
            if (patternStr != null)
            {
                patternFill.Pattern = OpenXMLUtil.ChartFillPatternFromString(patternStr);
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                // fgClr and bgClr set the foreground and background colours. An empty colour
                // element is skipped and the earlier colour stays.
                if (rdr.LocalName == "fgClr")
                {
                    if (!rdr.IsEmptyElement)
                    {
                        patternFill.ForeInternalColor = ImpColor.ReadColor(rdr);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
                else if (rdr.LocalName == "bgClr")
                {
                    if (!rdr.IsEmptyElement)
                    {
                        patternFill.BackInternalColor = ImpColor.ReadColor(rdr);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// An empty gradFill leaves FillType unchanged. Otherwise the fill becomes Gradient before
        /// any child is read, so it stays Gradient even if gsLst is missing.
        /// </summary>
        internal static void ReadGradFill(XmlTextReader rdr, FillFormat fillFormat)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            fillFormat.FillType = FillType.Gradient;
            GradientFill gradientFill = fillFormat.GradientFill;
            // The current RotWithShape is passed as the fallback, so an absent rotWithShape
            // attribute keeps the existing value.
            gradientFill.RotWithShape = rdr.GetAttributeBooleanValue("rotWithShape", null, gradientFill.RotWithShape);

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "gsLst")
                {
                    ImpShapeFormat.ReadGradStopList(rdr, gradientFill);
                }
                else if (rdr.LocalName == "lin")
                {
                    // lin and path each store a new focus object in m_focus. If both appear, the
                    // object from the later element is the one that stays. ang and scaled use the
                    // current Angle and Scaled of Linear as fallbacks.
                    gradientFill.m_focus = new GradientFillLine();
                    GradientFillLine gFillLine = gradientFill.Linear;
                    gFillLine.Angle = rdr.GetAttributeIntValue("ang", null, gFillLine.Angle);
                    gFillLine.Scaled = rdr.GetAttributeBooleanValue("scaled", null, gFillLine.Scaled);
                    rdr.Skip();
                }
                else if (rdr.LocalName == "path")
                {
                    // The path focus is read by ReadGradientFillPath, which also reads the nested
                    // fillToRect.
                    gradientFill.m_focus = new GradientFillPath();
                    ImpShapeFormat.ReadGradientFillPath(rdr, gradientFill);
                }
                else if (rdr.LocalName == "tileRect")
                {
                    // tileRect offsets go to TilePath through ReadTileRect, the same reader used
                    // for fillToRect.
                    ImpShapeFormat.ReadTileRect(rdr, gradientFill.TilePath);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// The path attribute maps through PathShadeTypeFromString, where unknown names give Shape.
        /// fillToRect offsets are written into the same GradientFillPath object that holds Path.
        /// </summary>
        static void ReadGradientFillPath(XmlTextReader rdr, GradientFill gFill)
        {
            GradientFillPath fillPath = gFill.Path;

            String path = rdr.GetAttribute("path", null);
            if (path != null)
            {
                fillPath.Path = OpenXMLUtil.PathShadeTypeFromString(path);
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "fillToRect")
                {
                    ImpShapeFormat.ReadTileRect(rdr, fillPath);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Reads the l, t, r and b attributes as integers, each with its current value as the
        /// fallback, so an edge the element omits keeps its earlier value. Children of the element
        /// are not read.
        /// </summary>
        private static void ReadTileRect(XmlTextReader rdr, GradientFillPath fPath)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "l":
                            fPath.Left = rdr.GetIntValue(fPath.Left);
                            break;
                        case "t":
                            fPath.Top = rdr.GetIntValue(fPath.Top);
                            break;
                        case "r":
                            fPath.Right = rdr.GetIntValue(fPath.Right);
                            break;
                        case "b":
                            fPath.Bottom = rdr.GetIntValue(fPath.Bottom);
                            break;
                    }

                }
                // Returns the reader from the last attribute to the element itself, so the
                // following Skip acts on the whole element.
                rdr.MoveToElement();
            }
            rdr.Skip();
        }

        /// <summary>
        /// Adds one GradientStop per gs child through GradientStops.Add, in document order. Other
        /// children and an empty gsLst add nothing.
        /// </summary>
        private static void ReadGradStopList(XmlTextReader rdr, GradientFill gFill)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "gs")
                {
                    // The stop is built with the collection it will join, then appended after its
                    // position and colour are set.
                    GradientStop gStop = new GradientStop(gFill.GradientStops);

                    String position = rdr.GetAttribute("pos", null);
                    if (position != null)
                    {
                        // pos is converted to 100000ths and divided by 1000. For example, "50000"
                        // gives 50000 / 1000 = 50, and "25%" gives 25000 / 1000 = 25. Without pos
                        // the stop keeps the Position its constructor gave it.
                        gStop.Position = OpenXMLUtil.ParsePercentageTo100000ths(position) / 1000;
                    }

                    // The colour is read from the gs element itself; no Skip follows, so leaving
                    // the gs element is up to ImpColor.ReadColor.
                    gStop.InternalColor = ImpColor.ReadColor(rdr);
                    gFill.GradientStops.Add(gStop);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// An empty blipFill leaves the fill kind alone. Otherwise the fill becomes Texture before
        /// any child is read, so it stays Texture even when no blip links an image.
        /// </summary>
        internal static void ReadBlipFill(
            XmlTextReader rdr,
            FillFormat fillFormat,
            Hashtable relMap)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            fillFormat.FillType = FillType.Texture;
            TextureFill textureFill = fillFormat.TextureFill;
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "blip")
                {
                    ImpShapeFormat.ReadBlipFillBlip(rdr, textureFill, relMap);
                }
                else if (rdr.LocalName == "stretch")
                {
                    ImpShapeFormat.ReadBlipFillStretch(rdr, textureFill);
                }
                else if (rdr.LocalName == "tile")
                {
                    ImpShapeFormat.ReadBlipFillTile(rdr, textureFill);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// A new TilePicOption replaces any earlier one before the attributes are read, so a tile
        /// element with no attributes still resets the tile options. Every numeric attribute uses 0
        /// as its fallback.
        /// </summary>
        private static void ReadBlipFillTile(XmlTextReader rdr, TextureFill tFill)
        {
            tFill.TilePicOption = new TilePicOption();
            if (rdr.HasAttributes)
            {
                TilePicOption tileOption = tFill.TilePicOption;
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "tx")
                    {
                        tileOption.OffsetX = rdr.GetDoubleValue(0);

                    }
                    else if (rdr.LocalName == "ty")
                    {
                        tileOption.OffsetY = rdr.GetDoubleValue(0);
                    }
                    else if (rdr.LocalName == "sx")
                    {
                        // sx and sy are divided by 1000 while tx and ty are stored as read. For
                        // example, sx="100000" gives ScaleX 100.
                        tileOption.ScaleX = (double)rdr.GetDoubleValue(0) / 1000;
                    }
                    else if (rdr.LocalName == "sy")
                    {
                        tileOption.ScaleY = (double)rdr.GetDoubleValue(0) / 1000;
                    }
                    else if (rdr.LocalName == "flip")
                    {
                        // flip and algn go through MirrorTypeFromString and
                        // RectAlignmentTypeFromString, whose unknown values give None and Mixed.
                        tileOption.MirrorType = OpenXMLUtil.MirrorTypeFromString(rdr.Value0);
                    }
                    else if (rdr.LocalName == "algn")
                    {
                        tileOption.AlignmentType = OpenXMLUtil.RectAlignmentTypeFromString(rdr.Value0);
                    }
                }
                rdr.MoveToElement();
            }
            rdr.Skip();
        }

        /// <summary>
        /// The picture is found by the relationship id in the embed attribute of the relationships
        /// namespace. A blip without that attribute, or one with no children, is skipped before the
        /// lookup, so RefImageIndex is not set for it.
        /// </summary>
        private static void ReadBlipFillBlip(
            XmlTextReader rdr,
            TextureFill tFill,
            Hashtable relMap)
        {
            String attributeValue = rdr.GetAttribute("embed", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            if (attributeValue == null || rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            // relMap maps the id to a DataRelationship, and GetRefImageIndex(true) supplies the
            // image index kept on the texture fill.
            DataRelationship dataRel = (DataRelationship)relMap[attributeValue];
            tFill.RefImageIndex = dataRel.GetRefImageIndex(true);
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "alphaModFix")
                {
                    // The amt attribute goes into ReadAlhpa, with the current value as fallback.
                    // Other blip children are skipped.
                    tFill.ReadAlhpa = rdr.GetAttributeIntValue("amt", null, tFill.ReadAlhpa);
                    rdr.Skip();
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// A fresh PicFormatOption is assigned before the emptiness test, so even an empty stretch
        /// element resets the stretch options.
        /// </summary>
        private static void ReadBlipFillStretch(XmlTextReader rdr, TextureFill tFill)
        {
            tFill.PicFormatOption = new PicFormatOption();
            PicFormatOption picOption = tFill.PicFormatOption;

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "fillRect")
                {
                    if (rdr.HasAttributes)
                    {
                        while (rdr.MoveToNextAttribute())
                        {
                            switch (rdr.LocalName)
                            {
                                case "l":
                                    // The cast turns the current value into the int fallback
                                    // GetIntValue takes, so an edge missing from fillRect keeps
                                    // its value, truncated to a whole number.
                                    picOption.Left = rdr.GetIntValue((int)picOption.Left);
                                    break;
                                case "t":
                                    picOption.Top = rdr.GetIntValue((int)picOption.Top);
                                    break;
                                case "r":
                                    picOption.Right = rdr.GetIntValue((int)picOption.Right);
                                    break;
                                case "b":
                                    picOption.Bottom = rdr.GetIntValue((int)picOption.Bottom);
                                    break;
                            }
                            
                        }
                        rdr.MoveToElement();
                    }
                    rdr.Skip();
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Reads the outline's attributes, then its children. The reader returns to the element
        /// with MoveToElement before the emptiness test and the child loop, which both work on the
        /// element and not on an attribute.
        /// </summary>
        internal static void ReadLn(XmlTextReader rdr, LineFormat outline)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "w")
                    {
                        // w sets WeightEmu with fallback 0. cap, cmpd and algn go through
                        // OpenXMLEnumUtil, where unknown strings give Flat, Single and Center.
                        outline.WeightEmu = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "cap")
                    {
                        outline.CapType = OpenXMLEnumUtil.LineCapTypeFromString(rdr.Value0);
                    }
                    else if (rdr.LocalName == "cmpd")
                    {
                        outline.CompoundType = OpenXMLEnumUtil.MsoLineStyleFromString(rdr.Value0);
                    }
                    else if (rdr.LocalName == "algn")
                    {
                        outline.AlignmentType = OpenXMLEnumUtil.PenAlignmentFromString(rdr.Value0);
                    }
                }
                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                // The line's own fill uses the same readers as shape fills, with outline passed as
                // their FillFormat argument.
                if (rdr.LocalName == "noFill")
                {
                    ReadNoFill(rdr, outline);
                }
                else if (rdr.LocalName == "solidFill")
                {
                    ReadSolidFill(rdr, outline);
                }
                else if (rdr.LocalName == "gradFill")
                {
                    ReadGradFill(rdr, outline);
                }
                else if (rdr.LocalName == "pattFill")
                {
                    ReadPattFill(rdr, outline);
                }
                else if (rdr.LocalName == "prstDash")
                {
                    // CapType has already been set from the cap attribute at this point, which
                    // matters for sysDot. With cap="sq" it becomes SquareDot, otherwise RoundDot.
                    // A prstDash without val changes nothing.
                    String value0 = ReadAttrValAndSkip(rdr);
                    if (value0 != null)
                    {
                        outline.DashStyle = OpenXMLEnumUtil.MsoLineDashStyleFromString(value0, outline.CapType);
                    }
                }
                else if (rdr.LocalName == "miter")
                {
                    // miter, round and bevel each overwrite JoinType, so when several appear the
                    // last one read stays.
                    outline.JoinType = LineJoinType.Miter;
                    rdr.Skip();
                }
                else if (rdr.LocalName == "round")
                {
                    outline.JoinType = LineJoinType.Round;
                    rdr.Skip();
                }
                else if (rdr.LocalName == "bevel")
                {
                    outline.JoinType = LineJoinType.Bevel;
                    rdr.Skip();
                }
                else if (rdr.LocalName == "headEnd")
                {
                    // headEnd fills the Begin arrowhead properties and tailEnd the End ones,
                    // through the same reader with a flag.
                    ReadLineEnd(rdr, outline, true);
                }
                else if (rdr.LocalName == "tailEnd")
                {
                    ReadLineEnd(rdr, outline, false);
                }
                else if (rdr.LocalName == "custDash")
                {
                    // DashStyle becomes Custom before the stops are read, so even an empty
                    // custDash sets it.
                    outline.DashStyle = MsoLineDashStyle.Custom;
                    ReadCustDash(rdr, outline);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Each ds child adds one dash and space pair. Other children are ignored.
        /// </summary>
        private static void ReadCustDash(XmlTextReader rdr, LineFormat line)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "ds")
                {
                    // A missing d or sp counts as 0 and is still passed on to
                    // AddInPositivePercentage.
                    int dashVal = rdr.GetAttributeIntValue("d", null, 0);
                    int spaceVal = rdr.GetAttributeIntValue("sp", null, 0);
                    line.DashStops.AddInPositivePercentage(dashVal, spaceVal);
                }

                // The single Skip after the if moves past ds and any other child alike.
                rdr.Skip();
            }
        }

        /// <summary>
        /// headFlag picks the Begin arrowhead properties when true and the End ones when false.
        /// Unknown len, type and w strings map to Short, None and Narrow. An attribute the element
        /// omits leaves the matching property unchanged.
        /// </summary>
        static void ReadLineEnd(XmlTextReader rdr, LineFormat line, Boolean headFlag)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "len")
                    {
                        if (headFlag)
                        {
                            line.BeginArrowheadLength = OpenXMLEnumUtil.MsoArrowheadLengthFromString(rdr.Value0);
                        }
                        else
                        {
                            line.EndArrowheadLength = OpenXMLEnumUtil.MsoArrowheadLengthFromString(rdr.Value0);
                        }
                    }
                    else if (rdr.LocalName == "type")
                    {
                        if (headFlag)
                        {
                            line.BeginArrowheadStyle = OpenXMLEnumUtil.MsoArrowheadStyleFromString(rdr.Value0);
                        }
                        else
                        {
                            line.EndArrowheadStyle = OpenXMLEnumUtil.MsoArrowheadStyleFromString(rdr.Value0);
                        }
                    }
                    else if (rdr.LocalName == "w")
                    {
                        if (headFlag)
                        {
                            line.BeginArrowheadWidth = OpenXMLEnumUtil.MsoArrowheadWidthFromString(rdr.Value0);
                        }
                        else
                        {
                            line.EndArrowheadWidth = OpenXMLEnumUtil.MsoArrowheadWidthFromString(rdr.Value0);
                        }
                    }
                }
                rdr.MoveToElement();
            }
            rdr.Skip();
        }


        /// <summary>
        /// Parses the markup stored in scene3D.m_Xml. A new reader is opened on that string, Read
        /// moves it onto the root element, the reader overload fills scene3D, and m_Xml is then set
        /// to null.
        /// </summary>
        internal static void ReadScene3d(String xml, Scene3D scene3D)
        {
            XmlTextReader rdr = PalXmlStreamUtil.CreateXmlReader(scene3D.m_Xml, false);
            rdr.WhitespaceHandling = WhitespaceHandling.None;
            rdr.Read();

            ReadScene3d(rdr, scene3D);

            scene3D.m_Xml = null;
        }

        /// <summary>
        /// Walks the backdrop, camera and lightRig children of a scene3d element into a Scene3D. An
        /// empty element leaves it unchanged.
        /// </summary>
        internal static void ReadScene3d(XmlTextReader rdr, Scene3D scene3D)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "backdrop")
                {
                    ReadBackdrop(rdr, scene3D.BackdropPlane);
                }
                else if (rdr.LocalName == "camera")
                {
                    ReadCamera(rdr, scene3D.SceneCamera);
                }
                else if (rdr.LocalName == "lightRig")
                {
                    ReadLightRig(rdr, scene3D.LightRig);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Same walk as the Scene3D overload, but into the backdrop, camera and light rig held by a
        /// ThreeDFormat; ReadThreeDFormat calls this one.
        /// </summary>
        internal static void ReadScene3d(XmlTextReader rdr, ThreeDFormat scene3D)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "backdrop")
                {
                    ReadBackdrop(rdr, scene3D.BackdropPlane);
                }
                else if (rdr.LocalName == "camera")
                {
                    ReadCamera(rdr, scene3D.SceneCamera);
                }
                else if (rdr.LocalName == "lightRig")
                {
                    ReadLightRig(rdr, scene3D.LightRig);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// anchor, norm and up each fill one NormalVector of the backdrop. An empty backdrop
        /// changes none of them.
        /// </summary>
        private static void ReadBackdrop(XmlTextReader rdr, BackdropPlane backdrop)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "anchor")
                {
                    ReadNormalVector(rdr, backdrop._AnchorPoint);
                }
                else if (rdr.LocalName == "norm")
                {
                    ReadNormalVector(rdr, backdrop._Normal);
                }
                else if (rdr.LocalName == "up")
                {
                    ReadNormalVector(rdr, backdrop._UpVector);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Each of dx, dy and dz present on the element is read with GetIntValue and fallback 0. A
        /// component whose attribute is absent is left as it was.
        /// </summary>
        static void ReadNormalVector(XmlTextReader rdr, NormalVector vector)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "dx")
                    {
                        vector._X = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "dy")
                    {
                        vector._Y = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "dz")
                    {
                        vector._Z = rdr.GetIntValue(0);
                    }
                }
                rdr.MoveToElement();
            }
            rdr.Skip();
        }

        /// <summary>
        /// Reads camera attributes, then the optional rot child. fov sets ViewAngleField and zoom
        /// sets Zoom, both with fallback 0.
        /// </summary>
        private static void ReadCamera(XmlTextReader rdr, SceneCamera camera)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "fov")
                    {
                        camera.ViewAngleField = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "prst")
                    {
                        // Preset names without a case, orthographicFront among them, give
                        // OrthographicFront.
                        camera.PresetCameraType = OpenXMLUtil.PresetCameraTypeFromString(rdr.Value0);
                    }
                    else if (rdr.LocalName == "zoom")
                    {
                        camera.Zoom = rdr.GetIntValue(0);
                    }
                }
                rdr.MoveToElement();
            }

            // Checked only after MoveToElement, so the test sees the camera element and not its
            // last attribute.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "rot")
                {
                    ReadRot(rdr, camera);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Reads lat, lon and rev into the camera's rotation, each with fallback 0. Absent
        /// attributes keep their values.
        /// </summary>
        private static void ReadRot(XmlTextReader rdr, SceneCamera camera)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "lat")
                    {
                        camera.Latitude = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "lon")
                    {
                        camera.Longitude = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "rev")
                    {
                        camera.Revolution = rdr.GetIntValue(0);
                    }
                }
                rdr.MoveToElement();
            }
            rdr.Skip();
        }

        /// <summary>
        /// Same attributes as the camera overload, written to the light rig's rotation instead.
        /// </summary>
        private static void ReadRot(XmlTextReader rdr, LightRig lightRig)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "lat")
                    {
                        lightRig.Latitude = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "lon")
                    {
                        lightRig.Longitude = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "rev")
                    {
                        lightRig.Revolution = rdr.GetIntValue(0);
                    }
                }
                rdr.MoveToElement();
            }
            rdr.Skip();
        }

        /// <summary>
        /// Reads the light rig's type and direction, then its optional rot child.
        /// </summary>
        private static void ReadLightRig(XmlTextReader rdr, LightRig lightRig)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "rig")
                    {
                        // Unknown rig names give ThreePoints and unknown directions give Top.
                        lightRig.LightRigType = OpenXMLUtil.LightRigTypeFromString(rdr.Value0);
                    }
                    else if (rdr.LocalName == "dir")
                    {
                        lightRig.LightRigDirectionType = OpenXMLUtil.LightRigDirectionTypeFromString(rdr.Value0);
                    }
                }
                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "rot")
                {
                    ReadRot(rdr, lightRig);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Parses the two strings that Read stored on threeDFormat, sp3d first and then scene3d. A
        /// ThreeDFormat on which neither was stored is left untouched.
        /// </summary>
        internal static void ReadThreeDFormat(ThreeDFormat threeDFormat)
        {
            // Each string is parsed only when non-null and nulled afterwards, so calling this
            // again does nothing more.
            if (threeDFormat.m_Sp3DXml != null)
            {
                XmlTextReader sp3dRdr = PalXmlStreamUtil.CreateXmlReader(threeDFormat.m_Sp3DXml, false);
                sp3dRdr.WhitespaceHandling = WhitespaceHandling.None;
                sp3dRdr.Read();
                ImpShapeFormat.ReadSp3d(sp3dRdr, threeDFormat);
                threeDFormat.m_Sp3DXml = null;
            }
            if (threeDFormat.m_Scene3DXml != null)
            {
                XmlTextReader sc3ddRdr = PalXmlStreamUtil.CreateXmlReader(threeDFormat.m_Scene3DXml, false);
                sc3ddRdr.WhitespaceHandling = WhitespaceHandling.None;
                sc3ddRdr.Read();
                ImpShapeFormat.ReadScene3d(sc3ddRdr, threeDFormat);
                threeDFormat.m_Scene3DXml = null;
            }
        }

        /// <summary>
        /// Parses the markup stored in sp3d.m_Xml through the reader overload, then sets m_Xml to
        /// null.
        /// </summary>
        internal static void ReadSp3d(String xml, Sp3D sp3d)
        {
            XmlTextReader rdr = PalXmlStreamUtil.CreateXmlReader(sp3d.m_Xml, false);
            rdr.WhitespaceHandling = WhitespaceHandling.None;
            rdr.Read();

            ReadSp3d(rdr, sp3d);

            sp3d.m_Xml = null;
        }

        /// <summary>
        /// Attributes go into the Sp3D fields with fallback 0 for the numbers. Children supply the
        /// two bevels and the extrusion and contour colours.
        /// </summary>
        internal static void ReadSp3d(XmlTextReader rdr, Sp3D sp3d)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "z")
                    {
                        sp3d._ShapeDepth = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "extrusionH")
                    {
                        sp3d._ExtrusionHeight = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "contourW")
                    {
                        sp3d._ContourWidth = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "prstMaterial")
                    {
                        // Unknown material names give WarmMatte.
                        sp3d.PresetMaterialType = OpenXMLUtil.PresetMaterialTypeFromString(rdr.Value0);
                    }
                }
                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "bevelT")
                {
                    // bevelT and bevelB each reset their Bevel to its defaults before reading,
                    // through the Bevel overload of ReadBevel.
                    ReadBevel(rdr, sp3d.TopBevel);
                }
                else if (rdr.LocalName == "bevelB")
                {
                    ReadBevel(rdr, sp3d.BottomBevel);
                }
                else if (rdr.LocalName == "extrusionClr")
                {
                    sp3d._ExtrusionColor = ImpColor.ReadColor(rdr);
                }
                else if (rdr.LocalName == "contourClr")
                {
                    sp3d._ContourColor = ImpColor.ReadColor(rdr);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Same layout as the Sp3D overload, but it writes the flat ThreeDFormat properties, and
        /// the bevels go through the overload that takes a bottom flag.
        /// </summary>
        internal static void ReadSp3d(XmlTextReader rdr, ThreeDFormat threeDFormat)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "z")
                    {
                        threeDFormat._Z = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "extrusionH")
                    {
                        threeDFormat._ExtrusionHeight = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "contourW")
                    {
                        threeDFormat._ContourWidth = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "prstMaterial")
                    {
                        threeDFormat.m_PresetMaterialType = OpenXMLUtil.PresetMaterialTypeFromString(rdr.Value0);
                    }
                }
                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "bevelT")
                {
                    // false selects the top bevel properties and true, for bevelB, the bottom
                    // ones.
                    ReadBevel(rdr, threeDFormat, false);
                }
                else if (rdr.LocalName == "bevelB")
                {
                    ReadBevel(rdr, threeDFormat, true);
                }
                else if (rdr.LocalName == "extrusionClr")
                {
                    threeDFormat._ExtrusionColor = ImpColor.ReadColor(rdr);
                }
                else if (rdr.LocalName == "contourClr")
                {
                    threeDFormat._ContourColor = ImpColor.ReadColor(rdr);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Reads a bevel into ThreeDFormat's top or bottom properties, chosen by bottom. Values are
        /// gathered in locals and written only after the element is skipped.
        /// </summary>
        static void ReadBevel(XmlTextReader rdr, ThreeDFormat threeDFormat, Boolean bottom)
        {
            // -1 marks a width or height that was not given, and such a dimension keeps its old
            // value. A w or h that reads as -1 is treated the same way.
            int rdPropW = -1;
            int rdPropH = -1;
            BevelType rdPropType = BevelType.Circle;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "w")
                    {
                        rdPropW = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "h")
                    {
                        rdPropH = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "prst")
                    {
                        rdPropType = OpenXMLUtil.BevelPresetTypeFromString(rdr.Value0);
                    }
                }
                rdr.MoveToElement();
            }
            // The type is always written, Circle when prst is missing. For example, <bevelB
            // prst="angle"/> sets BevelBType to Angle and keeps BevelBWidth and BevelBHeight.
            rdr.Skip();

            if (bottom)
            {
                threeDFormat.BevelBType = rdPropType;
                if (rdPropW != -1)
                {
                    threeDFormat.BevelBWidth = rdPropW;
                }
                if (rdPropH != -1)
                {
                    threeDFormat.BevelBHeight = rdPropH;
                }
            }
            else
            {
                threeDFormat.BevelTType = rdPropType;
                if (rdPropW != -1)
                {
                    threeDFormat.BevelTWidth = rdPropW;
                }
                if (rdPropH != -1)
                {
                    threeDFormat.BevelTHeight = rdPropH;
                }
            }
        }

        /// <summary>
        /// Unlike the ThreeDFormat overload, this one first resets the bevel, so attributes the
        /// element omits take the reset values rather than earlier ones.
        /// </summary>
        static void ReadBevel(XmlTextReader rdr, Bevel bevel)
        {
            // For example, <bevelT w="12700"/> ends with width 12700, height 76200 and type
            // Circle.
            bevel._Width = 76200;
            bevel._Height = 76200;
            bevel.m_Type = BevelType.Circle;

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "w")
                    {
                        bevel._Width = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "h")
                    {
                        bevel._Height = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "prst")
                    {
                        bevel.m_Type = OpenXMLUtil.BevelPresetTypeFromString(rdr.Value0);
                    }
                }
                rdr.MoveToElement();
            }
            rdr.Skip();
        }

        /// <summary>
        /// Keeps the element's outer XML on shapeFormat._EffectDag without parsing it.
        /// </summary>
        internal static void ReadEffectDag(XmlTextReader rdr, ShapeFormat shapeFormat)
        {
            shapeFormat._EffectDag = rdr.ReadOuterXml();
        }

        /// <summary>
        /// Parses the markup stored in effectLst.m_Xml through the reader overload, then sets m_Xml
        /// to null.
        /// </summary>
        internal static void ReadEffectLst(String xml, EffectContainer effectLst)
        {
            XmlTextReader rdr = PalXmlStreamUtil.CreateXmlReader(effectLst.m_Xml, false);
            rdr.WhitespaceHandling = WhitespaceHandling.None;
            rdr.Read();

            ReadEffectLst(rdr, effectLst);

            effectLst.m_Xml = null;
        }

        /// <summary>
        /// Each known child fills its own effect object on the container. An empty effect list
        /// changes nothing.
        /// </summary>
        internal static void ReadEffectLst(XmlTextReader rdr, EffectContainer effectLst)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "blur")
                {
                    ReadBlurEffect(rdr, effectLst.BlurEffect);
                }
                else if (rdr.LocalName == "glow")
                {
                    ReadGlowEffect(rdr, effectLst.GlowEffect);
                }
                else if (rdr.LocalName == "innerShdw")
                {
                    // innerShdw, outerShdw and prstShdw each set ShadowEffect.Type before reading.
                    // With more than one shadow element, the last one sets the type, while earlier
                    // ones keep their parsed values in their own objects.
                    effectLst.ShadowEffect.Type = ShadowEffectType.InnerShadow;
                    ReadInnerShadow(rdr, effectLst.ShadowEffect.InnerShadowEffect);
                }
                else if (rdr.LocalName == "outerShdw")
                {
                    effectLst.ShadowEffect.Type = ShadowEffectType.OuterShadow;
                    ReadOuterShadow(rdr, effectLst.ShadowEffect.OuterShadowEffect);
                }
                else if (rdr.LocalName == "prstShdw")
                {
                    effectLst.ShadowEffect.Type = ShadowEffectType.MsoPresetShadow;
                    ReadPresetShadow(rdr, effectLst.ShadowEffect.MsoPresetShadow);
                }
                else if (rdr.LocalName == "reflection")
                {
                    ReadReflection(rdr, effectLst.ReflectionEffect);
                }
                else if (rdr.LocalName == "softEdge")
                {
                    // rad uses the current InternalSoftEdgeRadius as its fallback, so a softEdge
                    // without rad keeps the existing radius.
                    effectLst.InternalSoftEdgeRadius = rdr.GetAttributeIntValue("rad", null, effectLst.InternalSoftEdgeRadius);
                    rdr.Skip();
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Reads every attribute of a reflection element. The element is then skipped without
        /// reading children.
        /// </summary>
        private static void ReadReflection(XmlTextReader rdr, ReflectionEffect reflect)
        {
            // Cleared as soon as the element is seen, so a reflection with no attributes still
            // counts as present.
            reflect.IsNone = false;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "blurRad")
                    {
                        reflect.m_BlurRadius = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "dist")
                    {
                        reflect.m_Distance = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "dir")
                    {
                        reflect.m_Direction = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "sx")
                    {
                        // Percent-valued attributes go through ParsePercentageTo100000ths, so
                        // sx="90%" and sx="90000" both store 90000. Distances, angles and skews
                        // are plain integers with fallback 0, and rotWithShape falls back to
                        // false.
                        reflect.m_HorizontalScalingFactor = OpenXMLUtil.ParsePercentageTo100000ths(rdr.Value0);
                    }
                    else if (rdr.LocalName == "sy")
                    {
                        reflect.m_VerticalScalingFactor = OpenXMLUtil.ParsePercentageTo100000ths(rdr.Value0);
                    }
                    else if (rdr.LocalName == "kx")
                    {
                        reflect.m_HorizontalSkew = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "ky")
                    {
                        reflect.m_VerticalSkew = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "algn")
                    {
                        reflect.m_ShadowAlignment = OpenXMLUtil.RectAlignmentTypeFromString(rdr.Value0);
                    }
                    else if (rdr.LocalName == "rotWithShape")
                    {
                        reflect.m_RotWithShape = rdr.GetBooleanValue(false);
                    }
                    else if (rdr.LocalName == "fadeDir")
                    {
                        reflect.m_FadeDirection = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "stA")
                    {
                        reflect.m_StartOpacity = OpenXMLUtil.ParsePercentageTo100000ths(rdr.Value0);
                    }
                    else if (rdr.LocalName == "stPos")
                    {
                        reflect.m_StartPosition = OpenXMLUtil.ParsePercentageTo100000ths(rdr.Value0);
                    }
                    else if (rdr.LocalName == "endA")
                    {
                        reflect.m_EndOpacity = OpenXMLUtil.ParsePercentageTo100000ths(rdr.Value0);
                    }
                    else if (rdr.LocalName == "endPos")
                    {
                        reflect.m_EndPosition = OpenXMLUtil.ParsePercentageTo100000ths(rdr.Value0);
                    }
                }
                rdr.MoveToElement();
            }
            rdr.Skip();
        }

        /// <summary>
        /// Reads a preset shadow's attributes, then its colour.
        /// </summary>
        private static void ReadPresetShadow(XmlTextReader rdr, MsoPresetShadowEffect prstShdw)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "prst")
                    {
                        // The preset name is kept as the raw attribute string and is not mapped to
                        // an enum.
                        prstShdw.m_MsoShadowStyle = rdr.GetStringValue();
                    }
                    else if (rdr.LocalName == "dist")
                    {
                        prstShdw.m_Distance = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "dir")
                    {
                        prstShdw.m_Direction = rdr.GetIntValue(0);
                    }
                }
                rdr.MoveToElement();
            }
            // Reached after MoveToElement, so the colour is read from the shadow element. Moving
            // past the element is left to ImpColor.ReadColor.
            prstShdw._Color = ImpColor.ReadColor(rdr);
        }

        /// <summary>
        /// Reads an outer shadow's attributes with fallback 0, or false for rotWithShape, then its
        /// colour.
        /// </summary>
        private static void ReadOuterShadow(XmlTextReader rdr, OuterShadowEffect outerShdw)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "blurRad")
                    {
                        outerShdw.m_BlurRadius = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "dist")
                    {
                        outerShdw.m_Distance = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "dir")
                    {
                        outerShdw.m_Direction = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "sx")
                    {
                        // sx and sy are taken as plain integers here rather than through
                        // ParsePercentageTo100000ths as in ReadReflection.
                        outerShdw.m_HorizontalScalingFactor = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "sy")
                    {
                        outerShdw.m_VerticalScalingFactor = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "kx")
                    {
                        outerShdw.m_HorizontalSkew = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "ky")
                    {
                        outerShdw.m_VerticalSkew = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "algn")
                    {
                        outerShdw.m_ShadowAlignment = OpenXMLUtil.RectAlignmentTypeFromString(rdr.Value0);
                    }
                    else if (rdr.LocalName == "rotWithShape")
                    {
                        outerShdw.m_RotWithShape = rdr.GetBooleanValue(false);
                    }
                }
                rdr.MoveToElement();
            }
            // As in the other shadow readers, no Skip follows. Leaving the outerShdw element is up
            // to ImpColor.ReadColor.
            outerShdw._Color = ImpColor.ReadColor(rdr);
        }

        /// <summary>
        /// Reads only blurRad, dist and dir, each with fallback 0, then the colour child.
        /// </summary>
        private static void ReadInnerShadow(XmlTextReader rdr, InnerShadowEffect innerShdw)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "blurRad")
                    {
                        innerShdw.m_BlurRadius = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "dist")
                    {
                        innerShdw.m_Distance = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "dir")
                    {
                        innerShdw.m_Direction = rdr.GetIntValue(0);
                    }
                }
                rdr.MoveToElement();
            }
            innerShdw._Color = ImpColor.ReadColor(rdr);
        }

        /// <summary>
        /// Reads the radius with fallback 0, then the glow's colour child.
        /// </summary>
        private static void ReadGlowEffect(XmlTextReader rdr, GlowEffect glow)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "rad")
                    {
                        glow.m_Radius = rdr.GetIntValue(0);
                    }
                }
                rdr.MoveToElement();
            }
            glow._Color = ImpColor.ReadColor(rdr);
        }

        /// <summary>
        /// Reads the radius and grow flag, then skips the element; no colour is read for blur.
        /// </summary>
        private static void ReadBlurEffect(XmlTextReader rdr, BlurEffect blur)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "rad")
                    {
                        blur.m_Radius = rdr.GetIntValue(0);
                    }
                    else if (rdr.LocalName == "grow")
                    {
                        // grow falls back to true when its value does not parse as a boolean.
                        blur.GrowBounds = rdr.GetBooleanValue(true);
                    }
                }
                rdr.MoveToElement();
            }
            rdr.Skip();
        }

        /// <summary>
        /// Returns the val attribute, or null when absent, and moves past the element in one call.
        /// ReadLn uses it for prstDash.
        /// </summary>
        static String ReadAttrValAndSkip(XmlTextReader rdr)
        {
            String value0 = rdr.GetAttribute("val", null);
            rdr.Skip();
            return value0;
        }

        /// <summary>
        /// Looks inside each ext child for shadowObscured and copies its val onto the shape's outer
        /// shadow. Every other element at either level is skipped.
        /// </summary>
        internal static void ReadExtLst(XmlTextReader rdr, Drawing.Shape shape)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "ext")
                {
                    // Steps into the ext element. The inner loop then visits its children until
                    // MoveToNextElement finds no more, after which the outer loop continues with
                    // the next ext.
                    rdr.Read();
                    while (PalXmlUtil.MoveToNextElement(rdr))
                    {
                        if (rdr.LocalName == "shadowObscured")
                        {
                            if (rdr.HasAttributes)
                            {
                                while (rdr.MoveToNextAttribute())
                                {
                                    if (rdr.LocalName == "val")
                                    {
                                        // The flag is set only when the shape already has an
                                        // OuterShadowEffect object; otherwise the val is read over
                                        // and dropped.
                                        if (shape.ShadowEffect.OuterShadowEffect != null)
                                        {
                                            shape.ShadowEffect.OuterShadowEffect.ShadowObscured = rdr.GetBooleanValue(false);
                                        }
                                    }
                                }
                                rdr.MoveToElement();
                            }
                            rdr.Skip();
                        }
                        else
                        {
                            rdr.Skip();
                        }
                    }
                }
                else
                {
                    rdr.Skip();
                }
            }
        }
    }
}
