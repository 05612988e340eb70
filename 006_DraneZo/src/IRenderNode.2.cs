/// <summary>
/// Describes a node in a render tree. It exposes the node's parent, name and depth, its box,
/// position and width, its size limits, overflow, opacity, z-index and display mode. It also has
/// floating and replaced flags, and gives children by integer key or by index.
/// </summary>
internal interface IRenderNode
{
	IRenderNode GetParent();
	string GetName();
	int GetDepth();
	bool IsReplaced();
	IElementNode2 GetBox();
	double GetWidth();
	bool IsFloating();
	System.Collections.Generic.Dictionary<int, RenderNodeEntry> GetChildMap();
	double GetTop();
	double GetLeft();
	IMatrix GetMinSize();
	IMatrix GetMaxSize();
	OverflowMode GetOverflow();
	double GetOpacity();
	double GetZIndex();
	DisplayMode GetDisplay();
	IScalarReader GetChildAt(int index);
}
