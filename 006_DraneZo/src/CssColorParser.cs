/// <summary>
/// Turns CSS color syntax into CssValue colors: single keywords, three-channel lists, lists that
/// carry an alpha value, and hue/saturation/lightness lists. It also resolves one marker value
/// against the element tree. __n907ef83bcc58820b11d2add3 switches on the token's short value.
/// Keywords are looked up in two static tables that the static constructor fills once; for the list
/// forms, the token from GetParent() goes to a list parser. The list parsers walk backwards with
/// Previous() and bring numbers into range through ClampChannel and ClampAlpha, and hue-based lists
/// become RGB bytes through HslToColor and HueToRgb. ResolveInheritedColor later replaces the
/// marker fahf, which the keyword branch can return, with a color read from the element or its
/// parent through the BindingContext.
/// </summary>
internal abstract class CssColorParser : OperatorBase
{
	/// <summary>
	/// Keyword name to value. It is read only through the overridable __n58ca3c3a56e736bbed4b438c,
	/// and the keyword branch uses it only to test whether a name is accepted. The value returned
	/// for a keyword comes from colorKeywordValues, not from here.
	/// </summary>
	private static LookupTable<CssValue> colorKeywords;

	/// <summary>
	/// Holds the same keys as colorKeywords, mapped to the values the parser actually returns for a
	/// keyword.
	/// </summary>
	private static LookupTable<CssValue> colorKeywordValues;

