/*
 * Reads the URL of a hyperlink field object from a Numbers document, looked up by object
 * identifier.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Data;
using Aspose.Cells.Drawing;
using Aspose.Cells.Graphs;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Csv;
using Aspose.Cells.Internal.DrmValidator;
using Aspose.Cells.Internal.Etast;
using Aspose.Cells.Internal.Mht;
using Aspose.Cells.Internal.Mht.NetCustom;
using Aspose.Cells.Internal.Mso;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Zip;
using Aspose.Cells.Internal.Zip.Checksums;
using Aspose.Cells.Internal.Zip.Compression;
using Aspose.Cells.Internal.Zip.Compression.Streams;
using Aspose.Cells.LowCode;
using Aspose.Cells.Markup.Asposeml;
using Aspose.Cells.Pdf;
using Aspose.Cells.Pivot;
using Aspose.Cells.PowerQuery;
using Aspose.Cells.Rendering;
using Aspose.Cells.Replace;
using Aspose.Cells.Tables;
using Aspose.Cells.Utility;
using Aspose.Cells.V7;
using MsVb = System.Collections;
namespace Aspose.Cells.Numbers13
{
    class TSWPHyperlinkFieldArchive
    {
        internal string url_ref;

        /// <summary>
        /// Returns null when no reader can be created for the identifier. The object is read as a
        /// top-level message, so Read gets a positive length and no length prefix is consumed.
        /// </summary>
        internal static TSWPHyperlinkFieldArchive ReadTSWPHyperlinkFieldArchive(Aspose.Cells.Numbers13.Numbers13Data numbersData, TspComponentInfo componentInfo, int identifier)
        {
            Aspose.Cells.Protobufs.ImpProtobuf impProtobuf = numbersData.CreateProtobuf(identifier, NumbersMessageType.TSWPHyperlinkFieldArchive, componentInfo, true);
            if (impProtobuf != null)
            {
                Numbers13.TSWPHyperlinkFieldArchive field = new TSWPHyperlinkFieldArchive();
                field.Read(impProtobuf, 1);
                return field;
            }
            return null;
        }
        /// <summary>
        /// A negative length means an embedded message that starts with a length prefix, which is
        /// read first. Field 2 sets url_ref, and a later field 2 replaces it; other fields are
        /// skipped until field index 0.
        /// </summary>
        private void Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf, int length)
        {
            if (length < 0)
            {
                int messageLength = impProtobuf.ReadLength();
            }
            while (true)
            {
                Aspose.Cells.Protobufs.ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 2:
                        this.url_ref = impProtobuf.ReadString();
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }         
        }
    }
}
