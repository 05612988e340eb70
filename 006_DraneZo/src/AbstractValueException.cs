/*
 * Abstract SystemException base whose subclasses must expose an associated value through GetValue.
 */
#pragma warning disable 1591
internal abstract class AbstractValueException : System.SystemException
{
	public abstract object GetValue();
}
