internal static partial class Config2
{
	internal static partial class ActionKeys
	{
		/// <summary>
		/// Keys 001 to 140 wrap the pooled ActionNames strings. Keys from 141 onward wrap decoded
		/// text directly. Interning makes a key equal to any other key built from the same text in
		/// either way.
		/// </summary>
		public static readonly NullableText ActionKey001 = Config2.Lookup.ToActionKey(ActionNames.ActionName001);

		public static readonly NullableText ActionKey002 = Config2.Lookup.ToActionKey(ActionNames.ActionName002);

		public static readonly NullableText ActionKey003 = Config2.Lookup.ToActionKey(ActionNames.ActionName003);

		public static readonly NullableText ActionKey004 = Config2.Lookup.ToActionKey(ActionNames.ActionName004);

		public static readonly NullableText ActionKey005 = Config2.Lookup.ToActionKey(ActionNames.ActionName005);

		public static readonly NullableText ActionKey006 = Config2.Lookup.ToActionKey(ActionNames.ActionName006);

		public static readonly NullableText ActionKey007 = Config2.Lookup.ToActionKey(ActionNames.ActionName007);

		public static readonly NullableText ActionKey008 = Config2.Lookup.ToActionKey(ActionNames.ActionName008);

		public static readonly NullableText ActionKey009 = Config2.Lookup.ToActionKey(ActionNames.ActionName009);

		public static readonly NullableText ActionKey010 = Config2.Lookup.ToActionKey(ActionNames.ActionName010);

		public static readonly NullableText ActionKey011 = Config2.Lookup.ToActionKey(ActionNames.ActionName011);

		public static readonly NullableText ActionKey012 = Config2.Lookup.ToActionKey(ActionNames.ActionName012);

		public static readonly NullableText ActionKey013 = Config2.Lookup.ToActionKey(ActionNames.ActionName013);

		public static readonly NullableText ActionKey014 = Config2.Lookup.ToActionKey(ActionNames.ActionName014);

		public static readonly NullableText ActionKey015 = Config2.Lookup.ToActionKey(ActionNames.ActionName015);

		public static readonly NullableText ActionKey016 = Config2.Lookup.ToActionKey(ActionNames.ActionName016);

		public static readonly NullableText ActionKey017 = Config2.Lookup.ToActionKey(ActionNames.ActionName017);

		public static readonly NullableText ActionKey018 = Config2.Lookup.ToActionKey(ActionNames.ActionName018);

		public static readonly NullableText ActionKey019 = Config2.Lookup.ToActionKey(ActionNames.ActionName019);

		public static readonly NullableText ActionKey020 = Config2.Lookup.ToActionKey(ActionNames.ActionName020);

		public static readonly NullableText ActionKey021 = Config2.Lookup.ToActionKey(ActionNames.ActionName021);

		public static readonly NullableText ActionKey022 = Config2.Lookup.ToActionKey(ActionNames.ActionName022);

		public static readonly NullableText ActionKey023 = Config2.Lookup.ToActionKey(ActionNames.ActionName023);

		public static readonly NullableText ActionKey024 = Config2.Lookup.ToActionKey(ActionNames.ActionName024);

		public static readonly NullableText ActionKey025 = Config2.Lookup.ToActionKey(ActionNames.ActionName025);

		public static readonly NullableText ActionKey026 = Config2.Lookup.ToActionKey(ActionNames.ActionName026);

		public static readonly NullableText ActionKey027 = Config2.Lookup.ToActionKey(ActionNames.ActionName027);

		public static readonly NullableText ActionKey028 = Config2.Lookup.ToActionKey(ActionNames.ActionName028);

		public static readonly NullableText ActionKey029 = Config2.Lookup.ToActionKey(ActionNames.ActionName029);

		public static readonly NullableText ActionKey030 = Config2.Lookup.ToActionKey(ActionNames.ActionName030);

		public static readonly NullableText ActionKey031 = Config2.Lookup.ToActionKey(ActionNames.ActionName031);

		public static readonly NullableText ActionKey032 = Config2.Lookup.ToActionKey(ActionNames.ActionName032);

		public static readonly NullableText ActionKey033 = Config2.Lookup.ToActionKey(ActionNames.ActionName033);

		public static readonly NullableText ActionKey034 = Config2.Lookup.ToActionKey(ActionNames.ActionName034);

