/*
 * Tree node keyed by LevelKey, with a typed level, child nodes, a separate set of child key
 * strings and a list of collected values.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells.Json
{
	internal class JsonLevelKey
	{
		internal int CurrentLevel;

		private string _levelKey;

		internal JsonValue Current;

		private List<JsonValue> nodeValueList;

		private JsonLevelType _type;

		private List<JsonLevelKey> children;

		private Hashtable childKeyHash;

		internal JsonLevelType Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}

		internal string LevelKey
		{
			get
			{
				return _levelKey;
			}
			set
			{
				_levelKey = value;
			}
		}

		internal List<JsonLevelKey> Children => children;

		internal JsonLevelKey(JsonLevelType type)
		{
			_type = type;
			children = new List<JsonLevelKey>();
			childKeyHash = new Hashtable();
			nodeValueList = new List<JsonValue>();
		}

		internal void AddChild(JsonLevelKey child)
		{
			children.Add(child);
		}

		internal void AddKey(string key)
		{
			// Hashtable.Add throws on a repeated key, so each key can be added only once.
			childKeyHash.Add(key, 1);
		}

		internal bool Contains(string key)
		{
			return childKeyHash[key] != null;
		}

		/// <summary>
		/// Linear scan that returns the first child whose LevelKey matches, or null; keys added
		/// with AddKey do not make children.
		/// </summary>
		internal JsonLevelKey GetChild(string key)
		{
			int count = children.Count;
			for (int i = 0; i < count; i++)
			{
				JsonLevelKey jsonLevelKey = children[i];
				if (key == jsonLevelKey.LevelKey)
				{
					return jsonLevelKey;
				}
			}
			return null;
		}

		internal void AddNodeValue(JsonValue value)
		{
			nodeValueList.Add(value);
		}

		internal List<JsonValue> NodeValueList => nodeValueList;
	}
}
