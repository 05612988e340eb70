/*
 * Loads the diagram data part that sits next to a diagram drawing in the zip package, along with
 * its relationships, and uses it to fill in details of shapes read from that drawing. The load
 * happens on first demand. For each shape, ReadShapeInfo finds the data point (pt) tied to the
 * shape's model id, either through a presOf connection in cxnLst or directly in ptLst. It then
 * either reads the point's cNvPr record from its extension list or, failing that, recolours white
 * text on black or white fills. The loaded document, the relationship map and a
 * presAssocID-to-shape map persist across calls, so a shape handled earlier can act as the
 * reference for later ones.
 */
using System;
using System.Collections;

using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Xml;

namespace Aspose.Cells.OpenXML
{
    class ImpDgmData
    {
        [CXXRawPointerMember]
        private Workbook workbook;
        /// <summary>
        /// Stays null until InitDoc loads the data part; a null after InitDoc means there is
        /// nothing to read, and ReadShapeInfo returns early.
        /// </summary>
        private XmlDocument m_doc = null;
        /// <summary>
        /// Relationships of the data part, handed to ReadCNvPrRecord; left null when the data part
        /// has no .rels entry.
        /// </summary>
        private Hashtable drawingRelMap = null;
        /// <summary>
        /// Shared by every ReadShapeInfo call on this instance, so the first qualifying shape
        /// registered for a presAssocID becomes the colour reference for later shapes with the same
        /// id.
        /// </summary>
        private Hashtable presAssocID_Shape_Map = new Hashtable();
        [CXXRawPointerMember]
        private Aspose.Cells.Zip.ZipFile zipFile = null;
        /// <summary>
        /// InitDoc clears this when the data part cannot be located, which makes every later
        /// InitDoc call return at once.
        /// </summary>
        private string drawingFn = null;
        private bool is03;
        
        internal ImpDgmData(Workbook workbook, Aspose.Cells.Zip.ZipFile zipFile, string drawingFn, bool is03)
        {
            this.workbook = workbook;
            this.zipFile = zipFile;
            this.drawingFn = drawingFn;
            this.is03 = is03;
        }

        internal void InitDoc()
        {
            // The load runs at most once: a loaded document or a cleared path both end the call.
            if (drawingFn == null || m_doc != null)
            {
                return;
            }
           
            int fn_num = OpenXMLUtil.GetFileEndNumber(drawingFn);
            // Without a trailing number the data part name cannot be built, so the path is cleared
            // and no data is read.
            if (fn_num == -1)
            {
                drawingFn = null;
                return;
            }

            // If drawingFn sits in folder xl/diagrams and yields number 1, the data part is
            // xl/diagrams/data1.xml and its relationships are xl/diagrams/_rels/data1.xml.rels.
            string root_folder = PalPathUtil.GetDirectoryName(drawingFn).Replace("\\", "/");
            string d_fn = root_folder + "/data" + fn_num + ".xml"; //关系数据
            string rels_fn = root_folder + "/_rels/" + PalPathUtil.GetFileName(d_fn) + ".rels"; //关系数据
            Aspose.Cells.Zip.ZipEntry drawingEntry = zipFile.GetEntry(d_fn);
            if (drawingEntry == null)
            {
                drawingFn = null;
                return;
            }
            System.IO.Stream drawingStream = zipFile.GetInputStream(drawingEntry);

            // The stream is closed even if parsing throws, and the exception still propagates.
            try
            {
                m_doc = PalXmlUtil.LoadXmlDocument(drawingStream, null, true);
            }
            finally
            {
                drawingStream.Close();
            }

            // The relationships part is optional; without it drawingRelMap stays null.
            if (zipFile.FindEntry(rels_fn, false) != -1)
            {
                XmlTextReader srelsRdr = PalXmlStreamUtil.CreateXmlReader(zipFile, rels_fn, true);
                drawingRelMap = ImpRelationships.Read(srelsRdr, null, workbook, zipFile, root_folder + "/", rels_fn);
                srelsRdr.Close();
            }
        }

        /// <summary>
        /// Sets ModelId before any lookup, so the shape keeps its id even when no matching point is
        /// found.
        /// </summary>
        internal void ReadShapeInfo(string modelId, Shape shape)
        {
            InitDoc();
            if (m_doc == null)
            {
                return;
            }
            XmlElement pt = null;
            shape.ModelId = modelId;
            // The map is keyed by destOrd, so key "0" selects the presOf connection with
            // destination order 0 and uses its source point; otherwise the point with modelId
            // itself is used.
            Hashtable map = GetPtIdFromCxnLst(m_doc.DocumentElement, modelId);
            string ptId = (string)map["0"];
            if (ptId == null)
            {
                pt = GetPtNode(m_doc.DocumentElement, modelId);
            }
            else
            {
                pt = GetPtNode(m_doc.DocumentElement, ptId);
            }
            if (pt == null)
            {
                return;
            }

            // A point that carries a cNvPr record skips the font colour check entirely.
            if (InitHyperlink(shape, pt))
            {
                return;
            }

            // Looks up the point by modelId again, not by ptId, so the prSet read there belongs to
            // the shape's own point.
            CheckFontColor(shape, presAssocID_Shape_Map, m_doc.DocumentElement, modelId);
        }

