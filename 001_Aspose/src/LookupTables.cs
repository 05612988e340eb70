/*
 * Holds thirteen Hashtable fields, each created empty in the constructor, so callers can read and
 * add entries without null checks unless a field is later reassigned; the fields are not readonly.
 */
using System.Collections;

internal sealed class LookupTables
{
	internal Hashtable Names;

	internal Hashtable Values;

	internal Hashtable Indexes;

	internal Hashtable Sources;

	internal Hashtable Targets;

	internal Hashtable References;

	internal Hashtable Formats;

	internal Hashtable Styles;

	internal Hashtable Labels;

	internal Hashtable Attributes;

	internal Hashtable Markers;

	internal Hashtable Options;

	internal Hashtable Extras;

	internal LookupTables()
	{
		Names = new Hashtable();
		Values = new Hashtable();
		Indexes = new Hashtable();
		Sources = new Hashtable();
		Targets = new Hashtable();
		References = new Hashtable();
		Formats = new Hashtable();
		Labels = new Hashtable();
		Attributes = new Hashtable();
		Styles = new Hashtable();
		Markers = new Hashtable();
		Options = new Hashtable();
		Extras = new Hashtable();
	}
}
