/*
 * Keeps a two-way mapping between names and annotation objects, so lookups work from either side.
 */
using System.Collections.Generic;

internal sealed class NameRegistry2
{
	private readonly IDictionary<string, object> _nameToAnnotations = new Dictionary<string, object>();
	private readonly IDictionary<object, string> _annotationToName = new Dictionary<object, string>();

	public void Register(string name, object annotationCosDictionary)
	{
		// Dictionary.Add throws on a duplicate name, and on an object already registered; a null
		// object is stored by name only.
		_nameToAnnotations.Add(name, annotationCosDictionary);
		if (annotationCosDictionary != null)
		{
			_annotationToName.Add(annotationCosDictionary, name);
		}
	}

	public bool TryGetName(object annotationCosDictionary, out string name)
	{
		return _annotationToName.TryGetValue(annotationCosDictionary, out name);
	}

	internal object this[string index]
	{
		get
		{
			// A name registered with null returns null; an unknown name throws ResourceException.
			if (_nameToAnnotations.TryGetValue(index, out object value))
			{
				return value;
			}
			throw new ResourceException(string.Format(StringDecoder2.GetString(1579430019), index));
		}
	}
}
