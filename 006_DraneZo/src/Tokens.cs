internal static partial class Config2
{
	internal static class Tokens
	{
		/// <summary>
		/// Each conversion runs during type initialization. A conversion that throws would make
		/// every token in this class unusable.
		/// </summary>
		public static readonly MediaType Token01 = (MediaType)StringDecoder2.GetString(1580375307);

		public static readonly MediaType Token02 = (MediaType)StringDecoder2.GetString(1580375323);

		public static readonly MediaType Token03 = (MediaType)StringDecoder2.GetString(1580698802);

		public static readonly MediaType Token04 = (MediaType)StringDecoder2.GetString(1580375338);

		public static readonly MediaType Token05 = (MediaType)StringDecoder2.GetString(1580375344);

		public static readonly MediaType Token06 = (MediaType)StringDecoder2.GetString(1580375489);

		public static readonly MediaType Token07 = (MediaType)StringDecoder2.GetString(1580375525);

		public static readonly MediaType Token08 = (MediaType)StringDecoder2.GetString(1580722515);

		public static readonly MediaType Token09 = (MediaType)StringDecoder2.GetString(1580712251);

		public static readonly MediaType Token10 = (MediaType)StringDecoder2.GetString(1580375432);

		public static readonly MediaType Token11 = (MediaType)StringDecoder2.GetString(1580590620);

		public static readonly MediaType Token12 = (MediaType)StringDecoder2.GetString(1580723841);

		public static readonly MediaType Token13 = (MediaType)StringDecoder2.GetString(1580375465);

		public static readonly MediaType Token14 = (MediaType)StringDecoder2.GetString(1580723857);

		public static readonly MediaType Token15 = (MediaType)StringDecoder2.GetString(1580375481);

		public static readonly MediaType Token16 = (MediaType)StringDecoder2.GetString(1580375112);

		public static readonly MediaType Token17 = (MediaType)StringDecoder2.GetString(1580375145);

		public static readonly MediaType Token18 = (MediaType)StringDecoder2.GetString(1580375161);

		public static readonly MediaType Token19 = (MediaType)StringDecoder2.GetString(1580375069);

		public static readonly MediaType Token20 = (MediaType)StringDecoder2.GetString(1580375075);

		public static readonly MediaType Token21 = (MediaType)StringDecoder2.GetString(1580375090);

		public static readonly MediaType Token22 = (MediaType)StringDecoder2.GetString(1580375249);

		public static readonly MediaType Token23 = (MediaType)StringDecoder2.GetString(1580375286);

		public static readonly MediaType Token24 = (MediaType)StringDecoder2.GetString(1580375175);
	}
}
