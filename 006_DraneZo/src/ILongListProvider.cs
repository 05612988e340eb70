/// <summary>
/// Returns a List of long values through a single GetValues method.
/// </summary>
internal interface ILongListProvider

{
	System.Collections.Generic.List<long> GetValues();

}
