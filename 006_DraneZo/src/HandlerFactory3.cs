using System.Collections.Generic;

/// <summary>
/// Maps a handler name to a new handler instance. The name table is shared by every instance of
/// this factory, because it lives in a static member of EncodingTables2 and is built on the first
/// call that passes a non-null name.
/// </summary>
internal sealed class HandlerFactory3
{
	/// <summary>
	/// Returns a fresh handler on every call; nothing is cached per name. A null name, a name
	/// missing from the table, or a table index with no matching case all give a FallbackHandler3.
	/// The fallback does not receive format or action, while every table-driven handler gets both
	/// unchanged.
	/// </summary>
	public ResourceBase CreateHandler(string name, string format, ActionBase3 action)
	{
		// This check must come before the lookup, because Dictionary.TryGetValue throws
		// ArgumentNullException for a null key. A null name also skips the table build, so a
		// caller passing only null never triggers it.
		if (name == null)
		{
			return new FallbackHandler3();
		}
		// The table is built lazily on first use, and no lock guards this check. Concurrent first
		// callers may each build a complete table and store it, and the last store wins. Each copy
		// is filled in a local before it is published, so the shared field is never seen
		// half-filled.
		if (EncodingTables2.StandardCodes == null)
		{
			// The capacity of 289 equals the number of entries added below, so the dictionary
			// never resizes while it is filled. Keep the two in step when adding or removing
			// names. The default comparer is ordinal and case-sensitive, so a caller's name must
			// match a stored name exactly.
			Dictionary<string, int> table = new Dictionary<string, int>(289);
			// Each name is paired with the switch case that creates its handler, and the values
			// run without gaps from 0 to 288. Inserting a name anywhere but the end means
			// renumbering every later entry and its case together. Dictionary.Add throws on a
			// duplicate or null key. If any two looked-up names are equal, the first call throws
			// before the table is stored, and every later call rebuilds the table and throws
			// again.
			table.Add(StringTable5.Lookup(-844709216), 0);
			table.Add(StringTable5.Lookup(-844676019), 1);
			table.Add(StringTable5.Lookup(-844704706), 2);
			table.Add(StringTable5.Lookup(-844704610), 3);
			table.Add(StringTable5.Lookup(-844703680), 4);
			table.Add(StringTable5.Lookup(-844703643), 5);
			table.Add(StringTable5.Lookup(-844676006), 6);
			table.Add(StringTable5.Lookup(-844703407), 7);
			table.Add(StringTable5.Lookup(-844675977), 8);
			table.Add(StringTable5.Lookup(-844703365), 9);
			table.Add(StringTable5.Lookup(-844737079), 10);
			table.Add(StringTable5.Lookup(-844737054), 11);
			table.Add(StringTable5.Lookup(-844703457), 12);
			table.Add(StringTable5.Lookup(-844703336), 13);
			table.Add(StringTable5.Lookup(-844703143), 14);
			table.Add(StringTable5.Lookup(-844703389), 15);
			table.Add(StringTable5.Lookup(-844725610), 16);
			table.Add(StringTable5.Lookup(-844703941), 17);
			table.Add(StringTable5.Lookup(-844704982), 18);
			table.Add(StringTable5.Lookup(-844702945), 19);
			table.Add(StringTable5.Lookup(-844702779), 20);
			table.Add(StringTable5.Lookup(-844702871), 21);
			table.Add(StringTable5.Lookup(-844704985), 22);
			table.Add(StringTable5.Lookup(-844704434), 23);
			table.Add(StringTable5.Lookup(-844676090), 24);
			table.Add(StringTable5.Lookup(-844704375), 25);
			table.Add(StringTable5.Lookup(-844704044), 26);
			table.Add(StringTable5.Lookup(-844704411), 27);
			table.Add(StringTable5.Lookup(-844676072), 28);
			table.Add(StringTable5.Lookup(-844704352), 29);
			table.Add(StringTable5.Lookup(-844704021), 30);
			table.Add(StringTable5.Lookup(-844736920), 31);
			table.Add(StringTable5.Lookup(-844704389), 32);
			table.Add(StringTable5.Lookup(-844704186), 33);
			table.Add(StringTable5.Lookup(-844704127), 34);
			table.Add(StringTable5.Lookup(-844737029), 35);
			table.Add(StringTable5.Lookup(-844737131), 36);
			table.Add(StringTable5.Lookup(-844704495), 37);
			table.Add(StringTable5.Lookup(-844676039), 38);
			table.Add(StringTable5.Lookup(-844704164), 39);
			table.Add(StringTable5.Lookup(-844704089), 40);
			table.Add(StringTable5.Lookup(-844737020), 41);
			table.Add(StringTable5.Lookup(-844704470), 42);
			table.Add(StringTable5.Lookup(-844704139), 43);
			table.Add(StringTable5.Lookup(-844704080), 44);
			table.Add(StringTable5.Lookup(-844736933), 45);
			table.Add(StringTable5.Lookup(-844704318), 46);
			table.Add(StringTable5.Lookup(-844704243), 47);
			table.Add(StringTable5.Lookup(-844703928), 48);
			table.Add(StringTable5.Lookup(-844700349), 49);
			table.Add(StringTable5.Lookup(-844700325), 50);
			table.Add(StringTable5.Lookup(-844704295), 51);
			table.Add(StringTable5.Lookup(-844675875), 52);
			table.Add(StringTable5.Lookup(-844704220), 53);
			table.Add(StringTable5.Lookup(-844703889), 54);
			table.Add(StringTable5.Lookup(-844737118), 55);
			table.Add(StringTable5.Lookup(-844736948), 56);
			table.Add(StringTable5.Lookup(-844704272), 57);
			table.Add(StringTable5.Lookup(-844704197), 58);
			table.Add(StringTable5.Lookup(-844703994), 59);
			table.Add(StringTable5.Lookup(-844737089), 60);
			table.Add(StringTable5.Lookup(-844726677), 61);
			table.Add(StringTable5.Lookup(-844700177), 62);
			table.Add(StringTable5.Lookup(-844724821), 63);
			table.Add(StringTable5.Lookup(-844705142), 64);
			table.Add(StringTable5.Lookup(-844675841), 65);
			table.Add(StringTable5.Lookup(-844675953), 66);
			table.Add(StringTable5.Lookup(-844675938), 67);
			table.Add(StringTable5.Lookup(-844700087), 68);
			table.Add(StringTable5.Lookup(-844700155), 69);
			table.Add(StringTable5.Lookup(-844675913), 70);
			table.Add(StringTable5.Lookup(-844675764), 71);
			table.Add(StringTable5.Lookup(-844699945), 72);
			table.Add(StringTable5.Lookup(-844702392), 73);
			table.Add(StringTable5.Lookup(-844726938), 74);
			table.Add(StringTable5.Lookup(-844737006), 75);
			table.Add(StringTable5.Lookup(-844749415), 76);
			table.Add(StringTable5.Lookup(-844699837), 77);
			table.Add(StringTable5.Lookup(-844727005), 78);
			table.Add(StringTable5.Lookup(-844726992), 79);
			table.Add(StringTable5.Lookup(-844726364), 80);
			table.Add(StringTable5.Lookup(-844726352), 81);
			table.Add(StringTable5.Lookup(-844726134), 82);
			table.Add(StringTable5.Lookup(-844745349), 83);
			table.Add(StringTable5.Lookup(-844726018), 84);
			table.Add(StringTable5.Lookup(-844675739), 85);
			table.Add(StringTable5.Lookup(-844675721), 86);
			table.Add(StringTable5.Lookup(-844675715), 87);
			table.Add(StringTable5.Lookup(-844675827), 88);
			table.Add(StringTable5.Lookup(-844675812), 89);
			table.Add(StringTable5.Lookup(-844736982), 90);
			table.Add(StringTable5.Lookup(-844729787), 91);
			table.Add(StringTable5.Lookup(-844685118), 92);
			table.Add(StringTable5.Lookup(-844685019), 93);
			table.Add(StringTable5.Lookup(-844684849), 94);
			table.Add(StringTable5.Lookup(-844727973), 95);
			table.Add(StringTable5.Lookup(-844702511), 96);
			table.Add(StringTable5.Lookup(-844729875), 97);
			table.Add(StringTable5.Lookup(-844702810), 98);
			table.Add(StringTable5.Lookup(-844705360), 99);
			table.Add(StringTable5.Lookup(-844705498), 100);
			table.Add(StringTable5.Lookup(-844705410), 101);
			table.Add(StringTable5.Lookup(-844729556), 102);
			table.Add(StringTable5.Lookup(-844705336), 103);
			table.Add(StringTable5.Lookup(-844748956), 104);
			table.Add(StringTable5.Lookup(-844736801), 105);
			table.Add(StringTable5.Lookup(-844675783), 106);
			table.Add(StringTable5.Lookup(-844736787), 107);
			table.Add(StringTable5.Lookup(-844704587), 108);
			table.Add(StringTable5.Lookup(-844675621), 109);
			table.Add(StringTable5.Lookup(-844736771), 110);
			table.Add(StringTable5.Lookup(-844736884), 111);
			table.Add(StringTable5.Lookup(-844736871), 112);
			table.Add(StringTable5.Lookup(-844675608), 113);
			table.Add(StringTable5.Lookup(-844729575), 114);
			table.Add(StringTable5.Lookup(-844675711), 115);
			table.Add(StringTable5.Lookup(-844675666), 116);
			table.Add(StringTable5.Lookup(-844675507), 117);
			table.Add(StringTable5.Lookup(-844675484), 118);
			table.Add(StringTable5.Lookup(-844736841), 119);
			table.Add(StringTable5.Lookup(-844675472), 120);
			table.Add(StringTable5.Lookup(-844679117), 121);
			table.Add(StringTable5.Lookup(-844675584), 122);
			table.Add(StringTable5.Lookup(-844675559), 123);
			table.Add(StringTable5.Lookup(-844679069), 124);
			table.Add(StringTable5.Lookup(-844679156), 125);
			table.Add(StringTable5.Lookup(-844728622), 126);
			table.Add(StringTable5.Lookup(-844675526), 127);
			table.Add(StringTable5.Lookup(-844675384), 128);
			table.Add(StringTable5.Lookup(-844675368), 129);
			table.Add(StringTable5.Lookup(-844675331), 130);
			table.Add(StringTable5.Lookup(-844705212), 131);
			table.Add(StringTable5.Lookup(-844675437), 132);
			table.Add(StringTable5.Lookup(-844675400), 133);
			table.Add(StringTable5.Lookup(-844675219), 134);
			table.Add(StringTable5.Lookup(-844725469), 135);
			table.Add(StringTable5.Lookup(-844675310), 136);
			table.Add(StringTable5.Lookup(-844675274), 137);
			table.Add(StringTable5.Lookup(-844704805), 138);
			table.Add(StringTable5.Lookup(-844704777), 139);
			table.Add(StringTable5.Lookup(-844704894), 140);
			table.Add(StringTable5.Lookup(-844725599), 141);
			table.Add(StringTable5.Lookup(-844675123), 142);
			table.Add(StringTable5.Lookup(-844675102), 143);
			table.Add(StringTable5.Lookup(-844727242), 144);
			table.Add(StringTable5.Lookup(-844675077), 145);
			table.Add(StringTable5.Lookup(-844702066), 146);
			table.Add(StringTable5.Lookup(-844675169), 147);
			table.Add(StringTable5.Lookup(-844727177), 148);
			table.Add(StringTable5.Lookup(-844675149), 149);
			table.Add(StringTable5.Lookup(-844736838), 150);
			table.Add(StringTable5.Lookup(-844738376), 151);
			table.Add(StringTable5.Lookup(-844677048), 152);
			table.Add(StringTable5.Lookup(-844702129), 153);
			table.Add(StringTable5.Lookup(-844736689), 154);
			table.Add(StringTable5.Lookup(-844677019), 155);
			table.Add(StringTable5.Lookup(-844677118), 156);
			table.Add(StringTable5.Lookup(-844736768), 157);
			table.Add(StringTable5.Lookup(-844736749), 158);
			table.Add(StringTable5.Lookup(-844736721), 159);
			table.Add(StringTable5.Lookup(-844736707), 160);
			table.Add(StringTable5.Lookup(-844736566), 161);
			table.Add(StringTable5.Lookup(-844714563), 162);
			table.Add(StringTable5.Lookup(-844729999), 163);
			table.Add(StringTable5.Lookup(-844729603), 164);
			table.Add(StringTable5.Lookup(-844677083), 165);
			table.Add(StringTable5.Lookup(-844706010), 166);
			table.Add(StringTable5.Lookup(-844736551), 167);
			table.Add(StringTable5.Lookup(-844677068), 168);
			table.Add(StringTable5.Lookup(-844676926), 169);
			table.Add(StringTable5.Lookup(-844676876), 170);
			table.Add(StringTable5.Lookup(-844676955), 171);
			table.Add(StringTable5.Lookup(-844676799), 172);
			table.Add(StringTable5.Lookup(-844676784), 173);
			table.Add(StringTable5.Lookup(-844676768), 174);
			table.Add(StringTable5.Lookup(-844717067), 175);
			table.Add(StringTable5.Lookup(-844717176), 176);
			table.Add(StringTable5.Lookup(-844729500), 177);
			table.Add(StringTable5.Lookup(-844724796), 178);
			table.Add(StringTable5.Lookup(-844676862), 179);
			table.Add(StringTable5.Lookup(-844736616), 180);
			table.Add(StringTable5.Lookup(-844676845), 181);
			table.Add(StringTable5.Lookup(-844676817), 182);
			table.Add(StringTable5.Lookup(-844736598), 183);
			table.Add(StringTable5.Lookup(-844676806), 184);
			table.Add(StringTable5.Lookup(-844738491), 185);
			table.Add(StringTable5.Lookup(-844738478), 186);
			table.Add(StringTable5.Lookup(-844676664), 187);
			table.Add(StringTable5.Lookup(-844738450), 188);
			table.Add(StringTable5.Lookup(-844676636), 189);
			table.Add(StringTable5.Lookup(-844676611), 190);
			table.Add(StringTable5.Lookup(-844676715), 191);
			table.Add(StringTable5.Lookup(-844676691), 192);
			table.Add(StringTable5.Lookup(-844726070), 193);
			table.Add(StringTable5.Lookup(-844676544), 194);
			table.Add(StringTable5.Lookup(-844703790), 195);
			table.Add(StringTable5.Lookup(-844726213), 196);
			table.Add(StringTable5.Lookup(-844676508), 197);
			table.Add(StringTable5.Lookup(-844676504), 198);
			table.Add(StringTable5.Lookup(-844676602), 199);
			table.Add(StringTable5.Lookup(-844726607), 200);
			table.Add(StringTable5.Lookup(-844676589), 201);
			table.Add(StringTable5.Lookup(-844676575), 202);
			table.Add(StringTable5.Lookup(-844738537), 203);
			table.Add(StringTable5.Lookup(-844676545), 204);
			table.Add(StringTable5.Lookup(-844676402), 205);
			table.Add(StringTable5.Lookup(-844676364), 206);
			table.Add(StringTable5.Lookup(-844717384), 207);
			table.Add(StringTable5.Lookup(-844725381), 208);
			table.Add(StringTable5.Lookup(-844676463), 209);
			table.Add(StringTable5.Lookup(-844729913), 210);
			table.Add(StringTable5.Lookup(-844705380), 211);
			table.Add(StringTable5.Lookup(-844676435), 212);
			table.Add(StringTable5.Lookup(-844676424), 213);
			table.Add(StringTable5.Lookup(-844676272), 214);
			table.Add(StringTable5.Lookup(-844729436), 215);
			table.Add(StringTable5.Lookup(-844676247), 216);
			table.Add(StringTable5.Lookup(-844729386), 217);
			table.Add(StringTable5.Lookup(-844729364), 218);
			table.Add(StringTable5.Lookup(-844676332), 219);
			table.Add(StringTable5.Lookup(-844676289), 220);
			table.Add(StringTable5.Lookup(-844726658), 221);
			table.Add(StringTable5.Lookup(-844710357), 222);
			table.Add(StringTable5.Lookup(-844727082), 223);
			table.Add(StringTable5.Lookup(-844727273), 224);
			table.Add(StringTable5.Lookup(-844676160), 225);
			table.Add(StringTable5.Lookup(-844677751), 226);
			table.Add(StringTable5.Lookup(-844676131), 227);
			table.Add(StringTable5.Lookup(-844676120), 228);
			table.Add(StringTable5.Lookup(-844676219), 229);
			table.Add(StringTable5.Lookup(-844676216), 230);
			table.Add(StringTable5.Lookup(-844729154), 231);
			table.Add(StringTable5.Lookup(-844676191), 232);
			table.Add(StringTable5.Lookup(-844722361), 233);
			table.Add(StringTable5.Lookup(-844722347), 234);
			table.Add(StringTable5.Lookup(-844707176), 235);
			table.Add(StringTable5.Lookup(-844703043), 236);
			table.Add(StringTable5.Lookup(-844702893), 237);
			table.Add(StringTable5.Lookup(-844722442), 238);
			table.Add(StringTable5.Lookup(-844722557), 239);
			table.Add(StringTable5.Lookup(-844707138), 240);
			table.Add(StringTable5.Lookup(-844703101), 241);
			table.Add(StringTable5.Lookup(-844703080), 242);
			table.Add(StringTable5.Lookup(-844706975), 243);
			table.Add(StringTable5.Lookup(-844706989), 244);
			table.Add(StringTable5.Lookup(-844701826), 245);
			table.Add(StringTable5.Lookup(-844676165), 246);
			table.Add(StringTable5.Lookup(-844673969), 247);
			table.Add(StringTable5.Lookup(-844673956), 248);
			table.Add(StringTable5.Lookup(-844673944), 249);
			table.Add(StringTable5.Lookup(-844674048), 250);
			table.Add(StringTable5.Lookup(-844728649), 251);
			table.Add(StringTable5.Lookup(-844727986), 252);
			table.Add(StringTable5.Lookup(-844674018), 253);
			table.Add(StringTable5.Lookup(-844702526), 254);
			table.Add(StringTable5.Lookup(-844674007), 255);
			table.Add(StringTable5.Lookup(-844673988), 256);
			table.Add(StringTable5.Lookup(-844673825), 257);
			table.Add(StringTable5.Lookup(-844673809), 258);
			table.Add(StringTable5.Lookup(-844673796), 259);
			table.Add(StringTable5.Lookup(-844673893), 260);
			table.Add(StringTable5.Lookup(-844673862), 261);
			table.Add(StringTable5.Lookup(-844673704), 262);
			table.Add(StringTable5.Lookup(-844673672), 263);
			table.Add(StringTable5.Lookup(-844738536), 264);
			table.Add(StringTable5.Lookup(-844727820), 265);
			table.Add(StringTable5.Lookup(-844673776), 266);
			table.Add(StringTable5.Lookup(-844738505), 267);
			table.Add(StringTable5.Lookup(-844673748), 268);
			table.Add(StringTable5.Lookup(-844727958), 269);
			table.Add(StringTable5.Lookup(-844673733), 270);
			table.Add(StringTable5.Lookup(-844725540), 271);
			table.Add(StringTable5.Lookup(-844748791), 272);
			table.Add(StringTable5.Lookup(-844673591), 273);
			table.Add(StringTable5.Lookup(-844673553), 274);
			table.Add(StringTable5.Lookup(-844738339), 275);
			table.Add(StringTable5.Lookup(-844738328), 276);
			table.Add(StringTable5.Lookup(-844673540), 277);
			table.Add(StringTable5.Lookup(-844673655), 278);
			table.Add(StringTable5.Lookup(-844738421), 279);
			table.Add(StringTable5.Lookup(-844714603), 280);
			table.Add(StringTable5.Lookup(-844702014), 281);
			table.Add(StringTable5.Lookup(-844724778), 282);
			table.Add(StringTable5.Lookup(-844738425), 283);
			table.Add(StringTable5.Lookup(-844738389), 284);
			table.Add(StringTable5.Lookup(-844673636), 285);
			table.Add(StringTable5.Lookup(-844673622), 286);
			table.Add(StringTable5.Lookup(-844710217), 287);
			table.Add(StringTable5.Lookup(-844738407), 288);
			// The field is assigned only after all 289 entries are in place. An exception during
			// the adds leaves it null, so the build is retried on the next call.
			EncodingTables2.StandardCodes = table;
		}
		int index;
		// A miss on an unknown name skips the switch and ends at the fallback below.
		if (EncodingTables2.StandardCodes.TryGetValue(name, out index))
		{
			// Case labels must mirror the values stored in the table, covering 0 to 288. A stored
			// value with no case falls out of the switch to the fallback and raises no error, so a
			// numbering slip shows up only as the wrong handler kind. For example, a name stored
			// with value 300 would silently yield a FallbackHandler3.
			switch (index)
			{
			// Each case passes format and action straight to the constructor without checking
			// them. Any validation, including for null, is left to the individual handler types.
			case 0:
				return new ResolverOverride(format, action);
			case 1:
				return new FactoryProduct1(format, action);
			case 2:
				return new FactoryProduct2(format, action);
			case 3:
				return new FactoryProduct3(format, action);
			case 4:
				return new NumericTokenList(format, action);
			case 5:
				return new FactoryProduct5(format, action);
			case 6:
				return new FactoryProduct6(format, action);
			case 7:
				return new PathFilterOperation(format, action);
			case 8:
				return new TokenParser(format, action);
			case 9:
				return new CommentNode(format, action);
			case 10:
				return new ElementNode9(format, action);
			case 11:
				return new AttributeNode3(format, action);
			case 12:
				return new ImageSizeConverter(format, action);
			case 13:
				return new FactoryProduct13(format, action);
			case 14:
				return new PercentageRule(format, action);
			case 15:
				return new ResourceLink(format, action);
			case 16:
				return new FactoryProduct16(format, action);
			case 17:
				return new FactoryProduct17(format, action);
			case 18:
				return new FormulaEvaluator(format, action);
			case 19:
				return new FormulaEvaluation(format, action);
			case 20:
				return new PercentageEvaluator(format, action);
			case 21:
				return new FactoryProduct21(format, action);
			case 22:
				return new StyleDeclarationNode(format, action);
			case 23:
				return new DefaultLabelProvider(format, action);
			case 24:
				return new FactoryProduct24(format, action);
			case 25:
				return new FactoryProduct25(format, action);
			case 26:
				return new FactoryProduct26(format, action);
			case 27:
				return new LabelProvider2(format, action);
			case 28:
				return new NamedCallback(format, action);
			case 29:
				return new FactoryProduct29(format, action);
			case 30:
				return new FactoryProduct30(format, action);
			case 31:
				return new StrokeElement(format, action);
			case 32:
				return new FactoryProduct32(format, action);
			case 33:
				return new FontKeyProvider(format, action);
			case 34:
				return new OperatorDescriptor(format, action);
			case 35:
				return new FactoryProduct35(format, action);
			case 36:
				return new NamedSource2(format, action);
			case 37:
				return new FactoryProduct37(format, action);
			case 38:
				return new FactoryProduct38(format, action);
			case 39:
				return new FactoryProduct39(format, action);
			case 40:
				return new TitleProvider(format, action);
			case 41:
				return new FactoryProduct41(format, action);
			case 42:
				return new FactoryProduct42(format, action);
			case 43:
				return new LabelledItem(format, action);
			case 44:
				return new FactoryProduct44(format, action);
			case 45:
				return new ElementParser4(format, action);
			case 46:
				return new FactoryProduct46(format, action);
			case 47:
				return new FactoryProduct47(format, action);
			case 48:
				return new FactoryProduct48(format, action);
			case 49:
				return new FactoryProduct49(format, action);
			case 50:
				return new SizeSpecParser(format, action);
			case 51:
				return new TypeNameProvider(format, action);
			case 52:
				return new FactoryProduct52(format, action);
			case 53:
				return new FactoryProduct53(format, action);
			case 54:
				return new FactoryProduct54(format, action);
			case 55:
				return new FactoryProduct55(format, action);
			case 56:
				return new StyleEntry(format, action);
			case 57:
				return new ExternRule(format, action);
			case 58:
				return new FactoryProduct58(format, action);
			case 59:
				return new FactoryProduct59(format, action);
			case 60:
				return new NamePathParser(format, action);
			case 61:
				return new ResourceTitle(format, action);
			case 62:
				return new LabelResolver(format, action);
			case 63:
				return new FactoryProduct63(format, action);
			case 64:
				return new FactoryProduct64(format, action);
			case 65:
				return new FactoryProduct65(format, action);
			case 66:
				return new FactoryProduct66(format, action);
			case 67:
				return new FactoryProduct67(format, action);
			case 68:
				return new FactoryProduct68(format, action);
			case 69:
				return new FactoryProduct69(format, action);
			case 70:
				return new ContextStringNode(format, action);
			case 71:
				return new FactoryProduct71(format, action);
			case 72:
				return new FactoryProduct72(format, action);
			case 73:
				return new NamedEntry2(format, action);
			case 74:
				return new NameFilterRule(format, action);
			case 75:
				return new FactoryProduct75(format, action);
			case 76:
				return new FactoryProduct76(format, action);
			case 77:
				return new BaseUrlHandler(format, action);
			case 78:
				return new FactoryProduct78(format, action);
			case 79:
				return new ValueResolver2(format, action);
			case 80:
				return new FactoryProduct80(format, action);
			case 81:
				return new FactoryProduct81(format, action);
			case 82:
				return new PercentageValue(format, action);
			case 83:
				return new FactoryProduct83(format, action);
			case 84:
				return new PercentFormulaEvaluator(format, action);
			case 85:
				return new FactoryProduct85(format, action);
			case 86:
				return new NullHandler(format, action);
			case 87:
				return new FactoryProduct87(format, action);
			case 88:
				return new FactoryProduct88(format, action);
			case 89:
				return new FactoryProduct89(format, action);
			case 90:
				return new FactoryProduct90(format, action);
			case 91:
				return new FactoryProduct91(format, action);
			case 92:
				return new FactoryProduct92(format, action);
			case 93:
				return new LinkResolver(format, action);
			case 94:
				return new FactoryProduct94(format, action);
			case 95:
				return new ItemCounter(format, action);
			case 96:
				return new PathMatchedItem(format, action);
			case 97:
				return new FactoryProduct97(format, action);
			case 98:
				return new FactoryProduct98(format, action);
			case 99:
				return new FactoryProduct99(format, action);
			case 100:
				return new FactoryProduct100(format, action);
			case 101:
				return new PendingBinding(format, action);
			case 102:
				return new FactoryProduct102(format, action);
			case 103:
				return new FactoryProduct103(format, action);
			case 104:
				return new PathTreeLoader(format, action);
			case 105:
				return new FactoryProduct105(format, action);
			case 106:
				return new FactoryProduct106(format, action);
			case 107:
				return new FactoryProduct107(format, action);
			case 108:
				return new FactoryProduct108(format, action);
			case 109:
				return new StringArrayState(format, action);
			case 110:
				return new FactoryProduct110(format, action);
			case 111:
				return new FactoryProduct111(format, action);
			case 112:
				return new FactoryProduct112(format, action);
			case 113:
				return new PlaceholderNode(format, action);
			case 114:
				return new FactoryProduct114(format, action);
			case 115:
				return new NamedResource4(format, action);
			case 116:
				return new FactoryProduct116(format, action);
			case 117:
				return new FixedResolver(format, action);
			case 118:
				return new FactoryProduct118(format, action);
			case 119:
				return new PercentageNode(format, action);
			case 120:
				return new FactoryProduct120(format, action);
			case 121:
				return new FactoryProduct121(format, action);
			case 122:
				return new ResourceLocator2(format, action);
			case 123:
				return new FactoryProduct123(format, action);
			case 124:
				return new FactoryProduct124(format, action);
			case 125:
				return new FactoryProduct125(format, action);
			case 126:
				return new FactoryProduct126(format, action);
			case 127:
				return new EmptyValueRule(format, action);
			case 128:
				return new FactoryProduct128(format, action);
			case 129:
				return new FactoryProduct129(format, action);
			case 130:
				return new FactoryProduct130(format, action);
			case 131:
				return new PercentageNode2(format, action);
			case 132:
				return new PercentFormulaField(format, action);
			case 133:
				return new FactoryProduct133(format, action);
			case 134:
				return new FactoryProduct134(format, action);
			case 135:
				return new FactoryProduct135(format, action);
			case 136:
				return new FactoryProduct136(format, action);
			case 137:
				return new FactoryProduct137(format, action);
			case 138:
				return new FactoryProduct138(format, action);
			case 139:
				return new FactoryProduct139(format, action);
			case 140:
				return new FactoryProduct140(format, action);
			case 141:
				return new TableResolver(format, action);
			case 142:
				return new FactoryProduct142(format, action);
			case 143:
				return new FactoryProduct143(format, action);
			case 144:
				return new PercentageValueHandler(format, action);
			case 145:
				return new FactoryProduct145(format, action);
			case 146:
				return new ValueAssignment(format, action);
			case 147:
				return new FactoryProduct147(format, action);
			case 148:
				return new FactoryProduct148(format, action);
			case 149:
				return new FactoryProduct149(format, action);
			case 150:
				return new FactoryProduct150(format, action);
			case 151:
				return new FieldValueNode(format, action);
			case 152:
				return new FactoryProduct152(format, action);
			case 153:
				return new FactoryProduct153(format, action);
			case 154:
				return new FactoryProduct154(format, action);
			case 155:
				return new NoOpHandler(format, action);
			case 156:
				return new FactoryProduct156(format, action);
			case 157:
				return new FactoryProduct157(format, action);
			case 158:
				return new FactoryProduct158(format, action);
			case 159:
				return new FactoryProduct159(format, action);
			case 160:
				return new DefaultNameProvider5(format, action);
			case 161:
				return new TextSource(format, action);
			case 162:
				return new FactoryProduct162(format, action);
			case 163:
				return new FactoryProduct163(format, action);
			case 164:
				return new FactoryProduct164(format, action);
			case 165:
				return new IntegerSetting(format, action);
			case 166:
				return new FactoryProduct166(format, action);
			case 167:
				return new CounterNode(format, action);
			case 168:
				return new FactoryProduct168(format, action);
			case 169:
				return new FactoryProduct169(format, action);
			case 170:
				return new NoOpAction2(format, action);
			case 171:
				return new NoOpOperator2(format, action);
			case 172:
				return new FactoryProduct172(format, action);
			case 173:
				return new NamedCommand(format, action);
			case 174:
				return new FallbackValueNode(format, action);
			case 175:
				return new ResourceNameResolver(format, action);
			case 176:
				return new DefaultNameBinder(format, action);
			case 177:
				return new FactoryProduct177(format, action);
			case 178:
				return new FactoryProduct178(format, action);
			case 179:
				return new EventHandlerStub(format, action);
			case 180:
				return new EntryParser2(format, action);
			case 181:
				return new ElementGroupLabel(format, action);
			case 182:
				return new FactoryProduct182(format, action);
			case 183:
				return new BoolEntry(format, action);
			case 184:
				return new FactoryProduct184(format, action);
			case 185:
				return new FactoryProduct185(format, action);
			case 186:
				return new FactoryProduct186(format, action);
			case 187:
				return new DisplayNameProvider2(format, action);
			case 188:
				return new FactoryProduct188(format, action);
			case 189:
				return new FactoryProduct189(format, action);
			case 190:
				return new SettingNode(format, action);
			case 191:
				return new NoOpAction3(format, action);
			case 192:
				return new FactoryProduct192(format, action);
			case 193:
				return new DynamicValueResolver(format, action);
			case 194:
				return new EmptyHandler(format, action);
			case 195:
				return new FactoryProduct195(format, action);
			case 196:
				return new FactoryProduct196(format, action);
			case 197:
				return new FactoryProduct197(format, action);
			case 198:
				return new FactoryProduct198(format, action);
			case 199:
				return new FactoryProduct199(format, action);
			case 200:
				return new FactoryProduct200(format, action);
			case 201:
				return new NamedPlaceholder2(format, action);
			case 202:
				return new NoOpRule(format, action);
			case 203:
				return new FactoryProduct203(format, action);
			case 204:
				return new FactoryProduct204(format, action);
			case 205:
				return new NoOpVisitor(format, action);
			case 206:
				return new DefaultEntry(format, action);
			case 207:
				return new FactoryProduct207(format, action);
			case 208:
				return new FactoryProduct208(format, action);
			case 209:
				return new StateBinding(format, action);
			case 210:
				return new FactoryProduct210(format, action);
			case 211:
				return new FactoryProduct211(format, action);
			case 212:
				return new FilePathResolver(format, action);
			case 213:
				return new FactoryProduct213(format, action);
			case 214:
				return new FactoryProduct214(format, action);
			case 215:
				return new FactoryProduct215(format, action);
			case 216:
				return new FactoryProduct216(format, action);
			case 217:
				return new DefaultHandler3(format, action);
			case 218:
				return new FactoryProduct218(format, action);
			case 219:
				return new EmptyNamedItem(format, action);
			case 220:
				return new FactoryProduct220(format, action);
			case 221:
				return new FactoryProduct221(format, action);
			case 222:
				return new FactoryProduct222(format, action);
			case 223:
				return new DashStyleSetting(format, action);
			case 224:
				return new ParseIntTask(format, action);
			case 225:
				return new FactoryProduct225(format, action);
			case 226:
				return new FactoryProduct226(format, action);
			case 227:
				return new FactoryProduct227(format, action);
			case 228:
				return new FactoryProduct228(format, action);
			case 229:
				return new FactoryProduct229(format, action);
			case 230:
				return new FactoryProduct230(format, action);
			case 231:
				return new FactoryProduct231(format, action);
			case 232:
				return new FactoryProduct232(format, action);
			case 233:
				return new FactoryProduct233(format, action);
			case 234:
				return new ImportTask(format, action);
			case 235:
				return new FactoryProduct235(format, action);
			case 236:
				return new FactoryProduct236(format, action);
			case 237:
				return new TitleNameProvider(format, action);
			case 238:
				return new FactoryProduct238(format, action);
			case 239:
				return new FactoryProduct239(format, action);
			case 240:
				return new FactoryProduct240(format, action);
			case 241:
				return new FactoryProduct241(format, action);
			case 242:
				return new FactoryProduct242(format, action);
			case 243:
				return new FactoryProduct243(format, action);
			case 244:
				return new FactoryProduct244(format, action);
			case 245:
				return new FactoryProduct245(format, action);
			case 246:
				return new FactoryProduct246(format, action);
			case 247:
				return new PlaceholderItem(format, action);
			case 248:
				return new FactoryProduct248(format, action);
			case 249:
				return new FactoryProduct249(format, action);
			case 250:
				return new FactoryProduct250(format, action);
			case 251:
				return new ImageLoader(format, action);
			case 252:
				return new TextSegment3(format, action);
			case 253:
				return new FactoryProduct253(format, action);
			case 254:
				return new FactoryProduct254(format, action);
			case 255:
				return new FactoryProduct255(format, action);
			case 256:
				return new NamedEntry(format, action);
			case 257:
				return new FactoryProduct257(format, action);
			case 258:
				return new ResolvedNameItem(format, action);
			case 259:
				return new ConditionalOpenAction(format, action);
			case 260:
				return new RelativePathResolver(format, action);
			case 261:
				return new SessionHandler(format, action);
			case 262:
				return new FactoryProduct262(format, action);
			case 263:
				return new FactoryProduct263(format, action);
			case 264:
				return new NameResolver2(format, action);
			case 265:
				return new FactoryProduct265(format, action);
			case 266:
				return new FactoryProduct266(format, action);
			case 267:
				return new FactoryProduct267(format, action);
			case 268:
				return new FactoryProduct268(format, action);
			case 269:
				return new FactoryProduct269(format, action);
			case 270:
				return new FactoryProduct270(format, action);
			case 271:
				return new FactoryProduct271(format, action);
			case 272:
				return new TextOperator2(format, action);
			case 273:
				return new FactoryProduct273(format, action);
			case 274:
				return new FactoryProduct274(format, action);
			case 275:
				return new FactoryProduct275(format, action);
			case 276:
				return new FactoryProduct276(format, action);
			case 277:
				return new FactoryProduct277(format, action);
			case 278:
				return new FactoryProduct278(format, action);
			case 279:
				return new FactoryProduct279(format, action);
			case 280:
				return new FactoryProduct280(format, action);
			case 281:
				return new RuleResolver(format, action);
			case 282:
				return new OpenChange(format, action);
			case 283:
				return new PercentageResolver(format, action);
			case 284:
				return new FactoryProduct284(format, action);
			case 285:
				return new FactoryProduct285(format, action);
			case 286:
				return new FactoryProduct286(format, action);
			case 287:
				return new PropertyBinding(format, action);
			case 288:
				return new FactoryProduct288(format, action);
			}
		}
		// This line is reached for names not in the table and for any stored index lacking a case.
		// The result is a non-null handler in both situations, so callers need no null check on
		// the return value.
		return new FallbackHandler3();
	}
}
