/// <summary>
/// Resolves a vue name to an hui, and Clone returns another IResolver2.
/// </summary>
internal interface IResolver2
{
	[idp(true)]
	hui Resolve(vue name);

	IResolver2 Clone();
}
