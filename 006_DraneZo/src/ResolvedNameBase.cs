/// <summary>
/// Adds an abstract resolved-name getter to dzt.
/// </summary>
internal abstract class ResolvedNameBase : dzt
{
	internal abstract string GetResolvedName();
}
