internal sealed class UintValueNode : ValueBase
{
	#region Fields

	/// <summary>
	/// Stays 0 until SetValue is called.
	/// </summary>
	private uint value;

	#endregion

	#region Public Properties

	/// <summary>
	/// Gets the value.
	/// </summary>
	public uint GetValue()
	{
		return value;
	}

	/// <summary>
	/// Sets the value.
	/// </summary>
	public void SetValue(uint button)
	{
		value = button;
	}

	#endregion
}
