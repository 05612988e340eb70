/*
 * Works out the per-cell styles for four of the classic pivot table auto-format layouts, one
 * method per layout, each called on an already prepared calculator. Every method first passes
 * styles from PivotTableStyle03Helper to the shared Handle… and Clean… area methods in a fixed
 * order. It then walks the string tags in columnStyleProp and rowStyleProp to add stripes and
 * borders that depend on field nesting. Each cell edit follows the same three steps: take the
 * cell's current style from m_PivotTable._mainStyleCache through GetDefaultInitStyle, merge an
 * element into it with CmfHelper.ApplyTableStyleElement, and write the result back. The merge
 * result goes into mainStyleBorders, and the value returned by pivotStyles.Add goes back into the
 * cache. Because later steps merge into what earlier steps left in those two arrays, the call
 * order inside each method decides the final look.
 */
using Aspose.Cells.Tables;

namespace Aspose.Cells.Pivot
{
    internal partial class PivotStyleCalculator
    {
        /// <summary>
        /// Builds the table 3 layout: the area styles first, then alternating stripes under level-1
        /// column headings, borders around row sub-headings, left borders for level-2 column groups
        /// and left borders on row sub-heading cells.
        /// </summary>
        private void HandleAutoFormatTable3()
        {
            // The whole-table style is handed over before every narrower area, so the narrower
            // elements are merged on top of it.
            Style FormatStyle = PivotTableStyle03Helper.CreateStyleTable3WholeTable(this.Sheets);
            this.HandleWholeTableStyle(FormatStyle);
            Style SecondAreaStellStyle = PivotTableStyle03Helper.CreateStyleTable3PageLabel(this.Sheets);
            this.HandlePageFieldLabelsStyle(SecondAreaStellStyle);
            Style ThirdAreaStellStyle = PivotTableStyle03Helper.CreateStyleTable3FirstColumnBorder(this.Sheets);
            this.HandleFirstColumnStyle(ThirdAreaStellStyle);
            Style FourthAreaStellStyle = PivotTableStyle03Helper.CreateStyleTable3HeaderCell(this.Sheets);
            this.HandleFirstHeaderCell(FourthAreaStellStyle);
            Style RowTitleStyle = PivotTableStyle03Helper.CreateStyleTable3RowTitle(this.Sheets);
            this.HandleRowTitleStyle(RowTitleStyle);
            Style ColumnTitleStyle = PivotTableStyle03Helper.CreateStyleTable3ColumnTitle(this.Sheets);
            this.HandleColumnTitleStyle(ColumnTitleStyle);
            // A single column-heading style is passed for all three sub-heading levels, so nested
            // column headings look the same at every depth.
            Style AssignStyle = PivotTableStyle03Helper.CreateStyleTable3ColumnHeading1(this.Sheets);
            Style SmallStyle = AssignStyle;
            Style TinyStyle = AssignStyle;
            this.HandleColumnSubHeadingStyle(AssignStyle, SmallStyle, TinyStyle);
            Style HandleStyle = PivotTableStyle03Helper.CreateStyleTable3RowHeader0(this.Sheets);
            this.HandleRowHeader1WithoutBorderStyle(HandleStyle);
            // The last subtotal argument reuses the level-2 style, so subtotals below level 2
            // share that look.
            Style SubTotalStyle1 = PivotTableStyle03Helper.CreateStyleTable3RowSubTotal1(this.Sheets);
            Style SubTotalStyle2 = PivotTableStyle03Helper.CreateStyleTable3RowSubTotal2(this.Sheets);
            Style LastSubTotalStyle = SubTotalStyle2;
            this.HandleSubTotalRowStyle(SubTotalStyle1, SubTotalStyle2, LastSubTotalStyle);
            // The center-alignment style goes to the column-heading part of the data area, before
            // the italic data styling.
            Style DataAreaToGapStyle = PivotTableStyle03Helper.CreateStyleCenterAlignment(this.Sheets);
            this.HandleColumnHeadingDataArea(DataAreaToGapStyle);
            Style ItalicStyle = PivotTableStyle03Helper.CreateStyleItalicFont(this.Sheets);
            this.HandleDataAreaItalicStyle(ItalicStyle);
            // The last row sub-heading gets its italic style from a second helper call instead of
            // reusing ItalicStyle.
            Style RowSubHeadingStyle = PivotTableStyle03Helper.CreateStyleItalicFont(this.Sheets);
            this.HandleLastRowSubHeadingStyle(RowSubHeadingStyle);
            Style RowGrandTotalStyle = PivotTableStyle03Helper.CreateStyleTable3GrandRowTotalStyle(this.Sheets);
            this.HandleGrandTotalRow(RowGrandTotalStyle);
            Style ColumnGrandTotalStyle = PivotTableStyle03Helper.CreateStyleTable3GrandTotalColumnStyle(this.Sheets);
            this.HandleGrandTotalColumn(ColumnGrandTotalStyle);
            Style TableHeaderStyle = PivotTableStyle03Helper.CreateStyleTable3GrandTotalColumnHeaderStyle(this.Sheets);
            // Passes false, where table 6 passes true with its own clean style.
            this.CleanColumnTotalHeader(TableHeaderStyle, false);
            int RowIndex;
            // Turns the sheet row of the first data row into a row index in the style cache, which
            // starts at the pivot table's top row: with firstDataRow 7 and _row 3 the data starts
            // at cache row 4. rowStyleProp is indexed from this row, so rowStyleProp[0] describes
            // cache row 4.
            RowIndex = this.m_PivotTable.firstDataRow - this.m_PivotTable._row;

            // Column stripes need at least two column fields, because they group the columns under
            // each outer (level 1) column item.
            if (this.columnFieldsCount >= 2)
            {
                // Cache column of the first data column. columnStyleProp is indexed relative to
                // it, so the column tag of cache column c is columnStyleProp[c -
                // pivotTableCacheDataCol].
                int pivotTableCacheDataCol = this.m_PivotTable.firstDataCol - this.m_PivotTable._column;
                int listInitIndex;
                int listInitIndex2;

                listInitIndex = pivotTableCacheDataCol;
                listInitIndex2 = pivotTableCacheDataCol;
                // Starts as true, so the first level-1 group gets a stripe, the next does not, and
                // so on, toggled at each level-1 heading the outer loop stops on.
                bool applyStripe = true;
                // The loop moves on through listInitIndex2. When a column starts no stripe,
                // listInitIndex2 equals listInitIndex and the ++ at the end of the body moves on
                // by one. After a stripe it holds the column where the scan stopped, and the ++
                // resumes one column past that.
                for (; listInitIndex < this.mainStyleCacheColumnCount; listInitIndex = listInitIndex2)
                {
                    string listStyle = ((string)this.columnStyleProp[listInitIndex - pivotTableCacheDataCol]);
                    if (listStyle != null)
                    {
                        if (listStyle.StartsWith("columnsubtitle"))
                        {
                            // Column tags have the form "columnsubtitle" followed by '+'-separated
                            // field levels. For "columnsubtitle1+2" the text after the prefix is
                            // "1+2", which gives the array {1, 2}.
                            int[] IndexNumbers = this.ConvertStringArrayToIntArray(listStyle.Substring(("columnsubtitle").Length).Split('+'));

                            // Only columns whose first level is 1 (outer column field headings)
                            // start or skip a stripe.
                            if (IndexNumbers[0] == 1)
                            {
                                if (!applyStripe)
                                {
                                    applyStripe = true;
                                }
                                else
                                {
                                    // Scans right from the heading for the end of its group: the
                                    // next "columnsubtotal1" column or the next level-1 heading,
                                    // whichever comes first.
                                    applyStripe = false;
                                    listInitIndex2 = listInitIndex + 1;
                                    for (; listInitIndex2 < this.mainStyleCacheColumnCount; listInitIndex2++)
                                    {
                                        listStyle = (string)this.columnStyleProp[listInitIndex2 - pivotTableCacheDataCol];
                                        if (listStyle != null)
                                        {
                                            if (listStyle.Equals("columnsubtotal1"))
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                if (listStyle.StartsWith("columnsubtitle"))
                                                {
                                                    IndexNumbers = this.ConvertStringArrayToIntArray(listStyle.Substring(("columnsubtitle").Length).Split('+'));
                                                    if (IndexNumbers[0] == 1)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // When the scan runs off the right edge, the end is clamped to
                                    // the last cache column. The stripe then covers the columns
                                    // before it, and the ++ at the end of the outer body ends the
                                    // loop.
                                    if (listInitIndex2 == this.mainStyleCacheColumnCount)
                                    {
                                        listInitIndex2 = this.mainStyleCacheColumnCount - 1;
                                    }

                                    // Three elements: one for the heading row, one for data cells
                                    // under sub-heading columns, and one for the other data
                                    // columns in the stripe (such as total columns).
                                    Style StgPrompt = PivotTableStyle03Helper.CreateStyleTable3ColumnStripeTitleStyle(this.Sheets);
                                    Style SELECTORaCHOICES = PivotTableStyle03Helper.CreateStyleTable3ColumnStripeDataStyle(this.Sheets);
                                    Style GRADIENTNUM4 = PivotTableStyle03Helper.CreateStyleTable3ColumnStripeDataTotalStyle(this.Sheets);
                                    Style lineItem = null;
                                    // Stripes every column from the level-1 heading up to, not
                                    // including, the column where the scan stopped.
                                    for (int i = listInitIndex; i < listInitIndex2; i++)
                                    {
                                        // A fresh BorderCopyOptions with no side set is shared by
                                        // the heading cell and the data cells of this column.
                                        BorderCopyOptions FieldValues = new BorderCopyOptions();
                                        // Cache row 1 is the row of the column items under the
                                        // column-field title row, so the stripe heading is painted
                                        // there. The merged style is added to pivotStyles, and the
                                        // returned value replaces the cache entry.
                                        Style OnLocationMove = this.GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[1, i]);
                                        this.mainStyleBorders[1, i] = CmfHelper.ApplyTableStyleElement(OnLocationMove
                                            , StgPrompt, FieldValues, 3, this.mainStyleBorders[1, i]);
                                        this.m_PivotTable._mainStyleCache[1, i] = this.m_PivotTable.pivotStyles.Add(OnLocationMove);
                                        // Recomputed on each pass, but it always gives the same
                                        // first data row offset as before.
                                        RowIndex = this.m_PivotTable.firstDataRow - this.m_PivotTable._row;
                                        listStyle = (string)this.columnStyleProp[i - pivotTableCacheDataCol];
                                        // Uses the data-stripe style for columns tagged as
                                        // sub-headings and the total-stripe style for any other
                                        // column, including untagged ones.
                                        if (listStyle != null && listStyle.StartsWith("columnsubtitle"))
                                        {
                                            lineItem = SELECTORaCHOICES;
                                        }
                                        else
                                        {
                                            lineItem = GRADIENTNUM4;
                                        }

                                        for (int capturedRow = RowIndex; capturedRow < this.mainStyleCacheRowCount; capturedRow++)
                                        {
                                            // Rows tagged "blank" keep their look inside the
                                            // stripe. Untagged rows (null) are still striped.
                                            string resultantStyle = (string)this.rowStyleProp[capturedRow - RowIndex];
                                            if (resultantStyle != null && resultantStyle.Equals("blank"))
                                            {
                                                continue;
                                            }
                                            Style totalLabelStyle = this.GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[capturedRow, i]);
                                            this.mainStyleBorders[capturedRow, i] = CmfHelper.ApplyTableStyleElement(totalLabelStyle, lineItem, FieldValues, 3, this.mainStyleBorders[capturedRow, i]);
                                            this.m_PivotTable._mainStyleCache[capturedRow, i] = this.m_PivotTable.pivotStyles.Add(totalLabelStyle);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Moves the outer loop on, by one column if no stripe was drawn or past the
                    // scan's stopping column if one was.
                    listInitIndex2++;
                }
            }

            // Second pass, row by row over the data area: rows whose tag starts with "rowsubtitle"
            // get borders from the levels in the tag.
            RowIndex = this.m_PivotTable.firstDataRow - this.m_PivotTable._row;
            for (int RG = RowIndex; RG < this.mainStyleCacheRowCount; RG++)
            {
                string collectorStyle = (string)this.rowStyleProp[RG - RowIndex];
                if (collectorStyle != null)
                {
                    if (collectorStyle.StartsWith("rowsubtitle"))
                    {
                        // Row tags follow the same pattern as column tags: "rowsubtitle1+2" gives
                        // {1, 2}.
                        int[] indices = ConvertStringArrayToIntArray(collectorStyle.Substring(("rowsubtitle").Length).Split('+'));
                        // A row that opens an outer (level 1) row item gets a top border across
                        // every cache column, starting at 0, so the row label columns are
                        // included. HighestPrivelege is passed as the priority.
                        if (indices[0] == 1)
                        {
                            Style ConfusionStyle = PivotTableStyle03Helper.CreateStyleTable3SubHeading1BorderStyle(this.Sheets);
                            for (int col = 0; col < this.mainStyleCacheColumnCount; col++)
                            {
                                BorderCopyOptions omissionOption = new BorderCopyOptions();
                                omissionOption.IsTop = true;
                                Style tempStyle = this.GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[RG, col]);
                                this.mainStyleBorders[RG, col] = CmfHelper.ApplyTableStyleElement(tempStyle
                                    , ConfusionStyle, omissionOption
                                    , HighestPrivelege, this.mainStyleBorders[RG, col]);

                                this.m_PivotTable._mainStyleCache[RG, col] = this.m_PivotTable.pivotStyles.Add(tempStyle);
                            }
                        }

                        // When the tag's last level equals the number of row fields, the row is a
                        // sub-heading of the innermost field. Its data cells get a bottom border:
                        // with 2 row fields, "rowsubtitle1+2" and "rowsubtitle2" both match.
                        if (indices[indices.Length - 1] == this.rowFieldsCount)
                        {
                            Style gradientInfoStyle = PivotTableStyle03Helper.CreateStyleTable3SubHeadingLastBorderStyle(this.Sheets);
                            int ColumnIndex = this.m_PivotTable.firstDataCol - this.m_PivotTable._column;
                            for (int col = ColumnIndex; col < this.mainStyleCacheColumnCount; col++)
                            {
                                BorderCopyOptions company = new BorderCopyOptions();

                                // SetVBorderCopyOptions gets the column plus the first and last
                                // data columns, which lets the vertical sides depend on where the
                                // cell sits in the data range. IsBottom is then added on top.
                                this.SetVBorderCopyOptions(company, col, this.m_PivotTable.firstDataCol - this.m_PivotTable._column
                                    , this.mainStyleCacheColumnCount - 1);

                                company.IsBottom = true;
                                Style searchCellStyle = this.GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[RG, col]);
                                this.mainStyleBorders[RG, col] = CmfHelper.ApplyTableStyleElement(searchCellStyle
                                    , gradientInfoStyle, company, 0
                                    , this.mainStyleBorders[RG, col]);

                                this.m_PivotTable._mainStyleCache[RG, col] = this.m_PivotTable.pivotStyles.Add(searchCellStyle);
                            }
                        }
                    }
                }
            }

            // With three or more column fields, each group under a level-2 column heading gets a
            // left border down its heading row and data rows.
            if (this.columnFieldsCount >= 3)
            {
                int PopulateIndex = this.m_PivotTable.firstDataCol - this.m_PivotTable._column;
                int Tour;
                int EntryIndex;
                Tour = PopulateIndex;
                EntryIndex = PopulateIndex;
                for (; Tour < this.mainStyleCacheColumnCount; Tour = EntryIndex)
                {
                    string ListStyle = ((string)this.columnStyleProp[Tour - PopulateIndex]);
                    if (ListStyle != null)
                    {
                        if (ListStyle.StartsWith("columnsubtitle"))
                        {
                            int[] IndexNumbers = this.ConvertStringArrayToIntArray(ListStyle.Substring(("columnsubtitle").Length).Split('+'));
                            // Level 2 may come first in the tag or, for a heading row that starts
                            // both level 1 and level 2 items, second: "columnsubtitle1+2" and
                            // "columnsubtitle2" both match.
                            if (IndexNumbers[0] == 2 || IndexNumbers.Length >= 2 && IndexNumbers[1] == 2)
                            {
                                // The group ends at the next "columnsubtotal2" column or the next
                                // level-2 heading, found by the same scan used for level-1
                                // stripes.
                                EntryIndex = Tour + 1;
                                for (; EntryIndex < this.mainStyleCacheColumnCount; EntryIndex++)
                                {
                                    ListStyle = (string)this.columnStyleProp[EntryIndex - PopulateIndex];
                                    if (ListStyle != null)
                                    {
                                        if (ListStyle.Equals("columnsubtotal2"))
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            if (ListStyle.StartsWith("columnsubtitle"))
                                            {
                                                IndexNumbers = this.ConvertStringArrayToIntArray(ListStyle.Substring(("columnsubtitle").Length).Split('+'));
                                                if (IndexNumbers[0] == 2 || (IndexNumbers.Length >= 2 && IndexNumbers[1] == 2))
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Same clamp as for the stripes: if no end is found, the range
                                // stops before the last cache column and the outer loop ends after
                                // this pass.
                                if (EntryIndex == this.mainStyleCacheColumnCount)
                                {
                                    EntryIndex = this.mainStyleCacheColumnCount - 1;
                                }

                                Style Style1 = PivotTableStyle03Helper.CreateStyleTable3ColumnStripeBorderStyle(this.Sheets);
                                // There is no on/off toggle here, so every level-2 group gets the
                                // border, each column of the group from cache row 2 down.
                                for (int i = Tour; i < EntryIndex; i++)
                                {
                                    BorderCopyOptions Excluders = new BorderCopyOptions();
                                    // Only the left side of Style1 is copied. Since each column in
                                    // the group gets it, the cells in the range get left borders.
                                    Excluders.IsLeft = true;

                                    Style CellGradient = this.GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[2, i]);
                                    this.mainStyleBorders[2, i] = CmfHelper.ApplyTableStyleElement(CellGradient
                                        , Style1, Excluders, HighestPrivelege, this.mainStyleBorders[2, i]);
                                    this.m_PivotTable._mainStyleCache[2, i] = this.m_PivotTable.pivotStyles.Add(CellGradient);
                                    RowIndex = this.m_PivotTable.firstDataRow - this.m_PivotTable._row;
                                    // Unlike the stripe pass, this loop does not skip "blank"
                                    // rows.
                                    for (int row = RowIndex; row < this.mainStyleCacheRowCount; row++)
                                    {
                                        Style templateProgressHeightStyle = this.GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[row, i]);
                                        this.mainStyleBorders[row, i] = CmfHelper.ApplyTableStyleElement(templateProgressHeightStyle
                                            , Style1, Excluders, HighestPrivelege, this.mainStyleBorders[row, i]);
                                        this.m_PivotTable._mainStyleCache[row, i] = this.m_PivotTable.pivotStyles.Add(templateProgressHeightStyle);
                                    }
                                }
                            }
                        }
                    }
                    // Advances the scan in the same way as the level-1 stripe loop.
                    EntryIndex++;
                }
            }

            // With three or more row fields, some row sub-heading cells get a left border in the
            // row label area.
            if (this.rowFieldsCount >= 3)
            {
                // Builds the list of label columns 1, 3, 5… with (rowFieldsCount - 1) / 2 entries:
                // 3 or 4 row fields give {1}, 5 row fields give {1, 3}.
                int nUpdateTypesOffset = (this.rowFieldsCount - 1) / 2;
                System.Collections.ArrayList arrBilDependantStart = new System.Collections.ArrayList();
                int iMaxBilLimit = -1;
                for (int c = 0; c < nUpdateTypesOffset; c++)
                {
                    iMaxBilLimit += 2;
                    arrBilDependantStart.Add(iMaxBilLimit);
                }
                // RowIndex still holds the first data row offset set above, so r - RowIndex
                // indexes rowStyleProp from 0.
                for (int r = RowIndex; r < this.mainStyleCacheRowCount; r++)
                {
                    string listStyle = ((string)this.rowStyleProp[r - RowIndex]);
                    if (listStyle != null)
                    {
                        if (listStyle.StartsWith("rowsubtitle"))
                        {
                            int[] pointIndices = ConvertStringArrayToIntArray(listStyle.Substring(("rowsubtitle").Length).Split('+'));
                            bool popStyle = false;
                            // Every level in the tag is checked on its own. Level n maps to label
                            // column n - 1, and the flag is reset for each level so one match does
                            // not carry over.
                            for (int jj = 0; jj < pointIndices.Length; ++jj)
                            {
                                popStyle = false;
                                // Level 1 maps to column 0, the first label column, which always
                                // qualifies.
                                if ((pointIndices[jj] - 1) == 0)
                                {
                                    popStyle = true;
                                }
                                // Other levels qualify only when their label column is in the odd
                                // list. With 3 row fields, "rowsubtitle2" marks column 1, while
                                // "rowsubtitle3" (column 2) gets no border.
                                if (arrBilDependantStart.Contains(pointIndices[jj] - 1))
                                {
                                    popStyle = true;
                                }

                                if (popStyle)
                                {
                                    Style XColStyle = PivotTableStyle03Helper.CreateStyleTable3RowSubHeadingLeftBorderStyle(this.Sheets);
                                    BorderCopyOptions TargetModifier = new BorderCopyOptions();
                                    TargetModifier.IsLeft = true;
                                    // The cell is in this row, at the label column of the matched
                                    // level, not at a data column.
                                    Style renderStyle = this.GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[r, pointIndices[jj] - 1]);
                                    this.mainStyleBorders[r, pointIndices[jj] - 1] = CmfHelper.ApplyTableStyleElement(renderStyle, XColStyle, TargetModifier, Aspose.Cells.Pivot.PivotStyleCalculator.HighestPrivelege, this.mainStyleBorders[r, pointIndices[jj] - 1]);
                                    this.m_PivotTable._mainStyleCache[r, pointIndices[jj] - 1] = this.m_PivotTable.pivotStyles.Add(renderStyle);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds the table 4 layout: area styles, then left borders and alternating stripes keyed
        /// to level-1 column headings, and finally top borders above outer row items.
        /// </summary>
        private void HandleAutoFormatTable4()
        {
            Style FormatLib = PivotTableStyle03Helper.CreateStyleTable4WholeTable(this.Sheets);
            this.HandleWholeTableStyle(FormatLib);
            Style BaseSpacing = PivotTableStyle03Helper.CreateStyleTable4PageLabel(this.Sheets);
            this.HandlePageFieldLabelsStyle(BaseSpacing);
            Style FormatterColumnItem = PivotTableStyle03Helper.CreateCommonFirstColumnBorder(this.Sheets);
            this.HandleFirstColumnStyle(FormatterColumnItem);
            Style CastCollision = PivotTableStyle03Helper.CreateStyleTable4HeaderCell(this.Sheets);
            this.HandleFirstHeaderCell(CastCollision);
            Style OperationContainerStyle = PivotTableStyle03Helper.CreateStyleTable4RowTitle(this.Sheets);
            this.HandleRowTitleStyle(OperationContainerStyle);
            Style OperationContainerStyle1 = PivotTableStyle03Helper.CreateStyleTable4ColumnTitle(this.Sheets);
            this.HandleColumnTitleStyle(OperationContainerStyle1);
            Style ProgressCheckSecondaryStyle = PivotTableStyle03Helper.CreateStyleTable4ColumnHeading1(this.Sheets);
            Style AssignIndex = ProgressCheckSecondaryStyle;
            Style Equal = ProgressCheckSecondaryStyle;
            this.HandleColumnSubHeadingStyle(ProgressCheckSecondaryStyle, AssignIndex, Equal);
            // Only the level-2 row sub-heading gets a style. The null first and third arguments
            // are passed as they are.
            Style GLOBALGUIDCHARs = null;
            Style PixelsPerInchV1 = PivotTableStyle03Helper.CreateStyleTable4RowHeading2(this.Sheets);
            Style UnitWidthBit1 = null;
            this.HandleRowSubHeadingStyle(GLOBALGUIDCHARs, PixelsPerInchV1, UnitWidthBit1);
            Style MinValueCondition2 = PivotTableStyle03Helper.CreateStyleTable4RowHeader0(this.Sheets);
            this.HandleRowHeader1WithoutBorderStyle(MinValueCondition2);
            Style MaxValueCondition2 = PivotTableStyle03Helper.CreateStyleTable4RowSubTotal1(this.Sheets);
            Style KnownCount = PivotTableStyle03Helper.CreateStyleTable4RowSubTotal2(this.Sheets);
            // No style is passed for the last subtotal level, only for levels 1 and 2.
            Style UnitOfMeasureWidthBit1 = null;
            this.HandleSubTotalRowStyle(MaxValueCondition2, KnownCount, UnitOfMeasureWidthBit1);
            // Blank rows get their own style, and then the blank row header is set with the clean
            // subtotal style.
            Style DataBits = PivotTableStyle03Helper.CreateStyleTable4BlankStyle(this.Sheets);
            this.HandleBlankRowStyle(DataBits);
            Style SendSyncData = PivotTableStyle03Helper.CreateStyleCleanRowSubTotal(this.Sheets);
            this.CleanBlankRowHeader(SendSyncData);
            Style MathEqual = PivotTableStyle03Helper.CreateStyleTable4GrandRowTotalStyle(this.Sheets);
            this.HandleGrandTotalRow(MathEqual);
            Style RawTools = PivotTableStyle03Helper.CreateStyleTable4GrandTotalColumnStyle(this.Sheets);
            this.HandleGrandTotalColumn(RawTools);
            Style LoginDetail = PivotTableStyle03Helper.CreateStyleTable4GrandTotalColumnHeaderStyle(this.Sheets);
            this.CleanColumnTotalHeader(LoginDetail, false);
            // Cache row of the first data row. The left-border calls below start from here.
            int HitResultIndex = this.m_PivotTable.firstDataRow - this.m_PivotTable._row;
            if (this.columnFieldsCount >= 2)
            {
                int Dev = this.m_PivotTable.firstDataCol - this.m_PivotTable._column;
                int Reward;
                int ChargeCycles;
                Reward = Dev;
                ChargeCycles = Dev;
                // Unlike table 3, this flag starts as false, so the first level-1 heading only
                // gets a marked left border and the next one starts a stripe.
                bool DudeForName = false;
                // One left-border element is used for every column in the data area, passed with a
                // true or false last argument.
                Style RedRight = PivotTableStyle03Helper.CreateStyleTable4LeftBorderStyle(this.Sheets);
                for (; Reward < this.mainStyleCacheColumnCount; Reward = ChargeCycles)
                {
                    string GET = ((string)this.columnStyleProp[Reward - Dev]);
                    if (GET != null && GET.StartsWith("columnsubtitle"))
                    {
                        int[] LoadIndexNumbers = this.ConvertStringArrayToIntArray(GET.Substring(("columnsubtitle").Length).Split('+'));
                        // Headings of deeper column levels get a plain left border (false).
                        if (LoadIndexNumbers[0] != 1)
                        {
                            this.HandleDataAreaLeftBorderStyle(RedRight, HitResultIndex, Reward, false);
                        }
                        else if (!DudeForName)
                        {
                            // First of a pair of level-1 headings: left border with true, then set
                            // the flag so the next level-1 heading starts a stripe.
                            this.HandleDataAreaLeftBorderStyle(RedRight, HitResultIndex, Reward, true);
                            DudeForName = true;
                        }
                        else
                        {
                            // Second of a pair: clear the flag and scan right for the end of the
                            // group, stopping at "columnsubtotal1" or the next level-1 heading.
                            DudeForName = false;
                            ChargeCycles = Reward + 1;
                            for (; ChargeCycles < this.mainStyleCacheColumnCount; ChargeCycles++)
                            {
                                GET = (string)this.columnStyleProp[ChargeCycles - Dev];
                                if (GET != null)
                                {
                                    if (GET.Equals("columnsubtotal1"))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        if (GET.StartsWith("columnsubtitle"))
                                        {
                                            LoadIndexNumbers = this.ConvertStringArrayToIntArray(GET.Substring(("columnsubtitle").Length).Split('+'));
                                            if (LoadIndexNumbers[0] == 1)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // Same clamp as in table 3. If no end is found, the stripe stops
                            // before the last cache column.
                            if (ChargeCycles == this.mainStyleCacheColumnCount)
                            {
                                ChargeCycles = this.mainStyleCacheColumnCount - 1;
                            }

                            // StepValueStart paints the heading row and the non-sub-heading data
                            // columns. TrackingStep paints data under sub-heading columns.
                            Style StepValueStart = PivotTableStyle03Helper.CreateStyleTable4ColumnStripeStyle(this.Sheets);
                            Style TrackingStep = PivotTableStyle03Helper.CreateStyleTable4ColumnStripeDataStyle(this.Sheets);
                            Style DashDocument2 = null;
                            for (int i = Reward; i < ChargeCycles; i++)
                            {
                                // The first column of the striped group gets the true left border,
                                // and every other column the false one.
                                if ( i == Reward)
                                {
                                    this.HandleDataAreaLeftBorderStyle(RedRight, HitResultIndex, i, true);
                                }
                                else
                                {
                                    this.HandleDataAreaLeftBorderStyle(RedRight, HitResultIndex, i, false);
                                }
                          
                                // Default options with no side set, shared by the heading cell in
                                // cache row 1 and the data cells of the column.
                                BorderCopyOptions DashDocument1 = new BorderCopyOptions();
                                Style PavementDocument = this.GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[1, i]);
                                this.mainStyleBorders[1, i] = CmfHelper.ApplyTableStyleElement(PavementDocument, StepValueStart, DashDocument1, 3, this.mainStyleBorders[1, i]);
                                this.m_PivotTable._mainStyleCache[1, i] = this.m_PivotTable.pivotStyles.Add(PavementDocument);
                                // Picks the data element from the column tag, in the same way as
                                // in table 3.
                                GET = (string)this.columnStyleProp[i - Dev];
                                if (GET != null && GET.StartsWith("columnsubtitle"))
                                {
                                    DashDocument2 = TrackingStep;
                                }
                                else
                                {
                                    DashDocument2 = StepValueStart;
                                }
                                
                                // Reset to the first data row offset, which it already holds.
                                HitResultIndex = this.m_PivotTable.firstDataRow - this.m_PivotTable._row;

                                for (int ProvideIndex = HitResultIndex; ProvideIndex < this.mainStyleCacheRowCount; ProvideIndex++)
                                {
                                    string detailEvaluationItem = (string)this.rowStyleProp[ProvideIndex - HitResultIndex];
                                    // Both blank rows and level-1 subtotal rows are skipped, so
                                    // they keep the styles set earlier by the blank-row and
                                    // subtotal handling.
                                    if (detailEvaluationItem != null && (detailEvaluationItem.Equals("blank") || detailEvaluationItem.Equals("rowsubtotal1")))
                                    {
                                        continue;
                                    }
                                    Style ApplyDesaturationStyle = this.GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[ProvideIndex, i]);
                                    this.mainStyleBorders[ProvideIndex, i] = CmfHelper.ApplyTableStyleElement(ApplyDesaturationStyle, DashDocument2, DashDocument1
                                        , 3, this.mainStyleBorders[ProvideIndex, i]);

                                    this.m_PivotTable._mainStyleCache[ProvideIndex, i] = this.m_PivotTable.pivotStyles.Add(ApplyDesaturationStyle);
                                }
                            }
                            // The column where the scan stopped gets the false left border. The ++
                            // below then moves the loop past it.
                            this.HandleDataAreaLeftBorderStyle(RedRight, HitResultIndex, ChargeCycles, false);

                        }
                    }
                    else
                    {
                        // Columns without a sub-heading tag, including untagged ones, get the
                        // plain left border.
                        this.HandleDataAreaLeftBorderStyle(RedRight, HitResultIndex, Reward, false);
                    }
                    // Moves to the next column, or past the scan's stopping column after a stripe.
                    ChargeCycles++;
                }
            }

            // Row pass in the same form as table 3's first row pass, with table 4's own border
            // element.
            for (int SY = HitResultIndex; SY < this.mainStyleCacheRowCount; SY++)
            {
                string CheckStyle = ((string)this.rowStyleProp[SY - HitResultIndex]);
                if (CheckStyle != null)
                {
                    if (CheckStyle.StartsWith("rowsubtitle"))
                    {
                        int[] IndicesOfItem = this.ConvertStringArrayToIntArray(CheckStyle.Substring(("rowsubtitle").Length).Split('+'));
   
                        // Rows that open an outer row item get a top border across every cache
                        // column, labels included, at HighestPrivelege.
                        if (IndicesOfItem[0] == 1)
                        {
                            Style IdenEquivalentStyle = PivotTableStyle03Helper.CreateStyleTable4SubHeading1BorderStyle(this.Sheets);
                            for (int col = 0; col < this.mainStyleCacheColumnCount; col++)
                            {


                                BorderCopyOptions ChangeAction = new BorderCopyOptions();
                                ChangeAction.IsTop = true;
                                Style ApplyStyle = this.GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[SY, col]);
                                this.mainStyleBorders[SY, col] = CmfHelper.ApplyTableStyleElement(ApplyStyle, IdenEquivalentStyle, ChangeAction, Aspose.Cells.Pivot.PivotStyleCalculator.HighestPrivelege, this.mainStyleBorders[SY, col]);
                                this.m_PivotTable._mainStyleCache[SY, col] = this.m_PivotTable.pivotStyles.Add(ApplyStyle);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds the table 5 layout: no whole-table style call, header cells for totals, a bottom
        /// border under the last heading row, and left borders whose weight grows with the column
        /// level.
        /// </summary>
        private void HandleAutoFormatTable5()
        {
            // Page field labels and values get separate styles here, and no whole-table style is
            // applied first.
            Style SomeTitleStyle = PivotTableStyle03Helper.CreateStyleTable5PageLabel(this.Sheets);
            this.HandlePageFieldLabelsStyle(SomeTitleStyle);

            Style SomeContentStyle = PivotTableStyle03Helper.CreateStyleTable5PageValue(this.Sheets);
            this.HandlePageFieldValuesStyle(SomeContentStyle);

            Style SomeHeaderStyle = PivotTableStyle03Helper.CreateStyleTable5HeaderCell(this.Sheets);
            this.HandleFirstHeaderCell(SomeHeaderStyle);

            Style SomeRowTitleStyle = PivotTableStyle03Helper.CreateStyleTable5RowTitle(this.Sheets);
            this.HandleRowTitleStyle(SomeRowTitleStyle);

            Style SomeColumnTitleStyle = PivotTableStyle03Helper.CreateStyleTable5ColumnTitle(this.Sheets);
            this.HandleColumnTitleStyle(SomeColumnTitleStyle);

            // The same subtotal-column style is passed for all three levels.
            Style SomeRanimxSrv = PivotTableStyle03Helper.CreateStyleTable5ColumnSubTotal(this.Sheets);
            Style SomeRowSrv = SomeRanimxSrv;
            Style SomeColumnSrv = SomeRanimxSrv;
            this.HandleSubTotalColumnStyle(SomeRanimxSrv, SomeRowSrv, SomeColumnSrv);

            // HeaderLevel is the cache row that gets the top heading style: row 1 when there are
            // column fields, row 0 when there are none.
            Style SomeDesignStyle = PivotTableStyle03Helper.CreateStyleTable5ColumnHeader0(this.Sheets);
            int Row_Pdc = this.m_PivotTable.firstDataCol - this.m_PivotTable._column;
            int HeaderLevel = 0;
            if (this.columnFieldsCount > 0)
            {
                HeaderLevel = 1;
            }

            // Only columns tagged as level-1 headings, level-1 subtotals or the grand total column
            // get this heading style. Other data columns keep their style.
            for (int column = Row_Pdc; column < this.mainStyleCacheColumnCount; column++)
            {
                bool metricSpanIsTotalHeading = false;

                string Key = (string)this.columnStyleProp[column - Row_Pdc];
                if (Key != null)
                {
                    // For a level-1 heading, only the first level in the tag counts:
                    // "columnsubtitle1+2" qualifies, "columnsubtitle2" does not.
                    if (Key.StartsWith("columnsubtitle"))
                    {
                        int[] IndexNumbers = this.ConvertStringArrayToIntArray(Key.Substring(("columnsubtitle").Length).Split('+'));
                        if (IndexNumbers[0] == 1)
                        {
                            metricSpanIsTotalHeading = true;
                        }
                    }
                    else if( Key.Equals("columnsubtotal1"))
                    {
                        metricSpanIsTotalHeading = true;
                    }
                    else if (Key.Equals("grandtotalcolumn"))
                    {
                        metricSpanIsTotalHeading = true;
                    }
                }

                if (metricSpanIsTotalHeading)
                {
                    BorderCopyOptions hbtiRemoveConfig = new BorderCopyOptions();
                    Style UpdateTimeStyle = this.GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[HeaderLevel, column]);
                    // Merged with priority 22 and options that copy no sides.
                    this.mainStyleBorders[HeaderLevel, column] = CmfHelper.ApplyTableStyleElement(UpdateTimeStyle, SomeDesignStyle, hbtiRemoveConfig, 22, this.mainStyleBorders[HeaderLevel, column]);
                    this.m_PivotTable._mainStyleCache[HeaderLevel, column] = this.m_PivotTable.pivotStyles.Add(UpdateTimeStyle);
                }
            }

            // Level 1 gets its own heading style, and levels 2 and 3 share one.
            Style SomeTotalHeaderStyle = PivotTableStyle03Helper.CreateStyleTable5ColumnHeader1(this.Sheets);
            Style GET = PivotTableStyle03Helper.CreateStyleTable5ColumnHeader2(this.Sheets);

            Style SOMESTYLEFORRANK = GET;
            this.HandleColumnSubHeadingStyle(SomeTotalHeaderStyle, GET, SOMESTYLEFORRANK);

            Style SomeLastHeaderStyle = PivotTableStyle03Helper.CreateStyleTable5ColumnHeaderLast(this.Sheets);
            // The last column heading gets its own style, applied after the general sub-heading
            // levels.
            this.HandleLastColumnHeading(SomeLastHeaderStyle);

            Style HandleStyle = PivotTableStyle03Helper.CreateStyleTable5RowSubHeading1(this.Sheets);
            // Only the level-1 row sub-heading gets a style here.
            this.HandleRowSubHeadingStyle(HandleStyle, null, null);

           
            // With more than one row field, the row just above the first data row gets a bottom
            // border. The loop starts one column left of the first data column, so it covers the
            // innermost row-label column too.
            if (this.rowFieldsCount > 1)
            {
                Row_Pdc = this.m_PivotTable.firstDataCol - 1 - this.m_PivotTable._column;
                HeaderLevel = this.m_PivotTable.firstDataRow - this.m_PivotTable._row - 1;
                Style PivotEditLoader = PivotTableStyle03Helper.CreateStyleTable5CleanLastColumnheadingBorder(this.Sheets);
                for (int column = Row_Pdc; column < this.mainStyleCacheColumnCount; column++)
                {
                    BorderCopyOptions ua2Config = new BorderCopyOptions();

                    // Only the bottom side of the clean style is copied, with the same priority 22
                    // as the heading cells above.
                    ua2Config.IsBottom = true;
                    Style MouseClicked = this.GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[HeaderLevel, column]);
                    this.mainStyleBorders[HeaderLevel, column] = CmfHelper.ApplyTableStyleElement(MouseClicked, PivotEditLoader, ua2Config, 22, this.mainStyleBorders[HeaderLevel, column]);
                    this.m_PivotTable._mainStyleCache[HeaderLevel, column] = this.m_PivotTable.pivotStyles.Add(MouseClicked);

                }
            }

            // Data cells and the last row sub-heading each get an italic style from their own
            // helper call.
            Style Lineselected = PivotTableStyle03Helper.CreateStyleItalicFont(this.Sheets);
            this.HandleDataAreaItalicStyle(Lineselected);

            Style SOMEROWSUBHEADINGSTYLE = PivotTableStyle03Helper.CreateStyleItalicFont(this.Sheets);
            this.HandleLastRowSubHeadingStyle(SOMEROWSUBHEADINGSTYLE);

            Style SomeSubtotalRowStyle1 = PivotTableStyle03Helper.CreateStyleTable5RowSubTotal1(this.Sheets);
            // Only level-1 subtotal rows get a body style, while the header part of the subtotal
            // rows gets the level-2 style for levels 2 and 3.
            this.HandleSubTotalRowStyle(SomeSubtotalRowStyle1, null, null);

            Style SomeSubtotalRowStyle2 = PivotTableStyle03Helper.CreateStyleTable5RowSubTotal2(this.Sheets);
            this.HandleSubTotalRowHeaderStyle(null, SomeSubtotalRowStyle2, SomeSubtotalRowStyle2);

            // Both offsets are recomputed, because the row-field block above moved Row_Pdc one
            // column to the left.
            Row_Pdc = this.m_PivotTable.firstDataCol - this.m_PivotTable._column;
            int row_i = this.m_PivotTable.firstDataRow - this.m_PivotTable._row;

            // Three left-border weights: thin for the first data column, medium for level-1 groups
            // and thick for level-2 groups.
            Style THINCooltip = PivotTableStyle03Helper.CreateStyleTable5LeftBorderStyle(this.Sheets, CellBorderType.Thin);
            Style MEDIUMCooltip = PivotTableStyle03Helper.CreateStyleTable5LeftBorderStyle(this.Sheets, CellBorderType.Medium);
            Style EXTREMECooltip = PivotTableStyle03Helper.CreateStyleTable5LeftBorderStyle(this.Sheets, CellBorderType.Thick);

            // Thin left border on the first data column, starting at the first data row.
            this.HandleDataAreaLeftBorderStyle(THINCooltip, row_i, Row_Pdc, true);
            
            // Group borders only appear with more than one column field. Each call passes the
            // cache row to start from: row 1 for level 1 and row 2 for level 2.
            if (this.columnFieldsCount > 1)
            {
                for (int num4 = Row_Pdc; num4 < this.mainStyleCacheColumnCount; num4++)
                {
                    string str3 = (string)this.columnStyleProp[num4 - Row_Pdc];
                    if (str3 != null)
                    {
                        if (str3.StartsWith("columnsubtitle"))
                        {
                            int[] numArray3 = this.ConvertStringArrayToIntArray(str3.Substring("columnsubtitle".Length).Split('+'));
                            // A column can match both checks. "columnsubtitle1+2" gets the medium
                            // border from row 1, and then the thick border from row 2 is applied
                            // over it.
                            if (numArray3[0] == 1)
                            {
                                this.HandleDataAreaLeftBorderStyle(MEDIUMCooltip, 1, num4, true);
                            }
                            if ((numArray3[0] == 2) || ((numArray3.Length >= 2) && (numArray3[1] == 2)))
                            {
                                this.HandleDataAreaLeftBorderStyle(EXTREMECooltip, 2, num4, true);
                            }
                        }
                    }
                }
            }
            // Unlike tables 3, 4 and 6, the grand total column is styled before the grand total
            // row here.
            Style SomeGrandTotalColumnStyle = PivotTableStyle03Helper.CreateStyleTable5GrandTotalColumnStyle(this.Sheets);
            this.HandleGrandTotalColumn(SomeGrandTotalColumnStyle);
            Style SomeGrandTotalRowStyle = PivotTableStyle03Helper.CreateStyleTable5GrandTotalRowStyle(this.Sheets);
            this.HandleGrandTotalRow(SomeGrandTotalRowStyle);
        }

        /// <summary>
        /// Builds the table 6 layout: area styles, a heading style across every data column,
        /// optional bottom borders under row sub-headings, and colored or plain left borders at
        /// level-1 column groups and totals.
        /// </summary>
        private void HandleAutoFormatTable6()
        {
            Style SomeTableStyle = PivotTableStyle03Helper.CreateStyleTable6WholeTable(this.Sheets);
            this.HandleWholeTableStyle(SomeTableStyle);
            // A single page style serves both the field labels and the field values.
            Style SomeTipStyle = PivotTableStyle03Helper.CreateStyleTable6Page(this.Sheets);
            this.HandlePageFieldLabelsStyle(SomeTipStyle);
            this.HandlePageFieldValuesStyle(SomeTipStyle);
            Style SomeColumnDataStyle = PivotTableStyle03Helper.CreateStyleTable6FirstColumn(this.Sheets);
            this.HandleFirstColumnStyle(SomeColumnDataStyle);
            Style SomeRowHeaderStyle = PivotTableStyle03Helper.CreateStyleTable6HeaderCell(this.Sheets);
            this.HandleFirstHeaderCell(SomeRowHeaderStyle);
            Style SomeRowNameStyle = PivotTableStyle03Helper.CreateStyleTable6RowTitle(this.Sheets);
            this.HandleRowTitleStyle(SomeRowNameStyle);
            Style SomeColumnNameStyle = PivotTableStyle03Helper.CreateStyleTable6ColumnTitle(this.Sheets);
            this.HandleColumnTitleStyle(SomeColumnNameStyle);
            Style SomeLastColumnHeaderStyle = PivotTableStyle03Helper.CreateStyleTable6ColumnHeader0(this.Sheets);
            // Despite its name, RowNumber holds the cache column of the first data column.
            // DataCellHeaderLevel picks cache row 1 when there are column fields, and row 0
            // otherwise.
            int RowNumber = this.m_PivotTable.firstDataCol - this.m_PivotTable._column;
            int DataCellHeaderLevel = 0;
            if (this.columnFieldsCount > 0)
            {
                DataCellHeaderLevel = 1;
            }
            // Unlike table 5, every data column gets the heading style, whatever its tag.
            for (int columnIndex = RowNumber; columnIndex < this.mainStyleCacheColumnCount; columnIndex++)
            {
                BorderCopyOptions VERTICALLOCATIONConfig = new BorderCopyOptions();
                Style Identifier = this.GetDefaultInitStyle(this.m_PivotTable._mainStyleCache[DataCellHeaderLevel, columnIndex]);
                // 0x16 is 22, the same priority table 5 uses for its heading cells.
                this.mainStyleBorders[DataCellHeaderLevel, columnIndex] = CmfHelper.ApplyTableStyleElement(Identifier, SomeLastColumnHeaderStyle, VERTICALLOCATIONConfig, 0x16, this.mainStyleBorders[DataCellHeaderLevel, columnIndex]);
                this.m_PivotTable._mainStyleCache[DataCellHeaderLevel, columnIndex] = this.m_PivotTable.pivotStyles.Add(Identifier);
            }

            Style SomeSubtotalColumnStyle = PivotTableStyle03Helper.CreateStyleTable6ColumnSubtotal(this.Sheets);
            // After the subtotal columns are styled, CleanColumnTotalHeader gets true plus a clean
            // style of its own.
            this.HandleSubTotalColumnStyle(SomeSubtotalColumnStyle, SomeSubtotalColumnStyle, SomeSubtotalColumnStyle);
            Style SomeCleanSubtotalColumnHeaderStyle = PivotTableStyle03Helper.CreateStyleTable6CleanColumnSubtotalHeader(this.Sheets);
            this.CleanColumnTotalHeader(SomeCleanSubtotalColumnHeaderStyle,true);
            Style HandleStyle = PivotTableStyle03Helper.CreateStyleTable6RowSubHeading(this.Sheets);
            // One sub-heading style is used for all three row levels.
            this.HandleRowSubHeadingStyle(HandleStyle, HandleStyle, HandleStyle);

            Style SomeRowSubtotalStyle1 = PivotTableStyle03Helper.CreateStyleTable6RowSubTotal1(this.Sheets);
            Style SomeRowSubtotalStyle2 = PivotTableStyle03Helper.CreateStyleTable6RowSubTotal2(this.Sheets);
            // Levels 2 and 3 of the subtotal rows share the level-2 style.
            this.HandleSubTotalRowStyle(SomeRowSubtotalStyle1, SomeRowSubtotalStyle2, SomeRowSubtotalStyle2);
            
            // The bottom border under row sub-heading data is only added when
            // IsAllFieldsTableStyle returns true for the row fields.
            bool ifAllFieldsRowHeaderAreTableStyle = this.IsAllFieldsTableStyle(this.m_PivotTable.RowFields);
            if (ifAllFieldsRowHeaderAreTableStyle)
            {
                Style HandleBottomStyle = PivotTableStyle03Helper.CreateStyleRowSubHeadingBottomBorderStyle(this.Sheets);
                this.HandleRowSubheadingDataBottomBorder(HandleBottomStyle);
            }
            // Blank rows get their style after the subtotal and sub-heading passes, and the grand
            // totals come after that.
            Style SOMEROWBLANKSTYLE = PivotTableStyle03Helper.CreateStyleTable6BlankStyle(this.Sheets);
            this.HandleBlankRowStyle(SOMEROWBLANKSTYLE);
            Style SomeGrandTotalRowStyle = PivotTableStyle03Helper.CreateStyleTable6GrandTotalRowStyle(this.Sheets);
            this.HandleGrandTotalRow(SomeGrandTotalRowStyle);
            Style SomeGrandTotalColumnStyle = PivotTableStyle03Helper.CreateStyleTable6GrandTotalColumnStyle(this.Sheets);
            this.HandleGrandTotalColumn(SomeGrandTotalColumnStyle);

            // Left borders at column groups need more than one column field. Every call here
            // starts at cache row 1.
            if (this.columnFieldsCount > 1)
            {
                Style SOMERIGHTSTYLE = PivotTableStyle03Helper.CreateStyleTable6ColumnColorBorderStyle(this.Sheets);
                Style SOMERIGHTSTYLE2 = PivotTableStyle03Helper.CreateStyleTable6ColumnBorderStyle(this.Sheets);
                RowNumber = this.m_PivotTable.firstDataCol - this.m_PivotTable._column;
                for (int def = RowNumber; def < this.mainStyleCacheColumnCount; def++)
                {
                    // Each tag is handled by only one branch: the continue statements stop a
                    // level-1 heading or the grand total column from reaching the subtotal check.
                    string key = (string)this.columnStyleProp[def - RowNumber];
                    if (key != null)
                    {
                        if (key.StartsWith("columnsubtitle"))
                        {
                            // Only the first level counts. A heading such as "columnsubtitle2"
                            // falls into this branch but gets no border, because of the continue.
                            int[] numArray = ConvertStringArrayToIntArray(key.Substring("columnsubtitle".Length).Split('+'));
                            if (numArray[0] == 1)
                            {
                                HandleDataAreaLeftBorderStyle(SOMERIGHTSTYLE, 1, def, true);
                            }
                            continue;
                        }
                        // The grand total column gets the same colored left border as a level-1
                        // heading.
                        if (key.Equals("grandtotalcolumn"))
                        {
                            HandleDataAreaLeftBorderStyle(SOMERIGHTSTYLE, 1, def, true);
                            continue;
                        }
                        // Level-1 subtotal columns get the plain border style instead of the
                        // colored one.
                        if (key.Equals("columnsubtotal1"))
                        {
                            HandleDataAreaLeftBorderStyle(SOMERIGHTSTYLE2, 1, def, true);
                        }
                    }
                }
            }

        }
    }
}