		public static readonly NullableText ActionKey035 = Config2.Lookup.ToActionKey(ActionNames.ActionName035);

		public static readonly NullableText ActionKey036 = Config2.Lookup.ToActionKey(ActionNames.ActionName036);

		public static readonly NullableText ActionKey037 = Config2.Lookup.ToActionKey(ActionNames.ActionName037);

		public static readonly NullableText ActionKey038 = Config2.Lookup.ToActionKey(ActionNames.ActionName038);

		public static readonly NullableText ActionKey039 = Config2.Lookup.ToActionKey(ActionNames.ActionName039);

		public static readonly NullableText ActionKey040 = Config2.Lookup.ToActionKey(ActionNames.ActionName040);

		public static readonly NullableText ActionKey041 = Config2.Lookup.ToActionKey(ActionNames.ActionName041);

		public static readonly NullableText ActionKey042 = Config2.Lookup.ToActionKey(ActionNames.ActionName042);

		public static readonly NullableText ActionKey043 = Config2.Lookup.ToActionKey(ActionNames.ActionName043);

		public static readonly NullableText ActionKey044 = Config2.Lookup.ToActionKey(ActionNames.ActionName044);

		public static readonly NullableText ActionKey045 = Config2.Lookup.ToActionKey(ActionNames.ActionName045);

		public static readonly NullableText ActionKey046 = Config2.Lookup.ToActionKey(ActionNames.ActionName046);

		public static readonly NullableText ActionKey047 = Config2.Lookup.ToActionKey(ActionNames.ActionName047);

		public static readonly NullableText ActionKey048 = Config2.Lookup.ToActionKey(ActionNames.ActionName048);

		public static readonly NullableText ActionKey049 = Config2.Lookup.ToActionKey(ActionNames.ActionName049);

		public static readonly NullableText ActionKey050 = Config2.Lookup.ToActionKey(ActionNames.ActionName050);

		public static readonly NullableText ActionKey051 = Config2.Lookup.ToActionKey(ActionNames.ActionName051);

		public static readonly NullableText ActionKey052 = Config2.Lookup.ToActionKey(ActionNames.ActionName052);

		public static readonly NullableText ActionKey053 = Config2.Lookup.ToActionKey(ActionNames.ActionName053);

		public static readonly NullableText ActionKey054 = Config2.Lookup.ToActionKey(ActionNames.ActionName054);

		public static readonly NullableText ActionKey055 = Config2.Lookup.ToActionKey(ActionNames.ActionName055);

		public static readonly NullableText ActionKey056 = Config2.Lookup.ToActionKey(ActionNames.ActionName056);

		public static readonly NullableText ActionKey057 = Config2.Lookup.ToActionKey(ActionNames.ActionName057);

		public static readonly NullableText ActionKey058 = Config2.Lookup.ToActionKey(ActionNames.ActionName058);

		public static readonly NullableText ActionKey059 = Config2.Lookup.ToActionKey(ActionNames.ActionName059);

		public static readonly NullableText ActionKey060 = Config2.Lookup.ToActionKey(ActionNames.ActionName060);

		public static readonly NullableText ActionKey061 = Config2.Lookup.ToActionKey(ActionNames.ActionName061);

		public static readonly NullableText ActionKey062 = Config2.Lookup.ToActionKey(ActionNames.ActionName062);

		public static readonly NullableText ActionKey063 = Config2.Lookup.ToActionKey(ActionNames.ActionName063);

		public static readonly NullableText ActionKey064 = Config2.Lookup.ToActionKey(ActionNames.ActionName064);

		public static readonly NullableText ActionKey065 = Config2.Lookup.ToActionKey(ActionNames.ActionName065);

		public static readonly NullableText ActionKey066 = Config2.Lookup.ToActionKey(ActionNames.ActionName066);

		public static readonly NullableText ActionKey067 = Config2.Lookup.ToActionKey(ActionNames.ActionName067);

		public static readonly NullableText ActionKey068 = Config2.Lookup.ToActionKey(ActionNames.ActionName068);

		public static readonly NullableText ActionKey069 = Config2.Lookup.ToActionKey(ActionNames.ActionName069);

		public static readonly NullableText ActionKey070 = Config2.Lookup.ToActionKey(ActionNames.ActionName070);

		public static readonly NullableText ActionKey071 = Config2.Lookup.ToActionKey(ActionNames.ActionName071);

