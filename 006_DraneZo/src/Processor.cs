/// <summary>
/// Process hands one new oky to the container twice, once cast to Item, and always returns true.
/// </summary>
[System.Serializable]
internal sealed class Processor : srm
{
	public override string GetDisplayName()
	{
		return StringTable2.GetString2(2122039053);
	}

	public override bool Process(Container container)
	{
		oky item = new oky();
		container.__n1645f0c81c2e013f07810dcb(item);
		container.__n5584a52501c5e8b4cd83ff9a((Item)item);
		return true;
	}
}
