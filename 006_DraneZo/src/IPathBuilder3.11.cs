/// <summary>
/// Builds paths from DOM nodes: segments, points and corners, plus inserting relative to a
/// reference node or removing, within a parent.
/// </summary>
internal interface IPathBuilder3
{
	void AddSegment(DomNodeBase start, DomNodeBase end);

	void AddPoint(DomNodeBase point);

	void Insert(DomNodeBase node, DomNodeBase reference, ParentNode parent, bool before);

	void Remove(DomNodeBase node, ParentNode parent);

	void AddCorner(DomNodeBase corner);
}
