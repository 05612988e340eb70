/*
 * Writes a single ContentElement per call.
 */
#pragma warning disable CS1591
internal interface IContentWriter
{
	void Write(ContentElement element);
}
#pragma warning restore CS1591