		public static readonly NullableText ActionKey072 = Config2.Lookup.ToActionKey(ActionNames.ActionName072);

		public static readonly NullableText ActionKey073 = Config2.Lookup.ToActionKey(ActionNames.ActionName073);

		public static readonly NullableText ActionKey074 = Config2.Lookup.ToActionKey(ActionNames.ActionName074);

		public static readonly NullableText ActionKey075 = Config2.Lookup.ToActionKey(ActionNames.ActionName075);

		public static readonly NullableText ActionKey076 = Config2.Lookup.ToActionKey(ActionNames.ActionName076);

		public static readonly NullableText ActionKey077 = Config2.Lookup.ToActionKey(ActionNames.ActionName077);

		public static readonly NullableText ActionKey078 = Config2.Lookup.ToActionKey(ActionNames.ActionName078);

		public static readonly NullableText ActionKey079 = Config2.Lookup.ToActionKey(ActionNames.ActionName079);

		public static readonly NullableText ActionKey080 = Config2.Lookup.ToActionKey(ActionNames.ActionName080);

		public static readonly NullableText ActionKey081 = Config2.Lookup.ToActionKey(ActionNames.ActionName081);

		public static readonly NullableText ActionKey082 = Config2.Lookup.ToActionKey(ActionNames.ActionName082);

		public static readonly NullableText ActionKey083 = Config2.Lookup.ToActionKey(ActionNames.ActionName083);

		public static readonly NullableText ActionKey084 = Config2.Lookup.ToActionKey(ActionNames.ActionName084);

		public static readonly NullableText ActionKey085 = Config2.Lookup.ToActionKey(ActionNames.ActionName085);

		public static readonly NullableText ActionKey086 = Config2.Lookup.ToActionKey(ActionNames.ActionName086);

		public static readonly NullableText ActionKey087 = Config2.Lookup.ToActionKey(ActionNames.ActionName087);

		public static readonly NullableText ActionKey088 = Config2.Lookup.ToActionKey(ActionNames.ActionName088);

		public static readonly NullableText ActionKey089 = Config2.Lookup.ToActionKey(ActionNames.ActionName089);

		public static readonly NullableText ActionKey090 = Config2.Lookup.ToActionKey(ActionNames.ActionName090);

		public static readonly NullableText ActionKey091 = Config2.Lookup.ToActionKey(ActionNames.ActionName091);

		public static readonly NullableText ActionKey092 = Config2.Lookup.ToActionKey(ActionNames.ActionName092);

		public static readonly NullableText ActionKey093 = Config2.Lookup.ToActionKey(ActionNames.ActionName093);

		public static readonly NullableText ActionKey094 = Config2.Lookup.ToActionKey(ActionNames.ActionName094);

		public static readonly NullableText ActionKey095 = Config2.Lookup.ToActionKey(ActionNames.ActionName095);

		public static readonly NullableText ActionKey096 = Config2.Lookup.ToActionKey(ActionNames.ActionName096);

		public static readonly NullableText ActionKey097 = Config2.Lookup.ToActionKey(ActionNames.ActionName097);

		public static readonly NullableText ActionKey098 = Config2.Lookup.ToActionKey(ActionNames.ActionName098);

		public static readonly NullableText ActionKey099 = Config2.Lookup.ToActionKey(ActionNames.ActionName099);

		public static readonly NullableText ActionKey100 = Config2.Lookup.ToActionKey(ActionNames.ActionName100);

		public static readonly NullableText ActionKey101 = Config2.Lookup.ToActionKey(ActionNames.ActionName101);

		public static readonly NullableText ActionKey102 = Config2.Lookup.ToActionKey(ActionNames.ActionName102);

		public static readonly NullableText ActionKey103 = Config2.Lookup.ToActionKey(ActionNames.ActionName103);

		public static readonly NullableText ActionKey104 = Config2.Lookup.ToActionKey(ActionNames.ActionName104);

		public static readonly NullableText ActionKey105 = Config2.Lookup.ToActionKey(ActionNames.ActionName105);

		public static readonly NullableText ActionKey106 = Config2.Lookup.ToActionKey(ActionNames.ActionName106);

		public static readonly NullableText ActionKey107 = Config2.Lookup.ToActionKey(ActionNames.ActionName107);

