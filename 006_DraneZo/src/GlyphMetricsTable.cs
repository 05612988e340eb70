/*
 * Builds three tables that map strings to Glyph3 records, one table per method, and sets four
 * numeric members alongside each table. The members atys, atyt, atyu and atyv are not declared in
 * this class, so they come from CharacterMapBase or a class above it. Each builder writes all four
 * members first and then fills a new Dictionary from fixed entries. After a call, the members hold
 * that builder's values until something else assigns them, so a caller that needs the values
 * paired with a table must read them after that builder runs and before calling another. Every key
 * and text argument comes from StringTable5.Lookup by integer id. The three tables share most keys
 * but give them different float values, and the large table passes 0 for all but its last five
 * entries.
 */
using System.Collections.Generic;

/// <summary>
/// Has no fields of its own, and none of its methods call one another or read instance state; they
/// only write the four inherited members. Each returned dictionary therefore depends only on
/// StringTable5.Lookup and the literal values written here.
/// </summary>
internal sealed class GlyphMetricsTable : CharacterMapBase
{
	/// <summary>
	/// Returns a new table of 219 entries after setting atys to 1139 and the other three members to
	/// the values shared by all builders. Entries go in one at a time through Dictionary.Add. If
	/// StringTable5.Lookup yields a null key, the call throws ArgumentNullException. If two ids
	/// yield equal strings, it throws ArgumentException at the second of them. In both cases the
	/// four members have already been overwritten and no table comes back. Each call allocates a
	/// fresh dictionary, so changes a caller makes to one result never reach another.
	/// </summary>
	public Dictionary<string, Glyph3> BuildMediumGlyphMap()
	{
		// Of the four members, atys is the only one whose value differs between builders: 1139
		// here, 1012 in BuildSmallGlyphMap and 1241 in BuildLargeGlyphMap. The value stays until
		// something else assigns atys, which includes any later call to another builder.
		atys = 1139f;
		// atyt gets 2048 in every builder. Several float arguments in this table equal it exactly,
		// and one exceeds it (2079 for id -844754329), so nothing in these methods keeps the
		// per-entry values at or below atyt.
		atyt = 2048f;
		atyu = 1638f;
		// With atyu at 1638 and atyv at -410, the difference 1638 - (-410) comes to 2048, the
		// value just given to atyt. All three builders write these same three values, so that
		// relation holds whichever of them ran last.
		atyv = -410f;
		// Created with the default string comparer, which compares ordinally and is
		// case-sensitive. Two keys that differ only in letter case would therefore be kept as
		// separate entries rather than rejected as duplicates. No capacity is passed, so the table
		// grows as entries are added.
		Dictionary<string, Glyph3> dictionary = new Dictionary<string, Glyph3>();
		// Only this table has an entry keyed by id -844756260; neither the small nor the large
		// table adds it, so a lookup with this key succeeds only on a result of
		// BuildMediumGlyphMap. Its third argument is string.Empty, as with the two entries after
		// it, while every later entry here passes a looked-up string.
		dictionary.Add(StringTable5.Lookup(-844756260), new Glyph3(StringTable5.Lookup(-844756260), 569f, string.Empty));
		// Ids -844369079 and -844369060 also appear in the small table, with 506 in place of 569
		// and again with string.Empty as the third argument. The large table has no entry for
		// either id.
		dictionary.Add(StringTable5.Lookup(-844369079), new Glyph3(StringTable5.Lookup(-844369079), 569f, string.Empty));
		dictionary.Add(StringTable5.Lookup(-844369060), new Glyph3(StringTable5.Lookup(-844369060), 569f, string.Empty));
		// Here id -844955805 is a key with 569 and third argument id -844369041. The small table
		// keys it too, but with 675. The large table uses it only as the first constructor
		// argument of the entry keyed by -844513003, so looking up this string there finds nothing
		// unless the two ids give equal strings.
		dictionary.Add(StringTable5.Lookup(-844955805), new Glyph3(StringTable5.Lookup(-844955805), 569f, StringTable5.Lookup(-844369041)));
		// This is the only entry in this table whose key and first Glyph3 argument come from
		// different ids, -844369110 and -844369091. The small and large tables pass -844369110 in
		// both places, so the glyph found under this key here carries a first argument from a
		// different id than in the other two tables.
		dictionary.Add(StringTable5.Lookup(-844369110), new Glyph3(StringTable5.Lookup(-844369091), 727f, StringTable5.Lookup(-844368959)));
		// Ids -844751025 and -844751169 are keys here and in the large table, both with 0. The
		// small table uses them only as first constructor arguments, under the keys -844579512 and
		// -844579426. The same key string finds these glyphs there only if the paired ids yield
		// equal strings.
		dictionary.Add(StringTable5.Lookup(-844751025), new Glyph3(StringTable5.Lookup(-844751025), 0f, StringTable5.Lookup(-844369007)));
		dictionary.Add(StringTable5.Lookup(-844751169), new Glyph3(StringTable5.Lookup(-844751169), 0f, StringTable5.Lookup(-844366632)));
		// Id -844751658 has 1821 here, 1688 in the small table and 0 in the large one. The large
		// table has 0 for this id as for every entry but its last five.
		dictionary.Add(StringTable5.Lookup(-844751658), new Glyph3(StringTable5.Lookup(-844751658), 1821f, StringTable5.Lookup(-844366133)));
		// Id -844367779 gets 1366 here but 1577 in the small table. That is higher even though the
		// small builder sets atys lower (1012 against 1139). Elsewhere the small value is lower,
		// for example 506 against 569 for id -844369079, so no single factor turns this table's
		// values into the small table's.
		dictionary.Add(StringTable5.Lookup(-844367779), new Glyph3(StringTable5.Lookup(-844367779), 1366f, StringTable5.Lookup(-844367776)));
		// Id -844757569 carries 391 here and 365 in the small table. The two ids after it carry
		// 682 each here and 675 each there.
		dictionary.Add(StringTable5.Lookup(-844757569), new Glyph3(StringTable5.Lookup(-844757569), 391f, StringTable5.Lookup(-844367234)));
		dictionary.Add(StringTable5.Lookup(-844758401), new Glyph3(StringTable5.Lookup(-844758401), 682f, StringTable5.Lookup(-844367325)));
		dictionary.Add(StringTable5.Lookup(-844758521), new Glyph3(StringTable5.Lookup(-844758521), 682f, StringTable5.Lookup(-844367173)));
		// Id -844755688 has 797 here but 0 in both the small and large tables. In the small table
		// its value drops to zero rather than shrinking.
		dictionary.Add(StringTable5.Lookup(-844755688), new Glyph3(StringTable5.Lookup(-844755688), 797f, StringTable5.Lookup(-844366894)));
		// Id -844715376, and the three ids -844625544, -844677469 and -844625531 further down, all
		// carry 1196 here. The small table gives each of these four 1143.
		dictionary.Add(StringTable5.Lookup(-844715376), new Glyph3(StringTable5.Lookup(-844715376), 1196f, StringTable5.Lookup(-844626901)));
		dictionary.Add(StringTable5.Lookup(-844753871), new Glyph3(StringTable5.Lookup(-844753871), 569f, StringTable5.Lookup(-844626699)));
		// Third argument id -844626611 is used again by the entry keyed by -844609487, so both
		// glyphs are built with whatever Lookup returns for that one id. The other tables keep
		// this pairing: the small table gives both keys -844578415, and the large table gives both
		// -844507203.
		dictionary.Add(StringTable5.Lookup(-844748075), new Glyph3(StringTable5.Lookup(-844748075), 682f, StringTable5.Lookup(-844626611)));
		dictionary.Add(StringTable5.Lookup(-844757322), new Glyph3(StringTable5.Lookup(-844757322), 569f, StringTable5.Lookup(-844626580)));
		// Id -844751364 has 569 like its neighbours here. Yet in the small table it gets 563,
		// while ids -844753871 and -844757322 get 506, so equal values in one table need not stay
		// equal in another.
		dictionary.Add(StringTable5.Lookup(-844751364), new Glyph3(StringTable5.Lookup(-844751364), 569f, StringTable5.Lookup(-844626676)));
		// This entry opens a run of ten ids, ending with -844198670, that carry 0 here. The same
		// ten ids also carry 0 in the small and large tables.
		dictionary.Add(StringTable5.Lookup(-844755877), new Glyph3(StringTable5.Lookup(-844755877), 0f, StringTable5.Lookup(-844626639)));
		dictionary.Add(StringTable5.Lookup(-844736497), new Glyph3(StringTable5.Lookup(-844736497), 0f, StringTable5.Lookup(-844626213)));
		dictionary.Add(StringTable5.Lookup(-844753496), new Glyph3(StringTable5.Lookup(-844753496), 0f, StringTable5.Lookup(-844626243)));
		dictionary.Add(StringTable5.Lookup(-844731475), new Glyph3(StringTable5.Lookup(-844731475), 0f, StringTable5.Lookup(-844627882)));
		dictionary.Add(StringTable5.Lookup(-844700427), new Glyph3(StringTable5.Lookup(-844700427), 0f, StringTable5.Lookup(-844627491)));
		dictionary.Add(StringTable5.Lookup(-844186299), new Glyph3(StringTable5.Lookup(-844186299), 0f, StringTable5.Lookup(-844627529)));
		dictionary.Add(StringTable5.Lookup(-844700035), new Glyph3(StringTable5.Lookup(-844700035), 0f, StringTable5.Lookup(-844627130)));
		dictionary.Add(StringTable5.Lookup(-844336479), new Glyph3(StringTable5.Lookup(-844336479), 0f, StringTable5.Lookup(-844624685)));
		dictionary.Add(StringTable5.Lookup(-844673343), new Glyph3(StringTable5.Lookup(-844673343), 0f, StringTable5.Lookup(-844624557)));
		dictionary.Add(StringTable5.Lookup(-844198670), new Glyph3(StringTable5.Lookup(-844198670), 0f, StringTable5.Lookup(-844624211)));
		// Id -844756051 keeps 569 here and gets 563 in the small table. The large table has 0 for
		// it, as for nearly every id.
		dictionary.Add(StringTable5.Lookup(-844756051), new Glyph3(StringTable5.Lookup(-844756051), 569f, StringTable5.Lookup(-844625724)));
		// The entries keyed by -844749501 and -844625546 share third argument id -844625671 and
		// the value 569. In the small table they share -844572991 and 563. The large table keeps
		// -844749501 but has no entry for -844625546.
		dictionary.Add(StringTable5.Lookup(-844749501), new Glyph3(StringTable5.Lookup(-844749501), 569f, StringTable5.Lookup(-844625671)));
		dictionary.Add(StringTable5.Lookup(-844625546), new Glyph3(StringTable5.Lookup(-844625546), 569f, StringTable5.Lookup(-844625671)));
		dictionary.Add(StringTable5.Lookup(-844625544), new Glyph3(StringTable5.Lookup(-844625544), 1196f, StringTable5.Lookup(-844625653)));
		dictionary.Add(StringTable5.Lookup(-844677469), new Glyph3(StringTable5.Lookup(-844677469), 1196f, StringTable5.Lookup(-844625470)));
		dictionary.Add(StringTable5.Lookup(-844625531), new Glyph3(StringTable5.Lookup(-844625531), 1196f, StringTable5.Lookup(-844625528)));
		// Id -844750919 carries 0 here but 899 in the small table, so a zero in this table does
		// not mean zero in every table.
		dictionary.Add(StringTable5.Lookup(-844750919), new Glyph3(StringTable5.Lookup(-844750919), 0f, StringTable5.Lookup(-844625343)));
		// 2079 exceeds the 2048 just written to atyt. The small table has 1867 for this id.
		dictionary.Add(StringTable5.Lookup(-844754329), new Glyph3(StringTable5.Lookup(-844754329), 2079f, StringTable5.Lookup(-844625052)));
		// Ids -844735328 and -844735383 both carry 1366 here, but in the small table they get 1464
		// and 1352, so two equal medium values can split apart.
		dictionary.Add(StringTable5.Lookup(-844735328), new Glyph3(StringTable5.Lookup(-844735328), 1366f, StringTable5.Lookup(-844622309)));
		dictionary.Add(StringTable5.Lookup(-844735383), new Glyph3(StringTable5.Lookup(-844735383), 1366f, StringTable5.Lookup(-844622180)));
		// Ids -844881923 and -844728932 share 1479 here and become 1352 and 1464 in the small
		// table.
		dictionary.Add(StringTable5.Lookup(-844881923), new Glyph3(StringTable5.Lookup(-844881923), 1479f, StringTable5.Lookup(-844623852)));
		dictionary.Add(StringTable5.Lookup(-844728932), new Glyph3(StringTable5.Lookup(-844728932), 1479f, StringTable5.Lookup(-844623560)));
		dictionary.Add(StringTable5.Lookup(-844882043), new Glyph3(StringTable5.Lookup(-844882043), 1366f, StringTable5.Lookup(-844623150)));
		dictionary.Add(StringTable5.Lookup(-844882035), new Glyph3(StringTable5.Lookup(-844882035), 1251f, StringTable5.Lookup(-844623207)));
		dictionary.Add(StringTable5.Lookup(-844882027), new Glyph3(StringTable5.Lookup(-844882027), 1593f, StringTable5.Lookup(-844623013)));
		dictionary.Add(StringTable5.Lookup(-844882019), new Glyph3(StringTable5.Lookup(-844882019), 1479f, StringTable5.Lookup(-844620603)));
		dictionary.Add(StringTable5.Lookup(-844737606), new Glyph3(StringTable5.Lookup(-844737606), 569f, StringTable5.Lookup(-844620657)));
		dictionary.Add(StringTable5.Lookup(-844882011), new Glyph3(StringTable5.Lookup(-844882011), 1024f, StringTable5.Lookup(-844620627)));
		dictionary.Add(StringTable5.Lookup(-844882003), new Glyph3(StringTable5.Lookup(-844882003), 1366f, StringTable5.Lookup(-844620341)));
		// Id -844881995 carries 0 here but 1238 in the small table, while its neighbours keep
		// nonzero values in both.
		dictionary.Add(StringTable5.Lookup(-844881995), new Glyph3(StringTable5.Lookup(-844881995), 0f, StringTable5.Lookup(-844620370)));
		// For id -844881987, 1706 here becomes 1802 in the small table, another case where the
		// small value is higher.
		dictionary.Add(StringTable5.Lookup(-844881987), new Glyph3(StringTable5.Lookup(-844881987), 1706f, StringTable5.Lookup(-844620205)));
		dictionary.Add(StringTable5.Lookup(-844883899), new Glyph3(StringTable5.Lookup(-844883899), 1479f, StringTable5.Lookup(-844620077)));
		dictionary.Add(StringTable5.Lookup(-844883891), new Glyph3(StringTable5.Lookup(-844883891), 1593f, StringTable5.Lookup(-844620135)));
		// Id -844735391 has 1366 here and 1127 in the small table, a larger drop than most of the
		// 1366 entries nearby, which become 1464 or 1238 there.
		dictionary.Add(StringTable5.Lookup(-844735391), new Glyph3(StringTable5.Lookup(-844735391), 1366f, StringTable5.Lookup(-844621758)));
		dictionary.Add(StringTable5.Lookup(-844883883), new Glyph3(StringTable5.Lookup(-844883883), 1593f, StringTable5.Lookup(-844621665)));
		dictionary.Add(StringTable5.Lookup(-844714477), new Glyph3(StringTable5.Lookup(-844714477), 1479f, StringTable5.Lookup(-844621287)));
		dictionary.Add(StringTable5.Lookup(-844883875), new Glyph3(StringTable5.Lookup(-844883875), 1366f, StringTable5.Lookup(-844620994)));
		dictionary.Add(StringTable5.Lookup(-844883867), new Glyph3(StringTable5.Lookup(-844883867), 1251f, StringTable5.Lookup(-844618470)));
		dictionary.Add(StringTable5.Lookup(-844883859), new Glyph3(StringTable5.Lookup(-844883859), 1479f, StringTable5.Lookup(-844618286)));
		dictionary.Add(StringTable5.Lookup(-844883851), new Glyph3(StringTable5.Lookup(-844883851), 1366f, StringTable5.Lookup(-844618227)));
		// Id -844883843 has 1933 here and 1913 in the small table. The same 1933 appears here for
		// id -844586069, which the small table sets to 1464.
		dictionary.Add(StringTable5.Lookup(-844883843), new Glyph3(StringTable5.Lookup(-844883843), 1933f, StringTable5.Lookup(-844618011)));
		dictionary.Add(StringTable5.Lookup(-844883963), new Glyph3(StringTable5.Lookup(-844883963), 1366f, StringTable5.Lookup(-844617938)));
		dictionary.Add(StringTable5.Lookup(-844883955), new Glyph3(StringTable5.Lookup(-844883955), 1366f, StringTable5.Lookup(-844619702)));
		dictionary.Add(StringTable5.Lookup(-844883947), new Glyph3(StringTable5.Lookup(-844883947), 1251f, StringTable5.Lookup(-844619734)));
		dictionary.Add(StringTable5.Lookup(-844752421), new Glyph3(StringTable5.Lookup(-844752421), 569f, StringTable5.Lookup(-844619636)));
		dictionary.Add(StringTable5.Lookup(-844751177), new Glyph3(StringTable5.Lookup(-844751177), 569f, StringTable5.Lookup(-844619452)));
		dictionary.Add(StringTable5.Lookup(-844753667), new Glyph3(StringTable5.Lookup(-844753667), 569f, StringTable5.Lookup(-844619422)));
		// For id -844751009, 961 drops to 951 in the small table. The 0 for the next id stays 0
		// there.
		dictionary.Add(StringTable5.Lookup(-844751009), new Glyph3(StringTable5.Lookup(-844751009), 961f, StringTable5.Lookup(-844619491)));
		dictionary.Add(StringTable5.Lookup(-844751033), new Glyph3(StringTable5.Lookup(-844751033), 0f, StringTable5.Lookup(-844619300)));
		dictionary.Add(StringTable5.Lookup(-844751001), new Glyph3(StringTable5.Lookup(-844751001), 682f, StringTable5.Lookup(-844619385)));
		// Of the zero-valued ids -844883722, -844883714 and -844883834 in this stretch, the small
		// table gives the first and third 899 but leaves -844883714 at 0.
		dictionary.Add(StringTable5.Lookup(-844883722), new Glyph3(StringTable5.Lookup(-844883722), 0f, StringTable5.Lookup(-844619355)));
		dictionary.Add(StringTable5.Lookup(-844752831), new Glyph3(StringTable5.Lookup(-844752831), 0f, StringTable5.Lookup(-844618878)));
		// Id -844715193 has 1024 here and 899 in the small table. Among the other ids with 1024
		// here, -844751692, -844728473, -844726322, -844726311, -844585120 and -844586716 drop to
		// 0 in the small table, while -844882011 and -844883802 become 789.
		dictionary.Add(StringTable5.Lookup(-844715193), new Glyph3(StringTable5.Lookup(-844715193), 1024f, StringTable5.Lookup(-844616568)));
		dictionary.Add(StringTable5.Lookup(-844883714), new Glyph3(StringTable5.Lookup(-844883714), 0f, StringTable5.Lookup(-844616290)));
		dictionary.Add(StringTable5.Lookup(-844883834), new Glyph3(StringTable5.Lookup(-844883834), 0f, StringTable5.Lookup(-844616032)));
		dictionary.Add(StringTable5.Lookup(-844883826), new Glyph3(StringTable5.Lookup(-844883826), 569f, StringTable5.Lookup(-844615756)));
		dictionary.Add(StringTable5.Lookup(-844755262), new Glyph3(StringTable5.Lookup(-844755262), 0f, StringTable5.Lookup(-844617506)));
		dictionary.Add(StringTable5.Lookup(-844726521), new Glyph3(StringTable5.Lookup(-844726521), 0f, StringTable5.Lookup(-844617126)));
		// Ids -844723101, -844883818 and -844715329 carry 455 here and 563 in the small table. A
		// later group with 455, ids -844584627, -844584643 and -844584529, gets 675 there instead.
		dictionary.Add(StringTable5.Lookup(-844723101), new Glyph3(StringTable5.Lookup(-844723101), 455f, StringTable5.Lookup(-844617065)));
		dictionary.Add(StringTable5.Lookup(-844883818), new Glyph3(StringTable5.Lookup(-844883818), 455f, StringTable5.Lookup(-844616887)));
		dictionary.Add(StringTable5.Lookup(-844751692), new Glyph3(StringTable5.Lookup(-844751692), 1024f, StringTable5.Lookup(-844616735)));
		dictionary.Add(StringTable5.Lookup(-844715329), new Glyph3(StringTable5.Lookup(-844715329), 455f, StringTable5.Lookup(-844614588)));
		// Id -844752823 has 1706 here and 1577 in the small table. It shares 1706 with id
		// -844881987, which goes the other way to 1802.
		dictionary.Add(StringTable5.Lookup(-844752823), new Glyph3(StringTable5.Lookup(-844752823), 1706f, StringTable5.Lookup(-844614558)));
		dictionary.Add(StringTable5.Lookup(-844752808), new Glyph3(StringTable5.Lookup(-844752808), 0f, StringTable5.Lookup(-844614396)));
		dictionary.Add(StringTable5.Lookup(-844728643), new Glyph3(StringTable5.Lookup(-844728643), 0f, StringTable5.Lookup(-844614214)));
		dictionary.Add(StringTable5.Lookup(-844730138), new Glyph3(StringTable5.Lookup(-844730138), 0f, StringTable5.Lookup(-844613819)));
		dictionary.Add(StringTable5.Lookup(-844883810), new Glyph3(StringTable5.Lookup(-844883810), 0f, StringTable5.Lookup(-844615584)));
		dictionary.Add(StringTable5.Lookup(-844728657), new Glyph3(StringTable5.Lookup(-844728657), 682f, StringTable5.Lookup(-844615310)));
		dictionary.Add(StringTable5.Lookup(-844883802), new Glyph3(StringTable5.Lookup(-844883802), 1024f, StringTable5.Lookup(-844615295)));
		dictionary.Add(StringTable5.Lookup(-844727583), new Glyph3(StringTable5.Lookup(-844727583), 569f, StringTable5.Lookup(-844614719)));
		dictionary.Add(StringTable5.Lookup(-844723039), new Glyph3(StringTable5.Lookup(-844723039), 0f, StringTable5.Lookup(-844612501)));
		dictionary.Add(StringTable5.Lookup(-844728473), new Glyph3(StringTable5.Lookup(-844728473), 1024f, StringTable5.Lookup(-844612426)));
		// Id -844726934 sits between ids that carry 1024 here. It has 1479 and keeps a nonzero
		// value, 1464, in the small table, where its 1024 neighbours -844728473, -844726322 and
		// -844726311 are 0.
		dictionary.Add(StringTable5.Lookup(-844726934), new Glyph3(StringTable5.Lookup(-844726934), 1479f, StringTable5.Lookup(-844612352)));
		dictionary.Add(StringTable5.Lookup(-844726322), new Glyph3(StringTable5.Lookup(-844726322), 1024f, StringTable5.Lookup(-844612208)));
		dictionary.Add(StringTable5.Lookup(-844726311), new Glyph3(StringTable5.Lookup(-844726311), 1024f, StringTable5.Lookup(-844612068)));
		dictionary.Add(StringTable5.Lookup(-844883794), new Glyph3(StringTable5.Lookup(-844883794), 1024f, StringTable5.Lookup(-844611734)));
		// Ids -844751017 and -844751289 both carry 684 here and 973 in the small table. Id
		// -844871914 between them has 532 here and 405 there, and id -844611251 further on repeats
		// that 532 and 405.
		dictionary.Add(StringTable5.Lookup(-844751017), new Glyph3(StringTable5.Lookup(-844751017), 684f, StringTable5.Lookup(-844611631)));
		dictionary.Add(StringTable5.Lookup(-844871914), new Glyph3(StringTable5.Lookup(-844871914), 532f, StringTable5.Lookup(-844613446)));
		dictionary.Add(StringTable5.Lookup(-844751289), new Glyph3(StringTable5.Lookup(-844751289), 684f, StringTable5.Lookup(-844613275)));
		// Id -845065423 has 1196 here but 1096 in the small table, unlike the other 1196 entries
		// listed above, which become 1143 there.
		dictionary.Add(StringTable5.Lookup(-845065423), new Glyph3(StringTable5.Lookup(-845065423), 1196f, StringTable5.Lookup(-844612919)));
		dictionary.Add(StringTable5.Lookup(-844612825), new Glyph3(StringTable5.Lookup(-844612825), 682f, StringTable5.Lookup(-844612822)));
		// Ids -844612610, -844610281, -844609675 and -844611546, and id -844611309 a little after
		// them, are 0 here and stay 0 in the small table.
		dictionary.Add(StringTable5.Lookup(-844612610), new Glyph3(StringTable5.Lookup(-844612610), 0f, StringTable5.Lookup(-844612735)));
		dictionary.Add(StringTable5.Lookup(-844610281), new Glyph3(StringTable5.Lookup(-844610281), 0f, StringTable5.Lookup(-844610278)));
		dictionary.Add(StringTable5.Lookup(-844609675), new Glyph3(StringTable5.Lookup(-844609675), 0f, StringTable5.Lookup(-844609672)));
		dictionary.Add(StringTable5.Lookup(-844611546), new Glyph3(StringTable5.Lookup(-844611546), 0f, StringTable5.Lookup(-844611543)));
		dictionary.Add(StringTable5.Lookup(-844611251), new Glyph3(StringTable5.Lookup(-844611251), 532f, StringTable5.Lookup(-844611248)));
		dictionary.Add(StringTable5.Lookup(-844611309), new Glyph3(StringTable5.Lookup(-844611309), 0f, StringTable5.Lookup(-844611290)));
		dictionary.Add(StringTable5.Lookup(-844610637), new Glyph3(StringTable5.Lookup(-844610637), 682f, StringTable5.Lookup(-844608442)));
		// Ids -844608392 and -844609340 share 1509 here and 1540 in the small table. Id -844607886
		// between them goes from 758 to 559.
		dictionary.Add(StringTable5.Lookup(-844608392), new Glyph3(StringTable5.Lookup(-844608392), 1509f, StringTable5.Lookup(-844608501)));
		dictionary.Add(StringTable5.Lookup(-844607886), new Glyph3(StringTable5.Lookup(-844607886), 758f, StringTable5.Lookup(-844607995)));
		dictionary.Add(StringTable5.Lookup(-844607593), new Glyph3(StringTable5.Lookup(-844607593), 0f, StringTable5.Lookup(-844607590)));
		dictionary.Add(StringTable5.Lookup(-844609415), new Glyph3(StringTable5.Lookup(-844609415), 1196f, StringTable5.Lookup(-844609524)));
		// Reuses third argument id -844626611 from the entry keyed by -844748075. Both keys hold
		// 682 here, and in the small table both hold 675.
		dictionary.Add(StringTable5.Lookup(-844609487), new Glyph3(StringTable5.Lookup(-844609487), 682f, StringTable5.Lookup(-844626611)));
		dictionary.Add(StringTable5.Lookup(-844609340), new Glyph3(StringTable5.Lookup(-844609340), 1509f, StringTable5.Lookup(-844609321)));
		// Id -844608825 has 1131 here but 0 in the small table. The next two ids, 819 and 1124
		// here, become 810 and 1112 there.
		dictionary.Add(StringTable5.Lookup(-844608825), new Glyph3(StringTable5.Lookup(-844608825), 1131f, StringTable5.Lookup(-844608822)));
		dictionary.Add(StringTable5.Lookup(-844608779), new Glyph3(StringTable5.Lookup(-844608779), 819f, StringTable5.Lookup(-844608776)));
		dictionary.Add(StringTable5.Lookup(-844608535), new Glyph3(StringTable5.Lookup(-844608535), 1124f, StringTable5.Lookup(-844608516)));
		// Among the ids with 682 in this stretch, -844606369, -844606113 and -844607152 get 607 in
		// the small table, while -844605751, -844607377 and -844607472 get 675.
		dictionary.Add(StringTable5.Lookup(-844606369), new Glyph3(StringTable5.Lookup(-844606369), 682f, StringTable5.Lookup(-844606366)));
		dictionary.Add(StringTable5.Lookup(-844606113), new Glyph3(StringTable5.Lookup(-844606113), 682f, StringTable5.Lookup(-844606110)));
		dictionary.Add(StringTable5.Lookup(-844605751), new Glyph3(StringTable5.Lookup(-844605751), 682f, StringTable5.Lookup(-844605732)));
		// Ids -844605824 and -844605474 carry 1180 and 1100 here and 1168 and 918 in the small
		// table.
		dictionary.Add(StringTable5.Lookup(-844605824), new Glyph3(StringTable5.Lookup(-844605824), 1180f, StringTable5.Lookup(-844605805)));
		dictionary.Add(StringTable5.Lookup(-844605474), new Glyph3(StringTable5.Lookup(-844605474), 1100f, StringTable5.Lookup(-844605471)));
		dictionary.Add(StringTable5.Lookup(-844607377), new Glyph3(StringTable5.Lookup(-844607377), 682f, StringTable5.Lookup(-844607374)));
		dictionary.Add(StringTable5.Lookup(-844607472), new Glyph3(StringTable5.Lookup(-844607472), 682f, StringTable5.Lookup(-844607453)));
		dictionary.Add(StringTable5.Lookup(-844607152), new Glyph3(StringTable5.Lookup(-844607152), 682f, StringTable5.Lookup(-844607133)));
		// Id -844607180 has 748 here and 628 in the small table. The zero-valued id after it is 0
		// there as well.
		dictionary.Add(StringTable5.Lookup(-844607180), new Glyph3(StringTable5.Lookup(-844607180), 748f, StringTable5.Lookup(-844607033)));
		dictionary.Add(StringTable5.Lookup(-844606942), new Glyph3(StringTable5.Lookup(-844606942), 0f, StringTable5.Lookup(-844606923)));
		// Three ids carry 1708 here, and each carries 1520 in the small table.
		dictionary.Add(StringTable5.Lookup(-844606820), new Glyph3(StringTable5.Lookup(-844606820), 1708f, StringTable5.Lookup(-844606801)));
		dictionary.Add(StringTable5.Lookup(-844606474), new Glyph3(StringTable5.Lookup(-844606474), 1708f, StringTable5.Lookup(-844606471)));
		dictionary.Add(StringTable5.Lookup(-844604061), new Glyph3(StringTable5.Lookup(-844604061), 1708f, StringTable5.Lookup(-844604042)));
		// Id -844603584 has 1251 here and 899 in the small table.
		dictionary.Add(StringTable5.Lookup(-844603584), new Glyph3(StringTable5.Lookup(-844603584), 1251f, StringTable5.Lookup(-844603565)));
		// Six ids, from -844605440 to -844602328, carry 1366 here and 1464 each in the small
		// table. In the large table three of them take their third argument id from another key:
		// -844605440 from -844735328, -844604953 from -844735383, and -844602328 from -844882043.
		dictionary.Add(StringTable5.Lookup(-844605440), new Glyph3(StringTable5.Lookup(-844605440), 1366f, StringTable5.Lookup(-844605421)));
		dictionary.Add(StringTable5.Lookup(-844605272), new Glyph3(StringTable5.Lookup(-844605272), 1366f, StringTable5.Lookup(-844605253)));
		dictionary.Add(StringTable5.Lookup(-844604953), new Glyph3(StringTable5.Lookup(-844604953), 1366f, StringTable5.Lookup(-844604950)));
		dictionary.Add(StringTable5.Lookup(-844604881), new Glyph3(StringTable5.Lookup(-844604881), 1366f, StringTable5.Lookup(-844604878)));
		dictionary.Add(StringTable5.Lookup(-844604436), new Glyph3(StringTable5.Lookup(-844604436), 1366f, StringTable5.Lookup(-844604417)));
		dictionary.Add(StringTable5.Lookup(-844602328), new Glyph3(StringTable5.Lookup(-844602328), 1366f, StringTable5.Lookup(-844602309)));
		// Id -844601983 has 2048 here, equal to atyt, and 1802 in the small table. Ids -844586260,
		// -844584802, -844581688 and -844581207 also carry 2048 here and become 1802, 2027, 2027
		// and 1986 there.
		dictionary.Add(StringTable5.Lookup(-844601983), new Glyph3(StringTable5.Lookup(-844601983), 2048f, StringTable5.Lookup(-844601964)));
		dictionary.Add(StringTable5.Lookup(-844601844), new Glyph3(StringTable5.Lookup(-844601844), 1479f, StringTable5.Lookup(-844601825)));
		// Four ids carry 1366 here, and each becomes 1238 in the small table.
		dictionary.Add(StringTable5.Lookup(-844603273), new Glyph3(StringTable5.Lookup(-844603273), 1366f, StringTable5.Lookup(-844603270)));
		dictionary.Add(StringTable5.Lookup(-844603163), new Glyph3(StringTable5.Lookup(-844603163), 1366f, StringTable5.Lookup(-844603160)));
		dictionary.Add(StringTable5.Lookup(-844603046), new Glyph3(StringTable5.Lookup(-844603046), 1366f, StringTable5.Lookup(-844603027)));
		dictionary.Add(StringTable5.Lookup(-844602904), new Glyph3(StringTable5.Lookup(-844602904), 1366f, StringTable5.Lookup(-844602885)));
		// These four ids with 569 here get 675 in the small table. The four ids with 569 a little
		// further on, -844589504 to -844589225, get 563 there.
		dictionary.Add(StringTable5.Lookup(-844602758), new Glyph3(StringTable5.Lookup(-844602758), 569f, StringTable5.Lookup(-844602867)));
		dictionary.Add(StringTable5.Lookup(-844602688), new Glyph3(StringTable5.Lookup(-844602688), 569f, StringTable5.Lookup(-844602669)));
		dictionary.Add(StringTable5.Lookup(-844602724), new Glyph3(StringTable5.Lookup(-844602724), 569f, StringTable5.Lookup(-844602705)));
		dictionary.Add(StringTable5.Lookup(-844602623), new Glyph3(StringTable5.Lookup(-844602623), 569f, StringTable5.Lookup(-844602604)));
		// Ids -844602388 and -844600166 carry 1479 here and 1464 in the small table.
		dictionary.Add(StringTable5.Lookup(-844602388), new Glyph3(StringTable5.Lookup(-844602388), 1479f, StringTable5.Lookup(-844602369)));
		dictionary.Add(StringTable5.Lookup(-844600166), new Glyph3(StringTable5.Lookup(-844600166), 1479f, StringTable5.Lookup(-844600147)));
		// Five ids carry 1593 here and 1464 in the small table. In the large table, -844599892 and
		// -844600765 take their third argument ids from -844883867 and -844883963.
		dictionary.Add(StringTable5.Lookup(-844599892), new Glyph3(StringTable5.Lookup(-844599892), 1593f, StringTable5.Lookup(-844599873)));
		dictionary.Add(StringTable5.Lookup(-844599428), new Glyph3(StringTable5.Lookup(-844599428), 1593f, StringTable5.Lookup(-844599537)));
		dictionary.Add(StringTable5.Lookup(-844601133), new Glyph3(StringTable5.Lookup(-844601133), 1593f, StringTable5.Lookup(-844601114)));
		dictionary.Add(StringTable5.Lookup(-844600765), new Glyph3(StringTable5.Lookup(-844600765), 1593f, StringTable5.Lookup(-844600746)));
		dictionary.Add(StringTable5.Lookup(-844600407), new Glyph3(StringTable5.Lookup(-844600407), 1593f, StringTable5.Lookup(-844600388)));
		// Id -844597987 has 1196 here and 1143 in the small table. It is the only id in this run
		// of 1479 and 1593 entries whose small value is not 1464.
		dictionary.Add(StringTable5.Lookup(-844597987), new Glyph3(StringTable5.Lookup(-844597987), 1196f, StringTable5.Lookup(-844597984)));
		dictionary.Add(StringTable5.Lookup(-844597859), new Glyph3(StringTable5.Lookup(-844597859), 1593f, StringTable5.Lookup(-844597856)));
		dictionary.Add(StringTable5.Lookup(-844597286), new Glyph3(StringTable5.Lookup(-844597286), 1479f, StringTable5.Lookup(-844597267)));
		dictionary.Add(StringTable5.Lookup(-844599236), new Glyph3(StringTable5.Lookup(-844599236), 1479f, StringTable5.Lookup(-844599089)));
		dictionary.Add(StringTable5.Lookup(-844599003), new Glyph3(StringTable5.Lookup(-844599003), 1479f, StringTable5.Lookup(-844599000)));
		dictionary.Add(StringTable5.Lookup(-844598745), new Glyph3(StringTable5.Lookup(-844598745), 1479f, StringTable5.Lookup(-844598742)));
		// Ids -844598499 and -844598357 share 1366 here but become 1464 and 1127 in the small
		// table.
		dictionary.Add(StringTable5.Lookup(-844598499), new Glyph3(StringTable5.Lookup(-844598499), 1366f, StringTable5.Lookup(-844598496)));
		dictionary.Add(StringTable5.Lookup(-844598357), new Glyph3(StringTable5.Lookup(-844598357), 1366f, StringTable5.Lookup(-844598338)));
		// Id -844596082 has 1251 here but 0 in the small table.
		dictionary.Add(StringTable5.Lookup(-844596082), new Glyph3(StringTable5.Lookup(-844596082), 1251f, StringTable5.Lookup(-844596079)));
		// Six ids carry 0 here, from -844595492 to -844594692, and 899 each in the small table.
		dictionary.Add(StringTable5.Lookup(-844595492), new Glyph3(StringTable5.Lookup(-844595492), 0f, StringTable5.Lookup(-844595473)));
		dictionary.Add(StringTable5.Lookup(-844597009), new Glyph3(StringTable5.Lookup(-844597009), 0f, StringTable5.Lookup(-844597006)));
		dictionary.Add(StringTable5.Lookup(-844596487), new Glyph3(StringTable5.Lookup(-844596487), 0f, StringTable5.Lookup(-844596596)));
		dictionary.Add(StringTable5.Lookup(-844594004), new Glyph3(StringTable5.Lookup(-844594004), 0f, StringTable5.Lookup(-844593985)));
		dictionary.Add(StringTable5.Lookup(-844593195), new Glyph3(StringTable5.Lookup(-844593195), 0f, StringTable5.Lookup(-844593192)));
		dictionary.Add(StringTable5.Lookup(-844594692), new Glyph3(StringTable5.Lookup(-844594692), 0f, StringTable5.Lookup(-844594801)));
		// Id -844592079 has 1821 here and 1352 in the small table.
		dictionary.Add(StringTable5.Lookup(-844592079), new Glyph3(StringTable5.Lookup(-844592079), 1821f, StringTable5.Lookup(-844591932)));
		// Id -844591252 has 1024 here and 899 in the small table. The four zero-valued ids after
		// it, -844592983 to -844589839, also become 899 there.
		dictionary.Add(StringTable5.Lookup(-844591252), new Glyph3(StringTable5.Lookup(-844591252), 1024f, StringTable5.Lookup(-844591233)));
		dictionary.Add(StringTable5.Lookup(-844592983), new Glyph3(StringTable5.Lookup(-844592983), 0f, StringTable5.Lookup(-844592964)));
		dictionary.Add(StringTable5.Lookup(-844592540), new Glyph3(StringTable5.Lookup(-844592540), 0f, StringTable5.Lookup(-844592521)));
		dictionary.Add(StringTable5.Lookup(-844592346), new Glyph3(StringTable5.Lookup(-844592346), 0f, StringTable5.Lookup(-844592343)));
		dictionary.Add(StringTable5.Lookup(-844589839), new Glyph3(StringTable5.Lookup(-844589839), 0f, StringTable5.Lookup(-844589948)));
		// Four ids carry 569 here and 563 each in the small table.
		dictionary.Add(StringTable5.Lookup(-844589504), new Glyph3(StringTable5.Lookup(-844589504), 569f, StringTable5.Lookup(-844589485)));
		dictionary.Add(StringTable5.Lookup(-844589546), new Glyph3(StringTable5.Lookup(-844589546), 569f, StringTable5.Lookup(-844589543)));
		dictionary.Add(StringTable5.Lookup(-844589342), new Glyph3(StringTable5.Lookup(-844589342), 569f, StringTable5.Lookup(-844589323)));
		dictionary.Add(StringTable5.Lookup(-844589225), new Glyph3(StringTable5.Lookup(-844589225), 569f, StringTable5.Lookup(-844589222)));
		// Seven ids carry 0 here, from -844589262 to -844587087, and stay 0 in the small table.
		dictionary.Add(StringTable5.Lookup(-844589262), new Glyph3(StringTable5.Lookup(-844589262), 0f, StringTable5.Lookup(-844589115)));
		dictionary.Add(StringTable5.Lookup(-844590918), new Glyph3(StringTable5.Lookup(-844590918), 0f, StringTable5.Lookup(-844590771)));
		dictionary.Add(StringTable5.Lookup(-844590532), new Glyph3(StringTable5.Lookup(-844590532), 0f, StringTable5.Lookup(-844590385)));
		dictionary.Add(StringTable5.Lookup(-844590098), new Glyph3(StringTable5.Lookup(-844590098), 0f, StringTable5.Lookup(-844590095)));
		dictionary.Add(StringTable5.Lookup(-844587865), new Glyph3(StringTable5.Lookup(-844587865), 0f, StringTable5.Lookup(-844587862)));
		dictionary.Add(StringTable5.Lookup(-844587415), new Glyph3(StringTable5.Lookup(-844587415), 0f, StringTable5.Lookup(-844587396)));
		dictionary.Add(StringTable5.Lookup(-844587087), new Glyph3(StringTable5.Lookup(-844587087), 0f, StringTable5.Lookup(-844588988)));
		// Id -844588793 has 1124 here and 1112 in the small table. Id -844588573 after it goes
		// from 1251 to 0.
		dictionary.Add(StringTable5.Lookup(-844588793), new Glyph3(StringTable5.Lookup(-844588793), 1124f, StringTable5.Lookup(-844588790)));
		dictionary.Add(StringTable5.Lookup(-844588573), new Glyph3(StringTable5.Lookup(-844588573), 1251f, StringTable5.Lookup(-844588554)));
		// Ids -844588178, -844585904, -844585655 and -844585382 carry 0 here and in the small
		// table.
		dictionary.Add(StringTable5.Lookup(-844588178), new Glyph3(StringTable5.Lookup(-844588178), 0f, StringTable5.Lookup(-844588175)));
		dictionary.Add(StringTable5.Lookup(-844585904), new Glyph3(StringTable5.Lookup(-844585904), 0f, StringTable5.Lookup(-844585885)));
		dictionary.Add(StringTable5.Lookup(-844585655), new Glyph3(StringTable5.Lookup(-844585655), 0f, StringTable5.Lookup(-844585636)));
		dictionary.Add(StringTable5.Lookup(-844585382), new Glyph3(StringTable5.Lookup(-844585382), 0f, StringTable5.Lookup(-844585363)));
		// Ids -844585120 and -844586716 carry 1024 here but 0 in the small table. Id -844586900
		// between them is 0 in both.
		dictionary.Add(StringTable5.Lookup(-844585120), new Glyph3(StringTable5.Lookup(-844585120), 1024f, StringTable5.Lookup(-844585101)));
		dictionary.Add(StringTable5.Lookup(-844586900), new Glyph3(StringTable5.Lookup(-844586900), 0f, StringTable5.Lookup(-844586881)));
		dictionary.Add(StringTable5.Lookup(-844586716), new Glyph3(StringTable5.Lookup(-844586716), 1024f, StringTable5.Lookup(-844586697)));
		// Id -844586436 has 569 here and 563 in the small table. The large table has no entry for
		// it.
		dictionary.Add(StringTable5.Lookup(-844586436), new Glyph3(StringTable5.Lookup(-844586436), 569f, StringTable5.Lookup(-844586290)));
		// Id -844586260 has 2048 here and 1802 in the small table. Id -844586069 after it goes
		// from 1933 to 1464, and -844583346 from 1366 to 1464.
		dictionary.Add(StringTable5.Lookup(-844586260), new Glyph3(StringTable5.Lookup(-844586260), 2048f, StringTable5.Lookup(-844586242)));
		dictionary.Add(StringTable5.Lookup(-844586069), new Glyph3(StringTable5.Lookup(-844586069), 1933f, StringTable5.Lookup(-844586051)));
		dictionary.Add(StringTable5.Lookup(-844583346), new Glyph3(StringTable5.Lookup(-844583346), 1366f, StringTable5.Lookup(-844583344)));
		// Three ids carry 682 here and 675 in the small table. The large table keeps -844583192
		// and -844583015 but has no entry for -844583240.
		dictionary.Add(StringTable5.Lookup(-844583192), new Glyph3(StringTable5.Lookup(-844583192), 682f, StringTable5.Lookup(-844583174)));
		dictionary.Add(StringTable5.Lookup(-844583240), new Glyph3(StringTable5.Lookup(-844583240), 682f, StringTable5.Lookup(-844583094)));
		dictionary.Add(StringTable5.Lookup(-844583015), new Glyph3(StringTable5.Lookup(-844583015), 682f, StringTable5.Lookup(-844582997)));
		// Id -844584736 carries 0 here and in both other tables.
		dictionary.Add(StringTable5.Lookup(-844584736), new Glyph3(StringTable5.Lookup(-844584736), 0f, StringTable5.Lookup(-844584719)));
		// Id -844584802 has 2048 here and 2027 in the small table.
		dictionary.Add(StringTable5.Lookup(-844584802), new Glyph3(StringTable5.Lookup(-844584802), 2048f, StringTable5.Lookup(-844584785)));
		// Three ids carry 455 here and 675 each in the small table.
		dictionary.Add(StringTable5.Lookup(-844584627), new Glyph3(StringTable5.Lookup(-844584627), 455f, StringTable5.Lookup(-844584610)));
		dictionary.Add(StringTable5.Lookup(-844584643), new Glyph3(StringTable5.Lookup(-844584643), 455f, StringTable5.Lookup(-844584498)));
		dictionary.Add(StringTable5.Lookup(-844584529), new Glyph3(StringTable5.Lookup(-844584529), 455f, StringTable5.Lookup(-844584528)));
		// Three ids carry 682 here and 899 each in the small table.
		dictionary.Add(StringTable5.Lookup(-844584431), new Glyph3(StringTable5.Lookup(-844584431), 682f, StringTable5.Lookup(-844584414)));
		dictionary.Add(StringTable5.Lookup(-844584278), new Glyph3(StringTable5.Lookup(-844584278), 682f, StringTable5.Lookup(-844584261)));
		dictionary.Add(StringTable5.Lookup(-844584131), new Glyph3(StringTable5.Lookup(-844584131), 682f, StringTable5.Lookup(-844583986)));
		// Id -844581822 has 717 here and 709 in the small table. Id -844581688 after it goes from
		// 2048 to 2027.
		dictionary.Add(StringTable5.Lookup(-844581822), new Glyph3(StringTable5.Lookup(-844581822), 717f, StringTable5.Lookup(-844581805)));
		dictionary.Add(StringTable5.Lookup(-844581688), new Glyph3(StringTable5.Lookup(-844581688), 2048f, StringTable5.Lookup(-844581671)));
		// Ids -844581706 and -844581516 carry 682 here and 675 in the small table.
		dictionary.Add(StringTable5.Lookup(-844581706), new Glyph3(StringTable5.Lookup(-844581706), 682f, StringTable5.Lookup(-844581561)));
		dictionary.Add(StringTable5.Lookup(-844581516), new Glyph3(StringTable5.Lookup(-844581516), 682f, StringTable5.Lookup(-844581627)));
		// Id -844581574 carries 0 here and in the small table. The large table has no entry for
		// it.
		dictionary.Add(StringTable5.Lookup(-844581574), new Glyph3(StringTable5.Lookup(-844581574), 0f, StringTable5.Lookup(-844581429)));
		// Id -844581207 has 2048 here and 1986 in the small table.
		dictionary.Add(StringTable5.Lookup(-844581207), new Glyph3(StringTable5.Lookup(-844581207), 2048f, StringTable5.Lookup(-844581190)));
		// Id -844580914 has 1060 here, 905 in the small table and 875 in the large one. It is the
		// first of the five ids that are nonzero in the large table, and the only one of them
		// whose large value is not a whole multiple of 1241.
		dictionary.Add(StringTable5.Lookup(-844580914), new Glyph3(StringTable5.Lookup(-844580914), 1060f, StringTable5.Lookup(-844580897)));
		// The last four entries carry 1024, 1024, 1593 and 1593 here and 1127, 1127, 1913 and 1913
		// in the small table. The large table gives them 2482, 2482, 3723 and 3723. Neither 1024
		// nor 1593 is a whole multiple of the 1139 used for atys here.
		dictionary.Add(StringTable5.Lookup(-844580870), new Glyph3(StringTable5.Lookup(-844580870), 1024f, StringTable5.Lookup(-844580981)));
		dictionary.Add(StringTable5.Lookup(-844582698), new Glyph3(StringTable5.Lookup(-844582698), 1024f, StringTable5.Lookup(-844582681)));
		dictionary.Add(StringTable5.Lookup(-844582642), new Glyph3(StringTable5.Lookup(-844582642), 1593f, StringTable5.Lookup(-844582625)));
		dictionary.Add(StringTable5.Lookup(-844582345), new Glyph3(StringTable5.Lookup(-844582345), 1593f, StringTable5.Lookup(-844582344)));
		// The caller receives the only reference to this dictionary. A later call to any builder
		// reassigns the four members but leaves this table untouched, so the table and the members
		// can fall out of step.
		return dictionary;
	}

