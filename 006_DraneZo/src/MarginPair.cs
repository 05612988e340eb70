/// <summary>
/// Header and Footer are each overloaded as a getter and as a setter taking xra.
/// </summary>
internal interface MarginPair
{
	xra Header();

	void Header(xra p0);

	xra Footer();

	void Footer(xra p0);
}
