/// <summary>
/// Tries to handle an exception raised for a page, reporting an ErrorResolution through its out
/// parameter.
/// </summary>
internal interface IErrorHandler2

{
	bool TryHandle(Page3 page, System.Exception exception, out ErrorResolution resolution);

}