	/// <summary>
	/// Runs once, before the class is first used, so both tables are complete before any token is
	/// parsed. The shown code never changes either table after this point.
	/// </summary>
	static CssColorParser()
	{
		// Every key added here is added again below with the same StringTable id, in the same
		// sequence. That way a name that passes the membership test in the keyword branch also
		// finds a value in colorKeywordValues. A new keyword has to be added to both tables, or
		// the lookup on the returned side can miss.
		colorKeywords = new LookupTable<CssValue>();
		colorKeywords.gcwl(StringTable.amnu(-293259477), TypeRegistry.CssNamedValues.eztr);
		colorKeywords.gcwl(StringTable.amnu(-293259461), TypeRegistry.CssNamedValues.ezts);
		colorKeywords.gcwl(StringTable.amnu(-293259450), TypeRegistry.CssNamedValues.eztt);
		colorKeywords.gcwl(StringTable.amnu(-293259431), TypeRegistry.CssNamedValues.eztu);
		colorKeywords.gcwl(StringTable.amnu(-293259414), TypeRegistry.CssNamedValues.eztv);
		colorKeywords.gcwl(StringTable.amnu(-293259394), TypeRegistry.CssNamedValues.eztw);
		colorKeywords.gcwl(StringTable.amnu(-293259406), TypeRegistry.CssNamedValues.eztx);
		colorKeywords.gcwl(StringTable.amnu(-293230578), TypeRegistry.CssNamedValues.ezty);
		colorKeywords.gcwl(StringTable.amnu(-293259385), TypeRegistry.CssNamedValues.eztz);
		colorKeywords.gcwl(StringTable.amnu(-293230590), TypeRegistry.CssNamedValues.ezua);
		colorKeywords.gcwl(StringTable.amnu(-293259348), TypeRegistry.CssNamedValues.ezub);
		colorKeywords.gcwl(StringTable.amnu(-293259331), TypeRegistry.CssNamedValues.ezuc);
		colorKeywords.gcwl(StringTable.amnu(-293259343), TypeRegistry.CssNamedValues.ezud);
		colorKeywords.gcwl(StringTable.amnu(-293259327), TypeRegistry.CssNamedValues.ezue);
		colorKeywords.gcwl(StringTable.amnu(-293259311), TypeRegistry.CssNamedValues.ezuf);
		colorKeywords.gcwl(StringTable.amnu(-293259294), TypeRegistry.CssNamedValues.ezug);
		colorKeywords.gcwl(StringTable.amnu(-293259278), TypeRegistry.CssNamedValues.ezuh);
		colorKeywords.gcwl(StringTable.amnu(-293261306), TypeRegistry.CssNamedValues.ezui);
		colorKeywords.gcwl(StringTable.amnu(-293261293), TypeRegistry.CssNamedValues.ezuj);
		colorKeywords.gcwl(StringTable.amnu(-293261278), TypeRegistry.CssNamedValues.ezuk);
		colorKeywords.gcwl(StringTable.amnu(-293261264), TypeRegistry.CssNamedValues.ezul);
		colorKeywords.gcwl(StringTable.amnu(-293261237), TypeRegistry.CssNamedValues.ezum);
		colorKeywords.gcwl(StringTable.amnu(-293261222), TypeRegistry.CssNamedValues.ezun);
		colorKeywords.gcwl(StringTable.amnu(-293261207), TypeRegistry.CssNamedValues.ezuo);
		colorKeywords.gcwl(StringTable.amnu(-293261195), TypeRegistry.CssNamedValues.ezup);
		colorKeywords.gcwl(StringTable.amnu(-293261180), TypeRegistry.CssNamedValues.ezuq);
		colorKeywords.gcwl(StringTable.amnu(-293261164), TypeRegistry.CssNamedValues.ezur);
		colorKeywords.gcwl(StringTable.amnu(-293261141), TypeRegistry.CssNamedValues.ezus);
		colorKeywords.gcwl(StringTable.amnu(-293261125), TypeRegistry.CssNamedValues.ezut);
		colorKeywords.gcwl(StringTable.amnu(-293261115), TypeRegistry.CssNamedValues.ezuu);
		colorKeywords.gcwl(StringTable.amnu(-293261102), TypeRegistry.CssNamedValues.ezuv);
		colorKeywords.gcwl(StringTable.amnu(-293261085), TypeRegistry.CssNamedValues.ezuw);
		colorKeywords.gcwl(StringTable.amnu(-293261044), TypeRegistry.CssNamedValues.ezux);
		colorKeywords.gcwl(StringTable.amnu(-293261054), TypeRegistry.CssNamedValues.ezuy);
		colorKeywords.gcwl(StringTable.amnu(-293261037), TypeRegistry.CssNamedValues.ezuz);
		colorKeywords.gcwl(StringTable.amnu(-293260994), TypeRegistry.CssNamedValues.ezva);
		colorKeywords.gcwl(StringTable.amnu(-293260982), TypeRegistry.CssNamedValues.ezvb);
		colorKeywords.gcwl(StringTable.amnu(-293260970), TypeRegistry.CssNamedValues.ezvc);
		colorKeywords.gcwl(StringTable.amnu(-293260958), TypeRegistry.CssNamedValues.ezvd);
		colorKeywords.gcwl(StringTable.amnu(-293260914), TypeRegistry.CssNamedValues.ezve);
		colorKeywords.gcwl(StringTable.amnu(-293260897), TypeRegistry.CssNamedValues.ezvf);
		colorKeywords.gcwl(StringTable.amnu(-293260882), TypeRegistry.CssNamedValues.ezvg);
		colorKeywords.gcwl(StringTable.amnu(-293260872), TypeRegistry.CssNamedValues.ezvh);
		colorKeywords.gcwl(StringTable.amnu(-293260850), TypeRegistry.CssNamedValues.ezvi);
		colorKeywords.gcwl(StringTable.amnu(-293260836), TypeRegistry.CssNamedValues.ezvj);
		colorKeywords.gcwl(StringTable.amnu(-293260819), TypeRegistry.CssNamedValues.ezvk);
		colorKeywords.gcwl(StringTable.amnu(-293260803), TypeRegistry.CssNamedValues.ezvl);
		colorKeywords.gcwl(StringTable.amnu(-293260785), TypeRegistry.CssNamedValues.ezvm);
		colorKeywords.gcwl(StringTable.amnu(-293260775), TypeRegistry.CssNamedValues.ezvn);
		colorKeywords.gcwl(StringTable.amnu(-293260753), TypeRegistry.CssNamedValues.ezvo);
		colorKeywords.gcwl(StringTable.amnu(-293257882), TypeRegistry.CssNamedValues.ezvp);
		colorKeywords.gcwl(StringTable.amnu(-293257865), TypeRegistry.CssNamedValues.ezvq);
		colorKeywords.gcwl(StringTable.amnu(-293257846), TypeRegistry.CssNamedValues.ezvr);
		colorKeywords.gcwl(StringTable.amnu(-293229427), TypeRegistry.CssNamedValues.ezvs);
		colorKeywords.gcwl(StringTable.amnu(-293257811), TypeRegistry.CssNamedValues.ezvt);
		colorKeywords.gcwl(StringTable.amnu(-293257823), TypeRegistry.CssNamedValues.ezvu);
		colorKeywords.gcwl(StringTable.amnu(-293257830), TypeRegistry.CssNamedValues.ezvv);
		colorKeywords.gcwl(StringTable.amnu(-293257805), TypeRegistry.CssNamedValues.ezvw);
		colorKeywords.gcwl(StringTable.amnu(-293257790), TypeRegistry.CssNamedValues.ezvx);
		colorKeywords.gcwl(StringTable.amnu(-293257776), TypeRegistry.CssNamedValues.ezvy);
		colorKeywords.gcwl(StringTable.amnu(-293257760), TypeRegistry.CssNamedValues.ezvz);
		colorKeywords.gcwl(StringTable.amnu(-293257739), TypeRegistry.CssNamedValues.ezwa);
		colorKeywords.gcwl(StringTable.amnu(-293257719), TypeRegistry.CssNamedValues.ezwb);
		colorKeywords.gcwl(StringTable.amnu(-293257699), TypeRegistry.CssNamedValues.ezwc);
		colorKeywords.gcwl(StringTable.amnu(-293257684), TypeRegistry.CssNamedValues.ezwd);
		colorKeywords.gcwl(StringTable.amnu(-293257672), TypeRegistry.CssNamedValues.ezwe);
		colorKeywords.gcwl(StringTable.amnu(-293257656), TypeRegistry.CssNamedValues.ezwf);
		colorKeywords.gcwl(StringTable.amnu(-293257637), TypeRegistry.CssNamedValues.ezwg);
		colorKeywords.gcwl(StringTable.amnu(-293257621), TypeRegistry.CssNamedValues.ezwh);
		colorKeywords.gcwl(StringTable.amnu(-293257612), TypeRegistry.CssNamedValues.ezwi);
		colorKeywords.gcwl(StringTable.amnu(-293257596), TypeRegistry.CssNamedValues.ezwj);
		colorKeywords.gcwl(StringTable.amnu(-293257553), TypeRegistry.CssNamedValues.ezwk);
		colorKeywords.gcwl(StringTable.amnu(-293257537), TypeRegistry.CssNamedValues.ezwl);
		colorKeywords.gcwl(StringTable.amnu(-293257528), TypeRegistry.CssNamedValues.ezwm);
		colorKeywords.gcwl(StringTable.amnu(-293260737), TypeRegistry.CssNamedValues.ezwn);
		colorKeywords.gcwl(StringTable.amnu(-293260721), TypeRegistry.CssNamedValues.ezwo);
		colorKeywords.gcwl(StringTable.amnu(-293260711), TypeRegistry.CssNamedValues.ezwp);
		colorKeywords.gcwl(StringTable.amnu(-293260699), TypeRegistry.CssNamedValues.ezwq);
		colorKeywords.gcwl(StringTable.amnu(-293260688), TypeRegistry.CssNamedValues.ezwr);
		colorKeywords.gcwl(StringTable.amnu(-293260643), TypeRegistry.CssNamedValues.ezws);
		colorKeywords.gcwl(StringTable.amnu(-293260630), TypeRegistry.CssNamedValues.ezwt);
		colorKeywords.gcwl(StringTable.amnu(-293260617), TypeRegistry.CssNamedValues.ezwu);
		colorKeywords.gcwl(StringTable.amnu(-293260607), TypeRegistry.CssNamedValues.ezwv);
		colorKeywords.gcwl(StringTable.amnu(-293260588), TypeRegistry.CssNamedValues.ezww);
		colorKeywords.gcwl(StringTable.amnu(-293260572), TypeRegistry.CssNamedValues.ezwx);
		colorKeywords.gcwl(StringTable.amnu(-293260552), TypeRegistry.CssNamedValues.ezwy);
		colorKeywords.gcwl(StringTable.amnu(-293260530), TypeRegistry.CssNamedValues.ezwz);
		colorKeywords.gcwl(StringTable.amnu(-293260541), TypeRegistry.CssNamedValues.ezxa);
		colorKeywords.gcwl(StringTable.amnu(-293260502), TypeRegistry.CssNamedValues.ezxb);
		colorKeywords.gcwl(StringTable.amnu(-293260485), TypeRegistry.CssNamedValues.ezxc);
		colorKeywords.gcwl(StringTable.amnu(-293260474), TypeRegistry.CssNamedValues.ezxd);
		colorKeywords.gcwl(StringTable.amnu(-293260463), TypeRegistry.CssNamedValues.ezxe);
		colorKeywords.gcwl(StringTable.amnu(-293260418), TypeRegistry.CssNamedValues.ezxf);
		colorKeywords.gcwl(StringTable.amnu(-293260412), TypeRegistry.CssNamedValues.ezxg);
		colorKeywords.gcwl(StringTable.amnu(-293260372), TypeRegistry.CssNamedValues.ezxh);
		colorKeywords.gcwl(StringTable.amnu(-293260358), TypeRegistry.CssNamedValues.ezxi);
		colorKeywords.gcwl(StringTable.amnu(-293260352), TypeRegistry.CssNamedValues.ezxj);
		colorKeywords.gcwl(StringTable.amnu(-293260333), TypeRegistry.CssNamedValues.ezxk);
		colorKeywords.gcwl(StringTable.amnu(-293260317), TypeRegistry.CssNamedValues.ezxl);
		colorKeywords.gcwl(StringTable.amnu(-293260301), TypeRegistry.CssNamedValues.ezxm);
		colorKeywords.gcwl(StringTable.amnu(-293258238), TypeRegistry.CssNamedValues.ezxn);
		colorKeywords.gcwl(StringTable.amnu(-293258196), TypeRegistry.CssNamedValues.ezxo);
		colorKeywords.gcwl(StringTable.amnu(-293258201), TypeRegistry.CssNamedValues.ezxp);
		colorKeywords.gcwl(StringTable.amnu(-293258187), TypeRegistry.CssNamedValues.ezxq);
		colorKeywords.gcwl(StringTable.amnu(-293258167), TypeRegistry.CssNamedValues.ezxr);
		colorKeywords.gcwl(StringTable.amnu(-293258151), TypeRegistry.CssNamedValues.ezxs);
		colorKeywords.gcwl(StringTable.amnu(-293258130), TypeRegistry.CssNamedValues.ezxt);
		colorKeywords.gcwl(StringTable.amnu(-293258114), TypeRegistry.CssNamedValues.ezxu);
		colorKeywords.gcwl(StringTable.amnu(-293258125), TypeRegistry.CssNamedValues.ezxv);
		colorKeywords.gcwl(StringTable.amnu(-293258081), TypeRegistry.CssNamedValues.ezxw);
		colorKeywords.gcwl(StringTable.amnu(-293258065), TypeRegistry.CssNamedValues.ezxx);
		colorKeywords.gcwl(StringTable.amnu(-293258053), TypeRegistry.CssNamedValues.ezxy);
		colorKeywords.gcwl(StringTable.amnu(-293258041), TypeRegistry.CssNamedValues.ezxz);
		colorKeywords.gcwl(StringTable.amnu(-293258032), TypeRegistry.CssNamedValues.ezya);
		colorKeywords.gcwl(StringTable.amnu(-293258016), TypeRegistry.CssNamedValues.ezyb);
		colorKeywords.gcwl(StringTable.amnu(-293257989), TypeRegistry.CssNamedValues.ezyc);
		colorKeywords.gcwl(StringTable.amnu(-293257970), TypeRegistry.CssNamedValues.ezyd);
		colorKeywords.gcwl(StringTable.amnu(-293257983), TypeRegistry.CssNamedValues.ezye);
		colorKeywords.gcwl(StringTable.amnu(-293257966), TypeRegistry.CssNamedValues.ezyf);
		colorKeywords.gcwl(StringTable.amnu(-293230513), TypeRegistry.CssNamedValues.ezyg);
		colorKeywords.gcwl(StringTable.amnu(-293257945), TypeRegistry.CssNamedValues.ezyh);
		colorKeywords.gcwl(StringTable.amnu(-293257929), TypeRegistry.CssNamedValues.ezyi);
		colorKeywords.gcwl(StringTable.amnu(-293257913), TypeRegistry.CssNamedValues.ezyj);
		colorKeywords.gcwl(StringTable.amnu(-293257903), TypeRegistry.CssNamedValues.ezyk);
		colorKeywords.gcwl(StringTable.amnu(-293257512), TypeRegistry.CssNamedValues.ezyl);
		colorKeywords.gcwl(StringTable.amnu(-293257495), TypeRegistry.CssNamedValues.ezym);
		colorKeywords.gcwl(StringTable.amnu(-293257480), TypeRegistry.CssNamedValues.ezyn);
		colorKeywords.gcwl(StringTable.amnu(-293257457), TypeRegistry.CssNamedValues.ezyo);
		colorKeywords.gcwl(StringTable.amnu(-293257444), TypeRegistry.CssNamedValues.ezyp);
		colorKeywords.gcwl(StringTable.amnu(-293257455), TypeRegistry.CssNamedValues.ezyq);
		colorKeywords.gcwl(StringTable.amnu(-293257433), TypeRegistry.CssNamedValues.ezyr);
		colorKeywords.gcwl(StringTable.amnu(-293257417), TypeRegistry.CssNamedValues.ezys);
		colorKeywords.gcwl(StringTable.amnu(-293257401), TypeRegistry.CssNamedValues.ezyt);
		colorKeywords.gcwl(StringTable.amnu(-293257385), TypeRegistry.CssNamedValues.ezyu);
		colorKeywords.gcwl(StringTable.amnu(-293257366), TypeRegistry.CssNamedValues.ezyv);
		colorKeywords.gcwl(StringTable.amnu(-293257356), TypeRegistry.CssNamedValues.ezyw);
		colorKeywords.gcwl(StringTable.amnu(-293257340), TypeRegistry.CssNamedValues.ezyx);
		colorKeywords.gcwl(StringTable.amnu(-293257314), TypeRegistry.CssNamedValues.ezyy);
		colorKeywords.gcwl(StringTable.amnu(-293257327), TypeRegistry.CssNamedValues.ezyz);
		colorKeywords.gcwl(StringTable.amnu(-293257305), TypeRegistry.CssNamedValues.ezza);
		colorKeywords.gcwl(StringTable.amnu(-293257292), TypeRegistry.CssNamedValues.ezzb);
		colorKeywords.gcwl(StringTable.amnu(-293257276), TypeRegistry.CssNamedValues.ezzc);
		colorKeywords.gcwl(StringTable.amnu(-293257255), TypeRegistry.CssNamedValues.ezzd);
		colorKeywords.gcwl(StringTable.amnu(-293230506), TypeRegistry.CssNamedValues.ezze);
		colorKeywords.gcwl(StringTable.amnu(-293257235), TypeRegistry.CssNamedValues.ezzf);
		colorKeywords.gcwl(StringTable.amnu(-293230527), TypeRegistry.CssNamedValues.ezzg);
		colorKeywords.gcwl(StringTable.amnu(-293257218), TypeRegistry.CssNamedValues.ezzh);
		// This key maps to faak here and to fahe in the second table, not to the next names in the
		// run. Values are paired with their keys by id, so the pairing must be kept when entries
		// are moved.
		colorKeywords.gcwl(StringTable.amnu(-293230374), TypeRegistry.CssNamedValues.faak);
		colorKeywords.gcwl(StringTable.amnu(-293514209), TypeRegistry.CssNamedValues.ezzi);
		colorKeywords.gcwl(StringTable.amnu(-293514198), TypeRegistry.CssNamedValues.ezzj);
		colorKeywords.gcwl(StringTable.amnu(-293514186), TypeRegistry.CssNamedValues.ezzk);
		colorKeywords.gcwl(StringTable.amnu(-293278734), TypeRegistry.CssNamedValues.ezzl);
		colorKeywords.gcwl(StringTable.amnu(-293514175), TypeRegistry.CssNamedValues.ezzm);
		colorKeywords.gcwl(StringTable.amnu(-293514158), TypeRegistry.CssNamedValues.ezzn);
		colorKeywords.gcwl(StringTable.amnu(-293514120), TypeRegistry.CssNamedValues.ezzo);
		colorKeywords.gcwl(StringTable.amnu(-293514101), TypeRegistry.CssNamedValues.ezzp);
		colorKeywords.gcwl(StringTable.amnu(-293514092), TypeRegistry.CssNamedValues.ezzq);
		colorKeywords.gcwl(StringTable.amnu(-293514074), TypeRegistry.CssNamedValues.ezzr);
		colorKeywords.gcwl(StringTable.amnu(-293249863), TypeRegistry.CssNamedValues.ezzs);
		colorKeywords.gcwl(StringTable.amnu(-293514059), TypeRegistry.CssNamedValues.ezzt);
		colorKeywords.gcwl(StringTable.amnu(-293514047), TypeRegistry.CssNamedValues.ezzu);
		colorKeywords.gcwl(StringTable.amnu(-293514002), TypeRegistry.CssNamedValues.ezzv);
		colorKeywords.gcwl(StringTable.amnu(-293513996), TypeRegistry.CssNamedValues.ezzw);
		colorKeywords.gcwl(StringTable.amnu(-293513954), TypeRegistry.CssNamedValues.ezzx);
		colorKeywords.gcwl(StringTable.amnu(-293513941), TypeRegistry.CssNamedValues.ezzy);
		colorKeywords.gcwl(StringTable.amnu(-293491978), TypeRegistry.CssNamedValues.ezzz);
		colorKeywords.gcwl(StringTable.amnu(-293513926), TypeRegistry.CssNamedValues.faaa);
		colorKeywords.gcwl(StringTable.amnu(-293513911), TypeRegistry.CssNamedValues.faab);
		colorKeywords.gcwl(StringTable.amnu(-293513895), TypeRegistry.CssNamedValues.faac);
		colorKeywords.gcwl(StringTable.amnu(-293513888), TypeRegistry.CssNamedValues.faad);
		colorKeywords.gcwl(StringTable.amnu(-293513871), TypeRegistry.CssNamedValues.faae);
		colorKeywords.gcwl(StringTable.amnu(-293513825), TypeRegistry.CssNamedValues.faaf);
		colorKeywords.gcwl(StringTable.amnu(-293513817), TypeRegistry.CssNamedValues.faag);
		colorKeywords.gcwl(StringTable.amnu(-293478365), TypeRegistry.CssNamedValues.faah);
		colorKeywords.gcwl(StringTable.amnu(-293513806), TypeRegistry.CssNamedValues.faai);
		colorKeywords.gcwl(StringTable.amnu(-293513764), TypeRegistry.CssNamedValues.faaj);
		// The second table is built with the same key ids as the first, entry for entry, but maps
		// each one to a value from the f-prefixed run of CssNamedValues.
		colorKeywordValues = new LookupTable<CssValue>();
		// The key id matches the first entry of colorKeywords, so the keyword that table accepts
		// resolves to faal here.
		colorKeywordValues.gcwl(StringTable.amnu(-293259477), TypeRegistry.CssNamedValues.faal);
		colorKeywordValues.gcwl(StringTable.amnu(-293259461), TypeRegistry.CssNamedValues.faam);
		colorKeywordValues.gcwl(StringTable.amnu(-293259450), TypeRegistry.CssNamedValues.faan);
		colorKeywordValues.gcwl(StringTable.amnu(-293259431), TypeRegistry.CssNamedValues.faao);
		colorKeywordValues.gcwl(StringTable.amnu(-293259414), TypeRegistry.CssNamedValues.faap);
		colorKeywordValues.gcwl(StringTable.amnu(-293259394), TypeRegistry.CssNamedValues.faaq);
		colorKeywordValues.gcwl(StringTable.amnu(-293259406), TypeRegistry.CssNamedValues.faar);
		colorKeywordValues.gcwl(StringTable.amnu(-293230578), TypeRegistry.CssNamedValues.faas);
		colorKeywordValues.gcwl(StringTable.amnu(-293259385), TypeRegistry.CssNamedValues.faat);
		colorKeywordValues.gcwl(StringTable.amnu(-293230590), TypeRegistry.CssNamedValues.faau);
		colorKeywordValues.gcwl(StringTable.amnu(-293259348), TypeRegistry.CssNamedValues.faav);
		colorKeywordValues.gcwl(StringTable.amnu(-293259331), TypeRegistry.CssNamedValues.faaw);
		colorKeywordValues.gcwl(StringTable.amnu(-293259343), TypeRegistry.CssNamedValues.faax);
		colorKeywordValues.gcwl(StringTable.amnu(-293259327), TypeRegistry.CssNamedValues.faay);
		colorKeywordValues.gcwl(StringTable.amnu(-293259311), TypeRegistry.CssNamedValues.faaz);
		colorKeywordValues.gcwl(StringTable.amnu(-293259294), TypeRegistry.CssNamedValues.faba);
		colorKeywordValues.gcwl(StringTable.amnu(-293259278), TypeRegistry.CssNamedValues.fabb);
		colorKeywordValues.gcwl(StringTable.amnu(-293261306), TypeRegistry.CssNamedValues.fabc);
		colorKeywordValues.gcwl(StringTable.amnu(-293261293), TypeRegistry.CssNamedValues.fabd);
		colorKeywordValues.gcwl(StringTable.amnu(-293261278), TypeRegistry.CssNamedValues.fabe);
		colorKeywordValues.gcwl(StringTable.amnu(-293261264), TypeRegistry.CssNamedValues.fabf);
		colorKeywordValues.gcwl(StringTable.amnu(-293261237), TypeRegistry.CssNamedValues.fabg);
		colorKeywordValues.gcwl(StringTable.amnu(-293261222), TypeRegistry.CssNamedValues.fabh);
		colorKeywordValues.gcwl(StringTable.amnu(-293261207), TypeRegistry.CssNamedValues.fabi);
		colorKeywordValues.gcwl(StringTable.amnu(-293261195), TypeRegistry.CssNamedValues.fabj);
		colorKeywordValues.gcwl(StringTable.amnu(-293261180), TypeRegistry.CssNamedValues.fabk);
		colorKeywordValues.gcwl(StringTable.amnu(-293261164), TypeRegistry.CssNamedValues.fabl);
		colorKeywordValues.gcwl(StringTable.amnu(-293261141), TypeRegistry.CssNamedValues.fabm);
		colorKeywordValues.gcwl(StringTable.amnu(-293261125), TypeRegistry.CssNamedValues.fabn);
		colorKeywordValues.gcwl(StringTable.amnu(-293261115), TypeRegistry.CssNamedValues.fabo);
		colorKeywordValues.gcwl(StringTable.amnu(-293261102), TypeRegistry.CssNamedValues.fabp);
		colorKeywordValues.gcwl(StringTable.amnu(-293261085), TypeRegistry.CssNamedValues.fabq);
		colorKeywordValues.gcwl(StringTable.amnu(-293261044), TypeRegistry.CssNamedValues.fabr);
		colorKeywordValues.gcwl(StringTable.amnu(-293261054), TypeRegistry.CssNamedValues.fabs);
		colorKeywordValues.gcwl(StringTable.amnu(-293261037), TypeRegistry.CssNamedValues.fabt);
		colorKeywordValues.gcwl(StringTable.amnu(-293260994), TypeRegistry.CssNamedValues.fabu);
		colorKeywordValues.gcwl(StringTable.amnu(-293260982), TypeRegistry.CssNamedValues.fabv);
		colorKeywordValues.gcwl(StringTable.amnu(-293260970), TypeRegistry.CssNamedValues.fabw);
		colorKeywordValues.gcwl(StringTable.amnu(-293260958), TypeRegistry.CssNamedValues.fabx);
		colorKeywordValues.gcwl(StringTable.amnu(-293260914), TypeRegistry.CssNamedValues.faby);
		colorKeywordValues.gcwl(StringTable.amnu(-293260897), TypeRegistry.CssNamedValues.fabz);
		colorKeywordValues.gcwl(StringTable.amnu(-293260882), TypeRegistry.CssNamedValues.faca);
		colorKeywordValues.gcwl(StringTable.amnu(-293260872), TypeRegistry.CssNamedValues.facb);
		colorKeywordValues.gcwl(StringTable.amnu(-293260850), TypeRegistry.CssNamedValues.facc);
		colorKeywordValues.gcwl(StringTable.amnu(-293260836), TypeRegistry.CssNamedValues.facd);
		colorKeywordValues.gcwl(StringTable.amnu(-293260819), TypeRegistry.CssNamedValues.face);
		colorKeywordValues.gcwl(StringTable.amnu(-293260803), TypeRegistry.CssNamedValues.facf);
		colorKeywordValues.gcwl(StringTable.amnu(-293260785), TypeRegistry.CssNamedValues.facg);
		colorKeywordValues.gcwl(StringTable.amnu(-293260775), TypeRegistry.CssNamedValues.fach);
		colorKeywordValues.gcwl(StringTable.amnu(-293260753), TypeRegistry.CssNamedValues.faci);
		colorKeywordValues.gcwl(StringTable.amnu(-293257882), TypeRegistry.CssNamedValues.facj);
		colorKeywordValues.gcwl(StringTable.amnu(-293257865), TypeRegistry.CssNamedValues.fack);
		colorKeywordValues.gcwl(StringTable.amnu(-293257846), TypeRegistry.CssNamedValues.facl);
		colorKeywordValues.gcwl(StringTable.amnu(-293229427), TypeRegistry.CssNamedValues.facm);
		colorKeywordValues.gcwl(StringTable.amnu(-293257811), TypeRegistry.CssNamedValues.facn);
		colorKeywordValues.gcwl(StringTable.amnu(-293257823), TypeRegistry.CssNamedValues.faco);
		colorKeywordValues.gcwl(StringTable.amnu(-293257830), TypeRegistry.CssNamedValues.facp);
		colorKeywordValues.gcwl(StringTable.amnu(-293257805), TypeRegistry.CssNamedValues.facq);
		colorKeywordValues.gcwl(StringTable.amnu(-293257790), TypeRegistry.CssNamedValues.facr);
		colorKeywordValues.gcwl(StringTable.amnu(-293257776), TypeRegistry.CssNamedValues.facs);
		colorKeywordValues.gcwl(StringTable.amnu(-293257760), TypeRegistry.CssNamedValues.fact);
		colorKeywordValues.gcwl(StringTable.amnu(-293257739), TypeRegistry.CssNamedValues.facu);
		colorKeywordValues.gcwl(StringTable.amnu(-293257719), TypeRegistry.CssNamedValues.facv);
		colorKeywordValues.gcwl(StringTable.amnu(-293257699), TypeRegistry.CssNamedValues.facw);
		colorKeywordValues.gcwl(StringTable.amnu(-293257684), TypeRegistry.CssNamedValues.facx);
		colorKeywordValues.gcwl(StringTable.amnu(-293257672), TypeRegistry.CssNamedValues.facy);
		colorKeywordValues.gcwl(StringTable.amnu(-293257656), TypeRegistry.CssNamedValues.facz);
		colorKeywordValues.gcwl(StringTable.amnu(-293257637), TypeRegistry.CssNamedValues.fada);
		colorKeywordValues.gcwl(StringTable.amnu(-293257621), TypeRegistry.CssNamedValues.fadb);
		colorKeywordValues.gcwl(StringTable.amnu(-293257612), TypeRegistry.CssNamedValues.fadc);
		colorKeywordValues.gcwl(StringTable.amnu(-293257596), TypeRegistry.CssNamedValues.fadd);
		colorKeywordValues.gcwl(StringTable.amnu(-293257553), TypeRegistry.CssNamedValues.fade);
		colorKeywordValues.gcwl(StringTable.amnu(-293257537), TypeRegistry.CssNamedValues.fadf);
		colorKeywordValues.gcwl(StringTable.amnu(-293257528), TypeRegistry.CssNamedValues.fadg);
		colorKeywordValues.gcwl(StringTable.amnu(-293260737), TypeRegistry.CssNamedValues.fadh);
		colorKeywordValues.gcwl(StringTable.amnu(-293260721), TypeRegistry.CssNamedValues.fadi);
		colorKeywordValues.gcwl(StringTable.amnu(-293260711), TypeRegistry.CssNamedValues.fadj);
		colorKeywordValues.gcwl(StringTable.amnu(-293260699), TypeRegistry.CssNamedValues.fadk);
		colorKeywordValues.gcwl(StringTable.amnu(-293260688), TypeRegistry.CssNamedValues.fadl);
		colorKeywordValues.gcwl(StringTable.amnu(-293260643), TypeRegistry.CssNamedValues.fadm);
		colorKeywordValues.gcwl(StringTable.amnu(-293260630), TypeRegistry.CssNamedValues.fadn);
		colorKeywordValues.gcwl(StringTable.amnu(-293260617), TypeRegistry.CssNamedValues.fado);
		colorKeywordValues.gcwl(StringTable.amnu(-293260607), TypeRegistry.CssNamedValues.fadp);
		colorKeywordValues.gcwl(StringTable.amnu(-293260588), TypeRegistry.CssNamedValues.fadq);
		colorKeywordValues.gcwl(StringTable.amnu(-293260572), TypeRegistry.CssNamedValues.fadr);
		colorKeywordValues.gcwl(StringTable.amnu(-293260552), TypeRegistry.CssNamedValues.fads);
		colorKeywordValues.gcwl(StringTable.amnu(-293260530), TypeRegistry.CssNamedValues.fadt);
		colorKeywordValues.gcwl(StringTable.amnu(-293260541), TypeRegistry.CssNamedValues.fadu);
		colorKeywordValues.gcwl(StringTable.amnu(-293260502), TypeRegistry.CssNamedValues.fadv);
		colorKeywordValues.gcwl(StringTable.amnu(-293260485), TypeRegistry.CssNamedValues.fadw);
		colorKeywordValues.gcwl(StringTable.amnu(-293260474), TypeRegistry.CssNamedValues.fadx);
		colorKeywordValues.gcwl(StringTable.amnu(-293260463), TypeRegistry.CssNamedValues.fady);
		colorKeywordValues.gcwl(StringTable.amnu(-293260418), TypeRegistry.CssNamedValues.fadz);
		colorKeywordValues.gcwl(StringTable.amnu(-293260412), TypeRegistry.CssNamedValues.faea);
		colorKeywordValues.gcwl(StringTable.amnu(-293260372), TypeRegistry.CssNamedValues.faeb);
		colorKeywordValues.gcwl(StringTable.amnu(-293260358), TypeRegistry.CssNamedValues.faec);
		colorKeywordValues.gcwl(StringTable.amnu(-293260352), TypeRegistry.CssNamedValues.faed);
		colorKeywordValues.gcwl(StringTable.amnu(-293260333), TypeRegistry.CssNamedValues.faee);
		colorKeywordValues.gcwl(StringTable.amnu(-293260317), TypeRegistry.CssNamedValues.faef);
		colorKeywordValues.gcwl(StringTable.amnu(-293260301), TypeRegistry.CssNamedValues.faeg);
		colorKeywordValues.gcwl(StringTable.amnu(-293258238), TypeRegistry.CssNamedValues.faeh);
		colorKeywordValues.gcwl(StringTable.amnu(-293258196), TypeRegistry.CssNamedValues.faei);
		colorKeywordValues.gcwl(StringTable.amnu(-293258201), TypeRegistry.CssNamedValues.faej);
		colorKeywordValues.gcwl(StringTable.amnu(-293258187), TypeRegistry.CssNamedValues.faek);
		colorKeywordValues.gcwl(StringTable.amnu(-293258167), TypeRegistry.CssNamedValues.fael);
		colorKeywordValues.gcwl(StringTable.amnu(-293258151), TypeRegistry.CssNamedValues.faem);
		colorKeywordValues.gcwl(StringTable.amnu(-293258130), TypeRegistry.CssNamedValues.faen);
		colorKeywordValues.gcwl(StringTable.amnu(-293258114), TypeRegistry.CssNamedValues.faeo);
		colorKeywordValues.gcwl(StringTable.amnu(-293258125), TypeRegistry.CssNamedValues.faep);
		colorKeywordValues.gcwl(StringTable.amnu(-293258081), TypeRegistry.CssNamedValues.faeq);
		colorKeywordValues.gcwl(StringTable.amnu(-293258065), TypeRegistry.CssNamedValues.faer);
		colorKeywordValues.gcwl(StringTable.amnu(-293258053), TypeRegistry.CssNamedValues.faes);
		colorKeywordValues.gcwl(StringTable.amnu(-293258041), TypeRegistry.CssNamedValues.faet);
		colorKeywordValues.gcwl(StringTable.amnu(-293258032), TypeRegistry.CssNamedValues.faeu);
		colorKeywordValues.gcwl(StringTable.amnu(-293258016), TypeRegistry.CssNamedValues.faev);
		colorKeywordValues.gcwl(StringTable.amnu(-293257989), TypeRegistry.CssNamedValues.faew);
		colorKeywordValues.gcwl(StringTable.amnu(-293257970), TypeRegistry.CssNamedValues.faex);
		colorKeywordValues.gcwl(StringTable.amnu(-293257983), TypeRegistry.CssNamedValues.faey);
		colorKeywordValues.gcwl(StringTable.amnu(-293257966), TypeRegistry.CssNamedValues.faez);
		colorKeywordValues.gcwl(StringTable.amnu(-293230513), TypeRegistry.CssNamedValues.fafa);
		colorKeywordValues.gcwl(StringTable.amnu(-293257945), TypeRegistry.CssNamedValues.fafb);
		colorKeywordValues.gcwl(StringTable.amnu(-293257929), TypeRegistry.CssNamedValues.fafc);
		colorKeywordValues.gcwl(StringTable.amnu(-293257913), TypeRegistry.CssNamedValues.fafd);
		colorKeywordValues.gcwl(StringTable.amnu(-293257903), TypeRegistry.CssNamedValues.fafe);
		colorKeywordValues.gcwl(StringTable.amnu(-293257512), TypeRegistry.CssNamedValues.faff);
		colorKeywordValues.gcwl(StringTable.amnu(-293257495), TypeRegistry.CssNamedValues.fafg);
		colorKeywordValues.gcwl(StringTable.amnu(-293257480), TypeRegistry.CssNamedValues.fafh);
		colorKeywordValues.gcwl(StringTable.amnu(-293257457), TypeRegistry.CssNamedValues.fafi);
		colorKeywordValues.gcwl(StringTable.amnu(-293257444), TypeRegistry.CssNamedValues.fafj);
		colorKeywordValues.gcwl(StringTable.amnu(-293257455), TypeRegistry.CssNamedValues.fafk);
		colorKeywordValues.gcwl(StringTable.amnu(-293257433), TypeRegistry.CssNamedValues.fafl);
		colorKeywordValues.gcwl(StringTable.amnu(-293257417), TypeRegistry.CssNamedValues.fafm);
		colorKeywordValues.gcwl(StringTable.amnu(-293257401), TypeRegistry.CssNamedValues.fafn);
		colorKeywordValues.gcwl(StringTable.amnu(-293257385), TypeRegistry.CssNamedValues.fafo);
		colorKeywordValues.gcwl(StringTable.amnu(-293257366), TypeRegistry.CssNamedValues.fafp);
		colorKeywordValues.gcwl(StringTable.amnu(-293257356), TypeRegistry.CssNamedValues.fafq);
		colorKeywordValues.gcwl(StringTable.amnu(-293257340), TypeRegistry.CssNamedValues.fafr);
		colorKeywordValues.gcwl(StringTable.amnu(-293257314), TypeRegistry.CssNamedValues.fafs);
		colorKeywordValues.gcwl(StringTable.amnu(-293257327), TypeRegistry.CssNamedValues.faft);
		colorKeywordValues.gcwl(StringTable.amnu(-293257305), TypeRegistry.CssNamedValues.fafu);
		colorKeywordValues.gcwl(StringTable.amnu(-293257292), TypeRegistry.CssNamedValues.fafv);
		colorKeywordValues.gcwl(StringTable.amnu(-293257276), TypeRegistry.CssNamedValues.fafw);
		colorKeywordValues.gcwl(StringTable.amnu(-293257255), TypeRegistry.CssNamedValues.fafx);
		colorKeywordValues.gcwl(StringTable.amnu(-293230506), TypeRegistry.CssNamedValues.fafy);
		colorKeywordValues.gcwl(StringTable.amnu(-293257235), TypeRegistry.CssNamedValues.fafz);
		colorKeywordValues.gcwl(StringTable.amnu(-293230527), TypeRegistry.CssNamedValues.faga);
		colorKeywordValues.gcwl(StringTable.amnu(-293257218), TypeRegistry.CssNamedValues.fagb);
		colorKeywordValues.gcwl(StringTable.amnu(-293230374), TypeRegistry.CssNamedValues.fahe);
		colorKeywordValues.gcwl(StringTable.amnu(-293514209), TypeRegistry.CssNamedValues.fagc);
		colorKeywordValues.gcwl(StringTable.amnu(-293514198), TypeRegistry.CssNamedValues.fagd);
		colorKeywordValues.gcwl(StringTable.amnu(-293514186), TypeRegistry.CssNamedValues.fage);
		colorKeywordValues.gcwl(StringTable.amnu(-293278734), TypeRegistry.CssNamedValues.fagf);
		colorKeywordValues.gcwl(StringTable.amnu(-293514175), TypeRegistry.CssNamedValues.fagg);
		colorKeywordValues.gcwl(StringTable.amnu(-293514158), TypeRegistry.CssNamedValues.fagh);
		colorKeywordValues.gcwl(StringTable.amnu(-293514120), TypeRegistry.CssNamedValues.fagi);
		colorKeywordValues.gcwl(StringTable.amnu(-293514101), TypeRegistry.CssNamedValues.fagj);
		colorKeywordValues.gcwl(StringTable.amnu(-293514092), TypeRegistry.CssNamedValues.fagk);
		colorKeywordValues.gcwl(StringTable.amnu(-293514074), TypeRegistry.CssNamedValues.fagl);
		colorKeywordValues.gcwl(StringTable.amnu(-293249863), TypeRegistry.CssNamedValues.fagm);
		colorKeywordValues.gcwl(StringTable.amnu(-293514059), TypeRegistry.CssNamedValues.fagn);
		colorKeywordValues.gcwl(StringTable.amnu(-293514047), TypeRegistry.CssNamedValues.fago);
		colorKeywordValues.gcwl(StringTable.amnu(-293514002), TypeRegistry.CssNamedValues.fagp);
		colorKeywordValues.gcwl(StringTable.amnu(-293513996), TypeRegistry.CssNamedValues.fagq);
		colorKeywordValues.gcwl(StringTable.amnu(-293513954), TypeRegistry.CssNamedValues.fagr);
		colorKeywordValues.gcwl(StringTable.amnu(-293513941), TypeRegistry.CssNamedValues.fags);
		colorKeywordValues.gcwl(StringTable.amnu(-293491978), TypeRegistry.CssNamedValues.fagt);
		colorKeywordValues.gcwl(StringTable.amnu(-293513926), TypeRegistry.CssNamedValues.fagu);
		colorKeywordValues.gcwl(StringTable.amnu(-293513911), TypeRegistry.CssNamedValues.fagv);
		colorKeywordValues.gcwl(StringTable.amnu(-293513895), TypeRegistry.CssNamedValues.fagw);
		colorKeywordValues.gcwl(StringTable.amnu(-293513888), TypeRegistry.CssNamedValues.fagx);
		colorKeywordValues.gcwl(StringTable.amnu(-293513871), TypeRegistry.CssNamedValues.fagy);
		colorKeywordValues.gcwl(StringTable.amnu(-293513825), TypeRegistry.CssNamedValues.fagz);
		colorKeywordValues.gcwl(StringTable.amnu(-293513817), TypeRegistry.CssNamedValues.faha);
		colorKeywordValues.gcwl(StringTable.amnu(-293478365), TypeRegistry.CssNamedValues.fahb);
		colorKeywordValues.gcwl(StringTable.amnu(-293513806), TypeRegistry.CssNamedValues.fahc);
		colorKeywordValues.gcwl(StringTable.amnu(-293513764), TypeRegistry.CssNamedValues.fahd);
	}

