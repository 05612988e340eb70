/*
 * Implements ISampleReader with fixed answers: ComputeWeightedSum returns e, and HasSample is true
 * only for index 0.
 */
namespace Aspose.Diagram
{
	internal sealed class MathFunctions4 : ISampleReader
	{
		public MathFunctions4()
		{
		}

		public double ComputeWeightedSum(double[] samples, int count)
		{
			return 2.718281828459045;
		}

		public bool HasSample(int index)
		{
			return index == 0;
		}

		public string GetName()
		{
			return StringTable.GetString2(-231450797);
		}
	}
}
