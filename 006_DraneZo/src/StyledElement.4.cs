/// <summary>
/// Holds line weight, fill, stroke and an emptiness flag. Only subclasses can set them through the
/// protected setters. Fill and stroke stay null until set.
/// </summary>
internal abstract class StyledElement : RenderBase, IEmptyCheck
{
	#region Fields

	private float lineWeight;

	private FillDescriptor fillStyle;

	private StrokeDescriptor strokeStyle;

	/// <summary>
	/// Written only by SetVisible: passing true makes IsEmpty return true. Defaults to false.
	/// </summary>
	private bool empty;

	#endregion

	#region Public Properties

	/// <summary>
	/// Gets the line weight.
	/// </summary>
	/// <value>The line weight.</value>
	public float GetLineWeight()
	{
		return lineWeight;
	}

	/// <summary>
	/// Sets the line weight.
	/// </summary>
	/// <value>The line weight.</value>
	protected void SetLineWeight(float order)
	{
		lineWeight = order;
	}

	/// <summary>
	/// Gets the fill style.
	/// </summary>
	/// <value>The fill style.</value>
	public FillDescriptor GetFillStyle()
	{
		return fillStyle;
	}

	/// <summary>
	/// Sets the fill style.
	/// </summary>
	/// <value>The fill style.</value>
	protected void SetFillStyle(FillDescriptor value)
	{
		fillStyle = value;
	}

	/// <summary>
	/// Gets the stroke style.
	/// </summary>
	/// <value>The stroke style.</value>
	public StrokeDescriptor GetStrokeStyle()
	{
		return strokeStyle;
	}

	/// <summary>
	/// Sets the stroke style.
	/// </summary>
	/// <value>The stroke style.</value>
	protected void SetStrokeStyle(StrokeDescriptor visited)
	{
		strokeStyle = visited;
	}

	/// <summary>
	/// Gets the flag.
	/// </summary>
	/// <value>The flag.</value>
	[System.Runtime.CompilerServices.SpecialName]
	public bool IsEmpty()
	{
		return empty;
	}

	/// <summary>
	/// Sets the flag.
	/// </summary>
	/// <value>The flag.</value>
	protected void SetVisible(bool inheritable)
	{
		empty = inheritable;
	}

	#endregion

	#region Internal Methods

	/// <summary>Modifies a specific property.</summary>
	/// <param name="ptyType">Type of the pty.</param>
	/// <param name="value">The value.</param>
	internal abstract void Render(ushort ptyType, PackedReader value);

	#endregion
}
