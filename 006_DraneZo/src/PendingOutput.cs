/*
 * Collects pending lines of text and groups of lines, along with dirty and locked flags. The lists
 * are public and are filled directly by callers. Reset empties both lists and clears both flags
 * together, so a reset buffer is unlocked and not dirty.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class PendingOutput
{
	private bool dirty;
	private bool locked;

	public List<StringBuilder> Lines = new List<StringBuilder>();
	public List<List<StringBuilder>> LineGroups = new List<List<StringBuilder>>();

	public PendingOutput()
	{
	}

	internal bool IsDirty()
	{
		return dirty;
	}

	internal void SetDirty(bool value)
	{
		dirty = value;
	}

	internal bool IsLocked()
	{
		return locked;
	}

	internal void SetLocked(bool value)
	{
		locked = value;
	}

	public void Reset()
	{
		Lines.Clear();
		LineGroups.Clear();
		this.SetLocked(false);
		this.SetDirty(false);
	}
}
