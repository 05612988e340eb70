/// <summary>
/// The value is set only by the constructor; the base is given 5 and 21.
/// </summary>
internal sealed class IntValueNode : ShapeBase
{
	#region Fields

	private int value;

	#endregion

	#region Constructors

	/// <summary>
	/// Initializes a new instance of the <see cref="IntValueNode"/> class.
	/// </summary>
	/// <param name="markerType">The value.</param>
	public IntValueNode(int markerType)
		: base(5, 21)
	{
		value = markerType;
	}
	#endregion

	#region Public Properties

	/// <summary>
	/// Gets the value.
	/// </summary>
	public int GetValue()
	{
		return value;
	}

	#endregion
}