		public static readonly NullableText ActionKey108 = Config2.Lookup.ToActionKey(ActionNames.ActionName108);

		public static readonly NullableText ActionKey109 = Config2.Lookup.ToActionKey(ActionNames.ActionName109);

		public static readonly NullableText ActionKey110 = Config2.Lookup.ToActionKey(ActionNames.ActionName110);

		public static readonly NullableText ActionKey111 = Config2.Lookup.ToActionKey(ActionNames.ActionName111);

		public static readonly NullableText ActionKey112 = Config2.Lookup.ToActionKey(ActionNames.ActionName112);

		public static readonly NullableText ActionKey113 = Config2.Lookup.ToActionKey(ActionNames.ActionName113);

		public static readonly NullableText ActionKey114 = Config2.Lookup.ToActionKey(ActionNames.ActionName114);

		public static readonly NullableText ActionKey115 = Config2.Lookup.ToActionKey(ActionNames.ActionName115);

		public static readonly NullableText ActionKey116 = Config2.Lookup.ToActionKey(ActionNames.ActionName116);

		public static readonly NullableText ActionKey117 = Config2.Lookup.ToActionKey(ActionNames.ActionName117);

		public static readonly NullableText ActionKey118 = Config2.Lookup.ToActionKey(ActionNames.ActionName118);

		public static readonly NullableText ActionKey119 = Config2.Lookup.ToActionKey(ActionNames.ActionName119);

		public static readonly NullableText ActionKey120 = Config2.Lookup.ToActionKey(ActionNames.ActionName120);

		public static readonly NullableText ActionKey121 = Config2.Lookup.ToActionKey(ActionNames.ActionName121);

		public static readonly NullableText ActionKey122 = Config2.Lookup.ToActionKey(ActionNames.ActionName122);

		public static readonly NullableText ActionKey123 = Config2.Lookup.ToActionKey(ActionNames.ActionName123);

		public static readonly NullableText ActionKey124 = Config2.Lookup.ToActionKey(ActionNames.ActionName124);

		public static readonly NullableText ActionKey125 = Config2.Lookup.ToActionKey(ActionNames.ActionName125);

		public static readonly NullableText ActionKey126 = Config2.Lookup.ToActionKey(ActionNames.ActionName126);

		public static readonly NullableText ActionKey127 = Config2.Lookup.ToActionKey(ActionNames.ActionName127);

		public static readonly NullableText ActionKey128 = Config2.Lookup.ToActionKey(ActionNames.ActionName128);

		public static readonly NullableText ActionKey129 = Config2.Lookup.ToActionKey(ActionNames.ActionName129);

		public static readonly NullableText ActionKey130 = Config2.Lookup.ToActionKey(ActionNames.ActionName130);

		public static readonly NullableText ActionKey131 = Config2.Lookup.ToActionKey(ActionNames.ActionName131);

		public static readonly NullableText ActionKey132 = Config2.Lookup.ToActionKey(ActionNames.ActionName132);

		public static readonly NullableText ActionKey133 = Config2.Lookup.ToActionKey(ActionNames.ActionName133);

		public static readonly NullableText ActionKey134 = Config2.Lookup.ToActionKey(ActionNames.ActionName134);

		public static readonly NullableText ActionKey135 = Config2.Lookup.ToActionKey(ActionNames.ActionName135);

		public static readonly NullableText ActionKey136 = Config2.Lookup.ToActionKey(ActionNames.ActionName136);

		public static readonly NullableText ActionKey137 = Config2.Lookup.ToActionKey(ActionNames.ActionName137);

		public static readonly NullableText ActionKey138 = Config2.Lookup.ToActionKey(ActionNames.ActionName138);

		public static readonly NullableText ActionKey139 = Config2.Lookup.ToActionKey(ActionNames.ActionName139);

		public static readonly NullableText ActionKey140 = Config2.Lookup.ToActionKey(ActionNames.ActionName140);

