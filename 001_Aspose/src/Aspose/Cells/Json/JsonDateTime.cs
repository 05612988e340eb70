/*
 * Date-time JSON node; JsonReader stores in _Format the format the parser found.
 */
using System;

namespace Aspose.Cells.Json
{
	internal class JsonDateTime : JsonValue
	{
		internal DateTime _Value;

		internal string _Format;

		internal JsonDateTime(DateTime v)
		{
			_Value = v;
		}

		internal override JsonValueType Type
		{
			get
			{
				return JsonValueType.IsDateTime;
			}
		}

		internal override object Value
		{
			get
			{
				return _Value;
			}
		}
	}
}
