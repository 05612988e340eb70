/*
 * Holds one formula as a tree built from a Numbers AST node array and turns it into cell-model
 * data. Read drives a shared stack that each node archive works on, and the node on top at the end
 * becomes treeNode. ToMediatorArea and MergeArea look only at the parameters of a function root.
 * ToMediatorArea resolves each parameter to a Range and stores the parse context, which MergeArea
 * reuses to add merge areas. GetBinaryFormula rewrites relative offsets from the engine's back
 * dependencies, then serializes the tree.
 */
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Protobufs;
using Aspose.Cells.Rendering;
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells.Numbers13;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// .TSCEFormulaArchive
    /// </summary>
    /// <remarks/>
    internal class TSCEFormulaArchive
    {
        /// <remarks/>
        internal IFormulaTreeNode treeNode;

        internal Numbers13Data numbersData;

        internal FormulaParseRelInfo formulaParseRelInfo;

        internal TSTTableModelArchive tableModelArchive;

        internal Cell cell;

        internal int Key;

        internal TSCEFormulaArchive(TSTTableModelArchive tableModelArchive, Numbers13Data numbers13Data)
        {
            this.tableModelArchive = tableModelArchive;
            this.numbersData = numbers13Data;
        }

        /// <summary>
        /// Reparses each parameter of a non-empty function root and appends a Range for each one
        /// that resolves to a range reference. Anything else, including a root that is not a
        /// function, adds nothing to list.
        /// </summary>
        internal void ToMediatorArea(FormulaParseRelInfo formulaParseRelInfo, ArrayList list)
        {
            FormulaTreeNodeFunction func = this.treeNode as FormulaTreeNodeFunction;
            if (func != null && func._params != null && func._params.Length != 0)
            {
                // Stored so MergeArea can reparse the parameters with the same context; it is set
                // only when the root is a function with parameters.
                this.formulaParseRelInfo = formulaParseRelInfo;
                foreach (IFormulaTreeNode current in func._params)
                {
                    IFormulaTreeNode newParamNode = current.Parse(null, this.formulaParseRelInfo);
                    ExternRefPart externLeft = ReferenceParser.GetExternPart(newParamNode);
                    ExternRefPart currentExternPart = this.formulaParseRelInfo.CurrentSheetRefPart;
                    RangeReference rangeRef = null;
                    RangeReference rare = null;
                    // Null when the parameter is not a range reference, in which case the
                    // parameter is skipped.
                    rare = ReferenceParser.GetRangeWithoutExternRef(newParamNode, this.formulaParseRelInfo);
                    if (rare != null)
                    {
                        if (externLeft == null)
                        {
                            Range sheetRange = rare.ToRange(formulaParseRelInfo);
                            list.Add(sheetRange);
                        }
                        else
                        {
                            // With an external prefix, the range is rebuilt on the referenced
                            // external sheet. It is added only when the prefix parses and that
                            // sheet is found; otherwise the parameter is dropped.
                            ExternRefPart extern1 = ReferenceParser.GetExternPart(newParamNode);
                            ExternalSheet extSheet = null;
                            if (extern1 != null)
                            {
                                extern1 = extern1.Parse(formulaParseRelInfo);
                                extSheet = extern1.GetExternalSheet(formulaParseRelInfo);
                            }
                            if (extSheet != null)
                            {
                                rangeRef = rare.DeriveInstance(extSheet);
                            }
                            if (rangeRef != null)
                            {
                                Range sheetRange = rangeRef.ToRange(formulaParseRelInfo);
                                list.Add(sheetRange);
                            }
                        }
                    }
                }
            }
        }

        internal void MergeArea(Worksheet sheet)
        {
            // Adds a cell area to the sheet's merge list for each function parameter that resolves
            // to a range, reparsing with the context that ToMediatorArea stored.
            FormulaTreeNodeFunction func = this.treeNode as FormulaTreeNodeFunction;
            if (func != null && func._params != null && func._params.Length != 0)
            {
                foreach (IFormulaTreeNode current in func._params)
                {
                    IFormulaTreeNode newParamNode = current.Parse(null, this.formulaParseRelInfo);
                    RangeReference refMerge = ReferenceParser.GetRangeWithoutExternRef(newParamNode, this.formulaParseRelInfo);
                    if (refMerge != null)
                    {
                        CellArea cellArea = refMerge.ToCellArea();
                        // With a table name, the area moves down one row: rows 2 to 3 become rows
                        // 3 to 4. This is the same one-row offset that GetBinaryFormula subtracts
                        // from BaseRow.
                        if (tableModelArchive.table_name_enabled == true)
                        {
                            cellArea.StartRow += 1;
                            cellArea.EndRow += 1;
                        }
                        // Areas are appended without a duplicate check, so calling this twice adds
                        // each area twice.
                        sheet.Cells.mergeAreaList.Add(cellArea);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no tree was read. Otherwise, for each owner record whose UUID string
        /// equals table_id, it matches the back dependencies at this formula's cell, in order, to
        /// the function's parameters. It sets relative offsets from their range corners and then
        /// serializes the tree.
        /// </summary>
        internal byte[] GetBinaryFormula(FormulaParseRelInfo relInfo, string table_id)
        {
            if (this.treeNode == null)
            {
                return null;
            }
            foreach (TSCEFormulaOwnerDependenciesArchive formula in numbersData._calEngineArchive.calcuEng_formula_owe_depen_list)
            {
                // Owner UUIDs are compared as strings, so table_id must be in the form that
                // ConvertTSPUUID2string produces.
                TSPUUID uid = new TSPUUID(formula.formula_owner_uid.lower, formula.formula_owner_uid.upper);
                if (table_id == TSPUUID.ConvertTSPUUID2string(uid))
                {
                    // count pairs the n-th matching back dependency with parameter n. It resets
                    // for each owner record and also advances past parameters that are not
                    // relative nodes with an end node.
                    uint count = 0;
                    foreach (TSCERangeBackDependencyArchive rangeBack in formula.range_dependencies.range_back_dependency_list)
                    {
                        int currentSheetBaseRow = relInfo.BaseRow;
                        if (tableModelArchive.table_name_enabled == true)
                        {
                            // With a table name, the base row is lowered by one before matching,
                            // so BaseRow 5 matches cell_coord_row 4 and offsets are measured from
                            // row 4.
                            currentSheetBaseRow = relInfo.BaseRow - 1;
                        }
                        // The int and uint sides are compared as long, so a negative base row
                        // never matches.
                        if ((currentSheetBaseRow == rangeBack.cell_coord_row) && (relInfo.BaseColumn == rangeBack.cell_coord_column))
                        {
                            if (this.treeNode is FormulaTreeNodeFunction)
                            {
                                FormulaTreeNodeFunction funcNode = this.treeNode as FormulaTreeNodeFunction;
                                if (funcNode._params != null)
                                {
                                    // Back dependencies beyond the parameter count are ignored.
                                    if (count < funcNode._params.Length)
                                    {
                                        FormulaTreeNodeRelative currentNode = funcNode._params[count] as FormulaTreeNodeRelative;
                                        if (currentNode != null && currentNode.endNode != null)
                                        {
                                            if (currentNode.isRelativeStartRow)
                                            {
                                                // The offset is the corner minus the base:
                                                // top_left_row 10 with base row 4 gives 6, and a
                                                // corner above the base gives a negative offset.
                                                currentNode.mStartRowOffset = (int)((long)rangeBack.internal_range_reference.range.top_left_row - currentSheetBaseRow);
                                            }
                                            if (currentNode.isRelativeStartColumn)
                                            {
                                                currentNode.mStartColOffset = (int)((long)rangeBack.internal_range_reference.range.top_left_column - relInfo.BaseColumn);
                                            }
                                            // The end node takes its offsets from the bottom-right
                                            // corner; only parts flagged relative change.
                                            if (currentNode.endNode != null && currentNode.endNode.isRelativeStartRow)
                                            {
                                                currentNode.endNode.mStartRowOffset = (int)((long)rangeBack.internal_range_reference.range.bottom_right_row - currentSheetBaseRow);
                                            }
                                            if (currentNode.endNode != null && currentNode.endNode.isRelativeStartColumn)
                                            {
                                                currentNode.endNode.mStartColOffset = (int)((long)rangeBack.internal_range_reference.range.bottom_right_column - relInfo.BaseColumn);
                                            }
                                        }
                                        count++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Offsets written above stay on treeNode after this call, so later calls and other
            // users of the tree see them.
            return relInfo.NodeToBin(this.treeNode, null, false);
        }

        /// <summary>
        /// Only the top node is taken as the root. An empty node array leaves treeNode unchanged,
        /// which is null on a new instance.
        /// </summary>
        internal void Read(ImpProtobuf impProtobuf, FormulaParseRelInfo relInfo)
        {
            Stack<IFormulaTreeNode> stack = new Stack<IFormulaTreeNode>();
            ReadTSCEFormulaArchive(impProtobuf, stack, relInfo);
            if (stack.Count > 0)
            {
                this.treeNode = stack.Pop();
            }
        }

        private void ReadTSCEFormulaArchive(ImpProtobuf impProtobuf, Stack<IFormulaTreeNode> nodes, FormulaParseRelInfo relInfo)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        ReadTSCEASTNodeArrayArchive(impProtobuf, nodes, relInfo); break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }

        internal void ReadTSCEASTNodeArrayArchive(ImpProtobuf impProtobuf, Stack<IFormulaTreeNode> nodes,
            FormulaParseRelInfo relInfo)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        // Each element is a separate node archive, given this formula and the
                        // table model, and read in stream order onto the shared stack.
                        TSCEASTNodeArchive nodeArchive = new TSCEASTNodeArchive(this);
                        nodeArchive.Read(impProtobuf, nodes, relInfo, tableModelArchive);
                        break;
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
    }
}
