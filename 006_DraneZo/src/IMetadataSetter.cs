/*
 * Accepts title and subject strings through two setters.
 */
#pragma warning disable CS1591
internal interface IMetadataSetter
{
	void SetTitle(string title);

	void SetSubject(string subject);
}
#pragma warning restore CS1591
