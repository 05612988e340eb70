/*
 * Exposes one int count through GetCount.
 */
#pragma warning disable CS1591
internal interface ICounter2
{
	int GetCount();
}
#pragma warning restore CS1591
