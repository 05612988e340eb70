/*
 * Builds the node that results from taking one, two, a set, a contiguous range or a leading count
 * of operands out of an operand list. Each Create method first works out which operands remain. It
 * then folds their names and the matching entries of the inherited acen array onto target through
 * one of three Combine overloads, picked by how many remain. Last, it wraps that value with the
 * removed name or names in a node type chosen by useFlagged. operands and acen are parallel, so
 * entry i of acen belongs to the name behind operands[i]. CreateSingle and CreatePair may shift
 * acen in place, and may also shift operands when copyOperands is false, so afterwards those
 * arrays no longer keep their original order.
 */
namespace Aspose.Cells
{
    internal sealed class ArrayElementRemover : ChainBuilder
    {
        /// <summary>
        /// Base value that every Combine overload binds the remaining operands onto; CreateCount
        /// also returns it unchanged when every operand is removed.
        /// </summary>
        private readonly FormulaValue2 target;

        /// <summary>
        /// Parallel to acen. Every entry read here is cast to NameReferenceExpression, so an
        /// operand of any other kind throws InvalidCastException.
        /// </summary>
        private readonly FormulaValue2[] operands;

        /// <summary>
        /// When true, middle removals in CreateSingle and CreatePair build a fresh remainder array.
        /// When false they shift entries inside operands itself, which changes the array the
        /// constructor received.
        /// </summary>
        private readonly bool copyOperands;

        /// <summary>
        /// Selects which node family each Create method returns, for example isl rather than
        /// ContextSnapshot for a single removal.
        /// </summary>
        private readonly bool useFlagged;

        public ArrayElementRemover(EvalContext3 context, FormulaValue2 targetValue, FormulaValue2[] operandValues, int count, bool copy, bool flagged)
            : base(context, count)
        {
            target = targetValue;
            operands = operandValues;
            copyOperands = copy;
            useFlagged = flagged;
        }

        protected override ValueKind6 CreateHeader()
        {
            return ValueKind6.Function;
        }

        protected override ValueKind4 CreateFooter()
        {
            return ValueKind4.Function;
        }

        /// <summary>
        /// Small lists need no arrays. With two entries the other one is bound alone, and with
        /// three the other two are bound in cyclic order after index, so index 0 keeps 1 then 2,
        /// and index 1 keeps 2 then 0.
        /// </summary>
        protected override ArgumentEvaluator CreateSingle(int index)
        {
            NameRecord2 name = ((NameReferenceExpression)operands[index]).GetNameInfo();
            FormulaValue2[] remaining;
            FormulaValue2 combined;
            if (acen.Length == 2)
            {
                combined = Combine(((NameReferenceExpression)operands[1 - index]).GetNameInfo(), acen[1 - index]);
            }
            else if (acen.Length == 3)
            {
                int first = (index + 1) % 3;
                int second = (index + 2) % 3;
                combined = Combine(((NameReferenceExpression)operands[first]).GetNameInfo(), ((NameReferenceExpression)operands[second]).GetNameInfo(), acen[first], acen[second]);
            }
            else if (index == 0)
            {
                // Removing the first entry leaves a contiguous tail starting at 1, so the existing
                // arrays are used as a range without copying.
                combined = Combine(operands, acen, 1, acen.Length - 1);
            }
            else if (index == acen.Length - 1)
            {
                combined = Combine(operands, acen, 0, acen.Length - 1);
            }
            else
            {
                // Closes the gap by shifting acen left in place. With five entries and index 2,
                // the entries at 3 and 4 move to 2 and 3, so the first Length - 1 slots hold the
                // remainder and the last slot keeps a stale copy.
                System.Array.Copy(acen, index + 1, acen, index, acen.Length - index - 1);
                if (copyOperands)
                {
                    remaining = new FormulaValue2[acen.Length - 1];
                    System.Array.Copy(operands, 0, remaining, 0, index);
                    System.Array.Copy(operands, index + 1, remaining, index, remaining.Length - index);
                }
                else
                {
                    remaining = operands;
                    System.Array.Copy(remaining, index + 1, remaining, index, remaining.Length - index - 1);
                }
                combined = Combine(remaining, acen, 0, acen.Length - 1);
            }
            if (useFlagged)
            {
                return new isl(acel, combined, name);
            }
            return new ContextSnapshot(acel, combined, name);
        }

