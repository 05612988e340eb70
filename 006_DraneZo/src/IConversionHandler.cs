/// <summary>
/// Two try-methods on an element node, each returning success as a bool and handing back its result
/// through a ref parameter.
/// </summary>
internal interface IConversionHandler
{
	bool TryConvert(IElementNode element, ref IItemAccessor accessor);

	bool TryResolve(IElementNode element, ref oha result);
}
