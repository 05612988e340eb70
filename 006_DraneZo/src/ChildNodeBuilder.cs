/// <summary>
/// Fills ceng with one hzo per item of cene.hazk(), and throws ldn as soon as an item is not an
/// hnr.
/// </summary>
internal sealed class ChildNodeBuilder : his
{
	protected override void BindChildren()
	{
		ceng = new abij[cene.hazk().Count];
		for (int i = 0; i < cene.hazk().Count; i++)
		{
			hnr child = cene.hazk()[i] as hnr;
			if (child == null)
			{
				throw new ldn(string.Format(StringTable.bcuv(516031723), cene.hazh()));
			}
			ceng[i] = new hzo(child, cene);
		}
	}
}
