/*
 * Rewrites a list of diff operations in place so each run of Inserts and Deletes between Equal
 * operations becomes at most one Delete and one Insert. Report walks the list with the shared
 * cursor position. Insert and Delete steps accumulate their text and counts, and reaching an
 * Equal, or the end, triggers FlushPending. When a run has both kinds, text common to the start or
 * end of the two accumulations is moved into the neighbouring Equal operations before the run is
 * replaced. An Equal reached directly after another Equal, with nothing pending, is folded into
 * it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraneZo.Comparison;

internal sealed class DiffMerger : IDiffReporter
{
	/// <summary>
	/// DeleteFirst writes the merged Delete before the merged Insert; any other value puts the
	/// Insert first.
	/// </summary>
	private readonly EditOperationsOrder operationsOrder;

	/// <summary>
	/// Counts the Deletes since the last Equal. Together with insertCount it gives the number of
	/// entries the pending run occupies directly before position.
	/// </summary>
	private int deleteCount;

	private int insertCount;

	/// <summary>
	/// Holds the concatenated text of the pending Deletes, and insertedText holds that of the
	/// pending Inserts. Affix factoring trims both before they are written back.
	/// </summary>
	private StringBuilder deletedText;

	private StringBuilder insertedText;

	/// <summary>
	/// Scratch builder used only to prepend a common suffix to the following Equal's text.
	/// </summary>
	private StringBuilder suffixBuffer;

	/// <summary>
	/// Cursor into the list being rewritten. It is shifted whenever entries are inserted or removed
	/// before it, so it keeps pointing at the same operation.
	/// </summary>
	private int position;

	public DiffMerger(EditOperationsOrder order)
	{
		this.operationsOrder = order;
		this.deletedText = new StringBuilder();
		this.insertedText = new StringBuilder();
		this.suffixBuffer = new StringBuilder();
	}

	/// <summary>
	/// Resets the cursor and pending state, so one instance can process several lists.
	/// ProcessOperation then advances the cursor. A run still pending at the end is flushed with
	/// position equal to Count.
	/// </summary>
	public void Report(List<DiffOperation> operations)
	{
		this.position = 0;
		this.ResetPending();
		while (this.position < operations.Count)
		{
			this.ProcessOperation(operations);
		}
		if (this.deleteCount != 0 || this.insertCount != 0)
		{
			this.FlushPending(operations);
		}
	}

	/// <summary>
	/// Insert and Delete only accumulate and move on. Any other operation ends the run:
	/// FlushPending runs first, and the counters are reset only after the run has been written
	/// back.
	/// </summary>
	private void ProcessOperation(List<DiffOperation> operations)
	{
		if (operations[this.position].Operation == Operation.Insert)
		{
			this.AppendInsert(operations);
			return;
		}
		if (operations[this.position].Operation == Operation.Delete)
		{
			this.AppendDelete(operations);
			return;
		}
		this.FlushPending(operations);
		this.ResetPending();
	}

	private void AppendDelete(List<DiffOperation> operations)
	{
		this.deletedText.Append(operations[this.position].Text);
		this.deleteCount++;
		this.position++;
	}

	private void AppendInsert(List<DiffOperation> operations)
	{
		this.insertedText.Append(operations[this.position].Text);
		this.insertCount++;
		this.position++;
	}

	/// <summary>
	/// Worked example: the list is [Equal a, Delete xbc, Insert xdc, Equal e] and the cursor is on
	/// Equal e, so pendingCount is 2. The prefix x moves to the first Equal (ax) and the suffix c
	/// to the next one (ce). The two entries are removed and Delete b, Insert d are inserted,
	/// giving [ax, -b, +d, ce] with the cursor past ce.
	/// </summary>
	private void FlushPending(List<DiffOperation> operations)
	{
		int pendingCount = this.deleteCount + this.insertCount;
		// With one pending operation, the entry before the cursor is that operation and this
		// branch is not taken. With none pending, a preceding Equal absorbs the current one. The
		// cursor then stays put, because the next operation has slid into its slot.
		if (this.position < operations.Count && pendingCount < 2 && this.FollowsEqual(this.position, operations))
		{
			this.MergeWithPrevious(this.position, operations);
			return;
		}
		// A single Insert or Delete is left as it is. The cursor just steps past the current
		// Equal, or past the end.
		if (pendingCount < 2)
		{
			this.position++;
			return;
		}
		// Affixes are factored only when both kinds are present. A run of only Inserts or only
		// Deletes is just concatenated.
		if (this.deleteCount != 0 && this.insertCount != 0)
		{
			this.FactorCommonAffixes(operations, pendingCount);
		}
		// The run occupies the pendingCount entries just before the cursor. They are removed and
		// replaced by at most two merged operations.
		this.RemovePending(operations, pendingCount);
		if (this.operationsOrder == EditOperationsOrder.DeleteFirst)
		{
			this.InsertDeletion(operations);
			this.InsertInsertion(operations);
		}
		else
		{
			this.InsertInsertion(operations);
			this.InsertDeletion(operations);
		}
		// Steps over the Equal that ended the run, which now sits at the cursor.
		this.position++;
	}

	private void RemovePending(List<DiffOperation> operations, int pendingCount)
	{
		// Moving the cursor back first makes it the start index of the run being removed.
		this.position -= pendingCount;
		operations.RemoveRange(this.position, pendingCount);
	}

	private void InsertInsertion(List<DiffOperation> operations)
	{
		// An accumulation that is empty, for example one emptied by factoring, adds no operation.
		if (this.insertedText.Length > 0)
		{
			operations.Insert(this.position, new DiffOperation(Operation.Insert, this.insertedText.ToString()));
			this.position++;
		}
	}

	private void InsertDeletion(List<DiffOperation> operations)
	{
		if (this.deletedText.Length > 0)
		{
			operations.Insert(this.position, new DiffOperation(Operation.Delete, this.deletedText.ToString()));
			this.position++;
		}
	}

	private void ResetPending()
	{
		this.insertCount = 0;
		this.deleteCount = 0;
		this.deletedText.Clear();
		this.insertedText.Clear();
	}

	private void FactorCommonAffixes(List<DiffOperation> operations, int pendingCount)
	{
		this.FactorCommonPrefix(operations, pendingCount);
		this.FactorCommonSuffix(operations);
	}

	/// <summary>
	/// Runs after the prefix has been cut from both builders, so the suffix is measured on the
	/// shortened text. The suffix is prepended to the Equal at the cursor. At the end of the list,
	/// a new Equal is appended to hold it.
	/// </summary>
	private void FactorCommonSuffix(List<DiffOperation> operations)
	{
		string suffix = PageTextAssembler.CommonSuffix(this.insertedText, this.deletedText);
		if (suffix.Length != 0)
		{
			this.suffixBuffer.Clear().Append(suffix);
			if (this.position == operations.Count)
			{
				operations.Add(new DiffOperation(Operation.Equal, string.Empty));
				operations[this.position].hdge(this.suffixBuffer.ToString());
			}
			else
			{
				operations[this.position].hdge(this.suffixBuffer.Append(operations[this.position].Text).ToString());
			}
			// Lowering Length drops the suffix from the end of both builders.
			this.insertedText.Length -= suffix.Length;
			this.deletedText.Length -= suffix.Length;
		}
	}

	/// <summary>
	/// The prefix is appended through hdge to the Equal just before the run. Otherwise a new Equal
	/// holding it is inserted at index 0, and the cursor is advanced so it still points at the same
	/// entry.
	/// </summary>
	private void FactorCommonPrefix(List<DiffOperation> operations, int pendingCount)
	{
		string prefix = PageTextAssembler.CommonPrefix(this.insertedText, this.deletedText);
		if (prefix.Length == 0)
		{
			return;
		}
		int previousIndex = this.position - pendingCount - 1;
		if (this.IsEqualAt(operations, previousIndex))
		{
			DiffOperation previous = operations[previousIndex];
			previous.hdge(previous.Text + prefix);
		}
		else
		{
			operations.Insert(0, new DiffOperation(Operation.Equal, prefix));
			this.position++;
		}
		// Rebuilds both builders without their first prefix.Length characters.
		string remainingInserted = this.insertedText.ToString(prefix.Length, this.insertedText.Length - prefix.Length);
		string remainingDeleted = this.deletedText.ToString(prefix.Length, this.deletedText.Length - prefix.Length);
		this.insertedText.Clear();
		this.deletedText.Clear();
		this.insertedText.Append(remainingInserted);
		this.deletedText.Append(remainingDeleted);
	}

	private bool IsEqualAt(List<DiffOperation> operations, int index)
	{
		if (index >= 0)
		{
			return operations[index].Operation == Operation.Equal;
		}
		return false;
	}

	/// <summary>
	/// Index 0 has no predecessor, so it never counts as following an Equal.
	/// </summary>
	private bool FollowsEqual(int index, List<DiffOperation> operations)
	{
		if (index == 0)
		{
			return false;
		}
		return operations[index - 1].Operation == Operation.Equal;
	}

	/// <summary>
	/// Passes the combined text of the entry before index and the entry at index to hdge on the
	/// earlier entry, then removes index. The list shrinks by one.
	/// </summary>
	private void MergeWithPrevious(int index, List<DiffOperation> operations)
	{
		DiffOperation previous = operations[index - 1];
		string text = previous.Text;
		previous.hdge(text + operations[index].Text);
		operations.RemoveAt(index);
	}
}
