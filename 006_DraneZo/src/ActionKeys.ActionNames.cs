internal static partial class Config2
{
	internal static partial class ActionKeys
	{
		/// <summary>
		/// Every name passes through the string pool, so names decoded from the same id are one
		/// reference. For example ActionName003 and CatalogKey101 come from the same text.
		/// </summary>
		internal static class ActionNames
		{
			public static readonly string ActionName001 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580695755));

			public static readonly string ActionName002 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580594623));

			public static readonly string ActionName003 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580717654));

			public static readonly string ActionName004 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375947));

			public static readonly string ActionName005 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580664554));

			public static readonly string ActionName006 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580670483));

			public static readonly string ActionName007 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580698838));

			public static readonly string ActionName008 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580716514));

			public static readonly string ActionName009 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375964));

			public static readonly string ActionName010 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580716436));

			public static readonly string ActionName011 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580670894));

			public static readonly string ActionName012 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375954));

			public static readonly string ActionName013 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580493918));

			public static readonly string ActionName014 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580493905));

			public static readonly string ActionName015 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580493928));

			public static readonly string ActionName016 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580493923));

			public static readonly string ActionName017 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580493946));

			public static readonly string ActionName018 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580493837));

			public static readonly string ActionName019 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580671331));

			public static readonly string ActionName020 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580671350));

			public static readonly string ActionName021 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375974));

			public static readonly string ActionName022 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580716535));

			public static readonly string ActionName023 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580644445));

			public static readonly string ActionName024 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580694045));

			public static readonly string ActionName025 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580451075));

			public static readonly string ActionName026 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580493828));

			public static readonly string ActionName027 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580493855));

			public static readonly string ActionName028 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580631168));

			public static readonly string ActionName029 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580441645));

			public static readonly string ActionName030 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580441636));

			public static readonly string ActionName031 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580441663));

			public static readonly string ActionName032 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580489532));

			public static readonly string ActionName033 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580488850));

			public static readonly string ActionName034 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580719891));

			public static readonly string ActionName035 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580490549));

			public static readonly string ActionName036 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580565531));

			public static readonly string ActionName037 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580722358));

			public static readonly string ActionName038 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580486897));

			public static readonly string ActionName039 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580657278));

			public static readonly string ActionName040 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580565707));

			public static readonly string ActionName041 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580460399));

			public static readonly string ActionName042 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580565555));

			public static readonly string ActionName043 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375988));

			public static readonly string ActionName044 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580484672));

			public static readonly string ActionName045 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580704294));

			public static readonly string ActionName046 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375630));

			public static readonly string ActionName047 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580671431));

			public static readonly string ActionName048 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580384037));

			public static readonly string ActionName049 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375619));

			public static readonly string ActionName050 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580648852));

			public static readonly string ActionName051 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580666349));

			public static readonly string ActionName052 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375636));

			public static readonly string ActionName053 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580674416));

			public static readonly string ActionName054 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580711592));

			public static readonly string ActionName055 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580674482));

			public static readonly string ActionName056 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375662));

			public static readonly string ActionName057 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580446834));

			public static readonly string ActionName058 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580446762));

			public static readonly string ActionName059 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580446771));

			public static readonly string ActionName060 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375651));

			public static readonly string ActionName061 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580446933));

			public static readonly string ActionName062 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375669));

			public static readonly string ActionName063 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375567));

			public static readonly string ActionName064 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580694163));

			public static readonly string ActionName065 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580726288));

			public static readonly string ActionName066 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375553));

			public static readonly string ActionName067 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375579));

			public static readonly string ActionName068 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580648180));

			public static readonly string ActionName069 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580669134));

			public static readonly string ActionName070 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375597));

			public static readonly string ActionName071 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580442277));

			public static readonly string ActionName072 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580443982));

			public static readonly string ActionName073 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375584));

			public static readonly string ActionName074 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580442198));

			public static readonly string ActionName075 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580442218));

			public static readonly string ActionName076 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580442238));

			public static readonly string ActionName077 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580445142));

			public static readonly string ActionName078 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580658821));

			public static readonly string ActionName079 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580485409));

			public static readonly string ActionName080 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580663181));

			public static readonly string ActionName081 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580446265));

			public static readonly string ActionName082 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580449152));

			public static readonly string ActionName083 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580719166));

			public static readonly string ActionName084 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580451136));

			public static readonly string ActionName085 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580451148));

			public static readonly string ActionName086 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375604));

			public static readonly string ActionName087 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580663290));

			public static readonly string ActionName088 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580449069));

			public static readonly string ActionName089 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580631005));

			public static readonly string ActionName090 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580490032));

			public static readonly string ActionName091 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580460344));

			public static readonly string ActionName092 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580592362));

			public static readonly string ActionName093 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580487071));

			public static readonly string ActionName094 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580487058));

			public static readonly string ActionName095 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375752));

			public static readonly string ActionName096 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580444093));

			public static readonly string ActionName097 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580539875));

			public static readonly string ActionName098 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580487073));

			public static readonly string ActionName099 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375769));

			public static readonly string ActionName100 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580592964));

			public static readonly string ActionName101 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580433889));

			public static readonly string ActionName102 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375788));

			public static readonly string ActionName103 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580487094));

			public static readonly string ActionName104 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580442641));

			public static readonly string ActionName105 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580656938));

			public static readonly string ActionName106 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375776));

			public static readonly string ActionName107 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375793));

			public static readonly string ActionName108 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580455396));

			public static readonly string ActionName109 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375686));

			public static readonly string ActionName110 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375703));

			public static readonly string ActionName111 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580697201));

			public static readonly string ActionName112 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375716));

			public static readonly string ActionName113 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580375732));

			public static readonly string ActionName114 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580688911));

			public static readonly string ActionName115 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580374345));

			public static readonly string ActionName116 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580374367));

			public static readonly string ActionName117 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580445005));

			public static readonly string ActionName118 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580374353));

			public static readonly string ActionName119 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580724941));

			public static readonly string ActionName120 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580374378));

			public static readonly string ActionName121 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580484771));

			public static readonly string ActionName122 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580374392));

			public static readonly string ActionName123 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580374281));

			public static readonly string ActionName124 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580718322));

			public static readonly string ActionName125 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580727317));

			public static readonly string ActionName126 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580445864));

			public static readonly string ActionName127 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580695820));

			public static readonly string ActionName128 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580460078));

			public static readonly string ActionName129 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580374303));

			public static readonly string ActionName130 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580374290));

			public static readonly string ActionName131 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580374304));

			public static readonly string ActionName132 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580411990));

			public static readonly string ActionName133 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580448812));

			public static readonly string ActionName134 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580374326));

			public static readonly string ActionName135 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580674343));

			public static readonly string ActionName136 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580630827));

			public static readonly string ActionName137 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580374472));

			public static readonly string ActionName138 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580696750));

			public static readonly string ActionName139 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580462073));

			public static readonly string ActionName140 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580374495));

			public static readonly string ActionName141 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580584386));

			public static readonly string ActionName142 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580454141));

			public static readonly string ActionName143 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580697464));

			public static readonly string ActionName144 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580455488));

			public static readonly string ActionName145 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580374483));

			public static readonly string ActionName146 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580374497));

			public static readonly string ActionName147 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580453923));

			public static readonly string ActionName148 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580374518));

			public static readonly string ActionName149 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580669769));

			public static readonly string ActionName150 = Config2.Lookup.ResolveText(StringDecoder2.GetString(1580374410));
		}

		/// <summary>
		/// The order is 002 through 007 and may be relied on as a priority order by callers.
		/// </summary>
		internal static class PreferredNames
		{
			public static readonly string[] PreferredNameList = new string[6] { ActionNames.ActionName002, ActionNames.ActionName003, ActionNames.ActionName004, ActionNames.ActionName005, ActionNames.ActionName006, ActionNames.ActionName007 };
		}

		internal static class KeySets
		{
			/// <summary>
			/// Entries are not in numeric order. Membership is all that IsExcludedA checks.
			/// </summary>
			public static readonly NullableText[] PrimaryKeys = new NullableText[17]
			{
				ActionKeys.ActionKey079, ActionKeys.ActionKey004, ActionKeys.ActionKey065, ActionKeys.ActionKey083, ActionKeys.ActionKey071, ActionKeys.ActionKey023, ActionKeys.ActionKey069, ActionKeys.ActionKey092, ActionKeys.ActionKey099, ActionKeys.ActionKey005,
				ActionKeys.ActionKey006, ActionKeys.ActionKey073, ActionKeys.ActionKey076, ActionKeys.ActionKey077, ActionKeys.ActionKey066, ActionKeys.ActionKey122, ActionKeys.ActionKey123
			};

			public static readonly NullableText[] SecondaryKeys = new NullableText[7]
			{
				ActionKeys.ActionKey144, ActionKeys.ActionKey149, ActionKeys.ActionKey178, ActionKeys.ActionKey184, ActionKeys.ActionKey186, ActionKeys.ActionKey187, ActionKeys.ActionKey189
			};

			public static readonly NullableText[] TertiaryKeys = new NullableText[3] { ActionKeys.ActionKey196, ActionKeys.ActionKey194, ActionKeys.ActionKey195 };
		}
	}
}
