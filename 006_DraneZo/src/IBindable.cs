/// <summary>
/// Binds to an aags, either alone or together with an extra cfq.
/// </summary>
internal interface IBindable
{
	void Bind(aags p0);

	void BindWith(aags p0, cfq p1);
}
