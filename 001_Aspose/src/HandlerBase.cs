/*
 * Empty abstract base with only a protected constructor, so it is created only through a subclass.
 */
using System.Reflection.Emit;
using System.Security;

internal abstract class HandlerBase
{
	protected HandlerBase()
	{
	}
}
