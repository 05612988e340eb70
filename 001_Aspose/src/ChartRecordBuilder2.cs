/*
 * Turns each chart of a ChartCollection into records for two ChartBook parts taken from a
 * Hashtable. BuildChartParts draws ids from the shared static NumbersWorkbookSaver.nextId counter,
 * five per chart and one per series. It adds a root entry for each stored id and appends one
 * child-record container per id, covering title, text, value axis, anchor, category axis and
 * series labels. It keeps each chart's ids in a ChartState list. WriteChartReferences then reads
 * that list to add reference records and root links to a second ChartBook, so the two must run in
 * that order on the same instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Aspose;

using Aspose.Cells;
using Aspose.Cells.Charts;

internal sealed class ChartRecordBuilder2
{
    /// <summary>
    /// Points at the ChartState whose ids are being filled in. After BuildChartParts it refers to
    /// the last chart, or keeps its earlier value if the collection is empty.
    /// </summary>
    internal ChartState CurrentChart;
    /// <summary>
    /// Replaced with a new list on every BuildChartParts call, holding one entry per chart in
    /// collection order. WriteChartReferences walks it and reads its Count, so it is null until
    /// BuildChartParts has run.
    /// </summary>
    internal System.Collections.Generic.List<ChartState> ChartEntries;

    public ChartRecordBuilder2()
    {

    }

    internal void BuildChartParts(NumbersWorkbookSaver saver, Hashtable parts, Worksheet sheet, ChartCollection charts)
    {
        // A missing key makes the Hashtable return null, and the cast result then fails on its
        // first member access. The book found here is appended to throughout and passed to aicp at
        // the end.
        ChartBook chartBook = (ChartBook)parts[StringTable.xjd(-301322696)];
        // The avvy list of this record set receives one root entry, made by ChartFactory.mwt(id,
        // 2), for each id that is stored.
        ChildRecordSet rootRecords = (ChildRecordSet)(object)chartBook.aice[1].aich;

        this.ChartEntries = new System.Collections.Generic.List<ChartState>();
        for (int chartIndex = 0; chartIndex < charts.Count; chartIndex++)
        {
            Aspose.Cells.Charts.Chart chart = charts[chartIndex];
            this.CurrentChart = new ChartState(chart);
            this.ChartEntries.Add(this.CurrentChart);

            // Ids come from a static counter shared with the saver and are pre-incremented. If
            // nextId is 100, this chart gets cafn 101, cafo 102, cafp 103, anchor 104 and cafr
            // 105. With three series where only the second shows values, series ids 106 to 108 are
            // drawn, only 107 is kept, and the next chart starts at 109.
            this.CurrentChart.cafn = ++NumbersWorkbookSaver.nextId;
            rootRecords.avvy.Add(ChartFactory.mwt(this.CurrentChart.cafn, 2));

            this.CurrentChart.cafo = ++NumbersWorkbookSaver.nextId;
            rootRecords.avvy.Add(ChartFactory.mwt(this.CurrentChart.cafo, 2));
            this.CurrentChart.cafp = ++NumbersWorkbookSaver.nextId;
            rootRecords.avvy.Add(ChartFactory.mwt(this.CurrentChart.cafp, 2));
            this.CurrentChart.anchor = ++NumbersWorkbookSaver.nextId;
            rootRecords.avvy.Add(ChartFactory.mwt(this.CurrentChart.anchor, 2));
            this.CurrentChart.cafr = ++NumbersWorkbookSaver.nextId;
            rootRecords.avvy.Add(ChartFactory.mwt(this.CurrentChart.cafr, 2));

            // This one zero-length array is the value of both slot-10000 records built below, in
            // the cafo container and the anchor container.
            byte[] emptyBytes = new byte[0];
            // Each ChartFactory.mwt(chartBook, id, code, ...) call comes directly before the
            // container appended for that id. The codes are 5023 for cafn, 5025 for cafo, 5027 for
            // cafp, anchor and cafr, and 5029 for each series.
            ChartFactory.mwt(chartBook, this.CurrentChart.cafn, 5023, StringTable.xjd(-301278418));

            // The cafn container holds a shape-name child set followed by an end child set, in
            // that order.
            ChildRecordSet bufContainer = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322728)], true);

            ChildRecordSet bufShapeName = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322625)]);
            String valueStr = null;
            // Without a title, the shape-name set is still added but holds no value records. With
            // a title, slot 21 gets true and slot 23 gets the title text.
            if (chart.Title != null)
            {
                valueStr = chart.Title.Text;

                CellValueNode we = (CellValueNode)FormulaRecordReader2.NewRecord((FileTarget)bufShapeName.avvv.biby[21], new ParseToken(21, (FormatCode)0), true);
                bufShapeName.avvx.Add(we);
                CellValueNode we2 = (CellValueNode)FormulaRecordReader2.NewRecord((FileTarget)bufShapeName.avvv.biby[23], new ParseToken(23, (FormatCode)2), valueStr);
                bufShapeName.avvx.Add(we2);
            }
            // Every child set in this method is finished the same way: Kind is set, bcoc is taken
            // from ComputeSize, and then Payload is set to 2. The size is always computed before
            // Payload is assigned.
            bufShapeName.avvw.Kind = 10000;
            bufShapeName.bcoc = bufShapeName.ComputeSize();
            bufShapeName.avvw.Payload = (FormatCode)2;
            bufContainer.avvy.Add(bufShapeName);

            // End child sets use Kind 1 and carry no value records. One closes each container
            // built in this method.
            ChildRecordSet bufEnd = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279476)]);
            bufEnd.avvw.Kind = 1;
            bufEnd.bcoc = bufEnd.ComputeSize();
            bufEnd.avvw.Payload = (FormatCode)2;
            bufContainer.avvy.Add(bufEnd);

            // The container is wrapped in a new ChartBook and appended to chartBook, after the mwt
            // call that registered cafn.
            ChartBook.aici(chartBook, new ChartBook(bufContainer));

            //text 
            ChartFactory.mwt(chartBook, this.CurrentChart.cafo, 5025, StringTable.xjd(-301278418));

            // The cafo container has a single slot-10000 record holding the empty array, then an
            // end set, and no title.
            ChildRecordSet bufContainerText = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322668)], true);

            ExpressionToken bufCharTextBytesId = FormulaRecordReader2.NewExpressionRecord((FileTarget)bufContainerText.avvv.biby[10000], new ParseToken(10000, (FormatCode)2), emptyBytes);
            bufContainerText.avvx.Add(bufCharTextBytesId);

            bufEnd = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279476)]);
            bufEnd.avvw.Kind = 1;
            bufEnd.bcoc = bufEnd.ComputeSize();
            bufEnd.avvw.Payload = (FormatCode)2;
            bufContainerText.avvy.Add(bufEnd);

            ChartBook.aici(chartBook, new ChartBook(bufContainerText));

            //value y
            ChartFactory.mwt(chartBook, this.CurrentChart.cafp, 5027, StringTable.xjd(-301278418));

            // The cafp container follows the same shape as the title container. It reads the
            // value-axis title into slots 14 and 16 instead, and also adds slots 10001 and 10002.
            ChildRecordSet bufContainerValue = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322326)], true);

            ChildRecordSet bufShapeName2 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322355)]);
            // valueStr keeps its earlier value when this test fails, but it is read only inside
            // the branch, right after being set.
            if (chart.ValueAxis.Title.Text != null)
            {
                valueStr = chart.ValueAxis.Title.Text;

                CellValueNode we = (CellValueNode)FormulaRecordReader2.NewRecord((FileTarget)bufShapeName2.avvv.biby[14], new ParseToken(14, (FormatCode)0), true);
                bufShapeName2.avvx.Add(we);
                CellValueNode we2 = (CellValueNode)FormulaRecordReader2.NewRecord((FileTarget)bufShapeName2.avvv.biby[16], new ParseToken(16, (FormatCode)2), valueStr);
                bufShapeName2.avvx.Add(we2);
            }
            bufShapeName2.avvw.Kind = 10000;
            bufShapeName2.bcoc = bufShapeName2.ComputeSize();
            bufShapeName2.avvw.Payload = (FormatCode)2;
            bufContainerValue.avvy.Add(bufShapeName2);

            // Slots 10001 and 10002 both get the long value 1, in that order, in the cafp, anchor,
            // cafr and series containers. They do not appear in the cafn and cafo containers.
            ExpressionToken bufMaximum = FormulaRecordReader2.NewExpressionRecord((FileTarget)bufContainerValue.avvv.biby[10001], new ParseToken(10001, (FormatCode)0), (long)1);
            bufContainerValue.avvx.Add(bufMaximum);
            ExpressionToken bufReverse = FormulaRecordReader2.NewExpressionRecord((FileTarget)bufContainerValue.avvv.biby[10002], new ParseToken(10002, (FormatCode)0), (long)1);
            bufContainerValue.avvx.Add(bufReverse);

            bufEnd = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279476)]);
            bufEnd.avvw.Kind = 1;
            bufEnd.bcoc = bufEnd.ComputeSize();
            bufEnd.avvw.Payload = (FormatCode)2;
            bufContainerValue.avvy.Add(bufEnd);

            ChartBook.aici(chartBook, new ChartBook(bufContainerValue));

            // The anchor id uses the same code 5027 and the same catalog key as cafp and cafr. Its
            // container holds the empty-bytes record at slot 10000 instead of an axis title.
            ChartFactory.mwt(chartBook, this.CurrentChart.anchor, 5027, StringTable.xjd(-301278418));

            ChildRecordSet bufContainerValueX = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322326)], true);

            ExpressionToken bufCharTextBytesId2 = FormulaRecordReader2.NewExpressionRecord((FileTarget)bufContainerValueX.avvv.biby[10000], new ParseToken(10000, (FormatCode)2), emptyBytes);
            bufContainerValueX.avvx.Add(bufCharTextBytesId2);
            bufMaximum = FormulaRecordReader2.NewExpressionRecord((FileTarget)bufContainerValueX.avvv.biby[10001], new ParseToken(10001, (FormatCode)0), (long)1);
            bufContainerValueX.avvx.Add(bufMaximum);
            bufReverse = FormulaRecordReader2.NewExpressionRecord((FileTarget)bufContainerValueX.avvv.biby[10002], new ParseToken(10002, (FormatCode)0), (long)1);
            bufContainerValueX.avvx.Add(bufReverse);

            bufEnd = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279476)]);
            bufEnd.avvw.Kind = 1;
            bufEnd.bcoc = bufEnd.ComputeSize();
            bufEnd.avvw.Payload = (FormatCode)2;
            bufContainerValueX.avvy.Add(bufEnd);

            ChartBook.aici(chartBook, new ChartBook(bufContainerValueX));

            ChartFactory.mwt(chartBook, this.CurrentChart.cafr, 5027, StringTable.xjd(-301278418));

            // The locals are reused for the cafr container. The earlier objects were already
            // appended, so reassigning the variables leaves those records unchanged.
            bufContainerValueX = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322326)], true);
            bufShapeName2 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322355)]);
            // The category-axis title uses slots 13 and 15, whereas the value axis uses 14 and 16.
            if (chart.CategoryAxis.Title.Text != null)
            {
                valueStr = chart.CategoryAxis.Title.Text;

                CellValueNode we = (CellValueNode)FormulaRecordReader2.NewRecord((FileTarget)bufShapeName2.avvv.biby[13], new ParseToken(13, (FormatCode)0), true);
                bufShapeName2.avvx.Add(we);
                CellValueNode we2 = (CellValueNode)FormulaRecordReader2.NewRecord((FileTarget)bufShapeName2.avvv.biby[15], new ParseToken(15, (FormatCode)2), valueStr);
                bufShapeName2.avvx.Add(we2);
            }
            bufShapeName2.avvw.Kind = 10000;
            bufShapeName2.bcoc = bufShapeName2.ComputeSize();
            bufShapeName2.avvw.Payload = (FormatCode)2;
            bufContainerValueX.avvy.Add(bufShapeName2);

            bufMaximum = FormulaRecordReader2.NewExpressionRecord((FileTarget)bufContainerValueX.avvv.biby[10001], new ParseToken(10001, (FormatCode)0), (long)1);
            bufContainerValueX.avvx.Add(bufMaximum);
            bufReverse = FormulaRecordReader2.NewExpressionRecord((FileTarget)bufContainerValueX.avvv.biby[10002], new ParseToken(10002, (FormatCode)0), (long)1);
            bufContainerValueX.avvx.Add(bufReverse);

            bufEnd = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279476)]);
            bufEnd.avvw.Kind = 1;
            bufEnd.bcoc = bufEnd.ComputeSize();
            bufEnd.avvw.Payload = (FormatCode)2;
            bufContainerValueX.avvy.Add(bufEnd);

            ChartBook.aici(chartBook, new ChartBook(bufContainerValueX));


            // A series id is drawn for every series, but it is stored, with a record and root
            // entry, only when ShowValue is true. As a result, ids keep increasing even for
            // series that have no labels.
            for (int seriesIndex = 0; seriesIndex < chart.NSeries.Count; seriesIndex++)
            {
                long seriesId = ++NumbersWorkbookSaver.nextId;
                if (chart.NSeries[seriesIndex].DataLabels.ShowValue == true)
                {
                    // bgfz(seriesId) stores the id in cafs. WriteChartReferences later reads cafs
                    // by index, with bgfz() as the loop bound, so stored ids keep series order.
                    this.CurrentChart.cafs.bgfz(seriesId);
                    rootRecords.avvy.Add(ChartFactory.mwt(seriesId, 2));

                    // Each labelled series gets its own container, registered with code 5029. It
                    // holds one data-label child set, slots 10001 and 10002, and an end set.
                    ChildRecordSet bufContainerSeriesValue = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322274)], true);

                    ChartFactory.mwt(chartBook, seriesId, 5029, StringTable.xjd(-301278418));

                    ChildRecordSet bufDataLabel = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301322441)]);
                    CellValueNode we = null;
                    switch (chart.Type)
                    {
                        case ChartType.Area:
                            we = (CellValueNode)FormulaRecordReader2.NewRecord((FileTarget)bufDataLabel.avvv.biby[38], new ParseToken(38, (FormatCode)0), true);
                            break;
                        case ChartType.Bar:
                        case ChartType.Column:
                        case ChartType.BarStacked:
                            we = (CellValueNode)FormulaRecordReader2.NewRecord((FileTarget)bufDataLabel.avvv.biby[39], new ParseToken(39, (FormatCode)0), true);
                            break;
                        case ChartType.Bubble:
                            we = (CellValueNode)FormulaRecordReader2.NewRecord((FileTarget)bufDataLabel.avvv.biby[40], new ParseToken(40, (FormatCode)0), true);
                            break;
                        case ChartType.Line:
                            we = (CellValueNode)FormulaRecordReader2.NewRecord((FileTarget)bufDataLabel.avvv.biby[42], new ParseToken(42, (FormatCode)0), true);
                            break;
                        case ChartType.Pie:
                            we = (CellValueNode)FormulaRecordReader2.NewRecord((FileTarget)bufDataLabel.avvv.biby[44], new ParseToken(44, (FormatCode)0), true);
                            break;
                        case ChartType.Scatter:
                            we = (CellValueNode)FormulaRecordReader2.NewRecord((FileTarget)bufDataLabel.avvv.biby[45], new ParseToken(45, (FormatCode)0), true);
                            break;
                        case ChartType.Radar:
                            we = (CellValueNode)FormulaRecordReader2.NewRecord((FileTarget)bufDataLabel.avvv.biby[162], new ParseToken(162, (FormatCode)0), true);
                            break;
                        default:
                            we = (CellValueNode)FormulaRecordReader2.NewRecord((FileTarget)bufDataLabel.avvv.biby[41], new ParseToken(41, (FormatCode)0), true);
                            break;
                    }
                    bufDataLabel.avvx.Add(we);
                    bufDataLabel.avvw.Kind = 10000;
                    bufDataLabel.bcoc = bufDataLabel.ComputeSize();
                    bufDataLabel.avvw.Payload = (FormatCode)2;
                    bufContainerSeriesValue.avvy.Add(bufDataLabel);

                    ExpressionToken bufMaximum3 = FormulaRecordReader2.NewExpressionRecord((FileTarget)bufContainerSeriesValue.avvv.biby[10001], new ParseToken(10001, (FormatCode)0), (long)1);
                    bufContainerSeriesValue.avvx.Add(bufMaximum3);
                    ExpressionToken bufReverse3 = FormulaRecordReader2.NewExpressionRecord((FileTarget)bufContainerSeriesValue.avvv.biby[10002], new ParseToken(10002, (FormatCode)0), (long)1);
                    bufContainerSeriesValue.avvx.Add(bufReverse3);

                    bufEnd = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279476)]);
                    bufEnd.avvw.Kind = 1;
                    bufEnd.bcoc = bufEnd.ComputeSize();
                    bufEnd.avvw.Payload = (FormatCode)2;
                    bufContainerSeriesValue.avvy.Add(bufEnd);

                    ChartBook.aici(chartBook, new ChartBook(bufContainerSeriesValue));

                }//end if

            }//end foreach
        }
        // aicp runs once after all charts are appended. With zero charts, no ids are drawn,
        // ChartEntries becomes an empty list, and aicp still runs.
        ChartBook.aicp(chartBook);
    }

    /// <summary>
    /// Writes to the ChartBook under a different key from BuildChartParts. It uses the ids from the
    /// latest BuildChartParts call on this instance, in the order they were drawn there.
    /// </summary>
    internal void WriteChartReferences(NumbersWorkbookSaver saver, Hashtable parts, Worksheet sheet, ChartCollection charts)
    {
        ChartBook chartBook = (ChartBook)parts[StringTable.xjd(-301281074)];

        bool bHasChartRecord = false;

        // Looks among the children of aice[1].aich for a set with the name given by this key whose
        // first value record has amsn 61. If one is found, a repeated call skips the add below.
        foreach (ChildRecordSet bufItem in ((ChildRecordSet)(object)chartBook.aice[1].aich).avvy)
        {
            if (bufItem.avvv.Name == StringTable.xjd(-301281227))
            {
                if ((long)((CellValueNode)(object)bufItem.avvx[0]).amsn == 61L)
                {
                    bHasChartRecord = true;
                    break;
                }

            }
        }
        if (bHasChartRecord == false)
        {
            // When no match exists, styleWriter.azoh adds a record for 61 before any of the
            // reference records that pass 61.
            saver.styleWriter.azoh(chartBook, 61L, StringTable.xjd(-301322490), (string)null);
        }

        // For each chart, a reference node is made and appended for every stored id. The five
        // fixed ids come first, in the same order as in BuildChartParts, followed by the series
        // ids.
        for (int entryIndex = 0; entryIndex < this.ChartEntries.Count; entryIndex++)
        {
            ChartState cr = this.ChartEntries[entryIndex];
            ChildNode node = saver.styleWriter.azoh(cr.cafn);
            ChartBook.aici(chartBook, StringTable.xjd(-301279984), 61L, node, StringTable.xjd(-301323640));

            node = saver.styleWriter.azoh(cr.cafo);
            ChartBook.aici(chartBook, StringTable.xjd(-301279984), 61L, node, StringTable.xjd(-301323640));

            node = saver.styleWriter.azoh(cr.cafp);
            ChartBook.aici(chartBook, StringTable.xjd(-301279984), 61L, node, StringTable.xjd(-301323640));

            node = saver.styleWriter.azoh(cr.anchor);
            ChartBook.aici(chartBook, StringTable.xjd(-301279984), 61L, node, StringTable.xjd(-301323640));

            node = saver.styleWriter.azoh(cr.cafr);
            ChartBook.aici(chartBook, StringTable.xjd(-301279984), 61L, node, StringTable.xjd(-301323640));

            for (int seriesIndex = 0; seriesIndex < cr.cafs.bgfz(); seriesIndex++)
            {
                node = saver.styleWriter.azoh(cr.cafs[seriesIndex]);
                ChartBook.aici(chartBook, StringTable.xjd(-301279984), 61L, node, StringTable.xjd(-301323640));
            }
        }

        // The second pass links each id to SheetLayoutBuilder.RootId in the same order as the
        // first pass. It runs only after all reference records have been appended.
        long rootId = SheetLayoutBuilder.RootId;
        for (int entryIndex = 0; entryIndex < this.ChartEntries.Count; entryIndex++)
        {
            ChartState cr = this.ChartEntries[entryIndex];
            saver.styleWriter.azoh(chartBook, rootId, 61L, cr.cafn, false);
            saver.styleWriter.azoh(chartBook, rootId, 61L, cr.cafo, false);
            saver.styleWriter.azoh(chartBook, rootId, 61L, cr.cafp, false);
            saver.styleWriter.azoh(chartBook, rootId, 61L, cr.anchor, false);
            saver.styleWriter.azoh(chartBook, rootId, 61L, cr.cafr, false);

            for (int seriesIndex = 0; seriesIndex < cr.cafs.bgfz(); seriesIndex++)
            {
                saver.styleWriter.azoh(chartBook, rootId, 61L, cr.cafs[seriesIndex], false);
            }
        }
        // aicp runs once after both passes, as it does at the end of BuildChartParts.
        ChartBook.aicp(chartBook);
    }

}
