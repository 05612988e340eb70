/*
 * Fixes the arguments its LabeledIntToken base is built with, adding nothing else.
 */
using Aspose.Diagram;

namespace Aspose.Diagram
{
	internal sealed class CountedRecord : LabeledIntToken
	{
		public CountedRecord() : base(1, StringTable.GetString2(-231447573), 1073741866)
		{}
	}
}
