/*
 * Tidies a diff by sliding edits sideways. When an edit sits between two equal runs and its text
 * ends with the previous equal text or starts with the next one, the edit is shifted so that the
 * neighbouring equal runs absorb the shared text. Sort makes one left-to-right pass and stores
 * whether anything moved, which HasChanged then reports.
 */
using DraneZo.Comparison;
using System;
using System.Collections.Generic;

internal sealed class DiffMerger : IDiffReporter {
    private bool changed;
    internal bool HasChanged() {
        return changed;
    }
    private void SetChanged(bool value) {
        changed = value;
    }
    public void Sort(List<DiffOperation> operations) {
        int index = 1;
        bool modified = false;
        // The index starts at 1 and stops before the last item, so both neighbours always exist.
        // Lists shorter than three items are left as they are, and changed becomes false.
        while (index < operations.Count - 1) {
            if (!IsSurroundedByEqual(index, operations)) {
                index++;
                continue;
            }
            if (EndsWithPrevious(index, operations)) {
                ShiftToPrevious(index, operations);
                modified = true;
            } else if (StartsWithNext(index, operations)) {
                ShiftToNext(index, operations);
                modified = true;
            }
            index++;
        }
        SetChanged(modified);
    }
    private bool IsSurroundedByEqual(int index, List<DiffOperation> operations) {
        return operations[index - 1].Operation == Operation.Equal
            && operations[index + 1].Operation == Operation.Equal;
    }
    private void ShiftToPrevious(int index, List<DiffOperation> operations) {
        int next = index + 1;
        int previous = index - 1;
        int length = operations[index].Text.Length;
        int previousLength = operations[previous].Text.Length;
        // Example: equal "A", edit "BA", equal "C" become edit "AB", equal "AC". Removing the old
        // previous item moves the edit to index-1, so the loop's index++ then lands on the item
        // after the merged equal run.
        operations[index].Text = operations[previous].Text + operations[index].Text.Substring(0, length - previousLength);
        operations[next].Text = operations[previous].Text + operations[next].Text;
        operations.RemoveAt(index - 1);
    }
    private void ShiftToNext(int index, List<DiffOperation> operations) {
        int next = index + 1;
        int previous = index - 1;
        int nextLength = operations[next].Text.Length;
        operations[previous].Text = operations[previous].Text + operations[next].Text;
        // Example: equal "A", edit "CB", equal "C" become equal "AC", edit "BC", and the old next
        // item is removed.
        operations[index].Text = operations[index].Text.Substring(nextLength) + operations[next].Text;
        operations.RemoveAt(next);
    }
    private bool EndsWithPrevious(int index, List<DiffOperation> operations) {
        return operations[index].Text.EndsWith(operations[index - 1].Text, StringComparison.Ordinal);
    }
    private bool StartsWithNext(int index, List<DiffOperation> operations) {
        return operations[index].Text.StartsWith(operations[index + 1].Text, StringComparison.Ordinal);
    }
}
