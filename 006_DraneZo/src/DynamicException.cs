/*
 * Abstract SystemException whose subclasses expose a carried object through GetValue.
 */
using System;

internal abstract class DynamicException : SystemException
{
	public abstract object GetValue();
}
