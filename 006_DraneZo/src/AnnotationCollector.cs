/*
 * Records each visited path that has a clip path, together with the element currently entered and
 * a new element whose fill is that clip adjusted to the path's measured bounds. When the
 * end-of-stream node is left, it applies the records, replacing the path with the new element in
 * that parent.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class AnnotationCollector : NodeVisitor8
{
	private StyledElement3 current;
	private List<CompositeNode4[]> pending = new List<CompositeNode4[]>();
	public AnnotationCollector()
	{
	}
	public override void LeaveEos(SizedItem clip)
	{
		// Each record is {parent, path, replacement}, applied in the order the paths were visited.
		foreach (CompositeNode4[] path in pending)
		{
			path[0].RemoveChild(path[1]);
			path[0].AddChild(path[2]);
		}
		// Clearing keeps a later pass from reapplying the same swaps.
		pending.Clear();
	}
	public override void EnterRwd(StyledElement3 ctm)
	{
		current = ctm;
	}
	public override void LeaveRwd(StyledElement3 ctm)
	{
		current = null;
	}
	public override void VisitPath(GraphicsPath2 path)
	{
		if (path.GetClipPath() != null)
		{
			StyledElement3 ctm = new StyledElement3();
			RectangleF bounds = LayoutTreeBuilder.MeasureBounds(path);
			ctm.SetFill(LayoutTreeBuilder.AdjustBounds(path.GetClipPath(), bounds));
			pending.Add(new CompositeNode4[] { current, path, ctm });
		}
	}
}
