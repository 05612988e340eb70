/*
 * syh is 29 with a seven-byte syg for shared or bhip formulas, otherwise 22 with one byte. syg[0]
 * is 1 on error, and syg[1] ORs in 2 for bhip and 1 for shared.
 */
namespace Aspose.Cells
{
	internal sealed class FormulaFlagsRecord : RecordBase
	{
		internal FormulaFlagsRecord(FormulaValue3 c)
		{
			if (c.bhip || c.IsShared)
			{
				syh = 29;
			}
			else
			{
				syh = 22;
			}
			short length = 1;
			if (c.bhip || c.IsShared)
			{
				length += 6;
			}
			syg = new byte[(int)length];
			if (c.IsError())
			{
				syg[0] = 1;
			}
			if (c.bhip)
			{
				syg[1] = 2;
			}
			if (c.IsShared)
			{
				syg[1] |= 1;
			}
		}
	}
}
