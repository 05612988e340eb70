/*
 * Reads the root document message of a Numbers file into references to its sheets and
 * document-wide objects, plus a few print settings. Read fills a new instance in one pass and
 * stores each TSPReference as it appears. Field 8 holds a nested archive read by
 * ReadTsaDocumentArchive, which in turn nests the archive read by ReadTSKDocumentArchive. Because
 * both the top level and the nested archive can set calculation_engine and custom_format_list,
 * whichever value is read last wins. Fields that do not appear keep their default null.
 */
using System;
using System.Collections.Generic;

using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    class TNDocumentArchive
    {
        /// <summary>
        /// Sheet references in stream order; the list is created by the constructor, so it can be
        /// iterated even when no sheet field is present.
        /// </summary>
        internal List<TSPReference> sheets;
        internal TSPReference stylesheet;
        internal TSPReference sidebar_order;
        internal TSPReference theme;
        internal TSPReference custom_format_list;
		internal TSPReference uistate;
        internal String printer_id;
        internal String paper_id;
        internal Double[] page_size;
        internal TSPReference annotation_author_storage;
        internal TSPReference calculation_engine;
        internal TSPReference view_state;
        internal TSPReference function_browser_state;
        internal TSPReference tables_custom_format_list;
        internal String template_identifier;
        internal String document_language;

        internal TNDocumentArchive()
        {
            sheets = new List<TSPReference>();
        }

        /// <summary>
        /// Starts at the body of the root message with no length prefix and returns the filled
        /// instance when a field index of 0 is read.
        /// </summary>
        internal static TNDocumentArchive Read(ImpProtobuf impProtobuf)
        {
            TNDocumentArchive tndArchive = new TNDocumentArchive();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return tndArchive;
                    case 1:
                        // Field 1 repeats once per sheet, and each reference is appended in order.
                        tndArchive.sheets.Add(TSPReference.Read(impProtobuf));
                        break;
                    case 8:
                        // The nested archive writes its results straight into this same instance.
                        tndArchive.ReadTsaDocumentArchive(impProtobuf);
                        break;
                    case 3:
                        tndArchive.calculation_engine = TSPReference.Read(impProtobuf);
                        break;
                    case 4:
                        tndArchive.stylesheet = TSPReference.Read(impProtobuf);
                        break;
                    case 5:
                        tndArchive.sidebar_order = TSPReference.Read(impProtobuf);
                        break;
                    case 6:
                        tndArchive.theme = TSPReference.Read(impProtobuf);
                        break;
                    case 7:
                        tndArchive.uistate = TSPReference.Read(impProtobuf);
                        break;
                    case 9:
                        tndArchive.custom_format_list = TSPReference.Read(impProtobuf);
                        break;
                    case 10:
                        tndArchive.printer_id = impProtobuf.ReadString();
                        break;
                    case 11:
                        tndArchive.paper_id = impProtobuf.ReadString();
                        break;
                    case 12:
                        // The page size is decoded into a double array by the shared helper.
                        tndArchive.page_size = ImpNumberHelper.ReadTspSize(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        /// <summary>
        /// Nested archive: its length prefix is consumed before its fields are read.
        /// </summary>
        private void ReadTsaDocumentArchive(ImpProtobuf impProtobuf)
        {
            int tmpLen = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        ReadTSKDocumentArchive(impProtobuf);
                        break;
                    case 3:
                        document_language = impProtobuf.ReadString();
                        break;
                    case 4:
                        // Overwrites any value set by top-level field 3 that was read earlier.
                        calculation_engine = TSPReference.Read(impProtobuf);
                        break;
                    case 5:
                        view_state = TSPReference.Read(impProtobuf);
                        break;
                    case 6:
                        function_browser_state = TSPReference.Read(impProtobuf);
                        break;
                    case 7:
                        tables_custom_format_list = TSPReference.Read(impProtobuf);
                        break;
                    case 9:
                        template_identifier = impProtobuf.ReadString();
                        break;
                    case 12:
                        // Overwrites any value set by top-level field 9 that was read earlier.
                        custom_format_list = TSPReference.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        /// <summary>
        /// Only the annotation author storage reference in field 7 is kept; all other fields are
        /// skipped.
        /// </summary>
        private void ReadTSKDocumentArchive(ImpProtobuf impProtobuf)
        {
            int tmpLen = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 7:
                        annotation_author_storage = TSPReference.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }
    }
}
