/// <summary>
/// A fixed-length sequence: every index lookup and every position search returns chgx()[0],
/// FindItem pairs it with 1, and the maximum distance is infinite.
/// </summary>
internal sealed class SingleEntrySequence : jfb
{
	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsFixedLength()
	{
		return true;
	}

	public override IDocumentContext GetItem(int index)
	{
		return chgx()[0];
	}

	public override System.Tuple<int, IDocumentContext> FindItem(float position)
	{
		return System.Tuple.Create(1, chgx()[0]);
	}

	public override float GetMaxDistance(float value)
	{
		return float.PositiveInfinity;
	}
}
