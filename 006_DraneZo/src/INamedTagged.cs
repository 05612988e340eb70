/*
 * Contract for an object with a name, a list of string tags and Metadata settings, each readable
 * and replaceable.
 */
using System.Collections.Generic;

internal interface INamedTagged
{
	string GetName();

	void SetName(string name);

	List<string> GetTags();

	void SetTags(List<string> tags);

	Metadata GetSettings();

	void SetSettings(Metadata settings);
}
