/*
 * JSON null node whose Value is null; N is the shared instance that JsonReader and JsonObject hand
 * out.
 */
using System;

namespace Aspose.Cells.Json
{
	internal class JsonNull : JsonValue
	{
		public static readonly JsonNull N = new JsonNull();

		internal override JsonValueType Type
		{
			get
			{
				return JsonValueType.IsNull;
			}
		}

		internal override object Value
		{
			get
			{
				return null;
			}
		}

		public JsonNull()
		{
		}
	}
}
