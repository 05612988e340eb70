/*
 * Computes a character-level diff of two strings as a list of Equal, Insert and Delete operations,
 * then passes the list to a reporter built from the options' edit-order setting. Compute handles
 * empty and identical inputs directly, strips the common prefix and suffix, and bisects the middle
 * in the manner of Myers' algorithm. Bisect walks forward and reverse paths one edit distance at a
 * time, using diagonal vectors and bounds kept in fields. When the two paths meet, it splits both
 * strings there and recurses into Compute for each half. Because that state lives in fields,
 * concurrent Diff calls on one instance would share it.
 */
using System;
using System.Collections.Generic;

internal sealed class DiffEngine2
{
    private readonly DraneZo.Comparison.ComparisonOptions options;

    private int oldLength;
    private int newLength;
    /// <summary>
    /// Half the combined length rounded up, e.g. lengths 5 and 4 give (5+4+1)/2 = 5. Diagonal k is
    /// stored at index k + maxDistance.
    /// </summary>
    private int maxDistance;
    /// <summary>
    /// 2 * maxDistance slots, covering diagonals -maxDistance to maxDistance-1.
    /// </summary>
    private int vectorLength;
    /// <summary>
    /// Scratch index of the diagonal currently being extended, shared by both step methods.
    /// </summary>
    private int vectorIndex;
    /// <summary>
    /// Furthest x reached on each diagonal k (x - y = k) from the start of both strings; -1 means
    /// not reached yet.
    /// </summary>
    private int[] forwardVector;
    /// <summary>
    /// The same for paths walked back from the string ends, with x counted from the end of oldText.
    /// </summary>
    private int[] reverseVector;
    /// <summary>
    /// oldLength - newLength; reverse diagonal k lines up with forward diagonal delta - k.
    /// </summary>
    private int delta;
    /// <summary>
    /// With an odd delta, the paths are checked for overlap during forward steps; with an even
    /// delta, during reverse steps.
    /// </summary>
    private bool deltaIsOdd;
    private IDiffReporter reporter;

    /// <summary>
    /// Trim counters: each time a path runs past the right or bottom edge, the loops skip two more
    /// diagonals on that side.
    /// </summary>
    private DiagonalBounds forwardBounds = new DiagonalBounds();
    private DiagonalBounds reverseBounds = new DiagonalBounds();

    public DiffEngine2(DraneZo.Comparison.ComparisonOptions options) { this.options = options; reporter = new DiffOperationSorter(options.EditOperationsOrder); }

    /// <summary>
    /// The reporter receives the same list object that is returned.
    /// </summary>
    public System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> Diff(string oldText, string newText)
    {
        System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations = Compute(oldText, newText);
        reporter.Report(operations);
        return operations;
    }

    private System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> Compute(string oldText, string newText)
    {
        System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations;
        // Empty old text with non-empty new text becomes one Insert, and the opposite case one
        // Delete; two empty strings reach TryEqual and give an empty list.
        if (oldText.Length == 0 && newText.Length > 0)
        {
            operations = new System.Collections.Generic.List<DraneZo.Comparison.DiffOperation>();
            operations.Add(new DraneZo.Comparison.DiffOperation(DraneZo.Comparison.Operation.Insert, newText));
            return operations;
        }

        if (oldText.Length > 0 && newText.Length == 0)
        {
            operations = new System.Collections.Generic.List<DraneZo.Comparison.DiffOperation>();
            operations.Add(new DraneZo.Comparison.DiffOperation(DraneZo.Comparison.Operation.Delete, oldText));
            return operations;
        }

        if (TryEqual(oldText, newText, out operations))
        {
            return operations;
        }

        // The suffix is only searched when the prefix doesn't cover either whole string. E.g.
        // "abc" against "abcd": the prefix is "abc", no suffix is searched, and Bisect sees "" and
        // "d".
        string prefix = PageTextAssembler.CommonPrefix(oldText, newText);
        string suffix = string.Empty;
        if (prefix.Length != oldText.Length)
        {
            if (prefix.Length != newText.Length)
            {
                suffix = PageTextAssembler.CommonSuffix(oldText, newText, prefix.Length);
            }
        }

        // E.g. "abcXdef" against "abcYdef" keeps only "X" and "Y" for Bisect.
        if (prefix.Length != 0 || suffix.Length != 0)
        {
            int trimmed = suffix.Length + prefix.Length;
            oldText = oldText.Substring(prefix.Length, oldText.Length - trimmed);
            newText = newText.Substring(prefix.Length, newText.Length - trimmed);
        }

        // The trimmed Equal runs go back around the middle's operations, so the result covers both
        // strings from start to end.
        operations = Bisect(oldText, newText);
        if (prefix.Length != 0)
        {
            operations.Insert(0, new DraneZo.Comparison.DiffOperation(DraneZo.Comparison.Operation.Equal, prefix));
        }

        if (suffix.Length != 0)
        {
            operations.Add(new DraneZo.Comparison.DiffOperation(DraneZo.Comparison.Operation.Equal, suffix));
        }

        return operations;
    }

