/*
 * Holds one key/value pair of a table tree, read from a length-prefixed protobuf message, with an
 * insertion sort that orders nodes by key.
 */
using System;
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
    class TSTTableRBTreeNode
    {
        internal uint key;
        internal uint value;

        /// <summary>
        /// Sorts in place by ascending key with insertion sort: each node shifts larger keys one
        /// slot right and drops into the gap. The strict greater-than keeps equal keys in their
        /// original order. Example: keys 3,1,2 become 1,3,2 at i=1 and 1,2,3 at i=2.
        /// </summary>
        internal static void SortByKeyASC(List<TSTTableRBTreeNode> array)
        {
            int i = 1;
            while(i < array.Count)
            {
                TSTTableRBTreeNode treeNode = array[i];
                int j = i - 1;
                while (j >= 0 && array[j].key > treeNode.key)
                {
                    array[j + 1] = array[j];
                    j--;
                }
                array[j + 1] = treeNode;
                i++;
            }
        }
        /// <summary>
        /// Fields 1 and 2 give key and value, and a missing field leaves 0. Reading stops when
        /// ReadTag returns field index 0.
        /// </summary>
        internal static TSTTableRBTreeNode Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
        {
            TSTTableRBTreeNode node = new TSTTableRBTreeNode();            
            int length = impProtobuf.ReadLength();
            while (true)
            {
                Aspose.Cells.Protobufs.ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return node;
                    case 1:
                        node.key = impProtobuf.ReadUInt32();
                        break;
                    case 2:
                        node.value = impProtobuf.ReadUInt32();
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }
    }
}