	/// <summary>
	/// Supplies the set of names the keyword branch accepts. Because it is an override, a derived
	/// parser can narrow or widen that set, while the returned value is still read from
	/// colorKeywordValues.
	/// </summary>
	public override LookupTable<CssValue> __n58ca3c3a56e736bbed4b438c()
	{
		return colorKeywords;
	}

	/// <summary>
	/// Entry point that turns one attribute token into a color value. It either returns a parsed
	/// color or the marker fahf, or it throws through ErrorFactory2. It does not return null from
	/// any branch shown.
	/// </summary>
	public override CssValue __n907ef83bcc58820b11d2add3(IAttributeValue value, BindingContext context)
	{
		// The short value decides the route. Codes 27, 50 and 56 go straight to a list parser, 35
		// is a keyword, and 41 is a named function. Any other code raises ezcr carrying that code.
		// Each list parser starts from value.GetParent().
		switch (value.GetShortValue())
		{
		case 27:
			return ParseRgb(value.GetParent());
		case 35:
		{
			// A keyword has to stand alone. If any token precedes it, the value is more than one
			// word and is rejected through ezcq with the token's text.
			if (value.Previous() != null)
			{
				throw ErrorFactory2.ezcq(value.__ne5cebca284105f9338654d50());
			}
			// Lowercasing with the invariant culture makes keyword matching case-insensitive and
			// independent of the current culture's casing rules.
			string text = value.__ne5cebca284105f9338654d50().ToLowerInvariant();
			// Membership is tested through the virtual accessor, but the value is fetched from
			// colorKeywordValues with the same lowercased text.
			if (__n58ca3c3a56e736bbed4b438c().gcwm(text) != null)
			{
				return colorKeywordValues.gcwm(text);
			}
			// One name outside both tables yields the marker fahf. The parser does not resolve it
			// to a color here; ResolveInheritedColor does so per element.
			if (text == StringTable.amnu(-293513747))
			{
				return TypeRegistry.CssNamedValues.fahf;
			}
			// Text that is neither in the accepted table nor the marker name raises ezcq with the
			// original, un-lowercased text.
			throw ErrorFactory2.ezcq(value.__ne5cebca284105f9338654d50());
		}
		case 41:
		{
			// The function name is read from GetNamespace and lowercased, so matching it against
			// the four StringTable names ignores case.
			string functionName = value.GetNamespace().ToLowerInvariant();
			if (functionName == StringTable.amnu(-293547099))
			{
				// The first two names route to the channel parsers: the first to the three-value
				// walk, the second to the alternating form with alpha.
				return ParseRgb(value.GetParent());
			}
			if (functionName == StringTable.amnu(-293547073))
			{
				return ParseRgba(value.GetParent());
			}
			// The last two names route to the hue-based parsers, the second of them taking a
			// fourth alpha value.
			if (functionName == StringTable.amnu(-293547086))
			{
				return ParseHsl(value.GetParent());
			}
			if (functionName == StringTable.amnu(-293547068))
			{
				return ParseHsla(value.GetParent());
			}
			// In this branch the short value is always 41, so an unknown function name is reported
			// as ezcr(41).
			throw ErrorFactory2.ezcr(value.GetShortValue());
		}
		case 50:
			return ParseRgba(value.GetParent());
		case 56:
			// Code 56 goes to ParseRgbWithAlpha, which reads four adjacent values and steps over
			// no separators.
			return ParseRgbWithAlpha(value.GetParent());
		default:
			throw ErrorFactory2.ezcr(value.GetShortValue());
		}
	}

