/// <summary>
/// Action that holds a slot index, which is -1 until SetSlotIndex or ParseArgument sets it.
/// ParseArgument drops the first two characters and the last one and parses the rest as an integer,
/// so "ab12)" yields 12. Accept pushes context state for index 0, pops it for 1 and otherwise does
/// nothing.
/// </summary>
internal sealed class SlotAction : NumberFormatterBase
{
	private int slotIndex = -1;

	public SlotAction()
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.DecodeString(1581199227);
	}

	public int GetSlotIndex()
	{
		return slotIndex;
	}

	public void SetSlotIndex(int index)
	{
		slotIndex = index;
	}

	public override int ParseArgument(string text)
	{
		slotIndex = int.Parse(text.Substring(2, text.Length - 1 - 2));
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		if (slotIndex == 0)
		{
			context.PushState();
			return;
		}
		if (slotIndex == 1)
		{
			context.PopState();
		}
	}

	public override string ToString()
	{
		string text = NumberFormatterBase.DefaultLabel;
		string text2 = StringDecoder2.DecodeString(1581199117);
		string text3 = StringDecoder2.DecodeString(1580711850);
		return text + text2.Replace(text3, slotIndex.ToString());
	}
}
