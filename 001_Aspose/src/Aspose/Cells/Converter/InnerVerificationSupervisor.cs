/*
 * Holds three flags. Clear resets them, and EnsureIfAllMethodsInvoked returns 0x100 only when
 * MethodCalledFlag1 is 0x80 and MethodCalledFlag2 is false, and 0x1000 otherwise.
 */
using System;
namespace Aspose.Cells.Converter
{
	class InnerVerificationSupervisor
	{
		internal int MethodCalledFlag1 = 0;
		internal bool MethodCalledFlag2 = false;
		internal int SignatureInvalidFlag = 0;

		internal void Clear()
		{
			MethodCalledFlag1 = 0x30;
			MethodCalledFlag2 = true;
			SignatureInvalidFlag = 0;
		}

		internal int EnsureIfAllMethodsInvoked()
		{
			if (MethodCalledFlag1 == 0x80 && !MethodCalledFlag2)
			{
				return 0x100;
			}
			return 0x00001000;
		}
	}
}
