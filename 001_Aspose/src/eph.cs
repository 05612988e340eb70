/// <summary>
/// Two holders with no behaviour: EmptyHolder has no state, and KuaHolder carries one Element field
/// that starts out null.
/// </summary>
internal sealed class EmptyHolder
{
	public EmptyHolder()
	{
	}
}

internal sealed class KuaHolder
{
	internal SizedElement Element;

	public KuaHolder()
	{
	}
}
