/*
 * Writes a cell images part. It holds an etc:cellImages root with namespace declarations and one
 * etc:cellImage per entry in the list, in list order. Each entry wraps an xdr:pic made of three
 * children. The first, nvPicPr, carries the id, name and optional description. The second,
 * blipFill, references the image relationship. The third, spPr, holds the offset and size as a
 * plain rectangle.
 */
namespace  Aspose.Cells.OpenXML
{
    #region Using Directive

    using System.Collections.Generic;
    using Aspose.Cells.Xml;
    using Aspose.Cells.Internal.Porting;

    #endregion Using Directive

    internal class WpsCellImageWriter : EntryWriter {
        List<WpsCellImageData> list;
        DataExpWhole _expData;

        internal WpsCellImageWriter(DataExpWhole _expData, List<WpsCellImageData> list) {
            this._expData = _expData;
            this.list = list;
        }

        internal override void Write(XmlTextWriter writer) {
            writer.WriteStartDocument();
            writer.WriteStartElement("etc:cellImages");
            writer.WriteAttributeString("xmlns:xdr", _expData.SchemasHelper.SpreadsheetDrawing);
            writer.WriteAttributeString("xmlns:r", _expData.SchemasHelper.Relationships);
            writer.WriteAttributeString("xmlns:a", _expData.SchemasHelper.DrawingmlMain2006);
            writer.WriteAttributeString("xmlns:etc", "http://www.wps.cn/officeDocument/2017/etCustomData");
            // Ids are assigned from 1 in list order, so three images get ids 1, 2 and 3.
            int id = 1;
            foreach (WpsCellImageData image in list) {
                writer.WriteStartElement("etc:cellImage");
                WriteCellImage(writer, image, id++);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
        }

        private void WriteCellImage(XmlTextWriter writer, WpsCellImageData image, int id) {
            writer.WriteStartElement("xdr:pic");
            writer.WriteStartElement("xdr:nvPicPr");
            writer.WriteStartElement("xdr:cNvPr");
            writer.WriteAttributeString("id", PalFormatter.IntToStr(id));
            writer.WriteAttributeString("name", image.Name);
            // descr is written only when the description is non-null. An empty string is still
            // written.
            if (image.Descr != null) {
                writer.WriteAttributeString("descr", image.Descr);
            }
            writer.WriteEndElement();
            // Fixed child elements are written as raw text. Their prefixes rely on the namespace
            // declarations on the root.
            writer.WriteRaw("<xdr:cNvPicPr/>");
            writer.WriteEndElement();

            writer.WriteStartElement("xdr:blipFill");
            writer.WriteStartElement("a:blip");
            // r:embed is the image's relationship id, so it must name a relationship in this
            // part's relationships.
            writer.WriteAttributeString("r:embed", image.RelId);

            writer.WriteEndElement();
            writer.WriteRaw("<a:stretch><a:fillRect/></a:stretch>");
            writer.WriteEndElement();

            writer.WriteStartElement("xdr:spPr");
            writer.WriteStartElement("a:xfrm");

            // X and Y go to a:off, and Width and Height to a:ext, as integers unchanged.
            writer.WriteStartElement("a:off");
            writer.WriteAttributeString("x", PalFormatter.IntToStr(image.X));
            writer.WriteAttributeString("y", PalFormatter.IntToStr(image.Y));
            writer.WriteEndElement();
            writer.WriteStartElement("a:ext");
            writer.WriteAttributeString("cx", PalFormatter.IntToStr(image.Width));
            writer.WriteAttributeString("cy", PalFormatter.IntToStr(image.Height));
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteRaw("<a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom>");
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
