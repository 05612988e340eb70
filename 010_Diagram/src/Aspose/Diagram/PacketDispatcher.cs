/*
 * Turns record type codes read from a byte buffer into RecordBase objects, under one of two
 * numbering schemes chosen by ProtocolLevel. The constructor fills a name-to-code Hashtable with
 * either the legacy or the current codes. ReadFrame and ReadCompactFrame read a 16-bit code when
 * the level is 5 or below and a 32-bit code otherwise. CreateLegacyRecord or CreateCurrentRecord
 * then switch on that code and call a ReadEntryN reader, or an EncodingTable or RecordFactory3
 * method. Each ReadEntryN picks between two record classes with the same level test, while
 * CreateByName goes from name to code to a CreateEntryN factory that builds an empty
 * current-scheme record. Both schemes carry the same N: 16399 (16384 + 15) and 1073741839
 * (1073741824 + 15) both lead to ReadEntry15.
 */
namespace Aspose.Diagram
{
	/// <summary>
	/// The only state is the level and the code table, and the table is built once in the
	/// constructor, so code that needs a different level creates another instance.
	/// </summary>
	internal class PacketDispatcher
	{
		/// <summary>
		/// Set by the constructor, but it is internal and writable, and every reader below reads it
		/// again on each call. Changing it after construction therefore changes which record class
		/// comes back, while the code table stays as it was built.
		/// </summary>
		internal int ProtocolLevel;

		/// <summary>
		/// Keys are the strings returned by StringTable.GetString2 and values are boxed ints. Only
		/// one of the two initializers fills it, once, from the constructor.
		/// </summary>
		private System.Collections.Hashtable codeTable = new System.Collections.Hashtable();

		/// <summary>
		/// Stores the level first, because the readers depend on it, and then builds the name table
		/// for that level.
		/// </summary>
		public PacketDispatcher(int level)
		{
			ProtocolLevel = level;
			// Only the exact value 5 takes the legacy branch; every other value, including 0 and
			// negatives, builds the current table.
			if (level == 5)
			{
				InitializeLegacyCodes();
			}
			else
			{
				InitializeCurrentCodes();
			}
		}

		/// <summary>
		/// Maps each fetched name to a legacy code 16384 + N, where N is the suffix of the
		/// ReadEntryN method that CreateLegacyRecord picks for that code: 16472 = 16384 + 88 leads
		/// to ReadEntry88. Hashtable.Add throws ArgumentException on a repeated key, so all fetched
		/// names must differ and the method must run only once per table.
		/// </summary>
		private void InitializeLegacyCodes()
		{
			GetCodeTable().Add(StringTable.GetString2(-231418597), 16399);
			GetCodeTable().Add(StringTable.GetString2(-231418387), 16472);
			GetCodeTable().Add(StringTable.GetString2(-231418432), 16413);
			GetCodeTable().Add(StringTable.GetString2(-231418406), 16477);
			GetCodeTable().Add(StringTable.GetString2(-231418444), 16548);
			GetCodeTable().Add(StringTable.GetString2(-231418491), 16549);
			GetCodeTable().Add(StringTable.GetString2(-231418776), 16473);
			GetCodeTable().Add(StringTable.GetString2(-231418762), 16402);
			GetCodeTable().Add(StringTable.GetString2(-231418781), 16474);
			GetCodeTable().Add(StringTable.GetString2(-231420984), 16416);
			GetCodeTable().Add(StringTable.GetString2(-231420963), 16419);
			GetCodeTable().Add(StringTable.GetString2(-231420974), 16417);
			GetCodeTable().Add(StringTable.GetString2(-231421018), 16418);
			GetCodeTable().Add(StringTable.GetString2(-231420997), 16566);
			GetCodeTable().Add(StringTable.GetString2(-231421031), 16597);
			GetCodeTable().Add(StringTable.GetString2(-231421332), 16519);
			GetCodeTable().Add(StringTable.GetString2(-231421337), 16595);
			GetCodeTable().Add(StringTable.GetString2(-231421780), 16539);
			GetCodeTable().Add(StringTable.GetString2(-231421789), 16564);
			GetCodeTable().Add(StringTable.GetString2(-231421774), 16479);
			GetCodeTable().Add(StringTable.GetString2(-231421805), 16509);
			GetCodeTable().Add(StringTable.GetString2(-231422081), 16563);
			GetCodeTable().Add(StringTable.GetString2(-231422153), 16421);
			GetCodeTable().Add(StringTable.GetString2(-231422147), 16420);
			GetCodeTable().Add(StringTable.GetString2(-231422206), 16555);
			GetCodeTable().Add(StringTable.GetString2(-231422192), 16535);
			GetCodeTable().Add(StringTable.GetString2(-231433836), 16569);
			GetCodeTable().Add(StringTable.GetString2(-231434136), 16570);
			GetCodeTable().Add(StringTable.GetString2(-231434116), 16571);
			GetCodeTable().Add(StringTable.GetString2(-231434165), 16526);
			GetCodeTable().Add(StringTable.GetString2(-231434150), 16524);
			GetCodeTable().Add(StringTable.GetString2(-231434128), 16442);
			GetCodeTable().Add(StringTable.GetString2(-231434180), 16534);
			GetCodeTable().Add(StringTable.GetString2(-231434198), 16532);
			GetCodeTable().Add(StringTable.GetString2(-231434228), 16582);
			GetCodeTable().Add(StringTable.GetString2(-231434211), 16459);
			GetCodeTable().Add(StringTable.GetString2(-231434008), 16405);
			GetCodeTable().Add(StringTable.GetString2(-231433998), 16506);
			GetCodeTable().Add(StringTable.GetString2(-231434046), 16556);
			GetCodeTable().Add(StringTable.GetString2(-231434068), 16557);
			GetCodeTable().Add(StringTable.GetString2(-231434106), 16550);
			GetCodeTable().Add(StringTable.GetString2(-231434096), 16552);
			GetCodeTable().Add(StringTable.GetString2(-231434398), 16551);
			GetCodeTable().Add(StringTable.GetString2(-231434419), 16553);
			GetCodeTable().Add(StringTable.GetString2(-231434401), 16514);
			GetCodeTable().Add(StringTable.GetString2(-231434413), 16463);
			GetCodeTable().Add(StringTable.GetString2(-231450849), 16439);
			GetCodeTable().Add(StringTable.GetString2(-231454323), 16578);
			GetCodeTable().Add(StringTable.GetString2(-231454312), 16558);
			GetCodeTable().Add(StringTable.GetString2(-231454609), 16586);
			GetCodeTable().Add(StringTable.GetString2(-231454622), 16478);
			GetCodeTable().Add(StringTable.GetString2(-231454602), 16616);
			GetCodeTable().Add(StringTable.GetString2(-231454630), 16538);
			GetCodeTable().Add(StringTable.GetString2(-231454651), 16508);
			GetCodeTable().Add(StringTable.GetString2(-231454679), 16584);
			GetCodeTable().Add(StringTable.GetString2(-231447495), 16464);
			GetCodeTable().Add(StringTable.GetString2(-231447544), 16480);
			GetCodeTable().Add(StringTable.GetString2(-231447522), 16518);
			GetCodeTable().Add(StringTable.GetString2(-231447534), 16449);
			GetCodeTable().Add(StringTable.GetString2(-231447322), 16466);
			GetCodeTable().Add(StringTable.GetString2(-231447303), 16527);
			GetCodeTable().Add(StringTable.GetString2(-231447348), 16516);
			GetCodeTable().Add(StringTable.GetString2(-231447354), 16520);
			GetCodeTable().Add(StringTable.GetString2(-231447336), 16565);
			GetCodeTable().Add(StringTable.GetString2(-231447388), 16540);
			GetCodeTable().Add(StringTable.GetString2(-231419230), 16573);
			GetCodeTable().Add(StringTable.GetString2(-231453837), 16406);
			GetCodeTable().Add(StringTable.GetString2(-231447372), 16512);
			GetCodeTable().Add(StringTable.GetString2(-231447416), 16541);
			GetCodeTable().Add(StringTable.GetString2(-231447399), 16542);
			GetCodeTable().Add(StringTable.GetString2(-231447702), 16476);
			GetCodeTable().Add(StringTable.GetString2(-231447682), 16445);
			GetCodeTable().Add(StringTable.GetString2(-231447696), 16469);
			GetCodeTable().Add(StringTable.GetString2(-231447738), 16467);
			GetCodeTable().Add(StringTable.GetString2(-231447724), 16470);
			GetCodeTable().Add(StringTable.GetString2(-231447771), 16468);
			GetCodeTable().Add(StringTable.GetString2(-231447751), 16559);
			GetCodeTable().Add(StringTable.GetString2(-231447800), 16587);
			GetCodeTable().Add(StringTable.GetString2(-231447805), 16588);
			GetCodeTable().Add(StringTable.GetString2(-231447787), 16572);
			GetCodeTable().Add(StringTable.GetString2(-231447573), 16426);
			GetCodeTable().Add(StringTable.GetString2(-231447556), 16585);
			GetCodeTable().Add(StringTable.GetString2(-231447611), 16546);
			GetCodeTable().Add(StringTable.GetString2(-231447596), 16547);
			GetCodeTable().Add(StringTable.GetString2(-231447637), 16398);
			GetCodeTable().Add(StringTable.GetString2(-231447619), 16427);
			GetCodeTable().Add(StringTable.GetString2(-231447631), 16511);
			GetCodeTable().Add(StringTable.GetString2(-231447674), 16537);
			GetCodeTable().Add(StringTable.GetString2(-231447654), 16522);
			GetCodeTable().Add(StringTable.GetString2(-231447956), 16450);
			GetCodeTable().Add(StringTable.GetString2(-231447940), 16562);
			GetCodeTable().Add(StringTable.GetString2(-231447950), 16577);
			GetCodeTable().Add(StringTable.GetString2(-231447997), 16393);
			GetCodeTable().Add(StringTable.GetString2(-231447979), 16589);
			GetCodeTable().Add(StringTable.GetString2(-231448017), 16528);
			GetCodeTable().Add(StringTable.GetString2(-231448004), 16394);
			GetCodeTable().Add(StringTable.GetString2(-231448010), 16482);
			GetCodeTable().Add(StringTable.GetString2(-231448060), 16531);
			GetCodeTable().Add(StringTable.GetString2(-231448040), 16576);
			GetCodeTable().Add(StringTable.GetString2(-231448045), 16458);
			GetCodeTable().Add(StringTable.GetString2(-231447836), 16415);
			GetCodeTable().Add(StringTable.GetString2(-231447810), 16444);
			GetCodeTable().Add(StringTable.GetString2(-231453924), 16545);
			GetCodeTable().Add(StringTable.GetString2(-231447824), 16507);
			GetCodeTable().Add(StringTable.GetString2(-231447865), 16461);
			GetCodeTable().Add(StringTable.GetString2(-231447854), 16462);
			GetCodeTable().Add(StringTable.GetString2(-231447875), 16460);
			GetCodeTable().Add(StringTable.GetString2(-231453884), 16414);
			GetCodeTable().Add(StringTable.GetString2(-231447921), 16554);
			GetCodeTable().Add(StringTable.GetString2(-231447905), 16567);
			GetCodeTable().Add(StringTable.GetString2(-231448210), 16568);
			GetCodeTable().Add(StringTable.GetString2(-231448193), 16435);
			GetCodeTable().Add(StringTable.GetString2(-231448207), 16403);
			GetCodeTable().Add(StringTable.GetString2(-231448246), 16513);
			GetCodeTable().Add(StringTable.GetString2(-231448230), 16396);
			GetCodeTable().Add(StringTable.GetString2(-231448275), 16397);
			GetCodeTable().Add(StringTable.GetString2(-231448288), 16395);
			GetCodeTable().Add(StringTable.GetString2(-231453920), 16543);
			GetCodeTable().Add(StringTable.GetString2(-231448262), 16400);
			GetCodeTable().Add(StringTable.GetString2(-231448308), 16594);
			GetCodeTable().Add(StringTable.GetString2(-231453831), 16404);
			GetCodeTable().Add(StringTable.GetString2(-231448293), 16428);
			GetCodeTable().Add(StringTable.GetString2(-231448082), 16481);
			GetCodeTable().Add(StringTable.GetString2(-231448067), 16517);
			GetCodeTable().Add(StringTable.GetString2(-231448073), 16433);
			GetCodeTable().Add(StringTable.GetString2(-231448119), 16590);
			GetCodeTable().Add(StringTable.GetString2(-231448097), 16591);
			GetCodeTable().Add(StringTable.GetString2(-231448110), 16599);
			GetCodeTable().Add(StringTable.GetString2(-231423650), 16515);
			GetCodeTable().Add(StringTable.GetString2(-231448160), 16592);
			GetCodeTable().Add(StringTable.GetString2(-231448140), 16447);
			GetCodeTable().Add(StringTable.GetString2(-231448184), 16505);
			GetCodeTable().Add(StringTable.GetString2(-231448172), 16465);
			GetCodeTable().Add(StringTable.GetString2(-231448469), 16583);
			GetCodeTable().Add(StringTable.GetString2(-231448454), 16521);
			GetCodeTable().Add(StringTable.GetString2(-231448500), 16529);
			GetCodeTable().Add(StringTable.GetString2(-231448511), 16602);
			GetCodeTable().Add(StringTable.GetString2(-231448532), 16601);
			GetCodeTable().Add(StringTable.GetString2(-231448513), 16600);
			GetCodeTable().Add(StringTable.GetString2(-231448562), 16510);
			GetCodeTable().Add(StringTable.GetString2(-231448575), 16605);
			GetCodeTable().Add(StringTable.GetString2(-231448555), 16581);
			GetCodeTable().Add(StringTable.GetString2(-231448347), 16475);
			GetCodeTable().Add(StringTable.GetString2(-231448328), 16423);
			GetCodeTable().Add(StringTable.GetString2(-231448333), 16422);
			GetCodeTable().Add(StringTable.GetString2(-231448379), 16401);
			GetCodeTable().Add(StringTable.GetString2(-231448360), 16580);
			GetCodeTable().Add(StringTable.GetString2(-231448408), 16579);
			GetCodeTable().Add(StringTable.GetString2(-231448386), 16560);
			GetCodeTable().Add(StringTable.GetString2(-231448436), 16596);
			GetCodeTable().Add(StringTable.GetString2(-231448419), 16392);
			GetCodeTable().Add(StringTable.GetString2(-231448425), 16425);
			GetCodeTable().Add(StringTable.GetString2(-231465110), 16424);
			GetCodeTable().Add(StringTable.GetString2(-231465092), 16430);
			GetCodeTable().Add(StringTable.GetString2(-231465139), 16429);
			GetCodeTable().Add(StringTable.GetString2(-231465123), 16525);
			GetCodeTable().Add(StringTable.GetString2(-231465171), 16443);
			GetCodeTable().Add(StringTable.GetString2(-231465184), 16604);
			GetCodeTable().Add(StringTable.GetString2(-231465157), 16561);
			GetCodeTable().Add(StringTable.GetString2(-231465201), 16593);
			GetCodeTable().Add(StringTable.GetString2(-231465214), 16448);
			GetCodeTable().Add(StringTable.GetString2(-231465194), 16575);
			GetCodeTable().Add(StringTable.GetString2(-231464987), 16574);
			GetCodeTable().Add(StringTable.GetString2(-231464968), 16598);
			GetCodeTable().Add(StringTable.GetString2(-231465010), 16536);
			GetCodeTable().Add(StringTable.GetString2(-231465022), 16484);
			GetCodeTable().Add(StringTable.GetString2(-231465001), 16523);
			GetCodeTable().Add(StringTable.GetString2(-231465047), 16533);
			GetCodeTable().Add(StringTable.GetString2(-231465025), 16530);
			GetCodeTable().Add(StringTable.GetString2(-231465038), 16499);
			GetCodeTable().Add(StringTable.GetString2(-231465085), 16496);
			GetCodeTable().Add(StringTable.GetString2(-231465069), 16446);
			GetCodeTable().Add(StringTable.GetString2(-231465370), 16434);
			GetCodeTable().Add(StringTable.GetString2(-231465356), 16436);
			GetCodeTable().Add(StringTable.GetString2(-231465407), 16437);
			GetCodeTable().Add(StringTable.GetString2(-231465428), 16494);
			GetCodeTable().Add(StringTable.GetString2(-231465409), 16495);
			GetCodeTable().Add(StringTable.GetString2(-231465462), 16504);
			GetCodeTable().Add(StringTable.GetString2(-231465451), 16493);
			GetCodeTable().Add(StringTable.GetString2(-231465248), 16489);
			GetCodeTable().Add(StringTable.GetString2(-231465225), 16491);
			GetCodeTable().Add(StringTable.GetString2(-231465274), 16485);
			GetCodeTable().Add(StringTable.GetString2(-231465259), 16487);
			GetCodeTable().Add(StringTable.GetString2(-231465308), 16490);
			GetCodeTable().Add(StringTable.GetString2(-231465285), 16492);
			GetCodeTable().Add(StringTable.GetString2(-231465334), 16486);
			GetCodeTable().Add(StringTable.GetString2(-231465319), 16488);
			GetCodeTable().Add(StringTable.GetString2(-231465624), 16502);
			GetCodeTable().Add(StringTable.GetString2(-231465601), 16503);
			GetCodeTable().Add(StringTable.GetString2(-231465650), 16500);
			GetCodeTable().Add(StringTable.GetString2(-231465635), 16501);
		}

