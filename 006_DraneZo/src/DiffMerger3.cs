using System.Collections.Generic;
using DraneZo.Comparison;

internal sealed class DiffMerger3 : IDiffReporter
{
	private bool changed;

	internal bool IsChanged()
	{
		return changed;
	}

	private void SetChanged(bool value)
	{
		changed = value;
	}

	/// <summary>
	/// Slides an edit lying between two equal runs so that it merges with a neighbour. Example:
	/// Equal "a", Insert "ba", Equal "c" becomes Insert "ab", Equal "ac".
	/// </summary>
	public void Report(List<DiffOperation> operations)
	{
		bool anyChange = false;
		int index = 1;
		// Only entries with neighbours on both sides are tested. Count is re-read because each
		// shift removes one entry.
		while (index < operations.Count - 1)
		{
			if (IsBetweenEquals(index, operations))
			{
				if (EndsWithPrevious(index, operations))
				{
					ShiftLeft(index, operations);
					anyChange = true;
				}
				else if (StartsWithNext(index, operations))
				{
					// Example: Equal "a", Insert "bc", Equal "b" becomes Equal "ab", Insert "cb".
					ShiftRight(index, operations);
					anyChange = true;
				}
			}
			index++;
		}
		// Reflects only the most recent Report call.
		SetChanged(anyChange);
	}

	private bool IsBetweenEquals(int index, List<DiffOperation> operations)
	{
		return operations[index - 1].Operation == Operation.Equal
			&& operations[index + 1].Operation == Operation.Equal;
	}

	private void ShiftLeft(int index, List<DiffOperation> operations)
	{
		DiffOperation previous = operations[index - 1];
		DiffOperation current = operations[index];
		DiffOperation next = operations[index + 1];
		int keptLength = current.Text.Length - previous.Text.Length;
		current.SetText(previous.Text + current.Text.Substring(0, keptLength));
		next.SetText(previous.Text + next.Text);
		operations.RemoveAt(index - 1);
	}

	private void ShiftRight(int index, List<DiffOperation> operations)
	{
		DiffOperation previous = operations[index - 1];
		DiffOperation current = operations[index];
		DiffOperation next = operations[index + 1];
		int nextLength = next.Text.Length;
		previous.SetText(previous.Text + next.Text);
		current.SetText(current.Text.Substring(nextLength) + next.Text);
		operations.RemoveAt(index + 1);
	}

	private bool EndsWithPrevious(int index, List<DiffOperation> operations)
	{
		return operations[index].Text.EndsWith(operations[index - 1].Text, System.StringComparison.Ordinal);
	}

	private bool StartsWithNext(int index, List<DiffOperation> operations)
	{
		return operations[index].Text.StartsWith(operations[index + 1].Text, System.StringComparison.Ordinal);
	}
}
