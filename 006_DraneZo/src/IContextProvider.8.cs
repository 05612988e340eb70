/*
 * Single-method contract that supplies a ContextInfo on request.
 */
#pragma warning disable CS1591
internal interface IContextProvider
{
	ContextInfo GetContext();
}
#pragma warning restore CS1591