	/// <summary>
	/// Handles only the marker fahf. Every other value goes to the base implementation unchanged.
	/// </summary>
	public override CssValue ResolveInheritedColor(DomElement element, BindingContext context, SessionToken token, CssStyleDeclaration declaration, CssValue cssValue, int propertyIndex)
	{
		// The marker is compared with ==, against the single instance held in
		// TypeRegistry.CssNamedValues.
		if (TypeRegistry.CssNamedValues.fahf == cssValue)
		{
			// dzsf supplies the column index the context uses for ColumnKind.Color. It is used
			// both to decide which element to read and as the column to read.
			int num = context.dzsf(ColumnKind.Color);
			// If the property being resolved is that color column itself, the element's own color
			// is the value now being worked out. The lookup therefore goes to the parent element
			// instead.
			if (propertyIndex == num)
			{
				DomElement parentElement = element.ParentElement;
				// The element has no parent, so there is nothing to read. The result is whatever
				// __ncf3a9a9bc585ed2f5d1c6e6d returns.
				if (parentElement == null)
				{
					return __ncf3a9a9bc585ed2f5d1c6e6d();
				}
				// dzsk reads the parent's value in the color column for the same session token.
				return context.dzsk(parentElement, token, num);
			}
			// For any other property holding the marker, the element's own color column is read,
			// so that property follows the element's color.
			return context.dzsk(element, token, num);
		}
		return base.ResolveInheritedColor(element, context, token, declaration, cssValue, propertyIndex);
	}

