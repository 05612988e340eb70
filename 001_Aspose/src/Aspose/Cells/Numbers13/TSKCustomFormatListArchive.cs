/*
 * Reads a custom number format list message from a Numbers document and turns each entry into a
 * TSKFormatStructArchive stored in the shared numbersData._CustomFormats list. Field 1 entries
 * fill a UUID list, and each field 2 entry is parsed by ReadCustomFormatArchive, which pairs the
 * nth format with the nth UUID. Each format struct builds its own Excel format string while it is
 * read. Only after the whole list is in does Read run ToConditionFormat on every stored struct, so
 * conditional sections are built on top of finished base formats.
 */
using System.Collections.Generic;
using Aspose.Cells.Protobufs;
using Aspose.Cells;
using Aspose.Cells.Collections;
using Aspose.Cells.Tables;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utility;
using Aspose.Cells.Numbers;
using Aspose.Cells.Charts;
using Aspose.Cells.Shapes;
using Aspose.Cells.Charts.Axes;
using Aspose.Cells.Charts.TGraphicElements;
using Aspose.Cells.Log;
using Aspose.Cells.DigitalSignature;
using Aspose.Cells.FileFormats;
using Aspose.Cells.CalcEngine;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Slicers;
using Aspose.Cells.DataValidations;
using Aspose.Cells.Connection;
using Aspose.Cells.CustomData;
using Aspose.Cells.Data;
using Aspose.Cells.WebExtensions;
using Aspose.Cells.Sorting;
using Aspose.Cells.ConditionalFormattings;
using Aspose.Cells.Numbers.ConditionalFormattings;
using Aspose.Cells.Numbers.DataValidations;
namespace Aspose.Cells.Numbers13
{
    internal class TSKCustomFormatListArchive
    {
        Numbers13Data numbersData;
        /// <summary>
        /// UUIDs in the order their field 1 entries appear; position n belongs to the struct in the
        /// nth field 2 entry.
        /// </summary>
        List<TSPUUID> uuids;
        /// <summary>
        /// name, format_type_pre_bnc and format_type are overwritten by every entry, so after
        /// reading they hold the values of the last entry that carried them.
        /// </summary>
        internal string name;
        internal uint format_type_pre_bnc;
        internal uint format_type;
        internal TSKCustomFormatListArchive(Numbers13Data numbersData)
        {
            this.numbersData = numbersData;
            uuids = new List<TSPUUID>();
        }
        /// <summary>
        /// ToConditionFormat runs over every entry in the shared list, including entries already
        /// there before this call, and it runs even when CreateProtobuf found no message.
        /// </summary>
        internal void Read(TSPReference reference, TspComponentInfo componentInfo)
        {
            ReadTSKCustomFormatListArchive(reference, componentInfo);
            foreach (TSKFormatStructArchive fa in numbersData._CustomFormats)
            {
                fa.ToConditionFormat();
            }
        }

        void ReadTSKCustomFormatListArchive(TSPReference reference, TspComponentInfo componentInfo)
        {
            // CreateProtobuf is given reference.identifier and the one message type expected; a
            // null result leaves the shared list unchanged.
            ImpProtobuf impProtobuf = this.numbersData.CreateProtobuf(reference.identifier, new NumbersMessageType[] { NumbersMessageType.TSKCustomFormatListArchive }, componentInfo, true);
            if (impProtobuf == null)
            {
                return;
            }
            // Counts field 2 entries so each one can find its UUID by position.
            int index = 0;
            while (true)
            {
                ProtobufTag protoTag = impProtobuf.ReadTag();
                switch (protoTag.FieldIndex)
                {
                    case 0:
                        {
                            return;
                        }
                    case 1:
                        {
                            uuids.Add(TSPUUID.Read(impProtobuf));
                            break;
                        }
                    case 2:
                        {
                            this.ReadCustomFormatArchive(impProtobuf, index);
                            index++;
                            break;
                        }
                    default:
                        {
                            impProtobuf.SkipField(protoTag.WireType);
                            break;
                        }
                }
            }

        }
        /// <summary>
        /// Called by this class and by TSKFormatStructArchive for its field 42; index selects the
        /// UUID for the struct found in this entry.
        /// </summary>
        internal void ReadCustomFormatArchive(ImpProtobuf impProtobuf, int index)
        {
            int limit = impProtobuf.ReadLength();
            TSKFormatStructArchive tSKFormatStructArchive = null;
            while (true)
            {
                ProtobufTag protoTag = impProtobuf.ReadTag();
                switch (protoTag.FieldIndex)
                {
                    case 0:
                        {
                            return;
                        }
                    case 1:
                        {
                            this.name = impProtobuf.ReadString();
                            break;
                        }
                    case 2:
                        {
                            this.format_type_pre_bnc = impProtobuf.ReadUInt32(); break;
                        }
                    case 3:
                        {
                            tSKFormatStructArchive = new TSKFormatStructArchive(this.numbersData);
                            tSKFormatStructArchive.Read(impProtobuf);
                            // The positional UUID replaces any custom_uid the struct read itself
                            // from its field 41. At least index + 1 UUIDs must already have been
                            // read, or the list indexer throws.
                            tSKFormatStructArchive.custom_uid = uuids[index];
                            this.numbersData._CustomFormats.Add(tSKFormatStructArchive);
                            break;
                        }
                    case 4:
                        {
                            // A condition is attached to the struct read earlier in this same
                            // entry; a condition that comes before field 3, or in an entry without
                            // one, is read and dropped.
                            TSKCustomFormatArchiveCondition tSKCustomFormatArchiveCondition = new TSKCustomFormatArchiveCondition(this.numbersData);
                            tSKCustomFormatArchiveCondition.ReadConditions(impProtobuf);
                            if (tSKFormatStructArchive != null)
                            {
                                if (tSKFormatStructArchive.Conditions == null)
                                {
                                    tSKFormatStructArchive.Conditions = new List<TSKCustomFormatArchiveCondition>();
                                }
                                tSKFormatStructArchive.Conditions.Add(tSKCustomFormatArchiveCondition);
                            }
                            break;
                        }
                    case 5:
                        {
                            this.format_type = impProtobuf.ReadUInt32();
                            break;
                        }
                    default:
                        {
                            impProtobuf.SkipField(protoTag.WireType);
                            break;
                        }
                }
            }
        }
    }
}
