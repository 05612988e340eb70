/// <summary>
/// Reports whether it is reset and can be reset, and exposes its state as an ISymbolMap.
/// </summary>
internal interface IResettable
{bool IsReset();
	bool CanReset();
	ISymbolMap GetState();
}
