/// <summary>
/// Builds a lookup table for the Html format. The constructor registers a fixed list of string
/// pairs through efrl, each string decoded from an integer identifier by StringDecoder2. It then
/// walks the integer codes 32 to 255 and gives every code not yet held in efrf one shared fallback
/// string. All entries are in place once construction returns, so no further setup is needed.
/// </summary>
internal sealed class CharacterEntityMap : TableProvider
{
	/// <summary>
	/// The attribute sets the runtime's special-name flag on the method; it does not change what
	/// the method returns.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal override ImageFormat2 Kind()
	{
		// The result never depends on instance state, so every instance reports Html.
		return ImageFormat2.Html;
	}

	/// <summary>
	/// Takes no input, and every key and value comes from a fixed integer identifier passed to
	/// StringDecoder2, so every instance is filled from the same identifiers in the same order.
	/// </summary>
	public CharacterEntityMap()
	{
		// Each call passes two strings decoded from integer identifiers. The decoded text is not
		// visible in this code, so the meaning of a single pair can only be checked by running the
		// decoder. All of these string calls run before the integer loop at the end. That loop
		// fills only codes that efrf does not already hold, so any int entries these calls create
		// are left untouched.
		efrl(StringDecoder2.GetString(1580468883), StringDecoder2.GetString(1580727373));
		efrl(StringDecoder2.GetString(1580471397), StringDecoder2.GetString(1580564823));
		efrl(StringDecoder2.GetString(1580472149), StringDecoder2.GetString(1580564651));
		efrl(StringDecoder2.GetString(1580471683), StringDecoder2.GetString(1580564670));
		efrl(StringDecoder2.GetString(1580687165), StringDecoder2.GetString(1580565320));
		efrl(StringDecoder2.GetString(1580687131), StringDecoder2.GetString(1580565336));
		efrl(StringDecoder2.GetString(1580472285), StringDecoder2.GetString(1580565359));
		efrl(StringDecoder2.GetString(1580471319), StringDecoder2.GetString(1580565347));
		efrl(StringDecoder2.GetString(1580468927), StringDecoder2.GetString(1580727562));
		efrl(StringDecoder2.GetString(1580468913), StringDecoder2.GetString(1580565778));
		efrl(StringDecoder2.GetString(1580471503), StringDecoder2.GetString(1580565366));
		efrl(StringDecoder2.GetString(1580639471), StringDecoder2.GetString(1580717241));
		efrl(StringDecoder2.GetString(1580471627), StringDecoder2.GetString(1580565802));
		efrl(StringDecoder2.GetString(1581131327), StringDecoder2.GetString(1580565255));
		efrl(StringDecoder2.GetString(1580687342), StringDecoder2.GetString(1580565274));
		efrl(StringDecoder2.GetString(1580471325), StringDecoder2.GetString(1580565284));
		efrl(StringDecoder2.GetString(1580471349), StringDecoder2.GetString(1580565300));
		efrl(StringDecoder2.GetString(1580687263), StringDecoder2.GetString(1580564903));
		efrl(StringDecoder2.GetString(1581130201), StringDecoder2.GetString(1580583361));
		efrl(StringDecoder2.GetString(1580471645), StringDecoder2.GetString(1580565794));
		efrl(StringDecoder2.GetString(1580471639), StringDecoder2.GetString(1580565818));
		efrl(StringDecoder2.GetString(1580471657), StringDecoder2.GetString(1580565810));
		efrl(StringDecoder2.GetString(1580471651), StringDecoder2.GetString(1580727643));
		efrl(StringDecoder2.GetString(1580472071), StringDecoder2.GetString(1580565451));
		efrl(StringDecoder2.GetString(1580687349), StringDecoder2.GetString(1580565470));
		efrl(StringDecoder2.GetString(1580471307), StringDecoder2.GetString(1580565480));
		efrl(StringDecoder2.GetString(1581130195), StringDecoder2.GetString(1580565496));
		efrl(StringDecoder2.GetString(1580684848), StringDecoder2.GetString(1580565962));
		efrl(StringDecoder2.GetString(1580471669), StringDecoder2.GetString(1580565954));
		efrl(StringDecoder2.GetString(1580471567), StringDecoder2.GetString(1580565978));
		// The first identifier here recurs as the first argument in twelve later calls, each with
		// a different second argument. How efrl treats a repeated first argument is decided inside
		// efrl. Moving or reordering these calls may therefore change which values end up
		// registered.
		efrl(StringDecoder2.GetString(1580637853), StringDecoder2.GetString(1580564856));
		efrl(StringDecoder2.GetString(1580471579), StringDecoder2.GetString(1580565970));
		efrl(StringDecoder2.GetString(1580683267), StringDecoder2.GetString(1580565994));
		efrl(StringDecoder2.GetString(1581130109), StringDecoder2.GetString(1580565391));
		efrl(StringDecoder2.GetString(1580471597), StringDecoder2.GetString(1580565986));
		efrl(StringDecoder2.GetString(1580686659), StringDecoder2.GetString(1580564738));
		efrl(StringDecoder2.GetString(1581129837), StringDecoder2.GetString(1580565378));
		efrl(StringDecoder2.GetString(1580686927), StringDecoder2.GetString(1580565393));
		efrl(StringDecoder2.GetString(1581130065), StringDecoder2.GetString(1580565411));
		efrl(StringDecoder2.GetString(1581129819), StringDecoder2.GetString(1580565427));
		efrl(StringDecoder2.GetString(1581131443), StringDecoder2.GetString(1580564751));
		efrl(StringDecoder2.GetString(1581129831), StringDecoder2.GetString(1580565062));
		efrl(StringDecoder2.GetString(1580683306), StringDecoder2.GetString(1580727666));
		efrl(StringDecoder2.GetString(1580471609), StringDecoder2.GetString(1580566010));
		efrl(StringDecoder2.GetString(1580471603), StringDecoder2.GetString(1580666656));
		efrl(StringDecoder2.GetString(1580471749), StringDecoder2.GetString(1580566002));
		efrl(StringDecoder2.GetString(1580683942), StringDecoder2.GetString(1580565077));
		efrl(StringDecoder2.GetString(1580683315), StringDecoder2.GetString(1580565898));
		efrl(StringDecoder2.GetString(1580687072), StringDecoder2.GetString(1580564574));
		efrl(StringDecoder2.GetString(1580471775), StringDecoder2.GetString(1580565890));
		efrl(StringDecoder2.GetString(1580686848), StringDecoder2.GetString(1580565096));
		efrl(StringDecoder2.GetString(1581130017), StringDecoder2.GetString(1580565119));
		efrl(StringDecoder2.GetString(1580686898), StringDecoder2.GetString(1580565001));
		efrl(StringDecoder2.GetString(1581130135), StringDecoder2.GetString(1580565017));
		efrl(StringDecoder2.GetString(1580471761), StringDecoder2.GetString(1580565914));
		efrl(StringDecoder2.GetString(1580471787), StringDecoder2.GetString(1580565906));
		efrl(StringDecoder2.GetString(1580471805), StringDecoder2.GetString(1580565930));
		efrl(StringDecoder2.GetString(1580471799), StringDecoder2.GetString(1580565922));
		efrl(StringDecoder2.GetString(1581130091), StringDecoder2.GetString(1580565036));
		efrl(StringDecoder2.GetString(1581131431), StringDecoder2.GetString(1580565027));
		efrl(StringDecoder2.GetString(1580683476), StringDecoder2.GetString(1580565946));
		efrl(StringDecoder2.GetString(1581131313), StringDecoder2.GetString(1580565043));
		efrl(StringDecoder2.GetString(1580471689), StringDecoder2.GetString(1580565531));
		efrl(StringDecoder2.GetString(1580468901), StringDecoder2.GetString(1580565190));
		efrl(StringDecoder2.GetString(1581130043), StringDecoder2.GetString(1580565205));
		efrl(StringDecoder2.GetString(1580472249), StringDecoder2.GetString(1580566058));
		efrl(StringDecoder2.GetString(1580687021), StringDecoder2.GetString(1580565223));
		efrl(StringDecoder2.GetString(1581130031), StringDecoder2.GetString(1580605739));
		efrl(StringDecoder2.GetString(1580686987), StringDecoder2.GetString(1580565239));
		efrl(StringDecoder2.GetString(1580471727), StringDecoder2.GetString(1580579418));
		efrl(StringDecoder2.GetString(1581129987), StringDecoder2.GetString(1580565130));
		efrl(StringDecoder2.GetString(1580683509), StringDecoder2.GetString(1580565625));
		efrl(StringDecoder2.GetString(1580471713), StringDecoder2.GetString(1580565754));
		efrl(StringDecoder2.GetString(1580684840), StringDecoder2.GetString(1580579348));
		efrl(StringDecoder2.GetString(1580683341), StringDecoder2.GetString(1580565787));
		efrl(StringDecoder2.GetString(1580472207), StringDecoder2.GetString(1580565150));
		efrl(StringDecoder2.GetString(1580471739), StringDecoder2.GetString(1580711592));
		efrl(StringDecoder2.GetString(1580471373), StringDecoder2.GetString(1580565596));
		efrl(StringDecoder2.GetString(1580684241), StringDecoder2.GetString(1580672223));
		efrl(StringDecoder2.GetString(1580471367), StringDecoder2.GetString(1580565723));
		efrl(StringDecoder2.GetString(1580639688), StringDecoder2.GetString(1580565739));
		efrl(StringDecoder2.GetString(1580471385), StringDecoder2.GetString(1580565938));
		efrl(StringDecoder2.GetString(1580471379), StringDecoder2.GetString(1580565612));
		efrl(StringDecoder2.GetString(1580637853), StringDecoder2.GetString(1580566224));
		efrl(StringDecoder2.GetString(1580686455), StringDecoder2.GetString(1580564592));
		// The second identifier here is the same one the closing loop uses as its fallback, so
		// this pair registers that fallback text explicitly as well.
		efrl(StringDecoder2.GetString(1581131491), StringDecoder2.GetString(1580566404));
		efrl(StringDecoder2.GetString(1580471409), StringDecoder2.GetString(1580665465));
		efrl(StringDecoder2.GetString(1580637853), StringDecoder2.GetString(1580564812));
		efrl(StringDecoder2.GetString(1581130183), StringDecoder2.GetString(1580565165));
		efrl(StringDecoder2.GetString(1580693460), StringDecoder2.GetString(1580566174));
		efrl(StringDecoder2.GetString(1580686447), StringDecoder2.GetString(1580565652));
		efrl(StringDecoder2.GetString(1581131271), StringDecoder2.GetString(1580566078));
		efrl(StringDecoder2.GetString(1580683564), StringDecoder2.GetString(1580565835));
		efrl(StringDecoder2.GetString(1580471337), StringDecoder2.GetString(1580579390));
		efrl(StringDecoder2.GetString(1580471829), StringDecoder2.GetString(1580564635));
		efrl(StringDecoder2.GetString(1580471479), StringDecoder2.GetString(1580566356));
		efrl(StringDecoder2.GetString(1580638896), StringDecoder2.GetString(1580565523));
		efrl(StringDecoder2.GetString(1581130141), StringDecoder2.GetString(1580566490));
		efrl(StringDecoder2.GetString(1581131387), StringDecoder2.GetString(1580566505));
		efrl(StringDecoder2.GetString(1580686577), StringDecoder2.GetString(1580564480));
		efrl(StringDecoder2.GetString(1580686364), StringDecoder2.GetString(1580566260));
		efrl(StringDecoder2.GetString(1581130103), StringDecoder2.GetString(1580564605));
		efrl(StringDecoder2.GetString(1580684884), StringDecoder2.GetString(1580579761));
		efrl(StringDecoder2.GetString(1580637853), StringDecoder2.GetString(1580566244));
		efrl(StringDecoder2.GetString(1580637853), StringDecoder2.GetString(1580564774));
		efrl(StringDecoder2.GetString(1580471515), StringDecoder2.GetString(1580565547));
		efrl(StringDecoder2.GetString(1580471591), StringDecoder2.GetString(1580565154));
		efrl(StringDecoder2.GetString(1580685661), StringDecoder2.GetString(1580565169));
		efrl(StringDecoder2.GetString(1580472193), StringDecoder2.GetString(1580567875));
		efrl(StringDecoder2.GetString(1580471553), StringDecoder2.GetString(1580567891));
		efrl(StringDecoder2.GetString(1580683525), StringDecoder2.GetString(1580579490));
		efrl(StringDecoder2.GetString(1581130123), StringDecoder2.GetString(1580566122));
		efrl(StringDecoder2.GetString(1581131407), StringDecoder2.GetString(1580564800));
		efrl(StringDecoder2.GetString(1580686647), StringDecoder2.GetString(1580566471));
		efrl(StringDecoder2.GetString(1580471545), StringDecoder2.GetString(1580565856));
		efrl(StringDecoder2.GetString(1580685581), StringDecoder2.GetString(1580564708));
		efrl(StringDecoder2.GetString(1580471539), StringDecoder2.GetString(1580579714));
		efrl(StringDecoder2.GetString(1580471429), StringDecoder2.GetString(1580565637));
		efrl(StringDecoder2.GetString(1580471455), StringDecoder2.GetString(1580565539));
		efrl(StringDecoder2.GetString(1580637853), StringDecoder2.GetString(1580711544));
		efrl(StringDecoder2.GetString(1580471467), StringDecoder2.GetString(1580579459));
		efrl(StringDecoder2.GetString(1580637853), StringDecoder2.GetString(1580711447));
		efrl(StringDecoder2.GetString(1580684012), StringDecoder2.GetString(1580566337));
		efrl(StringDecoder2.GetString(1580684988), StringDecoder2.GetString(1580579470));
		efrl(StringDecoder2.GetString(1580637853), StringDecoder2.GetString(1580565694));
		efrl(StringDecoder2.GetString(1580472137), StringDecoder2.GetString(1580707625));
		efrl(StringDecoder2.GetString(1581130005), StringDecoder2.GetString(1580564944));
		efrl(StringDecoder2.GetString(1580683436), StringDecoder2.GetString(1580566038));
		efrl(StringDecoder2.GetString(1580683739), StringDecoder2.GetString(1580565876));
		efrl(StringDecoder2.GetString(1580472175), StringDecoder2.GetString(1580566272));
		efrl(StringDecoder2.GetString(1580472161), StringDecoder2.GetString(1580566111));
		efrl(StringDecoder2.GetString(1581131289), StringDecoder2.GetString(1580566316));
		efrl(StringDecoder2.GetString(1580686823), StringDecoder2.GetString(1580566328));
		efrl(StringDecoder2.GetString(1580472077), StringDecoder2.GetString(1580719636));
		efrl(StringDecoder2.GetString(1580637853), StringDecoder2.GetString(1580566188));
		efrl(StringDecoder2.GetString(1580472089), StringDecoder2.GetString(1580671622));
		efrl(StringDecoder2.GetString(1580472083), StringDecoder2.GetString(1580674416));
		efrl(StringDecoder2.GetString(1581130239), StringDecoder2.GetString(1580567910));
		efrl(StringDecoder2.GetString(1580685675), StringDecoder2.GetString(1580567925));
		efrl(StringDecoder2.GetString(1581130225), StringDecoder2.GetString(1580567815));
		efrl(StringDecoder2.GetString(1581130213), StringDecoder2.GetString(1580567831));
		efrl(StringDecoder2.GetString(1580684097), StringDecoder2.GetString(1580565563));
		efrl(StringDecoder2.GetString(1580472101), StringDecoder2.GetString(1580711327));
		efrl(StringDecoder2.GetString(1580472127), StringDecoder2.GetString(1580665441));
		efrl(StringDecoder2.GetString(1580683570), StringDecoder2.GetString(1580565871));
		efrl(StringDecoder2.GetString(1580686370), StringDecoder2.GetString(1580564877));
		efrl(StringDecoder2.GetString(1580637853), StringDecoder2.GetString(1580564791));
		efrl(StringDecoder2.GetString(1580472267), StringDecoder2.GetString(1580711584));
		efrl(StringDecoder2.GetString(1580471485), StringDecoder2.GetString(1580566237));
		efrl(StringDecoder2.GetString(1580637853), StringDecoder2.GetString(1580564688));
		efrl(StringDecoder2.GetString(1581129793), StringDecoder2.GetString(1580564892));
		efrl(StringDecoder2.GetString(1581130189), StringDecoder2.GetString(1580564734));
		efrl(StringDecoder2.GetString(1580684143), StringDecoder2.GetString(1580711603));
		efrl(StringDecoder2.GetString(1580472279), StringDecoder2.GetString(1580579510));
		efrl(StringDecoder2.GetString(1580471701), StringDecoder2.GetString(1580567850));
		efrl(StringDecoder2.GetString(1580472297), StringDecoder2.GetString(1580579750));
		efrl(StringDecoder2.GetString(1580472291), StringDecoder2.GetString(1580717662));
		efrl(StringDecoder2.GetString(1581131283), StringDecoder2.GetString(1580567865));
		efrl(StringDecoder2.GetString(1580685607), StringDecoder2.GetString(1580568012));
		efrl(StringDecoder2.GetString(1581129993), StringDecoder2.GetString(1580568030));
		efrl(StringDecoder2.GetString(1580686400), StringDecoder2.GetString(1580564953));
		efrl(StringDecoder2.GetString(1580637853), StringDecoder2.GetString(1580566201));
		efrl(StringDecoder2.GetString(1581131393), StringDecoder2.GetString(1580568046));
		efrl(StringDecoder2.GetString(1580472309), StringDecoder2.GetString(1580579566));
		efrl(StringDecoder2.GetString(1580639964), StringDecoder2.GetString(1580564921));
		efrl(StringDecoder2.GetString(1580471533), StringDecoder2.GetString(1580564562));
		efrl(StringDecoder2.GetString(1580471933), StringDecoder2.GetString(1580564963));
		efrl(StringDecoder2.GetString(1580471927), StringDecoder2.GetString(1580564846));
		efrl(StringDecoder2.GetString(1580471817), StringDecoder2.GetString(1580564757));
		efrl(StringDecoder2.GetString(1580472113), StringDecoder2.GetString(1580564938));
		efrl(StringDecoder2.GetString(1580471489), StringDecoder2.GetString(1580568061));
		efrl(StringDecoder2.GetString(1580472237), StringDecoder2.GetString(1580716535));
		efrl(StringDecoder2.GetString(1580686495), StringDecoder2.GetString(1580689217));
		efrl(StringDecoder2.GetString(1580684801), StringDecoder2.GetString(1580579445));
		efrl(StringDecoder2.GetString(1580685267), StringDecoder2.GetString(1580579333));
		efrl(StringDecoder2.GetString(1580472231), StringDecoder2.GetString(1580579396));
		efrl(StringDecoder2.GetString(1580685016), StringDecoder2.GetString(1580579378));
		efrl(StringDecoder2.GetString(1580471423), StringDecoder2.GetString(1580566521));
		efrl(StringDecoder2.GetString(1581131277), StringDecoder2.GetString(1580566139));
		efrl(StringDecoder2.GetString(1580472243), StringDecoder2.GetString(1580579365));
		efrl(StringDecoder2.GetString(1580471527), StringDecoder2.GetString(1580596277));
		efrl(StringDecoder2.GetString(1580471877), StringDecoder2.GetString(1580565555));
		efrl(StringDecoder2.GetString(1580471903), StringDecoder2.GetString(1580565770));
		efrl(StringDecoder2.GetString(1580471889), StringDecoder2.GetString(1580566021));
		efrl(StringDecoder2.GetString(1580471915), StringDecoder2.GetString(1580579729));
		efrl(StringDecoder2.GetString(1580684943), StringDecoder2.GetString(1580566438));
		efrl(StringDecoder2.GetString(1581131509), StringDecoder2.GetString(1580566391));
		efrl(StringDecoder2.GetString(1581131497), StringDecoder2.GetString(1580566451));
		efrl(StringDecoder2.GetString(1581131485), StringDecoder2.GetString(1580565515));
		efrl(StringDecoder2.GetString(1580686613), StringDecoder2.GetString(1580579434));
		efrl(StringDecoder2.GetString(1581130079), StringDecoder2.GetString(1580566427));
		efrl(StringDecoder2.GetString(1580471811), StringDecoder2.GetString(1580566373));
		efrl(StringDecoder2.GetString(1580684046), StringDecoder2.GetString(1580717644));
		efrl(StringDecoder2.GetString(1580471441), StringDecoder2.GetString(1580564673));
		efrl(StringDecoder2.GetString(1580637853), StringDecoder2.GetString(1580566149));
		efrl(StringDecoder2.GetString(1580471855), StringDecoder2.GetString(1580565707));
		efrl(StringDecoder2.GetString(1580686815), StringDecoder2.GetString(1580568048));
		efrl(StringDecoder2.GetString(1580471841), StringDecoder2.GetString(1580716436));
		efrl(StringDecoder2.GetString(1580471867), StringDecoder2.GetString(1580565855));
		efrl(StringDecoder2.GetString(1580472013), StringDecoder2.GetString(1580579502));
		efrl(StringDecoder2.GetString(1580472007), StringDecoder2.GetString(1580579476));
		efrl(StringDecoder2.GetString(1580472025), StringDecoder2.GetString(1580579521));
		efrl(StringDecoder2.GetString(1580472019), StringDecoder2.GetString(1580565673));
		efrl(StringDecoder2.GetString(1580472037), StringDecoder2.GetString(1580719090));
		efrl(StringDecoder2.GetString(1580685703), StringDecoder2.GetString(1580564503));
		efrl(StringDecoder2.GetString(1580472063), StringDecoder2.GetString(1580579578));
		efrl(StringDecoder2.GetString(1580687170), StringDecoder2.GetString(1580564523));
		efrl(StringDecoder2.GetString(1580471331), StringDecoder2.GetString(1580564623));
		efrl(StringDecoder2.GetString(1581131419), StringDecoder2.GetString(1580566217));
		efrl(StringDecoder2.GetString(1580686734), StringDecoder2.GetString(1580564887));
		efrl(StringDecoder2.GetString(1580472049), StringDecoder2.GetString(1580579552));
		efrl(StringDecoder2.GetString(1580683935), StringDecoder2.GetString(1580564535));
		efrl(StringDecoder2.GetString(1580471947), StringDecoder2.GetString(1580674482));
		efrl(StringDecoder2.GetString(1580685786), StringDecoder2.GetString(1580567943));
		efrl(StringDecoder2.GetString(1580472131), StringDecoder2.GetString(1580567962));
		efrl(StringDecoder2.GetString(1581130147), StringDecoder2.GetString(1580567972));
		efrl(StringDecoder2.GetString(1580472219), StringDecoder2.GetString(1580567988));
		efrl(StringDecoder2.GetString(1580471965), StringDecoder2.GetString(1580671735));
		efrl(StringDecoder2.GetString(1580684070), StringDecoder2.GetString(1580717684));
		efrl(StringDecoder2.GetString(1580471959), StringDecoder2.GetString(1580719115));
		efrl(StringDecoder2.GetString(1580684233), StringDecoder2.GetString(1580719855));
		efrl(StringDecoder2.GetString(1580471977), StringDecoder2.GetString(1580719866));
		efrl(StringDecoder2.GetString(1581129807), StringDecoder2.GetString(1580567627));
		efrl(StringDecoder2.GetString(1581130153), StringDecoder2.GetString(1580567646));
		efrl(StringDecoder2.GetString(1580471971), StringDecoder2.GetString(1580566351));
		efrl(StringDecoder2.GetString(1580471989), StringDecoder2.GetString(1580565699));
		efrl(StringDecoder2.GetString(1581131437), StringDecoder2.GetString(1580567662));
		efrl(StringDecoder2.GetString(1580684951), StringDecoder2.GetString(1580579541));
		// This call and the next pass different first identifiers with the same second identifier.
		// The registered pairs are therefore not one-to-one: two first strings lead to one second
		// string.
		efrl(StringDecoder2.GetString(1581130165), StringDecoder2.GetString(1580719199));
		efrl(StringDecoder2.GetString(1580685227), StringDecoder2.GetString(1580719199));
		// The second identifier repeats one passed in an earlier call in this list, another case
		// of two first strings sharing a value. This is the last explicit registration; everything
		// after it only fills gaps.
		efrl(StringDecoder2.GetString(1580472187), StringDecoder2.GetString(1580671622));
		// The loop has no condition of its own and ends only through the return below, once i
		// reaches 256. Codes 32 through 255, 224 values in all, are each visited once. Codes below
		// 32 are never filled by the loop.
		for (int i = 32;; i++)
		{
			// Returning here ends the whole constructor, not just the loop. Any code placed after
			// the loop would never run, so new setup must go before the loop or inside it.
			if (i >= 256)
			{
				return;
			}
			// Only codes missing from efrf get the fallback, so an entry already made for a code
			// keeps its value. Example: if efrf already holds 100, that code is skipped; if it
			// holds no 200, the next line adds 200 with the fallback string.
			if (!efrf.ContainsKey(i))
			{
				// Uses the int form of efrl rather than the string-string form used above.
				// StringDecoder2.GetString is called afresh on each pass, so the same identifier
				// can be decoded up to 224 times during construction.
				efrl(i, StringDecoder2.GetString(1580566404));
			}
		}
	}
}