		/// <summary>
		/// Uses the same keys in the same order as the legacy list, but the values are 1073741824
		/// (2^30) + N. The first pair, 16399 and 1073741839, differs by 1073725440. The largest
		/// value here is 1073742056, N = 232. CreateByName's switch matches these values.
		/// </summary>
		private void InitializeCurrentCodes()
		{
			GetCodeTable().Add(StringTable.GetString2(-231418597), 1073741839);
			GetCodeTable().Add(StringTable.GetString2(-231418387), 1073741912);
			GetCodeTable().Add(StringTable.GetString2(-231418432), 1073741853);
			GetCodeTable().Add(StringTable.GetString2(-231418406), 1073741917);
			GetCodeTable().Add(StringTable.GetString2(-231418444), 1073741988);
			GetCodeTable().Add(StringTable.GetString2(-231418491), 1073741989);
			GetCodeTable().Add(StringTable.GetString2(-231418776), 1073741913);
			GetCodeTable().Add(StringTable.GetString2(-231418762), 1073741842);
			GetCodeTable().Add(StringTable.GetString2(-231418781), 1073741914);
			GetCodeTable().Add(StringTable.GetString2(-231420984), 1073741856);
			GetCodeTable().Add(StringTable.GetString2(-231420963), 1073741859);
			GetCodeTable().Add(StringTable.GetString2(-231420974), 1073741857);
			GetCodeTable().Add(StringTable.GetString2(-231421018), 1073741858);
			GetCodeTable().Add(StringTable.GetString2(-231420997), 1073742006);
			GetCodeTable().Add(StringTable.GetString2(-231421031), 1073742037);
			GetCodeTable().Add(StringTable.GetString2(-231421332), 1073741959);
			GetCodeTable().Add(StringTable.GetString2(-231421337), 1073742035);
			GetCodeTable().Add(StringTable.GetString2(-231421780), 1073741979);
			GetCodeTable().Add(StringTable.GetString2(-231421789), 1073742004);
			GetCodeTable().Add(StringTable.GetString2(-231421774), 1073741919);
			GetCodeTable().Add(StringTable.GetString2(-231421805), 1073741949);
			GetCodeTable().Add(StringTable.GetString2(-231422081), 1073742003);
			GetCodeTable().Add(StringTable.GetString2(-231422153), 1073741861);
			GetCodeTable().Add(StringTable.GetString2(-231422147), 1073741860);
			GetCodeTable().Add(StringTable.GetString2(-231422206), 1073741995);
			GetCodeTable().Add(StringTable.GetString2(-231422192), 1073741975);
			GetCodeTable().Add(StringTable.GetString2(-231433836), 1073742009);
			GetCodeTable().Add(StringTable.GetString2(-231434136), 1073742010);
			GetCodeTable().Add(StringTable.GetString2(-231434116), 1073742011);
			GetCodeTable().Add(StringTable.GetString2(-231434165), 1073741966);
			GetCodeTable().Add(StringTable.GetString2(-231434150), 1073741964);
			GetCodeTable().Add(StringTable.GetString2(-231434128), 1073741882);
			GetCodeTable().Add(StringTable.GetString2(-231434180), 1073741974);
			GetCodeTable().Add(StringTable.GetString2(-231434198), 1073741972);
			GetCodeTable().Add(StringTable.GetString2(-231434228), 1073742022);
			GetCodeTable().Add(StringTable.GetString2(-231434211), 1073741899);
			GetCodeTable().Add(StringTable.GetString2(-231434008), 1073741845);
			GetCodeTable().Add(StringTable.GetString2(-231433998), 1073741946);
			GetCodeTable().Add(StringTable.GetString2(-231434046), 1073741996);
			GetCodeTable().Add(StringTable.GetString2(-231434068), 1073741997);
			GetCodeTable().Add(StringTable.GetString2(-231434106), 1073741990);
			GetCodeTable().Add(StringTable.GetString2(-231434096), 1073741992);
			GetCodeTable().Add(StringTable.GetString2(-231434398), 1073741991);
			GetCodeTable().Add(StringTable.GetString2(-231434419), 1073741993);
			GetCodeTable().Add(StringTable.GetString2(-231434401), 1073741954);
			GetCodeTable().Add(StringTable.GetString2(-231434413), 1073741903);
			GetCodeTable().Add(StringTable.GetString2(-231450849), 1073741879);
			GetCodeTable().Add(StringTable.GetString2(-231454323), 1073742018);
			GetCodeTable().Add(StringTable.GetString2(-231454312), 1073741998);
			GetCodeTable().Add(StringTable.GetString2(-231454609), 1073742026);
			GetCodeTable().Add(StringTable.GetString2(-231454622), 1073741918);
			GetCodeTable().Add(StringTable.GetString2(-231454602), 1073742056);
			GetCodeTable().Add(StringTable.GetString2(-231454630), 1073741978);
			GetCodeTable().Add(StringTable.GetString2(-231454651), 1073741948);
			GetCodeTable().Add(StringTable.GetString2(-231454679), 1073742024);
			GetCodeTable().Add(StringTable.GetString2(-231447495), 1073741904);
			GetCodeTable().Add(StringTable.GetString2(-231447544), 1073741920);
			GetCodeTable().Add(StringTable.GetString2(-231447522), 1073741958);
			GetCodeTable().Add(StringTable.GetString2(-231447534), 1073741889);
			GetCodeTable().Add(StringTable.GetString2(-231447322), 1073741906);
			GetCodeTable().Add(StringTable.GetString2(-231447303), 1073741967);
			GetCodeTable().Add(StringTable.GetString2(-231447348), 1073741956);
			GetCodeTable().Add(StringTable.GetString2(-231447354), 1073741960);
			GetCodeTable().Add(StringTable.GetString2(-231447336), 1073742005);
			GetCodeTable().Add(StringTable.GetString2(-231447388), 1073741980);
			GetCodeTable().Add(StringTable.GetString2(-231419230), 1073742013);
			GetCodeTable().Add(StringTable.GetString2(-231453837), 1073741846);
			GetCodeTable().Add(StringTable.GetString2(-231447372), 1073741952);
			GetCodeTable().Add(StringTable.GetString2(-231447416), 1073741981);
			GetCodeTable().Add(StringTable.GetString2(-231447399), 1073741982);
			GetCodeTable().Add(StringTable.GetString2(-231447702), 1073741916);
			GetCodeTable().Add(StringTable.GetString2(-231447682), 1073741885);
			GetCodeTable().Add(StringTable.GetString2(-231447696), 1073741909);
			GetCodeTable().Add(StringTable.GetString2(-231447738), 1073741907);
			GetCodeTable().Add(StringTable.GetString2(-231447724), 1073741910);
			GetCodeTable().Add(StringTable.GetString2(-231447771), 1073741908);
			GetCodeTable().Add(StringTable.GetString2(-231447751), 1073741999);
			GetCodeTable().Add(StringTable.GetString2(-231447800), 1073742027);
			GetCodeTable().Add(StringTable.GetString2(-231447805), 1073742028);
			GetCodeTable().Add(StringTable.GetString2(-231447787), 1073742012);
			GetCodeTable().Add(StringTable.GetString2(-231447573), 1073741866);
			GetCodeTable().Add(StringTable.GetString2(-231447556), 1073742025);
			GetCodeTable().Add(StringTable.GetString2(-231447611), 1073741986);
			GetCodeTable().Add(StringTable.GetString2(-231447596), 1073741987);
			GetCodeTable().Add(StringTable.GetString2(-231447637), 1073741838);
			GetCodeTable().Add(StringTable.GetString2(-231447619), 1073741867);
			GetCodeTable().Add(StringTable.GetString2(-231447631), 1073741951);
			GetCodeTable().Add(StringTable.GetString2(-231447674), 1073741977);
			GetCodeTable().Add(StringTable.GetString2(-231447654), 1073741962);
			GetCodeTable().Add(StringTable.GetString2(-231447956), 1073741890);
			GetCodeTable().Add(StringTable.GetString2(-231447940), 1073742002);
			GetCodeTable().Add(StringTable.GetString2(-231447950), 1073742017);
			GetCodeTable().Add(StringTable.GetString2(-231447997), 1073741833);
			GetCodeTable().Add(StringTable.GetString2(-231447979), 1073742029);
			GetCodeTable().Add(StringTable.GetString2(-231448017), 1073741968);
			GetCodeTable().Add(StringTable.GetString2(-231448004), 1073741834);
			GetCodeTable().Add(StringTable.GetString2(-231448010), 1073741922);
			GetCodeTable().Add(StringTable.GetString2(-231448060), 1073741971);
			GetCodeTable().Add(StringTable.GetString2(-231448040), 1073742016);
			GetCodeTable().Add(StringTable.GetString2(-231448045), 1073741898);
			GetCodeTable().Add(StringTable.GetString2(-231447836), 1073741855);
			GetCodeTable().Add(StringTable.GetString2(-231447810), 1073741884);
			GetCodeTable().Add(StringTable.GetString2(-231453924), 1073741985);
			GetCodeTable().Add(StringTable.GetString2(-231447824), 1073741947);
			GetCodeTable().Add(StringTable.GetString2(-231447865), 1073741901);
			GetCodeTable().Add(StringTable.GetString2(-231447854), 1073741902);
			GetCodeTable().Add(StringTable.GetString2(-231447875), 1073741900);
			GetCodeTable().Add(StringTable.GetString2(-231453884), 1073741854);
			GetCodeTable().Add(StringTable.GetString2(-231447921), 1073741994);
			GetCodeTable().Add(StringTable.GetString2(-231447905), 1073742007);
			GetCodeTable().Add(StringTable.GetString2(-231448210), 1073742008);
			GetCodeTable().Add(StringTable.GetString2(-231448193), 1073741875);
			GetCodeTable().Add(StringTable.GetString2(-231448207), 1073741843);
			GetCodeTable().Add(StringTable.GetString2(-231448246), 1073741953);
			GetCodeTable().Add(StringTable.GetString2(-231448230), 1073741836);
			GetCodeTable().Add(StringTable.GetString2(-231448275), 1073741837);
			GetCodeTable().Add(StringTable.GetString2(-231448288), 1073741835);
			GetCodeTable().Add(StringTable.GetString2(-231453920), 1073741983);
			GetCodeTable().Add(StringTable.GetString2(-231448262), 1073741840);
			GetCodeTable().Add(StringTable.GetString2(-231448308), 1073742034);
			GetCodeTable().Add(StringTable.GetString2(-231453831), 1073741844);
			GetCodeTable().Add(StringTable.GetString2(-231448293), 1073741868);
			GetCodeTable().Add(StringTable.GetString2(-231448082), 1073741921);
			GetCodeTable().Add(StringTable.GetString2(-231448067), 1073741957);
			GetCodeTable().Add(StringTable.GetString2(-231448073), 1073741873);
			GetCodeTable().Add(StringTable.GetString2(-231448119), 1073742030);
			GetCodeTable().Add(StringTable.GetString2(-231448097), 1073742031);
			GetCodeTable().Add(StringTable.GetString2(-231448110), 1073742039);
			GetCodeTable().Add(StringTable.GetString2(-231423650), 1073741955);
			GetCodeTable().Add(StringTable.GetString2(-231448160), 1073742032);
			GetCodeTable().Add(StringTable.GetString2(-231448140), 1073741887);
			GetCodeTable().Add(StringTable.GetString2(-231448184), 1073741945);
			GetCodeTable().Add(StringTable.GetString2(-231448172), 1073741905);
			GetCodeTable().Add(StringTable.GetString2(-231448469), 1073742023);
			GetCodeTable().Add(StringTable.GetString2(-231448454), 1073741961);
			GetCodeTable().Add(StringTable.GetString2(-231448500), 1073741969);
			GetCodeTable().Add(StringTable.GetString2(-231448511), 1073742042);
			GetCodeTable().Add(StringTable.GetString2(-231448532), 1073742041);
			GetCodeTable().Add(StringTable.GetString2(-231448513), 1073742040);
			GetCodeTable().Add(StringTable.GetString2(-231448562), 1073741950);
			GetCodeTable().Add(StringTable.GetString2(-231448575), 1073742045);
			GetCodeTable().Add(StringTable.GetString2(-231448555), 1073742021);
			GetCodeTable().Add(StringTable.GetString2(-231448347), 1073741915);
			GetCodeTable().Add(StringTable.GetString2(-231448328), 1073741863);
			GetCodeTable().Add(StringTable.GetString2(-231448333), 1073741862);
			GetCodeTable().Add(StringTable.GetString2(-231448379), 1073741841);
			GetCodeTable().Add(StringTable.GetString2(-231448360), 1073742020);
			GetCodeTable().Add(StringTable.GetString2(-231448408), 1073742019);
			GetCodeTable().Add(StringTable.GetString2(-231448386), 1073742000);
			GetCodeTable().Add(StringTable.GetString2(-231448436), 1073742036);
			GetCodeTable().Add(StringTable.GetString2(-231448419), 1073741832);
			GetCodeTable().Add(StringTable.GetString2(-231448425), 1073741865);
			GetCodeTable().Add(StringTable.GetString2(-231465110), 1073741864);
			GetCodeTable().Add(StringTable.GetString2(-231465092), 1073741870);
			GetCodeTable().Add(StringTable.GetString2(-231465139), 1073741869);
			GetCodeTable().Add(StringTable.GetString2(-231465123), 1073741965);
			GetCodeTable().Add(StringTable.GetString2(-231465171), 1073741883);
			GetCodeTable().Add(StringTable.GetString2(-231465184), 1073742044);
			GetCodeTable().Add(StringTable.GetString2(-231465157), 1073742001);
			GetCodeTable().Add(StringTable.GetString2(-231465201), 1073742033);
			GetCodeTable().Add(StringTable.GetString2(-231465214), 1073741888);
			GetCodeTable().Add(StringTable.GetString2(-231465194), 1073742015);
			GetCodeTable().Add(StringTable.GetString2(-231464987), 1073742014);
			GetCodeTable().Add(StringTable.GetString2(-231464968), 1073742038);
			GetCodeTable().Add(StringTable.GetString2(-231465010), 1073741976);
			GetCodeTable().Add(StringTable.GetString2(-231465022), 1073741924);
			GetCodeTable().Add(StringTable.GetString2(-231465001), 1073741963);
			GetCodeTable().Add(StringTable.GetString2(-231465047), 1073741973);
			GetCodeTable().Add(StringTable.GetString2(-231465025), 1073741970);
			GetCodeTable().Add(StringTable.GetString2(-231465038), 1073741939);
			GetCodeTable().Add(StringTable.GetString2(-231465085), 1073741936);
			GetCodeTable().Add(StringTable.GetString2(-231465069), 1073741886);
			GetCodeTable().Add(StringTable.GetString2(-231465370), 1073741874);
			GetCodeTable().Add(StringTable.GetString2(-231465356), 1073741876);
			GetCodeTable().Add(StringTable.GetString2(-231465407), 1073741877);
			GetCodeTable().Add(StringTable.GetString2(-231465428), 1073741934);
			GetCodeTable().Add(StringTable.GetString2(-231465409), 1073741935);
			GetCodeTable().Add(StringTable.GetString2(-231465462), 1073741944);
			GetCodeTable().Add(StringTable.GetString2(-231465451), 1073741933);
			GetCodeTable().Add(StringTable.GetString2(-231465248), 1073741929);
			GetCodeTable().Add(StringTable.GetString2(-231465225), 1073741931);
			GetCodeTable().Add(StringTable.GetString2(-231465274), 1073741925);
			GetCodeTable().Add(StringTable.GetString2(-231465259), 1073741927);
			GetCodeTable().Add(StringTable.GetString2(-231465308), 1073741930);
			GetCodeTable().Add(StringTable.GetString2(-231465285), 1073741932);
			GetCodeTable().Add(StringTable.GetString2(-231465334), 1073741926);
			GetCodeTable().Add(StringTable.GetString2(-231465319), 1073741928);
			GetCodeTable().Add(StringTable.GetString2(-231465624), 1073741942);
			GetCodeTable().Add(StringTable.GetString2(-231465601), 1073741943);
			GetCodeTable().Add(StringTable.GetString2(-231465650), 1073741940);
			GetCodeTable().Add(StringTable.GetString2(-231465635), 1073741941);
		}

