/*
 * Builds the base codec around a new DefaultLoader and adds nothing to it.
 */
using System.Reflection.Emit;
using System.Security;

internal sealed class DefaultCodec : bhg
{
	public DefaultCodec()
		: base(new DefaultLoader())
	{
	}
}