    /// <summary>
    /// Uses ordinal string equality; two empty strings give an empty list rather than an empty
    /// Equal operation.
    /// </summary>
    private bool TryEqual(string oldText, string newText, out System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations)
    {
        if (oldText == newText)
        {
            operations = new System.Collections.Generic.List<DraneZo.Comparison.DiffOperation>();
            if (oldText.Length != 0)
            {
                operations.Add(new DraneZo.Comparison.DiffOperation(DraneZo.Comparison.Operation.Equal, oldText));
            }

            return true;
        }

        operations = null;
        return false;
    }

    /// <summary>
    /// -1 marks a diagonal no path has reached yet; the overlap checks test for it.
    /// </summary>
    private void ResetVectors(int[] forward, int[] reverse) { for (int index = 0; index < forward.Length; index++) { forward[index] = -1; reverse[index] = -1; continue; } }
    /// <summary>
    /// Seeds diagonal 1 with x = 0, so at distance 0 SelectStart takes x = 0 on diagonal 0 and each
    /// walk starts at (0,0).
    /// </summary>
    private void SetStart(int[] vector, int offset) { int[] target = vector; int start = offset; target[start + 1] = 0; }

    private System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> Bisect(string oldText, string newText)
    {
        if (oldText.Length == 0) { return new System.Collections.Generic.List<DraneZo.Comparison.DiffOperation>() { new DraneZo.Comparison.DiffOperation(DraneZo.Comparison.Operation.Insert, newText) }; }
        if (newText.Length == 0) { return new System.Collections.Generic.List<DraneZo.Comparison.DiffOperation>() { new DraneZo.Comparison.DiffOperation(DraneZo.Comparison.Operation.Delete, oldText) }; }
        // Equal single characters were already trimmed away, so two single characters share
        // nothing.
        if (oldText.Length == 1 && newText.Length == 1) { return new System.Collections.Generic.List<DraneZo.Comparison.DiffOperation>() { new DraneZo.Comparison.DiffOperation(DraneZo.Comparison.Operation.Delete, oldText), new DraneZo.Comparison.DiffOperation(DraneZo.Comparison.Operation.Insert, newText) }; }
        Prepare(oldText, newText);
        // Each distance runs one forward step and then one reverse step. If no meeting point is
        // found within maxDistance distances, everything is deleted and inserted.
        for (int distance = 0; distance < maxDistance; distance++)
        {
            System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> forwardResult;
            if (StepForward(oldText, newText, distance, out forwardResult)) { return forwardResult; }
            System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> reverseResult;
            if (StepReverse(oldText, newText, distance, out reverseResult)) { return reverseResult; }
        }

        return DeleteInsert(oldText, newText);
    }

    private void Prepare(string oldText, string newText)
    {
        oldLength = oldText.Length;
        newLength = newText.Length;
        maxDistance = (oldLength + newLength + 1) / 2;
        vectorLength = 2 * maxDistance;
        vectorIndex = 0;
        forwardVector = new int[vectorLength];
        reverseVector = new int[vectorLength];
        ResetVectors(forwardVector, reverseVector);
        SetStart(forwardVector, maxDistance);
        SetStart(reverseVector, maxDistance);
        delta = oldLength - newLength;
        deltaIsOdd = delta % 2 != 0;
        forwardBounds.Reset();
        reverseBounds.Reset();
    }

    /// <summary>
    /// Mirror of StepForward on the strings read backwards.
    /// </summary>
    private bool StepReverse(string oldText, string newText, int distance, out System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> result)
    {
        result = null;
        // Visits diagonals -d to d in steps of 2, narrowed at either end by the trim counters.
        for (int diagonal = -distance + reverseBounds.MinDiagonal; diagonal <= distance - reverseBounds.MaxDiagonal; diagonal += 2)
        {
            vectorIndex = diagonal + maxDistance;
            int x = SelectStart(diagonal, distance, reverseVector, vectorIndex);
            int y = x - diagonal;
            ExtendReverse(oldText, newText, ref x, ref y);
            reverseVector[vectorIndex] = x;
            // A path outside the grid only bumps a trim counter and is not tested for overlap.
            if (!IsOutOfRange(x, y, reverseBounds))
            {
                if (!deltaIsOdd)
                {
                    int offset = maxDistance + delta;
                    // The forward path on diagonal delta - k must be reached, and together the two
                    // x values must span oldText.
                    if (diagonal <= offset && diagonal > offset - vectorLength && forwardVector[offset - diagonal] != -1 && forwardVector[offset - diagonal] >= oldLength - reverseVector[vectorIndex])
                    {
                        // The split point comes from the forward path: its x, and y = x - (delta -
                        // diagonal).
                        result = Split(oldText, forwardVector[offset - diagonal], newText, forwardVector[offset - diagonal] + diagonal - delta);
                        return true;
                    }
                }
            }
        }

        return false;
    }