        /// <summary>
        /// The removed names are read before the index swap below, so they keep the caller's order
        /// while the array work assumes first &lt; second.
        /// </summary>
        protected override ICursorSet CreatePair(int first, int second)
        {
            NameRecord2 firstName = ((NameReferenceExpression)operands[first]).GetNameInfo();
            NameRecord2 secondName = ((NameReferenceExpression)operands[second]).GetNameInfo();
            FormulaValue2 combined;
            if (acen.Length == 3)
            {
                // With three entries the indices 0, 1 and 2 sum to 3, so the one left over is 3
                // minus the removed pair; removing 0 and 2 keeps 1.
                int other = 3 - first - second;
                combined = Combine(((NameReferenceExpression)operands[other]).GetNameInfo(), acen[other]);
            }
            else if (acen.Length == 4)
            {
                int keepFirst;
                int keepSecond;
                // With four entries the indices sum to 6. If one removed index is 0, the kept pair
                // is the other two in wrap-around order, so removing 0 and 2 gives keepFirst 3 and
                // keepSecond 1. If neither is 0, index 0 is kept together with 6 minus the removed
                // pair, so removing 1 and 3 keeps 0 and 2.
                if (first == 0)
                {
                    keepFirst = (second % 3) + 1;
                    keepSecond = ((second + 1) % 3) + 1;
                }
                else if (second == 0)
                {
                    keepFirst = (first % 3) + 1;
                    keepSecond = ((first + 1) % 3) + 1;
                }
                else
                {
                    keepFirst = 0;
                    keepSecond = 6 - first - second;
                }
                combined = Combine(((NameReferenceExpression)operands[keepFirst]).GetNameInfo(), ((NameReferenceExpression)operands[keepSecond]).GetNameInfo(), acen[keepFirst], acen[keepSecond]);
            }
            else
            {
                if (first > second)
                {
                    int swap = first;
                    first = second;
                    second = swap;
                }
                FormulaValue2[] remaining;
                if (first == 0)
                {
                    if (second == 1)
                    {
                        combined = Combine(operands, acen, 2, acen.Length - 2);
                    }
                    else if (second == acen.Length - 1)
                    {
                        combined = Combine(operands, acen, 1, acen.Length - 2);
                    }
                    else
                    {
                        // Shifts the acen entries after second left by one, so slots 1 to Length -
                        // 2 hold the remainder that the Combine call below reads.
                        System.Array.Copy(acen, second + 1, acen, second, acen.Length - second - 1);
                        if (copyOperands)
                        {
                            remaining = new FormulaValue2[acen.Length - 1];
                            System.Array.Copy(operands, 1, remaining, 1, second - 1);
                            System.Array.Copy(operands, second + 1, remaining, second, remaining.Length - second);
                        }
                        else
                        {
                            remaining = operands;
                            System.Array.Copy(remaining, second + 1, remaining, second, remaining.Length - second - 1);
                        }
                        combined = Combine(remaining, acen, 1, acen.Length - 2);
                    }
                }
                else if (second == acen.Length - 1)
                {
                    if (first == second - 1)
                    {
                        combined = Combine(operands, acen, 0, second - 1);
                    }
                    else
                    {
                        // Only the entries between the two removed indices move left. The last
                        // slot, second, falls outside the range of second - 1 entries that is read
                        // from 0.
                        System.Array.Copy(acen, first + 1, acen, first, second - first - 1);
                        if (copyOperands)
                        {
                            remaining = new FormulaValue2[acen.Length - 2];
                            System.Array.Copy(operands, 0, remaining, 0, first);
                            System.Array.Copy(operands, first + 1, remaining, first, remaining.Length - first);
                        }
                        else
                        {
                            remaining = operands;
                            System.Array.Copy(remaining, first + 1, remaining, first, remaining.Length - first - 2);
                        }
                        combined = Combine(remaining, acen, 0, second - 1);
                    }
                }
                else
                {
                    // Two shifts close both gaps. With six entries, removing 1 and 3 moves
                    // originals 2 and 3 to slots 1 and 2, then 4 and 5 to slots 2 and 3, leaving
                    // 0, 2, 4, 5 in the first four slots.
                    System.Array.Copy(acen, first + 1, acen, first, second - first);
                    System.Array.Copy(acen, second + 1, acen, second - 1, acen.Length - second - 1);
                    if (copyOperands)
                    {
                        remaining = new FormulaValue2[acen.Length - 2];
                        System.Array.Copy(operands, 0, remaining, 0, first);
                        System.Array.Copy(operands, first + 1, remaining, first, second - first);
                        System.Array.Copy(operands, second + 1, remaining, second - 1, acen.Length - second - 1);
                    }
                    else
                    {
                        remaining = operands;
                        System.Array.Copy(remaining, first + 1, remaining, first, second - first);
                        System.Array.Copy(remaining, second + 1, remaining, second - 1, acen.Length - second - 1);
                    }
                    combined = Combine(remaining, acen, 0, acen.Length - 2);
                }
            }
            if (useFlagged)
            {
                return new DualSlotNode(acel, combined, firstName, secondName);
            }
            return new BranchMatcher(acel, combined, firstName, secondName);
        }

