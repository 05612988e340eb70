/// <summary>
/// Offers Reset and Commit, both taking no arguments.
/// </summary>
internal interface IDrawable
{
	void Reset();

	void Commit();
}
