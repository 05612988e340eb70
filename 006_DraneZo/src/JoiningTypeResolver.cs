/// <summary>
/// Maps an integer to a JoiningType by comparing it against ascending upper bounds and sending it
/// to the first of thirteen tables whose bound it is below, each fetched as a shared instance from
/// ServiceLocator. For example, 1700 is not below 1660 but is below 1724, so JoiningTable01 answers
/// it. Negative values fall to the first table. Values of 125260 or more get NON_JOINING without
/// any lookup. The bounds must stay in ascending order, because the first match wins.
/// </summary>
internal sealed class JoiningTypeResolver : IPageLookup
{
	public JoiningType GetJoiningType(int a)
	{
		if (a < 1660)
		{
			return ServiceLocator<JoiningTable>.GetInstance().GetJoiningType(a);
		}
		if (a < 1724)
		{
			return ServiceLocator<JoiningTable01>.GetInstance().GetJoiningType(a);
		}
		if (a < 1837)
		{
			return ServiceLocator<JoiningTable02>.GetInstance().GetJoiningType(a);
		}
		if (a < 1998)
		{
			return ServiceLocator<JoiningTable03>.GetInstance().GetJoiningType(a);
		}
		if (a < 2147)
		{
			return ServiceLocator<JoiningTable04>.GetInstance().GetJoiningType(a);
		}
		if (a < 6182)
		{
			return ServiceLocator<JoiningTable05>.GetInstance().GetJoiningType(a);
		}
		if (a < 6246)
		{
			return ServiceLocator<JoiningTable06>.GetInstance().GetJoiningType(a);
		}
		if (a < 6315)
		{
			return ServiceLocator<JoiningTable07>.GetInstance().GetJoiningType(a);
		}
		if (a < 43124)
		{
			return ServiceLocator<JoiningTable08>.GetInstance().GetJoiningType(a);
		}
		if (a < 68498)
		{
			return ServiceLocator<JoiningTable09>.GetInstance().GetJoiningType(a);
		}
		if (a < 69439)
		{
			return ServiceLocator<JoiningTable10>.GetInstance().GetJoiningType(a);
		}
		if (a < 125195)
		{
			return ServiceLocator<JoiningTable11>.GetInstance().GetJoiningType(a);
		}
		if (a < 125260)
		{
			return ServiceLocator<JoiningTable12>.GetInstance().GetJoiningType(a);
		}
		return JoiningType.NON_JOINING;
	}
}
