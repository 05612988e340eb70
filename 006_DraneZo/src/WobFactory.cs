/// <summary>
/// One shared instance, created at class initialization and returned by GetInstance.
/// </summary>
internal sealed class WobFactory : yyj<wob>
{
	private static readonly WobFactory instance = new WobFactory();

	internal static WobFactory GetInstance()
	{
		return instance;
	}
}
