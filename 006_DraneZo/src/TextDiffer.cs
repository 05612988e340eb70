/*
 * Computes a character-level diff of two strings as Equal, Insert and Delete operations, then
 * orders the list with a DiffOperationSorter built from the options' EditOperationsOrder.
 * ComputeDiff handles empty and identical inputs, strips the common prefix and suffix, and passes
 * the middle to Bisect, which runs the Myers middle-snake search from both ends at once. When the
 * two searches overlap, Split diffs each side by calling ComputeDiff again. The search vectors and
 * bounds are instance fields reset by every Bisect, so one instance runs only one diff at a time.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DraneZo.Comparison;

internal sealed class TextDiffer
{
    private readonly DraneZo.Comparison.ComparisonOptions options;

    private int lengthA;

    private int lengthB;

    /// <summary>
    /// Half the combined length, rounded up; it caps the depths searched and is the offset that
    /// maps diagonal k to vector index k + maxDepth.
    /// </summary>
    private int maxDepth;

    private int vectorLength;

    private int index;

    /// <summary>
    /// forward[i] holds the furthest x reached on diagonal i - maxDepth from the start of both
    /// strings, and reverse holds the same counted from their ends; -1 means not reached yet.
    /// </summary>
    private int[] forward;

    private int[] reverse;

    private int delta;

    private bool deltaIsOdd;

    private IDiffReporter sorter;

    /// <summary>
    /// Min and Max grow by 2 when a path leaves the grid, trimming diagonals from the low and high
    /// end of later sweeps.
    /// </summary>
    private TextDiffer.DiagonalBounds forwardBounds = new TextDiffer.DiagonalBounds();

    private TextDiffer.DiagonalBounds reverseBounds = new TextDiffer.DiagonalBounds();
    public TextDiffer(DraneZo.Comparison.ComparisonOptions comparisonOptions)
    {
        this.options = comparisonOptions;
        this.sorter = new DiffOperationSorter(comparisonOptions.EditOperationsOrder);
    }

    /// <summary>
    /// Example: "abc" and "abd" share the prefix "ab", and the middles "c" and "d" hit Bisect's
    /// one-character case, giving Equal "ab", Delete "c" and Insert "d" before sorting.
    /// </summary>
    public List<DraneZo.Comparison.DiffOperation> Diff(string first, string second)
    {
        List<DraneZo.Comparison.DiffOperation> operations = this.ComputeDiff(first, second);
        this.sorter.Sort(operations);
        return operations;
    }

    private List<DraneZo.Comparison.DiffOperation> ComputeDiff(string first, string second)
    {
        List<DraneZo.Comparison.DiffOperation> operations;
        // When one side is empty the result is a single Insert or Delete; two empty strings fall
        // through to TryGetEqual and give an empty list.
        if (first.Length == 0 && second.Length > 0)
        {
            operations = new List<DiffOperation>();
            operations.Add(new DraneZo.Comparison.DiffOperation(Operation.Insert, second));
            return operations;
        }

        if (first.Length > 0 && second.Length == 0)
        {
            operations = new List<DiffOperation>();
            operations.Add(new DraneZo.Comparison.DiffOperation(Operation.Delete, first));
            return operations;
        }

        if (this.TryGetEqual(first, second, out operations))
        {
            return operations;
        }

        string prefix = DiffStringHelper.CommonPrefix(first, second);
        string suffix = string.Empty;
        // The suffix search is skipped when the prefix spans a whole string, and it is given the
        // prefix length.
        if (prefix.Length != first.Length)
        {
            if (prefix.Length != second.Length)
            {
                suffix = DiffStringHelper.CommonSuffix(first, second, prefix.Length);
            }
        }

        if (prefix.Length != 0 || suffix.Length != 0)
        {
            // Both middles drop the same prefix and suffix lengths, e.g. "xaby" and "xcy" lose one
            // character at each end and become "ab" and "c".
            int trimmed = suffix.Length + prefix.Length;
            first = first.Substring(prefix.Length, first.Length - trimmed);
            second = second.Substring(prefix.Length, second.Length - trimmed);
        }

        operations = this.Bisect(first, second);
        if (prefix.Length != 0)
        {
            operations.Insert(0, new DraneZo.Comparison.DiffOperation(Operation.Equal, prefix));
        }

        if (suffix.Length != 0)
        {
            operations.Add(new DraneZo.Comparison.DiffOperation(Operation.Equal, suffix));
        }

        return operations;
    }

    private bool TryGetEqual(string first, string second, out List<DraneZo.Comparison.DiffOperation> operations)
    {
        if (first == second)
        {
            operations = new List<DiffOperation>();
            if (first.Length != 0)
            {
                operations.Add(new DraneZo.Comparison.DiffOperation(Operation.Equal, first));
            }

            return true;
        }

        operations = null;
        return false;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void FillNegative(int[] forwardVector, int[] reverseVector)
    {
        for (int i = 0; i < forwardVector.Length; i++)
        {
            forwardVector[i] = -1;
            reverseVector[i] = -1;
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void SetStart(int[] vector, int offset)
    {
        vector[offset + 1] = 0;
    }

    [MethodImpl(MethodImplOptions.AggressiveOptimization)]
    private List<DraneZo.Comparison.DiffOperation> Bisect(string first, string second)
    {
        if (first.Length == 0)
        {
            return new List<DiffOperation>()
            {
                new DiffOperation(Operation.Insert, second)
            };
        }

        if (second.Length == 0)
        {
            return new List<DiffOperation>()
            {
                new DiffOperation(Operation.Delete, first)
            };
        }

        // Two single characters that reach here differ, since equal ones were caught earlier, so
        // they become a Delete and an Insert without searching.
        if (first.Length == 1 && second.Length == 1)
        {
            return new List<DiffOperation>()
            {
                new DiffOperation(Operation.Delete, first),
                new DiffOperation(Operation.Insert, second)
            };
        }

        this.InitializeBisect(first, second);
        // Each depth extends the forward sweep and then the reverse sweep; the first overlap
        // returns a split, and if none appears within maxDepth the whole middle becomes a
        // replacement.
        for (int depth = 0; depth < this.maxDepth; depth++)
        {
            List<DiffOperation> forwardResult;
            if (this.StepForward(first, second, depth, out forwardResult))
            {
                return forwardResult;
            }

            List<DiffOperation> reverseResult;
            if (this.StepReverse(first, second, depth, out reverseResult))
            {
                return reverseResult;
            }
        }

        return this.CreateReplace(first, second);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void InitializeBisect(string first, string second)
    {
        this.lengthA = first.Length;
        this.lengthB = second.Length;
        // Example: lengths 3 and 4 give maxDepth 4, vectors of length 8 and delta -1, so the odd
        // delta makes the forward pass test for overlap.
        this.maxDepth = (this.lengthA + this.lengthB + 1) / 2;
        this.vectorLength = 2 * this.maxDepth;
        this.index = 0;
        this.forward = new int[this.vectorLength];
        this.reverse = new int[this.vectorLength];
        this.FillNegative(this.forward, this.reverse);
        // Diagonal 1 starts at x 0, so the first GetStartX call, on diagonal 0 at depth 0, reads a
        // valid start.
        this.SetStart(this.forward, this.maxDepth);
        this.SetStart(this.reverse, this.maxDepth);
        this.delta = this.lengthA - this.lengthB;
        this.deltaIsOdd = this.delta % 2 != 0;
        this.forwardBounds.Reset();
        this.reverseBounds.Reset();
    }

    private bool StepReverse(string first, string second, int depth, out List<DraneZo.Comparison.DiffOperation> result)
    {
        result = null;
        for (int k = -depth + this.reverseBounds.Min; k <= depth - this.reverseBounds.Max; k += 2)
        {
            this.index = k + this.maxDepth;
            int x = GetStartX(k, depth, this.reverse, this.index);
            int y = x - k;
            ExtendReverse(first, second, ref x, ref y);
            this.reverse[this.index] = x;
            if (!this.IsOutOfBounds(x, y, this.reverseBounds))
            {
                if (!this.deltaIsOdd)
                {
                    // shifted - k is the forward index of the diagonal that meets reverse diagonal
                    // k, because the two sweeps' diagonals are related through delta.
                    int shifted = this.maxDepth + this.delta;
                    // The range test keeps shifted - k inside the vector; the paths overlap when
                    // the forward x on that diagonal reaches lengthA minus the reverse x.
                    if (k <= shifted && k > shifted - this.vectorLength && this.forward[shifted - k] != -1 && this.forward[shifted - k] >= this.lengthA - this.reverse[this.index])
                    {
                        // The split point comes from the forward path: its x, and y = x + k -
                        // delta on the matching forward diagonal.
                        result = this.Split(first, this.forward[shifted - k], second, this.forward[shifted - k] + k - this.delta);
                        return true;
                    }
                }
            }
        }

        return false;
    }

    private bool StepForward(string first, string second, int depth, out List<DraneZo.Comparison.DiffOperation> result)
    {
        result = null;
        for (int k = -depth + this.forwardBounds.Min; k <= depth - this.forwardBounds.Max; k += 2)
        {
            this.index = k + this.maxDepth;
            int x = GetStartX(k, depth, this.forward, this.index);
            int y = x - k;
            ExtendForward(first, second, ref x, ref y);
            this.forward[this.index] = x;
            if (!this.IsOutOfBounds(x, y, this.forwardBounds))
            {
                // Overlap is tested here only for odd delta, and in StepReverse only for even
                // delta, so each depth tests it in just one pass.
                if (this.deltaIsOdd)
                {
                    int shifted = this.maxDepth + this.delta;
                    if (k <= shifted && k > shifted - this.vectorLength && this.reverse[shifted - k] != -1 && x >= this.lengthA - this.reverse[shifted - k])
                    {
                        result = this.Split(first, x, second, y);
                        return true;
                    }
                }
            }
        }

        return false;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private bool IsOutOfBounds(int x, int y, TextDiffer.DiagonalBounds bounds)
    {
        // Passing the end of first trims the highest diagonals from later sweeps, and passing the
        // end of second trims the lowest, because k = x - y.
        if (x > this.lengthA)
        {
            bounds.Max += 2;
            return true;
        }

        if (y > this.lengthB)
        {
            bounds.Min += 2;
            return true;
        }

        return false;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void ExtendReverse(string first, string second, ref int x, ref int y)
    {
        int firstLength = first.Length;
        int secondLength = second.Length;
        while (x < firstLength && y < secondLength && first[firstLength - x - 1] == second[secondLength - y - 1])
        {
            x++;
            y++;
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void ExtendForward(string first, string second, ref int x, ref int y)
    {
        int firstLength = first.Length;
        int secondLength = second.Length;
        while (x < firstLength && y < secondLength && first[x] == second[y])
        {
            x++;
            y++;
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static int GetStartX(int k, int depth, int[] vector, int offset)
    {
        int x;
        // Step from diagonal k + 1 with x unchanged (one more character of second) at the lowest
        // diagonal or when it got further; otherwise step from k - 1 with x + 1.
        if (k == -depth || (k != depth && vector[offset - 1] < vector[offset + 1]))
        {
            x = vector[offset + 1];
        }
        else
        {
            x = vector[offset - 1] + 1;
        }

        return x;
    }

    private List<DraneZo.Comparison.DiffOperation> Split(string first, int firstIndex, string second, int secondIndex)
    {
        // Both halves go back through ComputeDiff, which trims and bisects again, and the tail
        // operations are appended after the head ones in order.
        List<DraneZo.Comparison.DiffOperation> head = this.ComputeDiff(first.Substring(0, firstIndex), second.Substring(0, secondIndex));
        List<DraneZo.Comparison.DiffOperation> tail = this.ComputeDiff(first.Substring(firstIndex), second.Substring(secondIndex));
        head.AddRange(tail);
        return head;
    }

    private List<DraneZo.Comparison.DiffOperation> CreateReplace(string first, string second)
    {
        List<DraneZo.Comparison.DiffOperation> operations = new List<DraneZo.Comparison.DiffOperation>();
        operations.Add(new DraneZo.Comparison.DiffOperation(Operation.Delete, first));
        operations.Add(new DraneZo.Comparison.DiffOperation(Operation.Insert, second));
        return operations;
    }

    private sealed class DiagonalBounds
    {
        public int Min;

        public int Max;
        public void Reset()
        {
            this.Min = 0;
            this.Max = 0;
        }
    }
}
