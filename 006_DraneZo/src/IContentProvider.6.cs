/*
 * Single-method contract whose GetContent returns an ILogger.
 */
#pragma warning disable CS1591
internal interface IContentProvider
{
	ILogger GetContent();
}
#pragma warning restore CS1591
