/// <summary>
/// Exposes two separate arrays, one of ErrorRecord values and one of ChildNode values.
/// </summary>
internal interface IArrayHolder

{
	ErrorRecord[] GetFirst();

	ChildNode[] GetSecond();

}
