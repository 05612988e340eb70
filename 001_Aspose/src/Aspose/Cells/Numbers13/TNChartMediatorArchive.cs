/*
 * Reads a chart mediator message from a Numbers table and collects the chart's data, row-label and
 * column-label formulas as areas resolved against a worksheet. Read walks the top-level fields;
 * the nested mediator base archive is skipped entirely. The formula storage parses each formula
 * with TSCEFormulaArchive and appends its area to one of three lists through ToMediatorArea. While
 * a formula is parsed, chart_ref_flag on the shared table model archive is set, and it is cleared
 * when the formula storage ends. Direction and scheme are stored as read.
 */
using System;
using System.Collections;

using Aspose.Cells.CellsSs;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    class TNChartMediatorArchive
    {
        /// <summary>
        /// Table model handed to every formula parser; its chart_ref_flag is switched here around
        /// formula parsing.
        /// </summary>
        TSTTableModelArchive tableModelArchive;
        internal Numbers13Data numbers13Data;
        /// <summary>
        /// A single parse context built for the given sheet in loading mode and reused for every
        /// formula.
        /// </summary>
        internal FormulaParseRelInfo relInfo;
        /// <summary>
        /// Starts at 2 and keeps that value unless field 5 is present.
        /// </summary>
        internal Int32 direction;
        internal ArrayList data_formulae;
        internal ArrayList row_label_formulae;
        internal ArrayList col_label_formulae;
        internal String entity_id;
        internal Int32 scheme;
        internal TNChartMediatorArchive(Numbers13Data data, TSTTableModelArchive tableModelArchive, Worksheet sheet)
        {
            direction = 2;
            this.relInfo = new FormulaParseRelInfo(sheet, CellsProcessType.Loading, true);
            numbers13Data = data;

            data_formulae = new ArrayList();
            row_label_formulae = new ArrayList();
            col_label_formulae = new ArrayList();
            entity_id = null;
            this.tableModelArchive = tableModelArchive;
        }

        /// <summary>
        /// Expects the stream at the start of the message body with no length prefix; a field index
        /// of 0 returns.
        /// </summary>
        internal void Read(ImpProtobuf impProtobuf)
        {
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        ReadTSCHChartMediatorArchive(impProtobuf);
                        break;
                    case 2:
                        entity_id = impProtobuf.ReadString();
                        break;
                    case 3:
                        ReadChartMediatorFormulaStorage(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        private void ReadTSCHChartMediatorArchive(ImpProtobuf impProtobuf)
        {
            // Consumes the length prefix and then skips every field of this nested archive.
            int tmpLen = impProtobuf.ReadLength();

            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        private void ReadChartMediatorFormulaStorage(ImpProtobuf impProtobuf)
        {
            int tmpLen = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        // The flag is cleared only on this normal end of the formula storage.
                        tableModelArchive.chart_ref_flag = false;
                        return;
                    case 1:
                        TSCEFormulaArchive dataFormula = new TSCEFormulaArchive(tableModelArchive, numbers13Data);
                        // Set before Read so that the formula parser sees the chart-reference mode
                        // while it decodes.
                        tableModelArchive.chart_ref_flag = true;
                        dataFormula.Read(impProtobuf, relInfo);
                        // Each occurrence appends, so a repeated field 1 yields several areas in
                        // stream order.
                        dataFormula.ToMediatorArea(relInfo, data_formulae);
                        break;
                    case 3:
                        TSCEFormulaArchive rowLabelFormula = new TSCEFormulaArchive(tableModelArchive, numbers13Data);
                        tableModelArchive.chart_ref_flag = true;
                        rowLabelFormula.Read(impProtobuf, relInfo);
                        rowLabelFormula.ToMediatorArea(relInfo, row_label_formulae);
                        break;
                    case 4:
                        TSCEFormulaArchive colLabelFormula = new TSCEFormulaArchive(tableModelArchive, numbers13Data);
                        tableModelArchive.chart_ref_flag = true;
                        colLabelFormula.Read(impProtobuf, relInfo);
                        colLabelFormula.ToMediatorArea(relInfo, col_label_formulae);
                        break;
                    case 5:
                        direction = impProtobuf.ReadInt32();
                        break;
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                        // Fields 6 through 10 all write scheme, so the last one read in the stream
                        // decides its value.
                        scheme = impProtobuf.ReadInt32();
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }
    }
}
