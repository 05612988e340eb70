/*
 * Turns a binary formula token stream into the cell ranges it refers to, and builds the binary
 * token stream for a cell area. Each parse builds a single-cell calculation context with errors
 * ignored and recursion off. It converts the bytes between pos and endPos into a node tree, then
 * resolves reference nodes to RangeReference values. CreateRange and CreateRanges map those
 * references to Range objects on a sheet of the same collection and reject anything else. ToRange
 * evaluates the whole expression instead and returns the reference itself or a converted range,
 * and SetRange picks the xlsx or xls encoder by the workbook's process mode.
 */
using Aspose.Cells.FormulaModel.Formula2003;
using Aspose.Cells.FormulaModel.Formula2007;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaRangeHelper
    {
        /// <summary>
        /// Builds the calculation context anchored at row and column. sheetIndex falls back to 0
        /// unless it is positive and below sheets.Count, so -1 or 7 in a five-sheet collection both
        /// resolve to sheet 0.
        /// </summary>
        internal static FormulaCalcRelInfo CreateFormulaCalcRelInfo(FormulaOwnerType ownerType,
            object owner, WorksheetCollection sheets, int sheetIndex, int row, int column)
        {
            CalculationOptions options = new CalculationOptions();
            options.InnerIgnoreError = true;
            options.InnerRecursive = false;
            int si = 0;
            if (sheetIndex > 0 && sheetIndex < sheets.Count)
            {
                si = sheetIndex;
            }
            FormulaCalcRelInfo ri = new FormulaCalcRelInfo(sheets[si],
                FormulaProcessType.CalcSingle, options);
            ri.SetOwner(ownerType, owner);
            ri.BaseRow = row;
            ri.BaseColumn = (short)column;
            return ri;
        }
        /// <summary>
        /// Returns references made valid with ToValid. There is one when the expression is itself a
        /// reference, and one per resolvable operand when the top node is an operator with token id
        /// 16. Otherwise it returns null. The context is disposed on every exit path.
        /// </summary>
        internal static RangeReference[] CreateFormulaNodeReferences(FormulaOwnerType ownerType,
            object owner, bool calFlag, byte[] binaryFormula,
            int pos, int endPos, int row, int column, WorksheetCollection sheets, int sheetIndex)
        {
            FormulaCalcRelInfo ri = CreateFormulaCalcRelInfo(ownerType, owner, sheets, sheetIndex, row, column);
            IFormulaCalcNode node = FormulaTokenBinToValue.Convert(ri, binaryFormula, pos, endPos);
            if (node == null)
            {
                ri.Dispose();
                ri = null;
                return null;
            }
            // The node returned here, not the original, is the one tested as a reference.
            node = FormulaNodeValueUtil.TryRequireRawReference(node, ri);
            if (node.IsReferenceNode)
            {
                ri.Dispose();
                ri = null;
                return new RangeReference[] { ((FormulaCalcNodeReference)node).RangeReference.ToValid() };
            }
            if (node.IsOperatorNode)
            {
                FormulaCalcNodeOperator op = (FormulaCalcNodeOperator)node;
                if (op.TokenId == 16)
                {
                    // Operands are flattened into an array, and only those that resolve to a
                    // reference node are kept; the others are skipped silently.
                    IFormulaCalcNode[] children = FormulaNodeValueUtil.ListNodeToArray((FormulaCalcNodeOperatorTwo)op);
                    ArrayList list = new ArrayList(children.Length);
                    for (int i = 0; i < children.Length; i++)
                    {
                        IFormulaCalcNode temp = FormulaNodeValueUtil.TryRequireRawReference(children[i], ri);
                        if (temp.IsReferenceNode)
                        {
                            list.Add(((FormulaCalcNodeReference)temp).RangeReference.ToValid());
                        }
                    }
                    // If no operand resolved, control falls through to the shared dispose and null
                    // return below.
                    if (list.Count > 0)
                    {
                        RangeReference[] rrs = new RangeReference[list.Count];
                        for (int i = 0; i < rrs.Length; i++)
                        {
                            rrs[i] = (RangeReference)list[i];
                        }
                        ri.Dispose();
                        ri = null;
                        return rrs;
                    }
                }
            }
            ri.Dispose();
            ri = null;
            return null;
        }
        /// <summary>
        /// Only the first reference is used, even when the formula yields several.
        /// </summary>
        internal static Range CreateRange(FormulaOwnerType ownerType, object owner, bool calFlag, byte[] binaryFormula,
            int pos, int endPos, int row, int column, WorksheetCollection sheets, int sheetIndex)
        {
            RangeReference[] rr = CreateFormulaNodeReferences(ownerType, owner, calFlag, binaryFormula, pos, endPos, row, column, sheets, sheetIndex);
            if (rr == null)
            {
                return null;
            }
            return FormulaRangeHelper.CreateRange(sheets, rr[0], sheetIndex);
        }
        /// <summary>
        /// References that cannot be mapped to a sheet are dropped; the method returns null, never
        /// an empty array, when none remain.
        /// </summary>
        internal static Range[] CreateRanges(FormulaOwnerType ownerType, object owner, bool calFlag, byte[] binaryFormula,
            int pos, int endPos, int row, int column, WorksheetCollection sheets, int sheetIndex)
        {
            RangeReference[] rr = CreateFormulaNodeReferences(ownerType, owner, calFlag, binaryFormula, pos, endPos, row, column, sheets, sheetIndex);
            if (rr == null || rr.Length == 0)
            {
                return null;
            }
            List<Range> list = new List<Range>(rr.Length);
            for (int i = 0; i < rr.Length; i++)
            {
                Range rg = FormulaRangeHelper.CreateRange(sheets, rr[i], sheetIndex);
                if (rg != null)
                {
                    list.Add(rg);
                }
            }
            if (list.Count > 0)
            {
                Range[] rgs = new Range[list.Count];
                for (int i = 0; i < rgs.Length; i++)
                {
                    rgs[i] = list[i];
                }
                return rgs;
            }
            return null;
        }
        /// <summary>
        /// A reference with an external sheet must point at this workbook's internal supbook and
        /// span exactly one sheet, which then overrides sheetIndex. FirstSheet 2 with LastSheet 4
        /// gives null. Without an external sheet the caller's sheetIndex is used as given, not
        /// clamped as in CreateFormulaCalcRelInfo.
        /// </summary>
        internal static Range CreateRange(WorksheetCollection sheets, RangeReference rr, int sheetIndex)
        {
            if (rr.ExternalSheet != null)
            {
                if (rr.ExternalSheet.SupbookIndex != sheets.InternalSupbook)
                {
                    return null;
                }
                else
                {
                    sheetIndex = rr.ExternalSheet.FirstSheet;
                    if (sheetIndex != rr.ExternalSheet.LastSheet)
                    {
                        return null;
                    }
                }
            }
            // An out-of-range index yields null here rather than falling back to sheet 0.
            if (sheetIndex < 0 || sheetIndex >= sheets.Count)
            {
                return null;
            }
            // The range starts at the reference's top-left cell and spans its Height rows and
            // Width columns.
            return sheets[sheetIndex].Cells.CreateRange(rr.StartRow, rr.StartColumn, rr.Height, rr.Width);
        }
        /// <summary>
        /// Unlike CreateFormulaNodeReferences, this evaluates the expression with
        /// CalculateRecursively, so a reference produced by evaluation is captured, not only a
        /// literal one. Any non-reference result gives null.
        /// </summary>
        internal static object ToRange(Worksheet sheet, FormulaOwnerType ownerType, object owner,
            byte[] formula, int pos, int endPos, int row, int column, bool convert)
        {
            CalculationOptions options = new CalculationOptions();
            options.InnerRecursive = false;
            options.InnerIgnoreError = true;
            FormulaCalcRelInfo rinfo = new FormulaCalcRelInfo(sheet, FormulaProcessType.CalcSingle, options);
            rinfo.BaseRow = row;
            rinfo.BaseColumn = (short)column;
            rinfo.SetOwner(ownerType, owner);
            IFormulaCalcNode node = FormulaTokenBinToValue.Convert(rinfo, formula, pos, endPos);
            if (node == null)
            {
                rinfo.Dispose();
                return null;
            }
            node = FormulaNodeValueUtil.CalculateRecursively(node, rinfo);
            object result = null;
            if (node.IsReferenceNode)
            {
                RangeReference rr = ((FormulaCalcNodeReference)node).RangeReference;
                // When convert is false or the reference is null, the RangeReference itself,
                // possibly null, is returned.
                if (convert && rr != null)
                {
                    result = rr.ToRange(rinfo);
                }
                else
                {
                    result = rr;
                }
            }
            rinfo.Dispose();
            return result;
        }
        /// <summary>
        /// Works the other way from the parsers above: it encodes the cell area ca on sheetIndex as
        /// formula bytes, in the token format chosen by Is2007Process.
        /// </summary>
        internal static byte[] SetRange(WorksheetCollection sheets, int sheetIndex, CellArea ca)
        {
            if (sheets.Workbook.Is2007Process)
            {
                return XlsxFormulaRangeHelper.SetRange(sheets, sheetIndex, ca);
            }
            else
            {
                return XlsFormulaRangeHelper.SetRange(sheets, sheetIndex, ca);
            }
        }
    }
}
