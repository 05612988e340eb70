/// <summary>
/// Attaches an ngw of T0, where T0 must be an aaii.
/// </summary>
internal interface IAttachable<T0> where T0 : aaii
{
	void Attach(ngw<T0> p0);
}
