/*
 * Holds cached conditional-formatting calculation data: duplicate flags, sorted values and
 * minimum/maximum bounds.
 */
using Aspose.Cells.Collections;


namespace Aspose.Cells
{
	internal class ConditionalFormattingCalcDataCache
	{
		internal BoolArray UniDupFlags;
		internal double[] SortedValues;
		internal double MinValue;
		internal double maxValue;
		/// <summary>
		/// Marks whether the minimum and maximum values have been computed.
		/// </summary>
		internal bool InitedMaxMin = false;
	}
}
