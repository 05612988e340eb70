/// <summary>
/// Returns its contents as an array of uint.
/// </summary>
internal interface IUintTable
{
	uint[] GetValues();
}
