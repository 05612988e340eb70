/// <summary>
/// Builds nine Metrics3 stages. Each stage is indexed by its position, parented to the previous
/// one, and has its bounds linked to that stage's bounds. A separate root stage, created after the
/// loop, becomes parent and bounds link of stage 0. GetStage accepts indices 0 to 8, and the named
/// getters return fixed slots.
/// </summary>
internal sealed class LayoutSet
{
	private Metrics3 rootStage;

	private Metrics3[] stages = new Metrics3[9];

	public LayoutSet()
	{
		for (int i = 0; i < stages.Length; i++)
		{
			stages[i] = new Metrics3();
			stages[i].SetIndex(i);
			if (i > 0)
			{
				stages[i].SetParent(stages[i - 1]);
				stages[i].GetBounds().LinkTo(stages[i - 1].GetBounds());
			}
		}
		rootStage = new Metrics3();
		stages[0].SetParent(rootStage);
		stages[0].GetBounds().LinkTo(rootStage.GetBounds());
	}

	public Metrics3 GetStage(int a)
	{
		return stages[a];
	}

	public Metrics3 GetRootStage()
	{
		return rootStage;
	}

	public Metrics3 GetFirstStage()
	{
		return stages[0];
	}

	public Metrics3 GetSecondStage()
	{
		return stages[1];
	}

	public Metrics3 GetThirdStage()
	{
		return stages[2];
	}

	public Metrics3 GetFourthStage()
	{
		return stages[3];
	}

	public Metrics3 GetFifthStage()
	{
		return stages[4];
	}

	public Metrics3 GetSixthStage()
	{
		return stages[5];
	}

	public Metrics3 GetSeventhStage()
	{
		return stages[6];
	}

	public Metrics3 GetEighthStage()
	{
		return stages[7];
	}

	public Metrics3 GetNinthStage()
	{
		return stages[8];
	}
}
