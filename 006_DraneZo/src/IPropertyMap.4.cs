/*
 * Name-to-PdfObject map in which every lookup, set, containment test, add and remove comes in both
 * a string-key and an ITextValue-key form. Lookup can also take a default value and an inherit
 * flag. Resolve follows a key path given as an array or a sequence, and SplitPath turns one path
 * string into a list of string lists.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IPropertyMap : PdfObject, PdfContext, IEnumerable<KeyValuePair<string, PdfObject>>, IEnumerable
{
	ICollection<PdfObject> GetValues();

	/// <summary>
	/// KeyCollection is a live view of a Dictionary's keys, so it changes as entries are added or
	/// removed.
	/// </summary>
	Dictionary<string, PdfObject>.KeyCollection GetKeys();

	bool IsEmpty();

	ISheetNode CreateCursor();

	PdfObject Lookup(string key);

	PdfObject Lookup(ITextValue key);

	PdfObject Lookup(ITextValue key, PdfObject defaultValue, bool inherit);

	PdfObject Lookup(string key, PdfObject defaultValue, bool inherit);

	void SetEntry(string key, PdfObject value);

	void SetEntry(ITextValue key, PdfObject value);

	bool ContainsKey(string key);

	bool ContainsKey(ITextValue key);

	void Add(ITextValue key, PdfObject value);

	void Add(string key, PdfObject value);

	void Remove(string key);

	void Remove(ITextValue key);

	PdfObject Resolve(string[] path);

	PdfObject Resolve(IEnumerable<string> path);

	List<List<string>> SplitPath(string path);
}
