/*
 * Converts between raw cell contents, .NET values and formula calculation nodes. It also pulls
 * typed argument values out of parameter node arrays and resolves nodes to references. Cell
 * lookups read a variable-cell override, then the stored cell, and calculate formula cells on
 * demand when recursive calculation is on; the shared calculation cache passed through relInfo
 * carries the circular, volatile and dynamic-array state. The GetParamValues overloads return null
 * on success and return the first error node on failure. The Require and Calculate helpers repeat
 * Calculate until the node stops changing. The BuildArray helpers pack node rows into int, double,
 * bool or node arrays.
 */
using System;
using System.Collections;

using Aspose.Cells.FormulaModel;
using Aspose.Cells.Collections;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Metas;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Holds only static helpers; the class is abstract and never instantiated here.
    /// </summary>
    internal abstract class FormulaNodeValueUtil
    {
        /// <summary>
        /// Keeps only bits 0x20 and 0x40 of the token id. For example, 0x44 &amp; 0x60 gives 0x40
        /// and 0x24 &amp; 0x60 gives 0x20, so tokens that differ only in their low bits map to the
        /// same RefMode.
        /// </summary>
        public static RefMode ToRefMode(byte tokenId)
        {
            return (RefMode)((int)tokenId & 0x60);
        }

        public static FormulaCalcNodeDouble ParseDouble(String val, FormulaCalcRelInfo relInfo)
        {

            Aspose.Cells.Format.ParsedInfo pi = Aspose.Cells.Format.FormattingHelper.Parse(val, relInfo.Cache.FormatRelInfo);
            if (pi == null) return null;
            switch (pi.ValueType)
            {
                case CellValueType.IsDateTime:
                    return relInfo.ToDoubleNode((DateTime)(pi.Value));
                case CellValueType.IsNumeric:
                    return new FormulaCalcNodeDouble((double)(pi.Value));
            }
            return null;


        }
        /// <summary>
        /// Returns the calculation node for one cell. A variable-cell override from the table
        /// formula cache wins over the stored cell. Formula cells are calculated first when
        /// recursive calculation is enabled. An absent cell gives the shared null node. Every other
        /// stored value goes through ToFormulaNode(RawCellValueType, Object).
        /// </summary>
        public static IFormulaCalcNode GetCellNode(Cells cells, int row, int column, bool raw, FormulaCalcRelInfo relInfo)
        {
            CellData celldata;
            // Variable cells are keyed by sheet index, row and column, so the same row/column on
            // another sheet never hits this entry.
            if (relInfo.Cache.HasVariableCells)
            {
                Object obj = relInfo.Cache.TableFormulaCache.VariableCells[Cell.ToKey(cells.sheet.Index, row, column)];
                if (obj != null) return (IFormulaCalcNode)obj;
            }
            // A null result means no cell is stored at this position, which is distinct from a
            // stored empty value.
            celldata = cells.Rows.CellsAccessor.ToCellData(row, new CellData(column), 4);
            if (celldata == null) return FormulaCalcNodeNull.Instance;
            if (celldata.RawType == RawCellValueType.Formula)
            {
                FormulaCell formulaCell = (FormulaCell)(celldata.Value);
                if (relInfo.Cache.CalcOptions.InnerRecursive)
                {
                    int cellSheetIndex = cells.sheet.Index;
                    // In raw mode the caller wants the formula cell itself when NeedRawNode allows
                    // it. Otherwise the code falls through and returns the cell's current cached
                    // value without calculating it.
                    if (raw)
                    {
                        if (formulaCell.NeedRawNode(relInfo, cellSheetIndex))
                            return new FormulaCalcNodeFormulaCalcCell(cellSheetIndex, formulaCell);
                    }
                    else
                    {
                        // PrepareCalculation decides whether the cell still needs calculating in
                        // this pass. When it returns false, only a volatile cell updates the
                        // cache's volatile state, and the existing cached value is returned.
                        if (formulaCell.PrepareCalculation(relInfo, cellSheetIndex))
                        {
                            // Uses a copy of relInfo so that rebasing the sheet does not change
                            // the caller's context. The cell's formula then resolves relative
                            // references against its own sheet, not the sheet of the formula that
                            // referenced it.
                            FormulaCalcRelInfo cellRelInfo = new FormulaCalcRelInfo(relInfo);
                            if (cellRelInfo.Sheet != cells.sheet) cellRelInfo.ResetSheet(cells.sheet);
                            formulaCell.Calculate(cellRelInfo);
                            // Records a circular dependency only on the first detection, while the
                            // cache is not already in circular mode. It is recorded only when the
                            // referencing formula is owned by a cell, because AddCircular needs
                            // the owner cast to FormulaCell.
                            if (!relInfo.Cache.InCircular && formulaCell.InCircular)
                            {
                                if (relInfo.OwnerType == FormulaOwnerType.Cell)
                                    relInfo.Cache.AddCircular(relInfo.SheetIndex, (FormulaCell)(relInfo.Owner), cells.sheet.Index, formulaCell);
                            }
                        }
                        else if (formulaCell.IsVolatile)
                            relInfo.Cache.UpdateVolatile();
                    }
                    // After calculation (or without it) the result is read from the cell's cached
                    // FormulaCalcNodeValue, so later reads in the same pass reuse it.
                    return formulaCell.FormulaCalcNodeValue;
                }
                else
                {
                    // Without recursive calculation no formula is evaluated here. A formula whose
                    // cached result type is Null yields the shared empty-string node. With the
                    // debug option on, the null value is also reported through DebugNullValue.
                    if (formulaCell.RawType == RawCellValueType.Null)
                    {
                        if (relInfo.Cache.CalcOptions.DebugOptions.Debug)
                        {
                            relInfo.DebugNullValue(cells.sheet, formulaCell);
                        }
                        return FormulaCalcNodeString.VALUENODE_EMPTY;
                    }
                }
            }
            // Reached for plain values, for formula cells in raw mode that need no raw node, and
            // for non-recursive formula cells with a cached result. For Formula types this returns
            // the cached FormulaCalcNodeValue.
            return ToFormulaNode(celldata.RawType, celldata.Value);
        }


        /// <summary>
        /// Works like GetCellNode, but for an already fetched CellData. It does not consult
        /// variable-cell overrides. It adds a dynamic-array refresh step before calculating a
        /// formula that belongs to an array formula.
        /// </summary>
        public static IFormulaCalcNode ToFormulaNode(Worksheet sheet, CellData celldata, bool raw, FormulaCalcRelInfo relInfo)
        {
            if (celldata.RawType == RawCellValueType.Formula)
            {
                FormulaCell formulaCell = (FormulaCell)(celldata.Value);
                if (relInfo.Cache.CalcOptions.InnerRecursive)
                {
                    int cellSheetIndex = sheet.Index;
                    if (raw)
                    {
                        if (formulaCell.NeedRawNode(relInfo, cellSheetIndex))
                            return new FormulaCalcNodeFormulaCalcCell(cellSheetIndex, formulaCell);
                    }
                    else
                    {
                        if (formulaCell.PrepareCalculation(relInfo, cellSheetIndex))
                        {
                            // Dynamic refresh is done per array formula through its header cell,
                            // so a member cell is first mapped to the header that owns the array.
                            if (formulaCell.IsInArrayFormula && relInfo.Cache.ProcessType == FormulaProcessType.RefreshDynamic)
                            {
                                FormulaCellExp headerCell;
                                if (formulaCell.IsArrayFormulaHeader)
                                    headerCell = (FormulaCellExp)formulaCell;
                                else headerCell = (FormulaCellExp)(formulaCell.GetHeader(relInfo.Cache.Worksheets[cellSheetIndex].Cells));
                                // A nonzero DynamicArrayFlag marks the header as dynamic.
                                // RefreshIfNeeded is keyed by the header's sheet index and cell
                                // index, so all member cells of one array share a single refresh
                                // entry.
                                if (headerCell.DynamicArrayFlag != 0)
                                {
                                    relInfo.Cache.DynamicFormulaRefreshData.RefreshIfNeeded(FormulaCell.ToKey(cellSheetIndex, headerCell.Index), relInfo);
                                    // When the refresh data reports Calculate, the refreshed array
                                    // value is already in place, and the member cell's cached
                                    // value is returned without calculating the cell on its own.
                                    if (relInfo.Cache.DynamicFormulaRefreshData.Calculate) return formulaCell.FormulaCalcNodeValue;
                                }
                            }
                            // Same rebasing as in GetCellNode: a private copy of relInfo is
                            // pointed at the cell's own sheet so that relative references resolve
                            // correctly.
                            FormulaCalcRelInfo cellRelInfo = new FormulaCalcRelInfo(relInfo);
                            if (cellRelInfo.Sheet != sheet) cellRelInfo.ResetSheet(sheet);
                            formulaCell.Calculate(cellRelInfo);
                            // Registers the circular reference only the first time, and only for
                            // cell-owned formulas, as in GetCellNode.
                            if (!relInfo.Cache.InCircular && formulaCell.InCircular)
                            {
                                if (relInfo.OwnerType == FormulaOwnerType.Cell)
                                    relInfo.Cache.AddCircular(relInfo.SheetIndex, (FormulaCell)(relInfo.Owner), sheet.Index, formulaCell);
                            }
                        }
                        else if (formulaCell.IsVolatile)
                            relInfo.Cache.UpdateVolatile();
                    }
                    return formulaCell.FormulaCalcNodeValue;
                }
                else
                {
                    if (formulaCell.RawType == RawCellValueType.Null)
                    {
                        if (relInfo.Cache.CalcOptions.DebugOptions.Debug)
                        {
                            relInfo.DebugNullValue(sheet, formulaCell);
                        }
                        return FormulaCalcNodeString.VALUENODE_EMPTY;
                    }
                }
            }
            return ToFormulaNode(celldata.RawType, celldata.Value);
        }


        /// <summary>
        /// Error rich values map to the shared error instance for their error code, so error checks
        /// downstream see an ordinary error node. Every other rich value is wrapped in a meta node.
        /// </summary>
        public static IFormulaCalcNode RichValueToFormulaCalcNode(CellRichValue crv)
        {

            if (crv.Type == CellRichValueType.Error) return FormulaNodeError.GetInstance(crv.ErrorValue);
            else return new FormulaCalcNodeMeta(crv);
        }


        /// <summary>
        /// Converts plain cell data, such as data from ToPlainData or from external-link caches. In
        /// this form String values are System.String and RK values are read as an int cast directly
        /// to double. Types not listed fall back to a string node built from ToString.
        /// </summary>
        public static IFormulaCalcNode PlainDataToFormulaCalcNode(CellData plainData, FormulaCalcRelInfo relInfo)
        {

            switch (plainData.RawType)
            {
                case RawCellValueType.Null:
                    return FormulaCalcNodeNull.Instance;
                case RawCellValueType.Bool:
                    return ((bool)plainData.Value) ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
                case RawCellValueType.Double:
                    double dval = (double)(plainData.Value);
                    // A zero reuses the shared VALUENODE_ZERO node instead of allocating a new
                    // one.
                    if (dval == 0) return FormulaCalcNodeDouble.VALUENODE_ZERO;
                    return new FormulaCalcNodeDouble(dval);
                case RawCellValueType.RK:
                    int ival = (int)(plainData.Value);
                    if (ival == 0) return FormulaCalcNodeDouble.VALUENODE_ZERO;
                    return new FormulaCalcNodeDouble(ival);
                case RawCellValueType.Error:
                    return FormulaNodeError.GetInstance((byte)(plainData.Value));
                case RawCellValueType.String:
                    return new FormulaCalcNodeString((String)(plainData.Value));
                case RawCellValueType.Meta:
                    return RichValueToFormulaCalcNode((CellRichValue)plainData.Value);
                case RawCellValueType.Formula:
                    // A formula in plain data contributes its cached calculated value; it is not
                    // recalculated.
                    return ((FormulaCell)(plainData.Value)).FormulaCalcNodeValue;

            }
            return new FormulaCalcNodeString(plainData.Value.ToString());
        }

        public static IFormulaCalcNode ToFormulaNode(RawCellValueType type, Object value)
        {

            double dval;
            switch (type)
            {
                case RawCellValueType.Null:
                    return FormulaCalcNodeNull.Instance;
                case RawCellValueType.Bool:
                    return ((bool)value) ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
                case RawCellValueType.Double:
                    dval = (double)(value);
                    if (dval == 0) return FormulaCalcNodeDouble.VALUENODE_ZERO;
                    return new FormulaCalcNodeDouble(dval);
                case RawCellValueType.RK:
                    dval = RKHelper.ToDouble(((int)value));
                    if (dval == 0) return FormulaCalcNodeDouble.VALUENODE_ZERO;
                    return new FormulaCalcNodeDouble(dval);
                case RawCellValueType.Error:
                    return FormulaNodeError.GetInstance((byte)(value));
                case RawCellValueType.String:
                    return new FormulaCalcNodeString(((RefString)(value)).Value);
                case RawCellValueType.Meta:
                    return RichValueToFormulaCalcNode((CellRichValue)value);
                case RawCellValueType.Formula:
                    return ((FormulaCell)value).FormulaCalcNodeValue;

            }
            // Fallback for any other raw type. It calls ToString on the value, so a null value
            // here would throw.
            return new FormulaCalcNodeString(value.ToString());
        }
        /// <summary>
        /// Variant for plain values, such as values restored from a plain-data pair. An empty
        /// string maps to the shared empty node, and RK values are read as an int. Formula and any
        /// other unlisted type fall through to a string node built from ToString.
        /// </summary>
        public static IFormulaCalcNode PlainValueToFormulaCalcNode(RawCellValueType plainType, Object plainValue)
        {

            double dval;
            int ival;
            switch (plainType)
            {
                case RawCellValueType.Null:
                    return FormulaCalcNodeNull.Instance;
                case RawCellValueType.Bool:
                    return ((bool)plainValue) ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
                case RawCellValueType.Double:
                    dval = (double)(plainValue);
                    if (dval == 0) return FormulaCalcNodeDouble.VALUENODE_ZERO;
                    return new FormulaCalcNodeDouble(dval);
                case RawCellValueType.RK:
                    ival = (int)(plainValue);
                    if (ival == 0) return FormulaCalcNodeDouble.VALUENODE_ZERO;
                    return new FormulaCalcNodeDouble(ival);
                case RawCellValueType.Error:
                    return FormulaNodeError.GetInstance((byte)(plainValue));
                case RawCellValueType.String:
                    String val = (String)(plainValue);
                    if (val.Length < 1) return FormulaCalcNodeString.VALUENODE_EMPTY;
                    return new FormulaCalcNodeString(val);
                case RawCellValueType.Meta:
                    return RichValueToFormulaCalcNode((CellRichValue)plainValue);

            }
            return new FormulaCalcNodeString(plainValue.ToString());
        }

        /// <summary>
        /// Builds parse-tree nodes instead of calculation nodes. Null and Meta values both become
        /// the shared missing-argument node, and doubles and strings go through the tree nodes'
        /// CreateInstance factories.
        /// </summary>
        public static IFormulaTreeNode PlainValueToFormulaTreeNode(RawCellValueType plainType, Object plainValue)
        {
            double dval;
            int ival;
            switch (plainType)
            {
                case RawCellValueType.Null:
                    return FormulaTreeNodeMiss.Instance;
                case RawCellValueType.Bool:
                    return ((bool)plainValue) ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
                case RawCellValueType.Double:
                    dval = (double)(plainValue);
                    return FormulaTreeNodeDouble.CreateInstance(dval);
                case RawCellValueType.RK:
                    ival = (int)(plainValue);
                    return FormulaTreeNodeDouble.CreateInstance(ival);
                case RawCellValueType.Error:
                    return FormulaNodeError.GetInstance((byte)(plainValue));
                case RawCellValueType.String:
                    String val = (String)(plainValue);
                    return FormulaTreeNodeString.CreateInstance(val);
                case RawCellValueType.Meta:
                    return FormulaTreeNodeMiss.Instance;
                case RawCellValueType.Formula:
                    FormulaCell formulaCell = (FormulaCell)(plainValue);
                    // For formula cells the tree node is built from the cached result's raw type
                    // and value, so a formula contributes the value it last calculated.
                    return PlainValueToFormulaTreeNode(formulaCell.RawType, formulaCell.Value);
            }
            return FormulaTreeNodeString.CreateInstance(plainValue.ToString());
        }

        /// <summary>
        /// The int, long and double overloads reuse the shared 0 and 1 nodes and allocate only for
        /// other values. For example, 1 returns VALUENODE_ONE and 2 returns a new node.
        /// </summary>
        public static FormulaCalcNodeDouble ToFormulaNode(int val)
        {
            if (val == 0) return FormulaCalcNodeDouble.VALUENODE_ZERO;
            else if (val == 1) return FormulaCalcNodeDouble.VALUENODE_ONE;
            return new FormulaCalcNodeDouble(val);
        }

        public static FormulaCalcNodeDouble ToFormulaNode(long val)
        {
            if (val == 0) return FormulaCalcNodeDouble.VALUENODE_ZERO;
            else if (val == 1) return FormulaCalcNodeDouble.VALUENODE_ONE;
            return new FormulaCalcNodeDouble(val);
        }

        public static FormulaCalcNodeDouble ToFormulaNode(double val)
        {
            if (val == 0) return FormulaCalcNodeDouble.VALUENODE_ZERO;
            else if (val == 1) return FormulaCalcNodeDouble.VALUENODE_ONE;
            return new FormulaCalcNodeDouble(val);
        }



        /// <summary>
        /// Maps a .NET value into a calculation node. Typed jagged arrays become typed array nodes,
        /// and object arrays become 2D node arrays converted element by element. A Range becomes a
        /// reference node. Anything else goes to SimpleValueToNode. Array results are created in
        /// value mode with the Function node type.
        /// </summary>
        public static IFormulaCalcNode ToFormulaNode(Object value, FormulaCalcRelInfo relInfo)
        {
            if (value == null) return FormulaCalcNodeNull.Instance;
            else if (value is double[][]) return new FormulaCalcNodeArray2D(new FormulaArray2DDouble((double[][])value), RefMode.Value, FormulaNodeType.Function, false);
            else if (value is int[][]) return new FormulaCalcNodeArray2D(new FormulaArray2DInt((int[][])value), RefMode.Value, FormulaNodeType.Function, false);
            else if (value is bool[][]) return new FormulaCalcNodeArray2D(new FormulaArray2DBool((bool[][])value), RefMode.Value, FormulaNodeType.Function, false);
            else if (value is double[]) return new FormulaCalcNodeArray1D(new FormulaArray1DDouble((double[])value), false, RefMode.Value, FormulaNodeType.Function, false);
            else if (value is int[]) return new FormulaCalcNodeArray1D(new FormulaArray1DInt((int[])value), false, RefMode.Value, FormulaNodeType.Function, false);
            else if (value is bool[]) return new FormulaCalcNodeArray1D(new FormulaArray1DBool((bool[])value), false, RefMode.Value, FormulaNodeType.Function, false);
            else if (value is object[][])
            {
                // Each row keeps its own length, so rows may be ragged. A null row stays null in
                // the node array instead of becoming an empty row.
                object[][] os = (object[][])value;
                IFormulaCalcNode[][] nodes = new IFormulaCalcNode[os.Length][];
                for (int i = 0; i < os.Length; i++)
                {
                    object[] os2 = os[i];
                    if (os2 != null)
                    {
                        IFormulaCalcNode[] nodes2 = new IFormulaCalcNode[os2.Length];
                        for (int j = 0; j < nodes2.Length; j++)
                        {
                            nodes2[j] = SimpleValueToNode(os2[j], relInfo);
                        }
                        nodes[i] = nodes2;
                    }
                }
                return new FormulaCalcNodeArray2D(new FormulaArray2DCalcNode(nodes), RefMode.Value, FormulaNodeType.Function, false);
            }
            else if (value is object[])
            {
                // A flat object[] is treated as one row unless some element is itself an object[].
                // In that case every element becomes its own row. For example, {1, {2,3}, 4} gives
                // rows [1], [2,3], [4].
                object[] os = (object[])value;
                IFormulaCalcNode[][] nodes2d = null; ;
                IFormulaCalcNode[] nodes1d = new IFormulaCalcNode[os.Length];
                for (int i = 0; i < nodes1d.Length; i++)
                {
                    if (os[i] != null && os[i] is object[])
                    {
                        // When the first nested array appears after scalars, the 2D form is
                        // created late, and each scalar already stored in nodes1d is moved into
                        // its own one-element row.
                        if (i > 0)
                        {
                            if (nodes2d == null)
                            {
                                nodes2d = new IFormulaCalcNode[os.Length][];
                                for (int k = 0; k < i; k++)
                                {
                                    nodes2d[k] = new IFormulaCalcNode[] { nodes1d[k] };
                                }
                            }
                        }
                        else
                        {
                            // A nested array at index 0 means no scalars precede it, so the 2D
                            // form can be allocated directly.
                            nodes2d = new IFormulaCalcNode[os.Length][];
                        }
                        object[] os2 = (object[])os[i];
                        IFormulaCalcNode[] nodes2 = new IFormulaCalcNode[os2.Length];
                        for (int j = 0; j < nodes2.Length; j++)
                        {
                            nodes2[j] = SimpleValueToNode(os2[j], relInfo);
                        }
                        nodes2d[i] = nodes2;
                    }
                    else
                    {
                        // Once the 2D form exists, every later scalar becomes a one-element row so
                        // that row positions match the source indices.
                        if (nodes2d != null)
                        {
                            nodes2d[i] = new IFormulaCalcNode[] { SimpleValueToNode(os[i], relInfo) };
                        }
                        else nodes1d[i] = SimpleValueToNode(os[i], relInfo);
                    }
                }
                if (nodes2d != null)
                {
                    return new FormulaCalcNodeArray2D(new FormulaArray2DCalcNode(nodes2d), RefMode.Value, FormulaNodeType.Function, false);
                }
                // With no nested arrays the values form a single row. For example, {1, 2, 3}
                // becomes a 1×3 array, not a 3×1 column.
                IFormulaCalcNode[][] nodes2dd = new IFormulaCalcNode[][] { nodes1d };
                return new FormulaCalcNodeArray2D(new FormulaArray2DCalcNode(nodes2dd), RefMode.Value, FormulaNodeType.Function, false);
            }
            else if (value is object[,])
            {
                // A rectangular object[,] keeps its shape. GetLength(0) gives the row count and
                // GetLength(1) gives the shared row length.
                object[,] os = (object[,])value;
                IFormulaCalcNode[][] nodes = new IFormulaCalcNode[os.GetLength(0)][];
                int os2len = os.GetLength(1);
                for (int i = 0; i < nodes.Length; i++)
                {
                    IFormulaCalcNode[] nodes2 = new IFormulaCalcNode[os2len];
                    for (int j = 0; j < nodes2.Length; j++)
                    {
                        nodes2[j] = SimpleValueToNode(os[i, j], relInfo);
                    }
                    nodes[i] = nodes2;
                }
                return new FormulaCalcNodeArray2D(new FormulaArray2DCalcNode(nodes), RefMode.Value, FormulaNodeType.Function, false);
            }
            else if (value is Range)
            {
                Range range = (Range)value;
                CellArea ca = range.Area;
                RangeReference rr;
                // A single-cell area gets the single-cell form of RangeReference, and larger areas
                // get the four-coordinate form. Both bind to the external-sheet entry of the
                // range's worksheet.
                if (ca.IsSingle)
                    rr = RangeReference.CreateInstance(relInfo.Cache.GetExternalSheet(range.Worksheet.Index),
                                                                    ca.StartRow, ca.StartColumn);
                else
                    rr = RangeReference.CreateInstance(relInfo.Cache.GetExternalSheet(range.Worksheet.Index),
                                                                    ca.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn);
                return new FormulaCalcNodeReference(RefMode.Reference, rr);
            }
            return SimpleValueToNode(value, relInfo);
        }

        /// <summary>
        /// Converts one scalar or reference-like object. ReferredArea, Range and Name become
        /// reference-mode nodes. Any other value is parsed into a CellData and converted like a
        /// stored cell value.
        /// </summary>
        private static IFormulaCalcNode SimpleValueToNode(Object value, FormulaCalcRelInfo relInfo)
        {
            if (value is ReferredArea)
            {
                return new FormulaCalcNodeReference(RefMode.Reference, ((ReferredArea)value).RangeReference);
            }
            else if (value is Range)
            {
                Range range = (Range)value;

                // The area's last row and column are derived from counts. For example, FirstRow 2
                // with RowCount 3 covers rows 2 to 4. Without cells the reference is built without
                // a sheet binding.
                if (range.cells != null) return new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(relInfo.Cache.GetExternalSheet(range.cells.sheet.Index), range.FirstRow, range.FirstColumn, range.FirstRow + range.RowCount - 1, range.FirstColumn + range.ColumnCount - 1));
                else return new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(range.FirstRow, range.FirstColumn, range.FirstRow + range.RowCount - 1, range.FirstColumn + range.ColumnCount - 1));
            }
            else if (value is Name)
            {
                // Names are wrapped as name nodes in reference mode. The -1 argument is passed as
                // it stands.
                return new FormulaCalcNodeName(RefMode.Reference, (Name)value, -1);
            }
            else
            {
                CellData celldata = new CellData();
                if (!celldata.ParseValue(value, false))
                {
                    switch (celldata.RawType)
                    {
                        case RawCellValueType.String:
                            string str = (string)celldata.Value;
                            if (str == "") return FormulaCalcNodeString.VALUENODE_EMPTY;
                            return new FormulaCalcNodeString(str);
                        case RawCellValueType.Double:
                            return relInfo.ToDoubleNode((DateTime)celldata.Value);
                    }
                }
                return ToFormulaNode(celldata.RawType, celldata.Value);
            }
        }


        /// <summary>
        /// Interprets a criteria string as a typed operand. The order of tests is boolean words,
        /// then error literals, then numbers or dates, and finally a plain string. An empty
        /// criteria gives the null node.
        /// </summary>
        public static IFormulaCalcNode ToCriteriaOperand(String criteria, FormulaCalcRelInfo relInfo)
        {

            if (criteria.Length < 1) return FormulaCalcNodeNull.Instance;
            switch (criteria[0])
            {
                case 't':
                case 'T':
                    // OR-ing with 0x20 folds ASCII upper case to lower case, so "TRUE", "True" and
                    // "tRuE" all match. The length test makes sure "TRUEX" does not match.
                    if (criteria.Length == 4 && (criteria[1] | 0x20) == 'r' && (criteria[2] | 0x20) == 'u' && (criteria[3] | 0x20) == 'e') return FormulaNodeBoolean.TrueInstance;
                    break;
                case 'f':
                case 'F':
                    if (criteria.Length == 5 && (criteria[1] | 0x20) == 'a' && (criteria[2] | 0x20) == 'l' && (criteria[3] | 0x20) == 's' && (criteria[4] | 0x20) == 'e') return FormulaNodeBoolean.FalseInstance;
                    break;
                case '#':
                    {
                        // The text is tried as an error literal. When GetInstance returns null,
                        // the text is parsed further as a number and then kept as a string.
                        FormulaNodeError valueErr = FormulaNodeError.GetInstance(criteria);
                        if (valueErr != null) return valueErr;
                    }
                    break;
            }
            // Numeric and date text, as parsed by ParseDouble, becomes a number, so criteria such
            // as "42" compare as numbers rather than as text.
            FormulaCalcNodeDouble val = ParseDouble(criteria, relInfo);
            if (val != null) return val;
            return new FormulaCalcNodeString(criteria);
        }


        /// <summary>
        /// FormulaValueAcceptedType is read as bit flags: bit 1 accepts strings, bit 2 accepts
        /// booleans and bit 4 accepts null. For example, a value of 5 accepts strings and null but
        /// not booleans.
        /// </summary>
        public static bool AcceptString(FormulaValueAcceptedType type)
        {
            return ((byte)type & 1) != 0;
        }

        public static bool AcceptBoolean(FormulaValueAcceptedType type)
        {
            return ((byte)type & 2) != 0;
        }

        public static bool AcceptNull(FormulaValueAcceptedType type)
        {
            return ((byte)type & 4) != 0;
        }

        /// <summary>
        /// Fills arrValue from arrParam[offset] onwards, one parameter per slot, so arrParam must
        /// hold at least offset + arrValue.Length nodes. Each parameter is reduced to a single
        /// value. An error node is returned as it is, and a failed conversion under the accepted
        /// types returns #VALUE!. Null means every slot was filled.
        /// </summary>
        public static FormulaNodeError GetParamValues(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, int offset, double[] arrValue, FormulaValueAcceptedType types)
        {
            IFormulaCalcNode formulaCalcNode;
            FormulaCalcNodeDouble val;
            int i;
            for (i = 0; i < arrValue.Length; i++)
            {
                formulaCalcNode = arrParam[i + offset].GetSingleValue(relInfo);

                if (formulaCalcNode.IsErrorNode)
                    return (FormulaNodeError)formulaCalcNode;
                val = formulaCalcNode.ToDoubleValue(relInfo, types);
                if (val == null) return FormulaNodeError.ValueInstance;
                arrValue[i] = val.DoubleValue;
            }
            return null;
        }
        /// <summary>
        /// Fills arrValue[offsetValue .. offsetValue+countValue-1] from parameters starting at
        /// offsetParam. For example, offsetParam 1, offsetValue 2 and countValue 3 map
        /// arrParam[1..3] to arrValue[2..4]. Null parameter nodes are skipped, leaving their slots
        /// with the caller's preset value.
        /// </summary>
        public static FormulaNodeError GetParamValues(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, int offsetParam, double[] arrValue, int offsetValue, int countValue, FormulaValueAcceptedType types)
        {
            IFormulaCalcNode formulaCalcNode;
            FormulaCalcNodeDouble val;
            int i;
            for (i = offsetValue; i < offsetValue + countValue; i++)
            {
                formulaCalcNode = arrParam[i - offsetValue + offsetParam];
                if (formulaCalcNode.IsNullNode)
                    continue;
                formulaCalcNode = formulaCalcNode.GetSingleValue(relInfo);

                if (formulaCalcNode.IsErrorNode)
                    return (FormulaNodeError)formulaCalcNode;
                val = formulaCalcNode.ToDoubleValue(relInfo, types);
                if (val == null) return FormulaNodeError.ValueInstance;
                arrValue[i] = val.DoubleValue;
            }
            return null;
        }
        /// <summary>
        /// Boolean variant. Each parameter is reduced to a single value and converted with
        /// ToBooleanValue. Errors are returned as they are, and a failed conversion gives #VALUE!.
        /// </summary>
        public static FormulaNodeError GetParamValues(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, int offset, bool[] arrValue)
        {
            IFormulaCalcNode formulaCalcNode;
            FormulaNodeBoolean val;
            for (int i = 0; i < arrValue.Length; i++)
            {
                formulaCalcNode = arrParam[i + offset].GetSingleValue(relInfo);

                if (formulaCalcNode.IsErrorNode)
                    return (FormulaNodeError)formulaCalcNode;
                val = formulaCalcNode.ToBooleanValue(relInfo);
                if (val == null) return FormulaNodeError.ValueInstance;
                arrValue[i] = val.BooleanValue;
            }
            return null;
        }


        /// <summary>
        /// String variant. It reduces each parameter to a single value and converts it with
        /// ToStringValue, with the same error and #VALUE! rules as the other overloads.
        /// </summary>
        public static FormulaNodeError GetParamValues(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, int offset, String[] arrValue)
        {
            IFormulaCalcNode formulaCalcNode;
            FormulaCalcNodeString val;
            for (int i = 0; i < arrValue.Length; i++)
            {
                formulaCalcNode = arrParam[i + offset].GetSingleValue(relInfo);

                if (formulaCalcNode.IsErrorNode)
                    return (FormulaNodeError)formulaCalcNode;
                val = formulaCalcNode.ToStringValue(relInfo);
                if (val == null) return FormulaNodeError.ValueInstance;
                arrValue[i] = val.StringValue;
            }
            return null;
        }



        /// <summary>
        /// Date variant. Values are first converted to serial numbers with
        /// FormulaValueAcceptedType.SBN, and a failure gives #VALUE!. A serial that
        /// relInfo.ValidDateTime rejects gives #NUM!, and valid serials become DateTime through
        /// relInfo.ToDateTime.
        /// </summary>
        public static FormulaNodeError GetParamValues(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, int offset, DateTime[] arrValue, FormulaValueAcceptedType types)
        {
            IFormulaCalcNode formulaCalcNode;
            FormulaCalcNodeDouble val;
            for (int i = 0; i < arrValue.Length; i++)
            {
                formulaCalcNode = arrParam[i + offset].GetSingleValue(relInfo);

                if (formulaCalcNode.IsErrorNode)
                    return (FormulaNodeError)formulaCalcNode;
                val = formulaCalcNode.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
                if (val == null) return FormulaNodeError.ValueInstance;
                if (!relInfo.ValidDateTime(val.DoubleValue))
                    return FormulaNodeError.NumInstance;

                arrValue[i] = relInfo.ToDateTime(val.DoubleValue);
            }
            return null;
        }


        /// <summary>
        /// Complex-number variant. Numbers become real values with a zero imaginary part, and
        /// strings are parsed with the workbook's format settings. Empty strings, parse failures,
        /// booleans and any other node type give #NUM!. Errors are returned as they are.
        /// </summary>
        public static FormulaNodeError GetParamValues(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, int offset, ComplexNumber[] arrValue)
        {
            char suffixChar = '\0';
            IFormulaCalcNode formulaCalcNode;
            String str;
            ComplexNumber cn;
            for (int i = 0; i < arrValue.Length; i++)
            {
                formulaCalcNode = arrParam[i + offset].GetSingleValue(relInfo);
                switch (formulaCalcNode.NodeType)
                {
                    case FormulaNodeType.Error:
                        return (FormulaNodeError)formulaCalcNode;
                    case FormulaNodeType.Double:
                        arrValue[i] = new ComplexNumber(((FormulaCalcNodeDouble)formulaCalcNode).DoubleValue, 0);
                        break;
                    case FormulaNodeType.String:
                        str = ((FormulaCalcNodeString)formulaCalcNode).StringValue;
                        if (String.IsNullOrEmpty(str))
                            return FormulaNodeError.NumInstance;
                        cn = ComplexNumber.Parse(str, relInfo.Cache.FormatRelInfo);
                        if (cn == null) return FormulaNodeError.NumInstance;

                        // All parsed strings must share one imaginary suffix. The first parsed
                        // string sets suffixChar, and a later string whose suffix is neither '\0'
                        // nor equal to it gives #NUM!. For example, "3+4i" followed by "1-2j"
                        // fails.
                        if (suffixChar == '\0') suffixChar = cn.SuffixChar;
                        else if (suffixChar != cn.SuffixChar && cn.SuffixChar != '\0') return FormulaNodeError.NumInstance;
                        arrValue[i] = cn;
                        break;
                    default:
                        return FormulaNodeError.NumInstance;
                }
            }
            return null;
        }


        /// <summary>
        /// Acquires a range data wrapper for each parameter. On any failure, every wrapper already
        /// acquired at an earlier index is marked IsIdle before the error is returned. Callers are
        /// expected to release the wrappers from a successful call themselves.
        /// </summary>
        public static FormulaNodeError GetParamValues(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, int offset, IRangeDataWrapperFormulaNode[] arrValue, FormulaNodeError err, int wrapperOptions)
        {
            IFormulaCalcNode formulaCalcNode;
            int i;
            FormulaNodeError fne;
            for (i = 0; i < arrValue.Length; i++)
            {
                formulaCalcNode = arrParam[i + offset];
                // A null parameter fails with err when the caller supplied one. Otherwise it
                // becomes a single-value wrapper around the shared null node.
                if (formulaCalcNode.IsNullNode)
                {
                    if (err != null)
                    {
                        if (i > 0)
                        {
                            // Walks i back to 0 and marks each earlier wrapper IsIdle. The slot at
                            // the failing index is not marked.
                            do
                            {
                                i--;
                                arrValue[i].IsIdle = true;
                            }
                            while (i != 0);
                        }
                        return err;
                    }
                    arrValue[i] = new RangeDataWrapperSingle(FormulaCalcNodeNull.Instance, RefMode.Value, FormulaNodeType.Null, false);
                    continue;
                }
                if (formulaCalcNode.IsErrorNode)
                {
                    if (i > 0)
                    {
                        do
                        {
                            i--;
                            arrValue[i].IsIdle = true;
                        }
                        while (i != 0);
                    }
                    return (FormulaNodeError)formulaCalcNode;
                }
                arrValue[i] = formulaCalcNode.GetRangeDataWrapper(relInfo, wrapperOptions);
                // A wrapper whose base type is Error holds the error at position (0, 0). That
                // error is returned after the earlier wrappers are released.
                if (arrValue[i].BaseType == FormulaNodeType.Error)
                {
                    fne = (FormulaNodeError)(arrValue[i].GetValue(0, 0));
                    if (i > 0)
                    {
                        do
                        {
                            i--;
                            arrValue[i].IsIdle = true;
                        }
                        while (i != 0);
                    }
                    return fne;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads each parameter as a range of doubles under the value options vopts and stores one
        /// trimmed array per parameter. Each wrapper is marked IsIdle right after its values are
        /// copied out.
        /// </summary>
        public static FormulaNodeError GetParamValues(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, int offset, double[][] arrValue,
                                                                                                        FormulaValueOptions vopts, double defaultValue)
        {
            IFormulaCalcNode formulaCalcNode;
            IRangeDataWrapperFormulaNode wrapper;
            int i, count;
            for (i = 0; i < arrValue.Length; i++)
            {
                formulaCalcNode = arrParam[i + offset];
                if (formulaCalcNode.IsErrorNode)
                    return (FormulaNodeError)formulaCalcNode;
                wrapper = formulaCalcNode.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
                if (wrapper.BaseType == FormulaNodeType.Error)
                    return (FormulaNodeError)(wrapper.GetValue(0, 0));

                double[] dvs = new double[wrapper.DataCount];
                wrapper.ResetIterator();
                formulaCalcNode = wrapper.ToDoubleArray(dvs, relInfo, vopts);
                wrapper.IsIdle = true;
                if (formulaCalcNode.IsErrorNode)
                    return (FormulaNodeError)formulaCalcNode;

                count = (int)((FormulaCalcNodeDouble)formulaCalcNode).DoubleValue;
                // Trims dvs to the count that was written. For example, a DataCount of 5 with 3
                // accepted values copies the first 3 into a new array of length 3.
                if (count < dvs.Length)
                {
                    double[] trimmed = new double[count];
                    Array.Copy(dvs, 0, trimmed, 0, count);
                    dvs = trimmed;
                }
                arrValue[i] = dvs;
            }
            return null;
        }

        /// <summary>
        /// Reads each parameter as a single value and converts it by its per-parameter
        /// expectedTypes code. A code with its upper four bits clear is taken as a
        /// FormulaValueAcceptedType for numeric conversion, a code of exactly 16 means boolean, and
        /// any other code stores the node as it is.
        /// </summary>
        public static FormulaNodeError GetParamValues(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, int offset,
                                                                                                    byte[] expectedTypes, IFormulaCalcNode[] arrValues)
        {

            bool errorFlag = false;

            for (int gi = 0; gi < arrValues.Length; gi++)
            {
                IFormulaCalcNode formulaCalcNode = arrParam[gi + offset].GetSingleValue(relInfo);
                if (formulaCalcNode.IsErrorNode)
                    return (FormulaNodeError)formulaCalcNode;
                // After the first failed conversion, the loop keeps scanning only for error nodes.
                // An error value in a later parameter is therefore returned in place of the
                // pending #VALUE!.
                if (errorFlag) continue;
                if ((expectedTypes[gi] & 240) == 0)
                {
                    FormulaCalcNodeDouble val = formulaCalcNode.ToDoubleValue(relInfo, (FormulaValueAcceptedType)expectedTypes[gi]);
                    if (val == null) errorFlag = true;
                    else arrValues[gi] = val;
                }
                else if (expectedTypes[gi] == 16)
                {
                    FormulaNodeBoolean val = formulaCalcNode.ToBooleanValue(relInfo);
                    if (val == null) errorFlag = true;
                    else arrValues[gi] = val;
                }
                else arrValues[gi] = formulaCalcNode;
            }

            if (errorFlag) return FormulaNodeError.ValueInstance;
            return null;
        }

        /// <summary>
        /// True for NaN, positive infinity and negative infinity.
        /// </summary>
        public static bool IsInvalid(double v)
        {
            return Double.IsInfinity(v) || Double.IsNaN(v);
        }

        #region Req By Range

        /// <summary>
        /// Reduces the node to a single value and accepts it only when it is numeric. Anything
        /// else, including an error node, gives #VALUE!.
        /// </summary>
        public static IFormulaCalcNode RequireDoubleNode(IFormulaCalcNode value, FormulaCalcRelInfo relInfo)
        {
            value = value.GetSingleValue(relInfo);
            if (value.IsNumericNode) return value;
            return FormulaNodeError.ValueInstance;
        }

        /// <summary>
        /// Resolves a node to a reference. Errors pass through, strings and booleans give #REF!,
        /// and a direct reference is checked with IsRefError. Any other node is calculated
        /// repeatedly until one of those outcomes appears.
        /// </summary>
        public static IFormulaCalcNode RequireReference(IFormulaCalcNode value, FormulaCalcRelInfo relInfo)
        {
            switch (value.NodeType)
            {
                case FormulaNodeType.Error:
                    return value;
                case FormulaNodeType.String:
                case FormulaNodeType.Boolean:
                    return FormulaNodeError.RefInstance;
                case FormulaNodeType.Reference:
                    if (((FormulaCalcNodeReference)value).IsRefError(relInfo)) return FormulaNodeError.RefInstance;
                    return value;
            }
            IFormulaCalcNode valueNode;
            while (true)
            {
                valueNode = value.Calculate(relInfo);
                // Calculate returning the same instance means the node can be reduced no further
                // without producing a reference, so the result is #REF!.
                if (valueNode == value) return FormulaNodeError.RefInstance;
                switch (valueNode.NodeType)
                {
                    case FormulaNodeType.Error:
                        return valueNode;
                    case FormulaNodeType.String:
                    case FormulaNodeType.Boolean:
                        return FormulaNodeError.RefInstance;
                    case FormulaNodeType.Reference:
                        return valueNode;
                }
                value = valueNode;
            }
        }

        /// <summary>
        /// Wraps RequireRawReference. Any exception is sent to the debug log and the original node
        /// is returned unchanged.
        /// </summary>
        public static IFormulaCalcNode TryRequireRawReference(IFormulaCalcNode value, FormulaCalcRelInfo relInfo)
        {
            try
            {
                return RequireRawReference(value, relInfo);
            }
            catch (Exception ex)
            {
                Aspose.Cells.Internal.Porting.PalDebugUtil.Debug(ex);
                return value;
            }
        }

        /// <summary>
        /// Calculates a node until it becomes a reference or until Calculate returns the same
        /// instance. In the second case the last, non-reference node is returned, so callers must
        /// still check IsReferenceNode.
        /// </summary>
        public static IFormulaCalcNode RequireRawReference(IFormulaCalcNode value, FormulaCalcRelInfo relInfo)
        {
            if (value.IsReferenceNode) return value;
            IFormulaCalcNode valueNode = value.Calculate(relInfo);
            if (valueNode == value) return valueNode;
            while (true)
            {
                if (valueNode.IsReferenceNode) return valueNode;
                value = valueNode.Calculate(relInfo);
                if (valueNode == value) return valueNode;
                valueNode = value;
            }
        }

        /// <summary>
        /// Like RequireRawReference, but it also stops as soon as a node's calculated return mode
        /// is not Reference. A node that calculates to a plain value is therefore not evaluated
        /// further.
        /// </summary>
        public static IFormulaCalcNode RequireReferenceForRangeDataWrapper(IFormulaCalcNode value, FormulaCalcRelInfo relInfo)
        {
            if (value.IsReferenceNode || value.GetCalculatedRetMode(relInfo) != RefMode.Reference) return value;
            IFormulaCalcNode valueNode = value.Calculate(relInfo);
            if (valueNode == value) return valueNode;
            while (true)
            {
                if (valueNode.IsReferenceNode || valueNode.GetCalculatedRetMode(relInfo) != RefMode.Reference) return valueNode;
                value = valueNode.Calculate(relInfo);
                if (valueNode == value)
                    return valueNode;
                valueNode = value;
            }
        }

        /// <summary>
        /// Purely structural check; nothing is calculated. It returns the INDIRECT or OFFSET
        /// function node, reached directly or through a chain of token-id-21 unary nodes. Any other
        /// shape gives null.
        /// </summary>
        public static IFormulaCalcNode RequireReferenceFunction(IFormulaCalcNode node)
        {
            if (node.NodeType == FormulaNodeType.Function)
            {
                FunctionIndex funcIndex = ((FormulaCalcNodeFunction)node).Function.Index;
                if (funcIndex == FunctionIndex.INDIRECT || funcIndex == FunctionIndex.OFFSET)
                    return node;
                else return null;
            }
            else if (node.TokenId != 21)
                return null;
            IFormulaCalcNode valueNode = ((FormulaCalcNodeOperatorUnary)node).Child;
            while (true)
            {
                if (valueNode.NodeType == FormulaNodeType.Function)
                {
                    FunctionIndex funcIndex = ((FormulaCalcNodeFunction)valueNode).Function.Index;
                    if (funcIndex == FunctionIndex.INDIRECT || funcIndex == FunctionIndex.OFFSET)
                        return valueNode;
                    else return null;
                }
                else if (valueNode.TokenId != 21)
                    return null;
                valueNode = ((FormulaCalcNodeOperatorUnary)valueNode).Child;
            }
        }

        #endregion

        /// <summary>
        /// Calculates repeatedly until Calculate returns the same instance it was given, and
        /// returns that fixed point. The loop alternates between two variables so that each step
        /// compares a node with its own result.
        /// </summary>
        public static IFormulaCalcNode CalculateRecursively(IFormulaCalcNode value, FormulaCalcRelInfo relInfo)
        {
            IFormulaCalcNode valueNode = value.Calculate(relInfo);
            if (valueNode == value) return valueNode;
            while (true)
            {
                value = valueNode.Calculate(relInfo);
                if (valueNode == value) return valueNode;
                valueNode = value.Calculate(relInfo);
                if (valueNode == value) return valueNode;
            }
        }
        /// <summary>
        /// Same fixed-point loop as CalculateRecursively, but it uses CalculateForArray at every
        /// step.
        /// </summary>
        public static IFormulaCalcNode CalculateForArrayRecursively(IFormulaCalcNode value, FormulaCalcRelInfo relInfo)
        {
            IFormulaCalcNode valueNode = value.CalculateForArray(relInfo);
            if (valueNode == value) return valueNode;
            while (true)
            {
                value = valueNode.CalculateForArray(relInfo);
                if (valueNode == value) return valueNode;
                valueNode = value.CalculateForArray(relInfo);
                if (valueNode == value) return valueNode;
            }
        }

        /// <summary>
        /// Allocates a separate node for every double, without reusing the shared zero or one
        /// nodes. Row lengths follow the source, so ragged input stays ragged.
        /// </summary>
        public static IFormulaCalcNode[][] ToNodeArray(double[][] dvs)
        {
            IFormulaCalcNode[][] values2D = new IFormulaCalcNode[dvs.Length][];
            for (int i = 0; i < dvs.Length; i++)
            {
                double[] dv = dvs[i];
                IFormulaCalcNode[] values = new IFormulaCalcNode[dv.Length];
                values2D[i] = values;
                for (int j = 0; j < dv.Length; j++) values[j] = new FormulaCalcNodeDouble(dv[j]);
            }
            return values2D;
        }

        /// <summary>
        /// Null and empty arrays count as equal to each other. Otherwise lengths must match, null
        /// entries must pair with null entries, and other entries are compared with their own
        /// EqualsValue.
        /// </summary>
        public static bool EqualsValue(IFormulaCalcNode[] one, IFormulaCalcNode[] another)
        {
            if (one == null || one.Length < 1)
            {
                if (another != null && another.Length != 0) return false;
            }
            else
            {
                if (another == null || another.Length < 1) return false;
                if (one.Length != another.Length) return false;
                for (int i = 0; i < one.Length; i++)
                {
                    if (one[i] == null)
                    {
                        if (another[i] != null)
                            return false;
                    }
                    else
                    {

                        if (!(one[i].EqualsValue(another[i])))
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Maps NaN or infinite results to #NUM! and wraps every finite result in a new numeric
        /// node.
        /// </summary>
        public static IFormulaCalcNode GetMathCalculatedResult(double val)
        {
            if (Double.IsNaN(val) || Double.IsInfinity(val))
                return FormulaNodeError.NumInstance;
            return new FormulaCalcNodeDouble(val);
        }


        #region List

        /// <summary>
        /// Flattens a binary list node into its operands in left-to-right order. For example, (a,
        /// (b, c)) gives [a, b, c].
        /// </summary>
        public static IFormulaCalcNode[] ListNodeToArray(FormulaCalcNodeOperatorTwo list)
        {
            ArrayList al = new ArrayList();
            AddNode(al, list.Left);
            AddNode(al, list.Right);
            IFormulaCalcNode[] allNodes = new IFormulaCalcNode[al.Count];
            for (int i = 0; i < allNodes.Length; i++) allNodes[i] = (IFormulaCalcNode)(al[i]);
            return allNodes;
        }

        /// <summary>
        /// Recursively expands nodes with token id 16 into their left and right operands and steps
        /// through nodes with token id 21 to their child. Every other node is appended as a leaf.
        /// </summary>
        public static void AddNode(ArrayList al, IFormulaCalcNode node)
        {
            if (node.TokenId == 16)
            {
                FormulaCalcNodeOperatorTwo list2 = (FormulaCalcNodeOperatorTwo)node;
                AddNode(al, list2.Left);
                AddNode(al, list2.Right);
            }
            else if (node.TokenId == 21)
            {
                AddNode(al, ((FormulaCalcNodeOperatorUnary)node).Child);
            }
            else
            {
                al.Add(node);
            }
        }

        #endregion

        /// <summary>
        /// Counts plain, array and union reference node types as references; every other node type
        /// is not one.
        /// </summary>
        public static bool IsRef(IFormulaCalcNode node)
        {
            switch (node.NodeType)
            {
                case FormulaNodeType.Reference:
                case FormulaNodeType.ArrayReference:
                case FormulaNodeType.UnionReference:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Lets sub share a values cache with an equal node found under root. The sub node must
        /// accept caching. If the match already has a cache, sub adopts it. Otherwise sub's
        /// existing cache, or a new one, is attached to both nodes.
        /// </summary>
        public static void CacheForCalc(IFormulaCalcNode root, IFormulaCalcNode sub)
        {
            if (!sub.AcceptCache) return;
            root = root.FindEqualsValue(sub);
            if (root == null) return;
            FormulaNodeValuesCache cache = root.ValuesCache;
            if (cache == null)
            {
                cache = sub.ValuesCache;
                if (cache == null)
                {
                    cache = new FormulaNodeValuesCache();
                    sub.ValuesCache = cache;
                }
                root.ValuesCache = cache;
            }
            else
            {
                sub.ValuesCache = cache;
            }
        }




        /// <summary>
        /// Reads a cell from an externally linked workbook. It uses the loaded linked workbook when
        /// one is found, and otherwise the cached external data set. Missing pieces give #REF! when
        /// errRef is set and the null node otherwise, except as noted below.
        /// </summary>
        public static IFormulaCalcNode GetExternalCellNode(FormulaCalcRelInfo relInfo, int supbookIndex, int sheetIndex, int row, int col, bool errRef)
        {
            // Formulas owned by format conditions get #REF! at once whenever errRef is set, before
            // any lookup happens.
            if (errRef && relInfo.OwnerType == FormulaOwnerType.FormatCondition) return FormulaNodeError.RefInstance;
            SupbookData supbookData = relInfo.Cache.Worksheets.SupbookList[supbookIndex];
            // A sheet index beyond the link's recorded sheet names, or a link with no names at
            // all, counts as a missing sheet.
            if (supbookData.SheetNamesList == null || sheetIndex >= supbookData.SheetNamesList.Length)
            {
                if (errRef) return FormulaNodeError.RefInstance;
                return FormulaCalcNodeNull.Instance;
            }
            Workbook book = supbookData.FindLinkedWorkbook(relInfo);
            if (book != null)
            {
                // The linked sheet is found by its recorded name, not by position. A missing sheet
                // or a non-worksheet sheet is handled like a missing sheet.
                Worksheet linkedsheet = book.Worksheets[supbookData.SheetNamesList[sheetIndex]];
                if (linkedsheet == null || linkedsheet.Type != SheetType.Worksheet)
                {
                    if (errRef) return FormulaNodeError.RefInstance;
                    return FormulaCalcNodeNull.Instance;
                }
                CellData plainData = linkedsheet.Cells.Rows.CellsAccessor.ToCellData(row, new CellData(col), 4);
                // An empty cell in a loaded linked workbook gives the null node, even when errRef
                // is set.
                if (plainData == null) return FormulaCalcNodeNull.Instance;
                // The cell is converted to plain data first, so its values arrive in the form
                // PlainDataToFormulaCalcNode expects.
                return PlainDataToFormulaCalcNode(plainData.ToPlainData(), relInfo);
            }
            ExternalSheetDataSet sheetData = supbookData.GetDataSetOrNull(sheetIndex);
            if (sheetData == null)
            {
                if (errRef) return FormulaNodeError.RefInstance;
                return FormulaCalcNodeNull.Instance;
            }
            CellData cellData = sheetData.GetCell(row, col);
            if (cellData == null)
            {
                // In the cached data a missing cell gives #REF! only when errRef is set and the
                // data set has its refresh-error flag set. Otherwise it gives the null node.
                if (errRef && sheetData._refreshError)
                    return FormulaNodeError.RefInstance;
                return FormulaCalcNodeNull.Instance;
            }
            return PlainDataToFormulaCalcNode(cellData, relInfo);
        }

        /// <summary>
        /// Packs arr[start..end) into the narrowest array it can. Uniform numeric entries become
        /// int or double arrays, uniform booleans become a bool array, and mixed or other types
        /// become a node array. When defaultValue is given, null entries are filled with it.
        /// </summary>
        public static IFormulaArray1DWrapper BuildArray(IFormulaCalcNode[] arr, int start, int end, IFormulaCalcNode defaultValue)
        {
            bool hasDefaultValue = defaultValue != null;
            // Tracks whether the default value's type still has to be checked. It is cleared at
            // the first null that the default fills. It therefore stays true only when no null was
            // met.
            bool hasDefaultValue4ColValue = hasDefaultValue;
            IFormulaCalcNode value = arr[start];
            // A null first entry takes the default as the type seed. The default is then already
            // checked.
            if (hasDefaultValue && value == null)
            {
                value = defaultValue;
                hasDefaultValue4ColValue = false;
            }
            FormulaNodeType nodeType = value.NodeType;
            bool isInt = false;
            if (nodeType == FormulaNodeType.Double)
            {
                isInt = ((FormulaCalcNodeDouble)value).IsInt;
            }
            else if (nodeType != FormulaNodeType.Boolean) return BuildNodeArray(arr, start, end, defaultValue);
            // Example: [1, null, 2] with a default of 0 stays integral and gives an int array [1,
            // 0, 2]. [1, "a"] switches to a node array at the first type mismatch.
            for (int i = start + 1; i < end; i++)
            {
                if (hasDefaultValue && arr[i] == null)
                {
                    if (hasDefaultValue4ColValue)
                    {
                        if (defaultValue.NodeType != nodeType) return BuildNodeArray(arr, start, end, defaultValue);
                        if (isInt) isInt = ((FormulaCalcNodeDouble)defaultValue).IsInt;
                        hasDefaultValue4ColValue = false;
                    }
                    continue;
                }
                if (nodeType != arr[i].NodeType)
                    return BuildNodeArray(arr, start, end, defaultValue);
                // Once any value is not integral, isInt stays false and the row is stored as
                // doubles.
                if (isInt) isInt = ((FormulaCalcNodeDouble)arr[i]).IsInt;
            }
            // When no null was met, the default is passed on as null. This is harmless because no
            // slot needs it.
            return BuildArray(arr, start, end, hasDefaultValue4ColValue ? null : defaultValue, nodeType, isInt);
        }


        /// <summary>
        /// Builds the typed array chosen by the caller. The isInt branch is tested before nt is
        /// looked at. Int values are truncated from DoubleValue, and nulls take the default only
        /// when one is given.
        /// </summary>
        public static IFormulaArray1DWrapper BuildArray(IFormulaCalcNode[] arr, int start, int end, IFormulaCalcNode defaultValue, FormulaNodeType nt, bool isInt)
        {
            if (isInt)
            {
                int defaultIntValue = 0;
                bool hasDefaultValue;
                if (defaultValue != null)
                {
                    hasDefaultValue = true;
                    defaultIntValue = ((FormulaCalcNodeDouble)defaultValue).IntValue;
                }
                else hasDefaultValue = false;
                int[] iarr = new int[end - start];
                for (int i = start; i < end; i++)
                {
                    if (hasDefaultValue && arr[i] == null)
                        iarr[i - start] = defaultIntValue;
                    else iarr[i - start] = (int)(((FormulaCalcNodeDouble)(arr[i])).DoubleValue);
                }
                return new FormulaArray1DInt(iarr);
            }
            else if (nt == FormulaNodeType.Double)
            {
                double defaultDoubleValue = 0;
                bool hasDefaultValue;
                if (defaultValue != null)
                {
                    hasDefaultValue = true;
                    defaultDoubleValue = ((FormulaCalcNodeDouble)defaultValue).DoubleValue;
                }
                else hasDefaultValue = false;
                double[] darr = new double[end - start];
                for (int i = start; i < end; i++)
                {
                    if (hasDefaultValue && arr[i] == null)
                        darr[i - start] = defaultDoubleValue;
                    else darr[i - start] = ((FormulaCalcNodeDouble)(arr[i])).DoubleValue;
                }
                return new FormulaArray1DDouble(darr);
            }
            else if (nt == FormulaNodeType.Boolean)
            {
                bool defaultBooleanValue = false;
                bool hasDefaultValue;
                if (defaultValue != null)
                {
                    hasDefaultValue = true;
                    defaultBooleanValue = ((FormulaNodeBoolean)defaultValue).BooleanValue;
                }
                else hasDefaultValue = false;
                BoolArray barr = BoolArray.CreateBoolArray(end - start);
                for (int i = start; i < end; i++)
                {
                    if (hasDefaultValue && arr[i] == null)
                        barr[i - start] = defaultBooleanValue;
                    else barr[i - start] = ((FormulaNodeBoolean)(arr[i])).BooleanValue;
                }
                return new FormulaArray1DBool(barr);
            }
            else
            {
                // The node branch copies out the sub-range only when it is not the whole array.
                // Over the whole array, the null entries in the caller's own array are replaced
                // with the default.
                if (start > 0 || end < arr.Length)
                {
                    IFormulaCalcNode[] narr = new IFormulaCalcNode[end - start];
                    Array.Copy(arr, start, narr, 0, narr.Length);
                    arr = narr;
                }
                if (defaultValue != null)
                {
                    bool allNull = true;
                    for (int i = 0; i < arr.Length; i++)
                    {
                        if (arr[i] == null) arr[i] = defaultValue;
                        else allNull = false;
                    }
                    // When every entry was null and got the default, the result is null rather
                    // than an array made up only of defaults.
                    if (allNull) return null;
                }
                return new FormulaArray1DCalcNode(arr);
            }
        }

        /// <summary>
        /// Node-array fallback. It slices and fills nulls the same way as the node branch above,
        /// but it always returns an array, even when every entry was null.
        /// </summary>
        public static IFormulaArray1DWrapper BuildNodeArray(IFormulaCalcNode[] arr, int start, int end, IFormulaCalcNode defaultValue)
        {
            // Over the whole array no copy is made, so the default fill writes into the caller's
            // array.
            if (start > 0 || end < arr.Length)
            {
                IFormulaCalcNode[] narr = new IFormulaCalcNode[end - start];
                Array.Copy(arr, start, narr, 0, narr.Length);
                arr = narr;
            }
            if (defaultValue != null)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i] == null)
                        arr[i] = defaultValue;
                }
            }
            return new FormulaArray1DCalcNode(arr);
        }

        public static IFormulaArray2DWrapper BuildArray(IFormulaCalcNode[][] arr, IFormulaCalcNode defaultValue)
        {
            IFormulaArray1DWrapper[] array1Ds = new IFormulaArray1DWrapper[arr.Length];
            // Each row is built on its own, so one row may become an int array while another
            // becomes a node array. With a default value, a row whose entries were all null can
            // come back as a null row.
            for (int i = 0; i < arr.Length; i++) array1Ds[i] = BuildArray(arr[i], 0, arr[i].Length, defaultValue);
            return new FormulaArray2DOf1Ds(array1Ds);
        }

        /// <summary>
        /// Wraps one value in a one-element typed array. Integral numbers get an int array and
        /// other numbers a double array, booleans get a bool array, and anything else gets a node
        /// array.
        /// </summary>
        public static IFormulaArray1DWrapper BuildArray1D(IFormulaCalcNode val)
        {
            if (val.IsNumericNode)
            {
                if (((FormulaCalcNodeDouble)val).IsInt)
                    return new FormulaArray1DInt(new int[] { ((FormulaCalcNodeDouble)val).IntValue });
                else return new FormulaArray1DDouble(new double[] { ((FormulaCalcNodeDouble)val).DoubleValue });
            }
            else if (val.IsBooleanNode)
            {
                BoolArray baVal = BoolArray.CreateBoolArray(1);
                baVal[0] = ((FormulaNodeBoolean)val).BooleanValue;
                return new FormulaArray1DBool(baVal);
            }
            return new FormulaArray1DCalcNode(new IFormulaCalcNode[] { val });
        }
    }
}
