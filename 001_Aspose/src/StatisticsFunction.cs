/*
 * Computes standard deviation, mean absolute deviation, sum of squared deviations, median,
 * skewness and kurtosis over the values that RangeCollector gathers in bfys, of which only the
 * first bfyt are used. The constructors tell the base whether text and logicals count (true only
 * for STDEVA and STDEVPA) and pass a sample flag that is always false. Result then picks the
 * calculation from the function code.
 */
using static adg;
using System;
/// <summary>
/// 支持一个Stdev类型的统计函数
/// </summary>
internal sealed class StatisticsFunction : RangeCollector
{
	private WorksheetFunctionCode functionCode;
	public StatisticsFunction(WorksheetFunctionCode name, bool isArray) : base(64, CountsTextAndLogicals(name), IsSampleMode(name), isArray)
	{
		functionCode = name;
	}
	public StatisticsFunction(int code, WorksheetFunctionCode name, bool isArray) : base(code, CountsTextAndLogicals(name), IsSampleMode(name), isArray)
	{
		functionCode = name;
	}
	private static bool CountsTextAndLogicals(WorksheetFunctionCode mde)
	{
		if (mde == WorksheetFunctionCode.STDEVPA || mde == WorksheetFunctionCode.STDEVA)
		{
			return true;
		}
		return false;
	}
	private static bool IsSampleMode(WorksheetFunctionCode mde)
	{
		return false;
	}
	/// <summary>
	/// 按不同的方法取值
	/// </summary>
	/// <returns></returns>
	[global::System.Runtime.CompilerServices.SpecialName]
	public override FormulaValue2 Result()
	{
		switch (functionCode)
		{
			case WorksheetFunctionCode.STDEV:
			case WorksheetFunctionCode.DSTDEV:
			case WorksheetFunctionCode.STDEVA:
			case WorksheetFunctionCode.STDEV_S:
				// Sample forms need at least two values and population forms at least one, or agrw
				// is returned; AVEDEV and MEDIAN return agsa when there are no values.
				if (bfyt > 1)
				{
					//采取STD.S算法处理
					return new NumberValue(Statistics.SampleStdDev(bfys, 0, bfyt));
				}
				return ErrorValue.agrw;
			case WorksheetFunctionCode.STDEVP:
			case WorksheetFunctionCode.DSTDEVP:
			case WorksheetFunctionCode.STDEVPA:
			case WorksheetFunctionCode.STDEV_P:
				//取得STD.P函数
				if (bfyt > 0)
				{
					return new NumberValue(Statistics.PopulationStdDev(bfys, 0, bfyt));
				}
				return ErrorValue.agrw;
			case WorksheetFunctionCode.AVEDEV:
				//取得AVEDEV函数
				if (bfyt > 0)
				{
					return new NumberValue(Statistics.MeanAbsoluteDeviation(bfys, 0, bfyt));
				}
				return ErrorValue.agsa;
			case WorksheetFunctionCode.DEVSQ:
				//取得DEVSQ值
				return new NumberValue(Statistics.SumSquaredDeviations(bfys, 0, bfyt));
			case WorksheetFunctionCode.MEDIAN:
				//取得MEDIAN
				return Median();
			case WorksheetFunctionCode.SKEW:
				return Statistics.Skewness(bfys, 0, bfyt);
			case WorksheetFunctionCode.KURT:
				return Statistics.Kurtosis(bfys, 0, bfyt);
			default:
				// Any code not listed here gives null.
				return null;
		}
	}
	private FormulaValue2 Median()
	{
		//取得MEDIAN
		if (bfyt > 0)
		{
			// Sorting reorders bfys in place. For 3,1,4,2 the sorted values are 1,2,3,4, bfyt is
			// even, middle is 2, and the result is (2+3)/2 = 2.5; with five values the middle one
			// at index 2 is returned.
			Array.Sort(bfys, 0, bfyt);
			if (bfyt % 2 == 0)
			{
				int middle = bfyt / 2;
				return new NumberValue((bfys[middle - 1] + bfys[middle]) / 2);
			}
			else
			{
				return new NumberValue(bfys[bfyt / 2]);
			}
		}
		return ErrorValue.agsa;
	}
}
