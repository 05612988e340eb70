internal static partial class Config2
{
	internal static class MarkerKeys
	{
		/// <summary>
		/// MarkerKey1 is read by Lookup.EnsureInitialized, so this class initializes as soon as
		/// Lookup does.
		/// </summary>
		public static readonly NullableText MarkerKey1 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580700799));

		public static readonly NullableText MarkerKey2 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580375210));

		public static readonly NullableText MarkerKey3 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580722650));

		public static readonly NullableText MarkerKey4 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580467876));

		public static readonly NullableText MarkerKey5 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580375901));

		public static readonly NullableText MarkerKey6 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580375926));

		public static readonly NullableText MarkerKey7 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580712287));

		public static readonly NullableText MarkerKey8 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580712225));

		public static readonly NullableText MarkerKey9 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580467856));
	}
}
