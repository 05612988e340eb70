/*
 * An operator that takes two integers in turn from a and shifts the second by the first. The shift
 * goes left when the count is zero or positive and right by its absolute value when negative; the
 * result is passed back to a.
 */
using System;

[Serializable]
internal sealed class ShiftOperatorState : gpo
{
	private bool initialized;

	public ShiftOperatorState()
	{
		if (!initialized)
		{
			InitializeArgumentTypes();
			initialized = true;
		}
	}

	public override string __ncf7737a128b713bdbe7bcac7()
	{
		return StringDecoder.cnxq(-1297992062);
	}

	private void InitializeArgumentTypes()
	{
		cxoz = new Type[2]
		{
			typeof(epq),
			typeof(epq)
		};
	}

	public override bool ExecuteShift(hqd a)
	{
		// The first value taken is the count. For example, num = -2 and num2 = 8 give 8 >> 2 = 2,
		// while num = 3 and num2 = 1 give 1 << 3 = 8.
		int num = a.__nc8beb2ba1b5592c13e1b46c5().__n878fa8535ab101765747d4fd();
		int num2 = a.__nc8beb2ba1b5592c13e1b46c5().__n878fa8535ab101765747d4fd();
		if (num < 0)
		{
			a.__nb523f9b7cccc74662ac2b7ac(num2 >> Math.Abs(num));
		}
		else
		{
			a.__nb523f9b7cccc74662ac2b7ac(num2 << num);
		}
		return true;
	}
}
