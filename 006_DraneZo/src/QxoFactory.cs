/// <summary>
/// One shared instance, created at class initialization and returned by GetInstance.
/// </summary>
internal sealed class QxoFactory : yyj<qxo>
{
	private static readonly QxoFactory instance = new QxoFactory();

	internal static QxoFactory GetInstance()
	{
		return instance;
	}
}
