#if NET7_0_OR_GREATER && !NETSTANDARD
#nullable disable
#endif
using Aspose.Cells.Collections;
using Aspose.Cells.CellsSs;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Format;
using Aspose.Cells.Metas;
using Aspose.Cells.RichDatas;
using Aspose.Cells.Tables;
using Aspose.Cells.Internal.Porting;
using System;
using System.Collections;
using System.Text;
using System.Diagnostics;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Formula data and calculation state of a cell.
    /// </summary>
    internal class FormulaCell
    {
        /// <summary>
        /// Formula is in an array formula.
        /// </summary>
        internal const short OPTION_INARRAY = 0x08;

        /// <summary>
        /// Formula is not parsed yet.
        /// </summary>
        internal const short OPTION_UNPARSED = 0x10;

        /// <summary>
        /// Value changed in last calculation.
        /// </summary>
        internal const short OPTION_VALUECHANGED = 0x20;

        internal const short OPTION_SUBTOTAL_INITED = 0x40;
        internal const short OPTION_SUBTOTAL = 0x80;

        internal const short OPTION_VOLATILEDEPENDENCY = 0x100;
        internal const short OPTION_VOLATILE = 0x200;

        /// <summary>
        /// Formula not be calculated.
        /// </summary>
        internal const byte CALCULATION_FLAG_NONE = 0x0;

        /// <summary>
        /// Being calculated.
        /// </summary>
        internal const byte CALCULATION_FLAG_CALCULATING = 0x1;

        /// <summary>
        /// Calculated.
        /// </summary>
        internal const byte CALCULATION_FLAG_CALCULATED = 0x2;

        /// <summary>
        /// Table calculation and not calculated.
        /// </summary>
        internal const byte CALCULATION_FLAG_TABLE = 0x3;

        /// <summary>
        /// Can't calculate, circular!!
        /// </summary>
        internal const byte CALCULATION_FLAG_CIRCULAR = 0x4;

        internal const int CALCULATION_FLAGSCOUNT = 5;

        /// <summary>
        /// Formula by binary format.
        /// </summary>
        internal byte[] BinaryFormula;
        internal RawCellValueType RawType;
        /// <summary>
        /// Calculated value.
        /// </summary>
        internal object Value;
        internal int CellRow;
        internal short CellColumn;

        /// <summary>
        /// Index of formula cell in sheet.
        /// </summary>
        internal int Index = -1;
        internal short m_Options = 0;

        /// <summary>
        /// Constructor.
        /// </summary>
        internal FormulaCell(int rowIndex, int columnIndex)
        {
            this.CellRow = rowIndex;
            this.CellColumn = (short)columnIndex;
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        internal FormulaCell(int rowIndex, int columnIndex, byte[] binary)
        {
            this.CellRow = rowIndex;
            this.CellColumn = (short)columnIndex;
            this.BinaryFormula = binary;
        }

        /// <summary>
        /// Clear all flag.
        /// </summary>
        internal void ClearFlags(Cells cells)
        {
            if (this.IsVolatileDependency)
            {
                //Set flag for clear dependencies if volatile.
                cells.sheet.InnerWorkbook.m_settings.InnerFormulaSettings.ClearVolatileDependencies = true;
            }
            this.m_Options = 0;
        }

        /// <summary>
        /// Check the object is ranged array formula.
        /// </summary>
        internal virtual bool IsRangeFormulaHeader
        {
            get { return false; }
        }

        /// <summary>
        /// Check the object is common array formula.
        /// </summary>
        internal virtual bool IsExpFormulaHeader
        {
            get { return false; }
        }

        /// <summary>
        /// Check the object is common array formula.
        /// </summary>
        internal virtual bool IsArrayFormulaHeader
        {
            get { return false; }
        }

        /// <summary>
        /// Check the object is SharedFormulaHeader.
        /// </summary>
        internal virtual bool IsSharedFormulaHeader
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Check the object is TableFormulaHeader.
        /// </summary>
        internal virtual bool IsTableFormulaHeader
        {
            get
            {
                return false;
            }
        }

        internal virtual bool IsInTableFormula(bool isXlsFormat)
        {
            if ((this.BinaryFormula == null) || (this.BinaryFormula.Length < 7) || ((this.BinaryFormula[0] != 0x05) && (this.BinaryFormula[0] != 0x07)))
                return false;
            if (isXlsFormat)
                return this.BinaryFormula[0] == 0x05 && this.BinaryFormula[1] == 0 && this.BinaryFormula[2] == 0x02;

            return System.BitConverter.ToInt32(this.BinaryFormula, 0) == 0x07 && this.BinaryFormula[4] == 0x02;
        }

        internal virtual bool IsInSharedFormula(bool isXlsFormat)
        {
            if (this.IsInArrayFormula)
                return false;
            if ((this.BinaryFormula == null) || (this.BinaryFormula.Length < 7) || ((this.BinaryFormula[0] != 0x05) && (this.BinaryFormula[0] != 0x07)))
                return false;
            if (isXlsFormat)
                return this.BinaryFormula[0] == 0x05 && this.BinaryFormula[1] == 0 && this.BinaryFormula[2] == 0x01;

            return System.BitConverter.ToInt32(this.BinaryFormula, 0) == 0x07 && this.BinaryFormula[4] == 0x01;
        }

        /// <summary>
        /// Check this formula is in circular.
        /// </summary>
        internal bool InCircular
        {
            get
            {
                return (this.m_Options & CALCULATION_FLAG_CIRCULAR) != 0;
            }
        }

        /// <summary>
        /// Gets and sets the calculation flag.
        /// </summary>
        internal byte CalculationFlag
        {
            get
            {
                return (byte)(this.m_Options & 0x7);
            }
            set
            {
                unchecked
                {
                    this.m_Options &= (short)~(0x7);
                }
                this.m_Options |= value;
            }
        }

        /// <summary>
        /// Check the formula is in ArrayFormula.
        /// </summary>
        internal bool IsInArrayFormula
        {
            get
            {
                return (this.m_Options & OPTION_INARRAY) != 0;
            }
            set
            {
                if (value)
                {
                    this.m_Options |= OPTION_INARRAY;
                }
                else
                {
                    unchecked
                    {
                        this.m_Options &= (short)~OPTION_INARRAY;
                    }
                }
            }
        }

        /// <summary>
        /// Check the formula is a volatile formula, and it should be recalculated in all case.
        /// </summary>
        internal bool IsVolatile
        {
            get
            {
                return (this.m_Options & OPTION_VOLATILE) != 0;
            }
            set
            {
                if (value)
                {
                    this.m_Options |= OPTION_VOLATILE;
                }
                else
                {
                    unchecked
                    {
                        this.m_Options &= (short)~OPTION_VOLATILE;
                    }
                }
            }
        }

        internal bool IsVolatileDependency
        {
            get
            {
                return (this.m_Options & OPTION_VOLATILEDEPENDENCY) != 0;
            }
            set
            {
                if (value)
                {
                    this.m_Options |= OPTION_VOLATILEDEPENDENCY;
                }
                else
                {
                    unchecked
                    {
                        this.m_Options &= (short)~OPTION_VOLATILEDEPENDENCY;
                    }
                }
            }
        }

        internal bool IsAggregate
        {
            get
            {
                return false;
            }
        }

        internal bool SubtotalPropInited
        {
            get
            {
                return (this.m_Options & OPTION_SUBTOTAL_INITED) != 0;
            }
        }

        internal bool IsSubtotal
        {
            get
            {
                return (this.m_Options & OPTION_SUBTOTAL) != 0;
            }
        }

        internal void InitSubtotalProp(FormulaCalcRelInfo relInfo)
        {
            this.m_Options |= OPTION_SUBTOTAL_INITED;
            FormulaTokenVisitor visitor = relInfo.GetFormulaTokenVisitor();
            visitor.ResetFormula(this.IsExpFormulaHeader ? ((FormulaCellExp)this).ExpFormula : this.BinaryFormula);
            visitor.Visit(new FormulaTokenInitProps(this, visitor, relInfo.Cells));
        }

        internal FormulaCellRangeHeader GetHeader(Cells cells)
        {
            if (this.IsRangeFormulaHeader)
                return (FormulaCellRangeHeader)this;
            FormulaTokenVisitor visitor = cells.sheet.Workbook.CreateFormulaTokenVisitor();
            visitor.ResetFormula(this.BinaryFormula);
            byte functionCode = visitor.Current;
            if ((functionCode != FormulaTokenType.RefTableData) && (functionCode != FormulaTokenType.RefExpData))
                return null;
            visitor.Jump(1);
            int row = visitor.ReadRow();

            return GetHeader(cells, row, visitor.ReadColumn());
        }

        internal FormulaCellRangeHeader GetHeader(Cells cells, int row, int col)
        {
            if ((row == this.CellRow) && (col == this.CellColumn))
                return this.IsRangeFormulaHeader ? (FormulaCellRangeHeader)this : null;

            // If not equal to current cell and cell is not the header.
            AbstractRow rowData = cells.Rows.CellsAccessor.GetRowData(row);

            if (rowData == null)
                return null;

            int index = rowData.GetPosition(col);

            if (index < 0)
                return null;

            if (rowData.GetTypeByPosition(index) != RawCellValueType.Formula)
                return null;

            FormulaCell cell = (FormulaCell)rowData.GetValueByPosition(index);
            if (!cell.IsRangeFormulaHeader)
                return null;

            return (FormulaCellRangeHeader)cell;
        }

        internal bool IsUnparsed
        {
            get
            {
                return (this.m_Options & OPTION_UNPARSED) != 0;
            }
            set
            {
                if (value)
                {
                    this.m_Options |= OPTION_UNPARSED;
                }
                else
                {
                    unchecked
                    {
                        this.m_Options &= (short)~OPTION_UNPARSED;
                    }
                }
            }
        }

        /// <summary>
        /// Parse unparsed formula or handle error formula.
        /// </summary>
        /// <returns></returns>
        internal FormulaParseRelInfo ParseUnparsed(FormulaParseRelInfo relInfo)
        {
            relInfo.Owner = this;
            relInfo.BaseRow = this.CellRow;
            relInfo.BaseColumn = this.CellColumn;

            relInfo = FormulaNodeStringUtil.BuildParserForUnparsed(this.BinaryFormula, relInfo);

            //See if can parse. go ahead if we could parse
            //otherwise just leave it as error.
            string formulaContent = FormulaNodeStringUtil.ToUnparsedFormula(this.BinaryFormula);
            if (formulaContent != null)
            {
                this.BinaryFormula = relInfo.Parse(formulaContent);
                if (this.BinaryFormula == null)
                    this.BinaryFormula = relInfo.NodeToBin(FormulaNodeError.RefInstance, null, false);
            }
            else
            {
                this.BinaryFormula = relInfo.NodeToBin(FormulaNodeError.RefInstance, null, false);
            }

            this.m_Options &= (short)~OPTION_UNPARSED;
            return relInfo;
        }

        /// <summary>
        /// Gets and sets whether the calc value has been changed for last time calculation.
        /// </summary>
        internal bool ValueChanged
        {
            get
            {
                return (this.m_Options & OPTION_VALUECHANGED) != 0;
            }
            set
            {
                if (value)
                {
                    this.m_Options |= OPTION_VALUECHANGED;
                }
                else
                {
                    unchecked
                    {
                        this.m_Options &= (short)~OPTION_VALUECHANGED;
                    }
                }
            }
        }

        /// <summary>
        /// Copy options to cell who shared the same args.
        /// </summary>
        internal void CopyOptions(FormulaCell source)
        {
            this.m_Options = source.m_Options;
        }

        /// <summary>
        /// Copy common attributes.
        /// </summary>
        internal void CopyCommon(FormulaCell source)
        {
            this.BinaryFormula = source.BinaryFormula;
            this.m_Options = source.m_Options;
            if (source.RawType == RawCellValueType.Meta)
            {
                this.RawType = RawCellValueType.Null;
                this.Value = null;
            }
            else
            {
                this.RawType = source.RawType;
                this.Value = source.Value;
            }
        }

        /// <summary>
        /// Copy calculation properties.
        /// </summary>
        internal void CopyCalculation(FormulaCell source)
        {
            this.CalculationFlag = source.CalculationFlag;
            this.RawType = source.RawType;
            this.Value = source.Value;
        }

        /// <summary>
        /// Clone.
        /// </summary>
        /// <param name="rowIndex">New row index and the new binary value will be relative to there. Shared SharedFormula is host dependence!</param>
        /// <param name="columnIndex">New column index and the new binary value will be relative to there.</param>
        /// <param name="sourceSheets">Source sheets. It may be null when the formula is a plain value.</param>
        /// <param name="destSheets">Destination sheets. It may be the same as <paramref name="sourceSheets"/>.</param>
        internal virtual FormulaCell Clone(int rowIndex, int columnIndex, WorksheetCollection sourceSheets, WorksheetCollection destSheets, CopyOptions copyOption)
        {
            FormulaCell cf = new FormulaCell(rowIndex, columnIndex);
            cf.CopyCommon(this);
            if ((this.m_Options & OPTION_UNPARSED) != 0)
            {
                cf.BinaryFormula = new byte[this.BinaryFormula.Length];
                System.Array.Copy(this.BinaryFormula, 0, cf.BinaryFormula, 0, this.BinaryFormula.Length);
            }
            else
            {
                cf.BinaryFormula = FormulaCopy.Copy(this.BinaryFormula, -1, copyOption);
                cf.CalculationFlag = 0;
            }
            return cf;
        }

        /// <summary>
        /// Copy fields for clone.
        /// </summary>
        internal virtual void CopyForClone(FormulaCell source)
        {
            this.BinaryFormula = new byte[source.BinaryFormula.Length];
            System.Array.Copy(source.BinaryFormula, 0, BinaryFormula, 0, BinaryFormula.Length);

            this.Index = source.Index;
            this.m_Options = source.m_Options;
            this.RawType = source.RawType;
            this.Value = source.Value;
        }

        /// <summary>
        /// Get a total copy.
        /// </summary>
        internal virtual FormulaCell GetCopy()
        {
            FormulaCell copy = new FormulaCell(this.CellRow, this.CellColumn);
            copy.CopyForClone(this);
            return copy;
        }

        /// <summary>
        /// Transform sheet and index to key to trace dependencies.
        /// </summary>
        internal static long ToKey(int sheetIndex, int fcIndex)
        {
            return ((long)sheetIndex << 32) | (long)fcIndex;
        }

        /// <summary>
        /// Transform sheet and index to key to trace dependencies.
        /// </summary>
        internal static int GetSheetFromKey(long key)
        {
            return (int)(key >> 32);
        }
        /// <summary>
        /// Transform sheet and index to key to trace dependencies.
        /// </summary>
        internal static int GetIndexFromKey(long key)
        {
            return (int)(key & 0xFFFFFFFF);
        }



        internal static void InvalidUpdateArray()
        {
            throw new CellsException(ExceptionType.Formula, "Cannot change part of an array");
        }

        internal static void InvalidUpdateTable()
        {
            throw new CellsException(ExceptionType.Formula, "Cannot change part of a data table");
        }

        internal void GetPrecedents(FormulaTokenGatherPrecedents handler)
        {
            FormulaTokenVisitor visitor = handler.mVisitor;
            visitor.ResetFormula(this.BinaryFormula);
            if (visitor.HasToken == false)
                return;

            FormulaCalcRelInfo relInfo = handler.CalcRelInfo;
            if (visitor.Current == FormulaTokenType.RefTableData)
            {
                RangeReference rr = visitor.ReadHeaderAddress();

                FormulaCell cf;
                if (this.IsRangeFormulaHeader && (rr.StartRow == this.CellRow) && (rr.StartColumn == this.CellColumn))
                {
                    cf = this;
                }
                else
                {
                    cf = this.GetHeader(relInfo.Cells, rr.StartRow, rr.StartColumn);
                }
                if (cf == null)
                {
                    return;
                }

                FormulaCellExp header = (FormulaCellExp)cf;
                if (header.IsArrayFormulaHeader)
                {
                    relInfo.Owner = header;
                    relInfo.BaseRow = header.CellRow;
                    relInfo.BaseColumn = header.CellColumn;
                    relInfo.IsSharedFormula = false;
                    relInfo.RelativeValueForReference = false;
                }
                else
                {
                    relInfo.Owner = this;
                    relInfo.BaseRow = this.CellRow;
                    relInfo.BaseColumn = this.CellColumn;
                    relInfo.IsSharedFormula = true;
                    relInfo.RelativeValueForReference = true;
                }

                relInfo.RangeFormulaArea = header.FormulaRange;

                visitor.ResetFormula(header.ExpFormula);
                visitor.Visit(handler);

            }
            else
            {
                //Initialize
                relInfo.Owner = this;
                relInfo.BaseRow = this.CellRow;
                relInfo.BaseColumn = this.CellColumn;
                relInfo.IsSharedFormula = false;
                relInfo.RelativeValueForReference = false;
                visitor.Visit(handler);
            }

        }

        /// <summary>
        /// Called by recursive dependency inspector.
        /// </summary>
        internal void GatherDependents(Cells cells, FormulaTokenDetectDependent handler, ArrayList dependents, SortedLongList rangeFmlHeaders)
        {
            //Prepare for visiting.
            FormulaBaseRelInfo relInfo = handler.FormulaRelInfo;
            FormulaTokenVisitor visitor = handler.mVisitor;
            visitor.ResetFormula(this.BinaryFormula);
            if (visitor.HasToken == false)
                return;

            if (visitor.Current == FormulaTokenType.RefTableData)
            {
                RangeReference rr = visitor.ReadHeaderAddress();

                //Check whether visited before.
                long key = Cell.ToAddress(rr.StartRow, rr.StartColumn);
                int ind = rangeFmlHeaders.GetPosition(key);
                if (ind > -1)
                    return;//Already visited.

                ind = -ind - 1;
                if ((ind < rangeFmlHeaders.Count) && (rangeFmlHeaders[ind] == Cell.UpdateExtraForAddress(key, 1)))
                {
                    dependents.Add(cells[this.CellRow, this.CellColumn]);
                    return;
                }

                //Get header and check whether a dependency is found.
                FormulaCell cf = this.GetHeader(cells, rr.StartRow, rr.StartColumn);
                if (cf == null)
                {
                    rangeFmlHeaders.Add(key, ind, 0);
                    return;
                }

                FormulaCellExp header = (FormulaCellExp)cf;

                //Initialize
                visitor.ResetFormula(header.ExpFormula);
                if (header.IsArrayFormulaHeader)
                {
                    relInfo.Owner = header;
                    relInfo.BaseRow = header.CellRow;
                    relInfo.BaseColumn = header.CellColumn;
                    relInfo.RelativeValueForReference = false;
                }
                else
                {
                    relInfo.Owner = this;
                    relInfo.BaseRow = this.CellRow;
                    relInfo.BaseColumn = this.CellColumn;
                    relInfo.RelativeValueForReference = true;
                }

                handler.StartCell();
                visitor.Visit(handler);
                if (handler.IsDependent)
                {
                    dependents.Add(cells[this.CellRow, this.CellColumn]);

                    if (header.IsArrayFormulaHeader || (handler.HasRelative == false))
                        rangeFmlHeaders.Add(Cell.UpdateExtraForAddress(key, 1), ind, 0);
                }
                else
                {
                    if (header.IsArrayFormulaHeader || (handler.HasRelative == false))
                        rangeFmlHeaders.Add(key, ind, 0);
                }
            }
            else
            {
                //Initialize
                relInfo.Owner = this;
                relInfo.BaseRow = this.CellRow;
                relInfo.BaseColumn = this.CellColumn;
                relInfo.RelativeValueForReference = false;

                //Begin visiting.
                handler.StartCell();
                visitor.Visit(handler);
                if (handler.IsDependent)
                {
                    dependents.Add(cells[this.CellRow, this.CellColumn]);
                }
            }
        }

        /// <summary>
        /// Calculate this using relInfo.
        /// </summary>
        internal void Calculate(FormulaCalcRelInfo relInfo)
        {
            FormulaRelCache relCache = relInfo.Cache;
            CalculationOptions calcOption = relCache.CalcOptions;
            FormulaDebugOptions debugOptions = calcOption.DebugOptions;

            //Income interrupt.
            if (relCache.Workbook.m_InterruptMonitor.CheckInterrupt(500))
                return;//Interrupt income.

            #region Monitor options
            if (calcOption.CalculationMonitor != null)
            {
                //Record old values for monitor.
                AbstractCalculationMonitor monitor = calcOption.CalculationMonitor;
                monitor.mOldType = this.RawType;
                monitor.mOldValue = this.Value;

                monitor.BeforeCalculate(relInfo.SheetIndex, this.CellRow, (int)this.CellColumn);
            }
            #endregion

            relInfo.SetOwner(this);

            bool inTrace = false;
            byte detectCircularFlag = this.CalculationFlag;

            RawCellValueType oldType = this.RawType;
            object oldValue = this.Value;
            if (detectCircularFlag == CALCULATION_FLAG_TABLE)
            {
                //Already calculated.
            }
            else if (relCache.HasVariableCells)
            {
                if (relCache.TableFormulaCache.TableFormulaInstance.NeedBackup)
                {
                    relCache.TableFormulaCache.TableFormulaInstance.BackupFormulaCell(
                        relInfo.SheetIndex, this.Index,
                        detectCircularFlag, oldType, oldValue);
                }
            }
            else if (debugOptions.ToTraceSpec && relInfo.TraceCurrent)
            {
                debugOptions.InTrace = true;
                inTrace = true;
            }

            //CSE Array formula
            if (relInfo.IsArrayFormula)
            {
                this.CalculateArrayFormula(relInfo);
                if (inTrace)
                {
                    debugOptions.InTrace = false;
                    debugOptions.EndTrace();
                }
                return;
            }

            //Trace?
            StringBuilder strb = null;
            if (inTrace || debugOptions.InTrace)
            {
                strb = relInfo.BuildCalcTraceHeader(this);
                relInfo.Debug(strb.ToString());
            }

            FormulaTokenVisitor visitor = relInfo.GetFormulaTokenVisitor();
            visitor.ResetFormula(this.BinaryFormula);
            if (visitor.HasToken == false)
            {
                this.CalculationFlag = CALCULATION_FLAG_CALCULATED;
                if (inTrace)
                {
                    debugOptions.InTrace = false;
                    debugOptions.EndTrace();
                }
                return;
            }

            if (visitor.Current == FormulaTokenType.RefTableData)
            {
                #region Calc SharedFormula

                relInfo.IsSharedFormula = true;
                relInfo.RelativeValueForReference = true;
                relInfo.CacheForShare = true;
                RangeReference rr = visitor.ReadHeaderAddress();
                if ((relCache.InCircular || detectCircularFlag == FormulaCell.CALCULATION_FLAG_TABLE)
                    || (relCache.HasVariableCells && (calcOption.InnerCalculateTableFormulaStrategy != TableFormulaCalculationStrategy.Directly)))
                {
                    FormulaCell fc = this.GetHeader(relInfo.Cells, rr.StartRow, rr.StartColumn);
                    if ((fc == null) || !fc.IsExpFormulaHeader)
                    {
                        if (debugOptions.Debug)
                            relInfo.Debug(relInfo.BuildCorruptedFormulaMessage("Missing header for SharedFormula"));
                        this.CalculationFlag = CALCULATION_FLAG_CALCULATED;
                    }
                    else
                    {
                        visitor.ResetFormula(((FormulaCellExp)fc).ExpFormula);
                        relInfo.CacheForShare = false;
                        this.CalcEngine(relInfo, visitor);
                    }
                }
                else
                {
                    #region Calc Cached Result

                    long headerKey = Cell.ToKey(relInfo.SheetIndex, rr.StartRow, rr.StartColumn);
                    CachedSharedFormulaResult res = (CachedSharedFormulaResult)relCache.GetAreaFormulaResult(headerKey);
                    if (res != null)
                    {
                        //Already exist.
                        res.Calculate(this, relInfo);
                        if (res.Remainder == 0)
                            relCache.RemoveAreaFormulaResult(headerKey);

                        if (inTrace)
                        {
                            debugOptions.InTrace = false;
                            if (!this.InCircular)
                                debugOptions.EndTrace();
                        }
                        return;
                    }

                    FormulaCell cf = this.GetHeader(relInfo.Cells, rr.StartRow, rr.StartColumn);
                    if ((cf == null) || !cf.IsExpFormulaHeader)
                    {
                        if (debugOptions.Debug)
                            relInfo.Debug(relInfo.BuildCorruptedFormulaMessage("Missing header for SharedFormula"));
                        this.CalculationFlag = CALCULATION_FLAG_CALCULATED;
                    }
                    else
                    {
                        FormulaCellExp header = (FormulaCellExp)cf;
                        if (header.FormulaRange.IsSingle)
                        {
                            visitor.ResetFormula(header.ExpFormula);
                            relInfo.CacheForShare = false;
                            this.CalcEngine(relInfo, visitor);
                        }
                        else
                        {
                            res = header.CacheForSharedFormula(relInfo);

                            try
                            {
                                this.CalcAndSet(res.Result, relInfo);
                            }
                            finally
                            {
                                res.Discharge();
                            }

                            res.Remainder--;
                            if (res.Remainder == 0)
                                relCache.RemoveAreaFormulaResult(headerKey);
                        }

                        //Backup for iterative.
                        if (relCache.HasVariableCells)
                        {
                            if (relCache.TableFormulaCache.TableFormulaInstance.NeedBackup)
                            {
                                relCache.TableFormulaCache.TableFormulaInstance.BackupFormulaCell(
                                    relInfo.SheetIndex, this.Index,
                                    detectCircularFlag, oldType, oldValue);
                            }
                        }
                    }
                    #endregion
                }

                #endregion
            }
            else if (visitor.Current == FormulaTokenType.RefExpData)
            {
                #region Calc TableFormula
                if (detectCircularFlag == CALCULATION_FLAG_CALCULATED)
                {
                    if (inTrace)
                    {
                        debugOptions.InTrace = false;
                        debugOptions.EndTrace();
                    }
                    return;//Already calculated in the situation of multi-calculating same result before circular state initialized.
                }

                RangeReference headerRef = visitor.ReadHeaderAddress();

                long headerKey = Cell.ToKey(relInfo.SheetIndex, headerRef.StartRow, headerRef.StartColumn);
                CachedTableFormulaResult result = (CachedTableFormulaResult)relCache.GetAreaFormulaResult(headerKey);
                if (result != null)
                {
                    //Do nothing as result calculated already.
                    if (inTrace)
                    {
                        debugOptions.InTrace = false;
                        debugOptions.EndTrace();
                    }
                    return;
                }

                FormulaCellRangeHeader header = this.GetHeader(relInfo.Cells, headerRef.StartRow, headerRef.StartColumn);
                if ((header == null) || !header.IsTableFormulaHeader)
                {
                    if (debugOptions.Debug)
                    {
                        relInfo.Debug(relInfo.BuildCorruptedFormulaMessage("Missing header for TableFormula"));
                    }

                    //Nothing can be done, remainder unknown.
                    this.CalculationFlag = CALCULATION_FLAG_CALCULATED;
                }
                else
                {
                    if (relCache.InCircular) //it means that the Table-formula occurs circular problem, should not be calculated, we need to calculate it in the future time, after fixing circular!
                    {
                        return;
                    }

                    if (relCache.TableFormulaCache == null)
                        relCache.TableFormulaCache = new TableFormulaDataCache();

                    TableFormulaCalculationStrategy strategy = calcOption.InnerCalculateTableFormulaStrategy;

                    if (strategy == TableFormulaCalculationStrategy.Tree)
                    {
                        result = new CachedTableFormulaResultCalcTree((FormulaCellTable)header, relInfo);
                    }
                    else if (strategy == TableFormulaCalculationStrategy.Directly)
                    {
                        result = new CachedTableFormulaResultCalcDirectly((FormulaCellTable)header, relInfo);
                    }
                    else
                    {
                        result = new CachedTableFormulaResultCalcCombined((FormulaCellTable)header, relInfo);
                    }
                    relCache.AddCachedFormulaResult(headerKey, result);
                    result.Calculate(this);
                    relCache.RemoveAreaFormulaResult(headerKey);
                }
                #endregion
            }
            else
            {
                #region Calc Normal Formula
                //Calc for every enter.
                this.CalcEngine(relInfo, visitor);
                #endregion
            }

            #region Trace
            if (inTrace || debugOptions.InTrace)
            {
                if (this.InCircular)
                {
                    if (relCache.InCircular)
                    {
                        strb.Append("In circular(being calculated and maybe be calculated again and again later)");
                    }
                    else //It occurs in the case of the first entry of recalculating, but has not reached circular.
                    {
                        strb.Append("In circular(Should be calculated later)");
                    }
                    this.AppendValueTrace(strb);
                    relInfo.Debug(strb.ToString());
                    if (inTrace)
                    {
                        debugOptions.InTrace = false;
                        inTrace = false;
                    }
                }
                else if (debugOptions.TraceBase != null)
                {
                    if (relCache.HasVariableCells)
                    {
                        strb.Append("(ForTableFormula:");
                        relCache.TableFormulaCache.TableFormulaInstance.Area.ToRefTo(strb);
                        strb.Append(')');
                    }
                    //Do comparison.
                    this.TraceToBase(relInfo, strb);
                }
                else if (relCache.HasVariableCells)
                {
                    strb.Append("(ForTableFormula:");
                    relCache.TableFormulaCache.TableFormulaInstance.Area.ToRefTo(strb);
                    strb.Append(")Finished with ");
                    this.AppendValueTrace(strb);
                    relInfo.Debug(strb.ToString());
                }
                else
                {
                    this.TraceCalculatedResult(relInfo, oldType, oldValue, strb);
                }

                if (inTrace)
                {
                    debugOptions.InTrace = false;
                    debugOptions.EndTrace();
                }
            }
            #endregion
        }

        internal void TraceCalculatedResult(
            FormulaCalcRelInfo relInfo, RawCellValueType tOrig, object vOrig, StringBuilder header)
        {
            if (relInfo.Cache.CalcOptions.DebugOptions.TraceChecker.Fail(
                tOrig, vOrig, this.RawType, this.Value))
            {
                header.Append("Old [");
                CalculationValidatorDefault.BuildValueInfo(tOrig, vOrig, header);
                header.Append("], New [");
                CalculationValidatorDefault.BuildValueInfo(this.RawType, this.Value, header);
                header.Append("]");

                relInfo.Debug(header.ToString());
                PalDebugUtil.Pause(null);
            }
            else
            {
                header.Append("Finished with ");
                this.AppendValueTrace(header);
                relInfo.Debug(header.ToString());
            }
        }

        internal void AppendValueTrace(StringBuilder sb)
        {
            if (this.RawType == RawCellValueType.String)
            {
                string s = (string)this.Value;
                sb.Append('\"');
                if (s.Length > 30)
                {
                    sb.Append(s, 0, 30);
                    sb.Append("...");
                }
                else
                {
                    sb.Append(s);
                }
                sb.Append('\"');
            }
            else if (this.RawType == RawCellValueType.RK)
            {
                sb.Append(RKHelper.ToDouble((int)this.Value));
            }
            else if (this.RawType == RawCellValueType.Error)
            {
                sb.Append(FormulaNodeError.GetErrorString((byte)this.Value));
            }
            else
            {
                sb.Append(this.Value);
            }
        }

        internal void TraceToBase(FormulaCalcRelInfo relInfo, StringBuilder header)
        {
            CellData cDataBase = new CellData((int)this.CellColumn);
            cDataBase = relInfo.Cache.CalcOptions.DebugOptions.TraceBase.Worksheets[relInfo.SheetIndex].Cells.Rows.CellsAccessor.ToCellData(this.CellRow, cDataBase, NodeToCellOption.NoStyle);
            if (cDataBase == null)
            {
                header.Append("Cannot find corresponding base cell. Ignore the verification.");
                relInfo.Debug(header.ToString());
            }
            else if (cDataBase.RawType == RawCellValueType.Formula)
            {
                FormulaCell fcBase = (FormulaCell)cDataBase.Value;
                this.TraceCalculatedResult(relInfo, fcBase.RawType, fcBase.Value, header);
            }
            else if (cDataBase.RawType == RawCellValueType.String)
            {
                this.TraceCalculatedResult(relInfo, RawCellValueType.String, ((RefString)cDataBase.Value).Value, header);
            }
            else
            {
                this.TraceCalculatedResult(relInfo, cDataBase.RawType, cDataBase.Value, header);
            }
        }

        private void CalcAndTraceSingleInArray(IFormulaCalcNode res, FormulaCalcRelInfo relInfo)
        {
            StringBuilder sb = relInfo.BuildCalcTraceHeader(this);
            relInfo.Debug(sb.ToString());
            if (this.InCircular)
            {
                this.CalcAndSet(res, relInfo);
                if (relInfo.Cache.InCircular)
                {
                    sb.Append("In circular(being calculated and maybe be calculated again and again later)");
                }
                else //It occurs in the case of the first entry of recalculating, but has not reached circular.
                {
                    sb.Append("In circular(Should be calculated later)");
                }
                this.AppendValueTrace(sb);
                relInfo.Debug(sb.ToString());
            }
            else if (relInfo.Cache.CalcOptions.DebugOptions.TraceBase != null)
            {
                this.CalcAndSet(res, relInfo);
                if (relInfo.Cache.HasVariableCells)
                {
                    sb.Append("(ForTableFormula:");
                    relInfo.Cache.TableFormulaCache.TableFormulaInstance.Area.ToRefTo(sb);
                    sb.Append(')');
                }
                //Do comparison.
                this.TraceToBase(relInfo, sb);
            }
            else if (relInfo.Cache.HasVariableCells)
            {
                this.CalcAndSet(res, relInfo);
                sb.Append("(ForTableFormula:");
                relInfo.Cache.TableFormulaCache.TableFormulaInstance.Area.ToRefTo(sb);
                sb.Append(")Finished with ");
                this.AppendValueTrace(sb);
                relInfo.Debug(sb.ToString());
            }
            else
            {
                RawCellValueType tOld = this.RawType;
                object vOld = this.Value;
                this.CalcAndSet(res, relInfo);
                this.TraceCalculatedResult(relInfo, tOld, vOld, sb);
            }
        }

        private bool CalculateArrayFormula(FormulaCalcRelInfo relInfo)
        {
            FormulaCellExp fce;
            long key;

            if (this.IsRangeFormulaHeader)
            {
                fce = (FormulaCellExp)this;

                if (fce.DynamicArrayFlag == 2)
                {
                    if (relInfo.Cache.CalcOptions.DebugOptions.InTrace)
                    {
                        StringBuilder sb = relInfo.BuildCalcTraceHeader(this);
                        if (relInfo.Cache.CalcOptions.DebugOptions.TraceBase != null)
                        {
                            this.SetCalculated(FormulaNodeError.SpillInstance, relInfo);
                            TraceToBase(relInfo, sb);
                        }
                        else
                        {
                            RawCellValueType oldType = this.RawType;
                            object oldValue = this.Value;
                            this.SetCalculated(FormulaNodeError.SpillInstance, relInfo);
                            this.TraceCalculatedResult(relInfo, oldType, oldValue, sb);
                        }
                    }
                    else
                    {
                        this.SetCalculated(FormulaNodeError.SpillInstance, relInfo);
                    }
                    return true;
                }
            }
            else
            {
                FormulaTokenVisitor visitor = relInfo.GetFormulaTokenVisitor();
                visitor.ResetFormula(this.BinaryFormula);
                RangeReference rr = visitor.ReadHeaderAddress();

                FormulaCell fc = this.GetHeader(relInfo.Cells, rr.StartRow, rr.StartColumn);
                if ((fc == null) || !fc.IsArrayFormulaHeader)
                {
                    if (relInfo.Cache.CalcOptions.DebugOptions.Debug)
                        relInfo.Debug(relInfo.BuildCorruptedFormulaMessage("Missing header for ArrayFormula"));
                    this.CalculationFlag = CALCULATION_FLAG_CALCULATED;
                    return true;
                }

                fce = (FormulaCellExp)fc;
            }

            key = Cell.ToKey(relInfo.SheetIndex, fce.CellRow, fce.CellColumn);
            CachedArrayFormulaResult res = (CachedArrayFormulaResult)relInfo.Cache.GetAreaFormulaResult(key);

            if (res != null)
            {
                relInfo.RangeFormulaArea = res.Area;
                relInfo.BaseRow = res.Area.StartRow;
                relInfo.BaseColumn = (short)res.Area.StartColumn;
                relInfo.IsDynamicArray = res.IsDynamicArray;
                var item = RangeDataWrapperUtil.GetWrapperItem(res.Result, this.CellRow - res.Area.StartRow,
                    (int)(this.CellColumn - res.Area.StartColumn));

                if (relInfo.Cache.CalcOptions.DebugOptions.InTrace)
                {
                    this.CalcAndTraceSingleInArray(item, relInfo);
                }
                else
                {
                    this.CalcAndSet(item, relInfo);
                }
                return false;
            }

            //Now calculate array innner formula
            relInfo.BaseRow = fce.CellRow;
            relInfo.BaseColumn = fce.CellColumn;
            relInfo.Owner = fce;

            CellArea currArea = fce.FormulaRange;
            relInfo.RangeFormulaArea = currArea;
            relInfo.IsDynamicArray = fce.DynamicArrayFlag != 0;

            IFormulaCalcNode result = FormulaTokenBinToValue.Convert((FormulaBaseRelInfo)relInfo, fce.ExpFormula, 0, -1, false);

            if (result == null || result.IsNullNode)
            {
                //Already calculated, no need to judge circular.
                if (currArea.IsSingle == false)
                    relInfo.Cells.VisitCellByRow(currArea, currArea.StartRow, currArea.StartColumn,
                        new CellVisitorUpdateCalcFlag(FormulaCell.CALCULATION_FLAG_CALCULATED, relInfo), false);
                else
                    this.CalculationFlag = FormulaCell.CALCULATION_FLAG_CALCULATED;
                return true;
            }

            bool detectCircularFlag = true;
            if (fce != this)
            {
                switch (fce.CalculationFlag)
                {
                    case CALCULATION_FLAG_CALCULATING:
                        relInfo.Cache.OnCircular(fce, relInfo.SheetIndex, relInfo);
                        if (!fce.InCircular)
                        {
                            //No dependency circular.
                            fce.CalculationFlag = CALCULATION_FLAG_CALCULATED;//Being set by the calculation of first cell.
                        }
                        break;

                    case CALCULATION_FLAG_CALCULATED:
                        if (this.CalculationFlag == CALCULATION_FLAG_TABLE)
                        {
                            //TableFormula is calculating, NO need to calculating
                            detectCircularFlag = false;
                        }
                        else
                        {
                            FormulaRelCache relCache = relInfo.Cache;
                            if (
                                (relCache.HasVariableCells == false ||
                                 (relCache.CalcOptions.InnerCalculateTableFormulaStrategy ==
                                  TableFormulaCalculationStrategy.Directly))//Be sure that when the strategy is Directly, formula will be calculated later, after initializing the Table-formula
                                && (relCache.ProcessType != FormulaProcessType.RefreshDynamic ||
                                    relCache.DynamicFormulaRefreshData.Calculate))
                            {
                                if (relInfo.Cache.CalcOptions.DebugOptions.Debug)
                                {
                                    StringBuilder sb = new StringBuilder();
                                    sb.Append("Calculated header without cached result, finish all cells in array formula. Maybe there are circular references: ");
                                    CellsHelper.CellIndexToName(sb, this.CellRow, (int)this.CellColumn);
                                    sb.Append("->");
                                    relInfo.BuildDebugInfo(sb);
                                    relInfo.Debug(sb.ToString());
                                }
                                relInfo.Cells.VisitCellByRow(currArea, currArea.StartRow, currArea.StartColumn,
                                                             new CellVisitorUpdateCalcFlag(FormulaCell.CALCULATION_FLAG_CALCULATED),
                                                             false);
                                return true;
                            }
                        }
                        break;
                }
            }

            IRangeDataWrapperFormulaNode rangeResult = fce.CalculateArrayFormulaDataWrapper(relInfo, result, true);
            if (rangeResult == null)
            {
                return true;//Form is a single reference.
            }

            //Begin calculate.
            if (relInfo.RangeFormulaArea.IsSingle)
            {
                if (relInfo.Cache.CalcOptions.DebugOptions.InTrace)
                {
                    this.CalcAndTraceSingleInArray(rangeResult.GetValue(0, 0), relInfo);
                }
                else
                {
                    this.CalcAndSet(rangeResult.GetValue(0, 0), relInfo);
                }
                return true;
            }
            else
            {
                fce.CalculateArrayFormula(relInfo, rangeResult, detectCircularFlag);
            }
            return detectCircularFlag;
        }

        /// <summary>
        /// Calc for an engine. Called when the formula is single.
        /// </summary>
        private void CalcEngine(FormulaCalcRelInfo relInfo, FormulaTokenVisitor visitor)
        {
            int flag = this.CalculationFlag;
            if (flag == CALCULATION_FLAG_CIRCULAR)
            {
                relInfo.ProcessEngine(this, visitor);
            }
            else
            {
                if (flag == CALCULATION_FLAG_CALCULATED && !relInfo.Cache.HasVariableCells)
                    return;

                this.CalculationFlag = CALCULATION_FLAG_CALCULATING;
                relInfo.ProcessEngine(this, visitor);
                if (this.CalculationFlag == CALCULATION_FLAG_CALCULATING)
                    this.CalculationFlag = CALCULATION_FLAG_CALCULATED;
            }
        }

        /// <summary>
        /// False will be returned if the current formula cell should not be calculated deeply. Assume cell is a single.
        /// </summary>
        /// <param name="relInfo">Relative information for formula.</param>
        /// <param name="ownerSheetIndex">Physical sheet index for this cell.</param>
        internal bool PrepareCalculation(FormulaCalcRelInfo relInfo, int ownerSheetIndex)
        {
            switch (this.CalculationFlag)
            {
                case FormulaCell.CALCULATION_FLAG_NONE:
                    if (relInfo.Cache.BuildChain)
                    {
                        //Clear dependent tree.
                        if (ownerSheetIndex == relInfo.SheetIndex)
                        {
                            relInfo.Cells.FormulaPool.LeafPool.OnFormulaRemove(this);
                        }
                        else
                        {
                            relInfo.Cache.Worksheets[ownerSheetIndex].Cells.FormulaPool.LeafPool.OnFormulaRemove(this);
                        }
                    }
                    return true;

                case FormulaCell.CALCULATION_FLAG_CALCULATING:
                    if (!relInfo.Cache.InCircular)
                    {
                        relInfo.Cache.OnCircular(this, ownerSheetIndex, relInfo);
                        if (!this.InCircular)
                        {
                            //No dependency circular.
                            this.CalculationFlag = FormulaCell.CALCULATION_FLAG_CALCULATED;//Being set by the calculation of first cell.
                        }
                    }
                    return false;

                case FormulaCell.CALCULATION_FLAG_CALCULATED:
                    //do nothing,calculated!
                    return relInfo.Cache.HasVariableCells && relInfo.Cache.TableFormulaCache.TableFormulaInstance.NeedCalculateForVariable(ownerSheetIndex, this, true);

                case FormulaCell.CALCULATION_FLAG_TABLE:
                    return true;

                case FormulaCell.CALCULATION_FLAG_CIRCULAR:
                    if (!relInfo.Cache.InCircular)
                    {
                        if (relInfo.Cache.AreaFormulaVisitStackPos > -1)
                        {
                            relInfo.Cache.CheckAreaFormulaCircular(ToKey(ownerSheetIndex, this.Index));
                        }
                        if (relInfo.OwnerType == FormulaOwnerType.Cell)
                        {
                            FormulaCell ownerFml = (FormulaCell)relInfo.Owner;
                            if (ownerFml.CalculationFlag == CALCULATION_FLAG_CALCULATING)
                                relInfo.Cache.AddCircular(relInfo.SheetIndex, ownerFml, ownerSheetIndex, this);
                        }
                    }
                    return false;

                default:
                    throw new CellsException(ExceptionType.InvalidData, "Invalid formula status in calculation.");
            }
        }

        internal void CalcAndSet(IFormulaCalcNode result, FormulaCalcRelInfo relInfo)
        {
            int detectCircularFlag = this.CalculationFlag;
            if (detectCircularFlag == CALCULATION_FLAG_CIRCULAR)
            {
                if (!relInfo.Cache.InCircular)
                    return;
                if (result.SimpleValue)
                {
                    this.SetCalculated(result, relInfo);
                    return;
                }
                else
                {
                    relInfo.ProcessSetValue(this, result);
                    return;
                }
            }
            else
            {
                if (detectCircularFlag == CALCULATION_FLAG_CALCULATED && !relInfo.Cache.HasVariableCells)
                    return;

                if (result.SimpleValue)
                {
                    this.SetCalculated(result, relInfo);
                    this.CalculationFlag = CALCULATION_FLAG_CALCULATED;
                    return;
                }

                //Revert calc flag to avoid ending too earlier that the referenced variable value is be calculated as a constant while iterating.
                //e.g.When calculating TableFormula's result, it will calculate referenced value constantly.
                this.CalculationFlag = CALCULATION_FLAG_CALCULATING;
                relInfo.ProcessSetValue(this, result);
                if (this.CalculationFlag == CALCULATION_FLAG_CALCULATING)
                    this.CalculationFlag = CALCULATION_FLAG_CALCULATED;
            }
        }

        internal void SetCalculated(IFormulaCalcNode result, FormulaCalcRelInfo relInfo)
        {
            RawCellValueType oldType = this.RawType;
            object oldValue = this.Value;

            switch (result.NodeType)
            {
                case FormulaNodeType.Null:
                    this.ValueChanged = this.SetZero();
                    break;

                case FormulaNodeType.Double:
                    if (!((FormulaCalcNodeDouble)result).IsValid)
                    {
                        if (this.RawType != RawCellValueType.Error)
                        {
                            this.RawType = RawCellValueType.Error;
                            this.Value = FormulaNodeError.NumInstance.NodeValue;
                            this.ValueChanged = true;
                        }
                        else if ((byte)this.Value != FormulaNodeError.NUM)
                        {
                            this.Value = FormulaNodeError.NumInstance.NodeValue;
                            this.ValueChanged = true;
                        }
                        else
                        {
                            this.ValueChanged = false;
                        }
                    }
                    else
                    {
                        double dbVal = ((FormulaCalcNodeDouble)result).DoubleValue;
                        if (relInfo.Cache.PrecisionAsDisplayed)
                        {
                            Style cellStyle = relInfo.Cache.Worksheets.StylePool.GetRefStyle(
                                             relInfo.Cells.GetCellXFIndex(this.CellRow, (int)this.CellColumn));
                            Aspose.Cells.Format.ICellsFormatter formatter = null;

                            if (String.IsNullOrEmpty(cellStyle.InnerCustom))
                            {
                                if (cellStyle.Number != 0)
                                    formatter = relInfo.Cache.FormatRelInfo.GetFormatter(cellStyle.Number);
                            }
                            else
                            {
                                formatter = relInfo.Cache.FormatRelInfo.GetFormatter(cellStyle.InnerCustom, true);
                            }

                            if (formatter != null)
                            {
                                switch (formatter.NumberPatternType)
                                {
                                    case NumberPatternType.Number:
                                    case NumberPatternType.Percent:
                                    case NumberPatternType.Scientific:
                                    case NumberPatternType.Fraction:
                                        dbVal = ((Aspose.Cells.Format.AbstractCellsFormatter)formatter).PrecisionAsDisplayed(dbVal);
                                        break;

                                    default:
                                        break;
                                }
                            }
                        }

                        this.ValueChanged = this.SetDoubleValue(dbVal);
                    }
                    break;

                case FormulaNodeType.String:
                    this.ValueChanged = this.SetStringValue(((FormulaCalcNodeString)result).StringValue);
                    break;

                case FormulaNodeType.Boolean:
                    if (this.RawType != RawCellValueType.Bool)
                    {
                        this.RawType = RawCellValueType.Bool;
                        this.Value = result.NodeValue;
                        this.ValueChanged = true;
                    }
                    else if ((bool)this.Value != ((FormulaNodeBoolean)result).BooleanValue)
                    {
                        this.Value = result.NodeValue;
                        this.ValueChanged = true;
                    }
                    else
                    {
                        this.ValueChanged = false;
                    }
                    break;

                case FormulaNodeType.Error:
                    FormulaNodeError err = (FormulaNodeError)result;
                    if (err.Sequence >= FormulaNodeError.StoreErrorSequenceSpill)
                    {
                        ErrorCellValue errorCellValue = null;
                        switch (err.Sequence)
                        {
                            case FormulaNodeError.StoreErrorSequenceCalc:
                                errorCellValue = new ErrorCellValue(ErrorCellValueType.Calc);
                                break;
                            case FormulaNodeError.StoreErrorSequenceSpill:
                                errorCellValue = new SpillErrorCellValue();
                                break;
                            case FormulaNodeError.StoreErrorSequenceConnect:
                                errorCellValue = new ErrorCellValue(ErrorCellValueType.Connect);
                                break;
                            case FormulaNodeError.StoreErrorSequenceBlocked:
                                errorCellValue = new ErrorCellValue(ErrorCellValueType.Blocked);
                                break;
                            case FormulaNodeError.StoreErrorSequenceUnknown:
                                errorCellValue = new ErrorCellValue(ErrorCellValueType.Unknown);
                                break;
                            case FormulaNodeError.StoreErrorSequenceField:
                                errorCellValue = new ErrorCellValue(ErrorCellValueType.Field);
                                break;

                            //there is no ErrorCellValueType for following cases in Excel.
                            case FormulaNodeError.StoreErrorSequenceValue:
                            case FormulaNodeError.StoreErrorSequenceFuture:
                                break;

                            default:
                                relInfo.Debug("Unsupported error sequence[" + PalFormatter.IntToStr(err.Sequence) + "]");
                                break;
                        }

                        if (errorCellValue != null)
                        {
                            if ((this.RawType != RawCellValueType.Meta ||
                                ((CellRichValue)this.Value).Type != CellRichValueType.Error) ||
                                (((ErrorCellValue)this.Value).ErrorValue != errorCellValue.ErrorValue))
                            {
                                this.RawType = RawCellValueType.Meta;
                                this.Value = relInfo.Cache.Worksheets.AddValueMetadata(errorCellValue);
                                this.ValueChanged = true;
                            }
                            else
                            {
                                this.ValueChanged = false;
                            }

                        }
                        else if (this.RawType != RawCellValueType.Error
                            || (byte)this.Value != FormulaNodeError.VALUE)
                        {
                            this.RawType = RawCellValueType.Error;
                            this.Value = result.NodeValue;
                            this.ValueChanged = true;
                        }
                        else
                        {
                            this.ValueChanged = false;
                        }

                    }


                    else if (this.RawType != RawCellValueType.Error)
                    {
                        this.RawType = RawCellValueType.Error;
                        this.Value = result.NodeValue;
                        this.ValueChanged = true;
                    }
                    else if ((byte)this.Value != ((FormulaNodeError)result).ErrorValue)
                    {
                        this.Value = result.NodeValue;
                        this.ValueChanged = true;
                    }
                    else
                    {
                        this.ValueChanged = false;
                    }

                    break;

                case FormulaNodeType.Meta:
                    if (this.RawType != RawCellValueType.Meta)
                    {
                        this.RawType = RawCellValueType.Meta;
                        this.Value = result.NodeValue;
                        this.ValueChanged = true;
                    }
                    else if (((FormulaCalcNodeMeta)result).MetaValue.VM != ((CellRichValue)this.Value).VM)
                    {
                        this.Value = result.NodeValue;
                        this.ValueChanged = true;
                    }
                    else
                    {
                        this.ValueChanged = false;
                    }
                    break;

                default:
                    if (PalDebugUtil.DebugEnabled())
                        relInfo.Debug("Unsupported calculated result[type=" + result.NodeType + ", value=" + result.NodeValue + "]");
                    this.ValueChanged = this.SetZero();
                    break;
            }

            if (this.ValueChanged)
            {
                if (relInfo.OnCellChange && !relInfo.Cache.InCircular)
                {
                    if (relInfo.Cells.FormulaPool.LeafPool != null)
                    {
                        relInfo.Cells.FormulaPool.LeafPool.OnCellChange(this.CellRow, this.CellColumn, null);
                    }
                }
            }

            #region Monitor options
            if (relInfo.Cache.CalcOptions.CalculationMonitor != null)
            {
                //Record old values for monitor.
                AbstractCalculationMonitor monitor = relInfo.Cache.CalcOptions.CalculationMonitor;
                monitor.mOldType = oldType;
                monitor.mOldValue = oldValue;
                monitor.mNewType = this.RawType;
                monitor.mNewValue = this.Value;//May be null
                monitor.AfterCalculate(relInfo.SheetIndex, this.CellRow, (int)this.CellColumn);
            }
            #endregion
        }

        internal bool NeedRawNode(FormulaCalcRelInfo relInfo, int ownerSheetIndex)
        {
            return this.CalculationFlag != FormulaCell.CALCULATION_FLAG_CALCULATED ||
                (relInfo.Cache.HasVariableCells && relInfo.Cache.TableFormulaCache.TableFormulaInstance.NeedCalculateForVariable(ownerSheetIndex, this, false));
        }

        internal IFormulaCalcNode FormulaCalcNodeValue
        {
            get
            {
                if (this.RawType == RawCellValueType.String)
                {
                    return new FormulaCalcNodeString((string)this.Value);
                }
                return FormulaNodeValueUtil.ToFormulaNode(this.RawType, this.Value);
            }
        }

        internal IFormulaCalcNode GetFormulaNodeOfBin(FormulaCalcRelInfo relInfo, bool cache)
        {
            FormulaTokenVisitor visitor = relInfo.GetFormulaTokenVisitor();
            visitor.ResetFormula(this.BinaryFormula);
            if (visitor.HasToken == false)
                return FormulaCalcNodeNull.Instance;
            byte functionCode = visitor.Current;
            if (functionCode != FormulaTokenType.RefTableData && functionCode != FormulaTokenType.RefExpData)
            {
                return FormulaTokenBinToValue.Convert(relInfo, visitor, false);
            }

            RangeReference rr = visitor.ReadHeaderAddress();
            if (visitor.HasToken)
                return FormulaCalcNodeNull.Instance;

            FormulaCell cf = this.GetHeader(relInfo.Cells, rr.StartRow, rr.StartColumn);
            if (cf == null)
                return FormulaCalcNodeNull.Instance;

            if (functionCode == FormulaTokenType.RefTableData)
            {
                if (!cf.IsExpFormulaHeader)
                    return FormulaCalcNodeNull.Instance;

                FormulaCellExp fcHeader = (FormulaCellExp)cf;
                if (!cf.IsArrayFormulaHeader)
                {
                    relInfo.RelativeValueForReference = true;
                }
                return FormulaTokenBinToValue.Convert((FormulaBaseRelInfo)relInfo, fcHeader.ExpFormula, 0, -1, false);
            }

            if (!cf.IsTableFormulaHeader)
                return FormulaCalcNodeNull.Instance;

            FormulaCellTable tableHeader = (FormulaCellTable)cf;
            CellArea area = tableHeader.FormulaRange;

            FormulaCalcNodeFunction result = new FormulaCalcNodeFunction(
                RefMode.Reference, Function.CreateUnknownFunction("TABLE"));
            IFormulaCalcNode[] nodes = null;
            if (tableHeader.TwoInput)
            {
                if (tableHeader.IsInput1Deleted)
                {
                    if (tableHeader.IsInput2Deleted)
                    {
                        return result;//#ERROR
                    }
                    nodes = new IFormulaCalcNode[3];
                    nodes[0] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                        tableHeader.RowOfRow, tableHeader.ColumnOfRow));
                    nodes[1] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                        area.StartRow - 1, area.StartColumn - 1));
                    nodes[2] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                        area.StartRow - 1, this.CellColumn));
                }
                else if (tableHeader.IsInput2Deleted)
                {
                    nodes = new IFormulaCalcNode[3];
                    nodes[0] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                        tableHeader.RowOfRow, tableHeader.ColumnOfRow));
                    nodes[1] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                        area.StartRow - 1, area.StartColumn - 1));
                    nodes[2] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                        this.CellRow, area.StartColumn - 1));
                }
                else
                {
                    nodes = new IFormulaCalcNode[5];
                    nodes[0] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                        tableHeader.RowOfRow, tableHeader.ColumnOfRow));
                    nodes[1] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                        tableHeader.RowOfColumn, tableHeader.ColumnOfColumn));
                    nodes[2] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                        area.StartRow - 1, area.StartColumn - 1));
                    nodes[3] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                        this.CellRow, area.StartColumn - 1));
                    nodes[4] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                        area.StartRow - 1, this.CellColumn));
                }
            }
            else if (tableHeader.IsRowInputed)//Only input1 is inputed if in row.
            {
                if (tableHeader.IsInput1Deleted)
                {
                    return result;//#ERROR
                }
                nodes = new IFormulaCalcNode[3];
                nodes[0] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                    tableHeader.RowOfRow, tableHeader.ColumnOfRow));
                nodes[1] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                    area.StartRow - 1, this.CellColumn));
                nodes[2] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                    this.CellRow, area.StartColumn - 1));
            }
            else//Only input2 is inputed if in column.
            {
                if (tableHeader.IsInput2Deleted)
                {
                    return result;//#ERROR
                }
                nodes = new IFormulaCalcNode[3];
                nodes[0] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                    tableHeader.RowOfRow, tableHeader.ColumnOfRow));
                nodes[1] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                    this.CellRow, area.StartColumn - 1));
                nodes[2] = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(
                    area.StartRow - 1, this.CellColumn));
            }
            result.SetParams(nodes, null);
            return result;//Function always be in Reference mode
        }

        internal string GetFormula(FormulaBuildRelInfo relInfo, bool withEqualSign)
        {
            if (this.IsUnparsed)
            {
                FormulaParseRelInfo parseInfo;
                if (FormulaNodeStringUtil.MatchUnparsed(this.BinaryFormula, relInfo))
                {
                    String unparsedFml = FormulaNodeStringUtil.ToUnparsedFormula(this.BinaryFormula);
                    if (withEqualSign && unparsedFml != null && unparsedFml.Length > 0
                            && unparsedFml[0] != '=')
                    {
                        return "=" + unparsedFml;
                    }
                    return unparsedFml;
                }

                if (relInfo.Sheet != null)
                {
                    // worksheet
                    parseInfo = new FormulaParseRelInfo(relInfo.Sheet, CellsProcessType.None, false);
                }
                else
                {
                    // workbook
                    parseInfo = new FormulaParseRelInfo(relInfo.Workbook, CellsProcessType.None, false);
                }
                parseInfo = FormulaNodeStringUtil.BuildParserForUnparsed(BinaryFormula, parseInfo);

                if (relInfo.Revision)
                {
                    parseInfo.Revision = true;
                    relInfo.Worksheets.m_RevisionLogs.ParseFormulas(parseInfo);
                }
                else
                {
                    relInfo.Workbook.ParseFormulas(parseInfo);
                }

            }

            relInfo.BaseRow = this.CellRow;
            relInfo.BaseColumn = this.CellColumn;
            relInfo.Owner = this;
            FormulaTokenVisitor visitor = relInfo.InitFormula(this.BinaryFormula);
            byte functionCode = visitor.Current;
            if (visitor.InRevision || (functionCode != FormulaTokenType.RefTableData && functionCode != FormulaTokenType.RefExpData))
            {
                StringBuilder strb = new StringBuilder(this.BinaryFormula.Length);
                relInfo.ConvertToBuffer(strb);
                if (strb.Length == 0)
                    return null;

                if (withEqualSign)
                    return strb.ToString();
                return strb.ToString(1, strb.Length - 1);
            }
            visitor.Jump(1);
            int row = visitor.ReadRow();
            int col = visitor.ReadColumn();
            FormulaCellRangeHeader header = this.GetHeader(relInfo.Sheet.Cells, row, col);
            if (header == null)
                return "";
            if (functionCode == FormulaTokenType.RefTableData)
            {
                if (!header.IsExpFormulaHeader)
                    return "";

                FormulaCellExp fce = (FormulaCellExp)header;
                if (fce.ExpFormula == null)
                    return "";

                StringBuilder strb = new StringBuilder(fce.ExpFormula.Length);
                relInfo.InitFormula(fce.ExpFormula);
                if (header.IsArrayFormulaHeader)
                {
                    relInfo.BaseRow = header.CellRow;
                    relInfo.BaseColumn = header.CellColumn;
                    relInfo.ConvertToBuffer(strb);
                }
                else
                {
                    relInfo.RelativeValueForReference = true;
                    relInfo.ConvertToBuffer(strb);
                    relInfo.RelativeValueForReference = false;
                }

                if (withEqualSign)
                    return strb.ToString();
                if (strb.Length == 0)
                    return null;
                return strb.ToString(1, strb.Length - 1);
            }

            if (!header.IsTableFormulaHeader)
                return "";

            FormulaCellTable fct = (FormulaCellTable)header;
            StringBuilder strb2 = new StringBuilder(16);
            strb2.Append("{=TABLE(");
            if (fct.IsRowInputed && !fct.IsInput1Deleted)
            {
                if (fct.RowOfRow > relInfo.MaxRowIndex || fct.ColumnOfRow > relInfo.MaxColumnIndex)
                {
                    strb2.Append("#REF!");
                }
                else
                {
                    CellsHelper.CellIndexToName(strb2, fct.RowOfRow, fct.ColumnOfRow);
                }
            }
            strb2.Append(relInfo.SeparatorParam);
            if (fct.IsColumnInputed && !fct.IsInput2Deleted)
            {
                if (fct.RowOfColumn > relInfo.MaxRowIndex || fct.ColumnOfColumn > relInfo.MaxColumnIndex)
                {
                    strb2.Append("#REF!");
                }
                else
                {
                    CellsHelper.CellIndexToName(strb2, fct.RowOfColumn, fct.ColumnOfColumn);
                }
            }
            strb2.Append(")}");
            return strb2.ToString();
        }

        internal void SetFormulaValue(Cells cells, object value)
        {
            CellData cd = new CellData();
            if (cd.ParseValue(value, false))
            {
                if (cd.RawType == RawCellValueType.RK)
                {
                    if (this.RawType != RawCellValueType.RK)
                    {
                        this.ValueChanged = this.SetDoubleValue(RKHelper.ToDouble((int)cd.Value));
                    }
                    else if (this.Value != cd.Value)
                    {
                        this.Value = cd.Value;
                        this.ValueChanged = true;
                    }
                    else
                    {
                        this.ValueChanged = false;
                    }
                }
                else
                {
                    if (this.RawType != cd.RawType)
                    {
                        this.RawType = cd.RawType;
                        this.Value = cd.Value;
                        this.ValueChanged = true;
                    }
                    else if (this.Value != cd.Value)
                    {
                        this.Value = cd.Value;
                        this.ValueChanged = true;
                    }
                    else
                    {
                        this.ValueChanged = false;
                    }
                }
            }
            else if (cd.RawType == RawCellValueType.Double)
            {
                double val = TransformHelper.GetDoubleFromDateTime((DateTime)cd.Value, cells.sheet.InnerWorkbook.Settings.Date1904);
                if (val < 0)
                {
                    this.ValueChanged = this.SetStringValue(cd.Value.ToString());//don't treat as number if cannot re-generate.
                }
                else
                {
                    this.ValueChanged = this.SetDoubleValue(val);
                }
            }
            else if (cd.RawType == RawCellValueType.String)
            {
                this.ValueChanged = this.SetStringValue((string)cd.Value);
            }
            else
            {
                this.ValueChanged = this.SetStringValue(cd.Value.ToString());
            }
        }

        private bool SetDoubleValue(double dv)
        {
            if (this.RawType != RawCellValueType.Double)
            {
                this.RawType = RawCellValueType.Double;
                this.Value = NumberHelper.IsZero(dv) ? Constants.DoubleZero : (object)dv;
                return true;
            }
            if (NumberHelper.IsZero(dv))
            {
                if (NumberHelper.IsZero((double)this.Value))
                {
                    this.Value = Constants.DoubleZero;
                    return false;
                }
                this.Value = Constants.DoubleZero;
                return true;
            }
            if (dv != (double)this.Value)
            {
                this.Value = dv;
                return true;
            }
            return false;
        }

        private bool SetZero()
        {
            if (RawType == RawCellValueType.RK)
            {
                //RK value of integer zero.
                if ((int)Value == 2)
                    return false;
                Value = 2;
                return true;
            }
            if (RawType != RawCellValueType.Double)
            {
                RawType = RawCellValueType.Double;
                Value = Constants.DoubleZero;
                return true;
            }
            if (NumberHelper.IsZero((double)Value))
            {
                Value = Constants.DoubleZero;
                return false;
            }
            Value = Constants.DoubleZero;
            return true;
        }

        private bool SetStringValue(string sv)
        {
            if (RawType != RawCellValueType.String)
            {
                RawType = RawCellValueType.String;
                Value = sv;
                return true;
            }
            if (sv != (string)Value)
            {
                Value = sv;
                return true;
            }
            return false;
        }

        internal void ProcessFormula(AbstractFormulaHandler handler)
        {
            if (handler.NeedBaseInfo)
            {
                FormulaBaseRelInfo relInfo = handler.ProcessRelInfo;
                relInfo.Owner = this;
                relInfo.BaseRow = this.CellRow;
                relInfo.BaseColumn = this.CellColumn;
            }
            if (!handler.Process(this.BinaryFormula))
                return;

            this.BinaryFormula = handler.Result;
        }

        internal virtual void OnInsertRows(int rowIndex, int count, int startCol, int endCol)
        {
            if (this.CellRow < rowIndex)
                return;
            if (startCol >= 0)
            {
                if (this.CellColumn < startCol || this.CellColumn > endCol)
                    return;
            }
            this.CellRow += count;
        }

        internal virtual void OnInsertColumns(int colIndex, int count, int startRow, int endRow)
        {
            if (this.CellColumn < colIndex)
                return;
            if (startRow >= 0)
            {
                if (this.CellRow < startRow || this.CellRow > endRow)
                    return;
            }
            this.CellColumn += (short)count;
        }

        /// <summary>
        /// Called only when deleting shift-left or shift-up.
        /// </summary>
        /// <returns>True indicates the current cell should be removed.</returns>
        internal virtual bool OnDelete(CellArea deleteRange, bool shiftUp)
        {
            if (deleteRange.ContainsRow(this.CellRow))
            {
                if (deleteRange.ContainsColumn(this.CellColumn))
                    return true;

                if (!shiftUp && (deleteRange.StartColumn < this.CellColumn))
                {
                    this.CellColumn -= (short)deleteRange.Width;
                }
            }
            else if (shiftUp && deleteRange.ContainsColumn(this.CellColumn) && (deleteRange.StartRow < this.CellRow))
            {
                this.CellRow -= deleteRange.Height;
            }

            return false;
        }

        internal void ConvertTableToRange(WorksheetCollection sheets, int sheetIndex, int tableId)
        {
            int var_row = this.CellRow;
            int var_col = this.CellColumn;
            if (this.IsExpFormulaHeader)
            {
                FormulaCellExp headerFml = ((FormulaCellExp)this);
                headerFml.ExpFormula = FormulaHelper1.ConvertTableToRange(
                    headerFml.ExpFormula, 0, -1, sheets, sheetIndex, tableId, var_row, var_col);
            }
            else
            {
                this.BinaryFormula = FormulaHelper1.ConvertTableToRange(
                    this.BinaryFormula, 0, -1, sheets, sheetIndex, tableId, var_row, var_col);
            }
        }

        public override string ToString()
        {
            StringBuilder strb = new StringBuilder(64);
            CellsHelper.CellIndexToName(strb, this.CellRow, this.CellColumn);
            strb.Append(": Flag=");
            strb.Append(this.CalculationFlag);
            strb.Append("; Value=");
            strb.Append(this.Value);
            if (this.IsTableFormulaHeader)
            {
                strb.Append("; TableHeader[");
                strb.Append(((FormulaCellTable)this).FormulaRange.ToRefTo());
                strb.Append(']');
            }
            else if (this.IsArrayFormulaHeader)
            {
                strb.Append("; ArrayHeader[");
                strb.Append(((FormulaCellExp)this).FormulaRange.ToRefTo());
                strb.Append(']');
            }
            else if (this.IsSharedFormulaHeader)
            {
                strb.Append("; SharedHeader[");
                strb.Append(((FormulaCellExp)(this)).FormulaRange.ToRefTo());
                strb.Append(']');
            }
            else if (this.IsInArrayFormula)
            {
                strb.Append("; InArray");
            }
            if (this.SubtotalPropInited && this.IsSubtotal)
            {
                strb.Append("; IsSubtotal");
            }
            if (this.IsVolatile)
            {
                strb.Append("; Volatile");
            }
            return strb.ToString();
        }

        class FormulaTokenInitProps : AbstractSkipTokenHandler
        {
            [CXXRawPointerMember]
            private readonly FormulaCell _parent;
            [CXXRawPointerMember]
            private readonly Cells _cells;
            [CXXRawPointerMember]
            private FormulaCellExp _hf;

            internal FormulaTokenInitProps(FormulaCell p, FormulaTokenVisitor visitor, Cells cells) : base(visitor)
            {
                this._parent = p;
                this._cells = cells;
            }

            public override bool ProcessHeaderExp()
            {
                RangeReference rr = mVisitor.ReadHeaderAddress();
                FormulaCell cell = _parent.GetHeader(_cells, rr.StartRow, rr.StartColumn);

                if (cell == null || !cell.IsExpFormulaHeader)
                    return true;

                _hf = (FormulaCellExp)cell;

                if (cell.SubtotalPropInited)
                {
                    //Prevent go inside.
                    _parent.m_Options |= (short)(cell.m_Options & (OPTION_SUBTOTAL_INITED + OPTION_SUBTOTAL));
                    return true;
                }

                cell.m_Options |= OPTION_SUBTOTAL_INITED;
                mVisitor.ResetFormula(_hf.ExpFormula);
                return false;
            }

            public override bool ProcessFunctionFix()
            {
                SetPropsForFunc(mVisitor.GetFuncIndexFix());
                mVisitor.ProcessFunctionFix();
                return false;
            }

            public override bool ProcessFunctionVar()
            {
                SetPropsForFunc(mVisitor.GetFuncIndexVar());
                mVisitor.ProcessFunctionVar();
                return false;
            }

            private void SetPropsForFunc(int id)
            {
                if (id == 344)
                {
                    _parent.m_Options |= OPTION_SUBTOTAL;
                    if (_hf != null)
                    {
                        _hf.m_Options |= OPTION_SUBTOTAL;
                    }
                }
            }
        }
    }
}