        /// <summary>
        /// The run logic expects indices in ascending order with no duplicates. Kept stretches are
        /// copied into new arrays, so acen and operands stay untouched. With six entries and
        /// indices {1, 4}: run [0] is copied and operands[1] recorded as removed; run [2, 3] is
        /// copied and operands[4] recorded; the tail [5] is copied after the loop, giving four kept
        /// entries.
        /// </summary>
        protected override IScalable2 CreateGroup(int[] indices)
        {
            FormulaValue2[] remainingOperands = new FormulaValue2[acen.Length - indices.Length];
            FormulaValue2[] remainingValues = new FormulaValue2[remainingOperands.Length];
            FormulaValue2[] removed = new FormulaValue2[indices.Length];
            int position = 0;
            int removedCount = 0;
            int next = 0;
            for (int k = 0; k < indices.Length; k++)
            {
                // run starts as the next removed index and is reduced to the length of the kept
                // stretch before it, with next marking where that stretch begins.
                int run = indices[k];
                if (run > next)
                {
                    run -= next;
                    System.Array.Copy(acen, next, remainingValues, position, run);
                    System.Array.Copy(operands, next, remainingOperands, position, run);
                    position += run;
                    next += run;
                }
                removed[removedCount++] = operands[indices[k]];
                next++;
            }
            if (next < acen.Length)
            {
                System.Array.Copy(acen, next, remainingValues, position, acen.Length - next);
                System.Array.Copy(operands, next, remainingOperands, position, acen.Length - next);
            }
            FormulaValue2 combined = Combine(remainingOperands, remainingValues, 0, remainingValues.Length);
            if (useFlagged)
            {
                return new FlaggedCollection(acel, combined, removed, 0, removed.Length);
            }
            return new CellRangeOperand(acel, combined, removed, 0);
        }

        /// <summary>
        /// Removes count contiguous operands from start. At either end the arrays serve directly as
        /// a head or tail range. When exactly two entries remain around a middle block, they are
        /// the first and last. Otherwise head and tail are copied into new arrays, leaving acen and
        /// operands unchanged.
        /// </summary>
        protected override IScalable2 CreateRange(int start, int count)
        {
            FormulaValue2 combined;
            if (start == 0)
            {
                combined = Combine(operands, acen, count, acen.Length - count);
            }
            else if (start + count == acen.Length)
            {
                combined = Combine(operands, acen, 0, start);
            }
            else if (acen.Length - count == 2)
            {
                combined = Combine(((NameReferenceExpression)operands[0]).GetNameInfo(), ((NameReferenceExpression)operands[acen.Length - 1]).GetNameInfo(), acen[0], acen[acen.Length - 1]);
            }
            else
            {
                FormulaValue2[] remainingOperands = new FormulaValue2[acen.Length - count];
                FormulaValue2[] remainingValues = new FormulaValue2[remainingOperands.Length];
                System.Array.Copy(operands, 0, remainingOperands, 0, start);
                System.Array.Copy(acen, 0, remainingValues, 0, start);
                System.Array.Copy(operands, start + count, remainingOperands, start, remainingOperands.Length - start);
                System.Array.Copy(acen, start + count, remainingValues, start, remainingOperands.Length - start);
                combined = Combine(remainingOperands, remainingValues, 0, remainingOperands.Length);
            }
            if (useFlagged)
            {
                return new FlaggedCollection(acel, combined, operands, start, count);
            }
            return new CellRangeOperand(acel, combined, operands, start);
        }

        /// <summary>
        /// Removes the first count operands. When count reaches acen.Length nothing is left to
        /// bind, so the node wraps target itself.
        /// </summary>
        protected override IScalable2 CreateCount(int count)
        {
            FormulaValue2 combined;
            if (count < acen.Length)
            {
                combined = Combine(operands, acen, count, acen.Length - count);
            }
            else
            {
                combined = target;
            }
            if (useFlagged)
            {
                return new FlaggedCollection(acel, combined, operands, 0, count);
            }
            return new CellRangeOperand(acel, combined, operands, 0);
        }

        private FormulaValue2 Combine(NameRecord2 name, FormulaValue2 value)
        {
            return new isl(acel, target, name).bpsj(value);
        }

        private FormulaValue2 Combine(NameRecord2 firstName, NameRecord2 secondName, FormulaValue2 firstValue, FormulaValue2 secondValue)
        {
            return new DualSlotNode(acel, target, firstName, secondName).BindEndpoints(firstValue, secondValue);
        }

        /// <summary>
        /// Dispatches on how many values remain. One goes through isl.bpsj, two through
        /// DualSlotNode.BindEndpoints, and any other count, zero included, through
        /// FlaggedCollection.ResolveTarget. names and values are read from the same start offset,
        /// so both must be aligned.
        /// </summary>
        private FormulaValue2 Combine(FormulaValue2[] names, FormulaValue2[] values, int start, int count)
        {
            if (count == 1)
            {
                return new isl(acel, target, ((NameReferenceExpression)names[start]).GetNameInfo()).bpsj(values[start]);
            }
            if (count == 2)
            {
                return new DualSlotNode(acel, target, ((NameReferenceExpression)names[start]).GetNameInfo(), ((NameReferenceExpression)names[start + 1]).GetNameInfo()).BindEndpoints(values[start], values[start + 1]);
            }
            return new FlaggedCollection(acel, target, names, values, start, count).ResolveTarget();
        }
    }
}
