/*
 * A tree node that holds four line segments, a bounding box derived from them, an optional element
 * group, and visibility and mark flags. AddChild links parent and child in both directions, and
 * the indexer and ChildCount read the children in insertion order.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class LayoutNode11
{
	private ElementGroup _shapePart;
	private RectangleF _shapeMBox;
	private LineSegment6 _shapeTopLeft;
	private LineSegment6 _shapeTopRight;
	private LineSegment6 _shapeBottomLeft;
	private LineSegment6 _shapeBottomRight;
	private bool _isPrimary;
	private LayoutNode11 _parent;
	private readonly bool _previewMaterial;
	/// <summary>
	/// Nodes start out visible.
	/// </summary>
	private bool _play = true;
	private readonly List<LayoutNode11> _children = new List<LayoutNode11>();
	internal LayoutNode11(LineSegment6 topleft, LineSegment6 topright, LineSegment6 bottomleft, LineSegment6 bottomright, bool previewMaterial) {
		this._shapeTopLeft = topleft;
		this._shapeBottomLeft = bottomleft;

		this._shapeTopRight = topright;
		this._shapeBottomRight = bottomright;
		this._previewMaterial = previewMaterial;

		// The box takes its left from the first segment's left end, its top from the second's top
		// end, its right from the third's right end and its bottom from the fourth's bottom end;
		// only the constructor sets it.
		this._shapeMBox = RectangleF.FromLTRB(topleft.GetLeftEnd().X, topright.GetTopEnd().Y, bottomleft.GetRightEnd().X, bottomright.GetBottomEnd().Y);
	}

	internal void AddChild(LayoutNode11 item) {
		this._children.Add(item);
		item._parent = this;
	}

	internal LayoutNode11 this[int index] {
		get => this._children[index];
	}

	internal int ChildCount() {
		return this._children.Count;
	}

	internal bool IsFixed() {
		return this._previewMaterial;
	}

	internal LineSegment6 Left() {
		return this._shapeTopLeft;
	}

	/// <summary>
	/// Right returns the third constructor argument (bottomleft), while Top and Bottom return the
	/// second and fourth.
	/// </summary>
	internal LineSegment6 Right() {
		return this._shapeBottomLeft;
	}

	internal LineSegment6 Top() {
		return this._shapeTopRight;
	}

	internal LineSegment6 Bottom() {
		return this._shapeBottomRight;
	}

	internal RectangleF Bounds() {
		return this._shapeMBox;
	}

	internal ElementGroup Layout() {
		// Throws ArgumentNullException until an element group has been set through Layout(value).
		return this._shapePart ?? throw new System.ArgumentNullException(StringDecoder2.DecodeString(1580670703));
	}

	internal void Layout(ElementGroup value) {
		this._shapePart = value;
	}

	internal bool IsVisible() {
		return this._play;
	}

	internal void IsVisible(bool value) {
		this._play = value;
	}

	public bool IsMarked() {
		return this._isPrimary;
	}

	public void IsMarked(bool value) {
		this._isPrimary = value;
	}
}