	/// <summary>
	/// Reads three channels by walking backwards from the starting token, so the token passed in
	/// becomes array[0]. After the first value, each step moves back one token, and moves back once
	/// more if that token's code is 0, so values may be adjacent or separated by one code-0 token.
	/// Example: 255, separator, 50 with code 23, separator, 0 gives channels 255, 127, 0.
	/// </summary>
	private static CssValue ParseRgb(IAttributeValue value)
	{
		int[] array = new int[3];
		int num = 0;
		while (num < 3)
		{
			// The first pass uses the starting token as it is; only later passes move.
			if (num > 0)
			{
				value = value.Previous();
				if (value == null)
				{
					// Running out of tokens before the second or third channel is reported as
					// ezcr(0).
					throw ErrorFactory2.ezcr(0);
				}
				// Only one code-0 token is skipped between values. A second one in a row would
				// then fail the code test below.
				if (value.GetShortValue() == 0)
				{
					value = value.Previous();
				}
			}
			// This check catches a null starting token on the first pass, and the case where
			// skipping a separator ran past the last token.
			if (value == null)
			{
				throw ErrorFactory2.ezcr(0);
			}
			// Only codes 13, 14 and 23 count as numbers. Any other token, including an extra
			// separator, raises ezcr(0). Code 23 alone selects the 0..100 scale in ClampChannel.
			if (value.GetShortValue() == 13 || value.GetShortValue() == 14 || value.GetShortValue() == 23)
			{
				array[num] = ClampChannel(value.__n8552c86bfabaad30ace672a8(), value.GetShortValue() == 23);
				num++;
				continue;
			}
			throw ErrorFactory2.ezcr(0);
		}
		// The three-argument gmpp takes the channels in array order and no alpha.
		return Color2.gmpp(array[0], array[1], array[2]);
	}

