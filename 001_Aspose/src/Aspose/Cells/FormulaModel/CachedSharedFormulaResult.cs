/*
 * Keeps one calculation node for a shared formula range and reuses it for each cell, shifting its
 * references from the stored base cell to the cell being calculated. When visits are allowed and
 * the cell is not the base, Calculate first has a visitor walk the area in a direction set by
 * where the base lies. It then shifts the node, calculates an idle cell, and optionally writes a
 * trace. While mInUsing is set, Shift clones the node before moving it. Discharge clears the flag
 * so the next Shift reuses the node in place. A stack overflow turns off the visit direction that
 * caused it.
 */
using System.Text;
using Aspose.Cells.CellsSs;
using Aspose.Cells.FormulaModel.CalcInflucence;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Cache calculation result of Shared formula range
    /// </summary>
    internal class CachedSharedFormulaResult : CachedAreaFormulaResult
    {
        internal IFormulaCalcNode Result;

        /// <summary>
        /// The base cell of shared formula appied in the range
        /// </summary>
        internal int RowIndex;

        /// <summary>
        /// The base cell of shared formula appied in the range
        /// </summary>
        internal int ColumnIndex;

        /// <summary>
        /// mForward and mBackward allow visits for cells after or before the base, mInUsing tells
        /// Shift whether to clone, and mVisitable blocks a new visit while one is running.
        /// </summary>
        bool mForward = true;
        bool mBackward = true;
        bool mInUsing = true;
        bool mVisitable = true;

        /// <summary>
        /// Without chain building, result.Cache(true) is called before the node is stored. The base
        /// cell comes from relInfo, and later shifts are measured from it.
        /// </summary>
        internal CachedSharedFormulaResult(FormulaCalcRelInfo relInfo, CellArea range, IFormulaCalcNode result) : base(range)
        {
            if (!relInfo.Cache.BuildChain)
            {
                result.Cache(true);
            }

            Result = result;
            RowIndex = relInfo.BaseRow;
            ColumnIndex = relInfo.BaseColumn;

        }

        /// <summary>
        /// Builds a result for a new range from an existing one. The existing node is deep-cloned,
        /// its shift flags are cleared, and its references are shifted from the existing base cell
        /// to relInfo's base. mVisitable is copied, while the direction flags start as true.
        /// </summary>
        internal CachedSharedFormulaResult(FormulaCalcRelInfo relInfo, CellArea range,
            CachedSharedFormulaResult existing) : base(range)
        {
            Result = existing.Result.DeepClone(0x3F000000);
            (new ShiftFlagReset()).Process(Result);
            Result.Shift(relInfo, existing.RowIndex, existing.ColumnIndex, false);
            mVisitable = existing.mVisitable;
            RowIndex = relInfo.BaseRow;
            ColumnIndex = relInfo.BaseColumn;
        }

        /// <summary>
        /// Shift flags on reference nodes are reset before Result.Shift, so each reference moves
        /// from the stored base cell to relInfo's base. That base then becomes the stored one.
        /// </summary>
        internal void Shift(FormulaCalcRelInfo relInfo)
        {
            if (mInUsing)
            {
                Result = Result.DeepClone(0x7F000000);
            }
            else
            {
                mInUsing = true;
            }

            (new ShiftFlagReset()).Process(Result);
            Result.Shift(relInfo, RowIndex, ColumnIndex, false);
            RowIndex = relInfo.BaseRow;
            ColumnIndex = relInfo.BaseColumn;
        }

        internal override void Discharge()
        {
            mInUsing = false;
            Result.Discharge();
        }

        /// <summary>
        /// Clears the shift flag on each reference node without descending into it, and recurses
        /// into the children of all other nodes.
        /// </summary>
        class ShiftFlagReset : AbstractFormulaCalcNodeHandler
        {
            public override bool Process(IFormulaCalcNode node)
            {
                if (node.IsReferenceNode)
                {
                    ((FormulaCalcNodeReference)node).ClearShiftFlag();
                    return false;
                }

                node.ProcessChildren(this);
                return false;
            }
        }

        internal void Calculate(FormulaCell fc, FormulaCalcRelInfo relInfo)
        {
            // Forward means the base cell comes before the current cell in row-major order.
            // Example: base (5,2) with cell (5,3) is forward, and base (6,0) with cell (5,3) is
            // backward.
            bool isForward =
                (RowIndex < fc.CellRow || (RowIndex == fc.CellRow && ColumnIndex < fc.CellColumn));
            if (mInUsing && mVisitable && !(RowIndex == fc.CellRow && ColumnIndex == fc.CellColumn) &&
                (isForward ? mForward : mBackward))
            {
                CellVisitorSharedFormula cellVisitor = new CellVisitorSharedFormula(new FormulaCalcRelInfo(relInfo),
                    this);
                //  After visiting all cells with referencing results out of area wrapper, this area should not be downward referenced 
                mVisitable = false;
                // The area visit stack position is set to the current cell stack size and restored
                // in finally. The stack stop is saved so a failure can unwind through BackToStack.
                int cellStackVisitPos = relInfo.Cache.AreaFormulaVisitStackPos;
                relInfo.Cache.AreaFormulaVisitStackPos = relInfo.Cache.CellStackSize;
                int store = relInfo.Cache.StackNextStop;
                try
                {
                    // Base row above the cell: the visit starts at Area.EndRow with true. Same
                    // row: only that row is visited, from EndColumn with true when the base is to
                    // the left, else from StartColumn with false. Base row below: the visit starts
                    // at Area.StartRow with false. When base and cell share a column, only that
                    // column is visited.
                    if (RowIndex < fc.CellRow)
                    {
                        if (ColumnIndex == fc.CellColumn)
                        {
                            CellArea visitCa = CellArea.CreateCellArea(Area);
                            visitCa.StartColumn = ColumnIndex;
                            visitCa.EndColumn = ColumnIndex;
                            relInfo.Cells.VisitCellByRow(visitCa, Area.EndRow, ColumnIndex, cellVisitor, true, true);
                        }
                        else
                        {
                            relInfo.Cells.VisitCellByRow(Area, Area.EndRow, Area.EndColumn, cellVisitor, true, true);
                        }
                    }
                    else if (RowIndex == fc.CellRow)
                    {
                        CellArea visitCa = CellArea.CreateCellArea(Area);
                        visitCa.StartRow = RowIndex;
                        visitCa.EndRow = RowIndex;
                        if (ColumnIndex < fc.CellColumn)
                        {
                            relInfo.Cells.VisitCellByRow(visitCa, RowIndex, Area.EndColumn, cellVisitor, true, true);
                        }
                        else
                        {
                            relInfo.Cells.VisitCellByRow(visitCa, RowIndex, Area.StartColumn, cellVisitor, false, true);
                        }
                    }
                    else
                    {
                        if (ColumnIndex == fc.CellColumn)
                        {
                            CellArea visitCa = CellArea.CreateCellArea(Area);
                            visitCa.StartColumn = ColumnIndex;
                            visitCa.EndColumn = ColumnIndex;
                            relInfo.Cells.VisitCellByRow(visitCa, Area.StartRow, ColumnIndex, cellVisitor, false, true);
                        }
                        else
                        {
                            relInfo.Cells.VisitCellByRow(Area, Area.StartRow, Area.StartColumn, cellVisitor, false,
                                true);
                        }
                    }

                    //  By here, the downward kernel cells with reference results cells out of area wrapper are all linked
                    mVisitable = true;
                }
                catch (CalculationStackOverflowException)
                {
                    // A stack overflow disables the direction that failed for good, and mVisitable
                    // then follows the other direction's flag. Every failure unwinds the cell
                    // stack to the visit position without rethrowing.
                    if (isForward)
                    {
                        mForward = false;
                        mVisitable = mBackward;
                    }
                    else
                    {
                        mBackward = false;
                        mVisitable = mForward;
                    }

                    relInfo.Cache.BackToStack(relInfo.Cache.AreaFormulaVisitStackPos, store);
                }
                catch
                {
                    relInfo.Cache.BackToStack(relInfo.Cache.AreaFormulaVisitStackPos, store);
                }
                finally
                {
                    // Discharge runs after every visit, so the next Shift moves the node without
                    // cloning it.
                    Discharge();
                    relInfo.Cache.AreaFormulaVisitStackPos = cellStackVisitPos;
                }
            }

            // Only an idle cell is calculated here, with RangeFormulaArea set to the area before
            // the node is shifted.
            if (fc.CalculationFlag == CalculationFlagValue.Idle)
            {
                relInfo.RangeFormulaArea = Area;
                Shift(relInfo);
                StringBuilder trace = null;
                try
                {
                    // With tracing on, variable cells get just a finish line. With a TraceBase,
                    // the cell traces against it. Otherwise the raw type and value read before
                    // CalcAndSet are passed for the trace. A circular cell writes a circular note
                    // instead of a result trace.
                    if (relInfo.Cache.CalcOptions.DebugOptions.InTrace)
                    {
                        trace = relInfo.BuildCalcTraceHeader(fc);
                        trace.Append("(In SharedFormula)");
                        if (relInfo.Cache.HasVariableCells)
                        {
                            fc.CalcAndSet(Result, relInfo);
                            relInfo.Debug(trace.Append("Finished(In TableFormula)").ToString());
                        }
                        else if (relInfo.Cache.CalcOptions.DebugOptions.TraceBase != null)
                        {
                            fc.CalcAndSet(Result, relInfo);
                            if (fc.InCircular)
                            {
                                if (relInfo.Cache.InCircular)
                                {
                                    trace.Append(
                                        "In circular(being calculated and maybe be calculated again and again later)");
                                }
                                else
                                {
                                    trace.Append("In circular(Should be calculated later)");
                                }

                                relInfo.Debug(trace.ToString());
                            }
                            else
                            {
                                fc.TraceToBase(relInfo, trace);
                            }
                        }
                        else
                        {
                            RawCellValueType raw = fc.RawType;
                            object cacheValue = fc.Value;
                            fc.CalcAndSet(Result, relInfo);
                            if (fc.InCircular)
                            {
                                if (relInfo.Cache.InCircular)
                                {
                                    trace.Append(
                                        "In circular(being calculated and maybe be calculated again and again later)");
                                }
                                else
                                {
                                    trace.Append("In circular(Should be calculated later)");
                                }

                                relInfo.Debug(trace.ToString());
                            }
                            else
                            {
                                fc.TraceCalculatedResult(relInfo, raw, cacheValue, trace);
                            }
                        }

                        // trace is nulled on success, so finally writes the exception marker only
                        // when calculation threw.
                        trace = null;
                    }
                    else
                    {
                        fc.CalcAndSet(Result, relInfo);
                    }
                }
                finally
                {
                    if (trace != null)
                    {
                        relInfo.Debug(trace.Append("DenotationExceptionThrow").ToString());
                    }

                    Discharge();
                }

                // Remainder drops by one for each cell calculated here.
                --Remainder;
            }
        }
    }
}
