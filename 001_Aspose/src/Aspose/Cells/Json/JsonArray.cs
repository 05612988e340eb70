/*
 * Ordered list node of the JSON model. Type reports IsArray, and Value exposes the live list
 * itself.
 */
using System.Collections.Generic;

namespace Aspose.Cells.Json
{
	internal class JsonArray : JsonValue
	{
		internal List<JsonValue> _Value;

		internal override JsonValueType Type
		{
			get
			{
				return JsonValueType.IsArray;
			}
		}

		internal override object Value
		{
			get
			{
				return _Value;
			}
		}

		public int Count
		{
			get
			{
				return _Value.Count;
			}
		}

		public JsonArray()
		{
			_Value = new List<JsonValue>();
		}

		public void Add(JsonValue value)
		{
			_Value.Add(value);
		}

		/// <summary>
		/// Unwraps one level only: nested arrays come back as their List and JSON nulls as null.
		/// </summary>
		internal object[] ToSimpleData()
		{
			object[] array = new object[_Value.Count];
			for (int i = 0; i < _Value.Count; i++)
			{
				array[i] = _Value[i].Value;
			}
			return array;
		}
	}
}
