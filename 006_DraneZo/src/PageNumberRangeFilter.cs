/*
 * Filter taking two epq operands and one abx operand. It appends every page number in the
 * inclusive range to the abx entry found under a fixed name.
 */
using System;

[Serializable]
internal sealed class PageNumberRangeFilter : dzf
{
	private bool initialized;

	public PageNumberRangeFilter()
	{
		if (!initialized)
		{
			InitializeOperandTypes();
			initialized = true;
		}
	}

	private void InitializeOperandTypes()
	{
		cxoz = new Type[3]
		{
			typeof(epq),
			typeof(epq),
			typeof(abx)
		};
	}

	public override string __ncf7737a128b713bdbe7bcac7()
	{
		return StringDecoder.cnxq(-1297980281);
	}

	public override bool Filter(hqd context)
	{
		abx source = context.__n51678f91a0da35a879ab30f7();
		// The first value read is the range end and the second is its start; for example, reading
		// 5 and then 3 appends 3, 4 and 5.
		int last = context.__nc8beb2ba1b5592c13e1b46c5().__n30fd900b7e606081b8fd734b();
		int first = context.__nc8beb2ba1b5592c13e1b46c5().__n30fd900b7e606081b8fd734b();
		if (last < first)
		{
			tup.fgvo(context, new pcy());
		}
		abx target = source.__n7129d9b202c96bb1a1a9877e(StringDecoder.cnxq(-1297996189));
		if (target != null)
		{
			// When last is below first the loop condition fails at once, so nothing is appended.
			for (int page = first; page < last + 1; page++)
			{
				epq number = new epq(page);
				target.__ndb5b43bdc1ffed4529f544cd(number);
			}
		}
		return true;
	}
}