	/// <summary>
	/// Reads three channels and then an alpha from four adjacent tokens, moving back one token each
	/// time, with no separator skipping and no short-value check. The alpha goes through ClampAlpha
	/// and is passed to gmpp ahead of the channels. Example: 10, 20, 30, 50 with code 23 gives
	/// alpha 0.5 and channels 10, 20, 30.
	/// </summary>
	private static CssValue ParseRgbWithAlpha(IAttributeValue value)
	{
		// The starting token is not null-checked here. It is the GetParent() result handed over by
		// the dispatcher.
		int num = ClampChannel(value.__n8552c86bfabaad30ace672a8(), value.GetShortValue() == 23);
		value = value.Previous();
		// Each later token is checked, and a missing one raises ezcr(0).
		if (value == null)
		{
			throw ErrorFactory2.ezcr(0);
		}
		int num2 = ClampChannel(value.__n8552c86bfabaad30ace672a8(), value.GetShortValue() == 23);
		value = value.Previous();
		if (value == null)
		{
			throw ErrorFactory2.ezcr(0);
		}
		int num3 = ClampChannel(value.__n8552c86bfabaad30ace672a8(), value.GetShortValue() == 23);
		value = value.Previous();
		if (value == null)
		{
			throw ErrorFactory2.ezcr(0);
		}
		return Color2.gmpp(ClampAlpha(value.__n8552c86bfabaad30ace672a8(), value.GetShortValue() == 23), num, num2, num3);
	}