    private bool StepForward(string oldText, string newText, int distance, out System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> result)
    {
        result = null;
        for (int diagonal = -distance + forwardBounds.MinDiagonal; diagonal <= distance - forwardBounds.MaxDiagonal; diagonal += 2)
        {
            vectorIndex = diagonal + maxDistance;
            int x = SelectStart(diagonal, distance, forwardVector, vectorIndex);
            int y = x - diagonal;
            // Follows matching characters along the diagonal before storing the furthest x.
            ExtendForward(oldText, newText, ref x, ref y);
            forwardVector[vectorIndex] = x;
            if (!IsOutOfRange(x, y, forwardBounds))
            {
                if (deltaIsOdd)
                {
                    int offset = maxDistance + delta;
                    // E.g. oldLength 6, forward x 4 and reverse x 2: 4 >= 6 - 2, so the paths
                    // overlap and both strings are split at (x, y).
                    if (diagonal <= offset && diagonal > offset - vectorLength && reverseVector[offset - diagonal] != -1 && x >= oldLength - reverseVector[offset - diagonal])
                    {
                        result = Split(oldText, x, newText, y);
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Going past the right edge (x &gt; oldLength) trims the upper diagonals, and going past the
    /// bottom (y &gt; newLength) the lower ones. Each trim is 2 because the diagonals of one step
    /// share parity.
    /// </summary>
    private bool IsOutOfRange(int x, int y, DiagonalBounds bounds)
    {
        if (x > oldLength) { bounds.MaxDiagonal += 2; return true; }
        if (y > newLength) { bounds.MinDiagonal += 2; return true; }
        return false;
    }

    /// <summary>
    /// Compares from the ends: with x = 0 and y = 0 it checks the last characters of both strings.
    /// </summary>
    private static void ExtendReverse(string oldText, string newText, ref int x, ref int y)
    {
        int oldCount = oldText.Length;
        int newCount = newText.Length;
        while (x < oldCount && (y < newCount && (oldText[oldCount - x - 1] == newText[newCount - y - 1])))
        {
            x = x + 1;
            y = y + 1;
        }
    }

    private static void ExtendForward(string oldText, string newText, ref int x, ref int y)
    {
        int oldCount = oldText.Length;
        int newCount = newText.Length;
        while (x < oldCount && (y < newCount && (oldText[x] == newText[y])))
        {
            x = x + 1;
            y = y + 1;
        }
    }

    /// <summary>
    /// On the lowest diagonal, or when diagonal k+1 reached further than k-1, it moves down from
    /// k+1 with the same x, consuming a newText character. Otherwise it moves right from k-1 with x
    /// + 1, consuming an oldText character. On k = d the k-1 branch is always taken.
    /// </summary>
    private static int SelectStart(int diagonal, int distance, int[] vector, int index)
    {
        int x;
        if (diagonal == -distance || (diagonal != distance && (vector[index - 1] < vector[index + 1])))
        {
            x = vector[index + 1];
        }
        else
        {
            x = vector[index - 1] + 1;
        }

        return x;
    }

    /// <summary>
    /// Each half goes through the full Compute, including its own prefix and suffix trimming, and
    /// the halves are joined in order.
    /// </summary>
    private System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> Split(string oldText, int oldSplit, string newText, int newSplit)
    {
        System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> tail = default;
        System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> head = Compute(oldText.Substring(0, oldSplit), newText.Substring(0, newSplit));
        System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> rest = Compute(oldText.Substring(oldSplit), newText.Substring(newSplit));
        tail = rest;
        head.AddRange(tail);
        return head;
    }

    /// <summary>
    /// Treats all of oldText as deleted and all of newText as inserted.
    /// </summary>
    private System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> DeleteInsert(string oldText, string newText)
    {
        System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations = new System.Collections.Generic.List<DraneZo.Comparison.DiffOperation>();
        operations.Add(new DraneZo.Comparison.DiffOperation(DraneZo.Comparison.Operation.Delete, oldText));
        operations.Add(new DraneZo.Comparison.DiffOperation(DraneZo.Comparison.Operation.Insert, newText));
        return operations;
    }

    /// <summary>
    /// Per-direction trim counters. Prepare resets both, so every Bisect call starts untrimmed.
    /// </summary>
    private sealed class DiagonalBounds
    {
        public int MinDiagonal;
        public int MaxDiagonal;

        public void Reset()
        {
            MinDiagonal = 0;
            MaxDiagonal = 0;
        }
    }
}
