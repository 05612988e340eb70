/*
 * JSON object node kept as a list of name/value pairs, so insertion order is preserved and lookups
 * are linear. Add and Get match names with PalString.ReferenceEquals; GetAttr ignores case.
 */
using System.Collections.Generic;

namespace Aspose.Cells.Json
{
	internal class JsonObject : JsonValue
	{
		internal List<JsonObjectAttribute> _attrs;

		internal override JsonValueType Type
		{
			get
			{
				return JsonValueType.IsObject;
			}
		}

		/// <summary>
		/// True with no attributes or when every value is null or a JSON null, so {a:null} counts
		/// and {a:0} does not.
		/// </summary>
		internal bool IsNull
		{
			get
			{
				if (_attrs.Count == 0)
				{
					return true;
				}
				foreach (JsonObjectAttribute jsonObjectAttribute in _attrs)
				{
					if (jsonObjectAttribute._value != null && jsonObjectAttribute._value.Type != JsonValueType.IsNull)
					{
						return false;
					}
				}
				return true;
			}
		}

		internal override object Value
		{
			get
			{
				return _attrs;
			}
		}

		public int Count
		{
			get
			{
				return _attrs.Count;
			}
		}

		/// <summary>
		/// A null value is stored as JsonNull.N. A repeated name replaces the old value in place
		/// and keeps its position.
		/// </summary>
		public void Add(string key, JsonValue value)
		{
			JsonValue jsonValue = (value == null) ? JsonNull.N : value;
			foreach (JsonObjectAttribute jsonObjectAttribute in _attrs)
			{
				if (Aspose.Cells.Internal.Porting.PalString.ReferenceEquals(jsonObjectAttribute._name, key))
				{
					jsonObjectAttribute._value = jsonValue;
					return;
				}
			}
			_attrs.Add(new JsonObjectAttribute(key, jsonValue));
		}

		internal JsonValue GetAttr(string key)
		{
			foreach (JsonObjectAttribute jsonObjectAttribute in _attrs)
			{
				if (Aspose.Cells.Internal.Porting.PalString.EqualsIgnoreCase(jsonObjectAttribute._name, key))
				{
					return jsonObjectAttribute._value;
				}
			}
			return null;
		}

		/// <summary>
		/// For a missing key, isNull chooses between returning null and JsonNull.N.
		/// </summary>
		internal JsonValue Get(string key, bool isNull)
		{
			foreach (JsonObjectAttribute jsonObjectAttribute in _attrs)
			{
				if (Aspose.Cells.Internal.Porting.PalString.ReferenceEquals(jsonObjectAttribute._name, key))
				{
					return jsonObjectAttribute._value;
				}
			}
			return isNull ? null : JsonNull.N;
		}

		public JsonObject()
		{
			_attrs = new List<JsonObjectAttribute>();
		}
	}

	/// <summary>
	/// Name/value pair; its Value is the wrapped JsonValue, not that value's raw data.
	/// </summary>
	internal class JsonObjectAttribute : JsonValue
	{
		internal JsonValue _value;

		internal string _name;

		internal JsonObjectAttribute(string name, JsonValue v)
		{
			_name = name;
			_value = v;
		}

		internal override JsonValueType Type
		{
			get
			{
				return JsonValueType.IsObjectAttr;
			}
		}

		internal override object Value
		{
			get
			{
				return _value;
			}
		}
	}
}
