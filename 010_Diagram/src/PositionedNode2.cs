/// <summary>
/// Abstract base for a node with a fixed name, a changeable location and a visibility flag that
/// starts true; each subclass supplies its own bounds.
/// </summary>
internal abstract class PositionedNode2 : GeometrySegment
{
	private readonly string name;

	public abstract System.Drawing.RectangleF GetBounds();

	private System.Drawing.PointF location = System.Drawing.PointF.Empty;

	private bool visible = true;

	protected PositionedNode2(System.Drawing.PointF location, string name)
	{
		this.location = location;
		this.name = name;
	}
	public System.Drawing.PointF Location()
	{
		return location;
	}

	/// <summary>
	/// Setter overload of Location(), told apart from the getter only by its parameter; it replaces
	/// the stored point as given.
	/// </summary>
	public void Location(System.Drawing.PointF value)
	{
		location = value;
	}

	public string Name()
	{
		return name;
	}
	
	public bool IsVisible()
	{
		return visible;
	}

	public void SetVisible(bool value)
	{
		visible = value;
	}
}
