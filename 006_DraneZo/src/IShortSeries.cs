/// <summary>
/// Series of short values that can be read and written by either an int or a long index.
/// </summary>
internal interface IShortSeries : IPositioned
{
	short this[int index]
	{
		get;
		set;
	}

	short this[long index]
	{
		get;
		set;
	}
}
