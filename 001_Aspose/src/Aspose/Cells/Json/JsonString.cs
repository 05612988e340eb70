/*
 * String JSON node. When _IsNotString is set, JsonWriter writes _Value raw instead of quoted,
 * which is how NullJsonString emits a bare null. Clone copies both fields.
 */
using System;

namespace Aspose.Cells.Json
{
	internal class JsonString : JsonValue
	{
		internal static JsonString NullJsonString = new JsonString("null", true);

		internal string _Value;

		internal bool _IsNotString;

		internal JsonString(string v)
		{
			_Value = v;
		}

		internal JsonString(string v, bool isNotString)
		{
			_Value = v;
			_IsNotString = isNotString;
		}

		internal override JsonValueType Type
		{
			get
			{
				return JsonValueType.IsString;
			}
		}

		internal override object Value
		{
			get
			{
				return _Value;
			}
		}

		internal JsonString Clone()
		{
			JsonString jsonString = new JsonString(_Value);
			jsonString._IsNotString = _IsNotString;
			return jsonString;
		}
	}
}
