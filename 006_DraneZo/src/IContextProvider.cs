/// <summary>
/// Supplies a ContextSettings object through a single getter.
/// </summary>
internal interface IContextProvider
{
	ContextSettings GetSettings();
}
