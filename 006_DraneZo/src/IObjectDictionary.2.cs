/*
 * String-keyed dictionary of IElement values that is itself an IElement, offering parent access,
 * lookup by string or IBrush key, and walks along a path of nested keys.
 */
using System.Collections.Generic;

internal interface IObjectDictionary : IElement, uis, IEnumerable<KeyValuePair<string, IElement>>, System.Collections.IEnumerable
{
	ICollection<IElement> Values();

	Dictionary<string, IElement>.KeyCollection GetKeys();

	bool IsEmpty();

	axq GetParent();

	IElement Get(string key);

	IElement Get(IBrush key);

	/// <summary>
	/// These two overloads add a default value and an inherit flag to the key; the plain Get
	/// overloads take the key alone.
	/// </summary>
	IElement Get(IBrush key, IElement defaultValue, bool inherit);

	IElement Get(string key, IElement defaultValue, bool inherit);

	void Set(string key, IElement value);

	void Set(IBrush key, IElement value);

	bool ContainsKey(string key);

	bool ContainsKey(IBrush key);

	void Replace(IBrush key, IElement value);

	void Replace(string key, IElement value);

	void Remove(string key);

	void Remove(IBrush key);

	/// <summary>
	/// GetPath accepts the key sequence either as an array or as any IEnumerable of strings.
	/// </summary>
	IElement GetPath(string[] keys);

	IElement GetPath(IEnumerable<string> keys);

	/// <summary>
	/// Returns string lists nested two levels deep for a single key.
	/// </summary>
	List<List<string>> GetSplitValues(string key);
}
