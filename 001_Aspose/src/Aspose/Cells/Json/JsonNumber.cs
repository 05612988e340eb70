/*
 * Numeric JSON node stored as a double, with the parsed number format kept in _Format.
 */
using System;

namespace Aspose.Cells.Json
{
	internal class JsonNumber : JsonValue
	{
		internal double _Value;

		internal string _Format;

		internal JsonNumber(double v)
		{
			_Value = v;
		}

		internal override JsonValueType Type
		{
			get
			{
				return JsonValueType.IsNumber;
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
