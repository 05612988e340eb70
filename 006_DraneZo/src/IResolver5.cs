/// <summary>
/// Resolves an ubx into an lph.
/// </summary>
internal interface IResolver5
{
	lph Resolve(ubx source);
}
