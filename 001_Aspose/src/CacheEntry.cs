/*
 * Holds a cached Value with its CacheKind; Initialize and SetEnabled ignore their arguments, and
 * Enabled always returns true.
 */
using static adg;
internal sealed class CacheEntry : ArgumentBase
{
	internal object Value;
	internal CacheKind Context;
	public CacheEntry()
	{
	}
	public void Initialize(EvalContext3 value)
	{
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public bool Enabled()
	{
		return true;
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void SetEnabled(bool value)
	{
	}
}