		/// <summary>
		/// Returns the live table and not a copy, so entries a caller adds or removes change what
		/// CreateByName finds. Every access inside this class also goes through this method.
		/// </summary>
		public System.Collections.Hashtable GetCodeTable()
		{
			return codeTable;
		}

		/// <summary>
		/// Reads the type code at a fixed distance from the frame start and passes the unchanged
		/// start offset to the matching factory. With offset 100 at level 5 or below, the 16-bit
		/// code comes from bytes 102–103; above level 5, the 32-bit code comes from bytes 105–108.
		/// A code that no case matches yields null.
		/// </summary>
		public RecordBase ReadFrame(byte[] data, int offset)
		{
			int code;
			if (ProtocolLevel <= 5)
			{
				// Legacy codes here lie between 16392 and 16637, all below 32767, so they fit a
				// positive 16-bit value.
				code = BinaryConverter.ReadInt16(data, offset + 2);
				return CreateLegacyRecord(code, data, offset);
			}
			// Current codes are 2^30 + N and need 32 bits; in a full frame they also start three
			// bytes later than legacy codes.
			code = BinaryConverter.ReadInt32(data, offset + 5);
			return CreateCurrentRecord(code, data, offset);
		}

		/// <summary>
		/// Dispatches the same way as ReadFrame, but the code sits right after the first byte at
		/// both levels. With offset 100, the 16-bit code comes from bytes 101–102, or the 32-bit
		/// code from bytes 101–104. The factories still get the frame start, so a reader that takes
		/// data and offset starts from the same place whichever entry point was used.
		/// </summary>
		public RecordBase ReadCompactFrame(byte[] data, int offset)
		{
			int code;
			if (ProtocolLevel <= 5)
			{
				code = BinaryConverter.ReadInt16(data, offset + 1);
				return CreateLegacyRecord(code, data, offset);
			}
			code = BinaryConverter.ReadInt32(data, offset + 1);
			return CreateCurrentRecord(code, data, offset);
		}

		/// <summary>
		/// Builds an empty record from a name: the table gives the code, and the switch picks a
		/// CreateEntryN factory that ignores both ProtocolLevel and any buffer. The result is null
		/// when the name is absent or its code has no case. Hashtable.ContainsKey throws
		/// ArgumentNullException for a null name.
		/// </summary>
		public RecordBase CreateByName(string name)
		{
			RecordBase record = null;
			if (GetCodeTable().ContainsKey(name))
			{
				// Add stored the value as a boxed int, so this unboxing cast works for entries the
				// initializers put in. A non-int value added through GetCodeTable would throw
				// InvalidCastException here.
				int code = (int)GetCodeTable()[name];
				switch (code)
				{
				// 1073741839 − 1073741824 = 15, so this case calls CreateEntry15. The other
				// CreateEntryN cases pair codes and suffixes the same way, for example 1073741912
				// with CreateEntry88.
				case 1073741839:
					record = CreateEntry15();
					break;
				case 1073741912:
					record = CreateEntry88();
					break;
				case 1073741853:
					record = CreateEntry29();
					break;
				case 1073741917:
					record = CreateEntry93();
					break;
				case 1073741988:
					record = CreateEntry164();
					break;
				case 1073741989:
					record = CreateEntry165();
					break;
				case 1073741913:
					record = CreateEntry89();
					break;
				case 1073741842:
					record = CreateEntry18();
					break;
				case 1073741914:
					record = CreateEntry90();
					break;
				case 1073741856:
					record = CreateEntry32();
					break;
				case 1073741859:
					record = CreateEntry35();
					break;
				case 1073741857:
					record = CreateEntry33();
					break;
				case 1073741858:
					record = CreateEntry34();
					break;
				case 1073742006:
					record = CreateEntry182();
					break;
				case 1073742037:
					record = CreateEntry213();
					break;
				case 1073741959:
					record = CreateEntry135();
					break;
				case 1073742035:
					record = CreateEntry211();
					break;
				case 1073741979:
					record = CreateEntry155();
					break;
				case 1073742004:
					record = CreateEntry180();
					break;
				case 1073741919:
					record = CreateEntry95();
					break;
				case 1073741949:
					record = CreateEntry125();
					break;
				case 1073742003:
					record = CreateEntry179();
					break;
				case 1073741861:
					record = CreateEntry37();
					break;
				case 1073741860:
					record = CreateEntry36();
					break;
				case 1073741995:
					record = CreateEntry171();
					break;
				case 1073741975:
					record = CreateEntry151();
					break;
				case 1073742009:
					record = CreateEntry185();
					break;
				case 1073742010:
					record = CreateEntry186();
					break;
				case 1073742011:
					record = CreateEntry187();
					break;
				case 1073741966:
					record = CreateEntry142();
					break;
				case 1073741964:
					record = CreateEntry140();
					break;
				case 1073741882:
					record = CreateEntry58();
					break;
				case 1073741974:
					record = CreateEntry150();
					break;
				case 1073741972:
					record = CreateEntry148();
					break;
				case 1073742022:
					record = CreateEntry198();
					break;
				case 1073741899:
					record = CreateEntry75();
					break;
				case 1073741845:
					record = CreateEntry21();
					break;
				case 1073741946:
					record = CreateEntry122();
					break;
				case 1073741996:
					record = CreateEntry172();
					break;
				case 1073741997:
					record = CreateEntry173();
					break;
				case 1073741990:
					record = CreateEntry166();
					break;
				case 1073741992:
					record = CreateEntry168();
					break;
				case 1073741991:
					record = CreateEntry167();
					break;
				case 1073741993:
					record = CreateEntry169();
					break;
				case 1073741954:
					record = CreateEntry130();
					break;
				case 1073741903:
					record = CreateEntry79();
					break;
				case 1073741879:
					record = CreateEntry55();
					break;
				case 1073742018:
					record = CreateEntry194();
					break;
				case 1073741998:
					record = CreateEntry174();
					break;
				case 1073742026:
					record = CreateEntry202();
					break;
				case 1073741918:
					record = CreateEntry94();
					break;
				case 1073742056:
					record = CreateEntry232();
					break;
				case 1073741978:
					record = CreateEntry154();
					break;
				case 1073741948:
					record = CreateEntry124();
					break;
				case 1073742024:
					record = CreateEntry200();
					break;
				case 1073741904:
					record = CreateEntry80();
					break;
				case 1073741920:
					record = CreateEntry96();
					break;
				case 1073741958:
					record = CreateEntry134();
					break;
				case 1073741889:
					record = CreateEntry65();
					break;
				case 1073741906:
					record = CreateEntry82();
					break;
				case 1073741967:
					record = CreateEntry143();
					break;
				case 1073741956:
					record = CreateEntry132();
					break;
				case 1073741960:
					record = CreateEntry136();
					break;
				case 1073742005:
					record = CreateEntry181();
					break;
				case 1073741980:
					record = CreateEntry156();
					break;
				case 1073742013:
					record = CreateEntry189();
					break;
				case 1073741846:
					record = CreateEntry22();
					break;
				case 1073741952:
					record = CreateEntry128();
					break;
				case 1073741981:
					record = CreateEntry157();
					break;
				case 1073741982:
					record = CreateEntry158();
					break;
				case 1073741916:
					record = CreateEntry92();
					break;
				case 1073741885:
					record = CreateEntry61();
					break;
				case 1073741909:
					record = CreateEntry85();
					break;
				case 1073741907:
					record = CreateEntry83();
					break;
				case 1073741910:
					record = CreateEntry86();
					break;
				case 1073741908:
					record = CreateEntry84();
					break;
				case 1073741999:
					record = CreateEntry175();
					break;
				case 1073742027:
					record = CreateEntry203();
					break;
				case 1073742028:
					record = CreateEntry204();
					break;
				case 1073742012:
					record = CreateEntry188();
					break;
				case 1073741866:
					record = CreateEntry42();
					break;
				case 1073742025:
					record = CreateEntry201();
					break;
				case 1073741986:
					record = CreateEntry162();
					break;
				case 1073741987:
					record = CreateEntry163();
					break;
				case 1073741838:
					record = CreateEntry14();
					break;
				case 1073741867:
					record = CreateEntry43();
					break;
				case 1073741951:
					record = CreateEntry127();
					break;
				case 1073741977:
					record = CreateEntry153();
					break;
				case 1073741962:
					record = CreateEntry138();
					break;
				case 1073741890:
					record = CreateEntry66();
					break;
				case 1073742002:
					record = CreateEntry178();
					break;
				case 1073742017:
					record = CreateEntry193();
					break;
				case 1073741833:
					record = CreateEntry9();
					break;
				case 1073742029:
					record = CreateEntry205();
					break;
				case 1073741968:
					record = CreateEntry144();
					break;
				case 1073741834:
					record = CreateEntry10();
					break;
				case 1073741922:
					record = CreateEntry98();
					break;
				case 1073741971:
					record = CreateEntry147();
					break;
				case 1073742016:
					record = CreateEntry192();
					break;
				case 1073741898:
					record = CreateEntry74();
					break;
				case 1073741855:
					record = CreateEntry31();
					break;
				case 1073741884:
					record = CreateEntry60();
					break;
				case 1073741985:
					record = CreateEntry161();
					break;
				case 1073741947:
					record = CreateEntry123();
					break;
				case 1073741901:
					record = CreateEntry77();
					break;
				case 1073741902:
					record = CreateEntry78();
					break;
				case 1073741900:
					record = CreateEntry76();
					break;
				case 1073741854:
					record = CreateEntry30();
					break;
				case 1073741994:
					record = CreateEntry170();
					break;
				case 1073742007:
					record = CreateEntry183();
					break;
				case 1073742008:
					record = CreateEntry184();
					break;
				case 1073741875:
					record = CreateEntry51();
					break;
				case 1073741843:
					record = CreateEntry19();
					break;
				case 1073741953:
					record = CreateEntry129();
					break;
				case 1073741836:
					record = CreateEntry12();
					break;
				case 1073741837:
					record = CreateEntry13();
					break;
				case 1073741835:
					record = CreateEntry11();
					break;
				case 1073741983:
					record = CreateEntry159();
					break;
				case 1073741840:
					record = CreateEntry16();
					break;
				case 1073742034:
					record = CreateEntry210();
					break;
				case 1073741844:
					record = CreateEntry20();
					break;
				case 1073741868:
					record = CreateEntry44();
					break;
				case 1073741921:
					record = CreateEntry97();
					break;
				case 1073741957:
					record = CreateEntry133();
					break;
				case 1073741873:
					record = CreateEntry49();
					break;
				case 1073742030:
					record = CreateEntry206();
					break;
				case 1073742031:
					record = CreateEntry207();
					break;
				case 1073742039:
					record = CreateEntry215();
					break;
				case 1073741955:
					record = CreateEntry131();
					break;
				case 1073742032:
					record = CreateEntry208();
					break;
				case 1073741887:
					record = CreateEntry63();
					break;
				case 1073741945:
					record = CreateEntry121();
					break;
				case 1073741905:
					record = CreateEntry81();
					break;
				case 1073742023:
					record = CreateEntry199();
					break;
				case 1073741961:
					record = CreateEntry137();
					break;
				case 1073741969:
					record = CreateEntry145();
					break;
				case 1073742042:
					record = CreateEntry218();
					break;
				case 1073742041:
					record = CreateEntry217();
					break;
				case 1073742040:
					record = CreateEntry216();
					break;
				case 1073741950:
					record = CreateEntry126();
					break;
				case 1073742045:
					record = CreateEntry221();
					break;
				case 1073742021:
					record = CreateEntry197();
					break;
				case 1073741915:
					record = CreateEntry91();
					break;
				case 1073741863:
					record = CreateEntry39();
					break;
				case 1073741862:
					record = CreateEntry38();
					break;
				case 1073741841:
					record = CreateEntry17();
					break;
				case 1073742020:
					record = CreateEntry196();
					break;
				case 1073742019:
					record = CreateEntry195();
					break;
				case 1073742000:
					record = CreateEntry176();
					break;
				case 1073742036:
					record = CreateEntry212();
					break;
				case 1073741832:
					record = CreateEntry8();
					break;
				case 1073741865:
					record = CreateEntry41();
					break;
				case 1073741864:
					record = CreateEntry40();
					break;
				case 1073741870:
					record = CreateEntry46();
					break;
				case 1073741869:
					record = CreateEntry45();
					break;
				case 1073741965:
					record = CreateEntry141();
					break;
				case 1073741883:
					record = CreateEntry59();
					break;
				case 1073742044:
					record = CreateEntry220();
					break;
				case 1073742001:
					record = CreateEntry177();
					break;
				case 1073742033:
					record = CreateEntry209();
					break;
				case 1073741888:
					record = CreateEntry64();
					break;
				case 1073742015:
					record = CreateEntry191();
					break;
				case 1073742014:
					record = CreateEntry190();
					break;
				case 1073742038:
					record = CreateEntry214();
					break;
				case 1073741976:
					record = CreateEntry152();
					break;
				case 1073741924:
					record = CreateEntry100();
					break;
				case 1073741963:
					record = CreateEntry139();
					break;
				case 1073741973:
					record = CreateEntry149();
					break;
				case 1073741970:
					record = CreateEntry146();
					break;
				case 1073741939:
					record = CreateEntry115();
					break;
				case 1073741936:
					record = CreateEntry112();
					break;
				case 1073741886:
					record = CreateEntry62();
					break;
				case 1073741874:
					record = CreateEntry50();
					break;
				case 1073741876:
					record = CreateEntry52();
					break;
				case 1073741877:
					record = CreateEntry53();
					break;
				case 1073741934:
					record = CreateEntry110();
					break;
				case 1073741935:
					record = CreateEntry111();
					break;
				case 1073741944:
					record = CreateEntry120();
					break;
				case 1073741933:
					record = CreateEntry109();
					break;
				case 1073741929:
					record = CreateEntry105();
					break;
				case 1073741931:
					record = CreateEntry107();
					break;
				case 1073741925:
					record = CreateEntry101();
					break;
				case 1073741927:
					record = CreateEntry103();
					break;
				case 1073741930:
					record = CreateEntry106();
					break;
				case 1073741932:
					record = CreateEntry108();
					break;
				case 1073741926:
					record = CreateEntry102();
					break;
				case 1073741928:
					record = CreateEntry104();
					break;
				case 1073741942:
					record = CreateEntry118();
					break;
				case 1073741943:
					record = CreateEntry119();
					break;
				case 1073741940:
					record = CreateEntry116();
					break;
				case 1073741941:
					record = CreateEntry117();
					break;
				// From here on the cases call EncodingTable and RecordFactory3 parameterless
				// creators instead of a local CreateEntryN. Their codes continue the same
				// numbering, for example 1073742055 = 1073741824 + 231.
				case 1073742055:
					record = EncodingTable.CreateLatestRecord();
					break;
				case 1073742050:
					record = EncodingTable.CreateLatestShape();
					break;
				case 1073742052:
					record = EncodingTable.CreateLatestText();
					break;
				case 1073742054:
					record = EncodingTable.CreateLatestPath();
					break;
				case 1073742049:
					record = EncodingTable.CreateLatestStyle();
					break;
				case 1073742047:
					record = EncodingTable.CreateLatestColor();
					break;
				case 1073742061:
					record = EncodingTable.CreateLatestLine();
					break;
				case 1073742060:
					record = EncodingTable.CreateLatestPage();
					break;
				case 1073742048:
					record = EncodingTable.CreateLatestFont();
					break;
				case 1073742051:
					record = EncodingTable.CreateLatestGeom();
					break;
				case 1073742053:
					record = EncodingTable.CreateLatestTheme();
					break;
				case 1073742043:
					record = EncodingTable.CreateLatestFill();
					break;
				case 1073742046:
					record = EncodingTable.CreateLatestLayer();
					break;
				// The RecordFactory3 codes run from 1073742057 (+233) to 1073742096 (+272), and
				// their order here does not follow the numbers in the factory method names.
				case 1073742064:
					record = RecordFactory3.CreateDefaultRecord1();
					break;
				case 1073742059:
					record = RecordFactory3.CreateDefaultRecord2();
					break;
				case 1073742058:
					record = RecordFactory3.CreateDefaultRecord3();
					break;
				case 1073742073:
					record = RecordFactory3.CreateDefaultRecord4();
					break;
				case 1073742070:
					record = RecordFactory3.CreateDefaultRecord5();
					break;
				case 1073742071:
					record = RecordFactory3.CreateDefaultRecord6();
					break;
				case 1073742066:
					record = RecordFactory3.CreateDefaultRecord7();
					break;
				case 1073742075:
					record = RecordFactory3.CreateDefaultRecord8();
					break;
				case 1073742077:
					record = RecordFactory3.CreateDefaultRecord9();
					break;
				case 1073742068:
					record = RecordFactory3.CreateDefaultRecord10();
					break;
				case 1073742069:
					record = RecordFactory3.CreateDefaultRecord11();
					break;
				case 1073742065:
					record = RecordFactory3.CreateDefaultRecord12();
					break;
				case 1073742062:
					record = RecordFactory3.CreateDefaultRecord13();
					break;
				case 1073742091:
					record = RecordFactory3.CreateDefaultRecord14();
					break;
				case 1073742063:
					record = RecordFactory3.CreateDefaultRecord15();
					break;
				case 1073742090:
					record = RecordFactory3.CreateDefaultRecord16();
					break;
				case 1073742057:
					record = RecordFactory3.CreateDefaultRecord17();
					break;
				case 1073742092:
					record = RecordFactory3.CreateDefaultRecord18();
					break;
				case 1073742095:
					record = RecordFactory3.CreateDefaultRecord19();
					break;
				case 1073742096:
					record = RecordFactory3.CreateDefaultRecord20();
					break;
				}
			}
			// Stays null for an unknown name or an unmatched code, so callers get null rather than
			// an exception.
			return record;
		}

