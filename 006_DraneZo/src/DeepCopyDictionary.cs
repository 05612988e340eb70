/*
 * A string-keyed dictionary of EntityTag values that copies its keys or values into new arrays
 * sized to Count.
 */
using System;
using System.Collections.Generic;

[Serializable]
internal sealed class DeepCopyDictionary : Dictionary<string, EntityTag>
{
	public string[] GetKeyArray()
	{
		string[] array = new string[base.Count];
		base.Keys.CopyTo(array, 0);
		return array;
	}

	public EntityTag[] GetValueArray()
	{
		EntityTag[] array = new EntityTag[base.Count];
		base.Values.CopyTo(array, 0);
		return array;
	}

	/// <summary>
	/// Builds a new dictionary with the same keys, holding each value's Clone() result.
	/// </summary>
	public DeepCopyDictionary CloneDeep()
	{
		KeyValuePair<string, EntityTag> keyValuePair = default(KeyValuePair<string, EntityTag>);
		DeepCopyDictionary listDictionary = new DeepCopyDictionary();
		foreach (KeyValuePair<string, EntityTag> item in this)
		{
			keyValuePair = item;
			listDictionary.Add(keyValuePair.Key, keyValuePair.Value.Clone());
		}
		return listDictionary;
	}
}
