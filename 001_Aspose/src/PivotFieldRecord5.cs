/*
 * Builds a 12-byte record of type 1061 whose bytes 4 and 8 flag repeated item labels and
 * cgkl.apmr() for a pivot field.
 */
using Aspose.Cells.Pivot;

internal sealed class PivotFieldRecord5 : RecordBase
{
	internal PivotFieldRecord5(PivotField field)
	{
		base.syh = 1061;
		this.syg = new byte[12];
		if (field.IsRepeatItemLabels)
		{
			this.syg[4] = 1;
		}
		if (field.cgkl.apmr())
		{
			this.syg[8] = 1;
		}
	}
}
