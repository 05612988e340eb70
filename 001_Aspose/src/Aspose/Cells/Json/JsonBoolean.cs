/*
 * Boolean JSON node whose Value boxes _value; T and F are shared true and false instances.
 */
namespace Aspose.Cells.Json
{
	internal class JsonBoolean : JsonValue
	{
		public static readonly JsonBoolean T = new JsonBoolean(true);

		public static readonly JsonBoolean F = new JsonBoolean(false);

		internal bool _value;

		internal JsonBoolean(bool v)
		{
			_value = v;
		}

		internal override JsonValueType Type
		{
			get
			{
				return JsonValueType.IsBoolean;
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
