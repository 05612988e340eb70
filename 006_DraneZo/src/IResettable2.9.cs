/// <summary>
/// Single operation that resets the implementer.
/// </summary>
internal interface IResettable2 {
	void Reset();
}