		/// <summary>
		/// Switches on a 32-bit code, and every case returns directly, so falling out of the switch
		/// means no match and the method returns null. Code 1073741824 + N goes to ReadEntryN, for
		/// example 1073741912 to ReadEntry88. Coming from ReadFrame, the level is above 5, so the
		/// reader returns its second class. The EncodingTable and RecordFactory3 readers also
		/// receive ProtocolLevel.
		/// </summary>
		[ConditionalWrite(true)]
		private RecordBase CreateCurrentRecord(int code, byte[] data, int offset)
		{
			// Any exception a reader throws is passed on to the caller rather than turned into a
			// null result. One example is the IndexOutOfRangeException that ReadEntry189 raises
			// when offset is past the end of the buffer.
			try
			{
				switch (code)
				{
				case 1073741839:
					return ReadEntry15(data, offset);
				case 1073741912:
					return ReadEntry88(data, offset);
				case 1073741853:
					return ReadEntry29(data, offset);
				case 1073741917:
					return ReadEntry93(data, offset);
				case 1073741988:
					return ReadEntry164(data, offset);
				case 1073741989:
					return ReadEntry165(data, offset);
				case 1073741913:
					return ReadEntry89(data, offset);
				case 1073741842:
					return ReadEntry18(data, offset);
				case 1073741914:
					return ReadEntry90(data, offset);
				case 1073741856:
					return ReadEntry32(data, offset);
				case 1073741859:
					return ReadEntry35(data, offset);
				case 1073741857:
					return ReadEntry33(data, offset);
				case 1073741858:
					return ReadEntry34(data, offset);
				case 1073742006:
					return ReadEntry182(data, offset);
				case 1073742037:
					return ReadEntry213(data, offset);
				case 1073741959:
					return ReadEntry135(data, offset);
				case 1073742035:
					return ReadEntry211(data, offset);
				case 1073741979:
					return ReadEntry155(data, offset);
				case 1073742004:
					return ReadEntry180(data, offset);
				case 1073741919:
					return ReadEntry95(data, offset);
				case 1073741949:
					return ReadEntry125(data, offset);
				case 1073742003:
					return ReadEntry179(data, offset);
				case 1073741861:
					return ReadEntry37(data, offset);
				case 1073741860:
					return ReadEntry36(data, offset);
				case 1073741995:
					return ReadEntry171(data, offset);
				case 1073741975:
					return ReadEntry151(data, offset);
				case 1073742009:
					return ReadEntry185(data, offset);
				case 1073742010:
					return ReadEntry186(data, offset);
				case 1073742011:
					return ReadEntry187(data, offset);
				case 1073741966:
					return ReadEntry142(data, offset);
				case 1073741964:
					return ReadEntry140(data, offset);
				case 1073741882:
					return ReadEntry58(data, offset);
				case 1073741974:
					return ReadEntry150(data, offset);
				case 1073741972:
					return ReadEntry148(data, offset);
				case 1073742022:
					return ReadEntry198(data, offset);
				case 1073741899:
					return ReadEntry75(data, offset);
				case 1073741845:
					return ReadEntry21(data, offset);
				case 1073741946:
					return ReadEntry122(data, offset);
				case 1073741996:
					return ReadEntry172(data, offset);
				case 1073741997:
					return ReadEntry173(data, offset);
				case 1073741990:
					return ReadEntry166(data, offset);
				case 1073741992:
					return ReadEntry168(data, offset);
				case 1073741991:
					return ReadEntry167(data, offset);
				case 1073741993:
					return ReadEntry169(data, offset);
				case 1073741954:
					return ReadEntry130(data, offset);
				case 1073741903:
					return ReadEntry79(data, offset);
				case 1073741879:
					return ReadEntry55(data, offset);
				case 1073742018:
					return ReadEntry194(data, offset);
				case 1073741998:
					return ReadEntry174(data, offset);
				case 1073742026:
					return ReadEntry202(data, offset);
				case 1073741918:
					return ReadEntry94(data, offset);
				case 1073742056:
					return ReadEntry232(data, offset);
				case 1073741978:
					return ReadEntry154(data, offset);
				case 1073741948:
					return ReadEntry124(data, offset);
				case 1073742024:
					return ReadEntry200(data, offset);
				case 1073741904:
					return ReadEntry80(data, offset);
				case 1073741920:
					return ReadEntry96(data, offset);
				case 1073741958:
					return ReadEntry134(data, offset);
				case 1073741889:
					return ReadEntry65(data, offset);
				case 1073741906:
					return ReadEntry82(data, offset);
				case 1073741967:
					return ReadEntry143(data, offset);
				case 1073741956:
					return ReadEntry132(data, offset);
				case 1073741960:
					return ReadEntry136(data, offset);
				case 1073742005:
					return ReadEntry181(data, offset);
				case 1073741980:
					return ReadEntry156(data, offset);
				case 1073742013:
					return ReadEntry189(data, offset);
				case 1073741846:
					return ReadEntry22(data, offset);
				case 1073741952:
					return ReadEntry128(data, offset);
				case 1073741981:
					return ReadEntry157(data, offset);
				case 1073741982:
					return ReadEntry158(data, offset);
				case 1073741916:
					return ReadEntry92(data, offset);
				case 1073741885:
					return ReadEntry61(data, offset);
				case 1073741909:
					return ReadEntry85(data, offset);
				case 1073741907:
					return ReadEntry83(data, offset);
				case 1073741910:
					return ReadEntry86(data, offset);
				case 1073741908:
					return ReadEntry84(data, offset);
				case 1073741999:
					return ReadEntry175(data, offset);
				case 1073742027:
					return ReadEntry203(data, offset);
				case 1073742028:
					return ReadEntry204(data, offset);
				case 1073742012:
					return ReadEntry188(data, offset);
				case 1073741866:
					return ReadEntry42(data, offset);
				case 1073742025:
					return ReadEntry201(data, offset);
				case 1073741986:
					return ReadEntry162(data, offset);
				case 1073741987:
					return ReadEntry163(data, offset);
				case 1073741838:
					return ReadEntry14(data, offset);
				case 1073741867:
					return ReadEntry43(data, offset);
				case 1073741951:
					return ReadEntry127(data, offset);
				case 1073741977:
					return ReadEntry153(data, offset);
				case 1073741962:
					return ReadEntry138(data, offset);
				case 1073741890:
					return ReadEntry66(data, offset);
				case 1073742002:
					return ReadEntry178(data, offset);
				case 1073742017:
					return ReadEntry193(data, offset);
				case 1073741833:
					return ReadEntry9(data, offset);
				case 1073742029:
					return ReadEntry205(data, offset);
				case 1073741968:
					return ReadEntry144(data, offset);
				case 1073741834:
					return ReadEntry10(data, offset);
				case 1073741922:
					return ReadEntry98(data, offset);
				case 1073741971:
					return ReadEntry147(data, offset);
				case 1073742016:
					return ReadEntry192(data, offset);
				case 1073741898:
					return ReadEntry74(data, offset);
				case 1073741855:
					return ReadEntry31(data, offset);
				case 1073741884:
					return ReadEntry60(data, offset);
				case 1073741985:
					return ReadEntry161(data, offset);
				case 1073741947:
					return ReadEntry123(data, offset);
				case 1073741901:
					return ReadEntry77(data, offset);
				case 1073741902:
					return ReadEntry78(data, offset);
				case 1073741900:
					return ReadEntry76(data, offset);
				case 1073741854:
					return ReadEntry30(data, offset);
				case 1073741994:
					return ReadEntry170(data, offset);
				case 1073742007:
					return ReadEntry183(data, offset);
				case 1073742008:
					return ReadEntry184(data, offset);
				case 1073741875:
					return ReadEntry51(data, offset);
				case 1073741843:
					return ReadEntry19(data, offset);
				case 1073741953:
					return ReadEntry129(data, offset);
				case 1073741836:
					return ReadEntry12(data, offset);
				case 1073741837:
					return ReadEntry13(data, offset);
				case 1073741835:
					return ReadEntry11(data, offset);
				case 1073741983:
					return ReadEntry159(data, offset);
				case 1073741840:
					return ReadEntry16(data, offset);
				case 1073742034:
					return ReadEntry210(data, offset);
				case 1073741844:
					return ReadEntry20(data, offset);
				case 1073741868:
					return ReadEntry44(data, offset);
				case 1073741921:
					return ReadEntry97(data, offset);
				case 1073741957:
					return ReadEntry133(data, offset);
				case 1073741873:
					return ReadEntry49(data, offset);
				case 1073742030:
					return ReadEntry206(data, offset);
				case 1073742031:
					return ReadEntry207(data, offset);
				case 1073742039:
					return ReadEntry215(data, offset);
				case 1073741955:
					return ReadEntry131(data, offset);
				case 1073742032:
					return ReadEntry208(data, offset);
				case 1073741887:
					return ReadEntry63(data, offset);
				case 1073741945:
					return ReadEntry121(data, offset);
				case 1073741905:
					return ReadEntry81(data, offset);
				case 1073742023:
					return ReadEntry199(data, offset);
				case 1073741961:
					return ReadEntry137(data, offset);
				case 1073741969:
					return ReadEntry145(data, offset);
				case 1073742042:
					return ReadEntry218(data, offset);
				case 1073742041:
					return ReadEntry217(data, offset);
				case 1073742040:
					return ReadEntry216(data, offset);
				case 1073741950:
					return ReadEntry126(data, offset);
				case 1073742045:
					return ReadEntry221(data, offset);
				case 1073742021:
					return ReadEntry197(data, offset);
				case 1073741915:
					return ReadEntry91(data, offset);
				case 1073741863:
					return ReadEntry39(data, offset);
				case 1073741862:
					return ReadEntry38(data, offset);
				case 1073741841:
					return ReadEntry17(data, offset);
				case 1073742020:
					return ReadEntry196(data, offset);
				case 1073742019:
					return ReadEntry195(data, offset);
				case 1073742000:
					return ReadEntry176(data, offset);
				case 1073742036:
					return ReadEntry212(data, offset);
				case 1073741832:
					return ReadEntry8(data, offset);
				case 1073741865:
					return ReadEntry41(data, offset);
				case 1073741864:
					return ReadEntry40(data, offset);
				case 1073741870:
					return ReadEntry46(data, offset);
				case 1073741869:
					return ReadEntry45(data, offset);
				case 1073741965:
					return ReadEntry141(data, offset);
				case 1073741883:
					return ReadEntry59(data, offset);
				case 1073742044:
					return ReadEntry220(data, offset);
				case 1073742001:
					return ReadEntry177(data, offset);
				case 1073742033:
					return ReadEntry209(data, offset);
				case 1073741888:
					return ReadEntry64(data, offset);
				case 1073742015:
					return ReadEntry191(data, offset);
				case 1073742014:
					return ReadEntry190(data, offset);
				case 1073742038:
					return ReadEntry214(data, offset);
				case 1073741976:
					return ReadEntry152(data, offset);
				case 1073741924:
					return ReadEntry100(data, offset);
				case 1073741963:
					return ReadEntry139(data, offset);
				case 1073741973:
					return ReadEntry149(data, offset);
				case 1073741970:
					return ReadEntry146(data, offset);
				case 1073741939:
					return ReadEntry115(data, offset);
				case 1073741936:
					return ReadEntry112(data, offset);
				case 1073741886:
					return ReadEntry62(data, offset);
				case 1073741874:
					return ReadEntry50(data, offset);
				case 1073741876:
					return ReadEntry52(data, offset);
				case 1073741877:
					return ReadEntry53(data, offset);
				case 1073741934:
					return ReadEntry110(data, offset);
				case 1073741935:
					return ReadEntry111(data, offset);
				case 1073741944:
					return ReadEntry120(data, offset);
				case 1073741933:
					return ReadEntry109(data, offset);
				case 1073741929:
					return ReadEntry105(data, offset);
				case 1073741931:
					return ReadEntry107(data, offset);
				case 1073741925:
					return ReadEntry101(data, offset);
				case 1073741927:
					return ReadEntry103(data, offset);
				case 1073741930:
					return ReadEntry106(data, offset);
				case 1073741932:
					return ReadEntry108(data, offset);
				case 1073741926:
					return ReadEntry102(data, offset);
				case 1073741928:
					return ReadEntry104(data, offset);
				case 1073741942:
					return ReadEntry118(data, offset);
				case 1073741943:
					return ReadEntry119(data, offset);
				case 1073741940:
					return ReadEntry116(data, offset);
				case 1073741941:
					return ReadEntry117(data, offset);
				// These readers get the buffer, the frame start and the level. The legacy switch
				// reaches the same methods with the codes shifted down by 1073725440: 1073742055
				// here, 16615 there.
				case 1073742055:
					return EncodingTable.CreateVersionedRecord(data, offset, ProtocolLevel);
				case 1073742050:
					return EncodingTable.CreateVersionedShape(data, offset, ProtocolLevel);
				case 1073742052:
					return EncodingTable.CreateVersionedText(data, offset, ProtocolLevel);
				case 1073742054:
					return EncodingTable.CreateVersionedPath(data, offset, ProtocolLevel);
				case 1073742049:
					return EncodingTable.CreateVersionedStyle(data, offset, ProtocolLevel);
				case 1073742047:
					return EncodingTable.CreateVersionedColor(data, offset, ProtocolLevel);
				case 1073742061:
					return EncodingTable.CreateVersionedLine(data, offset, ProtocolLevel);
				case 1073742060:
					return EncodingTable.CreateVersionedPage(data, offset, ProtocolLevel);
				case 1073742048:
					return EncodingTable.CreateVersionedFont(data, offset, ProtocolLevel);
				case 1073742051:
					return EncodingTable.CreateVersionedGeom(data, offset, ProtocolLevel);
				case 1073742053:
					return EncodingTable.CreateVersionedTheme(data, offset, ProtocolLevel);
				case 1073742043:
					return EncodingTable.CreateVersionedFill(data, offset, ProtocolLevel);
				case 1073742046:
					return EncodingTable.CreateVersionedLayer(data, offset, ProtocolLevel);
				// RecordFactory3 readers also get the level. 1073742064 here and 16624 in the
				// legacy switch both lead to CreateRecord1.
				case 1073742064:
					return RecordFactory3.CreateRecord1(data, offset, ProtocolLevel);
				case 1073742059:
					return RecordFactory3.CreateRecord2(data, offset, ProtocolLevel);
				case 1073742058:
					return RecordFactory3.CreateRecord3(data, offset, ProtocolLevel);
				case 1073742073:
					return RecordFactory3.CreateRecord4(data, offset, ProtocolLevel);
				case 1073742070:
					return RecordFactory3.CreateRecord5(data, offset, ProtocolLevel);
				case 1073742071:
					return RecordFactory3.CreateRecord6(data, offset, ProtocolLevel);
				case 1073742066:
					return RecordFactory3.CreateRecord7(data, offset, ProtocolLevel);
				case 1073742075:
					return RecordFactory3.CreateRecord8(data, offset, ProtocolLevel);
				case 1073742077:
					return RecordFactory3.CreateRecord9(data, offset, ProtocolLevel);
				case 1073742068:
					return RecordFactory3.CreateRecord10(data, offset, ProtocolLevel);
				case 1073742069:
					return RecordFactory3.CreateRecord11(data, offset, ProtocolLevel);
				case 1073742065:
					return RecordFactory3.CreateRecord12(data, offset, ProtocolLevel);
				case 1073742062:
					return RecordFactory3.CreateRecord13(data, offset, ProtocolLevel);
				case 1073742091:
					return RecordFactory3.CreateRecord14(data, offset, ProtocolLevel);
				case 1073742063:
					return RecordFactory3.CreateRecord15(data, offset, ProtocolLevel);
				case 1073742090:
					return RecordFactory3.CreateRecord16(data, offset, ProtocolLevel);
				case 1073742057:
					return RecordFactory3.CreateRecord17(data, offset, ProtocolLevel);
				case 1073742092:
					return RecordFactory3.CreateRecord18(data, offset, ProtocolLevel);
				case 1073742095:
					return RecordFactory3.CreateRecord19(data, offset, ProtocolLevel);
				case 1073742096:
					return RecordFactory3.CreateRecord20(data, offset, ProtocolLevel);
				}
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
			// Reached only when no case matched the code.
			return null;
		}

		/// <summary>
		/// Mirrors CreateCurrentRecord for 16-bit codes 16384 + N: 16472 goes to ReadEntry88, the
		/// same place 1073741912 goes. Coming from ReadFrame, the level is 5 or below, so each
		/// ReadEntryN returns its first class.
		/// </summary>
		[ConditionalWrite(true)]
		private RecordBase CreateLegacyRecord(int code, byte[] data, int offset)
		{
			try
			{
				switch (code)
				{
				case 16399:
					return ReadEntry15(data, offset);
				case 16472:
					return ReadEntry88(data, offset);
				case 16413:
					return ReadEntry29(data, offset);
				case 16477:
					return ReadEntry93(data, offset);
				case 16548:
					return ReadEntry164(data, offset);
				case 16549:
					return ReadEntry165(data, offset);
				case 16473:
					return ReadEntry89(data, offset);
				case 16402:
					return ReadEntry18(data, offset);
				case 16474:
					return ReadEntry90(data, offset);
				case 16416:
					return ReadEntry32(data, offset);
				case 16419:
					return ReadEntry35(data, offset);
				case 16417:
					return ReadEntry33(data, offset);
				case 16418:
					return ReadEntry34(data, offset);
				case 16566:
					return ReadEntry182(data, offset);
				case 16597:
					return ReadEntry213(data, offset);
				case 16519:
					return ReadEntry135(data, offset);
				case 16595:
					return ReadEntry211(data, offset);
				case 16539:
					return ReadEntry155(data, offset);
				case 16564:
					return ReadEntry180(data, offset);
				case 16479:
					return ReadEntry95(data, offset);
				case 16509:
					return ReadEntry125(data, offset);
				case 16563:
					return ReadEntry179(data, offset);
				case 16421:
					return ReadEntry37(data, offset);
				case 16420:
					return ReadEntry36(data, offset);
				case 16555:
					return ReadEntry171(data, offset);
				case 16535:
					return ReadEntry151(data, offset);
				case 16569:
					return ReadEntry185(data, offset);
				case 16570:
					return ReadEntry186(data, offset);
				case 16571:
					return ReadEntry187(data, offset);
				case 16526:
					return ReadEntry142(data, offset);
				case 16524:
					return ReadEntry140(data, offset);
				case 16442:
					return ReadEntry58(data, offset);
				case 16534:
					return ReadEntry150(data, offset);
				case 16532:
					return ReadEntry148(data, offset);
				case 16582:
					return ReadEntry198(data, offset);
				case 16459:
					return ReadEntry75(data, offset);
				case 16405:
					return ReadEntry21(data, offset);
				case 16506:
					return ReadEntry122(data, offset);
				case 16556:
					return ReadEntry172(data, offset);
				case 16557:
					return ReadEntry173(data, offset);
				case 16550:
					return ReadEntry166(data, offset);
				case 16552:
					return ReadEntry168(data, offset);
				case 16551:
					return ReadEntry167(data, offset);
				case 16553:
					return ReadEntry169(data, offset);
				case 16514:
					return ReadEntry130(data, offset);
				case 16463:
					return ReadEntry79(data, offset);
				case 16439:
					return ReadEntry55(data, offset);
				case 16578:
					return ReadEntry194(data, offset);
				case 16558:
					return ReadEntry174(data, offset);
				case 16586:
					return ReadEntry202(data, offset);
				case 16478:
					return ReadEntry94(data, offset);
				case 16616:
					return ReadEntry232(data, offset);
				case 16538:
					return ReadEntry154(data, offset);
				case 16508:
					return ReadEntry124(data, offset);
				case 16584:
					return ReadEntry200(data, offset);
				case 16464:
					return ReadEntry80(data, offset);
				case 16480:
					return ReadEntry96(data, offset);
				case 16518:
					return ReadEntry134(data, offset);
				case 16449:
					return ReadEntry65(data, offset);
				case 16466:
					return ReadEntry82(data, offset);
				case 16527:
					return ReadEntry143(data, offset);
				case 16516:
					return ReadEntry132(data, offset);
				case 16520:
					return ReadEntry136(data, offset);
				case 16565:
					return ReadEntry181(data, offset);
				case 16540:
					return ReadEntry156(data, offset);
				case 16573:
					return ReadEntry189(data, offset);
				case 16406:
					return ReadEntry22(data, offset);
				case 16512:
					return ReadEntry128(data, offset);
				case 16541:
					return ReadEntry157(data, offset);
				case 16542:
					return ReadEntry158(data, offset);
				case 16476:
					return ReadEntry92(data, offset);
				case 16445:
					return ReadEntry61(data, offset);
				case 16469:
					return ReadEntry85(data, offset);
				case 16467:
					return ReadEntry83(data, offset);
				case 16470:
					return ReadEntry86(data, offset);
				case 16468:
					return ReadEntry84(data, offset);
				case 16559:
					return ReadEntry175(data, offset);
				case 16587:
					return ReadEntry203(data, offset);
				case 16588:
					return ReadEntry204(data, offset);
				case 16572:
					return ReadEntry188(data, offset);
				case 16426:
					return ReadEntry42(data, offset);
				case 16585:
					return ReadEntry201(data, offset);
				case 16546:
					return ReadEntry162(data, offset);
				case 16547:
					return ReadEntry163(data, offset);
				case 16398:
					return ReadEntry14(data, offset);
				case 16427:
					return ReadEntry43(data, offset);
				case 16511:
					return ReadEntry127(data, offset);
				case 16537:
					return ReadEntry153(data, offset);
				case 16522:
					return ReadEntry138(data, offset);
				case 16450:
					return ReadEntry66(data, offset);
				case 16562:
					return ReadEntry178(data, offset);
				case 16577:
					return ReadEntry193(data, offset);
				case 16393:
					return ReadEntry9(data, offset);
				case 16589:
					return ReadEntry205(data, offset);
				case 16528:
					return ReadEntry144(data, offset);
				case 16394:
					return ReadEntry10(data, offset);
				case 16482:
					return ReadEntry98(data, offset);
				case 16531:
					return ReadEntry147(data, offset);
				case 16576:
					return ReadEntry192(data, offset);
				case 16458:
					return ReadEntry74(data, offset);
				case 16415:
					return ReadEntry31(data, offset);
				case 16444:
					return ReadEntry60(data, offset);
				case 16545:
					return ReadEntry161(data, offset);
				case 16507:
					return ReadEntry123(data, offset);
				case 16461:
					return ReadEntry77(data, offset);
				case 16462:
					return ReadEntry78(data, offset);
				case 16460:
					return ReadEntry76(data, offset);
				case 16414:
					return ReadEntry30(data, offset);
				case 16554:
					return ReadEntry170(data, offset);
				case 16567:
					return ReadEntry183(data, offset);
				case 16568:
					return ReadEntry184(data, offset);
				case 16435:
					return ReadEntry51(data, offset);
				case 16403:
					return ReadEntry19(data, offset);
				case 16513:
					return ReadEntry129(data, offset);
				case 16396:
					return ReadEntry12(data, offset);
				case 16397:
					return ReadEntry13(data, offset);
				case 16395:
					return ReadEntry11(data, offset);
				case 16543:
					return ReadEntry159(data, offset);
				case 16400:
					return ReadEntry16(data, offset);
				case 16594:
					return ReadEntry210(data, offset);
				case 16404:
					return ReadEntry20(data, offset);
				case 16428:
					return ReadEntry44(data, offset);
				case 16481:
					return ReadEntry97(data, offset);
				case 16517:
					return ReadEntry133(data, offset);
				case 16433:
					return ReadEntry49(data, offset);
				case 16590:
					return ReadEntry206(data, offset);
				case 16591:
					return ReadEntry207(data, offset);
				case 16599:
					return ReadEntry215(data, offset);
				case 16515:
					return ReadEntry131(data, offset);
				case 16592:
					return ReadEntry208(data, offset);
				case 16447:
					return ReadEntry63(data, offset);
				case 16505:
					return ReadEntry121(data, offset);
				case 16465:
					return ReadEntry81(data, offset);
				case 16583:
					return ReadEntry199(data, offset);
				case 16521:
					return ReadEntry137(data, offset);
				case 16529:
					return ReadEntry145(data, offset);
				case 16602:
					return ReadEntry218(data, offset);
				case 16601:
					return ReadEntry217(data, offset);
				case 16600:
					return ReadEntry216(data, offset);
				case 16510:
					return ReadEntry126(data, offset);
				case 16605:
					return ReadEntry221(data, offset);
				case 16581:
					return ReadEntry197(data, offset);
				case 16475:
					return ReadEntry91(data, offset);
				case 16423:
					return ReadEntry39(data, offset);
				case 16422:
					return ReadEntry38(data, offset);
				case 16401:
					return ReadEntry17(data, offset);
				case 16580:
					return ReadEntry196(data, offset);
				case 16579:
					return ReadEntry195(data, offset);
				case 16560:
					return ReadEntry176(data, offset);
				case 16596:
					return ReadEntry212(data, offset);
				case 16392:
					return ReadEntry8(data, offset);
				case 16425:
					return ReadEntry41(data, offset);
				case 16424:
					return ReadEntry40(data, offset);
				case 16430:
					return ReadEntry46(data, offset);
				case 16429:
					return ReadEntry45(data, offset);
				case 16525:
					return ReadEntry141(data, offset);
				case 16443:
					return ReadEntry59(data, offset);
				case 16604:
					return ReadEntry220(data, offset);
				case 16561:
					return ReadEntry177(data, offset);
				case 16593:
					return ReadEntry209(data, offset);
				case 16448:
					return ReadEntry64(data, offset);
				case 16575:
					return ReadEntry191(data, offset);
				case 16574:
					return ReadEntry190(data, offset);
				case 16598:
					return ReadEntry214(data, offset);
				case 16536:
					return ReadEntry152(data, offset);
				case 16484:
					return ReadEntry100(data, offset);
				case 16523:
					return ReadEntry139(data, offset);
				case 16533:
					return ReadEntry149(data, offset);
				case 16530:
					return ReadEntry146(data, offset);
				case 16499:
					return ReadEntry115(data, offset);
				case 16496:
					return ReadEntry112(data, offset);
				case 16446:
					return ReadEntry62(data, offset);
				case 16434:
					return ReadEntry50(data, offset);
				case 16436:
					return ReadEntry52(data, offset);
				case 16437:
					return ReadEntry53(data, offset);
				case 16494:
					return ReadEntry110(data, offset);
				case 16495:
					return ReadEntry111(data, offset);
				case 16504:
					return ReadEntry120(data, offset);
				case 16493:
					return ReadEntry109(data, offset);
				case 16489:
					return ReadEntry105(data, offset);
				case 16491:
					return ReadEntry107(data, offset);
				case 16485:
					return ReadEntry101(data, offset);
				case 16487:
					return ReadEntry103(data, offset);
				case 16490:
					return ReadEntry106(data, offset);
				case 16492:
					return ReadEntry108(data, offset);
				case 16486:
					return ReadEntry102(data, offset);
				case 16488:
					return ReadEntry104(data, offset);
				case 16502:
					return ReadEntry118(data, offset);
				case 16503:
					return ReadEntry119(data, offset);
				case 16500:
					return ReadEntry116(data, offset);
				case 16501:
					return ReadEntry117(data, offset);
				// Versioned EncodingTable readers take the same arguments as at the current level,
				// so any difference between levels is up to them.
				case 16615:
					return EncodingTable.CreateVersionedRecord(data, offset, ProtocolLevel);
				case 16610:
					return EncodingTable.CreateVersionedShape(data, offset, ProtocolLevel);
				case 16612:
					return EncodingTable.CreateVersionedText(data, offset, ProtocolLevel);
				case 16614:
					return EncodingTable.CreateVersionedPath(data, offset, ProtocolLevel);
				case 16609:
					return EncodingTable.CreateVersionedStyle(data, offset, ProtocolLevel);
				case 16607:
					return EncodingTable.CreateVersionedColor(data, offset, ProtocolLevel);
				case 16621:
					return EncodingTable.CreateVersionedLine(data, offset, ProtocolLevel);
				case 16620:
					return EncodingTable.CreateVersionedPage(data, offset, ProtocolLevel);
				case 16608:
					return EncodingTable.CreateVersionedFont(data, offset, ProtocolLevel);
				case 16611:
					return EncodingTable.CreateVersionedGeom(data, offset, ProtocolLevel);
				case 16613:
					return EncodingTable.CreateVersionedTheme(data, offset, ProtocolLevel);
				case 16603:
					return EncodingTable.CreateVersionedFill(data, offset, ProtocolLevel);
				case 16606:
					return EncodingTable.CreateVersionedLayer(data, offset, ProtocolLevel);
				case 16624:
					return RecordFactory3.CreateRecord1(data, offset, ProtocolLevel);
				case 16619:
					return RecordFactory3.CreateRecord2(data, offset, ProtocolLevel);
				case 16618:
					return RecordFactory3.CreateRecord3(data, offset, ProtocolLevel);
				case 16633:
					return RecordFactory3.CreateRecord4(data, offset, ProtocolLevel);
				case 16630:
					return RecordFactory3.CreateRecord5(data, offset, ProtocolLevel);
				case 16631:
					return RecordFactory3.CreateRecord6(data, offset, ProtocolLevel);
				case 16626:
					return RecordFactory3.CreateRecord7(data, offset, ProtocolLevel);
				case 16635:
					return RecordFactory3.CreateRecord8(data, offset, ProtocolLevel);
				case 16637:
					return RecordFactory3.CreateRecord9(data, offset, ProtocolLevel);
				case 16628:
					return RecordFactory3.CreateRecord10(data, offset, ProtocolLevel);
				case 16629:
					return RecordFactory3.CreateRecord11(data, offset, ProtocolLevel);
				case 16625:
					return RecordFactory3.CreateRecord12(data, offset, ProtocolLevel);
				// Legacy cases cover RecordFactory3.CreateRecord1 to 13, 15 and 17. Codes 16623
				// and 16617 are 1073742063 and 1073742057 minus 1073725440. CreateRecord14, 16,
				// 18, 19 and 20 have no legacy code here, so a legacy frame carrying such a value
				// ends at the null return.
				case 16622:
					return RecordFactory3.CreateRecord13(data, offset, ProtocolLevel);
				case 16623:
					return RecordFactory3.CreateRecord15(data, offset, ProtocolLevel);
				case 16617:
					return RecordFactory3.CreateRecord17(data, offset, ProtocolLevel);
				}
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
			// Reached only when no legacy case matched.
			return null;
		}

		/// <summary>
		/// Handles N = 15, reached by 16399 or 1073741839. Each ReadEntryN checks ProtocolLevel
		/// again instead of relying on which switch called it, so a direct public call also follows
		/// the current level: 5 or below gives the first class, above 5 the second. Neither branch
		/// here reads the buffer.
		/// </summary>
		public RecordBase ReadEntry15(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ShapeSectionHeader();
			}
			return new hz();
		}

		/// <summary>
		/// Each CreateEntryN builds the above-level-5 class with no buffer, whatever ProtocolLevel
		/// holds; CreateByName uses these.
		/// </summary>
		public RecordBase CreateEntry15()
		{
			return new hz();
		}

		/// <summary>
		/// N = 88 (16472, 1073741912); the choice depends only on the level, and the buffer is not
		/// used.
		/// </summary>
		public RecordBase ReadEntry88(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new CharacterSet();
			}
			return new OpenBracketRule();
		}

