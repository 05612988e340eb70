/// <summary>
/// Supplies an Annotation2 as its context through a single getter.
/// </summary>
internal interface IContextProvider
{
	Annotation2 GetContext();
}