        /// <summary>
        /// Only the first ext element that holds a cNvPr child is read; the pt parameter is reused
        /// to hold the extLst element.
        /// </summary>
        private bool InitHyperlink(Shape shape, XmlElement pt)
        {
            pt = PalXmlUtil.GetSubElement(pt, "extLst");
            if (pt == null)
            {
                return false;
            }
            for (XmlNode node = pt.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                if (node.LocalName == "ext")
                {
                    XmlElement ext = PalXmlUtil.GetSubElement(node, "cNvPr");
                    if (ext != null)
                    {
                        ImpDrawing.ReadCNvPrRecord(ext, shape, null, drawingRelMap);
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Collects srcId values of cxn elements with type presOf whose destId equals modelId,
        /// keyed by destOrd; when two connections share a destOrd, the later one wins. An absent
        /// cxnLst gives an empty map.
        /// </summary>
        internal static Hashtable GetPtIdFromCxnLst(XmlElement documentElement, string modelId)
        {
            Hashtable map = new Hashtable();
            XmlElement cxnLst = PalXmlUtil.GetSubElement(documentElement, "cxnLst");
            if (cxnLst != null)
            {
                for (XmlNode node = cxnLst.FirstChild; node != null; node = node.NextSibling)
                {
                    if (node.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }
                    if (node.LocalName == "cxn")
                    {
                        XmlElement cxn = (XmlElement)node;
                        string type = cxn.GetAttribute("type");
                        string destId = cxn.GetAttribute("destId");
                        if (type == "presOf" && destId == modelId)
                        {
                            string destOrd = cxn.GetAttribute("destOrd");
                            map[destOrd] = cxn.GetAttribute("srcId");
                        }
                    }
                }
            }
            return map;
        }

        /// <summary>
        /// Returns the first pt in ptLst whose modelId attribute matches, or null when there is
        /// none or ptLst is absent.
        /// </summary>
        internal static XmlElement GetPtNode(XmlElement documentElement, string modelId)
        {
            XmlElement ptLst = PalXmlUtil.GetSubElement(documentElement, "ptLst");
            if (ptLst != null)
            {
                for (XmlNode node = ptLst.FirstChild; node != null; node = node.NextSibling)
                {
                    if (node.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }
                    if (node.LocalName == "pt")
                    {
                        XmlElement pt = (XmlElement)node;
                        string mid = pt.GetAttribute("modelId");
                        if (mid == modelId)
                        {
                            return pt;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reads presAssocID and presName from the point's first prSet. A shape already stored
        /// under that presAssocID becomes the reference; otherwise the current shape is both
        /// reference and, when CheckPresName accepts presName, the stored entry.
        /// </summary>
        internal static void CheckFontColor(Shape shape, Hashtable hashtable, XmlElement documentElement, string modelId)
        {
            Shape tempShape = shape;
            XmlElement pt = GetPtNode(documentElement, modelId);
            if (pt == null)
            {
                return;
            }
            string presAssocID = null;
            string presName = null;
            for (XmlNode node = pt.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                if (node.LocalName == "prSet")
                {
                    presAssocID = ((XmlElement)node).GetAttribute("presAssocID");
                    presName = ((XmlElement)node).GetAttribute("presName");
                    break;
                }
            }
            if (presAssocID != null)
            {
                if (hashtable[presAssocID] != null)
                {
                    tempShape = (Shape)hashtable[presAssocID];
                }
                else
                {
                    if (CheckPresName(presName))
                    {
                        hashtable[presAssocID] = shape;
                    }
                }
                int bgColor = 0x000000;
                int fontColor = 0xffffff;
                // The & 0xffffff drops alpha, so an opaque white fill 0xFFFFFFFF compares as
                // 0xFFFFFF and counts as white.
                int tmp_color = tempShape.Fill.ForegroundColor.ToArgb() & 0xffffff;
                int tmp_color2 = shape.Fill.ForegroundColor.ToArgb() & 0xffffff;
                // Text is changed only when both the reference fill and this shape's fill are pure
                // black or pure white.
                if (tmp_color == bgColor || tmp_color == fontColor)
                {
                    if (tmp_color2 == bgColor || tmp_color2 == fontColor)
                    {
                        FontSettingCollection coll = shape.TextBody;
                        for (int i = 0; i < coll.Count; i++)
                        {
                            FontSetting fontSetting = coll[i];
                            int tColor = fontSetting.Font.Color.ToArgb() & 0xffffff;
                            // Every text run that is pure white is turned black; other colours are
                            // left alone.
                            if (tColor == fontColor)
                            {
                                fontSetting.Font.Color = System.Drawing.Color.Black;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// True when presName begins with bg, root, ribbon, parent or image.
        /// </summary>
        internal static bool CheckPresName(string presName)
        {
            bool isMatch = presName.StartsWith("bg") || presName.StartsWith("root") || presName.StartsWith("ribbon") || presName.StartsWith("parent") || presName.StartsWith("image");
            return isMatch;
        }
    }
}
