/// <summary>
/// Browser context that runs queries and supplies history, navigator and console.
/// </summary>
internal interface IBrowserContext : INodeFilter2, bto
{
	aays Query(fqu query);

	IObjectLog GetHistory(IBrowserWindow window);

	hzw GetNavigator(IBrowserWindow window);

	sow GetConsole(System.IServiceProvider services);
}
