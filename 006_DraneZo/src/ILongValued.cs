/*
 * Node filter that additionally exposes a single 64-bit integer value.
 */
#pragma warning disable 1591
internal interface ILongValued : NodeFilter
{
	long GetLongValue();
}
