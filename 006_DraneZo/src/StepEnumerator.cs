using System;

/// <summary>
/// Steps through nodes at the same level, stopping only on nodes whose code is 1.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Scope((ElementKind)1)]
internal sealed class StepEnumerator : ContextHolderBase, IDisposable
{
/// <summary>
/// Walks the nodes
/// </summary>
readonly TreeCursor cursor;
TreeNode18 current;
bool started;
/// <summary>
/// Constructor
/// </summary>
internal StepEnumerator(TreeNode18 context, ValueProvider options) : base(context, options)
{
// The enumerator starts positioned on the context node, with started set.
SetCurrent(context);
SetStarted(true);
cursor = new TreeCursor(context, ValueProvider.bhad);
}
public TreeNode18 Current()
{
return current;
}
void SetCurrent(TreeNode18 value)
{
current = value;
}
public bool IsStarted()
{
return started;
}
void SetStarted(bool value)
{
started = value;
}

#region IDisposable

/// <summary>
/// Disposal of an object.
/// </summary>
protected override void ReleaseResources(bool disposing)
{
if (disposing)
{
SetCurrent(null);
}
base.ReleaseResources(disposing);
}
#endregion

/// <summary>
/// Go to the previous node at the same level
/// </summary>
/// <returns></returns>
public TreeNode18 MovePrevious()
{
return FindPrevious();
}


/// <summary>
/// Go to the next node at the same level
/// </summary>
/// <returns></returns>
public TreeNode18 MoveNext()
{
return FindNext();
}

public void Reset()
{
}

private TreeNode18 FindNext()
{
// stores current node
TreeNode18 node = this.Current();
// When started is false, the first pass tests the current node before the cursor moves.
bool prev = this.IsStarted();
do
{
if (prev)
{
node = cursor.MoveNext();
// if there is no more nodes 
if (node == null)
return null;
}
else
{
prev = true;
}
}
while (ComputeCode(node) != 1);

// initialize the change and return the result
this.SetCurrent(node);
this.SetStarted(prev);
return node;
}
private TreeNode18 FindPrevious()
{
// stores current node
TreeNode18 node = this.Current();
bool next = this.IsStarted();
do
{
// FindPrevious is the mirror of FindNext: it reads the cursor when the started flag is false.
if (!next)
{
node = cursor.AdvanceToNext();
// if there is no more nodes 
if (node == null)
return null;
}
else
{
next = false;
}
}
while (ComputeCode(node) != 1);
// initialize the change and return the result
this.SetCurrent(node);
this.SetStarted(next);
return node;
}
}
