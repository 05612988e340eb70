/*
 * Turns one protobuf-encoded formula AST node into formula tree nodes, as one step of a
 * stack-based build. Read first decodes the node's fields into this object, then dispatches on
 * AST_node_type. Each kind either pushes a literal, a reference or a placeholder, or pops operands
 * that earlier nodes left on the shared stack and pushes the operator, function, list, array or
 * range built from them, so nodes must arrive in postfix order. References are resolved against
 * the formula's own table model and, for other tables, against the tables and external-sheet
 * indexes held by the owning formula archive's numbersData. Range steps merge two single-cell
 * references into one range node when they can, and otherwise fall back to a binary range
 * operator.
 */
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Protobufs;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// Its fields are the state of a single node: the protobuf readers fill them in, and the
    /// conversion step reads them and, for references and colon tracts, rewrites Row and Column as
    /// it goes.
    /// </summary>
    internal class TSCEASTNodeArchive
    {
        /// <summary>
        /// Owning archive; supplies numbersData (the other tables and GetExtSheetIndex) and the
        /// formula's own tableModelArchive, which is used when open row bounds of a merged range
        /// are filled in.
        /// </summary>
        internal TSCEFormulaArchive formulaArchive;

        /// <summary>
        /// Node kind read from field 1; Read's switch picks the tree node to build from it, and
        /// kinds without a case become a missing-argument placeholder.
        /// </summary>
        internal int AST_node_type;

        /// <summary>
        /// Function number from field 2; 285 is routed to the union list path in Read, and every
        /// other value goes through ToBuiltInFunction.
        /// </summary>
        internal int AST_function_node_index;

        /// <summary>
        /// Number of operands FunctionNode pops for a built-in function node (field 3).
        /// </summary>
        internal int AST_function_node_numArgs;

        internal double AST_number_node_number;

        internal bool AST_boolean_node_boolean;

        internal string AST_string_node_string;

        /// <summary>
        /// Read from field 7 and used by both kinds 20 and 21, which push it as a plain double.
        /// </summary>
        internal double AST_date_node_dateNum;

        /// <summary>
        /// Argument count for list nodes (field 13); zero or a negative value yields a
        /// missing-argument node instead of a parenthesized list.
        /// </summary>
        private int AST_list_node_numArgs;

        /// <summary>
        /// Array dimensions (fields 11 and 12) start at 1, so an array node with no size fields
        /// pops exactly one element.
        /// </summary>
        private int AST_array_node_numCol;

        private int AST_array_node_numRow;

        /// <summary>
        /// Name and argument count (fields 17 and 18) for kind 31, a function called by name.
        /// </summary>
        internal string AST_unknown_function_node_string;

        internal int AST_unknown_function_node_numArgs;

        internal string AST_whitespace;

        internal int AST_symbol;

        /// <summary>
        /// Row of a single reference; it keeps the constructor's default until a coordinate or
        /// colon tract sets it, and absolute rows are shifted by the table's FirstRow.
        /// </summary>
        internal int Row;

        /// <summary>
        /// Stored inverted: the coordinate's field 2 flag is true for an absolute row, so this
        /// becomes false.
        /// </summary>
        internal bool IsRelativeRow;

        /// <summary>
        /// Column of a single reference; starts at 16384 and, unlike Row, never receives a table
        /// offset.
        /// </summary>
        internal int Column;

        internal bool IsRelativeColumn;

        /// <summary>
        /// Table named by a cross-table reference (field 28); while it is null, references get no
        /// external part.
        /// </summary>
        internal TSPCFUUIDArchive table_id;

        /// <summary>
        /// Bounds of a colon tract (field 40); every pair of non-null row and column bounds makes
        /// OperatorCOLONTRACT push two corner references.
        /// </summary>
        private TSCEASTNodeArchive.ASTColonTractRelativeRangeArchive relative_column;

        private TSCEASTNodeArchive.ASTColonTractRelativeRangeArchive relative_row;

        private TSCEASTNodeArchive.ASTColonTractAbsoluteRangeArchive absolute_column;

        private TSCEASTNodeArchive.ASTColonTractAbsoluteRangeArchive absolute_row;

        internal bool preserve_rectangular;

        /// <summary>
        /// Sets what a node uses when the archive omits a field: one-by-one array dimensions, a
        /// relative row and column, and Row and Column at 1048576 and 16384.
        /// </summary>
        internal TSCEASTNodeArchive(TSCEFormulaArchive formulaArchive)
        {
            this.formulaArchive = formulaArchive;
            this.AST_array_node_numCol = (this.AST_array_node_numRow = 1);
            this.IsRelativeRow = (this.IsRelativeColumn = true);
            this.Row = 1048576;
            this.Column = 16384;
        }

        /// <summary>
        /// Decodes this node's fields, then applies its effect to the shared stack: leaves push one
        /// node, operators and functions replace their operands with one node, and a few kinds
        /// change nothing. relInfo is handed to nodes that take it when children are attached, and
        /// tableModelArchive is the table the formula belongs to.
        /// </summary>
        internal void Read(ImpProtobuf impProtobuf, Stack<IFormulaTreeNode> nodes, FormulaParseRelInfo relInfo, TSTTableModelArchive tableModelArchive)
        {
            // Decoding must come first, because every branch below reads fields this call fills
            // in.
            this.ReadTSCEASTNodeArchive(impProtobuf, tableModelArchive);
            switch (this.AST_node_type)
            {
                case 1:
                    // Binary kinds 1 to 12 share OperatorTwo, which pops the right operand and
                    // then the left.
                    this.OperatorTwo(FormulaTreeNodeOperatorTwo.CreateInstanceAdd(), nodes, relInfo);
                    return;
                case 2:
                    this.OperatorTwo(FormulaTreeNodeOperatorTwo.CreateInstanceMinus(), nodes, relInfo);
                    return;
                case 3:
                    this.OperatorTwo(FormulaTreeNodeOperatorTwo.CreateInstanceMultiply(), nodes, relInfo);
                    return;
                case 4:
                    this.OperatorTwo(FormulaTreeNodeOperatorTwo.CreateInstanceDiv(), nodes, relInfo);
                    return;
                case 5:
                    this.OperatorTwo(FormulaTreeNodeOperatorTwo.CreateInstancePower(), nodes, relInfo);
                    return;
                case 6:
                    this.OperatorTwo(FormulaTreeNodeOperatorTwo.CreateInstanceConcat(), nodes, relInfo);
                    return;
                case 7:
                    this.OperatorTwo(FormulaTreeNodeOperatorTwo.CreateInstanceGT(), nodes, relInfo);
                    return;
                case 8:
                    this.OperatorTwo(FormulaTreeNodeOperatorTwo.CreateInstanceGE(), nodes, relInfo);
                    return;
                case 9:
                    this.OperatorTwo(FormulaTreeNodeOperatorTwo.CreateInstanceLT(), nodes, relInfo);
                    return;
                case 10:
                    this.OperatorTwo(FormulaTreeNodeOperatorTwo.CreateInstanceLE(), nodes, relInfo);
                    return;
                case 11:
                    this.OperatorTwo(FormulaTreeNodeOperatorTwo.CreateInstanceEQ(), nodes, relInfo);
                    return;
                case 12:
                    this.OperatorTwo(FormulaTreeNodeOperatorTwo.CreateInstanceNE(), nodes, relInfo);
                    return;
                case 13:
                    // Kinds 13 to 15 are unary and take one operand from the stack.
                    this.OperatorOne(FormulaTreeNodeOperatorUnary.CreateInstanceUminus(), nodes, relInfo);
                    return;
                case 14:
                    this.OperatorOne(FormulaTreeNodeOperatorUnary.CreateInstanceUplus(), nodes, relInfo);
                    return;
                case 15:
                    this.OperatorOne(FormulaTreeNodeOperatorUnary.CreateInstancePercent(), nodes, relInfo);
                    return;
                case 16:
                    // Function number 285 is built as a list of ranges rather than a call;
                    // ToBuiltInFunction would map the same number to an unknown function named
                    // UNION.RANGES, which this branch bypasses.
                    if (this.AST_function_node_index == 285)
                    {
                        this.OperatorList(nodes, relInfo, this.AST_function_node_numArgs, true);
                        return;
                    }
                    // Any other function number pops AST_function_node_numArgs operands into a
                    // call node.
                    this.FunctionNode(TSCEASTNodeArchive.ToBuiltInFunction(this.AST_function_node_index), this.AST_function_node_numArgs, nodes, relInfo);
                    return;
                case 17:
                    // Literal kinds push one node and pop nothing.
                    nodes.Push(FormulaTreeNodeDouble.CreateInstance(this.AST_number_node_number));
                    return;
                case 18:
                    nodes.Push((this.AST_boolean_node_boolean ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance));
                    return;
                case 19:
                    nodes.Push(FormulaTreeNodeString.CreateInstance(this.AST_string_node_string));
                    return;
                case 20:
                    // Kinds 20 and 21 both push the stored date number as a plain double.
                    nodes.Push(FormulaTreeNodeDouble.CreateInstance(this.AST_date_node_dateNum));
                    return;
                case 21:
                    nodes.Push(FormulaTreeNodeDouble.CreateInstance(this.AST_date_node_dateNum));
                    return;
                case 22:
                    nodes.Push(FormulaTreeNodeMiss.Instance);
                    return;
                case 24:
                    // The array's elements must already be on the stack; ArrayNode pops them and
                    // pushes one array node.
                    this.ArrayNode(nodes);
                    return;
                case 25:
                    // Plain list nodes take their count from field 13 and pass false, so no
                    // argument is held back from the chain.
                    this.OperatorList(nodes, relInfo, this.AST_list_node_numArgs, false);
                    return;
                // Kinds 26 and 32 to 35 leave the stack untouched and so add no operand for later
                // operators.
                case 26:
                    return;
                case 27:
                case 28:
                    // Kinds 27, 28 and 36 each build one single-cell reference from Row, Column
                    // and table_id.
                    this.CellRefNode(nodes, tableModelArchive);
                    return;
                case 29:
                    // Kinds 29 and 45 join the two topmost nodes into a range.
                    this.OperatorCOLON(nodes, relInfo);
                    return;
                case 30:
                    // Kind 30 pushes the shared reference-error node.
                    nodes.Push(FormulaNodeError.RefInstance);
                    return;
                case 31:
                    // Kind 31 calls a function by the name read from field 17 with the count from
                    // field 18.
                    this.FunctionNode(Aspose.Cells.FormulaModel.Function.CreateUnknownFunction(this.AST_unknown_function_node_string), this.AST_unknown_function_node_numArgs, nodes, relInfo);
                    return;
                case 32:
                case 33:
                case 34:
                case 35:
                    return;
                case 36:
                    this.CellRefNode(nodes, tableModelArchive);
                    return;
                case 45:
                    this.OperatorCOLON(nodes, relInfo);
                    return;
                case 46:
                case 48:
                case 52:
                case 53:
                case 63:
                case 64:
                case 65:
                    // These kinds push a missing-argument placeholder, so an enclosing operator
                    // still finds an operand in their place.
                    nodes.Push(FormulaTreeNodeMiss.Instance);
                    return;
                case 67:
                    // Stack depth before the tract lets the check below see how many corner nodes
                    // it pushed.
                    int countBeforeTract = nodes.Count;
                    this.OperatorCOLONTRACT(nodes, tableModelArchive);
                    // The join pops two nodes, so it runs only when the tract pushed both corners.
                    if (nodes.Count >= countBeforeTract + 2)
                    {
                        this.OperatorCOLON(nodes, relInfo);
                    }
                    return;
                default:
                    // Any other kind also becomes a placeholder instead of failing.
                    nodes.Push(FormulaTreeNodeMiss.Instance);
                    return;
            }
        }

        /// <summary>
        /// Builds a numRow by numCol array literal from the top of the stack. Elements were pushed
        /// in row-major order, so popping fills cells from the last one backward: for a 2 by 2
        /// array pushed as a, b, c, d, d lands in [1][1], c in [1][0], b in [0][1] and a in [0][0].
        /// A zero dimension pops nothing and still pushes an array.
        /// </summary>
        private void ArrayNode(Stack<IFormulaTreeNode> nodes)
        {
            // The product is taken in long so large dimensions cannot overflow before being
            // compared with the stack size; negative sizes, or more elements than the stack holds,
            // throw before anything is popped.
            if (this.AST_array_node_numRow < 0 || this.AST_array_node_numCol < 0 || (long)this.AST_array_node_numRow * (long)this.AST_array_node_numCol > nodes.Count)
            {
                throw new InvalidOperationException("Invalid array node dimensions.");
            }
            IFormulaTreeNode[][] tree = new IFormulaTreeNode[this.AST_array_node_numRow][];
            FormulaTreeNodeArray formulaTreeNodeArray = new FormulaTreeNodeArray(tree);
            for (int i = this.AST_array_node_numRow - 1; i >= 0; i--)
            {
                tree[i] = new IFormulaTreeNode[this.AST_array_node_numCol];
                for (int j = this.AST_array_node_numCol - 1; j >= 0; j--)
                {
                    tree[i][j] = nodes.Pop();
                }
            }
            // The finished array replaces all its elements as a single operand.
            nodes.Push(formulaTreeNodeArray);
        }

        /// <summary>
        /// Pushes one reference node for the cell at Row and Column. An external part is attached
        /// only when table_id names a table other than tableModelArchive, compared as strings after
        /// converting the UUID; its index comes from numbersData.GetExtSheetIndex and is narrowed
        /// to short.
        /// </summary>
        private void CellRefNode(Stack<IFormulaTreeNode> nodes, TSTTableModelArchive tableModelArchive)
        {
            ExternRefPart externRefPart = null;
            if (this.table_id != null)
            {
                TSPUUID tid = TSPUUID.ConvertTSPCFUUID2TSPUUID(this.table_id);
                string text = TSPUUID.ConvertTSPUUID2string(tid);
                // A reference that names the formula's own table stays internal even though
                // table_id is present.
                if (text != tableModelArchive.table_id)
                {
                    int extSheetIndex = this.formulaArchive.numbersData.GetExtSheetIndex(this.table_id);
                    externRefPart = ExternRefPart.CreateInstance((short)extSheetIndex);
                }
            }
            IFormulaTreeNode formulaTreeNode = null;
            // Row and Column go in as stored; any FirstRow shift was already applied while the
            // coordinate was read.
            formulaTreeNode = new FormulaTreeNodeRelative(externRefPart, this.Row, this.IsRelativeRow, this.Column, this.IsRelativeColumn);
            nodes.Push(formulaTreeNode);
        }

        /// <summary>
        /// Replaces open row bounds on a merged range with concrete ones. A start row offset of
        /// int.MaxValue becomes 0, and an end row offset of int.MaxValue becomes the last row index
        /// of the table: for a 50-row table the end becomes 49. With an external reference the row
        /// count comes from numbersData.tableModelArchiveList at the extern index, otherwise from
        /// the formula archive's own table.
        /// </summary>
        private void ConvertColumntoCellRange(FormulaTreeNodeRelative lRel, bool hasExternRef)
        {
            if (lRel.mStartRowOffset == 2147483647)
            {
                lRel.mStartRowOffset = 0;
            }
            if (lRel.endNode != null && lRel.endNode.mStartRowOffset == 2147483647)
            {
                if (hasExternRef)
                {
                    // The extern index is used directly as a position in tableModelArchiveList.
                    lRel.endNode.mStartRowOffset = this.formulaArchive.numbersData.tableModelArchiveList[(int)lRel.externRefPart.ExternRefIndex].number_of_rows - 1;
                    return;
                }
                lRel.endNode.mStartRowOffset = this.formulaArchive.tableModelArchive.number_of_rows - 1;
            }
        }

        /// <summary>
        /// Combines the two topmost stack nodes into a range: the top node is the right end, the
        /// one below it the left. When both are single references with no endNode yet and share a
        /// scope (neither external, or both with the same extern index), the left node takes the
        /// right as its endNode and becomes the range itself. Any other pair, such as a reference
        /// and a function result, or references to different tables, becomes a binary range
        /// operator holding both nodes.
        /// </summary>
        private void OperatorCOLON(Stack<IFormulaTreeNode> nodes, FormulaParseRelInfo relInfo)
        {
            IFormulaTreeNode formulaTreeNode = nodes.Pop();
            IFormulaTreeNode formulaTreeNode2 = nodes.Pop();
            FormulaTreeNodeRelative formulaTreeNodeRelative = formulaTreeNode as FormulaTreeNodeRelative;
            FormulaTreeNodeRelative formulaTreeNodeRelative2 = formulaTreeNode2 as FormulaTreeNodeRelative;
            IFormulaTreeNode formulaTreeNode3 = null;
            if (formulaTreeNodeRelative != null && formulaTreeNodeRelative.endNode == null && formulaTreeNodeRelative2 != null && formulaTreeNodeRelative2.endNode == null)
            {
                // A pair where only one side is external passes neither test below and falls
                // through to the operator form.
                if (formulaTreeNodeRelative.externRefPart == null && formulaTreeNodeRelative2.externRefPart == null)
                {
                    formulaTreeNodeRelative2.endNode = formulaTreeNodeRelative;
                    // The open-bound conversion runs only after endNode is set, since it reads the
                    // end node's row.
                    this.ConvertColumntoCellRange(formulaTreeNodeRelative2, false);
                    formulaTreeNode3 = formulaTreeNodeRelative2;
                }
                else if (formulaTreeNodeRelative.externRefPart != null && formulaTreeNodeRelative2.externRefPart != null && formulaTreeNodeRelative.externRefPart.ExternRefIndex == formulaTreeNodeRelative2.externRefPart.ExternRefIndex)
                {
                    formulaTreeNodeRelative2.endNode = formulaTreeNodeRelative;
                    this.ConvertColumntoCellRange(formulaTreeNodeRelative2, true);
                    formulaTreeNode3 = formulaTreeNodeRelative2;
                }
            }
            if (formulaTreeNode3 != null)
            {
                nodes.Push(formulaTreeNode3);
                return;
            }
            // The fallback keeps operand order: the node popped second becomes the left side.
            FormulaTreeNodeOperatorTwo formulaTreeNodeOperatorTwo = FormulaTreeNodeOperatorTwo.CreateInstanceRange();
            formulaTreeNodeOperatorTwo.SetLeft(formulaTreeNode2, relInfo);
            formulaTreeNodeOperatorTwo.SetRight(formulaTreeNode, relInfo);
            nodes.Push(formulaTreeNodeOperatorTwo);
        }

        /// <summary>
        /// Sets Row to the absolute tract's begin plus the FirstRow of the table the reference
        /// points at; for example range_begin 4 on a table whose FirstRow is 2 gives Row 6. For
        /// another table, numbersData's list is searched by id string, and if no table matches, Row
        /// keeps its current value.
        /// </summary>
        private void GetRowinFormula(TSTTableModelArchive tableModelArchive)
        {
            if (this.table_id != null)
            {
                TSPUUID tid = TSPUUID.ConvertTSPCFUUID2TSPUUID(this.table_id);
                string text = TSPUUID.ConvertTSPUUID2string(tid);
                if (text != tableModelArchive.table_id)
                {
                    // Table ids are compared in the same string form that ConvertTSPUUID2string
                    // produced above.
                    foreach (TSTTableModelArchive current in this.formulaArchive.numbersData.tableModelArchiveList)
                    {
                        if (current.table_id == text)
                        {
                            this.Row = (int)((uint)this.absolute_row.range_begin + current.FirstRow);
                            break;
                        }
                    }
                }
                else
                {
                    this.Row = (int)((uint)this.absolute_row.range_begin + tableModelArchive.FirstRow);
                }
            }
            else
            {
                this.Row = (int)((uint)this.absolute_row.range_begin + tableModelArchive.FirstRow);
            }
        }

        /// <summary>
        /// Expands a colon tract into corner references pushed in begin-then-end order, ready for
        /// OperatorCOLON to join. Each of the four row/column combinations whose two bound objects
        /// are both present pushes exactly two nodes, and if none is present nothing is pushed.
        /// Unlike CellRefNode, an external part is attached whenever table_id is set, even when it
        /// names the formula's own table.
        /// </summary>
        private void OperatorCOLONTRACT(Stack<IFormulaTreeNode> nodes, TSTTableModelArchive tableModelArchive)
        {
            ExternRefPart externRefPart = null;
            if (this.table_id != null)
            {
                int extSheetIndex = this.formulaArchive.numbersData.GetExtSheetIndex(this.table_id);
                externRefPart = ExternRefPart.CreateInstance((short)extSheetIndex);
            }
            // Absolute single rows are shifted by the table's FirstRow here; the absolute-row
            // branches below recompute Row from the tract through GetRowinFormula.
            if (!this.IsRelativeRow && tableModelArchive != null)
            {
                this.Row += (int)tableModelArchive.FirstRow;
            }
            // Both bounds absolute: the start corner is at the begin row and begin column, both
            // marked absolute.
            if (this.absolute_row != null && this.absolute_column != null)
            {
                this.GetRowinFormula(tableModelArchive);
                this.Column = (int)this.absolute_column.range_begin;
                IFormulaTreeNode formulaTreeNode = new FormulaTreeNodeRelative(externRefPart, this.Row, false, this.Column, false);
                nodes.Push(formulaTreeNode);
                // The end row keeps the start's FirstRow shift: it is range_end plus (Row minus
                // range_begin). With range_begin 2, range_end 5 and FirstRow 1 the start row is 3
                // and the end row 5 + (3 - 2) = 6. An end left at the 1048576 default means a
                // single row, so the end equals the start. The arithmetic is done in long and then
                // narrowed to int.
                this.Row = (int)(this.absolute_row.range_end == 1048576u ? ((long)this.Row) : ((long)this.absolute_row.range_end + ((long)this.Row - (long)this.absolute_row.range_begin)));
                // An unset column end also collapses to the start column; a set one is taken as
                // is, with no offset.
                this.Column = (int)((this.absolute_column.range_end == 1048576u) ? ((uint)this.Column) : this.absolute_column.range_end);
                formulaTreeNode = new FormulaTreeNodeRelative(externRefPart, this.Row, false, this.Column, false);
                nodes.Push(formulaTreeNode);
            }
            // Both bounds relative: values are used as read, with no FirstRow shift, and an end
            // left at 1048576 repeats the begin.
            if (this.relative_row != null && this.relative_column != null)
            {
                this.Row = this.relative_row.range_begin;
                this.Column = this.relative_column.range_begin;
                IFormulaTreeNode formulaTreeNode = new FormulaTreeNodeRelative(externRefPart, this.Row, true, this.Column, true);
                nodes.Push(formulaTreeNode);
                this.Row = ((this.relative_row.range_end == 1048576) ? this.relative_row.range_begin : this.relative_row.range_end);
                this.Column = ((this.relative_column.range_end == 1048576) ? this.relative_column.range_begin : this.relative_column.range_end);
                formulaTreeNode = new FormulaTreeNodeRelative(externRefPart, this.Row, true, this.Column, true);
                nodes.Push(formulaTreeNode);
            }
            // Absolute rows with relative columns: the row follows the absolute rule above and the
            // column the relative one.
            if (this.absolute_row != null && this.relative_column != null)
            {
                this.GetRowinFormula(tableModelArchive);
                this.Column = this.relative_column.range_begin;
                IFormulaTreeNode formulaTreeNode = new FormulaTreeNodeRelative(externRefPart, this.Row, false, this.Column, true);
                nodes.Push(formulaTreeNode);
                this.Row = (int)((this.absolute_row.range_end == 1048576u) ? ((long)this.Row) : ((long)this.absolute_row.range_end + ((long)this.Row - (long)this.absolute_row.range_begin)));
                this.Column = ((this.relative_column.range_end == 1048576) ? this.Column : this.relative_column.range_end);
                formulaTreeNode = new FormulaTreeNodeRelative(externRefPart, this.Row, false, this.Column, true);
                nodes.Push(formulaTreeNode);
            }
            // Relative rows with absolute columns, the mirror of the previous case.
            if (this.relative_row != null && this.absolute_column != null)
            {
                this.Row = this.relative_row.range_begin;
                this.Column = (int)this.absolute_column.range_begin;
                IFormulaTreeNode formulaTreeNode = new FormulaTreeNodeRelative(externRefPart, this.Row, true, this.Column, false);
                nodes.Push(formulaTreeNode);
                this.Row = ((this.relative_row.range_end == 1048576) ? this.Row : this.relative_row.range_end);
                this.Column = (int)((this.absolute_column.range_end == 1048576u) ? ((uint)this.Column) : this.absolute_column.range_end);
                formulaTreeNode = new FormulaTreeNodeRelative(externRefPart, this.Row, true, this.Column, false);
                nodes.Push(formulaTreeNode);
            }
        }

        /// <summary>
        /// Folds numArgs stacked arguments into a right-nested chain of list operators wrapped in a
        /// parenthesis node. For three arguments a, b, c pushed in order, c is popped first, the
        /// loop builds list(b, c) and then list(a, list(b, c)), and the result is paren(list(a,
        /// list(b, c))). isUnionRanges raises the loop's lower bound by one, so the chain links one
        /// argument fewer.
        /// </summary>
        private void OperatorList(Stack<IFormulaTreeNode> nodes, FormulaParseRelInfo relInfo, int numArgs, bool isUnionRanges)
        {
            // No arguments: push a placeholder and pop nothing.
            if (numArgs <= 0)
            {
                nodes.Push(FormulaTreeNodeMiss.Instance);
                return;
            }
            FormulaTreeNodeOperatorUnary formulaTreeNodeOperatorUnary = FormulaTreeNodeOperatorUnary.CreateInstanceParen();
            IFormulaTreeNode formulaTreeNode = nodes.Pop();
            // num is how many leading arguments the loop leaves on the stack.
            int num = (isUnionRanges ? 1 : 0);
            if (numArgs > 1 + num)
            {
                int num2 = numArgs - 1;
                while (num2 > num)
                {
                    IFormulaTreeNode left = nodes.Pop();
                    FormulaTreeNodeOperatorTwo formulaTreeNodeOperatorTwo = FormulaTreeNodeOperatorTwo.CreateInstanceList();
                    formulaTreeNodeOperatorTwo.SetLeft(left, relInfo);
                    formulaTreeNodeOperatorTwo.SetRight(formulaTreeNode, relInfo);
                    formulaTreeNode = formulaTreeNodeOperatorTwo;
                    num2--;
                }
            }
            if (isUnionRanges && numArgs > 1)
            {
                IFormulaTreeNode formulaTreeNode2 = nodes.Pop();
            }
            // The parenthesis node takes its child through AttachChild with relInfo, unlike
            // OperatorOne, which assigns Child directly.
            formulaTreeNodeOperatorUnary.AttachChild(formulaTreeNode, relInfo);
            nodes.Push(formulaTreeNodeOperatorUnary);
        }

        /// <summary>
        /// Pops the right operand before the left because the left was pushed first: for a - b with
        /// a and b pushed in that order, a ends up on the left.
        /// </summary>
        private void OperatorTwo(FormulaTreeNodeOperatorTwo node, Stack<IFormulaTreeNode> nodes, FormulaParseRelInfo relInfo)
        {
            IFormulaTreeNode right = nodes.Pop();
            IFormulaTreeNode left = nodes.Pop();
            node.SetLeft(left, relInfo);
            node.SetRight(right, relInfo);
            nodes.Push(node);
        }

        /// <summary>
        /// Replaces the top node with the unary node wrapping it, so the stack depth stays the
        /// same.
        /// </summary>
        private void OperatorOne(FormulaTreeNodeOperatorUnary node, Stack<IFormulaTreeNode> nodes, FormulaParseRelInfo relInfo)
        {
            IFormulaTreeNode child = nodes.Pop();
            node.Child = child;
            nodes.Push(node);
        }

        /// <summary>
        /// Builds a function call from the top numArgs stack nodes, keeping the order they were
        /// pushed in: with a, b, c pushed for a three-argument call, c goes to array[2] and a to
        /// array[0]. Before that, for VLOOKUP a top node whose TokenId is 22 is taken off the stack
        /// and the count lowered by one.
        /// </summary>
        private void FunctionNode(Aspose.Cells.FormulaModel.Function func, int numArgs, Stack<IFormulaTreeNode> nodes, FormulaParseRelInfo relInfo)
        {
            if (nodes.Count != 0)
            {
                IFormulaTreeNode formulaTreeNode = nodes.Pop();
                if (formulaTreeNode.TokenId == 22 && func.Index == FunctionIndex.VLOOKUP)
                {
                    numArgs--;
                }
                else
                {
                    // Any other top node is put back, leaving the stack as it was.
                    nodes.Push(formulaTreeNode);
                }
            }
            // After that adjustment the count must fit the stack; a negative count or one larger
            // than the stack depth throws before anything is popped.
            if (numArgs < 0 || numArgs > nodes.Count)
            {
                throw new InvalidOperationException("Invalid function argument count.");
            }
            IFormulaTreeNode[] array = new IFormulaTreeNode[numArgs];
            for (int i = numArgs - 1; i >= 0; i--)
            {
                array[i] = nodes.Pop();
            }
            IFormulaTreeNode formulaTreeNode2 = FormulaTreeNodeFunction.CreateParsedInstance(func, array, relInfo);
            nodes.Push(formulaTreeNode2);
        }

        /// <summary>
        /// Maps a function number from the archive to a function definition. Numbers with a case
        /// return the built-in through GetFunction, for example 168 gives SUM and 1 gives ABS; 149
        /// and 296 both give T. Numbers 212 and 285 return unknown functions with fixed names, and
        /// a number with no case, such as 64, returns an unknown function named Function64.
        /// </summary>
        internal static Aspose.Cells.FormulaModel.Function ToBuiltInFunction(int funcIndex)
        {
            FunctionIndex functionIndex = FunctionIndex.USER_DEFINED;
            switch (funcIndex)
            {
                case 1:
                    functionIndex = FunctionIndex.ABS;
                    break;
                case 2:
                    functionIndex = FunctionIndex.ACCRINT;
                    break;
                case 3:
                    functionIndex = FunctionIndex.ACCRINTM;
                    break;
                case 4:
                    functionIndex = FunctionIndex.ACOS;
                    break;
                case 5:
                    functionIndex = FunctionIndex.ACOSH;
                    break;
                case 6:
                    functionIndex = FunctionIndex.ADDRESS;
                    break;
                case 7:
                    functionIndex = FunctionIndex.AND;
                    break;
                case 8:
                    functionIndex = FunctionIndex.AREAS;
                    break;
                case 9:
                    functionIndex = FunctionIndex.ASIN;
                    break;
                case 10:
                    functionIndex = FunctionIndex.ASINH;
                    break;
                case 11:
                    functionIndex = FunctionIndex.ATAN;
                    break;
                case 12:
                    functionIndex = FunctionIndex.ATAN2;
                    break;
                case 13:
                    functionIndex = FunctionIndex.ATANH;
                    break;
                case 14:
                    functionIndex = FunctionIndex.AVEDEV;
                    break;
                case 15:
                    functionIndex = FunctionIndex.AVERAGE;
                    break;
                case 16:
                    functionIndex = FunctionIndex.AVERAGEA;
                    break;
                case 17:
                    functionIndex = FunctionIndex.CEILING;
                    break;
                case 18:
                    functionIndex = FunctionIndex.CHAR;
                    break;
                case 19:
                    functionIndex = FunctionIndex.CHOOSE;
                    break;
                case 20:
                    functionIndex = FunctionIndex.CLEAN;
                    break;
                case 21:
                    functionIndex = FunctionIndex.CODE;
                    break;
                case 22:
                    functionIndex = FunctionIndex.COLUMN;
                    break;
                case 23:
                    functionIndex = FunctionIndex.COLUMNS;
                    break;
                case 24:
                    functionIndex = FunctionIndex.COMBIN;
                    break;
                case 25:
                    functionIndex = FunctionIndex.CONCATENATE;
                    break;
                case 26:
                    functionIndex = FunctionIndex.CONFIDENCE;
                    break;
                case 27:
                    functionIndex = FunctionIndex.CORREL;
                    break;
                case 28:
                    functionIndex = FunctionIndex.COS;
                    break;
                case 29:
                    functionIndex = FunctionIndex.COSH;
                    break;
                case 30:
                    functionIndex = FunctionIndex.COUNT;
                    break;
                case 31:
                    functionIndex = FunctionIndex.COUNTA;
                    break;
                case 32:
                    functionIndex = FunctionIndex.COUNTBLANK;
                    break;
                case 33:
                    functionIndex = FunctionIndex.COUNTIF;
                    break;
                case 34:
                    functionIndex = FunctionIndex.COUPDAYBS;
                    break;
                case 35:
                    functionIndex = FunctionIndex.COUPDAYS;
                    break;
                case 36:
                    functionIndex = FunctionIndex.COUPDAYSNC;
                    break;
                case 37:
                    functionIndex = FunctionIndex.COUPNUM;
                    break;
                case 38:
                    functionIndex = FunctionIndex.COVAR;
                    break;
                case 39:
                    functionIndex = FunctionIndex.DATE;
                    break;
                case 40:
                    functionIndex = FunctionIndex.DATEDIF;
                    break;
                case 41:
                    functionIndex = FunctionIndex.DAY;
                    break;
                case 42:
                    functionIndex = FunctionIndex.DB;
                    break;
                case 43:
                    functionIndex = FunctionIndex.DDB;
                    break;
                case 44:
                    functionIndex = FunctionIndex.DEGREES;
                    break;
                case 45:
                    functionIndex = FunctionIndex.DISC;
                    break;
                case 46:
                    functionIndex = FunctionIndex.DOLLAR;
                    break;
                case 47:
                    functionIndex = FunctionIndex.EDATE;
                    break;
                case 48:
                    functionIndex = FunctionIndex.EVEN;
                    break;
                case 49:
                    functionIndex = FunctionIndex.EXACT;
                    break;
                case 50:
                    functionIndex = FunctionIndex.EXP;
                    break;
                case 51:
                    functionIndex = FunctionIndex.FACT;
                    break;
                case 52:
                    functionIndex = FunctionIndex.FALSE;
                    break;
                case 53:
                    functionIndex = FunctionIndex.FIND;
                    break;
                case 54:
                    functionIndex = FunctionIndex.FIXED;
                    break;
                case 55:
                    functionIndex = FunctionIndex.FLOOR;
                    break;
                case 56:
                    functionIndex = FunctionIndex.FORECAST;
                    break;
                case 57:
                    functionIndex = FunctionIndex.FV;
                    break;
                case 58:
                    functionIndex = FunctionIndex.GCD;
                    break;
                case 59:
                    functionIndex = FunctionIndex.HLOOKUP;
                    break;
                case 60:
                    functionIndex = FunctionIndex.HOUR;
                    break;
                case 61:
                    functionIndex = FunctionIndex.HYPERLINK;
                    break;
                case 62:
                    functionIndex = FunctionIndex.IF;
                    break;
                case 63:
                    functionIndex = FunctionIndex.INDEX;
                    break;
                case 65:
                    functionIndex = FunctionIndex.INT;
                    break;
                case 66:
                    functionIndex = FunctionIndex.INTERCEPT;
                    break;
                case 67:
                    functionIndex = FunctionIndex.IPMT;
                    break;
                case 68:
                    functionIndex = FunctionIndex.IRR;
                    break;
                case 69:
                    functionIndex = FunctionIndex.ISBLANK;
                    break;
                case 70:
                    functionIndex = FunctionIndex.ISERROR;
                    break;
                case 71:
                    functionIndex = FunctionIndex.ISEVEN;
                    break;
                case 72:
                    functionIndex = FunctionIndex.ISODD;
                    break;
                case 74:
                    functionIndex = FunctionIndex.LARGE;
                    break;
                case 75:
                    functionIndex = FunctionIndex.LCM;
                    break;
                case 76:
                    functionIndex = FunctionIndex.LEFT;
                    break;
                case 77:
                    functionIndex = FunctionIndex.LEN;
                    break;
                case 78:
                    functionIndex = FunctionIndex.LN;
                    break;
                case 79:
                    functionIndex = FunctionIndex.LOG;
                    break;
                case 80:
                    functionIndex = FunctionIndex.LOG10;
                    break;
                case 81:
                    functionIndex = FunctionIndex.LOOKUP;
                    break;
                case 82:
                    functionIndex = FunctionIndex.LOWER;
                    break;
                case 83:
                    functionIndex = FunctionIndex.MATCH;
                    break;
                case 84:
                    functionIndex = FunctionIndex.MAX;
                    break;
                case 85:
                    functionIndex = FunctionIndex.MAXA;
                    break;
                case 86:
                    functionIndex = FunctionIndex.MEDIAN;
                    break;
                case 87:
                    functionIndex = FunctionIndex.MID;
                    break;
                case 88:
                    functionIndex = FunctionIndex.MIN;
                    break;
                case 89:
                    functionIndex = FunctionIndex.MINA;
                    break;
                case 90:
                    functionIndex = FunctionIndex.MINUTE;
                    break;
                case 91:
                    functionIndex = FunctionIndex.MIRR;
                    break;
                case 92:
                    functionIndex = FunctionIndex.MOD;
                    break;
                case 93:
                    functionIndex = FunctionIndex.MODE;
                    break;
                case 94:
                    functionIndex = FunctionIndex.MONTH;
                    break;
                case 95:
                    functionIndex = FunctionIndex.MROUND;
                    break;
                case 96:
                    functionIndex = FunctionIndex.NOT;
                    break;
                case 97:
                    functionIndex = FunctionIndex.NOW;
                    break;
                case 98:
                    functionIndex = FunctionIndex.NPER;
                    break;
                case 99:
                    functionIndex = FunctionIndex.NPV;
                    break;
                case 100:
                    functionIndex = FunctionIndex.ODD;
                    break;
                case 101:
                    functionIndex = FunctionIndex.OFFSET;
                    break;
                case 102:
                    functionIndex = FunctionIndex.OR;
                    break;
                case 103:
                    functionIndex = FunctionIndex.PERCENTILE;
                    break;
                case 104:
                    functionIndex = FunctionIndex.PI;
                    break;
                case 105:
                    functionIndex = FunctionIndex.PMT;
                    break;
                case 106:
                    functionIndex = FunctionIndex.POISSON;
                    break;
                case 107:
                    functionIndex = FunctionIndex.POWER;
                    break;
                case 108:
                    functionIndex = FunctionIndex.PPMT;
                    break;
                case 109:
                    functionIndex = FunctionIndex.PRICE;
                    break;
                case 110:
                    functionIndex = FunctionIndex.PRICEDISC;
                    break;
                case 111:
                    functionIndex = FunctionIndex.PRICEMAT;
                    break;
                case 112:
                    functionIndex = FunctionIndex.PROB;
                    break;
                case 113:
                    functionIndex = FunctionIndex.PRODUCT;
                    break;
                case 114:
                    functionIndex = FunctionIndex.PROPER;
                    break;
                case 115:
                    functionIndex = FunctionIndex.PV;
                    break;
                case 116:
                    functionIndex = FunctionIndex.QUOTIENT;
                    break;
                case 117:
                    functionIndex = FunctionIndex.RADIANS;
                    break;
                case 118:
                    functionIndex = FunctionIndex.RAND;
                    break;
                case 119:
                    functionIndex = FunctionIndex.RANDBETWEEN;
                    break;
                case 120:
                    functionIndex = FunctionIndex.RANK;
                    break;
                case 121:
                    functionIndex = FunctionIndex.RATE;
                    break;
                case 122:
                    functionIndex = FunctionIndex.REPLACE;
                    break;
                case 123:
                    functionIndex = FunctionIndex.REPT;
                    break;
                case 124:
                    functionIndex = FunctionIndex.RIGHT;
                    break;
                case 125:
                    functionIndex = FunctionIndex.ROMAN;
                    break;
                case 126:
                    functionIndex = FunctionIndex.ROUND;
                    break;
                case 127:
                    functionIndex = FunctionIndex.ROUNDDOWN;
                    break;
                case 128:
                    functionIndex = FunctionIndex.ROUNDUP;
                    break;
                case 129:
                    functionIndex = FunctionIndex.ROW;
                    break;
                case 130:
                    functionIndex = FunctionIndex.ROWS;
                    break;
                case 131:
                    functionIndex = FunctionIndex.SEARCH;
                    break;
                case 132:
                    functionIndex = FunctionIndex.SECOND;
                    break;
                case 133:
                    functionIndex = FunctionIndex.SIGN;
                    break;
                case 134:
                    functionIndex = FunctionIndex.SIN;
                    break;
                case 135:
                    functionIndex = FunctionIndex.SINH;
                    break;
                case 136:
                    functionIndex = FunctionIndex.SLN;
                    break;
                case 137:
                    functionIndex = FunctionIndex.SLOPE;
                    break;
                case 138:
                    functionIndex = FunctionIndex.SMALL;
                    break;
                case 139:
                    functionIndex = FunctionIndex.SQRT;
                    break;
                case 140:
                    functionIndex = FunctionIndex.STDEV;
                    break;
                case 141:
                    functionIndex = FunctionIndex.STDEVA;
                    break;
                case 142:
                    functionIndex = FunctionIndex.STDEVP;
                    break;
                case 143:
                    functionIndex = FunctionIndex.STDEVPA;
                    break;
                case 144:
                    functionIndex = FunctionIndex.SUBSTITUTE;
                    break;
                case 145:
                    functionIndex = FunctionIndex.SUMIF;
                    break;
                case 146:
                    functionIndex = FunctionIndex.SUMPRODUCT;
                    break;
                case 147:
                    functionIndex = FunctionIndex.SUMSQ;
                    break;
                case 148:
                    functionIndex = FunctionIndex.SYD;
                    break;
                case 149:
                    functionIndex = FunctionIndex.T;
                    break;
                case 150:
                    functionIndex = FunctionIndex.TAN;
                    break;
                case 151:
                    functionIndex = FunctionIndex.TANH;
                    break;
                case 152:
                    functionIndex = FunctionIndex.TIME;
                    break;
                case 153:
                    functionIndex = FunctionIndex.TIMEVALUE;
                    break;
                case 154:
                    functionIndex = FunctionIndex.TODAY;
                    break;
                case 155:
                    functionIndex = FunctionIndex.TRIM;
                    break;
                case 156:
                    functionIndex = FunctionIndex.TRUE;
                    break;
                case 157:
                    functionIndex = FunctionIndex.TRUNC;
                    break;
                case 158:
                    functionIndex = FunctionIndex.UPPER;
                    break;
                case 159:
                    functionIndex = FunctionIndex.VALUE;
                    break;
                case 160:
                    functionIndex = FunctionIndex.VAR;
                    break;
                case 161:
                    functionIndex = FunctionIndex.VARA;
                    break;
                case 162:
                    functionIndex = FunctionIndex.VARP;
                    break;
                case 163:
                    functionIndex = FunctionIndex.VARPA;
                    break;
                case 164:
                    functionIndex = FunctionIndex.VDB;
                    break;
                case 165:
                    functionIndex = FunctionIndex.VLOOKUP;
                    break;
                case 166:
                    functionIndex = FunctionIndex.WEEKDAY;
                    break;
                case 167:
                    functionIndex = FunctionIndex.YEAR;
                    break;
                case 168:
                    functionIndex = FunctionIndex.SUM;
                    break;
                case 185:
                    functionIndex = FunctionIndex.EFFECT;
                    break;
                case 186:
                    functionIndex = FunctionIndex.NOMINAL;
                    break;
                case 187:
                    functionIndex = FunctionIndex.NORMDIST;
                    break;
                case 188:
                    functionIndex = FunctionIndex.NORMSDIST;
                    break;
                case 189:
                    functionIndex = FunctionIndex.NORMINV;
                    break;
                case 190:
                    functionIndex = FunctionIndex.NORMSINV;
                    break;
                case 194:
                    functionIndex = FunctionIndex.DURATION;
                    break;
                case 196:
                    functionIndex = FunctionIndex.ERF;
                    break;
                case 197:
                    functionIndex = FunctionIndex.ERFC;
                    break;
                case 201:
                    functionIndex = FunctionIndex.CUMIPMT;
                    break;
                case 202:
                    functionIndex = FunctionIndex.CUMPRINC;
                    break;
                case 203:
                    functionIndex = FunctionIndex.EOMONTH;
                    break;
                case 206:
                    functionIndex = FunctionIndex.WEEKNUM;
                    break;
                case 212:
                    return Aspose.Cells.FormulaModel.Function.CreateUnknownFunction("NUMBERS_DURATION");
                case 213:
                    functionIndex = FunctionIndex.EXPONDIST;
                    break;
                case 216:
                    functionIndex = FunctionIndex.SUMX2MY2;
                    break;
                case 217:
                    functionIndex = FunctionIndex.SUMX2PY2;
                    break;
                case 218:
                    functionIndex = FunctionIndex.SUMXMY2;
                    break;
                case 226:
                    functionIndex = FunctionIndex.PERCENTRANK;
                    break;
                case 228:
                    functionIndex = FunctionIndex.DATEVALUE;
                    break;
                case 233:
                    functionIndex = FunctionIndex.COUNTIFS;
                    break;
                case 235:
                    functionIndex = FunctionIndex.IFERROR;
                    break;
                case 242:
                    functionIndex = FunctionIndex.BINOMDIST;
                    break;
                case 245:
                    functionIndex = FunctionIndex.PERMUT;
                    break;
                case 250:
                    functionIndex = FunctionIndex.MULTINOMIAL;
                    break;
                case 255:
                    functionIndex = FunctionIndex.CONVERT;
                    break;
                case 258:
                    functionIndex = FunctionIndex.BETADIST;
                    break;
                case 260:
                    functionIndex = FunctionIndex.NETWORKDAYS;
                    break;
                case 261:
                    functionIndex = FunctionIndex.DAYS360;
                    break;
                case 262:
                    functionIndex = FunctionIndex.HARMEAN;
                    break;
                case 263:
                    functionIndex = FunctionIndex.GEOMEAN;
                    break;
                case 264:
                    functionIndex = FunctionIndex.DEC2HEX;
                    break;
                case 265:
                    functionIndex = FunctionIndex.DEC2BIN;
                    break;
                case 266:
                    functionIndex = FunctionIndex.DEC2OCT;
                    break;
                case 285:
                    return Aspose.Cells.FormulaModel.Function.CreateUnknownFunction("UNION.RANGES");
                case 296:
                    functionIndex = FunctionIndex.T;
                    break;
                case 316:
                    functionIndex = FunctionIndex.SUBTOTAL;
                    break;
                default:
                    // Unmapped numbers keep their number in the generated name, so different ones
                    // stay distinct.
                    return Aspose.Cells.FormulaModel.Function.CreateUnknownFunction("Function" + PalFormatter.IntToStr(funcIndex));
            }
            if (functionIndex != FunctionIndex.USER_DEFINED)
            {
                return Aspose.Cells.FormulaModel.Function.GetFunction((int)functionIndex);
            }
            return Aspose.Cells.FormulaModel.Function.CreateUnknownFunction("Function" + PalFormatter.IntToStr(funcIndex));
        }

        /// <summary>
        /// Reads one node message field by field until ReadTag yields field index 0. Scalar fields
        /// go straight into this object, while fields 26, 27, 28 and 40 are nested messages read by
        /// the helpers below. Any other field is skipped by its wire type and leaves the node's
        /// state unchanged.
        /// </summary>
        private void ReadTSCEASTNodeArchive(ImpProtobuf impProtobuf, TSTTableModelArchive tableModelArchive)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        this.AST_node_type = impProtobuf.ReadEnum();
                        continue;
                    case 2:
                        this.AST_function_node_index = impProtobuf.ReadInt32();
                        continue;
                    case 3:
                        this.AST_function_node_numArgs = impProtobuf.ReadInt32();
                        continue;
                    case 4:
                        this.AST_number_node_number = impProtobuf.ReadDouble();
                        continue;
                    case 5:
                        this.AST_boolean_node_boolean = impProtobuf.ReadBool();
                        continue;
                    case 6:
                        this.AST_string_node_string = impProtobuf.ReadString();
                        continue;
                    case 7:
                        this.AST_date_node_dateNum = impProtobuf.ReadDouble();
                        continue;
                    case 11:
                        this.AST_array_node_numCol = impProtobuf.ReadInt32();
                        continue;
                    case 12:
                        this.AST_array_node_numRow = impProtobuf.ReadInt32();
                        continue;
                    case 13:
                        this.AST_list_node_numArgs = impProtobuf.ReadInt32();
                        continue;
                    case 17:
                        this.AST_unknown_function_node_string = impProtobuf.ReadString();
                        continue;
                    case 18:
                        this.AST_unknown_function_node_numArgs = impProtobuf.ReadInt32();
                        continue;
                    case 25:
                        this.AST_whitespace = impProtobuf.ReadString();
                        continue;
                    case 26:
                        // Field 26 is the column coordinate and field 27 the row; the row reader
                        // also needs the table for its FirstRow shift.
                        this.ReadASTRCCoordinateArchive(impProtobuf, false, tableModelArchive);
                        continue;
                    case 27:
                        this.ReadASTRCCoordinateArchive(impProtobuf, true, tableModelArchive);
                        continue;
                    case 28:
                        // Fills table_id, which CellRefNode and OperatorCOLONTRACT use to decide
                        // on an external part.
                        this.ReadASTCrossTableReferenceExtraInfoArchive(impProtobuf);
                        continue;
                    case 37:
                        this.AST_symbol = impProtobuf.ReadInt32();
                        continue;
                    case 40:
                        // Fills the tract bounds that OperatorCOLONTRACT expands for kind 67.
                        this.ReadASTASTColonTractArchive(impProtobuf);
                        continue;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        continue;
                }
            }
        }

        /// <summary>
        /// Reads the colon tract's four optional bounds and its rectangular flag; a bound absent
        /// from the message stays null, and that decides which branches OperatorCOLONTRACT runs.
        /// </summary>
        private void ReadASTASTColonTractArchive(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        this.relative_column = this.ReadASTColonTractRelativeRangeArchive(impProtobuf);
                        continue;
                    case 2:
                        this.relative_row = this.ReadASTColonTractRelativeRangeArchive(impProtobuf);
                        continue;
                    case 3:
                        this.absolute_column = this.ReadASTColonTractAbsoluteRangeArchive(impProtobuf);
                        continue;
                    case 4:
                        this.absolute_row = this.ReadASTColonTractAbsoluteRangeArchive(impProtobuf);
                        continue;
                    case 5:
                        this.preserve_rectangular = impProtobuf.ReadBool();
                        continue;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        continue;
                }
            }
        }

        /// <summary>
        /// Reads a begin/end pair as signed ints into a new object whose fields start at 1048576,
        /// so an end absent from the message reads as unset. The break in case 0 leaves the switch
        /// and the break after it leaves the loop.
        /// </summary>
        private TSCEASTNodeArchive.ASTColonTractRelativeRangeArchive ReadASTColonTractRelativeRangeArchive(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            TSCEASTNodeArchive.ASTColonTractRelativeRangeArchive astcolonTractRelativeRangeArchive = new TSCEASTNodeArchive.ASTColonTractRelativeRangeArchive();
            while (true)
            {
                ProtobufTag protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        break;
                    case 1:
                        astcolonTractRelativeRangeArchive.range_begin = impProtobuf.ReadInt32();
                        continue;
                    case 2:
                        astcolonTractRelativeRangeArchive.range_end = impProtobuf.ReadInt32();
                        continue;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        continue;
                }
                break;
            }
            return astcolonTractRelativeRangeArchive;
        }

        /// <summary>
        /// Same layout as the relative reader, but the bounds are read as unsigned ints.
        /// </summary>
        private TSCEASTNodeArchive.ASTColonTractAbsoluteRangeArchive ReadASTColonTractAbsoluteRangeArchive(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            TSCEASTNodeArchive.ASTColonTractAbsoluteRangeArchive astcolonTractAbsoluteRangeArchive = new TSCEASTNodeArchive.ASTColonTractAbsoluteRangeArchive();
            while (true)
            {
                ProtobufTag protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        break;
                    case 1:
                        astcolonTractAbsoluteRangeArchive.range_begin = impProtobuf.ReadUInt32();
                        continue;
                    case 2:
                        astcolonTractAbsoluteRangeArchive.range_end = impProtobuf.ReadUInt32();
                        continue;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        continue;
                }
                break;
            }
            return astcolonTractAbsoluteRangeArchive;
        }

        /// <summary>
        /// Reads the referenced table's UUID into table_id; any other field is skipped.
        /// </summary>
        private void ReadASTCrossTableReferenceExtraInfoArchive(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        this.table_id = TSPCFUUIDArchive.Read(impProtobuf);
                        continue;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        continue;
                }
            }
        }

        /// <summary>
        /// Reads one coordinate: field 1 is the signed value, read with ReadSInt32 (protobuf's
        /// zigzag-encoded sint32), and field 2 a flag that makes the coordinate absolute when true.
        /// Only rows receive the FirstRow shift; columns are stored as read.
        /// </summary>
        private void ReadASTRCCoordinateArchive(ImpProtobuf impProtobuf, bool isRow, TSTTableModelArchive tableModelArchive)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        if (isRow)
                        {
                            this.Row = impProtobuf.ReadSInt32();
                            // For chart references on a table whose FirstRow is not 0, the row is
                            // shifted by FirstRow as soon as it is read.
                            if (tableModelArchive != null && tableModelArchive.chart_ref_flag && tableModelArchive.FirstRow != 0U)
                            {
                                this.Row += (int)tableModelArchive.FirstRow;
                            }
                        }
                        else
                        {
                            this.Column = impProtobuf.ReadSInt32();
                        }
                        continue;
                    case 2:
                        if (isRow)
                        {
                            // An absolute row adds FirstRow to whatever Row holds at this point,
                            // so the shift lands on the read value only when field 1 came before
                            // field 2: Row 4 with FirstRow 3 becomes 7.
                            this.IsRelativeRow = !impProtobuf.ReadBool();
                            if (!this.IsRelativeRow)
                            {
                                this.Row += (int)tableModelArchive.FirstRow;
                            }
                        }
                        else
                        {
                            this.IsRelativeColumn = !impProtobuf.ReadBool();
                        }
                        continue;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        continue;
                }
            }
        }

        /// <summary>
        /// Bound pair for a relative tract axis; OperatorCOLONTRACT treats a range_end still at
        /// 1048576 as no end and repeats the begin.
        /// </summary>
        private class ASTColonTractRelativeRangeArchive
        {
            internal int range_begin = 1048576;

            internal int range_end = 1048576;
        }

        /// <summary>
        /// Unsigned counterpart for absolute tract bounds, with the same 1048576 default meaning an
        /// end that was not supplied.
        /// </summary>
        private class ASTColonTractAbsoluteRangeArchive
        {
            internal uint range_begin = 1048576U;

            internal uint range_end = 1048576U;
        }
    }
}
