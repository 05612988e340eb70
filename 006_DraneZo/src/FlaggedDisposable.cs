/*
 * Holds an object's state bits in one flag set: active (set on construction), shared (set only on
 * clones made by Clone3), and locked, which stops LogUnreleased from raising property changes.
 * Dispose calls DisposeCore(true) and then suppresses finalization; DisposeCore does nothing
 * unless a subclass overrides it.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope((ElementKind)3)]
internal abstract class FlaggedDisposable : ObservableModel, IDisposable
{
	internal Node4.NodeMutationEvents flags = new Node4.NodeMutationEvents();

	internal abstract object CreateInstance();

	protected FlaggedDisposable()
	{
		flags.SetFlag(Node4.NodeMutationEvents.ChildRemoved, true);
	}

	internal bool IsShared()
	{
		return flags.HasFlag(Node4.NodeMutationEvents.NameChanged);
	}

	internal virtual FlaggedDisposable Clone3()
	{
		FlaggedDisposable clone = (FlaggedDisposable)CreateInstance();
		// Only the new copy is marked shared; the source keeps its flags.
		clone.flags.SetFlag(Node4.NodeMutationEvents.NameChanged, true);
		return clone;
	}

	internal bool IsActive()
	{
		return flags.HasFlag(Node4.NodeMutationEvents.ChildRemoved);
	}

	internal void SetActive(bool value)
	{
		flags.SetFlag(Node4.NodeMutationEvents.ChildRemoved, value);
	}

	internal bool IsLocked()
	{
		return flags.HasFlag(Node4.NodeMutationEvents.ctjo);
	}

	internal void SetLocked(bool value)
	{
		flags.SetFlag(Node4.NodeMutationEvents.ctjo, value);
	}

	internal void LogUnreleased(FlaggedDisposable target, string propertyName)
	{
		// While the object is locked, changes are not reported for the target.
		if (!IsLocked())
		{
			ObservableExtensions.RaisePropertyChanged(target, propertyName);
		}
	}

	public void Dispose()
	{
		DisposeCore(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void DisposeCore(bool disposing)
	{
	}
}
