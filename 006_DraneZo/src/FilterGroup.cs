/*
 * Holds a node's child property sets along with per-node layout arrays: x and y offsets, shifts,
 * colored rectangles, a light table and two indices, all set and read through plain accessors.
 * Children yields the base extent followed by the stored child list. Each translation entry point
 * funnels into Translate2, which moves the base node and then shifts the stored shifts and
 * rectangles by the same delta.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Linq;
using System.Diagnostics.Contracts;
using System.Drawing;

internal class FilterGroup : NodeTraversal, FlowContainer2, IContentWriter, IPropertySet, IDisposable
{
	private List<IPropertySet> children;
	private Tuple<int, Direction4> indexedSource;
	private List<KeyValuePair<RectangleF, Color>> rectangles;
	private int depth;
	private float[] xOffsets;
	private float[] yOffsets;
	private float[] shifts;
	/// <summary>
	/// Pairs two jagged arrays of entries, each an (int, float, int) tuple paired with a border,
	/// width and color; stored and returned as is.
	/// </summary>
	private Tuple<Tuple<Tuple<int, float, int>, Tuple<Border2, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<Border2, float, Color>>[][]> lightTable;
	private int primaryIndex;
	private int secondaryIndex;

	/// <summary>
	/// Starts with an empty child list and no indexed source; the offset, shift and rectangle
	/// arrays stay null until set.
	/// </summary>
	public FilterGroup (NodeOptions options)
		: base (options)
	{
		this.SetChildren (new List<IPropertySet> ());
		this.SetIndexedSource (null);
	}

	/// <summary>
	/// Reports true unconditionally, whatever the node's state.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsPaused ()
	{
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public List<IPropertySet> GetChildren4 ()
	{
		return this.children;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetChildren (List<IPropertySet> children)
	{
		this.children = children;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public Tuple<int, Direction4> GetIndexedSource ()
	{
		return this.indexedSource;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetIndexedSource (Tuple<int, Direction4> source)
	{
		this.indexedSource = source;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public List<KeyValuePair<RectangleF, Color>> GetRectangles ()
	{
		return this.rectangles;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetRectangles (List<KeyValuePair<RectangleF, Color>> rectangles)
	{
		this.rectangles = rectangles;
	}

	internal int GetDepth()
	{
		return this.depth;
	}

	internal void SetDepth (int depth)
	{
		this.depth = depth;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float[] GetXOffsets ()
	{
		return this.xOffsets;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetXOffsets (float[] x)
	{
		this.xOffsets = x;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float[] GetYOffsets ()
	{
		return this.yOffsets;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetYOffsets (float[] y)
	{
		this.yOffsets = y;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float[] GetShifts ()
	{
		return this.shifts;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetShifts (float[] shifts)
	{
		this.shifts = shifts;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public Tuple<Tuple<Tuple<int, float, int>, Tuple<Border2, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<Border2, float, Color>>[][]> GetLightTable ()
	{
		return this.lightTable;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetLightTable (Tuple<Tuple<Tuple<int, float, int>, Tuple<Border2, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<Border2, float, Color>>[][]> table)
	{
		this.lightTable = table;
	}

	/// <summary>
	/// Also unconditionally true.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsAnimated ()
	{
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetPrimaryIndex ()
	{
		return this.primaryIndex;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetPrimaryIndex (int index)
	{
		this.primaryIndex = index;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetSecondaryIndex ()
	{
		return this.secondaryIndex;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetSecondaryIndex (int index)
	{
		this.secondaryIndex = index;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override NodeKind8 Font()
	{
		return NodeKind8.Svg;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Tuple<string, string> Label ()
	{
		return base.Label ();
	}

	/// <summary>
	/// Items from the base extent come first, then this node's own children, in list order.
	/// </summary>
	public override IEnumerable<IPropertySet> Children ()
	{
		return base.Extent ().Concat <IPropertySet> (this.GetChildren4 ());
	}

	/// <summary>
	/// Both shorter overloads forward to Translate2 with deferred false, so overrides only need to
	/// handle the four-argument form.
	/// </summary>
	protected override void Translate4(float dx, float dy)
	{
		this.Translate2(dx, dy, false, false);
	}

	protected override void Translate3(float dx, float dy, bool internalUpdate)
	{
		this.Translate2(dx, dy, internalUpdate, false);
	}

	/// <summary>
	/// xOffsets and yOffsets are not moved here; only shifts and rectangles follow the translation.
	/// </summary>
	protected override void Translate2 (float dx, float dy, bool internalUpdate, bool deferred)
	{
		base.Translate2 (dx, dy, internalUpdate, deferred);
		// Update the array
		if (dx != 0) {
			for (int i = 0; i < GetShifts ().Length; i++) {
				GetShifts () [i] = GetShifts () [i] + dx;
			}
		}
		if (GetRectangles () != null) {
			// Update the array
			if (dx != 0 || dy != 0) {
				// RectangleF is a struct, so Offset changes only the local copy; a new pair must
				// be stored back or the list keeps the old position.
				for (int i = 0; i < GetRectangles ().Count; i++) {
					KeyValuePair<RectangleF, Color> rectColorPair = GetRectangles () [i];
					RectangleF rect = rectColorPair.Key;
					rect.Offset (dx, dy);
					GetRectangles () [i] = new KeyValuePair<RectangleF, Color> (rect, rectColorPair.Value);
				}
			}
		}
	}
}
