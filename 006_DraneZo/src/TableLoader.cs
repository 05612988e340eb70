/// <summary>
/// Load fills gayz.dgkq, dgkr and dgks from the last slot to the first, reading two container
/// values per slot and raising gayz.dgkn to the largest first-value number seen.
/// </summary>
[System.Serializable]
internal sealed class TableLoader : xmq
{
	public override string GetDisplayName()
	{
		return StringTable2.GetString2(2122279859);
	}

	public override bool Load(Container container)
	{
		for (int i = 0; i < gayz.dgkq.Length; i++)
		{
			zfo value = container.__n94adb5929b792361dcdb3e84();
			if (value.__n2887e6f5101af420af4087b8() > gayz.dgkn)
			{
				gayz.dgkn = value.__n2887e6f5101af420af4087b8();
			}
			int num = value.__n2887e6f5101af420af4087b8();
			int num2 = gazc(value);
			value = container.__n94adb5929b792361dcdb3e84();
			int num3 = gazc(value);
			gayz.dgkq[gayz.dgkq.Length - 1 - i] = num3;
			gayz.dgkr[gayz.dgkq.Length - 1 - i] = num2;
			gayz.dgks[gayz.dgkq.Length - 1 - i] = num;
		}
		return true;
	}
}