		public RecordBase CreateEntry88()
		{
			return new OpenBracketRule();
		}

		/// <summary>
		/// N = 29 (16413, 1073741853). Both constructors receive the buffer and the frame start,
		/// not the position of the code. CreateEntry29 uses the parameterless constructor instead
		/// and yields an empty record.
		/// </summary>
		public RecordBase ReadEntry29(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ByteRecord3(data, offset);
			}
			return new NamedRecord(data, offset);
		}

		public RecordBase CreateEntry29()
		{
			return new NamedRecord();
		}

		/// <summary>
		/// N = 93 (16477, 1073741917); neither branch reads the buffer.
		/// </summary>
		public RecordBase ReadEntry93(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new DefaultRecord6();
			}
			return new cem();
		}

		public RecordBase CreateEntry93()
		{
			return new cem();
		}

		/// <summary>
		/// N = 164 (16548, 1073741988); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry164(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ColorTagRecord();
			}
			return new ThreeFieldRecord();
		}

		public RecordBase CreateEntry164()
		{
			return new ThreeFieldRecord();
		}

		/// <summary>
		/// N = 165 (16549, 1073741989); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry165(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FormatRecord3();
			}
			return new GuideSectionDescriptor();
		}

		public RecordBase CreateEntry165()
		{
			return new GuideSectionDescriptor();
		}

		/// <summary>
		/// N = 89 (16473, 1073741913); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry89(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new SimpleRecord();
			}
			return new ccb();
		}

		public RecordBase CreateEntry89()
		{
			return new ccb();
		}

		/// <summary>
		/// N = 18 (16402, 1073741842); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry18(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new cqr();
			}
			return new DefaultFormatInfo();
		}

		public RecordBase CreateEntry18()
		{
			return new DefaultFormatInfo();
		}

		/// <summary>
		/// N = 90 (16474, 1073741914); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry90(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FirstRecord();
			}
			return new DefaultFontSpec();
		}

		public RecordBase CreateEntry90()
		{
			return new DefaultFontSpec();
		}

		/// <summary>
		/// N = 32 (16416, 1073741856). The neighbouring entries 33, 34 and 35 use the consecutive
		/// codes 16417 to 16419.
		/// </summary>
		public RecordBase ReadEntry32(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FontNameRecord();
			}
			return new TypeTwoRecord();
		}

		public RecordBase CreateEntry32()
		{
			return new TypeTwoRecord();
		}

		/// <summary>
		/// N = 35 (16419, 1073741859); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry35(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new vc();
			}
			return new MarkerRecord2();
		}

		public RecordBase CreateEntry35()
		{
			return new MarkerRecord2();
		}

		/// <summary>
		/// N = 33 (16417, 1073741857); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry33(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new SectionFormatRecord();
			}
			return new LabelRecord2();
		}

		public RecordBase CreateEntry33()
		{
			return new LabelRecord2();
		}

		/// <summary>
		/// N = 34 (16418, 1073741858); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry34(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FixedKindHandler();
			}
			return new jp();
		}

		public RecordBase CreateEntry34()
		{
			return new jp();
		}

		/// <summary>
		/// N = 182 (16566, 1073742006); both classes are built from the buffer at the frame start.
		/// </summary>
		public RecordBase ReadEntry182(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new MarkerBlock(data, offset);
			}
			return new NamedElement(data, offset);
		}

		public RecordBase CreateEntry182()
		{
			return new NamedElement();
		}

		/// <summary>
		/// N = 213 (16597, 1073742037); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry213(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new RecordTypeOne2();
			}
			return new PageRecord3();
		}

		public RecordBase CreateEntry213()
		{
			return new PageRecord3();
		}

		/// <summary>
		/// N = 135 (16519, 1073741959); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry135(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new StyleRecord2();
			}
			return new TypedRecord2();
		}

		public RecordBase CreateEntry135()
		{
			return new TypedRecord2();
		}

		/// <summary>
		/// N = 211 (16595, 1073742035); both branches pass the buffer and the frame start.
		/// </summary>
		public RecordBase ReadEntry211(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new BinaryPayloadRecord(data, offset);
			}
			return new DefaultRowRecord(data, offset);
		}

		public RecordBase CreateEntry211()
		{
			return new DefaultRowRecord();
		}

		/// <summary>
		/// N = 155 (16539, 1073741979); both branches pass the buffer and the frame start.
		/// </summary>
		public RecordBase ReadEntry155(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new DataBlockRecord(data, offset);
			}
			return new NamedStreamRecord(data, offset);
		}

		public RecordBase CreateEntry155()
		{
			return new NamedStreamRecord();
		}

		/// <summary>
		/// N = 180 (16564, 1073742004); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry180(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ByteTypeRecord();
			}
			return new TerminatorRecord();
		}

		public RecordBase CreateEntry180()
		{
			return new TerminatorRecord();
		}

		/// <summary>
		/// N = 95 (16479, 1073741919); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry95(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new RawBlockAttribute(data, offset);
			}
			return new KeyedRecord(data, offset);
		}

		public RecordBase CreateEntry95()
		{
			return new KeyedRecord();
		}

		/// <summary>
		/// N = 125 (16509, 1073741949); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry125(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ElementRecord();
			}
			return new OneCodeRecord();
		}

		public RecordBase CreateEntry125()
		{
			return new OneCodeRecord();
		}

		/// <summary>
		/// N = 179 (16563, 1073742003); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry179(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new zf();
			}
			return new bfg();
		}

		public RecordBase CreateEntry179()
		{
			return new bfg();
		}

		/// <summary>
		/// N = 37 (16421, 1073741861); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry37(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new SmallIdEntry();
			}
			return new LabelRecord();
		}

		public RecordBase CreateEntry37()
		{
			return new LabelRecord();
		}

		/// <summary>
		/// N = 36 (16420, 1073741860); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry36(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new RecordTypeOne();
			}
			return new CodePageProperty();
		}

		public RecordBase CreateEntry36()
		{
			return new CodePageProperty();
		}

		/// <summary>
		/// N = 171 (16555, 1073741995); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry171(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ShapeRecord5();
			}
			return new RecordDefinition();
		}

		public RecordBase CreateEntry171()
		{
			return new RecordDefinition();
		}

		/// <summary>
		/// N = 151 (16535, 1073741975); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry151(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new azt(data, offset);
			}
			return new ChunkRecord(data, offset);
		}

		public RecordBase CreateEntry151()
		{
			return new ChunkRecord();
		}

		/// <summary>
		/// N = 185 (16569, 1073742009), the first of three buffer-reading entries on consecutive
		/// codes, followed by 186 and 187.
		/// </summary>
		public RecordBase ReadEntry185(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new CompressedRecord(data, offset);
			}
			return new ByteBlock2(data, offset);
		}

		public RecordBase CreateEntry185()
		{
			return new ByteBlock2();
		}

		/// <summary>
		/// N = 186 (16570, 1073742010); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry186(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new aso(data, offset);
			}
			return new BlobRecord(data, offset);
		}

		public RecordBase CreateEntry186()
		{
			return new BlobRecord();
		}

		/// <summary>
		/// N = 187 (16571, 1073742011); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry187(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ColorSet(data, offset);
			}
			return new ByteMarker(data, offset);
		}

		public RecordBase CreateEntry187()
		{
			return new ByteMarker();
		}

		/// <summary>
		/// N = 142 (16526, 1073741966). The level-5 class is constructed from the buffer and
		/// returned as a RecordBase, not thrown.
		/// </summary>
		public RecordBase ReadEntry142(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new MissingPartException(data, offset);
			}
			return new BinaryResource(data, offset);
		}

		public RecordBase CreateEntry142()
		{
			return new BinaryResource();
		}

		/// <summary>
		/// N = 140 (16524, 1073741964). The above-level-5 class is likewise returned as a record,
		/// not thrown.
		/// </summary>
		public RecordBase ReadEntry140(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ShapeRecord(data, offset);
			}
			return new TextFormatException(data, offset);
		}

		public RecordBase CreateEntry140()
		{
			return new TextFormatException();
		}

		/// <summary>
		/// N = 58 (16442, 1073741882); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry58(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new StyleRecordThree();
			}
			return new FixedRecordThree2();
		}

		public RecordBase CreateEntry58()
		{
			return new FixedRecordThree2();
		}

		/// <summary>
		/// N = 150 (16534, 1073741974); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry150(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new BinaryResourceRecord(data, offset);
			}
			return new EncodedBlock(data, offset);
		}

		public RecordBase CreateEntry150()
		{
			return new EncodedBlock();
		}

		/// <summary>
		/// N = 148 (16532, 1073741972); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry148(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new SecondaryBlob(data, offset);
			}
			return new NamedStreamRecord2(data, offset);
		}

		public RecordBase CreateEntry148()
		{
			return new NamedStreamRecord2();
		}

		/// <summary>
		/// N = 198 (16582, 1073742022); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry198(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new DefaultRecord();
			}
			return new DefaultNamedEntry();
		}

		public RecordBase CreateEntry198()
		{
			return new DefaultNamedEntry();
		}

		/// <summary>
		/// N = 75 (16459, 1073741899); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry75(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ahc();
			}
			return new FixedRecord2();
		}

		public RecordBase CreateEntry75()
		{
			return new FixedRecord2();
		}

		/// <summary>
		/// N = 21 (16405, 1073741845); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry21(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new OneKindRecord();
			}
			return new TypeOneRecord();
		}

		public RecordBase CreateEntry21()
		{
			return new TypeOneRecord();
		}

		/// <summary>
		/// N = 122 (16506, 1073741946); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry122(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new MetaFooterChunk(data, offset);
			}
			return new ccn(data, offset);
		}

		public RecordBase CreateEntry122()
		{
			return new ccn();
		}

		/// <summary>
		/// N = 172 (16556, 1073741996); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry172(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new StyleRecord();
			}
			return new FooterRecord();
		}

		public RecordBase CreateEntry172()
		{
			return new FooterRecord();
		}

		/// <summary>
		/// N = 173 (16557, 1073741997); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry173(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new EndRecord2();
			}
			return new ZeroRecord();
		}

		public RecordBase CreateEntry173()
		{
			return new ZeroRecord();
		}

		/// <summary>
		/// N = 166 (16550, 1073741990); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry166(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new NamedRecord8();
			}
			return new vf();
		}

		public RecordBase CreateEntry166()
		{
			return new vf();
		}

		/// <summary>
		/// N = 168 (16552, 1073741992); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry168(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new js();
			}
			return new TextRecord3();
		}

		public RecordBase CreateEntry168()
		{
			return new TextRecord3();
		}

		/// <summary>
		/// N = 167 (16551, 1073741991); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry167(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FontRecord2();
			}
			return new TaggedRecord2();
		}

		public RecordBase CreateEntry167()
		{
			return new TaggedRecord2();
		}

		/// <summary>
		/// N = 169 (16553, 1073741993); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry169(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ImageSectionEntry();
			}
			return new TaggedRecord();
		}

		public RecordBase CreateEntry169()
		{
			return new TaggedRecord();
		}

		/// <summary>
		/// N = 130 (16514, 1073741954); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry130(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new TailRecord();
			}
			return new ListBlock();
		}

		public RecordBase CreateEntry130()
		{
			return new ListBlock();
		}

		/// <summary>
		/// N = 79 (16463, 1073741903); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry79(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FixedRecord3();
			}
			return new SectionTypeOne();
		}

		public RecordBase CreateEntry79()
		{
			return new SectionTypeOne();
		}

		/// <summary>
		/// N = 55 (16439, 1073741879); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry55(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new PictureRecordType();
			}
			return new ceg();
		}

		public RecordBase CreateEntry55()
		{
			return new ceg();
		}

		/// <summary>
		/// N = 194 (16578, 1073742018); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry194(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new CellDescriptor();
			}
			return new kc();
		}

		public RecordBase CreateEntry194()
		{
			return new kc();
		}

		/// <summary>
		/// N = 174 (16558, 1073741998); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry174(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FixedRecordB();
			}
			return new NamedRecord2();
		}

		public RecordBase CreateEntry174()
		{
			return new NamedRecord2();
		}

		/// <summary>
		/// N = 202 (16586, 1073742026); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry202(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new TextBlock2(data, offset);
			}
			return new NamedElementRecord(data, offset);
		}

		public RecordBase CreateEntry202()
		{
			return new NamedElementRecord();
		}

		/// <summary>
		/// N = 94 (16478, 1073741918); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry94(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new LineRecord2(data, offset);
			}
			return new dec(data, offset);
		}

		public RecordBase CreateEntry94()
		{
			return new dec();
		}

		/// <summary>
		/// N = 232 (16616, 1073742056), the highest N among the ReadEntry methods; the buffer is
		/// ignored.
		/// </summary>
		public RecordBase ReadEntry232(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new anb();
			}
			return new ByteValueDescriptor();
		}

		public RecordBase CreateEntry232()
		{
			return new ByteValueDescriptor();
		}

		/// <summary>
		/// N = 154 (16538, 1073741978); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry154(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new chj(data, offset);
			}
			return new tj(data, offset);
		}

		public RecordBase CreateEntry154()
		{
			return new tj();
		}

		/// <summary>
		/// N = 124 (16508, 1073741948); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry124(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new SecondaryFieldHandler();
			}
			return new bdd();
		}

		public RecordBase CreateEntry124()
		{
			return new bdd();
		}

		/// <summary>
		/// N = 200 (16584, 1073742024); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry200(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new PrefixedRecord();
			}
			return new TextFieldRecord2();
		}

		public RecordBase CreateEntry200()
		{
			return new TextFieldRecord2();
		}

		/// <summary>
		/// N = 80 (16464, 1073741904); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry80(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new PageSizeA4Tag();
			}
			return new PageSheetSection();
		}

		public RecordBase CreateEntry80()
		{
			return new PageSheetSection();
		}

		/// <summary>
		/// N = 96 (16480, 1073741920); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry96(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new BinaryBlobRecord2(data, offset);
			}
			return new BinaryBlock2(data, offset);
		}

		public RecordBase CreateEntry96()
		{
			return new BinaryBlock2();
		}

		/// <summary>
		/// N = 134 (16518, 1073741958); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry134(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new bii();
			}
			return new asw();
		}

		public RecordBase CreateEntry134()
		{
			return new asw();
		}

		/// <summary>
		/// N = 65 (16449, 1073741889); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry65(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ColorPaletteRecord();
			}
			return new FillStyleSet();
		}

		public RecordBase CreateEntry65()
		{
			return new FillStyleSet();
		}

		/// <summary>
		/// N = 82 (16466, 1073741906); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry82(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new PageRecord2();
			}
			return new SectionRecord();
		}

		public RecordBase CreateEntry82()
		{
			return new SectionRecord();
		}

		/// <summary>
		/// N = 143 (16527, 1073741967); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry143(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new DefaultHeaderRecord(data, offset);
			}
			return new afq(data, offset);
		}

		public RecordBase CreateEntry143()
		{
			return new afq();
		}

		/// <summary>
		/// N = 132 (16516, 1073741956); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry132(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new gz();
			}
			return new PatternRecord2();
		}

		public RecordBase CreateEntry132()
		{
			return new PatternRecord2();
		}

		/// <summary>
		/// N = 136 (16520, 1073741960); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry136(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new LetterRecord();
			}
			return new cce();
		}

		public RecordBase CreateEntry136()
		{
			return new cce();
		}

		/// <summary>
		/// N = 181 (16565, 1073742005); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry181(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new EndRecord();
			}
			return new cqv();
		}

		public RecordBase CreateEntry181()
		{
			return new cqv();
		}

		/// <summary>
		/// N = 156 (16540, 1073741980); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry156(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new NamedRecord5(data, offset);
			}
			return new DataRecord2(data, offset);
		}

		public RecordBase CreateEntry156()
		{
			return new DataRecord2();
		}

		/// <summary>
		/// N = 189 (16573, 1073742013). This is the only reader here that looks at the buffer
		/// itself before choosing a class.
		/// </summary>
		public RecordBase ReadEntry189(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				// The byte at the frame start decides between a constructor that reads the buffer
				// and a parameterless one; only the values 123 and 129 select the reading
				// constructor. Indexing data[offset] throws IndexOutOfRangeException when offset
				// falls outside the buffer.
				if (data[offset] == 123 || data[offset] == 129)
				{
					return new FileHeader(data, offset);
				}
				return new MarkerSection();
			}
			// The same byte test is applied above level 5; any other byte value gives an empty
			// record that ignores the buffer.
			if (data[offset] == 123 || data[offset] == 129)
			{
				return new PackedStreamHeader(data, offset);
			}
			return new kl();
		}

		/// <summary>
		/// Returns, built empty, the class that a 123 or 129 byte would select above level 5.
		/// </summary>
		public RecordBase CreateEntry189()
		{
			return new PackedStreamHeader();
		}

		/// <summary>
		/// N = 22 (16406, 1073741846); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry22(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FixedRecordThree();
			}
			return new auj();
		}

		public RecordBase CreateEntry22()
		{
			return new auj();
		}

		/// <summary>
		/// N = 128 (16512, 1073741952); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry128(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new DataSection(data, offset);
			}
			return new ShapeDataRecord(data, offset);
		}

		public RecordBase CreateEntry128()
		{
			return new ShapeDataRecord();
		}

		/// <summary>
		/// N = 157 (16541, 1073741981); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry157(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ColorRecordType();
			}
			return new bsx();
		}

		public RecordBase CreateEntry157()
		{
			return new bsx();
		}

		/// <summary>
		/// N = 158 (16542, 1073741982); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry158(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new tp();
			}
			return new StyleSheetRecord2();
		}

		public RecordBase CreateEntry158()
		{
			return new StyleSheetRecord2();
		}

		/// <summary>
		/// N = 92 (16476, 1073741916); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry92(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FillRecordType();
			}
			return new chq();
		}

		public RecordBase CreateEntry92()
		{
			return new chq();
		}

		/// <summary>
		/// N = 61 (16445, 1073741885); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry61(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new AlignRecord();
			}
			return new FillRecord3();
		}

		public RecordBase CreateEntry61()
		{
			return new FillRecord3();
		}

		/// <summary>
		/// N = 85 (16469, 1073741909); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry85(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new SectionMarkerRecord();
			}
			return new FlagPropertyDefinition();
		}

		public RecordBase CreateEntry85()
		{
			return new FlagPropertyDefinition();
		}

		/// <summary>
		/// N = 83 (16467, 1073741907); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry83(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ExtendedRecordFour();
			}
			return new PlaceholderRecord3();
		}

		public RecordBase CreateEntry83()
		{
			return new PlaceholderRecord3();
		}

		/// <summary>
		/// N = 86 (16470, 1073741910); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry86(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ShapeRecord4();
			}
			return new ReferenceRecord();
		}

		public RecordBase CreateEntry86()
		{
			return new ReferenceRecord();
		}

		/// <summary>
		/// N = 84 (16468, 1073741908); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry84(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new afl();
			}
			return new DefaultRecord11();
		}

		public RecordBase CreateEntry84()
		{
			return new DefaultRecord11();
		}

		/// <summary>
		/// N = 175 (16559, 1073741999); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry175(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new EmptyRecord();
			}
			return new MarkerRecord3();
		}

		public RecordBase CreateEntry175()
		{
			return new MarkerRecord3();
		}

		/// <summary>
		/// N = 203 (16587, 1073742027); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry203(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new nw(data, offset);
			}
			return new ThemeVariationData(data, offset);
		}

		public RecordBase CreateEntry203()
		{
			return new ThemeVariationData();
		}

		/// <summary>
		/// N = 204 (16588, 1073742028); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry204(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FlagRecord();
			}
			return new ccd();
		}

		public RecordBase CreateEntry204()
		{
			return new ccd();
		}

		/// <summary>
		/// N = 188 (16572, 1073742012); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry188(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new DefaultRecordB();
			}
			return new ZeroItem();
		}

		public RecordBase CreateEntry188()
		{
			return new ZeroItem();
		}

		/// <summary>
		/// N = 42 (16426, 1073741866); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry42(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new SimpleRecord2();
			}
			return new aoo();
		}

		public RecordBase CreateEntry42()
		{
			return new aoo();
		}

		/// <summary>
		/// N = 201 (16585, 1073742025); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry201(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new PageSizeLetterTag();
			}
			return new ciw();
		}

		public RecordBase CreateEntry201()
		{
			return new ciw();
		}

		/// <summary>
		/// N = 162 (16546, 1073741986); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry162(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ByteCodeEntry();
			}
			return new ji();
		}

		public RecordBase CreateEntry162()
		{
			return new ji();
		}

		/// <summary>
		/// N = 163 (16547, 1073741987); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry163(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ChunkFooter();
			}
			return new MarkerRecord();
		}

		public RecordBase CreateEntry163()
		{
			return new MarkerRecord();
		}

		/// <summary>
		/// N = 14 (16398, 1073741838); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry14(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new BinaryAttributeEntry();
			}
			return new SingleCodeRecord();
		}

		public RecordBase CreateEntry14()
		{
			return new SingleCodeRecord();
		}

		/// <summary>
		/// N = 43 (16427, 1073741867); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry43(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new HeaderRecord();
			}
			return new SymbolRecord();
		}

		public RecordBase CreateEntry43()
		{
			return new SymbolRecord();
		}

		/// <summary>
		/// N = 127 (16511, 1073741951); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry127(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new BinaryStyleSection(data, offset);
			}
			return new kk(data, offset);
		}

		public RecordBase CreateEntry127()
		{
			return new kk();
		}

		/// <summary>
		/// N = 153 (16537, 1073741977); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry153(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FixedRecordOne();
			}
			return new aui();
		}

		public RecordBase CreateEntry153()
		{
			return new aui();
		}

		/// <summary>
		/// N = 138 (16522, 1073741962); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry138(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ActiveXFormSection();
			}
			return new StringRecord();
		}

		public RecordBase CreateEntry138()
		{
			return new StringRecord();
		}

		/// <summary>
		/// N = 66 (16450, 1073741890); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry66(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new TypeFourRecord();
			}
			return new ahb();
		}

		public RecordBase CreateEntry66()
		{
			return new ahb();
		}

		/// <summary>
		/// N = 178 (16562, 1073742002); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry178(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ZeroKindRecord();
			}
			return new SectionRecordType();
		}

		public RecordBase CreateEntry178()
		{
			return new SectionRecordType();
		}

		/// <summary>
		/// N = 193 (16577, 1073742017); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry193(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new MetaHeaderChunk(data, offset);
			}
			return new ccm(data, offset);
		}

		public RecordBase CreateEntry193()
		{
			return new ccm();
		}

		/// <summary>
		/// N = 9 (16393, 1073741833); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry9(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new NameRecord(data, offset);
			}
			return new SectionRecord2(data, offset);
		}

		public RecordBase CreateEntry9()
		{
			return new SectionRecord2();
		}

		/// <summary>
		/// N = 205 (16589, 1073742029); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry205(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ThirdRecord();
			}
			return new crd();
		}

		public RecordBase CreateEntry205()
		{
			return new crd();
		}

		/// <summary>
		/// N = 144 (16528, 1073741968); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry144(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new DocumentPropertiesRecord(data, offset);
			}
			return new NamedRecord6(data, offset);
		}

		public RecordBase CreateEntry144()
		{
			return new NamedRecord6();
		}

		/// <summary>
		/// N = 10 (16394, 1073741834); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry10(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new PageRecord(data, offset);
			}
			return new DataRecord3(data, offset);
		}

		public RecordBase CreateEntry10()
		{
			return new DataRecord3();
		}

		/// <summary>
		/// N = 98 (16482, 1073741922); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry98(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new jr();
			}
			return new ParagraphRecord();
		}

		public RecordBase CreateEntry98()
		{
			return new ParagraphRecord();
		}

		/// <summary>
		/// N = 147 (16531, 1073741971); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry147(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new StringDataBlock(data, offset);
			}
			return new BufferRecord(data, offset);
		}

		public RecordBase CreateEntry147()
		{
			return new BufferRecord();
		}

		/// <summary>
		/// N = 192 (16576, 1073742016); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry192(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ColorRecord(data, offset);
			}
			return new StreamRecord(data, offset);
		}

		public RecordBase CreateEntry192()
		{
			return new StreamRecord();
		}

		/// <summary>
		/// N = 74 (16458, 1073741898); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry74(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new DefaultRecord2();
			}
			return new SectionTypeZero();
		}

		public RecordBase CreateEntry74()
		{
			return new SectionTypeZero();
		}

		/// <summary>
		/// N = 31 (16415, 1073741855); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry31(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ExtendedRecordOne();
			}
			return new NamedEntry();
		}

		public RecordBase CreateEntry31()
		{
			return new NamedEntry();
		}

		/// <summary>
		/// N = 60 (16444, 1073741884); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry60(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ByteCodeRecord();
			}
			return new auu();
		}

		public RecordBase CreateEntry60()
		{
			return new auu();
		}

		/// <summary>
		/// N = 161 (16545, 1073741985); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry161(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new bda(data, offset);
			}
			return new NurbsItem(data, offset);
		}

		public RecordBase CreateEntry161()
		{
			return new NurbsItem();
		}

		/// <summary>
		/// N = 123 (16507, 1073741947); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry123(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ExtendedRecordTwo();
			}
			return new TypeOneRecord2();
		}

		public RecordBase CreateEntry123()
		{
			return new TypeOneRecord2();
		}

		/// <summary>
		/// N = 77 (16461, 1073741901); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry77(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new AltRecordType();
			}
			return new TextRecord();
		}

		public RecordBase CreateEntry77()
		{
			return new TextRecord();
		}

		/// <summary>
		/// N = 78 (16462, 1073741902); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry78(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new cnx();
			}
			return new EmptyFieldAttribute();
		}

		public RecordBase CreateEntry78()
		{
			return new EmptyFieldAttribute();
		}

		/// <summary>
		/// N = 76 (16460, 1073741900); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry76(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ZeroCodeRecord();
			}
			return new ZeroSectionDescriptor();
		}

		public RecordBase CreateEntry76()
		{
			return new ZeroSectionDescriptor();
		}

		/// <summary>
		/// N = 30 (16414, 1073741854); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry30(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new aqn(data, offset);
			}
			return new BinaryRecord5(data, offset);
		}

		public RecordBase CreateEntry30()
		{
			return new BinaryRecord5();
		}

		/// <summary>
		/// N = 170 (16554, 1073741994); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry170(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FillRecord();
			}
			return new ChunkRecord3();
		}

		public RecordBase CreateEntry170()
		{
			return new ChunkRecord3();
		}

		/// <summary>
		/// N = 183 (16567, 1073742007); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry183(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new SevenKindRecord(data, offset);
			}
			return new azw(data, offset);
		}

		public RecordBase CreateEntry183()
		{
			return new azw();
		}

		/// <summary>
		/// N = 184 (16568, 1073742008); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry184(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ObjectHeaderBlock();
			}
			return new cef();
		}

		public RecordBase CreateEntry184()
		{
			return new cef();
		}

		/// <summary>
		/// N = 51 (16435, 1073741875); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry51(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new cao();
			}
			return new OneRowSection();
		}

		public RecordBase CreateEntry51()
		{
			return new OneRowSection();
		}

		/// <summary>
		/// N = 19 (16403, 1073741843). The level-5 class is returned as a RecordBase, not thrown,
		/// and the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry19(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new InvalidStreamException();
			}
			return new ZeroTagRecord();
		}

		public RecordBase CreateEntry19()
		{
			return new ZeroTagRecord();
		}

		/// <summary>
		/// N = 129 (16513, 1073741953); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry129(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new BinaryRecord4(data, offset);
			}
			return new BinaryResourceEntry(data, offset);
		}

		public RecordBase CreateEntry129()
		{
			return new BinaryResourceEntry();
		}

		/// <summary>
		/// N = 12 (16396, 1073741836); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry12(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FlagRecordType();
			}
			return new cqk();
		}

		public RecordBase CreateEntry12()
		{
			return new cqk();
		}

		/// <summary>
		/// N = 13 (16397, 1073741837); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry13(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FlagsRecord();
			}
			return new OneItem();
		}

		public RecordBase CreateEntry13()
		{
			return new OneItem();
		}

		/// <summary>
		/// N = 11 (16395, 1073741835). The above-level-5 class is returned as a record, not thrown,
		/// and is also what CreateEntry11 builds.
		/// </summary>
		public RecordBase ReadEntry11(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ahl();
			}
			return new InvalidFormulaException();
		}

		public RecordBase CreateEntry11()
		{
			return new InvalidFormulaException();
		}

		/// <summary>
		/// N = 159 (16543, 1073741983); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry159(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new BinaryRecord2(data, offset);
			}
			return new GeometryElementSegment(data, offset);
		}

		/// <summary>
		/// Unlike the other CreateEntryN methods, this one passes arguments: the literal 9, the
		/// same StringTable key that the current table maps to 1073741983, and that code itself,
		/// 1073741824 + 159.
		/// </summary>
		public RecordBase CreateEntry159()
		{
			return new GeometryElementSegment(9, StringTable.GetString2(-231453920), 1073741983);
		}

		/// <summary>
		/// N = 16 (16400, 1073741840); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry16(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new LayoutSection();
			}
			return new DoubleCodeRecord();
		}

		public RecordBase CreateEntry16()
		{
			return new DoubleCodeRecord();
		}

		/// <summary>
		/// N = 210 (16594, 1073742034); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry210(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new SecondaryCodeSpec();
			}
			return new jk();
		}

		public RecordBase CreateEntry210()
		{
			return new jk();
		}

		/// <summary>
		/// N = 20 (16404, 1073741844); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry20(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new adj();
			}
			return new StringRecord2();
		}

		public RecordBase CreateEntry20()
		{
			return new StringRecord2();
		}

		/// <summary>
		/// N = 44 (16428, 1073741868); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry44(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FooterRecord2();
			}
			return new StyleRecordIdentifier();
		}

		public RecordBase CreateEntry44()
		{
			return new StyleRecordIdentifier();
		}

		/// <summary>
		/// N = 97 (16481, 1073741921); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry97(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new HyperlinkSectionInfo();
			}
			return new CharacterSection();
		}

		public RecordBase CreateEntry97()
		{
			return new CharacterSection();
		}

		/// <summary>
		/// N = 133 (16517, 1073741957); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry133(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ChunkDescriptor();
			}
			return new PaletteRecord();
		}

		public RecordBase CreateEntry133()
		{
			return new PaletteRecord();
		}

		/// <summary>
		/// N = 49 (16433, 1073741873); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry49(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new DefaultRecord5();
			}
			return new DefaultRecord10();
		}

		public RecordBase CreateEntry49()
		{
			return new DefaultRecord10();
		}

		/// <summary>
		/// N = 206 (16590, 1073742030); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry206(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new km();
			}
			return new TableRecord();
		}

		public RecordBase CreateEntry206()
		{
			return new TableRecord();
		}

		/// <summary>
		/// N = 207 (16591, 1073742031); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry207(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new auk();
			}
			return new TextSection();
		}

		public RecordBase CreateEntry207()
		{
			return new TextSection();
		}

		/// <summary>
		/// N = 215 (16599, 1073742039); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry215(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new StyleSheetRecord();
			}
			return new FlaggedRecordThree();
		}

		public RecordBase CreateEntry215()
		{
			return new FlaggedRecordThree();
		}

		/// <summary>
		/// N = 131 (16515, 1073741955); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry131(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new dem();
			}
			return new ColorSection();
		}

		public RecordBase CreateEntry131()
		{
			return new ColorSection();
		}

		/// <summary>
		/// N = 208 (16592, 1073742032); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry208(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new bsy(data, offset);
			}
			return new GlyphRecord(data, offset);
		}

		public RecordBase CreateEntry208()
		{
			return new GlyphRecord();
		}

		/// <summary>
		/// N = 63 (16447, 1073741887); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry63(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new TextStyleRecord();
			}
			return new ShapeRecordType();
		}

		public RecordBase CreateEntry63()
		{
			return new ShapeRecordType();
		}

		/// <summary>
		/// N = 121 (16505, 1073741945); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry121(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new LabelRecord5();
			}
			return new LineRecordType();
		}

		public RecordBase CreateEntry121()
		{
			return new LineRecordType();
		}

		/// <summary>
		/// N = 81 (16465, 1073741905); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry81(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new chr();
			}
			return new tq();
		}

		public RecordBase CreateEntry81()
		{
			return new tq();
		}

		/// <summary>
		/// N = 199 (16583, 1073742023); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry199(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new LineRecord(data, offset);
			}
			return new BinaryBlobRecord(data, offset);
		}

		public RecordBase CreateEntry199()
		{
			return new BinaryBlobRecord();
		}

		/// <summary>
		/// N = 137 (16521, 1073741961); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry137(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ChunkHeader();
			}
			return new TextRecordType();
		}

		public RecordBase CreateEntry137()
		{
			return new TextRecordType();
		}

		/// <summary>
		/// N = 145 (16529, 1073741969); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry145(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FallbackRecord3(data, offset);
			}
			return new bcp(data, offset);
		}

		public RecordBase CreateEntry145()
		{
			return new bcp();
		}

		/// <summary>
		/// N = 218 (16602, 1073742042); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry218(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new EndMarkerRecord();
			}
			return new SpacerRecord();
		}

		public RecordBase CreateEntry218()
		{
			return new SpacerRecord();
		}

		/// <summary>
		/// N = 217 (16601, 1073742041); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry217(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new StyleSheetRecord3(data, offset);
			}
			return new BinaryPartStream(data, offset);
		}

		public RecordBase CreateEntry217()
		{
			return new BinaryPartStream();
		}

		/// <summary>
		/// N = 216 (16600, 1073742040); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry216(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new afv(data, offset);
			}
			return new NamedRecord10(data, offset);
		}

		public RecordBase CreateEntry216()
		{
			return new NamedRecord10();
		}

		/// <summary>
		/// N = 126 (16510, 1073741950); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry126(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new StringRecord5();
			}
			return new DefaultRecordType();
		}

		public RecordBase CreateEntry126()
		{
			return new DefaultRecordType();
		}

		/// <summary>
		/// N = 221 (16605, 1073742045); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry221(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new DefaultRecord4();
			}
			return new he();
		}

		public RecordBase CreateEntry221()
		{
			return new he();
		}

		/// <summary>
		/// N = 197 (16581, 1073742021); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry197(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new bfz(data, offset);
			}
			return new NamedBlob(data, offset);
		}

		public RecordBase CreateEntry197()
		{
			return new NamedBlob();
		}

		/// <summary>
		/// N = 91 (16475, 1073741915); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry91(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new NamedRecord12(data, offset);
			}
			return new StringRecord4(data, offset);
		}

		public RecordBase CreateEntry91()
		{
			return new StringRecord4();
		}

		/// <summary>
		/// N = 39 (16423, 1073741863); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry39(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new DefaultRecord3();
			}
			return new ask();
		}

		public RecordBase CreateEntry39()
		{
			return new ask();
		}

		/// <summary>
		/// N = 38 (16422, 1073741862); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry38(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new LineStyleSet();
			}
			return new DefaultSectionRecord();
		}

		public RecordBase CreateEntry38()
		{
			return new DefaultSectionRecord();
		}

		/// <summary>
		/// N = 17 (16401, 1073741841); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry17(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FieldRecord();
			}
			return new FixedRecordOne2();
		}

		public RecordBase CreateEntry17()
		{
			return new FixedRecordOne2();
		}

		/// <summary>
		/// N = 196 (16580, 1073742020). The above-level-5 class is returned as a record, not
		/// thrown.
		/// </summary>
		public RecordBase ReadEntry196(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new DefaultTextRecord();
			}
			return new InvalidPropertyException();
		}

		public RecordBase CreateEntry196()
		{
			return new InvalidPropertyException();
		}

		/// <summary>
		/// N = 195 (16579, 1073742019); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry195(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new CaptionRecord(data, offset);
			}
			return new EncodedBufferReader(data, offset);
		}

		public RecordBase CreateEntry195()
		{
			return new EncodedBufferReader();
		}

		/// <summary>
		/// N = 176 (16560, 1073742000); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry176(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new CommonHeader();
			}
			return new FlagRecord2();
		}

		public RecordBase CreateEntry176()
		{
			return new FlagRecord2();
		}

		/// <summary>
		/// N = 212 (16596, 1073742036); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry212(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new PrimaryBlob(data, offset);
			}
			return new RecordBlockAlt(data, offset);
		}

		public RecordBase CreateEntry212()
		{
			return new RecordBlockAlt();
		}

		/// <summary>
		/// N = 8 (16392, 1073741832), the lowest codes in either table; both constructors receive
		/// the buffer.
		/// </summary>
		public RecordBase ReadEntry8(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new MetafileByteStream(data, offset);
			}
			return new ListRecord2(data, offset);
		}

		public RecordBase CreateEntry8()
		{
			return new ListRecord2();
		}

		/// <summary>
		/// N = 41 (16425, 1073741865); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry41(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new DefaultListNode();
			}
			return new DefaultSection();
		}

		public RecordBase CreateEntry41()
		{
			return new DefaultSection();
		}

		/// <summary>
		/// N = 40 (16424, 1073741864); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry40(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new PlaceholderRecord2();
			}
			return new NamedToken();
		}

		public RecordBase CreateEntry40()
		{
			return new NamedToken();
		}

		/// <summary>
		/// N = 46 (16430, 1073741870); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry46(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new TextStyleSet();
			}
			return new CloseBracketRule();
		}

		public RecordBase CreateEntry46()
		{
			return new CloseBracketRule();
		}

		/// <summary>
		/// N = 45 (16429, 1073741869); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry45(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new LabelRecord3(data, offset);
			}
			return new BinaryRecord7(data, offset);
		}

		public RecordBase CreateEntry45()
		{
			return new BinaryRecord7();
		}

		/// <summary>
		/// N = 141 (16525, 1073741965); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry141(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new BinaryRecord3(data, offset);
			}
			return new SectionRecord3(data, offset);
		}

		public RecordBase CreateEntry141()
		{
			return new SectionRecord3();
		}

		/// <summary>
		/// N = 59 (16443, 1073741883); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry59(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new SpacingTagRecord();
			}
			return new mw();
		}

		public RecordBase CreateEntry59()
		{
			return new mw();
		}

		/// <summary>
		/// N = 220 (16604, 1073742044); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry220(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new TypeTwoRecord2();
			}
			return new agw();
		}

		public RecordBase CreateEntry220()
		{
			return new agw();
		}

		/// <summary>
		/// N = 177 (16561, 1073742001); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry177(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new oa();
			}
			return new ShapeRecordType2();
		}

		public RecordBase CreateEntry177()
		{
			return new ShapeRecordType2();
		}

		/// <summary>
		/// N = 209 (16593, 1073742033); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry209(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FallbackRecord();
			}
			return new BoldFontSpec();
		}

		public RecordBase CreateEntry209()
		{
			return new BoldFontSpec();
		}

		/// <summary>
		/// N = 64 (16448, 1073741888); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry64(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new SecondRecord();
			}
			return new cqy();
		}

		public RecordBase CreateEntry64()
		{
			return new cqy();
		}

		/// <summary>
		/// N = 191 (16575, 1073742015); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry191(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new aos(data, offset);
			}
			return new NamedFlagRecord(data, offset);
		}

		public RecordBase CreateEntry191()
		{
			return new NamedFlagRecord();
		}

		/// <summary>
		/// N = 190 (16574, 1073742014); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry190(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new TextRecord2(data, offset);
			}
			return new ByteRecord2(data, offset);
		}

		public RecordBase CreateEntry190()
		{
			return new ByteRecord2();
		}

		/// <summary>
		/// N = 214 (16598, 1073742038); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry214(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new jh();
			}
			return new CompressionTag();
		}

		public RecordBase CreateEntry214()
		{
			return new CompressionTag();
		}

		/// <summary>
		/// N = 152 (16536, 1073741976); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry152(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ColumnRecord2();
			}
			return new PlainTextSpec();
		}

		public RecordBase CreateEntry152()
		{
			return new PlainTextSpec();
		}

		/// <summary>
		/// N = 100 (16484, 1073741924); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry100(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new DocumentSummaryRecord();
			}
			return new adg();
		}

		public RecordBase CreateEntry100()
		{
			return new adg();
		}

		/// <summary>
		/// N = 139 (16523, 1073741963); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry139(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new BraceRecord2(data, offset);
			}
			return new FileSignature(data, offset);
		}

		public RecordBase CreateEntry139()
		{
			return new FileSignature();
		}

		/// <summary>
		/// N = 149 (16533, 1073741973); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry149(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new TitleRecord(data, offset);
			}
			return new LineStyleRecord(data, offset);
		}

		public RecordBase CreateEntry149()
		{
			return new LineStyleRecord();
		}

		/// <summary>
		/// N = 146 (16530, 1073741970); both constructors receive the buffer.
		/// </summary>
		public RecordBase ReadEntry146(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new TextRecord4(data, offset);
			}
			return new des(data, offset);
		}

		public RecordBase CreateEntry146()
		{
			return new des();
		}

		/// <summary>
		/// N = 115 (16499, 1073741939); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry115(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new StyleTagRecord();
			}
			return new RowTypeInfo();
		}

		public RecordBase CreateEntry115()
		{
			return new RowTypeInfo();
		}

		/// <summary>
		/// N = 112 (16496, 1073741936); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry112(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new cam();
			}
			return new ThreeRowSection();
		}

		public RecordBase CreateEntry112()
		{
			return new ThreeRowSection();
		}

		/// <summary>
		/// N = 62 (16446, 1073741886); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry62(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new GradientRecord();
			}
			return new PairRecord();
		}

		public RecordBase CreateEntry62()
		{
			return new PairRecord();
		}

		/// <summary>
		/// N = 50 (16434, 1073741874); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry50(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new LineStyleRecord2();
			}
			return new StringFieldHandler();
		}

		public RecordBase CreateEntry50()
		{
			return new StringFieldHandler();
		}

		/// <summary>
		/// N = 52 (16436, 1073741876); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry52(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new chi();
			}
			return new ti();
		}

		public RecordBase CreateEntry52()
		{
			return new ti();
		}

		/// <summary>
		/// N = 53 (16437, 1073741877); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry53(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new bdc();
			}
			return new ana();
		}

		public RecordBase CreateEntry53()
		{
			return new ana();
		}

		/// <summary>
		/// N = 110 (16494, 1073741934); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry110(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new NamedRecord14();
			}
			return new ArrayRecord();
		}

		public RecordBase CreateEntry110()
		{
			return new ArrayRecord();
		}

		/// <summary>
		/// N = 111 (16495, 1073741935); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry111(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new zg();
			}
			return new PatternRecord();
		}

		public RecordBase CreateEntry111()
		{
			return new PatternRecord();
		}

		/// <summary>
		/// N = 120 (16504, 1073741944); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry120(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new DefaultRecord7();
			}
			return new NamedDefaultRecord();
		}

		public RecordBase CreateEntry120()
		{
			return new NamedDefaultRecord();
		}

		/// <summary>
		/// N = 109 (16493, 1073741933); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry109(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new BlockRecord2();
			}
			return new DefaultRecord9();
		}

		public RecordBase CreateEntry109()
		{
			return new DefaultRecord9();
		}

		/// <summary>
		/// N = 105 (16489, 1073741929); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry105(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ShapeRecord3();
			}
			return new LocaleProperty();
		}

		public RecordBase CreateEntry105()
		{
			return new LocaleProperty();
		}

		/// <summary>
		/// N = 107 (16491, 1073741931); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry107(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ThemeRecord();
			}
			return new TrailerRecord();
		}

		public RecordBase CreateEntry107()
		{
			return new TrailerRecord();
		}

		/// <summary>
		/// N = 101 (16485, 1073741925), the first of the run from 101 to 108 on consecutive codes
		/// 16485 to 16492; the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry101(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ObjectTypeRecord();
			}
			return new FallbackRecord2();
		}

		public RecordBase CreateEntry101()
		{
			return new FallbackRecord2();
		}

		/// <summary>
		/// N = 103 (16487, 1073741927); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry103(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new cnz();
			}
			return new TaggedFieldAttribute();
		}

		public RecordBase CreateEntry103()
		{
			return new TaggedFieldAttribute();
		}

		/// <summary>
		/// N = 106 (16490, 1073741930); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry106(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new RecordTypeEight();
			}
			return new LargeIdEntry();
		}

		public RecordBase CreateEntry106()
		{
			return new LargeIdEntry();
		}

		/// <summary>
		/// N = 108 (16492, 1073741932); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry108(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new EightKindRecord();
			}
			return new azu();
		}

		public RecordBase CreateEntry108()
		{
			return new azu();
		}

		/// <summary>
		/// N = 102 (16486, 1073741926); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry102(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ExtendedRecordThree();
			}
			return new TypeTwoRecord3();
		}

		public RecordBase CreateEntry102()
		{
			return new TypeTwoRecord3();
		}

		/// <summary>
		/// N = 104 (16488, 1073741928); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry104(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new TwoCodeRecord();
			}
			return new TwoSectionDescriptor();
		}

		public RecordBase CreateEntry104()
		{
			return new TwoSectionDescriptor();
		}

		/// <summary>
		/// N = 118 (16502, 1073741942); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry118(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new FileDefinition();
			}
			return new DefaultRecord8();
		}

		public RecordBase CreateEntry118()
		{
			return new DefaultRecord8();
		}

		/// <summary>
		/// N = 119 (16503, 1073741943); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry119(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ImageRecordType();
			}
			return new ced();
		}

		public RecordBase CreateEntry119()
		{
			return new ced();
		}

		/// <summary>
		/// N = 116 (16500, 1073741940); the buffer is ignored.
		/// </summary>
		public RecordBase ReadEntry116(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new ThirdRecordType();
			}
			return new ShapeRecord2();
		}

		public RecordBase CreateEntry116()
		{
			return new ShapeRecord2();
		}

		/// <summary>
		/// N = 117 (16501, 1073741941), the last key added to both code tables; the buffer is
		/// ignored.
		/// </summary>
		public RecordBase ReadEntry117(byte[] data, int offset)
		{
			if (ProtocolLevel <= 5)
			{
				return new aqp();
			}
			return new ExtendedRecord2();
		}

		/// <summary>
		/// Like the other CreateEntryN methods, this returns the above-level-5 class whatever the
		/// current level is.
		/// </summary>
		public RecordBase CreateEntry117()
		{
			return new ExtendedRecord2();
		}
	}
}
