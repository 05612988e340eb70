using System;
using System.Collections.Generic;
internal class GraphNode : GraphNodeBase

{
protected bool StartsAtZero;

protected int MinOffset;

private int maxOffset;

internal System.Collections.Generic.List<GraphNodeBase> Children = new System.Collections.Generic.List<GraphNodeBase>();
public GraphNode()

{
}
/// <summary>
/// Adds a child node to the list
/// </summary>
/// <param name="s">The s.</param>
public override void AddChild(ArgumentSet s)

{
// StartsAtZero is fixed once, from anup() when the first child arrives. It then decides for every
// later child whether epsl is called.
if (Children.Count == 0)
    StartsAtZero = (anup() == 0);

// An argument that is not a GraphNodeBase throws InvalidCastException here, before anything is
// added.
GraphNodeBase op = (GraphNodeBase)s;
Children.Add(op);
op.__n4ba6dce5325debcd7b48ba99(this);

if (StartsAtZero)
    epsl(op.anur());

UpdateLowestPosition(op.anuv());

// MinOffset and maxOffset start at 0 and are only ever widened, so the extent always covers 0. One
// child at offset 5 with width 3 gives MinOffset 0, maxOffset 8 and GetWidth 8.
int v = op.GetStartOffset();
MinOffset = System.Math.Min(MinOffset, v);
maxOffset = System.Math.Max(maxOffset, v + op.GetWidth());
}
/// <summary>
/// Gets the start offset of the node
/// </summary>
/// <returns>System.Int32.</returns>
internal override int GetStartOffset()

{
return epsr() + MinOffset;
}
/// <summary>
/// Gets the extent covered by the children
/// </summary>
/// <returns>System.Int32.</returns>
internal override int GetWidth()

{
return maxOffset - MinOffset;
}
/// <summary>
/// Gets the list of child nodes
/// </summary>
/// <returns>The child nodes.</returns>
public virtual System.Collections.Generic.List<GraphNodeBase> GetChildren()

{
return Children;
}
/// <summary>
/// Perform actual shifting of coordinates
/// </summary>
/// <param name="TransSizeY">The trans size y.</param>
/// <param name="dY">The d y.</param>
/// <param name="gap">The gap.</param>
/// <returns><c>true</c> if any child was modified, <c>false</c> otherwise.</returns>
public override bool ProcessChildren(double TransSizeY, int dY, int gap)

{
bool modified = false;
int v = 0;
for (int i = 0; i < Children.Count; ++i)
{
   GraphNodeBase s = Children[i];
   // The call is on the right of |=, so every child is processed even after one reports a change.
   // anup() is read after that processing.
   modified |= s.ProcessChildren(TransSizeY, dY, gap);
   v += s.anup();
}

// anuo receives the sum over all children, which is 0 when there are none.
anuo(v);
return modified;
}
/// <summary>
/// Passes the list through every child node.
/// </summary>
/// <param name="list">The list.</param>
/// <returns>The resulting list.</returns>
public override System.Collections.Generic.List<MatchBranch> ChainBranches(System.Collections.Generic.List<MatchBranch> list)

{
foreach (GraphNodeBase op in GetChildren())
{
   // Each child receives the previous child's result. With no children the list comes back
   // unchanged.
   list = op.ChainBranches(list);
}
return list;
}
/// <summary>
/// resets position indexes
/// </summary>
public void ReleaseChildren()

{
foreach (GraphNodeBase x in Children)
   x.anuu();
}
/// <summary>
/// keeps the lowest non-negative position
/// </summary>
/// <param name="val">The val.</param>
private void UpdateLowestPosition(int val)

{
// Negative values are ignored, and a negative current value counts as unset. Starting from -1, the
// values 7, 3, -2 leave 3.
if (val >= 0)
    if (anuv() >= 0)
    {
        if (val < anuv())
            anut(val);
    }
    else
        anut(val);
}
}
internal sealed class IndexCursor

{
/// <summary>
/// Borders to iterate over
/// </summary>
private int[] borders;

/// <summary>
/// Current offset
/// </summary>
private int currentOffset;

/// <summary>
/// Current item number
/// </summary>
private int currentIndex;
/// <summary>
/// Initializes a new instance of the <see cref="IndexCursor" /> class.
/// </summary>
/// <param name="i">i.</param>
public IndexCursor(int[] i)

{
	// The array is kept as given, not copied. Borders are read in array order, so they must be
	// ascending for each gap to reach the nearest border.
	borders = i;
}
/// <summary>
/// Get distance to the next border
/// </summary>
/// <returns>System.Int32.</returns>
public int GetNextGap()

{
// currentIndex only moves forward, so borders at or below the offset are skipped for good. With
// {4,10} at offset 0 the gap is 4, and after Advance(4) it is 6. -1 means no border remains.
for (; currentIndex < borders.Length; ++currentIndex)
{
    if (borders[currentIndex] > currentOffset)
    {
        return borders[currentIndex] - currentOffset;
    }
}
return -1;
}
/// <summary>
/// Check existence of next border
/// </summary>
/// <returns><c>true</c> if a next border exists, <c>false</c> otherwise.</returns>
public bool HasNext()

{
// Moves currentIndex past passed borders just as GetNextGap does.
for (; currentIndex < borders.Length; ++currentIndex)
{
    if (borders[currentIndex] > currentOffset)
        return true;
}

return false;
}
/// <summary>
/// add offset
/// </summary>
/// <param name="i">I.</param>
public void Advance(int i)

{
currentOffset += i;
}
}
