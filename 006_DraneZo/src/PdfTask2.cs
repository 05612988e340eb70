/// <summary>
/// Builds a fixed code-to-string table on top of ByteMapBase, all inside the constructor. First,
/// 231 key/value pairs, each resolved from StringTable by numeric id, are registered through
/// AddMapping. Then every integer code from 32 to 255 that the inherited Mappings still lacks is
/// given one shared fallback value. The explicit pairs must come before that fill pass, because the
/// pass only checks which codes are already present. Some key ids appear in several pairs with
/// different values, and some value ids are shared by several keys. No members are declared here,
/// so all state lives in the base class and is complete once construction returns.
/// </summary>
internal sealed class KeyMapTable : ByteMapBase
{
	/// <summary>
	/// All table content is produced on every construction. Each explicit pair costs two
	/// StringTable.GetString lookups, and each gap in the fill range costs one more, so building a
	/// new instance repeats the whole lookup work rather than reusing an earlier result.
	/// </summary>
	public KeyMapTable()
	{
		// Each call passes a key string and a value string, both looked up by id. How a key string
		// relates to the integer codes that the fill loop later checks is decided inside
		// ByteMapBase.AddMapping, not in this class.
		this.AddMapping(StringTable.GetString(1670922976), StringTable.GetString(1671150666));
		// Pairs are registered strictly in the order written. Reordering them matters only where a
		// key id repeats, since a later call with the same key may interact with the earlier one
		// inside AddMapping.
		this.AddMapping(StringTable.GetString(1670925758), StringTable.GetString(1671022280));
		this.AddMapping(StringTable.GetString(1670925486), StringTable.GetString(1671020548));
		this.AddMapping(StringTable.GetString(1670925584), StringTable.GetString(1671020567));
		this.AddMapping(StringTable.GetString(1671110635), StringTable.GetString(1671020773));
		this.AddMapping(StringTable.GetString(1671110413), StringTable.GetString(1671020789));
		this.AddMapping(StringTable.GetString(1670926166), StringTable.GetString(1671020736));
		this.AddMapping(StringTable.GetString(1670925420), StringTable.GetString(1671020764));
		this.AddMapping(StringTable.GetString(1670922996), StringTable.GetString(1671150851));
		this.AddMapping(StringTable.GetString(1670922946), StringTable.GetString(1671035523));
		this.AddMapping(StringTable.GetString(1670925380), StringTable.GetString(1671020719));
		this.AddMapping(StringTable.GetString(1671095513), StringTable.GetString(1671141246));
		this.AddMapping(StringTable.GetString(1670922968), StringTable.GetString(1671035547));
		this.AddMapping(StringTable.GetString(1670557571), StringTable.GetString(1671020728));
		this.AddMapping(StringTable.GetString(1671110616), StringTable.GetString(1671020683));
		this.AddMapping(StringTable.GetString(1670925718), StringTable.GetString(1671020697));
		this.AddMapping(StringTable.GetString(1670925390), StringTable.GetString(1671021417));
		this.AddMapping(StringTable.GetString(1671110537), StringTable.GetString(1671020824));
		this.AddMapping(StringTable.GetString(1670556001), StringTable.GetString(1671007492));
		this.AddMapping(StringTable.GetString(1670922966), StringTable.GetString(1671035539));
		this.AddMapping(StringTable.GetString(1670922924), StringTable.GetString(1671021931));
		this.AddMapping(StringTable.GetString(1670922938), StringTable.GetString(1671021923));
		this.AddMapping(StringTable.GetString(1670922928), StringTable.GetString(1671150940));
		this.AddMapping(StringTable.GetString(1670925468), StringTable.GetString(1671021412));
		this.AddMapping(StringTable.GetString(1671110563), StringTable.GetString(1671021431));
		this.AddMapping(StringTable.GetString(1670925720), StringTable.GetString(1671021381));
		this.AddMapping(StringTable.GetString(1670556031), StringTable.GetString(1671021397));
		this.AddMapping(StringTable.GetString(1671108326), StringTable.GetString(1671021947));
		this.AddMapping(StringTable.GetString(1670922894), StringTable.GetString(1671021939));
		this.AddMapping(StringTable.GetString(1670922884), StringTable.GetString(1671021899));
		// Key id 1671093899 is used here for the first time and recurs in many later calls, each
		// time with a different value id. Which value the table ends up holding for it depends on
		// how ByteMapBase.AddMapping handles a repeated key. Moving, removing or adding any of
		// these calls can therefore change the result for that key.
		this.AddMapping(StringTable.GetString(1671093899), StringTable.GetString(1671022293));
		this.AddMapping(StringTable.GetString(1670925672), StringTable.GetString(1671021891));
		this.AddMapping(StringTable.GetString(1671106613), StringTable.GetString(1671021915));
		this.AddMapping(StringTable.GetString(1670557389), StringTable.GetString(1671021344));
		this.AddMapping(StringTable.GetString(1670925670), StringTable.GetString(1671021907));
		this.AddMapping(StringTable.GetString(1671110005), StringTable.GetString(1671022259));
		this.AddMapping(StringTable.GetString(1670556157), StringTable.GetString(1671021363));
		this.AddMapping(StringTable.GetString(1671110265), StringTable.GetString(1671021326));
		this.AddMapping(StringTable.GetString(1670557433), StringTable.GetString(1671021340));
		this.AddMapping(StringTable.GetString(1670556135), StringTable.GetString(1671021548));
		this.AddMapping(StringTable.GetString(1670557215), StringTable.GetString(1671022240));
		this.AddMapping(StringTable.GetString(1670556107), StringTable.GetString(1671021567));
		this.AddMapping(StringTable.GetString(1671106588), StringTable.GetString(1671150859));
		this.AddMapping(StringTable.GetString(1670925642), StringTable.GetString(1671021867));
		this.AddMapping(StringTable.GetString(1670925632), StringTable.GetString(1671122917));
		this.AddMapping(StringTable.GetString(1670925662), StringTable.GetString(1671021859));
		this.AddMapping(StringTable.GetString(1671107216), StringTable.GetString(1671021514));
		this.AddMapping(StringTable.GetString(1671106789), StringTable.GetString(1671021883));
		this.AddMapping(StringTable.GetString(1671110358), StringTable.GetString(1671021047));
		this.AddMapping(StringTable.GetString(1670925652), StringTable.GetString(1671021875));
		this.AddMapping(StringTable.GetString(1671110198), StringTable.GetString(1671021509));
		this.AddMapping(StringTable.GetString(1670557321), StringTable.GetString(1671021520));
		this.AddMapping(StringTable.GetString(1671110372), StringTable.GetString(1671021478));
		this.AddMapping(StringTable.GetString(1670555963), StringTable.GetString(1671021494));
		this.AddMapping(StringTable.GetString(1670925602), StringTable.GetString(1671021835));
		this.AddMapping(StringTable.GetString(1670925624), StringTable.GetString(1671021827));
		this.AddMapping(StringTable.GetString(1670925622), StringTable.GetString(1671021851));
		this.AddMapping(StringTable.GetString(1670925580), StringTable.GetString(1671021843));
		this.AddMapping(StringTable.GetString(1670557431), StringTable.GetString(1671021441));
		this.AddMapping(StringTable.GetString(1670557195), StringTable.GetString(1671021468));
		this.AddMapping(StringTable.GetString(1671106754), StringTable.GetString(1671022059));
		this.AddMapping(StringTable.GetString(1670557593), StringTable.GetString(1671021164));
		this.AddMapping(StringTable.GetString(1670925594), StringTable.GetString(1671022004));
		this.AddMapping(StringTable.GetString(1670923006), StringTable.GetString(1671021183));
		this.AddMapping(StringTable.GetString(1670557319), StringTable.GetString(1671021130));
		this.AddMapping(StringTable.GetString(1670926282), StringTable.GetString(1671022491));
		this.AddMapping(StringTable.GetString(1671110299), StringTable.GetString(1671021144));
		this.AddMapping(StringTable.GetString(1670557363), StringTable.GetString(1671061789));
		this.AddMapping(StringTable.GetString(1671110333), StringTable.GetString(1671021096));
		this.AddMapping(StringTable.GetString(1670925796), StringTable.GetString(1671035851));
		this.AddMapping(StringTable.GetString(1670557359), StringTable.GetString(1671021115));
		this.AddMapping(StringTable.GetString(1671106723), StringTable.GetString(1671022038));
		this.AddMapping(StringTable.GetString(1670925810), StringTable.GetString(1671021611));
		this.AddMapping(StringTable.GetString(1671108126), StringTable.GetString(1671035785));
		this.AddMapping(StringTable.GetString(1671106683), StringTable.GetString(1671035572));
		this.AddMapping(StringTable.GetString(1670926084), StringTable.GetString(1671021111));
		this.AddMapping(StringTable.GetString(1670925768), StringTable.GetString(1671167637));
		this.AddMapping(StringTable.GetString(1670925766), StringTable.GetString(1671022065));
		this.AddMapping(StringTable.GetString(1671107527), StringTable.GetString(1671128280));
		this.AddMapping(StringTable.GetString(1670925788), StringTable.GetString(1671021684));
		this.AddMapping(StringTable.GetString(1671095806), StringTable.GetString(1671021636));
		this.AddMapping(StringTable.GetString(1670925738), StringTable.GetString(1671022051));
		this.AddMapping(StringTable.GetString(1670925728), StringTable.GetString(1671022017));
		// Second use of the repeated key id, paired with a value id different from its first use.
		this.AddMapping(StringTable.GetString(1671093899), StringTable.GetString(1671022157));
		this.AddMapping(StringTable.GetString(1671109665), StringTable.GetString(1671020973));
		// Value id 1671022393 is the same id the fill loop below uses as its fallback. Every code
		// left without an explicit entry therefore resolves to the same string as this key does.
		this.AddMapping(StringTable.GetString(1670557263), StringTable.GetString(1671022393));
		this.AddMapping(StringTable.GetString(1670925698), StringTable.GetString(1671121470));
		// Third use of the repeated key id, again with its own value id.
		this.AddMapping(StringTable.GetString(1671093899), StringTable.GetString(1671022305));
		this.AddMapping(StringTable.GetString(1670556011), StringTable.GetString(1671021058));
		this.AddMapping(StringTable.GetString(1671116738), StringTable.GetString(1671022135));
		this.AddMapping(StringTable.GetString(1671109721), StringTable.GetString(1671021577));
		this.AddMapping(StringTable.GetString(1670557611), StringTable.GetString(1671022487));
		this.AddMapping(StringTable.GetString(1671106842), StringTable.GetString(1671035620));
		this.AddMapping(StringTable.GetString(1670925434), StringTable.GetString(1671035799));
		this.AddMapping(StringTable.GetString(1670925934), StringTable.GetString(1671020596));
		this.AddMapping(StringTable.GetString(1670925516), StringTable.GetString(1671021769));
		this.AddMapping(StringTable.GetString(1671097702), StringTable.GetString(1671021964));
		this.AddMapping(StringTable.GetString(1670555949), StringTable.GetString(1671022411));
		this.AddMapping(StringTable.GetString(1670557639), StringTable.GetString(1671022406));
		this.AddMapping(StringTable.GetString(1671109799), StringTable.GetString(1671020989));
		this.AddMapping(StringTable.GetString(1671109642), StringTable.GetString(1671022121));
		this.AddMapping(StringTable.GetString(1670557403), StringTable.GetString(1671021010));
		this.AddMapping(StringTable.GetString(1671108162), StringTable.GetString(1671035886));
		// The repeated key id appears in two consecutive calls here with two different value ids.
		// If AddMapping keeps only one value per key, at most one of these two values can be kept.
		this.AddMapping(StringTable.GetString(1671093899), StringTable.GetString(1671022169));
		this.AddMapping(StringTable.GetString(1671093899), StringTable.GetString(1671022239));
		this.AddMapping(StringTable.GetString(1670925352), StringTable.GetString(1671021956));
		this.AddMapping(StringTable.GetString(1670925692), StringTable.GetString(1671021075));
		this.AddMapping(StringTable.GetString(1671108939), StringTable.GetString(1671021294));
		this.AddMapping(StringTable.GetString(1670926098), StringTable.GetString(1671021308));
		this.AddMapping(StringTable.GetString(1670922898), StringTable.GetString(1671021260));
		this.AddMapping(StringTable.GetString(1671106867), StringTable.GetString(1671035411));
		this.AddMapping(StringTable.GetString(1670555991), StringTable.GetString(1671022555));
		this.AddMapping(StringTable.GetString(1670557267), StringTable.GetString(1671022333));
		this.AddMapping(StringTable.GetString(1671110113), StringTable.GetString(1671022456));
		this.AddMapping(StringTable.GetString(1670925322), StringTable.GetString(1671035613));
		this.AddMapping(StringTable.GetString(1671108923), StringTable.GetString(1671020633));
		this.AddMapping(StringTable.GetString(1670925312), StringTable.GetString(1671035699));
		this.AddMapping(StringTable.GetString(1670925342), StringTable.GetString(1671021626));
		this.AddMapping(StringTable.GetString(1670925332), StringTable.GetString(1671021980));
		// Another use of the repeated key id. A single other pair separates it from the next one,
		// and that pair uses a key that does not repeat.
		this.AddMapping(StringTable.GetString(1671093899), StringTable.GetString(1671167525));
		this.AddMapping(StringTable.GetString(1670925560), StringTable.GetString(1671035452));
		this.AddMapping(StringTable.GetString(1671093899), StringTable.GetString(1671167512));
		this.AddMapping(StringTable.GetString(1671107290), StringTable.GetString(1671021822));
		this.AddMapping(StringTable.GetString(1671106922), StringTable.GetString(1671035431));
		// The repeated key id again, with a value id not used anywhere else in the table.
		this.AddMapping(StringTable.GetString(1671093899), StringTable.GetString(1671021591));
		this.AddMapping(StringTable.GetString(1670925530), StringTable.GetString(1671163670));
		this.AddMapping(StringTable.GetString(1670557349), StringTable.GetString(1671020877));
		this.AddMapping(StringTable.GetString(1671106714), StringTable.GetString(1671022479));
		this.AddMapping(StringTable.GetString(1671107021), StringTable.GetString(1671035561));
		this.AddMapping(StringTable.GetString(1670925476), StringTable.GetString(1671021757));
		this.AddMapping(StringTable.GetString(1670925490), StringTable.GetString(1671022576));
		this.AddMapping(StringTable.GetString(1670557601), StringTable.GetString(1671021697));
		this.AddMapping(StringTable.GetString(1671110097), StringTable.GetString(1671021717));
		this.AddMapping(StringTable.GetString(1670925446), StringTable.GetString(1671142929));
		this.AddMapping(StringTable.GetString(1671093899), StringTable.GetString(1671022081));
		// Value id 1671127687 is shared with the last explicit pair. Two different keys therefore
		// resolve to the same string.
		this.AddMapping(StringTable.GetString(1670926186), StringTable.GetString(1671127687));
		this.AddMapping(StringTable.GetString(1670926176), StringTable.GetString(1671130421));
		this.AddMapping(StringTable.GetString(1670555971), StringTable.GetString(1671021279));
		this.AddMapping(StringTable.GetString(1671108957), StringTable.GetString(1671021226));
		this.AddMapping(StringTable.GetString(1670555993), StringTable.GetString(1671021240));
		this.AddMapping(StringTable.GetString(1670556021), StringTable.GetString(1671021192));
		this.AddMapping(StringTable.GetString(1671107447), StringTable.GetString(1671021972));
		this.AddMapping(StringTable.GetString(1670926206), StringTable.GetString(1671167360));
		this.AddMapping(StringTable.GetString(1670926196), StringTable.GetString(1671121446));
		this.AddMapping(StringTable.GetString(1671107044), StringTable.GetString(1671035584));
		this.AddMapping(StringTable.GetString(1671109652), StringTable.GetString(1671020834));
		// The repeated key id, paired this time with a value id close to those of the neighbouring
		// pairs but not equal to any of them.
		this.AddMapping(StringTable.GetString(1671093899), StringTable.GetString(1671020904));
		this.AddMapping(StringTable.GetString(1670926168), StringTable.GetString(1671166317));
		this.AddMapping(StringTable.GetString(1670925558), StringTable.GetString(1671022194));
		this.AddMapping(StringTable.GetString(1671093899), StringTable.GetString(1671020621));
		this.AddMapping(StringTable.GetString(1670556137), StringTable.GetString(1671020849));
		this.AddMapping(StringTable.GetString(1670557341), StringTable.GetString(1671020631));
		this.AddMapping(StringTable.GetString(1671107417), StringTable.GetString(1671166332));
		this.AddMapping(StringTable.GetString(1670926124), StringTable.GetString(1671035631));
		this.AddMapping(StringTable.GetString(1670925806), StringTable.GetString(1671021211));
		this.AddMapping(StringTable.GetString(1670926138), StringTable.GetString(1671035679));
		this.AddMapping(StringTable.GetString(1670926128), StringTable.GetString(1671140959));
		this.AddMapping(StringTable.GetString(1670557631), StringTable.GetString(1671021206));
		this.AddMapping(StringTable.GetString(1671108881), StringTable.GetString(1671023969));
		this.AddMapping(StringTable.GetString(1670557393), StringTable.GetString(1671023991));
		this.AddMapping(StringTable.GetString(1671109750), StringTable.GetString(1671020918));
		// Late use of the repeated key id. Because the calls run top to bottom, this one comes
		// after most of the others for the same key.
		this.AddMapping(StringTable.GetString(1671093899), StringTable.GetString(1671022102));
		this.AddMapping(StringTable.GetString(1670557225), StringTable.GetString(1671023943));
		this.AddMapping(StringTable.GetString(1670926094), StringTable.GetString(1671035463));
		this.AddMapping(StringTable.GetString(1671096010), StringTable.GetString(1671020822));
		this.AddMapping(StringTable.GetString(1670925350), StringTable.GetString(1671020995));
		this.AddMapping(StringTable.GetString(1670926262), StringTable.GetString(1671020892));
		this.AddMapping(StringTable.GetString(1670926220), StringTable.GetString(1671022279));
		this.AddMapping(StringTable.GetString(1670926234), StringTable.GetString(1671022218));
		this.AddMapping(StringTable.GetString(1670926146), StringTable.GetString(1671020923));
		this.AddMapping(StringTable.GetString(1670925394), StringTable.GetString(1671023954));
		this.AddMapping(StringTable.GetString(1670926310), StringTable.GetString(1671139760));
		this.AddMapping(StringTable.GetString(1671109769), StringTable.GetString(1671112567));
		this.AddMapping(StringTable.GetString(1671108151), StringTable.GetString(1671035818));
		this.AddMapping(StringTable.GetString(1671108549), StringTable.GetString(1671035834));
		this.AddMapping(StringTable.GetString(1670926332), StringTable.GetString(1671035897));
		this.AddMapping(StringTable.GetString(1671108302), StringTable.GetString(1671035491));
		this.AddMapping(StringTable.GetString(1670925748), StringTable.GetString(1671022422));
		this.AddMapping(StringTable.GetString(1670557661), StringTable.GetString(1671022548));
		this.AddMapping(StringTable.GetString(1670926272), StringTable.GetString(1671035802));
		this.AddMapping(StringTable.GetString(1670925372), StringTable.GetString(1671016496));
		this.AddMapping(StringTable.GetString(1670926302), StringTable.GetString(1671021676));
		this.AddMapping(StringTable.GetString(1670926292), StringTable.GetString(1671035579));
		this.AddMapping(StringTable.GetString(1670926242), StringTable.GetString(1671022522));
		this.AddMapping(StringTable.GetString(1670926264), StringTable.GetString(1671035662));
		this.AddMapping(StringTable.GetString(1671108281), StringTable.GetString(1671022367));
		this.AddMapping(StringTable.GetString(1670557253), StringTable.GetString(1671021736));
		this.AddMapping(StringTable.GetString(1670557297), StringTable.GetString(1671022572));
		this.AddMapping(StringTable.GetString(1670557293), StringTable.GetString(1671021988));
		this.AddMapping(StringTable.GetString(1671109891), StringTable.GetString(1671035867));
		this.AddMapping(StringTable.GetString(1670557411), StringTable.GetString(1671022388));
		this.AddMapping(StringTable.GetString(1670926224), StringTable.GetString(1671021786));
		this.AddMapping(StringTable.GetString(1671107384), StringTable.GetString(1671140937));
		this.AddMapping(StringTable.GetString(1670925538), StringTable.GetString(1671020670));
		// Final use of the repeated key id in this constructor. No explicit pair below it uses
		// that key again.
		this.AddMapping(StringTable.GetString(1671093899), StringTable.GetString(1671022138));
		this.AddMapping(StringTable.GetString(1670925924), StringTable.GetString(1671021668));
		this.AddMapping(StringTable.GetString(1671110089), StringTable.GetString(1671023917));
		this.AddMapping(StringTable.GetString(1670925938), StringTable.GetString(1671139729));
		this.AddMapping(StringTable.GetString(1670925896), StringTable.GetString(1671035632));
		this.AddMapping(StringTable.GetString(1670925894), StringTable.GetString(1671035399));
		this.AddMapping(StringTable.GetString(1670925916), StringTable.GetString(1671035401));
		this.AddMapping(StringTable.GetString(1670925866), StringTable.GetString(1671035518));
		this.AddMapping(StringTable.GetString(1670925856), StringTable.GetString(1671021574));
		this.AddMapping(StringTable.GetString(1670925886), StringTable.GetString(1671142283));
		this.AddMapping(StringTable.GetString(1671109041), StringTable.GetString(1671020936));
		this.AddMapping(StringTable.GetString(1670925876), StringTable.GetString(1671035435));
		this.AddMapping(StringTable.GetString(1671110516), StringTable.GetString(1671020932));
		this.AddMapping(StringTable.GetString(1670925424), StringTable.GetString(1671020576));
		this.AddMapping(StringTable.GetString(1670557223), StringTable.GetString(1671022182));
		this.AddMapping(StringTable.GetString(1671110072), StringTable.GetString(1671020808));
		this.AddMapping(StringTable.GetString(1670925826), StringTable.GetString(1671035485));
		this.AddMapping(StringTable.GetString(1671107209), StringTable.GetString(1671020648));
		this.AddMapping(StringTable.GetString(1670925848), StringTable.GetString(1671130187));
		this.AddMapping(StringTable.GetString(1671109068), StringTable.GetString(1671023928));
		this.AddMapping(StringTable.GetString(1670925520), StringTable.GetString(1671023883));
		this.AddMapping(StringTable.GetString(1670555919), StringTable.GetString(1671023897));
		this.AddMapping(StringTable.GetString(1670926312), StringTable.GetString(1671024105));
		this.AddMapping(StringTable.GetString(1670925846), StringTable.GetString(1671127728));
		this.AddMapping(StringTable.GetString(1671107344), StringTable.GetString(1671140913));
		this.AddMapping(StringTable.GetString(1670926060), StringTable.GetString(1671142412));
		this.AddMapping(StringTable.GetString(1671107583), StringTable.GetString(1671143080));
		this.AddMapping(StringTable.GetString(1670926074), StringTable.GetString(1671143091));
		this.AddMapping(StringTable.GetString(1670555923), StringTable.GetString(1671024100));
		this.AddMapping(StringTable.GetString(1670555953), StringTable.GetString(1671024119));
		this.AddMapping(StringTable.GetString(1670926064), StringTable.GetString(1671021792));
		this.AddMapping(StringTable.GetString(1670926030), StringTable.GetString(1671021692));
		this.AddMapping(StringTable.GetString(1670557245), StringTable.GetString(1671024071));
		this.AddMapping(StringTable.GetString(1671108225), StringTable.GetString(1671035466));
		// This call and the next use different key ids but the same value id, 1671142488. Both
		// keys therefore map to one string.
		this.AddMapping(StringTable.GetString(1670555909), StringTable.GetString(1671142488));
		this.AddMapping(StringTable.GetString(1671108509), StringTable.GetString(1671142488));
		// Last explicit pair. Its value id is shared with an earlier pair. Every explicit
		// registration must stay above the loop, because the loop decides what to add only by
		// asking whether a code is already present.
		this.AddMapping(StringTable.GetString(1670925448), StringTable.GetString(1671127687));
		// The range runs from 32 up to and including 255, which is 224 codes. The loop never
		// touches codes 0 to 31, so any of those stays absent unless one of the explicit pairs
		// above supplies it.
		for (int code = 32; code < 256; code++)
		{
			// Mappings is inherited from ByteMapBase and is queried here with the int code. A code
			// that is already present is skipped, which keeps the explicit pairs from being
			// replaced by the fallback. For example, if the pairs above had filled codes 40 and 41
			// but not 42, the loop would skip 40 and 41 and add only 42. Moving this loop above
			// the explicit pairs would instead put the fallback into every code first, and what
			// happened next would depend on how AddMapping treats a code it already holds.
			if (!this.Mappings.ContainsKey(code))
			{
				// Integer overload of AddMapping, which registers the code directly rather than
				// through a key string. The fallback value is looked up by id again for each
				// missing code, not once for the whole loop, so every gap gets its own lookup of
				// the same id.
				this.AddMapping(code, StringTable.GetString(1671022393));
			}
		}
	}
}

/// <summary>
/// Declares SignSelector as a sealed class that implements IInterpolator and has no members of its
/// own in its body.
/// </summary>
internal sealed class SignSelector : IInterpolator
{
}
