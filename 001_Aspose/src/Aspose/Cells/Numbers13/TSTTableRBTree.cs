/*
 * Reads a list of key/value nodes from a length-prefixed protobuf message. Each field 1 becomes a
 * TSTTableRBTreeNode appended to nodes in file order, and other fields are skipped until ReadTag
 * returns field index 0.
 */
using System.Collections.Generic;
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
    class TSTTableRBTree
    {
        /// <summary>
        /// The last node read; the full sequence is kept in nodes.
        /// </summary>
        internal TSTTableRBTreeNode node;

        internal List<TSTTableRBTreeNode> nodes;

        internal TSTTableRBTree()
        {
            this.nodes = new List<TSTTableRBTreeNode>();
        }

        /// <summary>
        /// Expects a length prefix before the fields. The nodes list is appended to and not
        /// cleared, so a second Read adds to it.
        /// </summary>
        internal void Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                Aspose.Cells.Protobufs.ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        this.node = TSTTableRBTreeNode.Read(impProtobuf);
                        this.nodes.Add(this.node);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }
    }
}
