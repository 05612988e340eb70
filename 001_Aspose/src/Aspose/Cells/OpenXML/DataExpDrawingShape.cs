/*
 * Holds the export data of one shape in a drawing: its anchor type, relationship ids for images,
 * linked sources, charts, ink data, web extensions and hyperlinks, and its VML alternate content.
 * The constructor is called by DataExpDrawing.InitShape after that method has registered the
 * shape's images and charts, so most ids are looked up in the drawing's BlipIdRelMap and
 * ChartDataList; hyperlinks, web extensions and custom XML data add their relationships here
 * through the drawing's AddToRelList. GetDrsContentType supplies the part and relationship types
 * when a lone shape is written as a drs part.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Helper;
using Aspose.Cells.Internal.Porting;
using System.IO;

namespace Aspose.Cells.OpenXML
{
    internal class DataExpDrawingShape
    {
        [CXXRawPointerMember]
        internal Shape Shape;
        internal string ContentType;
        internal bool AlternateContent;

        internal DataExpVMLShape VmlShape;

        /// <summary>
        /// Set once in the constructor from the parent kind, kept data and placement.
        /// </summary>
        internal DataExpDrawingAnchorType AnchorType;

        /// <summary>
        /// Relationship id of the shape's image or chart; stays null when no matching entry is
        /// found.
        /// </summary>
        internal string Rid;

        internal string CustomXmlRelId;

        /// <summary>
        /// External relationship id of a linked picture or 3D model source.
        /// </summary>
        internal string LinkId;
        internal string svgLinkId;

        /// <summary>
        /// Relationship id created from the shape's hyperlink, if it has one.
        /// </summary>
        internal string HrefRid;
        [CXXRawPointerMember]
        internal Chart ParentChart = null;
        [CXXRawPointerMember]
        internal DataExpWorksheet ParentDataExpSheet = null;
        [CXXRawPointerMember]
        internal DataExpWhole ExpData = null;

        internal DataExpDrawingShape[] children;
        [CXXRawPointerMember]
        internal DataExpDrawing _drawingInfo = null;


        internal bool IsInGroup = false;

        internal DataExpDrawingShape(DataExpDrawing drawingInfo, Shape shape, bool isVmlShape)
        {
            _drawingInfo = drawingInfo;
            ExpData = drawingInfo.ExpData;
            Shape = shape;

            // Init AnchorType.
            if (drawingInfo.Chart != null)
            {
                ParentChart = drawingInfo.Chart;
                if (shape.Placement0 == PlacementType.Move)
                {
                    AnchorType = DataExpDrawingAnchorType.AbsSizeAnchor;
                }
                else
                {
                    AnchorType = DataExpDrawingAnchorType.RelSizeAnchor;
                }
            }
            else
            {
                ParentDataExpSheet = drawingInfo.ExpWorksheetData;
                SheetType sheetType = drawingInfo.ExpWorksheetData.Worksheet.Type;
                // Worksheet shapes default to a two-cell anchor; an anchor kind kept from the
                // loaded file takes priority, and only then can custom Move placement with a
                // one-cell anchor switch it. Sheet types other than worksheet and chart keep the
                // enum's default value.
                if (sheetType == SheetType.Worksheet)
                {
                    AnchorType = DataExpDrawingAnchorType.TwoCellAnchor;
                    if (shape.OpenXMLKeepData != null && shape.OpenXMLKeepData.anchorType == "oneCellAnchor")
                    {
                        AnchorType = DataExpDrawingAnchorType.OneCellAnchor;
                    }
                    else if (shape.OpenXMLKeepData != null && shape.OpenXMLKeepData.anchorType == "absoluteAnchor")
                    {
                        AnchorType = DataExpDrawingAnchorType.AbsoluteAnchor;
                    }

                    else if (shape.IsCustomPlacement)
                    {
                        if (shape.Placement0 == PlacementType.Move
                            && shape.AnchorType == ShapeAnchorType.OneCellAnchor)
                        {
                            AnchorType = DataExpDrawingAnchorType.OneCellAnchor;
                        }
                    }
                }
                else if (sheetType == SheetType.Chart)
                {
                    AnchorType = DataExpDrawingAnchorType.AbsoluteAnchor;
                }
            }

            // Init RelId:
            switch (shape.MsoDrawingType)
            {
                case MsoDrawingType.Picture:
                    {
                        Picture pic = (Picture)shape;

                        // The string key matches the one InitPic stored for the linked source.
                        if (pic.LinkToFile)
                        {
                            LinkId = (string)(drawingInfo.BlipIdRelMap)[pic.InternalSourceFullName];
                        }

                        int index = pic.BlipId;
                        // Mirrors InitShape, which registers no image for pictures with kept
                        // ActiveX data.
                        if (index >= 1 && shape.KeepActiveX == null && drawingInfo.BlipIdRelMap != null)
                        {
                            Rid = (string)drawingInfo.BlipIdRelMap[index];
                        }

                        break;
                    }
                case MsoDrawingType.Chart:
                    {
                        // Every entry is checked, so with several matches the last one's Rid is
                        // kept.
                        for (int i = 0; i < drawingInfo.ChartDataList.Count; i++)
                        {
                            DataExpChart chartInfo = (DataExpChart)drawingInfo.ChartDataList[i];

                            if (chartInfo.Chart.ChartObject == shape)
                            {
                                Rid = chartInfo.Rid;
                            }
                        }
                        break;
                    }
                case MsoDrawingType.WebExtension:
                    WebExtensionShape wes = (WebExtensionShape)shape;
                    // The relationship targets ../webextensions/ plus the file name of the mapped
                    // source and is stored on the shape itself; no entry for its index means no
                    // relationship.
                    if (ExpData.WebExtensionMap != null)
                    {
                        var sourceFile = (string)ExpData.WebExtensionMap[wes._webExtensionIndex];
                        if (sourceFile != null)
                        {
                            var target = "../webextensions/" + Path.GetFileName(sourceFile);
                            wes._webExtRelId = _drawingInfo.AddToRelList("http://schemas.microsoft.com/office/2011/relationships/webextension", target);
                        }
                    }
                    int index2 = wes.FallbackBlipId;
                    if (index2 >= 1 && drawingInfo.BlipIdRelMap != null)
                    {
                        Rid = (string)drawingInfo.BlipIdRelMap[index2];
                    }
                    break;
                case MsoDrawingType.CustomXml:
                    CustomXmlShape customShape = (CustomXmlShape)shape;
                    // Matches InitShape, which registers the fallback image only for xl/ output.
                    if (_drawingInfo.IsTo07)
                    {
                        var index3 = customShape.FallbackBlipId;

                        if (index3 >= 1 && drawingInfo.BlipIdRelMap != null)
                        {
                            Rid = (string)drawingInfo.BlipIdRelMap[index3];
                        }
                    }

                    if (customShape.XmlData != null)
                    {
                        BinaryEntryWriter ew = new BinaryEntryWriter(customShape.XmlData);
                        // The workbook-wide ink counter is raised first, e.g. 1 becomes 2 and the
                        // file is ink/ink2.xml.
                        ExpData.CustomXmlShapeId++;

                        string fileName = "ink/ink" + PalFormatter.IntToStr(ExpData.CustomXmlShapeId) + ".xml";
                        var target = default(string);
                        var path = default(string);
                        // For xl/ output the part is xl/ink/inkN.xml and the target is relative to
                        // xl/drawings; for drs output the part is drs/ink/inkN.xml and the target
                        // is relative to drs.
                        if (_drawingInfo.IsTo07)
                        {
                            target = "../" + fileName;
                            path = "xl/" + fileName;
                        }
                        else
                        {
                            target = fileName;
                            path = "drs/" + fileName;
                        }
                        ExpData.AddEntry(path, ew);
                        CustomXmlRelId = _drawingInfo.AddToRelList(customShape.RelType, target);

                        ExpData.AddContentType(false, "/" + path, "application/inkml+xml");
                    }
                    break;
                case MsoDrawingType.Model3D:
                    {
                        Model3D model3d = (Model3D)shape;

                        if (model3d.LinkToFile)
                        {
                            LinkId = (string)(drawingInfo.BlipIdRelMap)[model3d.SourceFullName];
                        }

                        int index = model3d.BlipId;
                        if (index >= 1 && shape.KeepActiveX == null && drawingInfo.BlipIdRelMap != null)
                        {
                            Rid = (string)drawingInfo.BlipIdRelMap[index];
                        }

                        break;
                    }
            }

            if (shape.Hyperlink != null)
            {
                HrefRid = GetLinkRelId(shape.Hyperlink);
            }

            // VML shapes always become alternate content with a VML counterpart; other shapes take
            // the flag from kept data, and default to false without it.
            if (isVmlShape)
            {
                VmlShape = new DataExpVMLShape(shape, true);
                AlternateContent = true;
            }
            else if (shape.OpenXMLKeepData != null)
            {
                AlternateContent = shape.OpenXMLKeepData.AlternateContent;
            }
        }

        /// <summary>
        /// Returns the drs part content type in element 0 and the package relationship type in
        /// element 1. SmartArt is tested first, then pictures, OLE objects and custom XML, then
        /// connectors; anything else falls to the generic shape types.
        /// </summary>
        internal string[] GetDrsContentType()
        {
            string[] retValues = new string[2];
            if (Shape.IsSmartArt)
            {
                retValues[0] = "application/vnd.ms-office.DrsE2oDoc+xml";
                retValues[1] = "http://schemas.microsoft.com/office/2006/relationships/graphicFrameDoc";
                return retValues;
            }

            if (Shape.MsoDrawingType == MsoDrawingType.Picture
                || Shape.MsoDrawingType == MsoDrawingType.OleObject
                || Shape.MsoDrawingType == MsoDrawingType.CustomXml)
            {
                retValues[0] = "application/vnd.ms-office.DrsPicture+xml";
                retValues[1] = "http://schemas.microsoft.com/office/2006/relationships/pictureXml";
                return retValues;
            }

            if (ShapeHelper.IsConnector(Shape))
            {
                retValues[0] = "application/vnd.ms-office.DrsConnector+xml";
                retValues[1] = "http://schemas.microsoft.com/office/2006/relationships/connectorXml";
                return retValues;
            }


            retValues[0] = "application/vnd.ms-office.DrsShape+xml";
            retValues[1] = "http://schemas.microsoft.com/office/2006/relationships/shapeXml";
            return retValues;
        }

        /// <summary>
        /// Link types 0 and 1 become External relationships; any other type becomes an internal
        /// target "#" plus the address.
        /// </summary>
        string GetLinkRelId(Hyperlink hLink)
        {
            if (hLink == null)
            {
                return null;
            }

            string linkId = null;

            int linkType = hLink.GetLinkType(ExpData.Workbook.Worksheets);
            if (linkType == 0 || linkType == 1)  // http || file
            {
                var address = hLink.Address;
                string addnRefLoc = null;
                int sharpIndex = address.IndexOf('#');
                // A "#'" fragment followed later by '!' is kept out of the target conversion and
                // appended afterwards; e.g. "C:\a.xlsx#'S 1'!A1" converts only "C:\a.xlsx".
                if (sharpIndex != -1 && sharpIndex + 1 < address.Length && address[sharpIndex + 1] == '\'')
                {
                    int eindex = address.LastIndexOf('!');
                    if (eindex != -1)
                    {
                        addnRefLoc = address.Substring(sharpIndex);
                        address = address.Substring(0, sharpIndex);
                    }
                }
                address = UrlHelper.ToRelTarget(address);
                if (addnRefLoc != null)
                {
                    address += addnRefLoc;
                }
                int p = address.IndexOf(':');
                if (linkType == 1 && p <= 1 && (p != -1 || address.StartsWith("\\\\")))
                    address = "file:///" + address;
                // Addresses of 2104 characters or more are cut at their first '?', dropping the
                // query part.
                if (address.Length >= 2104)
                {
                    p = address.IndexOf('?');
                    if (p != -1)
                        address = address.Substring(0, p);
                }
                linkId = _drawingInfo.AddToRelList(ExpData.RelHelper.Hyperlink, address, "External");
            }
            else
            {
                linkId = _drawingInfo.AddToRelList(ExpData.RelHelper.Hyperlink, "#" + hLink.Address);
            }

            return linkId;
        }
    }
}
