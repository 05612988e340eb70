internal sealed class SquaredLengthAccumulator : AccumulatorBase
{
	// The running sum of the squares of the current selection.
	private double sumOfSquares;

	public SquaredLengthAccumulator()
	{
	}

	/// <summary>
	///  * Start calculation
	///  
	/// </summary>
	public override void Reset()
	{
	  sumOfSquares = 0.0;
	}

	public override bool IsZeroVector(double x, double y)
	{
	  return x == 0.0 && y == 0.0;
	}

	public override bool IsZeroPoint(double x, double y)
	{
	  return x == 0.0 && y == 0.0;
	}

	/// <summary>
	///  * Adds the current selection to the aggregate.
	///  
	/// </summary>
	public override FormulaValue2 Accumulate(double x, double y)
	{
	  sumOfSquares += x * x + y * y;
	  // Null signals that accumulation continues.
	  return null;
	}

	/// <summary>
	/// Both parts zero stops with false and adds nothing; otherwise the squared length times weight
	/// is added, e.g. (3,4) weight 2 adds 50.
	/// </summary>
	public override FormulaValue2 AccumulateWeighted(double x, double y, int weight)
	{
	  if (x == 0.0)
	  {
		if (y == 0.0)
		{
		  return BoolValue.FalseInstance;
		}
		sumOfSquares += y * y * weight;
	  }
	  else
	  {
		if (y == 0.0)
		{
		  sumOfSquares += x * x * weight;
		}
		else
		{
		  sumOfSquares += (x * x + y * y) * weight;
		}
	  }
	  return null;
	}

	/// <summary>
	///  * Used to retrieve the aggregate when the calculations are finished.
	///  
	/// </summary>
	public override FormulaValue2 GetResult()
	{
	  return new NumberValue(sumOfSquares);
	}

	/// <summary>
	/// Result used when nothing was accumulated, in place of a sum of 0.
	/// </summary>
	public override FormulaValue2 GetZeroResult()
	{
	  return ErrorValue.agrw;
	}
}
