/*
 * Tests tree nodes as a matcher, reporting a match only for the formula cell at the tracker's
 * target row and column. Other formula cells whose first token reads as a range that resolves back
 * to this tracker are evaluated with the tracker set on its area, then reported as not matching.
 * Most non-matching paths decrement tracker.cellCount. Three counters limit how many evaluation
 * aborts are tolerated, and the tracker is reset after every evaluation attempt.
 */
using System.Runtime.CompilerServices;
using System;
using System.Text;
namespace Aspose.Cells
{
    internal sealed class SplitVisitor : IMatcher
    {
        private readonly EvalContext3 context;
        private readonly FormulaTokenReader tokenReader;
        private readonly CellRangeTracker tracker;
        private readonly int targetRow;
        private readonly int targetColumn;
        /// <summary>
        /// These counters drive the abort limit. consecutiveFailures is cleared on each success,
        /// while attempts and totalFailures only grow for the life of the visitor.
        /// </summary>
        private int consecutiveFailures;
        private int attempts;
        private int totalFailures;
        internal SplitVisitor(EvalContext3 context, CellRangeTracker tracker)
        {
            this.context = context;
            tokenReader = context.alxc();
            this.tracker = tracker;
            targetRow = tracker.befw;
            targetColumn = tracker.befx;
        }
        internal void ReleaseSession()
        {
            tracker.Reset();
        }
        public bool Matches(TreeNode node, int index)
        {
            FormulaCell cell;
            EvalContext3 ctx = context;
            ctx.alwv.abai(10);
            CellRangeTracker rangeTracker = tracker;
            if (node.GetColumn(index) != ValueKind5.Formula)
            {
                rangeTracker.cellCount--;
                return false;
            }
            cell = (FormulaCell)node.GetItem(index);
            // Cells with avdi() equal to 2 are skipped; the no-token branch below passes that same
            // value 2 to avde.
            if (cell.avdj() || cell.avdi() == 2)
            {
                rangeTracker.cellCount--;
                return false;
            }
            // The target cell is returned as a match without being evaluated or counted down.
            if (cell.avdb == targetRow && cell.avdc == targetColumn)
            {
                return true;
            }
            tokenReader.WriteBytes(cell.avcy, 0, -1);
            if (!tokenReader.HasMoreTokens())
            {
                rangeTracker.cellCount--;
                cell.avde((byte)2);
                return false;
            }
            if (tokenReader.PeekToken() != 1)
            {
                rangeTracker.cellCount--;
                return false;
            }
            CellRange range = tokenReader.ReadRange();
            // This is a reference comparison: the object found from the range's two coordinates
            // must be this exact tracker.
            if (!ReferenceEquals(ctx.alwv.abai((object)Aspose.Cells.Cell.cbjy(ctx.alwt, range.wtb(), range.wtc())), rangeTracker))
            {
                rangeTracker.cellCount--;
                return false;
            }
            if (cell.avdi() != 0)
            {
                return false;
            }
            ctx.adry(cell);
            ctx.alwr = rangeTracker.Area;
            rangeTracker.AdvanceTo(ctx);
            Exception failure = null;
            StringBuilder log = null;
            try
            {
                attempts++;
                // When bjrx() is true, a log line is written before evaluation and again after it,
                // and each branch uses a different avde overload.
                if (ctx.alwv.aazm.cbjm.bjrx())
                {
                    log = ctx.alxd(cell);
                    log.Append(StringTable.xjd(-301451265));
                    ctx.alww(log.ToString());
                    if (ctx.alwv.aazg)
                    {
                        cell.avds(rangeTracker.builder, ctx);
                        log.Append(StringTable.xjd(-301451298));
                        cell.avde(log);
                        ctx.alww(log.ToString());
                    }
                    else if (ctx.alwv.aazm.cbjm.bjrq != null)
                    {
                        cell.avds(rangeTracker.builder, ctx);
                        cell.avde(ctx, log);
                    }
                    else
                    {
                        cell.avds(rangeTracker.builder, ctx);
                        cell.avde(ctx, cell.avcz, cell.avda, log);
                    }
                    log = null;
                }
                else
                {
                    cell.avds(rangeTracker.builder, ctx);
                }
                consecutiveFailures = 0;
            }
            catch (AbortException ex)
            {
                cell.avde((byte)0);
                // Rethrows after more than three aborts in a row, or when more than four earlier
                // aborts are over a quarter of attempts. For example, with 20 attempts and
                // totalFailures of 5, 5<<2 gives 20, which is not above 20, so the abort is
                // tolerated. With totalFailures of 6, the result is 24 and the abort is rethrown.
                if (consecutiveFailures > 3 || totalFailures > 4 && totalFailures << 2 > attempts)
                {
                    if (log != null)
                    {
                        ctx.alww(log.Append(StringTable.xjd(-301449774)).ToString());
                    }
                    // The exception is kept and thrown after the try statement, once the finally
                    // block has reset the tracker.
                    failure = ex;
                }
                else
                {
                    if (log != null)
                    {
                        ctx.alww(log.Append(StringTable.xjd(-301451466)).ToString());
                    }
                    // A tolerated abort counts toward both limits, and the cell still reaches the
                    // final decrement and returns false.
                    consecutiveFailures++;
                    totalFailures++;
                }
            }
            finally
            {
                rangeTracker.Reset();
            }
            if (failure != null)
            {
                throw failure;
            }
            rangeTracker.cellCount--;
            return false;
        }
    }
}
