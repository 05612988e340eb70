/// <summary>
/// Each call returns a new DefaultSessionFactory as the default ISessionFactory.
/// </summary>
internal static class ElementFactory3
{
	public static ISessionFactory CreateDefault()
	{
		return new DefaultSessionFactory();
	}
}
