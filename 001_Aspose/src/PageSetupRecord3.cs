/*
 * Builds a two-byte record with tag 51 whose first byte codes the size type: Full 3, Fit 2, Custom
 * 1, and 0 otherwise.
 */
using Aspose.Cells;
using System.Reflection.Emit;

internal sealed class PageSetupRecord3 : TaggedBlock
{
	internal PageSetupRecord3(PrintSizeType sizeType)
	{
		SetTag((short)51);
		SetSize((short)2);
		Data = new byte[2];
		switch (sizeType)
		{
		case PrintSizeType.Full:
			Data[0] = 3;
			break;
		case PrintSizeType.Fit:
			Data[0] = 2;
			break;
		case PrintSizeType.Custom:
			Data[0] = 1;
			break;
		}
	}
}
