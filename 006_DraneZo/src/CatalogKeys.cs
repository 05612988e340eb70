internal static partial class Config2
{
	internal static class CatalogKeys
	{
		/// <summary>
		/// This shares the Config2.DefaultKey instance rather than interning a new key. Its value
		/// depends on Config2 having finished initializing when this class is first touched.
		/// </summary>
		public static readonly NullableText CatalogKey001 = Config2.DefaultKey;

		public static readonly NullableText CatalogKey002 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580674059));

		public static readonly NullableText CatalogKey003 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580695820));

		public static readonly NullableText CatalogKey004 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580382758));

		public static readonly NullableText CatalogKey005 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580725533));

		public static readonly NullableText CatalogKey006 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580461518));

		public static readonly NullableText CatalogKey007 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580670134));

		public static readonly NullableText CatalogKey008 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580461533));

		public static readonly NullableText CatalogKey009 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580696750));

		public static readonly NullableText CatalogKey010 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580461522));

		public static readonly NullableText CatalogKey011 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580671371));

		public static readonly NullableText CatalogKey012 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580382778));

		public static readonly NullableText CatalogKey013 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580382923));

		public static readonly NullableText CatalogKey014 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580724628));

		public static readonly NullableText CatalogKey015 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580461473));

		public static readonly NullableText CatalogKey016 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580443982));

		public static readonly NullableText CatalogKey017 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580461458));

		public static readonly NullableText CatalogKey018 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580725828));

		public static readonly NullableText CatalogKey019 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580382939));

		public static readonly NullableText CatalogKey020 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580671431));

		public static readonly NullableText CatalogKey021 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580461455));

		public static readonly NullableText CatalogKey022 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580653315));

		public static readonly NullableText CatalogKey023 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580689161));

		public static readonly NullableText CatalogKey024 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580382952));

		public static readonly NullableText CatalogKey025 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580434782));

		public static readonly NullableText CatalogKey026 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580696711));

		public static readonly NullableText CatalogKey027 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580669065));

		public static readonly NullableText CatalogKey028 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580717151));

		public static readonly NullableText CatalogKey029 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580382975));

		public static readonly NullableText CatalogKey030 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580655000));

		public static readonly NullableText CatalogKey031 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580382963));

		public static readonly NullableText CatalogKey032 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580664554));

		/// <summary>
		/// Built from the same decoded text as ActionKeys.ActionKey194 and ActionName149. Interning
		/// makes all three equal.
		/// </summary>
		public static readonly NullableText CatalogKey033 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580669769));

		public static readonly NullableText CatalogKey034 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580382849));

		public static readonly NullableText CatalogKey035 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580719223));

		public static readonly NullableText CatalogKey036 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580382869));

		public static readonly NullableText CatalogKey037 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580462073));

		public static readonly NullableText CatalogKey038 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580461964));

		public static readonly NullableText CatalogKey039 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580461954));

		public static readonly NullableText CatalogKey040 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580704460));

		public static readonly NullableText CatalogKey041 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580698809));

		public static readonly NullableText CatalogKey042 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580461153));

		public static readonly NullableText CatalogKey043 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580461310));

		public static readonly NullableText CatalogKey044 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580382880));

		public static readonly NullableText CatalogKey045 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580489199));

		public static readonly NullableText CatalogKey046 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580382898));

		public static readonly NullableText CatalogKey047 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580369247));

		public static readonly NullableText CatalogKey048 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580369257));

		public static readonly NullableText CatalogKey049 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580461692));

		public static readonly NullableText CatalogKey050 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580717636));

		public static readonly NullableText CatalogKey051 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580674880));

		public static readonly NullableText CatalogKey052 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580449770));

		public static readonly NullableText CatalogKey053 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580461594));

		public static readonly NullableText CatalogKey054 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580369278));

		public static readonly NullableText CatalogKey055 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580670036));

		public static readonly NullableText CatalogKey056 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580369164));

		public static readonly NullableText CatalogKey057 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580369155));

		public static readonly NullableText CatalogKey058 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580693832));

		public static readonly NullableText CatalogKey059 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580383467));

		public static readonly NullableText CatalogKey060 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580369175));

		public static readonly NullableText CatalogKey061 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580486868));

		public static readonly NullableText CatalogKey062 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580461697));

		public static readonly NullableText CatalogKey063 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580440145));

		public static readonly NullableText CatalogKey064 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580470449));

		public static readonly NullableText CatalogKey065 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580461540));

		public static readonly NullableText CatalogKey066 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580438140));

		public static readonly NullableText CatalogKey067 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580725538));

		public static readonly NullableText CatalogKey068 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580725523));

		public static readonly NullableText CatalogKey069 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580440806));

		public static readonly NullableText CatalogKey070 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580369191));

		public static readonly NullableText CatalogKey071 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580460399));

		public static readonly NullableText CatalogKey072 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580460330));

		public static readonly NullableText CatalogKey073 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580460308));

		public static readonly NullableText CatalogKey074 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580704294));

		public static readonly NullableText CatalogKey075 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580369204));

		public static readonly NullableText CatalogKey076 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580369349));

		public static readonly NullableText CatalogKey077 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580718625));

		public static readonly NullableText CatalogKey078 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580460344));

		public static readonly NullableText CatalogKey079 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580490266));

		public static readonly NullableText CatalogKey080 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580486964));

		public static readonly NullableText CatalogKey081 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580369371));

		public static readonly NullableText CatalogKey082 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580460522));

		public static readonly NullableText CatalogKey083 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580435941));

		public static readonly NullableText CatalogKey084 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580726757));

		public static readonly NullableText CatalogKey085 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580460426));

		public static readonly NullableText CatalogKey086 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580484672));

		public static readonly NullableText CatalogKey087 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580460459));

		public static readonly NullableText CatalogKey088 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580663235));

		public static readonly NullableText CatalogKey089 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580369387));

		public static readonly NullableText CatalogKey090 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580369401));

		public static readonly NullableText CatalogKey091 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580446431));

		public static readonly NullableText CatalogKey092 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580698672));

		public static readonly NullableText CatalogKey093 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580369295));

		public static readonly NullableText CatalogKey094 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580449164));

		public static readonly NullableText CatalogKey095 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580369309));

		public static readonly NullableText CatalogKey096 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580448812));

		public static readonly NullableText CatalogKey097 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580460066));

		public static readonly NullableText CatalogKey098 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580460078));

		public static readonly NullableText CatalogKey099 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580369296));

		public static readonly NullableText CatalogKey100 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580369314));

		/// <summary>
		/// Shares its decoded text with ActionName003, and so with PreferredNameList.
		/// </summary>
		public static readonly NullableText CatalogKey101 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580717654));

		public static readonly NullableText CatalogKey102 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580718051));

		/// <summary>
		/// Shares its decoded text with ActionName007.
		/// </summary>
		public static readonly NullableText CatalogKey103 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580698838));

		public static readonly NullableText CatalogKey104 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580718622));

		public static readonly NullableText CatalogKey105 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580671922));

		public static readonly NullableText CatalogKey106 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580368972));

		public static readonly NullableText CatalogKey107 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580368962));

		public static readonly NullableText CatalogKey108 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580368982));

		public static readonly NullableText CatalogKey109 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580694163));

		public static readonly NullableText CatalogKey110 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580377695));

		public static readonly NullableText CatalogKey111 = Config2.Lookup.ToKey(StringDecoder2.GetString(1580630770));
	}
}
