/// <summary>
/// Accumulates the running mean of the values it receives.
/// </summary>
internal sealed class MeanAccumulator : CellValueCoercer
{
	private int count;
	private double mean;

	public MeanAccumulator(bool enableOutputSink, bool enableErrorSink) : base(enableOutputSink, false, enableErrorSink)
	{
	}

	/// <summary>
	/// Both arguments are ignored, and the running count and mean return to empty.
	/// </summary>
	public override void Resize(int offset, int limit) {
		count = 0;
		mean = 0d;
	}

	public override FormulaValue2 Take
	{
		get
		{
			// With nothing counted there is no mean, so a divide-by-zero error is returned.
			if (count < 1)
				return ErrorValue.DivideByZero;
			else
				return new NumberValue(mean);
		}
	}

	protected override bool IsPrimaryAllowed() 
	{
		return false;
	}

	protected override bool IsSecondaryAllowed() 
	{
		return false;
	}

	/// <summary>
	/// An empty value counts as zero: count 3 with mean 4 becomes count 4 with mean 3.
	/// </summary>
	protected override FormulaValue2 ResultEmpty() 
	{
		if (count > 0 && mean != 0d) 
			mean *= (double)count / (count + 1);
		count++;
		
		return null;
	}

	protected override FormulaValue2 ResultFromInt(int records) 
	{
		if (count > 0 && mean != 0d) 
			mean *= (double)count / (count + records);

		count += records;
		
		return null;
	}
	
	/// <summary>
	/// Incremental mean: count 2 with mean 3, adding 6, gives count 3 and mean 3 + 3/3 = 4.
	/// </summary>
	protected override FormulaValue2 ResultFromDouble(double meanVal) 
	{
		count++;
		mean += (meanVal - mean) / count;
		
		return null;
	}

	/// <summary>
	/// Weighted merge: count 2 with mean 3, merged with 4 records of mean 6, gives 3·2/6 + 6·4/6 =
	/// 5 over 6 records.
	/// </summary>
	protected override FormulaValue2 ResultFromDoubleAndInt(double meanVal, int records) 
	{
		mean = mean * ((double)count / ((double)count + (double)records)) + meanVal * ((double)records / ((double)count + (double)records));
		count += records;
		
		return null;
	}
}
