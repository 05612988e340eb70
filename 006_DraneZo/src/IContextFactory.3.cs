/// <summary>
/// Factory whose single Create call returns an rko.
/// </summary>
internal interface IContextFactory
{
	rko Create();
}
