/*
 * COM-visible metadata contract with get and set pairs for owner, subject, keywords, profile and
 * an enabled flag, plus a read-only getter for processing options.
 */
using System.Runtime.InteropServices;

[ComPolicy(CompatibilityMode.Full)]
[ComVisible(true)]
internal interface IDocumentMetadata2
{
	string GetOwner();

	void SetOwner(string owner);

	string GetSubject();

	void SetSubject(string subject);

	string GetKeywords();

	void SetKeywords(string keywords);

	ProfileRef GetProfile();

	void SetProfile(ProfileRef profile);

	ProcessingOptions GetOptions();

	bool IsEnabled();

	void SetEnabled(bool enabled);
}
