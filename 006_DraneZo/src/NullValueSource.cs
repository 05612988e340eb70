/*
 * Resolve always returns null here, whatever the caller's state.
 */
using System.Runtime.CompilerServices;
internal sealed class NullValueSource : ComparerBase
{
	public static NullValueSource Instance;

	public override object Resolve()
	{
		return null;
	}

}
