internal static partial class Config2
{
	internal static class Sentinels
	{
		/// <summary>
		/// Sentinel1 is read by Lookup.EnsureInitialized, which ties this class's initialization to
		/// Lookup's.
		/// </summary>
		public static readonly NullableText Sentinel1 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580375826));

		public static readonly NullableText Sentinel2 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580375842));

		public static readonly NullableText Sentinel3 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580376005));

		public static readonly NullableText Sentinel4 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580376026));

		public static readonly NullableText Sentinel5 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580376046));

		public static readonly NullableText Sentinel6 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580376053));
	}
}
