/// <summary>
/// Render takes three arguments, and Clone returns another IRenderer2.
/// </summary>
internal interface IRenderer2
{
	void Render(vea p0, fuk p1, uai p2);

	IRenderer2 Clone();
}
