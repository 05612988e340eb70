/// <summary>
/// Contract whose single Emit method takes an object and a grr.
/// </summary>
internal interface IEmitter
{
	void Emit(object p0, grr p1);
}