	/// <summary>
	/// Builds 218 entries after setting atys to 1012. Its keys follow the medium table's order with
	/// three differences. It has no entry for id -844756260. It places ids -844751025 and
	/// -844751169 under the keys -844579512 and -844579426 while still passing them as first
	/// arguments. Like the other builders, it throws from Dictionary.Add on a null or repeated key
	/// after the four members have been written.
	/// </summary>
	public Dictionary<string, Glyph3> BuildSmallGlyphMap()
	{
		// 1012 here against 1139 in the medium builder; the other three members get the same
		// values as there.
		atys = 1012f;
		atyt = 2048f;
		atyu = 1638f;
		atyv = -410f;
		// A new dictionary on every call; nothing from an earlier result is reused or cleared.
		Dictionary<string, Glyph3> dictionary = new Dictionary<string, Glyph3>();
		// These two entries are the only ones here with string.Empty as the third argument; every
		// later entry passes a looked-up string.
		dictionary.Add(StringTable5.Lookup(-844369079), new Glyph3(StringTable5.Lookup(-844369079), 506f, string.Empty));
		dictionary.Add(StringTable5.Lookup(-844369060), new Glyph3(StringTable5.Lookup(-844369060), 506f, string.Empty));
		// 675 here against 569 in the medium table, with third argument id -844582101.
		dictionary.Add(StringTable5.Lookup(-844955805), new Glyph3(StringTable5.Lookup(-844955805), 675f, StringTable5.Lookup(-844582101)));
		// Passes -844369110 as both key and first argument, whereas the medium table takes the
		// first argument from -844369091. The value is 827 here and 727 there.
		dictionary.Add(StringTable5.Lookup(-844369110), new Glyph3(StringTable5.Lookup(-844369110), 827f, StringTable5.Lookup(-844579721)));
		// The key id -844579512 differs from the first argument id -844751025, which the medium
		// and large tables use as the key itself. A caller holding the string for -844751025 finds
		// this glyph only if StringTable5.Lookup gives the same string for -844579512. The next
		// entry follows the same pattern with -844579426 and -844751169.
		dictionary.Add(StringTable5.Lookup(-844579512), new Glyph3(StringTable5.Lookup(-844751025), 0f, StringTable5.Lookup(-844579489)));
		dictionary.Add(StringTable5.Lookup(-844579426), new Glyph3(StringTable5.Lookup(-844751169), 0f, StringTable5.Lookup(-844579419)));
		// 1688 for id -844751658, below the medium table's 1821.
		dictionary.Add(StringTable5.Lookup(-844751658), new Glyph3(StringTable5.Lookup(-844751658), 1688f, StringTable5.Lookup(-844578870)));
		// 1577 here is higher than the medium table's 1366 for id -844367779.
		dictionary.Add(StringTable5.Lookup(-844367779), new Glyph3(StringTable5.Lookup(-844367779), 1577f, StringTable5.Lookup(-844580462)));
		dictionary.Add(StringTable5.Lookup(-844757569), new Glyph3(StringTable5.Lookup(-844757569), 365f, StringTable5.Lookup(-844577750)));
		dictionary.Add(StringTable5.Lookup(-844758401), new Glyph3(StringTable5.Lookup(-844758401), 675f, StringTable5.Lookup(-844577634)));
		dictionary.Add(StringTable5.Lookup(-844758521), new Glyph3(StringTable5.Lookup(-844758521), 675f, StringTable5.Lookup(-844577316)));
		// 0 here for id -844755688, where the medium table has 797.
		dictionary.Add(StringTable5.Lookup(-844755688), new Glyph3(StringTable5.Lookup(-844755688), 0f, StringTable5.Lookup(-844577261)));
		dictionary.Add(StringTable5.Lookup(-844715376), new Glyph3(StringTable5.Lookup(-844715376), 1143f, StringTable5.Lookup(-844578672)));
		dictionary.Add(StringTable5.Lookup(-844753871), new Glyph3(StringTable5.Lookup(-844753871), 506f, StringTable5.Lookup(-844578465)));
		// Third argument id -844578415 appears again on the entry keyed by -844609487, matching
		// the pairing of these two keys in the other tables.
		dictionary.Add(StringTable5.Lookup(-844748075), new Glyph3(StringTable5.Lookup(-844748075), 675f, StringTable5.Lookup(-844578415)));
		dictionary.Add(StringTable5.Lookup(-844757322), new Glyph3(StringTable5.Lookup(-844757322), 506f, StringTable5.Lookup(-844578384)));
		// 563 for id -844751364, while its neighbours -844753871 and -844757322 take 506, although
		// all three have 569 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844751364), new Glyph3(StringTable5.Lookup(-844751364), 563f, StringTable5.Lookup(-844578269)));
		// The ten ids from -844755877 to -844198670 are 0 here, as in both other tables.
		dictionary.Add(StringTable5.Lookup(-844755877), new Glyph3(StringTable5.Lookup(-844755877), 0f, StringTable5.Lookup(-844578102)));
		dictionary.Add(StringTable5.Lookup(-844736497), new Glyph3(StringTable5.Lookup(-844736497), 0f, StringTable5.Lookup(-844577897)));
		dictionary.Add(StringTable5.Lookup(-844753496), new Glyph3(StringTable5.Lookup(-844753496), 0f, StringTable5.Lookup(-844575682)));
		dictionary.Add(StringTable5.Lookup(-844731475), new Glyph3(StringTable5.Lookup(-844731475), 0f, StringTable5.Lookup(-844575428)));
		dictionary.Add(StringTable5.Lookup(-844700427), new Glyph3(StringTable5.Lookup(-844700427), 0f, StringTable5.Lookup(-844574893)));
		dictionary.Add(StringTable5.Lookup(-844186299), new Glyph3(StringTable5.Lookup(-844186299), 0f, StringTable5.Lookup(-844574931)));
		dictionary.Add(StringTable5.Lookup(-844700035), new Glyph3(StringTable5.Lookup(-844700035), 0f, StringTable5.Lookup(-844576566)));
		dictionary.Add(StringTable5.Lookup(-844336479), new Glyph3(StringTable5.Lookup(-844336479), 0f, StringTable5.Lookup(-844576174)));
		dictionary.Add(StringTable5.Lookup(-844673343), new Glyph3(StringTable5.Lookup(-844673343), 0f, StringTable5.Lookup(-844576206)));
		dictionary.Add(StringTable5.Lookup(-844198670), new Glyph3(StringTable5.Lookup(-844198670), 0f, StringTable5.Lookup(-844573669)));
		dictionary.Add(StringTable5.Lookup(-844756051), new Glyph3(StringTable5.Lookup(-844756051), 563f, StringTable5.Lookup(-844573297)));
		// Keys -844749501 and -844625546 share third argument id -844572991 and the value 563.
		dictionary.Add(StringTable5.Lookup(-844749501), new Glyph3(StringTable5.Lookup(-844749501), 563f, StringTable5.Lookup(-844572991)));
		dictionary.Add(StringTable5.Lookup(-844625546), new Glyph3(StringTable5.Lookup(-844625546), 563f, StringTable5.Lookup(-844572991)));
		dictionary.Add(StringTable5.Lookup(-844625544), new Glyph3(StringTable5.Lookup(-844625544), 1143f, StringTable5.Lookup(-844572689)));
		dictionary.Add(StringTable5.Lookup(-844677469), new Glyph3(StringTable5.Lookup(-844677469), 1143f, StringTable5.Lookup(-844572775)));
		dictionary.Add(StringTable5.Lookup(-844625531), new Glyph3(StringTable5.Lookup(-844625531), 1143f, StringTable5.Lookup(-844574626)));
		// 899 here for id -844750919, which is 0 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844750919), new Glyph3(StringTable5.Lookup(-844750919), 899f, StringTable5.Lookup(-844574710)));
		// 1867 here against 2079 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844754329), new Glyph3(StringTable5.Lookup(-844754329), 1867f, StringTable5.Lookup(-844574302)));
		// 1464 and 1352 for two ids that both carry 1366 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844735328), new Glyph3(StringTable5.Lookup(-844735328), 1464f, StringTable5.Lookup(-844571323)));
		dictionary.Add(StringTable5.Lookup(-844735383), new Glyph3(StringTable5.Lookup(-844735383), 1352f, StringTable5.Lookup(-844571219)));
		// 1352 and 1464 for ids -844881923 and -844728932, which share 1479 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844881923), new Glyph3(StringTable5.Lookup(-844881923), 1352f, StringTable5.Lookup(-844570630)));
		dictionary.Add(StringTable5.Lookup(-844728932), new Glyph3(StringTable5.Lookup(-844728932), 1464f, StringTable5.Lookup(-844572487)));
		dictionary.Add(StringTable5.Lookup(-844882043), new Glyph3(StringTable5.Lookup(-844882043), 1238f, StringTable5.Lookup(-844572076)));
		dictionary.Add(StringTable5.Lookup(-844882035), new Glyph3(StringTable5.Lookup(-844882035), 1127f, StringTable5.Lookup(-844571855)));
		dictionary.Add(StringTable5.Lookup(-844882027), new Glyph3(StringTable5.Lookup(-844882027), 1464f, StringTable5.Lookup(-844569382)));
		dictionary.Add(StringTable5.Lookup(-844882019), new Glyph3(StringTable5.Lookup(-844882019), 1464f, StringTable5.Lookup(-844569084)));
		dictionary.Add(StringTable5.Lookup(-844737606), new Glyph3(StringTable5.Lookup(-844737606), 675f, StringTable5.Lookup(-844568615)));
		// 789 here against 1024 in the medium table for id -844882011.
		dictionary.Add(StringTable5.Lookup(-844882011), new Glyph3(StringTable5.Lookup(-844882011), 789f, StringTable5.Lookup(-844570591)));
		dictionary.Add(StringTable5.Lookup(-844882003), new Glyph3(StringTable5.Lookup(-844882003), 1464f, StringTable5.Lookup(-844570313)));
		// 1238 here for id -844881995, which is 0 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844881995), new Glyph3(StringTable5.Lookup(-844881995), 1238f, StringTable5.Lookup(-844569752)));
		// 1802 here, higher than the medium table's 1706 for id -844881987.
		dictionary.Add(StringTable5.Lookup(-844881987), new Glyph3(StringTable5.Lookup(-844881987), 1802f, StringTable5.Lookup(-844567462)));
		dictionary.Add(StringTable5.Lookup(-844883899), new Glyph3(StringTable5.Lookup(-844883899), 1464f, StringTable5.Lookup(-844567278)));
		dictionary.Add(StringTable5.Lookup(-844883891), new Glyph3(StringTable5.Lookup(-844883891), 1464f, StringTable5.Lookup(-844567024)));
		// 1127 for id -844735391, against 1366 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844735391), new Glyph3(StringTable5.Lookup(-844735391), 1127f, StringTable5.Lookup(-844566737)));
		dictionary.Add(StringTable5.Lookup(-844883883), new Glyph3(StringTable5.Lookup(-844883883), 1464f, StringTable5.Lookup(-844568343)));
		dictionary.Add(StringTable5.Lookup(-844714477), new Glyph3(StringTable5.Lookup(-844714477), 1352f, StringTable5.Lookup(-844567974)));
		dictionary.Add(StringTable5.Lookup(-844883875), new Glyph3(StringTable5.Lookup(-844883875), 1127f, StringTable5.Lookup(-844567563)));
		dictionary.Add(StringTable5.Lookup(-844883867), new Glyph3(StringTable5.Lookup(-844883867), 1238f, StringTable5.Lookup(-844565019)));
		dictionary.Add(StringTable5.Lookup(-844883859), new Glyph3(StringTable5.Lookup(-844883859), 1464f, StringTable5.Lookup(-844564794)));
		dictionary.Add(StringTable5.Lookup(-844883851), new Glyph3(StringTable5.Lookup(-844883851), 1464f, StringTable5.Lookup(-844564582)));
		// 1913 here against 1933 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844883843), new Glyph3(StringTable5.Lookup(-844883843), 1913f, StringTable5.Lookup(-844566382)));
		dictionary.Add(StringTable5.Lookup(-844883963), new Glyph3(StringTable5.Lookup(-844883963), 1464f, StringTable5.Lookup(-844565966)));
		dictionary.Add(StringTable5.Lookup(-844883955), new Glyph3(StringTable5.Lookup(-844883955), 1464f, StringTable5.Lookup(-844563426)));
		dictionary.Add(StringTable5.Lookup(-844883947), new Glyph3(StringTable5.Lookup(-844883947), 1238f, StringTable5.Lookup(-844562974)));
		dictionary.Add(StringTable5.Lookup(-844752421), new Glyph3(StringTable5.Lookup(-844752421), 675f, StringTable5.Lookup(-844562825)));
		dictionary.Add(StringTable5.Lookup(-844751177), new Glyph3(StringTable5.Lookup(-844751177), 563f, StringTable5.Lookup(-844562911)));
		dictionary.Add(StringTable5.Lookup(-844753667), new Glyph3(StringTable5.Lookup(-844753667), 675f, StringTable5.Lookup(-844562751)));
		// 951 here against 961 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844751009), new Glyph3(StringTable5.Lookup(-844751009), 951f, StringTable5.Lookup(-844562690)));
		dictionary.Add(StringTable5.Lookup(-844751033), new Glyph3(StringTable5.Lookup(-844751033), 0f, StringTable5.Lookup(-844562768)));
		dictionary.Add(StringTable5.Lookup(-844751001), new Glyph3(StringTable5.Lookup(-844751001), 675f, StringTable5.Lookup(-844562595)));
		// Ids -844883722 and -844883834 get 899 here but 0 in the medium table, while -844883714
		// between them is 0 in both.
		dictionary.Add(StringTable5.Lookup(-844883722), new Glyph3(StringTable5.Lookup(-844883722), 899f, StringTable5.Lookup(-844562565)));
		dictionary.Add(StringTable5.Lookup(-844752831), new Glyph3(StringTable5.Lookup(-844752831), 0f, StringTable5.Lookup(-844564097)));
		// 899 here for id -844715193, against 1024 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844715193), new Glyph3(StringTable5.Lookup(-844715193), 899f, StringTable5.Lookup(-844563916)));
		dictionary.Add(StringTable5.Lookup(-844883714), new Glyph3(StringTable5.Lookup(-844883714), 0f, StringTable5.Lookup(-844563492)));
		dictionary.Add(StringTable5.Lookup(-844883834), new Glyph3(StringTable5.Lookup(-844883834), 899f, StringTable5.Lookup(-844561062)));
		dictionary.Add(StringTable5.Lookup(-844883826), new Glyph3(StringTable5.Lookup(-844883826), 675f, StringTable5.Lookup(-844560891)));
		dictionary.Add(StringTable5.Lookup(-844755262), new Glyph3(StringTable5.Lookup(-844755262), 0f, StringTable5.Lookup(-844560590)));
		dictionary.Add(StringTable5.Lookup(-844726521), new Glyph3(StringTable5.Lookup(-844726521), 0f, StringTable5.Lookup(-844561920)));
		dictionary.Add(StringTable5.Lookup(-844723101), new Glyph3(StringTable5.Lookup(-844723101), 563f, StringTable5.Lookup(-844561525)));
		dictionary.Add(StringTable5.Lookup(-844883818), new Glyph3(StringTable5.Lookup(-844883818), 563f, StringTable5.Lookup(-844559202)));
		// 0 here for id -844751692, which carries 1024 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844751692), new Glyph3(StringTable5.Lookup(-844751692), 0f, StringTable5.Lookup(-844558749)));
		dictionary.Add(StringTable5.Lookup(-844715329), new Glyph3(StringTable5.Lookup(-844715329), 563f, StringTable5.Lookup(-844558364)));
		// 1577 here against 1706 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844752823), new Glyph3(StringTable5.Lookup(-844752823), 1577f, StringTable5.Lookup(-844560378)));
		dictionary.Add(StringTable5.Lookup(-844752808), new Glyph3(StringTable5.Lookup(-844752808), 0f, StringTable5.Lookup(-844559636)));
		dictionary.Add(StringTable5.Lookup(-844728643), new Glyph3(StringTable5.Lookup(-844728643), 0f, StringTable5.Lookup(-844557239)));
		dictionary.Add(StringTable5.Lookup(-844730138), new Glyph3(StringTable5.Lookup(-844730138), 0f, StringTable5.Lookup(-844556960)));
		dictionary.Add(StringTable5.Lookup(-844883810), new Glyph3(StringTable5.Lookup(-844883810), 0f, StringTable5.Lookup(-844556647)));
		dictionary.Add(StringTable5.Lookup(-844728657), new Glyph3(StringTable5.Lookup(-844728657), 675f, StringTable5.Lookup(-844558212)));
		// 789 here for id -844883802, against 1024 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844883802), new Glyph3(StringTable5.Lookup(-844883802), 789f, StringTable5.Lookup(-844558043)));
		dictionary.Add(StringTable5.Lookup(-844727583), new Glyph3(StringTable5.Lookup(-844727583), 563f, StringTable5.Lookup(-844557653)));
		dictionary.Add(StringTable5.Lookup(-844723039), new Glyph3(StringTable5.Lookup(-844723039), 0f, StringTable5.Lookup(-844557327)));
		// Ids -844728473, -844726322 and -844726311 are 0 here but 1024 in the medium table. Id
		// -844726934 among them keeps 1464.
		dictionary.Add(StringTable5.Lookup(-844728473), new Glyph3(StringTable5.Lookup(-844728473), 0f, StringTable5.Lookup(-844555109)));
		dictionary.Add(StringTable5.Lookup(-844726934), new Glyph3(StringTable5.Lookup(-844726934), 1464f, StringTable5.Lookup(-844554869)));
		dictionary.Add(StringTable5.Lookup(-844726322), new Glyph3(StringTable5.Lookup(-844726322), 0f, StringTable5.Lookup(-844554412)));
		dictionary.Add(StringTable5.Lookup(-844726311), new Glyph3(StringTable5.Lookup(-844726311), 0f, StringTable5.Lookup(-844556072)));
		// 899 here for id -844883794, against 1024 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844883794), new Glyph3(StringTable5.Lookup(-844883794), 899f, StringTable5.Lookup(-844555692)));
		// 973 for both -844751017 and -844751289, with 405 for -844871914 between them.
		dictionary.Add(StringTable5.Lookup(-844751017), new Glyph3(StringTable5.Lookup(-844751017), 973f, StringTable5.Lookup(-844555534)));
		dictionary.Add(StringTable5.Lookup(-844871914), new Glyph3(StringTable5.Lookup(-844871914), 405f, StringTable5.Lookup(-844553142)));
		dictionary.Add(StringTable5.Lookup(-844751289), new Glyph3(StringTable5.Lookup(-844751289), 973f, StringTable5.Lookup(-844553097)));
		// 1096 here for id -845065423, against 1196 in the medium table.
		dictionary.Add(StringTable5.Lookup(-845065423), new Glyph3(StringTable5.Lookup(-845065423), 1096f, StringTable5.Lookup(-844552753)));
		dictionary.Add(StringTable5.Lookup(-844612825), new Glyph3(StringTable5.Lookup(-844612825), 675f, StringTable5.Lookup(-844552667)));
		dictionary.Add(StringTable5.Lookup(-844612610), new Glyph3(StringTable5.Lookup(-844612610), 0f, StringTable5.Lookup(-844552342)));
		dictionary.Add(StringTable5.Lookup(-844610281), new Glyph3(StringTable5.Lookup(-844610281), 0f, StringTable5.Lookup(-844554070)));
		dictionary.Add(StringTable5.Lookup(-844609675), new Glyph3(StringTable5.Lookup(-844609675), 0f, StringTable5.Lookup(-844553423)));
		dictionary.Add(StringTable5.Lookup(-844611546), new Glyph3(StringTable5.Lookup(-844611546), 0f, StringTable5.Lookup(-844550843)));
		dictionary.Add(StringTable5.Lookup(-844611251), new Glyph3(StringTable5.Lookup(-844611251), 405f, StringTable5.Lookup(-844550451)));
		dictionary.Add(StringTable5.Lookup(-844611309), new Glyph3(StringTable5.Lookup(-844611309), 0f, StringTable5.Lookup(-844550524)));
		dictionary.Add(StringTable5.Lookup(-844610637), new Glyph3(StringTable5.Lookup(-844610637), 675f, StringTable5.Lookup(-844551727)));
		// Ids -844608392 and -844609340 both carry 1540 here. Id -844607886 between them has 559.
		dictionary.Add(StringTable5.Lookup(-844608392), new Glyph3(StringTable5.Lookup(-844608392), 1540f, StringTable5.Lookup(-844551655)));
		dictionary.Add(StringTable5.Lookup(-844607886), new Glyph3(StringTable5.Lookup(-844607886), 559f, StringTable5.Lookup(-844549070)));
		dictionary.Add(StringTable5.Lookup(-844607593), new Glyph3(StringTable5.Lookup(-844607593), 0f, StringTable5.Lookup(-844548603)));
		dictionary.Add(StringTable5.Lookup(-844609415), new Glyph3(StringTable5.Lookup(-844609415), 1143f, StringTable5.Lookup(-844548391)));
		// Shares third argument id -844578415 with the entry keyed by -844748075, and the value
		// 675 as well.
		dictionary.Add(StringTable5.Lookup(-844609487), new Glyph3(StringTable5.Lookup(-844609487), 675f, StringTable5.Lookup(-844578415)));
		dictionary.Add(StringTable5.Lookup(-844609340), new Glyph3(StringTable5.Lookup(-844609340), 1540f, StringTable5.Lookup(-844548480)));
		// 0 here for id -844608825, which carries 1131 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844608825), new Glyph3(StringTable5.Lookup(-844608825), 0f, StringTable5.Lookup(-844549877)));
		dictionary.Add(StringTable5.Lookup(-844608779), new Glyph3(StringTable5.Lookup(-844608779), 810f, StringTable5.Lookup(-844549848)));
		dictionary.Add(StringTable5.Lookup(-844608535), new Glyph3(StringTable5.Lookup(-844608535), 1112f, StringTable5.Lookup(-844549624)));
		// 607 for ids -844606369 and -844606113, and later for -844607152, where the medium table
		// has 682 for all three.
		dictionary.Add(StringTable5.Lookup(-844606369), new Glyph3(StringTable5.Lookup(-844606369), 607f, StringTable5.Lookup(-844549401)));
		dictionary.Add(StringTable5.Lookup(-844606113), new Glyph3(StringTable5.Lookup(-844606113), 607f, StringTable5.Lookup(-844549318)));
		dictionary.Add(StringTable5.Lookup(-844605751), new Glyph3(StringTable5.Lookup(-844605751), 675f, StringTable5.Lookup(-844546918)));
		// Ids -844605824 and -844605474 carry 1168 and 918 here.
		dictionary.Add(StringTable5.Lookup(-844605824), new Glyph3(StringTable5.Lookup(-844605824), 1168f, StringTable5.Lookup(-844546737)));
		dictionary.Add(StringTable5.Lookup(-844605474), new Glyph3(StringTable5.Lookup(-844605474), 918f, StringTable5.Lookup(-844546321)));
		dictionary.Add(StringTable5.Lookup(-844607377), new Glyph3(StringTable5.Lookup(-844607377), 675f, StringTable5.Lookup(-844546191)));
		dictionary.Add(StringTable5.Lookup(-844607472), new Glyph3(StringTable5.Lookup(-844607472), 675f, StringTable5.Lookup(-844546082)));
		dictionary.Add(StringTable5.Lookup(-844607152), new Glyph3(StringTable5.Lookup(-844607152), 607f, StringTable5.Lookup(-844548087)));
		// 628 here against 748 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844607180), new Glyph3(StringTable5.Lookup(-844607180), 628f, StringTable5.Lookup(-844547917)));
		dictionary.Add(StringTable5.Lookup(-844606942), new Glyph3(StringTable5.Lookup(-844606942), 0f, StringTable5.Lookup(-844547682)));
		// Three ids carry 1520 here, each 1708 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844606820), new Glyph3(StringTable5.Lookup(-844606820), 1520f, StringTable5.Lookup(-844547582)));
		dictionary.Add(StringTable5.Lookup(-844606474), new Glyph3(StringTable5.Lookup(-844606474), 1520f, StringTable5.Lookup(-844547303)));
		dictionary.Add(StringTable5.Lookup(-844604061), new Glyph3(StringTable5.Lookup(-844604061), 1520f, StringTable5.Lookup(-844544701)));
		// 899 here for id -844603584, against 1251 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844603584), new Glyph3(StringTable5.Lookup(-844603584), 899f, StringTable5.Lookup(-844544378)));
		// Six ids carry 1464 here, each 1366 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844605440), new Glyph3(StringTable5.Lookup(-844605440), 1464f, StringTable5.Lookup(-844545944)));
		dictionary.Add(StringTable5.Lookup(-844605272), new Glyph3(StringTable5.Lookup(-844605272), 1464f, StringTable5.Lookup(-844545676)));
		dictionary.Add(StringTable5.Lookup(-844604953), new Glyph3(StringTable5.Lookup(-844604953), 1464f, StringTable5.Lookup(-844545529)));
		dictionary.Add(StringTable5.Lookup(-844604881), new Glyph3(StringTable5.Lookup(-844604881), 1464f, StringTable5.Lookup(-844545244)));
		dictionary.Add(StringTable5.Lookup(-844604436), new Glyph3(StringTable5.Lookup(-844604436), 1464f, StringTable5.Lookup(-844542639)));
		dictionary.Add(StringTable5.Lookup(-844602328), new Glyph3(StringTable5.Lookup(-844602328), 1464f, StringTable5.Lookup(-844542330)));
		// 1802 here against 2048 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844601983), new Glyph3(StringTable5.Lookup(-844601983), 1802f, StringTable5.Lookup(-844543948)));
		dictionary.Add(StringTable5.Lookup(-844601844), new Glyph3(StringTable5.Lookup(-844601844), 1352f, StringTable5.Lookup(-844543480)));
		// Four ids carry 1238 here, each 1366 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844603273), new Glyph3(StringTable5.Lookup(-844603273), 1238f, StringTable5.Lookup(-844540807)));
		dictionary.Add(StringTable5.Lookup(-844603163), new Glyph3(StringTable5.Lookup(-844603163), 1238f, StringTable5.Lookup(-844540421)));
		dictionary.Add(StringTable5.Lookup(-844603046), new Glyph3(StringTable5.Lookup(-844603046), 1238f, StringTable5.Lookup(-844540156)));
		dictionary.Add(StringTable5.Lookup(-844602904), new Glyph3(StringTable5.Lookup(-844602904), 1238f, StringTable5.Lookup(-844541785)));
		// Four ids carry 675 here, each 569 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844602758), new Glyph3(StringTable5.Lookup(-844602758), 675f, StringTable5.Lookup(-844541119)));
		dictionary.Add(StringTable5.Lookup(-844602688), new Glyph3(StringTable5.Lookup(-844602688), 675f, StringTable5.Lookup(-844541010)));
		dictionary.Add(StringTable5.Lookup(-844602724), new Glyph3(StringTable5.Lookup(-844602724), 675f, StringTable5.Lookup(-844538734)));
		dictionary.Add(StringTable5.Lookup(-844602623), new Glyph3(StringTable5.Lookup(-844602623), 675f, StringTable5.Lookup(-844538480)));
		// From -844602388 to -844598499 every entry has 1464 except -844597987 at 1143. Their
		// medium values are 1366, 1479 and 1593.
		dictionary.Add(StringTable5.Lookup(-844602388), new Glyph3(StringTable5.Lookup(-844602388), 1464f, StringTable5.Lookup(-844538074)));
		dictionary.Add(StringTable5.Lookup(-844600166), new Glyph3(StringTable5.Lookup(-844600166), 1464f, StringTable5.Lookup(-844539690)));
		dictionary.Add(StringTable5.Lookup(-844599892), new Glyph3(StringTable5.Lookup(-844599892), 1464f, StringTable5.Lookup(-844539366)));
		dictionary.Add(StringTable5.Lookup(-844599428), new Glyph3(StringTable5.Lookup(-844599428), 1464f, StringTable5.Lookup(-844538930)));
		dictionary.Add(StringTable5.Lookup(-844601133), new Glyph3(StringTable5.Lookup(-844601133), 1464f, StringTable5.Lookup(-844536583)));
		dictionary.Add(StringTable5.Lookup(-844600765), new Glyph3(StringTable5.Lookup(-844600765), 1464f, StringTable5.Lookup(-844536242)));
		dictionary.Add(StringTable5.Lookup(-844600407), new Glyph3(StringTable5.Lookup(-844600407), 1464f, StringTable5.Lookup(-844535901)));
		dictionary.Add(StringTable5.Lookup(-844597987), new Glyph3(StringTable5.Lookup(-844597987), 1143f, StringTable5.Lookup(-844537360)));
		dictionary.Add(StringTable5.Lookup(-844597859), new Glyph3(StringTable5.Lookup(-844597859), 1464f, StringTable5.Lookup(-844537245)));
		dictionary.Add(StringTable5.Lookup(-844597286), new Glyph3(StringTable5.Lookup(-844597286), 1464f, StringTable5.Lookup(-844536913)));
		dictionary.Add(StringTable5.Lookup(-844599236), new Glyph3(StringTable5.Lookup(-844599236), 1464f, StringTable5.Lookup(-844534504)));
		dictionary.Add(StringTable5.Lookup(-844599003), new Glyph3(StringTable5.Lookup(-844599003), 1464f, StringTable5.Lookup(-844534120)));
		dictionary.Add(StringTable5.Lookup(-844598745), new Glyph3(StringTable5.Lookup(-844598745), 1464f, StringTable5.Lookup(-844535758)));
		dictionary.Add(StringTable5.Lookup(-844598499), new Glyph3(StringTable5.Lookup(-844598499), 1464f, StringTable5.Lookup(-844535085)));
		// 1127 here for id -844598357, against 1366 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844598357), new Glyph3(StringTable5.Lookup(-844598357), 1127f, StringTable5.Lookup(-844532669)));
		// 0 here for id -844596082, which carries 1251 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844596082), new Glyph3(StringTable5.Lookup(-844596082), 0f, StringTable5.Lookup(-844532250)));
		// Six ids carry 899 here, each 0 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844595492), new Glyph3(StringTable5.Lookup(-844595492), 899f, StringTable5.Lookup(-844531928)));
		dictionary.Add(StringTable5.Lookup(-844597009), new Glyph3(StringTable5.Lookup(-844597009), 899f, StringTable5.Lookup(-844533312)));
		dictionary.Add(StringTable5.Lookup(-844596487), new Glyph3(StringTable5.Lookup(-844596487), 899f, StringTable5.Lookup(-844532753)));
		dictionary.Add(StringTable5.Lookup(-844594004), new Glyph3(StringTable5.Lookup(-844594004), 899f, StringTable5.Lookup(-844530280)));
		dictionary.Add(StringTable5.Lookup(-844593195), new Glyph3(StringTable5.Lookup(-844593195), 899f, StringTable5.Lookup(-844531487)));
		dictionary.Add(StringTable5.Lookup(-844594692), new Glyph3(StringTable5.Lookup(-844594692), 899f, StringTable5.Lookup(-844530910)));
		// 1352 here against 1821 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844592079), new Glyph3(StringTable5.Lookup(-844592079), 1352f, StringTable5.Lookup(-844528020)));
		// Id -844591252 and the four ids after it all carry 899 here. In the medium table they
		// have 1024 and 0.
		dictionary.Add(StringTable5.Lookup(-844591252), new Glyph3(StringTable5.Lookup(-844591252), 899f, StringTable5.Lookup(-844529508)));
		dictionary.Add(StringTable5.Lookup(-844592983), new Glyph3(StringTable5.Lookup(-844592983), 899f, StringTable5.Lookup(-844528906)));
		dictionary.Add(StringTable5.Lookup(-844592540), new Glyph3(StringTable5.Lookup(-844592540), 899f, StringTable5.Lookup(-844528714)));
		dictionary.Add(StringTable5.Lookup(-844592346), new Glyph3(StringTable5.Lookup(-844592346), 899f, StringTable5.Lookup(-844526211)));
		dictionary.Add(StringTable5.Lookup(-844589839), new Glyph3(StringTable5.Lookup(-844589839), 899f, StringTable5.Lookup(-844525858)));
		// Four ids carry 563 here, each 569 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844589504), new Glyph3(StringTable5.Lookup(-844589504), 563f, StringTable5.Lookup(-844527417)));
		dictionary.Add(StringTable5.Lookup(-844589546), new Glyph3(StringTable5.Lookup(-844589546), 563f, StringTable5.Lookup(-844527237)));
		dictionary.Add(StringTable5.Lookup(-844589342), new Glyph3(StringTable5.Lookup(-844589342), 563f, StringTable5.Lookup(-844527035)));
		dictionary.Add(StringTable5.Lookup(-844589225), new Glyph3(StringTable5.Lookup(-844589225), 563f, StringTable5.Lookup(-844526950)));
		// Seven ids carry 0 here and in the medium table.
		dictionary.Add(StringTable5.Lookup(-844589262), new Glyph3(StringTable5.Lookup(-844589262), 0f, StringTable5.Lookup(-844524537)));
		dictionary.Add(StringTable5.Lookup(-844590918), new Glyph3(StringTable5.Lookup(-844590918), 0f, StringTable5.Lookup(-844524133)));
		dictionary.Add(StringTable5.Lookup(-844590532), new Glyph3(StringTable5.Lookup(-844590532), 0f, StringTable5.Lookup(-844525491)));
		dictionary.Add(StringTable5.Lookup(-844590098), new Glyph3(StringTable5.Lookup(-844590098), 0f, StringTable5.Lookup(-844525191)));
		dictionary.Add(StringTable5.Lookup(-844587865), new Glyph3(StringTable5.Lookup(-844587865), 0f, StringTable5.Lookup(-844524996)));
		dictionary.Add(StringTable5.Lookup(-844587415), new Glyph3(StringTable5.Lookup(-844587415), 0f, StringTable5.Lookup(-844524663)));
		dictionary.Add(StringTable5.Lookup(-844587087), new Glyph3(StringTable5.Lookup(-844587087), 0f, StringTable5.Lookup(-844521994)));
		// 1112 here against 1124 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844588793), new Glyph3(StringTable5.Lookup(-844588793), 1112f, StringTable5.Lookup(-844521525)));
		// 0 here for id -844588573, against 1251 in the medium table. The four ids after it are 0
		// in both.
		dictionary.Add(StringTable5.Lookup(-844588573), new Glyph3(StringTable5.Lookup(-844588573), 0f, StringTable5.Lookup(-844523465)));
		dictionary.Add(StringTable5.Lookup(-844588178), new Glyph3(StringTable5.Lookup(-844588178), 0f, StringTable5.Lookup(-844523104)));
		dictionary.Add(StringTable5.Lookup(-844585904), new Glyph3(StringTable5.Lookup(-844585904), 0f, StringTable5.Lookup(-844522641)));
		dictionary.Add(StringTable5.Lookup(-844585655), new Glyph3(StringTable5.Lookup(-844585655), 0f, StringTable5.Lookup(-844520395)));
		dictionary.Add(StringTable5.Lookup(-844585382), new Glyph3(StringTable5.Lookup(-844585382), 0f, StringTable5.Lookup(-844520043)));
		// 0 here for id -844585120, which carries 1024 in the medium table. Id -844586716 below
		// follows the same pattern.
		dictionary.Add(StringTable5.Lookup(-844585120), new Glyph3(StringTable5.Lookup(-844585120), 0f, StringTable5.Lookup(-844519427)));
		dictionary.Add(StringTable5.Lookup(-844586900), new Glyph3(StringTable5.Lookup(-844586900), 0f, StringTable5.Lookup(-844521195)));
		dictionary.Add(StringTable5.Lookup(-844586716), new Glyph3(StringTable5.Lookup(-844586716), 0f, StringTable5.Lookup(-844520629)));
		// 563 for id -844586436, which the large table does not key at all.
		dictionary.Add(StringTable5.Lookup(-844586436), new Glyph3(StringTable5.Lookup(-844586436), 563f, StringTable5.Lookup(-844518140)));
		// 1802 for id -844586260, against 2048 in the medium table. The next two ids carry 1464
		// here, against 1933 and 1366 there.
		dictionary.Add(StringTable5.Lookup(-844586260), new Glyph3(StringTable5.Lookup(-844586260), 1802f, StringTable5.Lookup(-844517982)));
		dictionary.Add(StringTable5.Lookup(-844586069), new Glyph3(StringTable5.Lookup(-844586069), 1464f, StringTable5.Lookup(-844519329)));
		dictionary.Add(StringTable5.Lookup(-844583346), new Glyph3(StringTable5.Lookup(-844583346), 1464f, StringTable5.Lookup(-844518811)));
		// Three ids carry 675 here, each 682 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844583192), new Glyph3(StringTable5.Lookup(-844583192), 675f, StringTable5.Lookup(-844516234)));
		dictionary.Add(StringTable5.Lookup(-844583240), new Glyph3(StringTable5.Lookup(-844583240), 675f, StringTable5.Lookup(-844516298)));
		dictionary.Add(StringTable5.Lookup(-844583015), new Glyph3(StringTable5.Lookup(-844583015), 675f, StringTable5.Lookup(-844516090)));
		// 0 for id -844584736, as in both other tables.
		dictionary.Add(StringTable5.Lookup(-844584736), new Glyph3(StringTable5.Lookup(-844584736), 0f, StringTable5.Lookup(-844515754)));
		// 2027 here against 2048 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844584802), new Glyph3(StringTable5.Lookup(-844584802), 2027f, StringTable5.Lookup(-844515724)));
		// Three ids carry 675 here, each 455 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844584627), new Glyph3(StringTable5.Lookup(-844584627), 675f, StringTable5.Lookup(-844515822)));
		dictionary.Add(StringTable5.Lookup(-844584643), new Glyph3(StringTable5.Lookup(-844584643), 675f, StringTable5.Lookup(-844515479)));
		dictionary.Add(StringTable5.Lookup(-844584529), new Glyph3(StringTable5.Lookup(-844584529), 675f, StringTable5.Lookup(-844515393)));
		// Three ids carry 899 here, each 682 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844584431), new Glyph3(StringTable5.Lookup(-844584431), 899f, StringTable5.Lookup(-844517135)));
		dictionary.Add(StringTable5.Lookup(-844584278), new Glyph3(StringTable5.Lookup(-844584278), 899f, StringTable5.Lookup(-844516757)));
		dictionary.Add(StringTable5.Lookup(-844584131), new Glyph3(StringTable5.Lookup(-844584131), 899f, StringTable5.Lookup(-844516377)));
		// 709 here against 717 in the medium table. The next entry has 2027 against 2048 there.
		dictionary.Add(StringTable5.Lookup(-844581822), new Glyph3(StringTable5.Lookup(-844581822), 709f, StringTable5.Lookup(-844513961)));
		dictionary.Add(StringTable5.Lookup(-844581688), new Glyph3(StringTable5.Lookup(-844581688), 2027f, StringTable5.Lookup(-844513985)));
		// Ids -844581706 and -844581516 carry 675 here.
		dictionary.Add(StringTable5.Lookup(-844581706), new Glyph3(StringTable5.Lookup(-844581706), 675f, StringTable5.Lookup(-844513765)));
		dictionary.Add(StringTable5.Lookup(-844581516), new Glyph3(StringTable5.Lookup(-844581516), 675f, StringTable5.Lookup(-844513591)));
		// 0 for id -844581574, which the large table does not key.
		dictionary.Add(StringTable5.Lookup(-844581574), new Glyph3(StringTable5.Lookup(-844581574), 0f, StringTable5.Lookup(-844513649)));
		// 1986 here against 2048 in the medium table.
		dictionary.Add(StringTable5.Lookup(-844581207), new Glyph3(StringTable5.Lookup(-844581207), 1986f, StringTable5.Lookup(-844515229)));
		// 905 here; the medium table has 1060 and the large table 875.
		dictionary.Add(StringTable5.Lookup(-844580914), new Glyph3(StringTable5.Lookup(-844580914), 905f, StringTable5.Lookup(-844514899)));
		// Ids -844580870 and -844582698 carry 1127 here, 1024 in the medium table and 2482 in the
		// large table.
		dictionary.Add(StringTable5.Lookup(-844580870), new Glyph3(StringTable5.Lookup(-844580870), 1127f, StringTable5.Lookup(-844514739)));
		dictionary.Add(StringTable5.Lookup(-844582698), new Glyph3(StringTable5.Lookup(-844582698), 1127f, StringTable5.Lookup(-844514431)));
		// The last two ids carry 1913 here, 1593 in the medium table and 3723 in the large table.
		dictionary.Add(StringTable5.Lookup(-844582642), new Glyph3(StringTable5.Lookup(-844582642), 1913f, StringTable5.Lookup(-844511875)));
		dictionary.Add(StringTable5.Lookup(-844582345), new Glyph3(StringTable5.Lookup(-844582345), 1913f, StringTable5.Lookup(-844511475)));
		// Returned to the caller as a new reference; atys stays at 1012 until something assigns it
		// again.
		return dictionary;
	}

