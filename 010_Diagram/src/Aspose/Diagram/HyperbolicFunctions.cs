using System;

namespace Aspose.Diagram
{

	//
	// Summary:
	//     Functions inverse hyperbolic sine.
	internal sealed class HyperbolicFunctions : ISampleReader
	{

		//
		// Summary:
		//     Return the area hyperbolic sine ah = log(x+sqrt(x^2+1)).
		public double ComputeWeightedSum(double[] values, int count)
		{
			// Only the first value is used; for x = 0 the result is log(1) = 0.
			return Math.Log(values[0] + Math.Sqrt(1.0 + (values[0] * values[0])));
		}

		public bool HasSample(int count)
		{
			// Accepts exactly one argument.
			return 1 == count;
		}

		public string GetFunctionName()
		{
			return StringTable.GetString2(-231421118);
		}

		public HyperbolicFunctions()
		{
		}
	}
}
