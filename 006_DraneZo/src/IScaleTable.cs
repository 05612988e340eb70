/// <summary>
/// Array of 32bit floats 
/// </summary>
internal interface IScaleTable : ICounterSource
{
	/// <summary>
	/// Gets or sets floats array values
	/// </summary>
	new float this[int index]
	{
		get;
		set;
	}

	/// <summary>
	/// Gets or sets floats array values
	/// </summary>
	new float this[long index]
	{
		// The long indexer admits positions beyond int.MaxValue; both indexers hide inherited
		// ones.
		get;
		set;
	}
}
