/*
 * Holds a shape's layout values: size, pin and local pin positions, rotation, scale, fill color,
 * group ID, alignment and visibility. Sizes and positions are stored as integers and converted to
 * and from doubles by UnitConverter4, with separate conversions for sizes and for positions. A
 * nested ShapeLayoutNode links this object into a ParentContext tree under the given parent, and
 * the LayoutBox is built on that node.
 */
using System.Drawing;
using Aspose.Diagram;

sealed class ShapeLayout2
{
	private ParentContext context;
	private LayoutBox layout;
	private Color fillColor;
	private int groupId;
	internal int pinX;
	internal int width;
	internal int height;
	internal RectangleAlignmentType alignment;
	private int locPinX;
	private int locPinY;
	private double rotation;
	private double scale;
	/// <summary>
	/// Visible by default. Every other field starts at its type's default value.
	/// </summary>
	internal bool visible = true;

	public ShapeLayout2(ParentContext parent)
	{
		// The node must exist before the LayoutBox, which is given GetRootLayout() and would
		// otherwise receive null.
		context = new ShapeLayoutNode(this, parent);
		layout = new LayoutBox(GetRootLayout());
	}

	public LayoutBox GetLayout()
	{
		return layout;
	}

	public void SetLayout(LayoutBox value)
	{
		layout = value;
	}

	public Color GetFillColor()
	{
		return fillColor;
	}

	public void SetFillColor(Color value)
	{
		fillColor = value;
	}

	public int GetGroupId()
	{
		return groupId;
	}

	public void SetGroupId(int value)
	{
		groupId = value;
	}

	public double GetWidth()
	{
		return UnitConverter4.ToDouble(width);
	}

	public void SetWidth(double value)
	{
		width = UnitConverter4.ToInt(value);
	}

	public double GetHeight()
	{
		return UnitConverter4.ToDouble(height);
	}

	public void SetHeight(double value)
	{
		height = UnitConverter4.ToInt(value);
	}

	public double GetPinX()
	{
		return UnitConverter4.PositionToDouble(pinX);
	}

	public void SetPinX(double value)
	{
		pinX = UnitConverter4.PositionToInt(value);
	}

	internal bool IsVisible()
	{
		return visible;
	}

	internal void SetVisible(bool value)
	{
		visible = value;
	}

	internal RectangleAlignmentType GetAlignment()
	{
		return alignment;
	}

	internal void SetAlignment(RectangleAlignmentType value)
	{
		alignment = value;
	}

	internal double GetLocPinX()
	{
		return UnitConverter4.PositionToDouble(locPinX);
	}

	internal void SetLocPinX(double value)
	{
		locPinX = UnitConverter4.PositionToInt(value);
	}

	internal double GetLocPinY()
	{
		return UnitConverter4.PositionToDouble(locPinY);
	}

	internal void SetLocPinY(double value)
	{
		locPinY = UnitConverter4.PositionToInt(value);
	}

	internal double GetRotation()
	{
		return rotation;
	}

	internal void SetRotation(double value)
	{
		rotation = value;
	}

	internal double GetScale()
	{
		return scale;
	}

	internal void SetScale(double value)
	{
		scale = value;
	}

	/// <summary>
	/// Always false for this layout.
	/// </summary>
	internal bool IsFixed()
	{
		return false;
	}

	internal ParentContext GetRootLayout()
	{
		return context;
	}

	internal string GetLayoutName()
	{
		return StringTable.GetString2(-231451062);
	}

	/// <summary>
	/// ParentContext named by the owner's layout name that keeps a reference back to its owner.
	/// </summary>
	internal sealed class ShapeLayoutNode : ParentContext
	{
		private ShapeLayout2 owner;

		internal ShapeLayoutNode(ShapeLayout2 owner, ParentContext parent)
			: base(owner.GetLayoutName(), parent)
		{
			this.owner = owner;
		}

		internal ShapeLayoutNode(ShapeLayout2 owner)
			: this(owner, null)
		{
		}
	}
}