	/// <summary>
	/// Builds 213 entries after setting atys to 1241, the highest of the three builders' values.
	/// Every entry passes 0 as the float except the last five. Compared with the medium table, it
	/// has no entries for ids -844756260, -844369079, -844369060, -844625546, -844586436,
	/// -844583240 and -844581574. It keys its first entry by -844513003 instead of -844955805, and
	/// it adds id -843689066, which neither other table uses. No entry passes string.Empty.
	/// </summary>
	public Dictionary<string, Glyph3> BuildLargeGlyphMap()
	{
		// 2482 and 3723 at the end of this table are exactly 2 × 1241 and 3 × 1241. Changing this
		// value without changing those entries ends that relation.
		atys = 1241f;
		atyt = 2048f;
		atyu = 1638f;
		atyv = -410f;
		Dictionary<string, Glyph3> dictionary = new Dictionary<string, Glyph3>();
		// Key id -844513003 with first argument -844955805, which the medium and small tables use
		// as a key. Finding this glyph with the other tables' key string depends on the two ids
		// giving equal strings.
		dictionary.Add(StringTable5.Lookup(-844513003), new Glyph3(StringTable5.Lookup(-844955805), 0f, StringTable5.Lookup(-844512996)));
		// Passes -844369110 for both key and first argument, matching the small table rather than
		// the medium table's -844369091. Like every value up to the last five, the float is 0.
		dictionary.Add(StringTable5.Lookup(-844369110), new Glyph3(StringTable5.Lookup(-844369110), 0f, StringTable5.Lookup(-844512732)));
		// Ids -844751025 and -844751169 are keys here, as in the medium table, rather than the
		// rekeyed form used by the small table.
		dictionary.Add(StringTable5.Lookup(-844751025), new Glyph3(StringTable5.Lookup(-844751025), 0f, StringTable5.Lookup(-844512595)));
		dictionary.Add(StringTable5.Lookup(-844751169), new Glyph3(StringTable5.Lookup(-844751169), 0f, StringTable5.Lookup(-844510005)));
		dictionary.Add(StringTable5.Lookup(-844751658), new Glyph3(StringTable5.Lookup(-844751658), 0f, StringTable5.Lookup(-844509546)));
		dictionary.Add(StringTable5.Lookup(-844367779), new Glyph3(StringTable5.Lookup(-844367779), 0f, StringTable5.Lookup(-844511000)));
		dictionary.Add(StringTable5.Lookup(-844757569), new Glyph3(StringTable5.Lookup(-844757569), 0f, StringTable5.Lookup(-844510479)));
		dictionary.Add(StringTable5.Lookup(-844758401), new Glyph3(StringTable5.Lookup(-844758401), 0f, StringTable5.Lookup(-844510380)));
		dictionary.Add(StringTable5.Lookup(-844758521), new Glyph3(StringTable5.Lookup(-844758521), 0f, StringTable5.Lookup(-844508043)));
		dictionary.Add(StringTable5.Lookup(-844755688), new Glyph3(StringTable5.Lookup(-844755688), 0f, StringTable5.Lookup(-844507895)));
		dictionary.Add(StringTable5.Lookup(-844715376), new Glyph3(StringTable5.Lookup(-844715376), 0f, StringTable5.Lookup(-844507402)));
		dictionary.Add(StringTable5.Lookup(-844753871), new Glyph3(StringTable5.Lookup(-844753871), 0f, StringTable5.Lookup(-844507163)));
		// Third argument id -844507203 is reused by the entry keyed by -844609487.
		dictionary.Add(StringTable5.Lookup(-844748075), new Glyph3(StringTable5.Lookup(-844748075), 0f, StringTable5.Lookup(-844507203)));
		dictionary.Add(StringTable5.Lookup(-844757322), new Glyph3(StringTable5.Lookup(-844757322), 0f, StringTable5.Lookup(-844509093)));
		dictionary.Add(StringTable5.Lookup(-844751364), new Glyph3(StringTable5.Lookup(-844751364), 0f, StringTable5.Lookup(-844508966)));
		dictionary.Add(StringTable5.Lookup(-844755877), new Glyph3(StringTable5.Lookup(-844755877), 0f, StringTable5.Lookup(-844508828)));
		dictionary.Add(StringTable5.Lookup(-844736497), new Glyph3(StringTable5.Lookup(-844736497), 0f, StringTable5.Lookup(-844508539)));
		dictionary.Add(StringTable5.Lookup(-844753496), new Glyph3(StringTable5.Lookup(-844753496), 0f, StringTable5.Lookup(-844508204)));
		dictionary.Add(StringTable5.Lookup(-844731475), new Glyph3(StringTable5.Lookup(-844731475), 0f, StringTable5.Lookup(-844505785)));
		dictionary.Add(StringTable5.Lookup(-844700427), new Glyph3(StringTable5.Lookup(-844700427), 0f, StringTable5.Lookup(-844505445)));
		dictionary.Add(StringTable5.Lookup(-844186299), new Glyph3(StringTable5.Lookup(-844186299), 0f, StringTable5.Lookup(-844505107)));
		dictionary.Add(StringTable5.Lookup(-844700035), new Glyph3(StringTable5.Lookup(-844700035), 0f, StringTable5.Lookup(-844506769)));
		dictionary.Add(StringTable5.Lookup(-844336479), new Glyph3(StringTable5.Lookup(-844336479), 0f, StringTable5.Lookup(-844506442)));
		dictionary.Add(StringTable5.Lookup(-844673343), new Glyph3(StringTable5.Lookup(-844673343), 0f, StringTable5.Lookup(-844506168)));
		dictionary.Add(StringTable5.Lookup(-844198670), new Glyph3(StringTable5.Lookup(-844198670), 0f, StringTable5.Lookup(-844503761)));
		dictionary.Add(StringTable5.Lookup(-844756051), new Glyph3(StringTable5.Lookup(-844756051), 0f, StringTable5.Lookup(-844503281)));
		// Keeps -844749501 but has no entry for -844625546, so the third-argument sharing between
		// those two keys in the other tables does not arise here.
		dictionary.Add(StringTable5.Lookup(-844749501), new Glyph3(StringTable5.Lookup(-844749501), 0f, StringTable5.Lookup(-844505004)));
		dictionary.Add(StringTable5.Lookup(-844625544), new Glyph3(StringTable5.Lookup(-844625544), 0f, StringTable5.Lookup(-844504918)));
		dictionary.Add(StringTable5.Lookup(-844677469), new Glyph3(StringTable5.Lookup(-844677469), 0f, StringTable5.Lookup(-844504773)));
		dictionary.Add(StringTable5.Lookup(-844625531), new Glyph3(StringTable5.Lookup(-844625531), 0f, StringTable5.Lookup(-844504453)));
		dictionary.Add(StringTable5.Lookup(-844750919), new Glyph3(StringTable5.Lookup(-844750919), 0f, StringTable5.Lookup(-844504425)));
		dictionary.Add(StringTable5.Lookup(-844754329), new Glyph3(StringTable5.Lookup(-844754329), 0f, StringTable5.Lookup(-844501814)));
		dictionary.Add(StringTable5.Lookup(-844735328), new Glyph3(StringTable5.Lookup(-844735328), 0f, StringTable5.Lookup(-844501339)));
		dictionary.Add(StringTable5.Lookup(-844735383), new Glyph3(StringTable5.Lookup(-844735383), 0f, StringTable5.Lookup(-844501077)));
		dictionary.Add(StringTable5.Lookup(-844881923), new Glyph3(StringTable5.Lookup(-844881923), 0f, StringTable5.Lookup(-844502562)));
		dictionary.Add(StringTable5.Lookup(-844728932), new Glyph3(StringTable5.Lookup(-844728932), 0f, StringTable5.Lookup(-844502057)));
		dictionary.Add(StringTable5.Lookup(-844882043), new Glyph3(StringTable5.Lookup(-844882043), 0f, StringTable5.Lookup(-844499785)));
		dictionary.Add(StringTable5.Lookup(-844882035), new Glyph3(StringTable5.Lookup(-844882035), 0f, StringTable5.Lookup(-844499340)));
		dictionary.Add(StringTable5.Lookup(-844882027), new Glyph3(StringTable5.Lookup(-844882027), 0f, StringTable5.Lookup(-844499152)));
		dictionary.Add(StringTable5.Lookup(-844882019), new Glyph3(StringTable5.Lookup(-844882019), 0f, StringTable5.Lookup(-844500514)));
		// Third argument id -844500328 is reused by the entry keyed by -844606369.
		dictionary.Add(StringTable5.Lookup(-844737606), new Glyph3(StringTable5.Lookup(-844737606), 0f, StringTable5.Lookup(-844500328)));
		dictionary.Add(StringTable5.Lookup(-844882011), new Glyph3(StringTable5.Lookup(-844882011), 0f, StringTable5.Lookup(-844500084)));
		dictionary.Add(StringTable5.Lookup(-844882003), new Glyph3(StringTable5.Lookup(-844882003), 0f, StringTable5.Lookup(-844497566)));
		dictionary.Add(StringTable5.Lookup(-844881995), new Glyph3(StringTable5.Lookup(-844881995), 0f, StringTable5.Lookup(-844497163)));
		dictionary.Add(StringTable5.Lookup(-844881987), new Glyph3(StringTable5.Lookup(-844881987), 0f, StringTable5.Lookup(-844496938)));
		dictionary.Add(StringTable5.Lookup(-844883899), new Glyph3(StringTable5.Lookup(-844883899), 0f, StringTable5.Lookup(-844498779)));
		dictionary.Add(StringTable5.Lookup(-844883891), new Glyph3(StringTable5.Lookup(-844883891), 0f, StringTable5.Lookup(-844498334)));
		dictionary.Add(StringTable5.Lookup(-844735391), new Glyph3(StringTable5.Lookup(-844735391), 0f, StringTable5.Lookup(-844498060)));
		dictionary.Add(StringTable5.Lookup(-844883883), new Glyph3(StringTable5.Lookup(-844883883), 0f, StringTable5.Lookup(-843709229)));
		dictionary.Add(StringTable5.Lookup(-844714477), new Glyph3(StringTable5.Lookup(-844714477), 0f, StringTable5.Lookup(-843708869)));
		dictionary.Add(StringTable5.Lookup(-844883875), new Glyph3(StringTable5.Lookup(-844883875), 0f, StringTable5.Lookup(-843710398)));
		dictionary.Add(StringTable5.Lookup(-844883867), new Glyph3(StringTable5.Lookup(-844883867), 0f, StringTable5.Lookup(-843709932)));
		dictionary.Add(StringTable5.Lookup(-844883859), new Glyph3(StringTable5.Lookup(-844883859), 0f, StringTable5.Lookup(-843709642)));
		dictionary.Add(StringTable5.Lookup(-844883851), new Glyph3(StringTable5.Lookup(-844883851), 0f, StringTable5.Lookup(-843707259)));
		dictionary.Add(StringTable5.Lookup(-844883843), new Glyph3(StringTable5.Lookup(-844883843), 0f, StringTable5.Lookup(-843706955)));
		dictionary.Add(StringTable5.Lookup(-844883963), new Glyph3(StringTable5.Lookup(-844883963), 0f, StringTable5.Lookup(-843706507)));
		dictionary.Add(StringTable5.Lookup(-844883955), new Glyph3(StringTable5.Lookup(-844883955), 0f, StringTable5.Lookup(-843708194)));
		dictionary.Add(StringTable5.Lookup(-844883947), new Glyph3(StringTable5.Lookup(-844883947), 0f, StringTable5.Lookup(-843707908)));
		dictionary.Add(StringTable5.Lookup(-844752421), new Glyph3(StringTable5.Lookup(-844752421), 0f, StringTable5.Lookup(-843707871)));
		dictionary.Add(StringTable5.Lookup(-844751177), new Glyph3(StringTable5.Lookup(-844751177), 0f, StringTable5.Lookup(-843707733)));
		dictionary.Add(StringTable5.Lookup(-844753667), new Glyph3(StringTable5.Lookup(-844753667), 0f, StringTable5.Lookup(-843707594)));
		dictionary.Add(StringTable5.Lookup(-844751009), new Glyph3(StringTable5.Lookup(-844751009), 0f, StringTable5.Lookup(-843707460)));
		dictionary.Add(StringTable5.Lookup(-844751033), new Glyph3(StringTable5.Lookup(-844751033), 0f, StringTable5.Lookup(-843705128)));
		dictionary.Add(StringTable5.Lookup(-844751001), new Glyph3(StringTable5.Lookup(-844751001), 0f, StringTable5.Lookup(-843705002)));
		dictionary.Add(StringTable5.Lookup(-844883722), new Glyph3(StringTable5.Lookup(-844883722), 0f, StringTable5.Lookup(-843704857)));
		dictionary.Add(StringTable5.Lookup(-844752831), new Glyph3(StringTable5.Lookup(-844752831), 0f, StringTable5.Lookup(-843704528)));
		dictionary.Add(StringTable5.Lookup(-844715193), new Glyph3(StringTable5.Lookup(-844715193), 0f, StringTable5.Lookup(-843706215)));
		dictionary.Add(StringTable5.Lookup(-844883714), new Glyph3(StringTable5.Lookup(-844883714), 0f, StringTable5.Lookup(-843705829)));
		dictionary.Add(StringTable5.Lookup(-844883834), new Glyph3(StringTable5.Lookup(-844883834), 0f, StringTable5.Lookup(-843705452)));
		dictionary.Add(StringTable5.Lookup(-844883826), new Glyph3(StringTable5.Lookup(-844883826), 0f, StringTable5.Lookup(-843703106)));
		dictionary.Add(StringTable5.Lookup(-844755262), new Glyph3(StringTable5.Lookup(-844755262), 0f, StringTable5.Lookup(-843702585)));
		dictionary.Add(StringTable5.Lookup(-844726521), new Glyph3(StringTable5.Lookup(-844726521), 0f, StringTable5.Lookup(-843704211)));
		// Third argument id -843703825 is reused by the entry keyed by -844606113.
		dictionary.Add(StringTable5.Lookup(-844723101), new Glyph3(StringTable5.Lookup(-844723101), 0f, StringTable5.Lookup(-843703825)));
		dictionary.Add(StringTable5.Lookup(-844883818), new Glyph3(StringTable5.Lookup(-844883818), 0f, StringTable5.Lookup(-843703613)));
		dictionary.Add(StringTable5.Lookup(-844751692), new Glyph3(StringTable5.Lookup(-844751692), 0f, StringTable5.Lookup(-843703500)));
		dictionary.Add(StringTable5.Lookup(-844715329), new Glyph3(StringTable5.Lookup(-844715329), 0f, StringTable5.Lookup(-843701004)));
		dictionary.Add(StringTable5.Lookup(-844752823), new Glyph3(StringTable5.Lookup(-844752823), 0f, StringTable5.Lookup(-843700941)));
		dictionary.Add(StringTable5.Lookup(-844752808), new Glyph3(StringTable5.Lookup(-844752808), 0f, StringTable5.Lookup(-843700371)));
		dictionary.Add(StringTable5.Lookup(-844728643), new Glyph3(StringTable5.Lookup(-844728643), 0f, StringTable5.Lookup(-843702068)));
		dictionary.Add(StringTable5.Lookup(-844730138), new Glyph3(StringTable5.Lookup(-844730138), 0f, StringTable5.Lookup(-843701810)));
		dictionary.Add(StringTable5.Lookup(-844883810), new Glyph3(StringTable5.Lookup(-844883810), 0f, StringTable5.Lookup(-843701493)));
		dictionary.Add(StringTable5.Lookup(-844728657), new Glyph3(StringTable5.Lookup(-844728657), 0f, StringTable5.Lookup(-843699026)));
		dictionary.Add(StringTable5.Lookup(-844883802), new Glyph3(StringTable5.Lookup(-844883802), 0f, StringTable5.Lookup(-843698662)));
		dictionary.Add(StringTable5.Lookup(-844727583), new Glyph3(StringTable5.Lookup(-844727583), 0f, StringTable5.Lookup(-843699985)));
		dictionary.Add(StringTable5.Lookup(-844723039), new Glyph3(StringTable5.Lookup(-844723039), 0f, StringTable5.Lookup(-843699641)));
		dictionary.Add(StringTable5.Lookup(-844728473), new Glyph3(StringTable5.Lookup(-844728473), 0f, StringTable5.Lookup(-843699341)));
		dictionary.Add(StringTable5.Lookup(-844726934), new Glyph3(StringTable5.Lookup(-844726934), 0f, StringTable5.Lookup(-843697038)));
		dictionary.Add(StringTable5.Lookup(-844726322), new Glyph3(StringTable5.Lookup(-844726322), 0f, StringTable5.Lookup(-843696856)));
		dictionary.Add(StringTable5.Lookup(-844726311), new Glyph3(StringTable5.Lookup(-844726311), 0f, StringTable5.Lookup(-843696302)));
		dictionary.Add(StringTable5.Lookup(-844883794), new Glyph3(StringTable5.Lookup(-844883794), 0f, StringTable5.Lookup(-843698134)));
		dictionary.Add(StringTable5.Lookup(-844751017), new Glyph3(StringTable5.Lookup(-844751017), 0f, StringTable5.Lookup(-843697830)));
		dictionary.Add(StringTable5.Lookup(-844871914), new Glyph3(StringTable5.Lookup(-844871914), 0f, StringTable5.Lookup(-843697420)));
		dictionary.Add(StringTable5.Lookup(-844751289), new Glyph3(StringTable5.Lookup(-844751289), 0f, StringTable5.Lookup(-843697311)));
		dictionary.Add(StringTable5.Lookup(-845065423), new Glyph3(StringTable5.Lookup(-845065423), 0f, StringTable5.Lookup(-843694857)));
		dictionary.Add(StringTable5.Lookup(-844612825), new Glyph3(StringTable5.Lookup(-844612825), 0f, StringTable5.Lookup(-843694657)));
		dictionary.Add(StringTable5.Lookup(-844612610), new Glyph3(StringTable5.Lookup(-844612610), 0f, StringTable5.Lookup(-843694156)));
		dictionary.Add(StringTable5.Lookup(-844610281), new Glyph3(StringTable5.Lookup(-844610281), 0f, StringTable5.Lookup(-843695704)));
		dictionary.Add(StringTable5.Lookup(-844609675), new Glyph3(StringTable5.Lookup(-844609675), 0f, StringTable5.Lookup(-843692956)));
		dictionary.Add(StringTable5.Lookup(-844611546), new Glyph3(StringTable5.Lookup(-844611546), 0f, StringTable5.Lookup(-843692471)));
		dictionary.Add(StringTable5.Lookup(-844611251), new Glyph3(StringTable5.Lookup(-844611251), 0f, StringTable5.Lookup(-843692310)));
		dictionary.Add(StringTable5.Lookup(-844611309), new Glyph3(StringTable5.Lookup(-844611309), 0f, StringTable5.Lookup(-843692068)));
		dictionary.Add(StringTable5.Lookup(-844610637), new Glyph3(StringTable5.Lookup(-844610637), 0f, StringTable5.Lookup(-843693533)));
		dictionary.Add(StringTable5.Lookup(-844608392), new Glyph3(StringTable5.Lookup(-844608392), 0f, StringTable5.Lookup(-843690995)));
		dictionary.Add(StringTable5.Lookup(-844607886), new Glyph3(StringTable5.Lookup(-844607886), 0f, StringTable5.Lookup(-843690478)));
		dictionary.Add(StringTable5.Lookup(-844607593), new Glyph3(StringTable5.Lookup(-844607593), 0f, StringTable5.Lookup(-843690095)));
		dictionary.Add(StringTable5.Lookup(-844609415), new Glyph3(StringTable5.Lookup(-844609415), 0f, StringTable5.Lookup(-843691797)));
		// Shares third argument id -844507203 with the entry keyed by -844748075, the same pairing
		// the other tables give these two keys.
		dictionary.Add(StringTable5.Lookup(-844609487), new Glyph3(StringTable5.Lookup(-844609487), 0f, StringTable5.Lookup(-844507203)));
		dictionary.Add(StringTable5.Lookup(-844609340), new Glyph3(StringTable5.Lookup(-844609340), 0f, StringTable5.Lookup(-843691655)));
		dictionary.Add(StringTable5.Lookup(-844608825), new Glyph3(StringTable5.Lookup(-844608825), 0f, StringTable5.Lookup(-843691212)));
		dictionary.Add(StringTable5.Lookup(-844608779), new Glyph3(StringTable5.Lookup(-844608779), 0f, StringTable5.Lookup(-843688790)));
		dictionary.Add(StringTable5.Lookup(-844608535), new Glyph3(StringTable5.Lookup(-844608535), 0f, StringTable5.Lookup(-843688454)));
		// Ids -844606369 and -844606113 take their third argument ids from -844737606 and
		// -844723101. In the medium and small tables these keys have ids of their own.
		dictionary.Add(StringTable5.Lookup(-844606369), new Glyph3(StringTable5.Lookup(-844606369), 0f, StringTable5.Lookup(-844500328)));
		dictionary.Add(StringTable5.Lookup(-844606113), new Glyph3(StringTable5.Lookup(-844606113), 0f, StringTable5.Lookup(-843703825)));
		dictionary.Add(StringTable5.Lookup(-844605751), new Glyph3(StringTable5.Lookup(-844605751), 0f, StringTable5.Lookup(-843688188)));
		dictionary.Add(StringTable5.Lookup(-844605824), new Glyph3(StringTable5.Lookup(-844605824), 0f, StringTable5.Lookup(-843688025)));
		dictionary.Add(StringTable5.Lookup(-844605474), new Glyph3(StringTable5.Lookup(-844605474), 0f, StringTable5.Lookup(-843689725)));
		// Keys -844607377 and -843689066 share third argument id -843689185. Id -843689066 appears
		// only in this table, as both key and first argument.
		dictionary.Add(StringTable5.Lookup(-844607377), new Glyph3(StringTable5.Lookup(-844607377), 0f, StringTable5.Lookup(-843689185)));
		dictionary.Add(StringTable5.Lookup(-843689066), new Glyph3(StringTable5.Lookup(-843689066), 0f, StringTable5.Lookup(-843689185)));
		dictionary.Add(StringTable5.Lookup(-844607472), new Glyph3(StringTable5.Lookup(-844607472), 0f, StringTable5.Lookup(-843689049)));
		dictionary.Add(StringTable5.Lookup(-844607152), new Glyph3(StringTable5.Lookup(-844607152), 0f, StringTable5.Lookup(-843686485)));
		dictionary.Add(StringTable5.Lookup(-844607180), new Glyph3(StringTable5.Lookup(-844607180), 0f, StringTable5.Lookup(-843685900)));
		dictionary.Add(StringTable5.Lookup(-844606942), new Glyph3(StringTable5.Lookup(-844606942), 0f, StringTable5.Lookup(-843687585)));
		dictionary.Add(StringTable5.Lookup(-844606820), new Glyph3(StringTable5.Lookup(-844606820), 0f, StringTable5.Lookup(-843687502)));
		dictionary.Add(StringTable5.Lookup(-844606474), new Glyph3(StringTable5.Lookup(-844606474), 0f, StringTable5.Lookup(-843684783)));
		dictionary.Add(StringTable5.Lookup(-844604061), new Glyph3(StringTable5.Lookup(-844604061), 0f, StringTable5.Lookup(-843684297)));
		dictionary.Add(StringTable5.Lookup(-844603584), new Glyph3(StringTable5.Lookup(-844603584), 0f, StringTable5.Lookup(-843685629)));
		// Takes its third argument id from -844735328. Two entries below, -844604953 takes its id
		// from -844735383.
		dictionary.Add(StringTable5.Lookup(-844605440), new Glyph3(StringTable5.Lookup(-844605440), 0f, StringTable5.Lookup(-844501339)));
		dictionary.Add(StringTable5.Lookup(-844605272), new Glyph3(StringTable5.Lookup(-844605272), 0f, StringTable5.Lookup(-843685131)));
		dictionary.Add(StringTable5.Lookup(-844604953), new Glyph3(StringTable5.Lookup(-844604953), 0f, StringTable5.Lookup(-844501077)));
		dictionary.Add(StringTable5.Lookup(-844604881), new Glyph3(StringTable5.Lookup(-844604881), 0f, StringTable5.Lookup(-843684884)));
		dictionary.Add(StringTable5.Lookup(-844604436), new Glyph3(StringTable5.Lookup(-844604436), 0f, StringTable5.Lookup(-843682807)));
		// Takes its third argument id from -844882043.
		dictionary.Add(StringTable5.Lookup(-844602328), new Glyph3(StringTable5.Lookup(-844602328), 0f, StringTable5.Lookup(-844499785)));
		dictionary.Add(StringTable5.Lookup(-844601983), new Glyph3(StringTable5.Lookup(-844601983), 0f, StringTable5.Lookup(-843682364)));
		dictionary.Add(StringTable5.Lookup(-844601844), new Glyph3(StringTable5.Lookup(-844601844), 0f, StringTable5.Lookup(-843681910)));
		dictionary.Add(StringTable5.Lookup(-844603273), new Glyph3(StringTable5.Lookup(-844603273), 0f, StringTable5.Lookup(-843683340)));
		dictionary.Add(StringTable5.Lookup(-844603163), new Glyph3(StringTable5.Lookup(-844603163), 0f, StringTable5.Lookup(-843683135)));
		dictionary.Add(StringTable5.Lookup(-844603046), new Glyph3(StringTable5.Lookup(-844603046), 0f, StringTable5.Lookup(-843682884)));
		dictionary.Add(StringTable5.Lookup(-844602904), new Glyph3(StringTable5.Lookup(-844602904), 0f, StringTable5.Lookup(-843680266)));
		// Ids -844602758, -844602688 and -844602724 take their third argument ids from -844881987,
		// -844882019 and -844883891. Id -844602623 after them has its own.
		dictionary.Add(StringTable5.Lookup(-844602758), new Glyph3(StringTable5.Lookup(-844602758), 0f, StringTable5.Lookup(-844496938)));
		dictionary.Add(StringTable5.Lookup(-844602688), new Glyph3(StringTable5.Lookup(-844602688), 0f, StringTable5.Lookup(-844500514)));
		dictionary.Add(StringTable5.Lookup(-844602724), new Glyph3(StringTable5.Lookup(-844602724), 0f, StringTable5.Lookup(-844498334)));
		dictionary.Add(StringTable5.Lookup(-844602623), new Glyph3(StringTable5.Lookup(-844602623), 0f, StringTable5.Lookup(-843680021)));
		// Ids -844602388, -844600166 and -844599892 take their third argument ids from -844735391,
		// -844881923 and -844883867. Further down, -844600765 takes its id from -844883963.
		dictionary.Add(StringTable5.Lookup(-844602388), new Glyph3(StringTable5.Lookup(-844602388), 0f, StringTable5.Lookup(-844498060)));
		dictionary.Add(StringTable5.Lookup(-844600166), new Glyph3(StringTable5.Lookup(-844600166), 0f, StringTable5.Lookup(-844502562)));
		dictionary.Add(StringTable5.Lookup(-844599892), new Glyph3(StringTable5.Lookup(-844599892), 0f, StringTable5.Lookup(-843709932)));
		dictionary.Add(StringTable5.Lookup(-844599428), new Glyph3(StringTable5.Lookup(-844599428), 0f, StringTable5.Lookup(-843679972)));
		dictionary.Add(StringTable5.Lookup(-844601133), new Glyph3(StringTable5.Lookup(-844601133), 0f, StringTable5.Lookup(-843681571)));
		dictionary.Add(StringTable5.Lookup(-844600765), new Glyph3(StringTable5.Lookup(-844600765), 0f, StringTable5.Lookup(-843706507)));
		dictionary.Add(StringTable5.Lookup(-844600407), new Glyph3(StringTable5.Lookup(-844600407), 0f, StringTable5.Lookup(-843681230)));
		dictionary.Add(StringTable5.Lookup(-844597987), new Glyph3(StringTable5.Lookup(-844597987), 0f, StringTable5.Lookup(-843681007)));
		dictionary.Add(StringTable5.Lookup(-844597859), new Glyph3(StringTable5.Lookup(-844597859), 0f, StringTable5.Lookup(-843678677)));
		dictionary.Add(StringTable5.Lookup(-844597286), new Glyph3(StringTable5.Lookup(-844597286), 0f, StringTable5.Lookup(-843678450)));
		dictionary.Add(StringTable5.Lookup(-844599236), new Glyph3(StringTable5.Lookup(-844599236), 0f, StringTable5.Lookup(-843678193)));
		dictionary.Add(StringTable5.Lookup(-844599003), new Glyph3(StringTable5.Lookup(-844599003), 0f, StringTable5.Lookup(-843677941)));
		dictionary.Add(StringTable5.Lookup(-844598745), new Glyph3(StringTable5.Lookup(-844598745), 0f, StringTable5.Lookup(-843679508)));
		dictionary.Add(StringTable5.Lookup(-844598499), new Glyph3(StringTable5.Lookup(-844598499), 0f, StringTable5.Lookup(-843679257)));
		dictionary.Add(StringTable5.Lookup(-844598357), new Glyph3(StringTable5.Lookup(-844598357), 0f, StringTable5.Lookup(-843678881)));
		dictionary.Add(StringTable5.Lookup(-844596082), new Glyph3(StringTable5.Lookup(-844596082), 0f, StringTable5.Lookup(-843676453)));
		// Takes its third argument id from -844883722. Further down, -844594692 takes its id from
		// -844883834.
		dictionary.Add(StringTable5.Lookup(-844595492), new Glyph3(StringTable5.Lookup(-844595492), 0f, StringTable5.Lookup(-843704857)));
		dictionary.Add(StringTable5.Lookup(-844597009), new Glyph3(StringTable5.Lookup(-844597009), 0f, StringTable5.Lookup(-843676058)));
		dictionary.Add(StringTable5.Lookup(-844596487), new Glyph3(StringTable5.Lookup(-844596487), 0f, StringTable5.Lookup(-843675667)));
		dictionary.Add(StringTable5.Lookup(-844594004), new Glyph3(StringTable5.Lookup(-844594004), 0f, StringTable5.Lookup(-843677561)));
		dictionary.Add(StringTable5.Lookup(-844593195), new Glyph3(StringTable5.Lookup(-844593195), 0f, StringTable5.Lookup(-843677402)));
		dictionary.Add(StringTable5.Lookup(-844594692), new Glyph3(StringTable5.Lookup(-844594692), 0f, StringTable5.Lookup(-843705452)));
		dictionary.Add(StringTable5.Lookup(-844592079), new Glyph3(StringTable5.Lookup(-844592079), 0f, StringTable5.Lookup(-843676978)));
		dictionary.Add(StringTable5.Lookup(-844591252), new Glyph3(StringTable5.Lookup(-844591252), 0f, StringTable5.Lookup(-843674253)));
		dictionary.Add(StringTable5.Lookup(-844592983), new Glyph3(StringTable5.Lookup(-844592983), 0f, StringTable5.Lookup(-843673963)));
		dictionary.Add(StringTable5.Lookup(-844592540), new Glyph3(StringTable5.Lookup(-844592540), 0f, StringTable5.Lookup(-843673646)));
		dictionary.Add(StringTable5.Lookup(-844592346), new Glyph3(StringTable5.Lookup(-844592346), 0f, StringTable5.Lookup(-843675470)));
		dictionary.Add(StringTable5.Lookup(-844589839), new Glyph3(StringTable5.Lookup(-844589839), 0f, StringTable5.Lookup(-843675007)));
		dictionary.Add(StringTable5.Lookup(-844589504), new Glyph3(StringTable5.Lookup(-844589504), 0f, StringTable5.Lookup(-843674714)));
		dictionary.Add(StringTable5.Lookup(-844589546), new Glyph3(StringTable5.Lookup(-844589546), 0f, StringTable5.Lookup(-843672325)));
		// Ids -844589342, -844589262 and -844590918 take their third argument ids from -844728643,
		// -844730138 and -844715193.
		dictionary.Add(StringTable5.Lookup(-844589342), new Glyph3(StringTable5.Lookup(-844589342), 0f, StringTable5.Lookup(-843702068)));
		dictionary.Add(StringTable5.Lookup(-844589225), new Glyph3(StringTable5.Lookup(-844589225), 0f, StringTable5.Lookup(-843672119)));
		dictionary.Add(StringTable5.Lookup(-844589262), new Glyph3(StringTable5.Lookup(-844589262), 0f, StringTable5.Lookup(-843701810)));
		dictionary.Add(StringTable5.Lookup(-844590918), new Glyph3(StringTable5.Lookup(-844590918), 0f, StringTable5.Lookup(-843706215)));
		dictionary.Add(StringTable5.Lookup(-844590532), new Glyph3(StringTable5.Lookup(-844590532), 0f, StringTable5.Lookup(-843672059)));
		dictionary.Add(StringTable5.Lookup(-844590098), new Glyph3(StringTable5.Lookup(-844590098), 0f, StringTable5.Lookup(-843671901)));
		dictionary.Add(StringTable5.Lookup(-844587865), new Glyph3(StringTable5.Lookup(-844587865), 0f, StringTable5.Lookup(-843673503)));
		// Takes its third argument id from -844726322.
		dictionary.Add(StringTable5.Lookup(-844587415), new Glyph3(StringTable5.Lookup(-844587415), 0f, StringTable5.Lookup(-843696856)));
		dictionary.Add(StringTable5.Lookup(-844587087), new Glyph3(StringTable5.Lookup(-844587087), 0f, StringTable5.Lookup(-843672962)));
		dictionary.Add(StringTable5.Lookup(-844588793), new Glyph3(StringTable5.Lookup(-844588793), 0f, StringTable5.Lookup(-843672731)));
		dictionary.Add(StringTable5.Lookup(-844588573), new Glyph3(StringTable5.Lookup(-844588573), 0f, StringTable5.Lookup(-843670511)));
		dictionary.Add(StringTable5.Lookup(-844588178), new Glyph3(StringTable5.Lookup(-844588178), 0f, StringTable5.Lookup(-843670177)));
		dictionary.Add(StringTable5.Lookup(-844585904), new Glyph3(StringTable5.Lookup(-844585904), 0f, StringTable5.Lookup(-843670103)));
		dictionary.Add(StringTable5.Lookup(-844585655), new Glyph3(StringTable5.Lookup(-844585655), 0f, StringTable5.Lookup(-843669854)));
		dictionary.Add(StringTable5.Lookup(-844585382), new Glyph3(StringTable5.Lookup(-844585382), 0f, StringTable5.Lookup(-843671442)));
		dictionary.Add(StringTable5.Lookup(-844585120), new Glyph3(StringTable5.Lookup(-844585120), 0f, StringTable5.Lookup(-843671205)));
		dictionary.Add(StringTable5.Lookup(-844586900), new Glyph3(StringTable5.Lookup(-844586900), 0f, StringTable5.Lookup(-843670844)));
		dictionary.Add(StringTable5.Lookup(-844586716), new Glyph3(StringTable5.Lookup(-844586716), 0f, StringTable5.Lookup(-843668475)));
		// Id -844586260 follows -844586716 directly. The other two tables place -844586436 between
		// them.
		dictionary.Add(StringTable5.Lookup(-844586260), new Glyph3(StringTable5.Lookup(-844586260), 0f, StringTable5.Lookup(-843668178)));
		dictionary.Add(StringTable5.Lookup(-844586069), new Glyph3(StringTable5.Lookup(-844586069), 0f, StringTable5.Lookup(-843667710)));
		dictionary.Add(StringTable5.Lookup(-844583346), new Glyph3(StringTable5.Lookup(-844583346), 0f, StringTable5.Lookup(-843669189)));
		// Id -844583015 follows -844583192 directly. The other two tables place -844583240 between
		// them.
		dictionary.Add(StringTable5.Lookup(-844583192), new Glyph3(StringTable5.Lookup(-844583192), 0f, StringTable5.Lookup(-843666418)));
		dictionary.Add(StringTable5.Lookup(-844583015), new Glyph3(StringTable5.Lookup(-844583015), 0f, StringTable5.Lookup(-843666262)));
		dictionary.Add(StringTable5.Lookup(-844584736), new Glyph3(StringTable5.Lookup(-844584736), 0f, StringTable5.Lookup(-843665987)));
		dictionary.Add(StringTable5.Lookup(-844584802), new Glyph3(StringTable5.Lookup(-844584802), 0f, StringTable5.Lookup(-843665870)));
		dictionary.Add(StringTable5.Lookup(-844584627), new Glyph3(StringTable5.Lookup(-844584627), 0f, StringTable5.Lookup(-843665741)));
		dictionary.Add(StringTable5.Lookup(-844584643), new Glyph3(StringTable5.Lookup(-844584643), 0f, StringTable5.Lookup(-843665660)));
		dictionary.Add(StringTable5.Lookup(-844584529), new Glyph3(StringTable5.Lookup(-844584529), 0f, StringTable5.Lookup(-843665456)));
		dictionary.Add(StringTable5.Lookup(-844584431), new Glyph3(StringTable5.Lookup(-844584431), 0f, StringTable5.Lookup(-843665493)));
		dictionary.Add(StringTable5.Lookup(-844584278), new Glyph3(StringTable5.Lookup(-844584278), 0f, StringTable5.Lookup(-843667416)));
		dictionary.Add(StringTable5.Lookup(-844584131), new Glyph3(StringTable5.Lookup(-844584131), 0f, StringTable5.Lookup(-843667108)));
		dictionary.Add(StringTable5.Lookup(-844581822), new Glyph3(StringTable5.Lookup(-844581822), 0f, StringTable5.Lookup(-843667058)));
		dictionary.Add(StringTable5.Lookup(-844581688), new Glyph3(StringTable5.Lookup(-844581688), 0f, StringTable5.Lookup(-843666938)));
		dictionary.Add(StringTable5.Lookup(-844581706), new Glyph3(StringTable5.Lookup(-844581706), 0f, StringTable5.Lookup(-843666590)));
		// Id -844581207 follows -844581516 directly. The other two tables place -844581574 between
		// them.
		dictionary.Add(StringTable5.Lookup(-844581516), new Glyph3(StringTable5.Lookup(-844581516), 0f, StringTable5.Lookup(-843666458)));
		dictionary.Add(StringTable5.Lookup(-844581207), new Glyph3(StringTable5.Lookup(-844581207), 0f, StringTable5.Lookup(-843664278)));
		// First of the five entries with a nonzero float. 875 is lower than the 1060 and 905 of
		// the other tables, while the four after it are higher than theirs.
		dictionary.Add(StringTable5.Lookup(-844580914), new Glyph3(StringTable5.Lookup(-844580914), 875f, StringTable5.Lookup(-843663950)));
		// 2482 is 2 × 1241 for ids -844580870 and -844582698.
		dictionary.Add(StringTable5.Lookup(-844580870), new Glyph3(StringTable5.Lookup(-844580870), 2482f, StringTable5.Lookup(-843663790)));
		dictionary.Add(StringTable5.Lookup(-844582698), new Glyph3(StringTable5.Lookup(-844582698), 2482f, StringTable5.Lookup(-843665341)));
		// 3723 is 3 × 1241 for the last two ids.
		dictionary.Add(StringTable5.Lookup(-844582642), new Glyph3(StringTable5.Lookup(-844582642), 3723f, StringTable5.Lookup(-843665004)));
		dictionary.Add(StringTable5.Lookup(-844582345), new Glyph3(StringTable5.Lookup(-844582345), 3723f, StringTable5.Lookup(-843664491)));
		// Returned as a new reference; atys stays at 1241 until something assigns it again, and
		// the entries above are not shared with any other call's table.
		return dictionary;
	}
}