	/// <summary>
	/// Reads three channels and an alpha that alternate with exactly one token between each pair.
	/// SkipSeparator steps over that token without checking its code. A null start or a start whose
	/// code is 41 is rejected.
	/// </summary>
	private static CssValue ParseRgba(IAttributeValue value)
	{
		if (value != null && value.GetShortValue() != 41)
		{
			// Each channel is clamped on its own, so out-of-range values never fail; they saturate
			// at 0 or 255.
			int num = ClampChannel(value.__n8552c86bfabaad30ace672a8(), value.GetShortValue() == 23);
			value = SkipSeparator(value);
			int num2 = ClampChannel(value.__n8552c86bfabaad30ace672a8(), value.GetShortValue() == 23);
			value = SkipSeparator(value);
			int num3 = ClampChannel(value.__n8552c86bfabaad30ace672a8(), value.GetShortValue() == 23);
			value = SkipSeparator(value);
			// Alpha is clamped to 0..1 and passed first to the four-argument gmpp, ahead of the
			// three channels.
			return Color2.gmpp(ClampAlpha(value.__n8552c86bfabaad30ace672a8(), value.GetShortValue() == 23), num, num2, num3);
		}
		// The error carries the same StringTable id that routes a function name to this method.
		throw ErrorFactory2.ezct(StringTable.amnu(-293547073));
	}

	/// <summary>
	/// Moves back two tokens, over one separator to the next value. Either step running off the end
	/// raises ezct with the same id ParseRgba uses. The returned token is never null.
	/// </summary>
	private static IAttributeValue SkipSeparator(IAttributeValue value)
	{
		value = value.Previous();
		if (value == null)
		{
			throw ErrorFactory2.ezct(StringTable.amnu(-293547073));
		}
		value = value.Previous();
		if (value == null)
		{
			throw ErrorFactory2.ezct(StringTable.amnu(-293547073));
		}
		return value;
	}

