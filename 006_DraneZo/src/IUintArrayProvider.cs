/// <summary>
/// Returns a uint array through one parameterless method.
/// </summary>
internal interface IUintArrayProvider
{
	uint[] GetUintArray();
}
