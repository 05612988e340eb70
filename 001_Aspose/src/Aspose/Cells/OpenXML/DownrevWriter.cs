/*
 * Writes a drawing downRevStg element for one shape. It records the shape's drawing id and version
 * "1", then an xlAnchor giving the shape's from and to cells with offsets. The anchor's fMove and
 * fResize flags follow the shape's placement.
 */
namespace  Aspose.Cells.OpenXML {
    #region Using Directive

    using Aspose.Cells;
    using Aspose.Cells.Drawing;
    using Aspose.Cells.Xml;
    
    #endregion Using Directive
    //here, we just simply implements a minimal subset of the description for downrev-part

    internal class DownrevWriter : EntryWriter {
        DataExpDrawingShape _expShape;
        Shape _shape;
        internal DownrevWriter(DataExpDrawingShape expDrawingShape) {
            _expShape = expDrawingShape;
            _shape = _expShape.Shape;
        }

        internal override void Write(XmlTextWriter writer) {
            writer.WriteStartElement("a:downRevStg");
            writer.WriteAttributeString("xmlns:a", "http://schemas.openxmlformats.org/drawingml/2006/main");
            // Both checksum attributes are always written with empty values.
            writer.WriteAttributeString("shapeCheckSum", "");
            writer.WriteAttributeString("textCheckSum", "");
            writer.WriteAttributeString("shapeId", OpenXMLUtil.CvtToString(_shape.DrawingId));
            writer.WriteAttributeString("ver", "1");
            WriteAnchor(writer);
            writer.WriteEndElement();
        }

        private void WriteAnchor(XmlTextWriter writer) {
            //TwoCellAnchor
            int[] coors = _shape.GetLocationAnchor();
            // GetLocationAnchor returns eight values in this order: start column, its offset,
            // start row, its offset, then the same four for the end. Indexes 0 to 7 are unpacked
            // accordingly.
            int col1 = coors[0]; int colOffset1 = coors[1];
            int row1 = coors[2]; int rowOffset1 = coors[3];
            int col2 = coors[4]; int colOffset2 = coors[5];
            int row2 = coors[6]; int rowOffset2 = coors[7];

            writer.WriteStartElement("a:xlAnchor");
            // FreeFloating sets both fMove and fResize, Move sets only fResize, and any other
            // placement writes neither flag.
            if (_shape.Placement0 == PlacementType.FreeFloating) {
                writer.WriteAttributeString("fMove", "1");
                writer.WriteAttributeString("fResize", "1");
            } else if (_shape.Placement0 == PlacementType.Move)
                writer.WriteAttributeString("fResize", "1");
            WriteAnchor0(writer, "a:from", row1, col1, rowOffset1, colOffset1);
            WriteAnchor0(writer, "a:to", row2, col2, rowOffset2, colOffset2);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes row and col before their offsets, even though the anchor array lists the column
        /// first.
        /// </summary>
        private void WriteAnchor0(XmlTextWriter writer, string nodeName, int row, int col, int rowOffset, int colOffset) {
            writer.WriteStartElement(nodeName);
            writer.WriteAttributeString("row", OpenXMLUtil.CvtToString(row));
            writer.WriteAttributeString("col", OpenXMLUtil.CvtToString(col));
            writer.WriteAttributeString("rowOffset", OpenXMLUtil.CvtToString(rowOffset));
            writer.WriteAttributeString("colOffset", OpenXMLUtil.CvtToString(colOffset));
            writer.WriteEndElement();
        }
    }
}
