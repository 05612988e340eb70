/*
 * Rewrites a list of diff operations in place. Each run of adjacent Insert and Delete operations
 * between Equal operations collapses into at most one Delete and one Insert, ordered by
 * EditOperationsOrder. A single cursor, _position, walks the list while the builders and counters
 * collect the current run. Commit rebuilds the run when an Equal operation or the end of the list
 * is reached, and Reset clears the run state afterwards. Runs of fewer than two edits are left as
 * they are, and back-to-back Equal operations are joined into one.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using DraneZo.Comparison;
using DraneZo.Comparison.Diff;

/// <summary>
/// Implements the diff history Backtracker to order delete/add operations as specified by <see cref="EditOperationsOrder"/> enumeration.
/// </summary>
internal sealed class DiffMerger : IDiffRenderer
{
    private readonly EditOperationsOrder _order;

    private int _insertCount;
    private int _deleteCount;

    private StringBuilder _deleteBuilder;
    private StringBuilder _insertBuilder;

    private StringBuilder _resultBuilder;

    /// <summary>
    /// Index of the operation under examination. Every helper reads and moves it, so each change to
    /// the list must adjust this cursor with it.
    /// </summary>
    private int _position;

    /// <summary>
    /// Initializes a new instance of the <see cref="DiffMerger"/> class.
    /// </summary>
    public DiffMerger(EditOperationsOrder inputOrder)
    {
        _order = inputOrder;

        _deleteBuilder = new StringBuilder();
        _insertBuilder = new StringBuilder();
        _resultBuilder = new StringBuilder();
    }

    /// <inheritdoc />
    public void __n7feac8a520b73350498da237(List<DiffOperation> operations)
    {
        _position = 0;
        Reset();

        while (_position < operations.Count)
        {
            Process(operations);
        }

        // A run still open at the end of the list has no closing Equal, so it is committed here
        // with _position equal to operations.Count.
        if (_insertCount != 0 || _deleteCount != 0)
        {
            Commit(operations);
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveOptimization)]
    private void Process(List<DiffOperation> operations)
    {
        if (operations[_position].Operation == Operation.Insert)
        {
            AddInsertion(operations);
        }
        else if (operations[_position].Operation == Operation.Delete)
        {
            AddDeletion(operations);
        }
        else
        {
            // An Equal operation ends the current run. Reset follows because Commit leaves the
            // builders filled.
            Commit(operations);
            Reset();
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void AddDeletion(List<DiffOperation> operations)
    {
        _deleteBuilder.Append(operations[_position].Text);
        ++_deleteCount;
        ++_position;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void AddInsertion(List<DiffOperation> operations)
    {
        _insertBuilder.Append(operations[_position].Text);
        ++_insertCount;
        ++_position;
    }

    private void Commit(List<DiffOperation> operations)
    {
        // Length of the run. For example, [Equal x, Delete a, Insert b, Delete c, Equal y] reaches
        // here at index 4 with a count of 3, and with DeleteFirst it ends as [Equal x, Delete
        // "ac", Insert "b", Equal y].
        int eqCount = _insertCount + _deleteCount;

        // There are no edits before this Equal and another Equal sits just before it, so the two
        // are joined. _position stays put because the next operation slides into its slot.
        if (_position < operations.Count && eqCount < 2 && ConsecutiveEquality(_position, operations))
        {
            MixEqualities(_position, operations);
            return;
        }

        // A lone edit, or no edit at all, needs no rewriting, so the cursor just steps past the
        // Equal.
        if (eqCount < 2)
        {
            ++_position;
            return;
        }

        // Shared text is moved out only when both kinds of edit exist, because it is taken from
        // both builders.
        if (_insertCount != 0 && _deleteCount != 0)
        {
            ReduceCommonSequence(operations, eqCount);
        }

        // eqCount was taken before the reduction, which changes only builder text and operations
        // outside the run. It therefore still counts exactly the run's operations, which end just
        // before _position.
        StripDifference(operations, eqCount);

        if (_order == EditOperationsOrder.DeleteFirst)
        {
            Delete(operations);
            Insert(operations);
        }
        else
        {
            Insert(operations);
            Delete(operations);
        }

        // Steps past the Equal that closed the run, or past the end when committing at the end of
        // the list.
        ++_position;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void StripDifference(List<DiffOperation> operations, int count)
    {
        _position -= count;
        operations.RemoveRange(_position, count);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void Insert(List<DiffOperation> operations)
    {
        if (_insertBuilder.Length == 0)
        {
            return;
        }

        operations.Insert(_position, new DiffOperation(Operation.Insert, _insertBuilder.ToString()));
        ++_position;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void Delete(List<DiffOperation> operations)
    {
        if (_deleteBuilder.Length == 0)
        {
            return;
        }

        operations.Insert(_position, new DiffOperation(Operation.Delete, _deleteBuilder.ToString()));
        ++_position;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void Reset()
    {
        _insertCount = 0;
        _deleteCount = 0;
        _deleteBuilder.Clear();
        _insertBuilder.Clear();
    }

    /// <summary>
    /// The prefix is taken first, so ReduceAfter sees the already shortened builders and the two
    /// never claim the same characters.
    /// </summary>
    private void ReduceCommonSequence(List<DiffOperation> operations, int count)
    {
        ReduceBefore(operations, count);
        ReduceAfter(operations);
    }

    private void ReduceAfter(List<DiffOperation> operations)
    {
        string commonSequence = CommonAffix.bbes(_insertBuilder, _deleteBuilder);

        if (commonSequence.Length == 0)
        {
            return;
        }

        _resultBuilder.Clear().Append(commonSequence);

        // When the run ends the list there is no following Equal, so one is appended at _position
        // to hold the suffix.
        if (_position == operations.Count)
        {
            operations.Add(new DiffOperation(Operation.Equal, string.Empty));
            operations[_position].Text = _resultBuilder.ToString();
        }
        else
        {
            operations[_position].Text = _resultBuilder.Append(operations[_position].Text).ToString();
        }

        // Cuts the moved suffix off the end of both builders. For example, 5 characters with a
        // 2-character suffix keep the first 3.
        _insertBuilder.Length -= commonSequence.Length;
        _deleteBuilder.Length -= commonSequence.Length;
    }

    private void ReduceBefore(List<DiffOperation> operations, int count)
    {
        string commonSequence = CommonAffix.bber(_insertBuilder, _deleteBuilder);

        if (commonSequence.Length == 0)
        {
            return;
        }

        int prevIndex = _position - count - 1;
        if (IsPreviousEqual(operations, prevIndex))
        {
            operations[prevIndex].Text += commonSequence;
        }
        else
        {
            // With no Equal just before the run, the prefix goes into a new Equal at index 0, and
            // the cursor moves up by one so it still points at the same operation.
            operations.Insert(0, new DiffOperation(Operation.Equal, commonSequence));
            ++_position;
        }

        string insertString = _insertBuilder.ToString(commonSequence.Length, _insertBuilder.Length - commonSequence.Length);
        string deleteString = _deleteBuilder.ToString(commonSequence.Length, _deleteBuilder.Length - commonSequence.Length);

        _insertBuilder.Clear();
        _deleteBuilder.Clear();

        _insertBuilder.Append(insertString);
        _deleteBuilder.Append(deleteString);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private bool IsPreviousEqual(List<DiffOperation> operations, int prevIndex)
    {
        if (prevIndex < 0)
        {
            return false;
        }

        return operations[prevIndex].Operation == Operation.Equal;
    }

    private bool ConsecutiveEquality(int position, List<DiffOperation> operations)
    {
        if (position == 0)
        {
            return false;
        }

        return operations[position - 1].Operation == Operation.Equal;
    }

    private void MixEqualities(int position, List<DiffOperation> operations)
    {
        // Appends this Equal's text to the preceding one and removes it, so the caller's cursor
        // now points at the next operation.
        operations[position - 1].Text += operations[position].Text;

        operations.RemoveAt(position);
    }
}