		public static readonly NullableText ActionKey141 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374427));

		public static readonly NullableText ActionKey142 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374441));

		public static readonly NullableText ActionKey143 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374453));

		/// <summary>
		/// Same decoded text as ActionName141. The registry returns a shared instance.
		/// </summary>
		public static readonly NullableText ActionKey144 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580584386));

		public static readonly NullableText ActionKey145 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374082));

		public static readonly NullableText ActionKey146 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580726068));

		public static readonly NullableText ActionKey147 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580467251));

		public static readonly NullableText ActionKey148 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374099));

		public static readonly NullableText ActionKey149 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580454141));

		public static readonly NullableText ActionKey150 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374116));

		public static readonly NullableText ActionKey151 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374138));

		public static readonly NullableText ActionKey152 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374022));

		public static readonly NullableText ActionKey153 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374056));

		public static readonly NullableText ActionKey154 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374074));

		public static readonly NullableText ActionKey155 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374211));

		public static readonly NullableText ActionKey156 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374251));

		public static readonly NullableText ActionKey157 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374259));

		public static readonly NullableText ActionKey158 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374174));

		public static readonly NullableText ActionKey159 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374187));

		public static readonly NullableText ActionKey160 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374201));

		public static readonly NullableText ActionKey161 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374863));

		public static readonly NullableText ActionKey162 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374877));

		public static readonly NullableText ActionKey163 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374867));

		public static readonly NullableText ActionKey164 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374881));

		public static readonly NullableText ActionKey165 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374796));

		public static readonly NullableText ActionKey166 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374786));

		public static readonly NullableText ActionKey167 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374800));

		public static readonly NullableText ActionKey168 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374818));

		public static readonly NullableText ActionKey169 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374991));

		public static readonly NullableText ActionKey170 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580375004));

		public static readonly NullableText ActionKey171 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580375017));

		public static readonly NullableText ActionKey172 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580375024));

		public static readonly NullableText ActionKey173 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374914));

		public static readonly NullableText ActionKey174 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374929));

		public static readonly NullableText ActionKey175 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580726249));

		public static readonly NullableText ActionKey176 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374946));

		public static readonly NullableText ActionKey177 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580707625));

		public static readonly NullableText ActionKey178 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580697464));

		public static readonly NullableText ActionKey179 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374606));

		public static readonly NullableText ActionKey180 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580666699));

		public static readonly NullableText ActionKey181 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580669385));

		public static readonly NullableText ActionKey182 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580670177));

		public static readonly NullableText ActionKey183 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374613));

		public static readonly NullableText ActionKey184 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580455488));

		public static readonly NullableText ActionKey185 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580727349));

		public static readonly NullableText ActionKey186 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374483));

		public static readonly NullableText ActionKey187 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374497));

		public static readonly NullableText ActionKey188 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374633));

		public static readonly NullableText ActionKey189 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580453923));

		public static readonly NullableText ActionKey190 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580438273));

		public static readonly NullableText ActionKey191 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374644));

		public static readonly NullableText ActionKey192 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374537));

		public static readonly NullableText ActionKey193 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580665779));

		/// <summary>
		/// Same text as CatalogKey033 and ActionName149.
		/// </summary>
		public static readonly NullableText ActionKey194 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580669769));

		public static readonly NullableText ActionKey195 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374410));

		public static readonly NullableText ActionKey196 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374518));

		public static readonly NullableText ActionKey197 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580374556));

		public static readonly NullableText ActionKey198 = Config2.Lookup.ToActionKey(StringDecoder2.GetString(1580699598));

		/// <summary>
		/// Linear scan over the 17 PrimaryKeys, matched with Equals on the name data. A name that
		/// matches no entry returns false.
		/// </summary>
		public static bool IsExcludedA(QualifiedName name)
		{
			NullableText localName = name.Data().axcw;
			NullableText[] keys = KeySets.PrimaryKeys;
			foreach (NullableText key in keys)
			{
				if (localName.Equals(key))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same scan as IsExcludedA, but over the seven SecondaryKeys, using the element's
		/// qualified name.
		/// </summary>
		public static bool IsExcludedB(Element6 element)
		{
			NullableText localName = element.GetQualifiedName().Data().axcw;
			NullableText[] keys = KeySets.SecondaryKeys;
			foreach (NullableText key in keys)
			{
				if (localName.Equals(key))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same scan over the three TertiaryKeys. Their order (196, 194, 195) only affects which
		/// match is found first, not the result.
		/// </summary>
		public static bool IsExcludedC(Element6 element)
		{
			NullableText localName = element.GetQualifiedName().Data().axcw;
			NullableText[] keys = KeySets.TertiaryKeys;
			foreach (NullableText key in keys)
			{
				if (localName.Equals(key))
				{
					return true;
				}
			}
			return false;
		}
	}
}
