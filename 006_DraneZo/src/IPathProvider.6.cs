/// <summary>
/// Single-method contract whose Clone returns a dti.
/// </summary>
internal interface IPathProvider
{
	dti Clone();
}
