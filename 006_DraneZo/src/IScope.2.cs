/// <summary>
/// Exposes Begin and End; both take no arguments and return nothing.
/// </summary>
internal interface IScope
{
	void Begin();

	void End();
}