	/// <summary>
	/// Maps a number to 0..1. With the flag set, the value is clamped to 0..100 and divided by 100,
	/// so 150 becomes 1 and 40 becomes 0.4. Otherwise it is clamped directly, so 1.5 becomes 1 and
	/// -0.2 becomes 0. HslToColor reuses it with the flag off to hold saturation and lightness in
	/// 0..1.
	/// </summary>
	private static float ClampAlpha(float value, bool isPercentage)
	{
		if (isPercentage)
		{
			if (value < 0f)
			{
				value = 0f;
			}
			if (value > 100f)
			{
				value = 100f;
			}
			return value / 100f;
		}
		if (value < 0f)
		{
			return 0f;
		}
		if (value > 1f)
		{
			return 1f;
		}
		return value;
	}

	/// <summary>
	/// Maps a number to a 0..255 channel. With the flag set, the value is clamped to 0..100 and
	/// scaled by 255/100. For example, 50 gives 127.5, which the int cast truncates to 127.
	/// Otherwise it is clamped to 0..255 and truncated, so 12.9 gives 12, 300 gives 255 and -4
	/// gives 0.
	/// </summary>
	private static int ClampChannel(float value, bool isPercentage)
	{
		if (isPercentage)
		{
			if (value < 0f)
			{
				value = 0f;
			}
			if (value > 100f)
			{
				value = 100f;
			}
			// The multiplication comes before the division, and the cast truncates toward zero, so
			// 100 maps exactly to 255.
			return (int)(value * 255f / 100f);
		}
		if (value < 0f)
		{
			return 0;
		}
		if (value > 255f)
		{
			return 255;
		}
		return (int)value;
	}

	/// <summary>
	/// Walks the same way as ParseRgb: backwards, at most one code-0 token between values, and only
	/// codes 13, 14 and 23 accepted. Values are stored raw, though. Code 23 does not change how
	/// they are scaled.
	/// </summary>
	private static CssValue ParseHsl(IAttributeValue value)
	{
		float[] array = new float[3];
		int num = 0;
		while (num < 3)
		{
			if (num > 0)
			{
				value = value.Previous();
				if (value == null)
				{
					throw ErrorFactory2.ezcr(0);
				}
				if (value.GetShortValue() == 0)
				{
					value = value.Previous();
				}
			}
			if (value == null)
			{
				throw ErrorFactory2.ezcr(0);
			}
			if (value.GetShortValue() == 13 || value.GetShortValue() == 14 || value.GetShortValue() == 23)
			{
				// No clamping happens here. Out-of-range saturation and lightness are limited
				// later by HslToColor.
				array[num] = value.__n8552c86bfabaad30ace672a8();
				num++;
				continue;
			}
			throw ErrorFactory2.ezcr(0);
		}
		// Fixed divisors apply whatever the token's code. For example, 120, 100, 50 become hue
		// 0.3333, saturation 1, lightness 0.5. Hue is not reduced into 0..1 here.
		float hue = array[0] / 360f;
		float saturation = array[1] / 100f;
		float lightness = array[2] / 100f;
		// This form carries no alpha, so the color is passed as fully opaque.
		return HslToColor(hue, saturation, lightness, 1f);
	}

	private static CssValue ParseHsla(IAttributeValue value)
	{
		// Each value is reached by stepping over exactly one separator token with
		// SkipHslaSeparator. Alpha is brought into 0..1 by ClampAlpha, dividing a percentage by 100.
		if (value == null)
		{
			// The error carries the StringTable id that routes a function name to ParseHsla.
			throw ErrorFactory2.ezct(StringTable.amnu(-293547068));
		}
		// Unlike ParseHsl, the three values are read without any short-value check. Only the fixed
		// divisors are applied, and saturation and lightness are clamped later in HslToColor.
		float hue = value.__n8552c86bfabaad30ace672a8() / 360f;
		value = SkipHslaSeparator(value);
		float saturation = value.__n8552c86bfabaad30ace672a8() / 100f;
		value = SkipHslaSeparator(value);
		float lightness = value.__n8552c86bfabaad30ace672a8() / 100f;
		value = SkipHslaSeparator(value);
		// The alpha is the only value whose code 23 changes its scaling.
		float alpha = ClampAlpha(value.__n8552c86bfabaad30ace672a8(), value.GetShortValue() == 23);
		return HslToColor(hue, saturation, lightness, alpha);
	}

	/// <summary>
	/// Moves back over exactly one token to the next value, as SkipSeparator does. Errors carry the
	/// id of the form that ParseHsla parses, so they name that form rather than ParseRgba's.
	/// </summary>
	private static IAttributeValue SkipHslaSeparator(IAttributeValue value)
	{
		value = value.Previous();
		if (value == null)
		{
			throw ErrorFactory2.ezct(StringTable.amnu(-293547068));
		}
		value = value.Previous();
		if (value == null)
		{
			throw ErrorFactory2.ezct(StringTable.amnu(-293547068));
		}
		return value;
	}

	/// <summary>
	/// Converts hue, saturation and lightness in 0..1 to RGB bytes. It computes an upper bound q
	/// and a lower bound p, then evaluates HueToRgb at three hue offsets. Example: hue 0,
	/// saturation 1, lightness 0.5 gives q = 1 and p = 0, so red is 255 and green and blue are 0.
	/// </summary>
	private static Color2 HslToColor(float hue, float saturation, float lightness, float alpha)
	{
		// Clamping saturation and lightness to 0..1 keeps p and q inside 0..1, so the byte casts
		// below stay within 0..255.
		saturation = ClampAlpha(saturation, false);
		lightness = ClampAlpha(lightness, false);
		// For lightness below 0.5 the bound is l*(1+s); otherwise it is l+s-s*l. With saturation 0
		// both give l. That makes p equal q, so every channel is l*255, and lightness 0.5 gives
		// gray 127.
		float num = ((lightness < 0.5f) ? (lightness * (1f + saturation)) : (lightness + saturation - saturation * lightness));
		// p = 2l - q. Under the clamped ranges it is never below 0 and never above q.
		float num2 = lightness * 2f - num;
		// Red samples a third of a turn ahead of the hue and blue a third behind. The byte cast
		// truncates, so 0.5 becomes 127.
		byte red = (byte)(HueToRgb(num2, num, hue + 1f / 3f) * 255f);
		byte green = (byte)(HueToRgb(num2, num, hue) * 255f);
		byte blue = (byte)(HueToRgb(num2, num, hue - 1f / 3f) * 255f);
		// The four-argument gmpp takes alpha first, then red, green, blue.
		return Color2.gmpp(alpha, red, green, blue);
	}

	/// <summary>
	/// Returns the channel level for position t on the hue circle. It ramps up from p to q over the
	/// first sixth, holds q up to one half, ramps back down to p by two thirds, and stays at p
	/// after that. Example with p = 0 and q = 1: t = 0.1 gives 0.6, and t = 0.5 gives 1.
	/// </summary>
	private static float HueToRgb(float p, float q, float t)
	{
		// The ±1/3 offsets can push t just outside 0..1. One wrap brings a hue in 0..1 back into
		// range, but a larger excursion is only moved by one.
		if (t < 0f)
		{
			t += 1f;
		}
		if (t > 1f)
		{
			t -= 1f;
		}
		// Below one sixth the level ramps linearly from p toward q. At exactly one sixth it
		// reaches q, matching the next segment.
		if (6f * t < 1f)
		{
			return p + (q - p) * t * 6f;
		}
		// Between one sixth and one half the level is held at the upper bound.
		if (2f * t < 1f)
		{
			return q;
		}
		// Between one half and two thirds the level ramps back down. At t = 0.5 this formula also
		// gives q, so the segments join.
		if (3f * t < 2f)
		{
			return p + (q - p) * (2f / 3f - t) * 6f;
		}
		// From two thirds on, and for any t the single wrap left above 1, the level is the lower
		// bound.
		return p;
	}
}
