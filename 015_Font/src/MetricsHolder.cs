/// Holds a set of integer values with their accessors.
internal sealed class MetricsHolder
{
	/// <summary>
	/// The seven levels have no validation; any int, including negatives, is stored as given.
	/// </summary>
	private int levelA;

	private int levelB;

	private int levelC;

	private int levelD;

	private int levelE;

	private int levelF;

	private int levelG;

	public int PublicCountA;

	public int PublicCountB;

	public bool PublicFlag;

	/// <summary>
	/// Every level starts at zero, and the public counts and flag keep their default zero and
	/// false, so a fresh holder reads all zeros.
	/// </summary>
	internal MetricsHolder()
	{
		this.SetLevelA(0);
		this.SetLevelB(0);
		this.SetLevelC(0);
		this.SetLevelD(0);
		this.SetLevelE(0);
		this.SetLevelF(0);
		this.SetLevelG(0);
	}

	/// Gets the first value.
	/// <returns>The first value.</returns>
	public int GetLevelA()
	{
		return this.levelA;
	}

	/// Sets the first value.
	/// <param name="dataSize">The value to store.</param>
	internal void SetLevelA(int dataSize)
	{
		// The value is stored as is, with no range check.
		this.levelA = dataSize;
	}

	/// Gets the second value.
	/// <returns>The second value.</returns>
	public int GetLevelB()
	{
		return this.levelB;
	}

	/// Sets the second value.
	/// <param name="dataSize">The value to store.</param>
	internal void SetLevelB(int dataSize)
	{
		this.levelB = dataSize;
	}

	/// Gets the third value.
	/// <returns>The third value.</returns>
	public int GetLevelC()
	{
		return this.levelC;
	}

	/// Sets the third value.
	/// <param name="redLineLength1">The value to store.</param>
	internal void SetLevelC(int redLineLength1)
	{
		this.levelC = redLineLength1;
	}

	/// Gets the fourth value.
	/// <returns>The fourth value.</returns>
	internal int GetLevelD()
	{
		return this.levelD;
	}

	/// Sets the fourth value.
	/// <param name="redLineLength2">The value to store.</param>
	internal void SetLevelD(int redLineLength2)
	{
		this.levelD = redLineLength2;
	}

	/// Gets the fifth value.
	/// <returns>The fifth value.</returns>
	internal int GetLevelE()
	{
		return this.levelE;
	}

	/// Sets the fifth value.
	/// <param name="contentSizeData">The value to store.</param>
	internal void SetLevelE(int contentSizeData)
	{
		this.levelE = contentSizeData;
	}

	/// Gets the sixth value.
	/// <returns>The sixth value.</returns>
	internal int GetLevelF()
	{
		return this.levelF;
	}

	/// Sets the sixth value.
	/// <param name="contentSizeData">The value to store.</param>
	internal void SetLevelF(int contentSizeData)
	{
		this.levelF = contentSizeData;
	}

	/// Gets the seventh value.
	/// <returns>The seventh value.</returns>
	internal int GetLevelG()
	{
		return this.levelG;
	}

	/// Sets the seventh value.
	/// <param name="contentSizeData">The value to store.</param>
	internal void SetLevelG(int contentSizeData)
	{
		this.levelG = contentSizeData;
	}
}
