/*
 * Builds a fixed table of string pairs on top of BaseMap and gives it a default ImageFormat2
 * state. The constructor passes its flag to the BaseMap constructor, which C# runs before the
 * body, and then makes 189 AddEntry calls in source order. Each call pairs two strings that
 * StringDecoder2.GetString produces from integer arguments. No literal text appears here, so what
 * the table holds depends entirely on what StringDecoder2 returns for those numbers. DefaultState
 * overrides a BaseMap member and always returns the value 11 cast to ImageFormat2. This using
 * directive supplies the SpecialNameAttribute placed on that override.
 */
using System.Runtime.CompilerServices;

/// <summary>
/// Being sealed, this table cannot be extended by subclassing, and being internal, it can only be
/// reached within its assembly. Any behavior beyond the entry list and the default state is
/// inherited from BaseMap.
/// </summary>
internal sealed class EntryTable4 : BaseMap
{
	// Methods

	public EntryTable4(bool flag) : base(flag) {
		// By the time this first call runs, the BaseMap constructor has already finished with the
		// given flag, so any setup it does from that flag is in place before entries arrive. In
		// each call C# evaluates the first GetString argument before the second, and the 189 calls
		// together make 378 GetString calls for every new instance.
		this.AddEntry(StringDecoder2.GetString(1580468883),StringDecoder2.GetString(1580593946));
		this.AddEntry(StringDecoder2.GetString(1580468927),StringDecoder2.GetString(1580593966));
		this.AddEntry(StringDecoder2.GetString(1580468913),StringDecoder2.GetString(1580593955));
		this.AddEntry(StringDecoder2.GetString(1580639471),StringDecoder2.GetString(1580593973));
		this.AddEntry(StringDecoder2.GetString(1580471627),StringDecoder2.GetString(1580594121));
		this.AddEntry(StringDecoder2.GetString(1580471657),StringDecoder2.GetString(1580594149));
		this.AddEntry(StringDecoder2.GetString(1581130165),StringDecoder2.GetString(1580583361));
		this.AddEntry(StringDecoder2.GetString(1580471639),StringDecoder2.GetString(1580594129));
		this.AddEntry(StringDecoder2.GetString(1580472149),StringDecoder2.GetString(1580597003));
		this.AddEntry(StringDecoder2.GetString(1580471651),StringDecoder2.GetString(1580594175));
		this.AddEntry(StringDecoder2.GetString(1580471669),StringDecoder2.GetString(1580594055));
		this.AddEntry(StringDecoder2.GetString(1580471567),StringDecoder2.GetString(1580594075));
		this.AddEntry(StringDecoder2.GetString(1580471579),StringDecoder2.GetString(1580594094));
		this.AddEntry(StringDecoder2.GetString(1580683267),StringDecoder2.GetString(1580594081));
		this.AddEntry(StringDecoder2.GetString(1580471787),StringDecoder2.GetString(1580593694));
		this.AddEntry(StringDecoder2.GetString(1580471597),StringDecoder2.GetString(1580594104));
		this.AddEntry(StringDecoder2.GetString(1580471645),StringDecoder2.GetString(1580594143));
		this.AddEntry(StringDecoder2.GetString(1580683306),StringDecoder2.GetString(1580593742));
		this.AddEntry(StringDecoder2.GetString(1580471799),StringDecoder2.GetString(1580593701));
		this.AddEntry(StringDecoder2.GetString(1580471683),StringDecoder2.GetString(1580597016));
		this.AddEntry(StringDecoder2.GetString(1580471603),StringDecoder2.GetString(1580593749));
		this.AddEntry(StringDecoder2.GetString(1580471749),StringDecoder2.GetString(1580593775));
		this.AddEntry(StringDecoder2.GetString(1580683315),StringDecoder2.GetString(1580593763));
		this.AddEntry(StringDecoder2.GetString(1580471609),StringDecoder2.GetString(1580593729));
		this.AddEntry(StringDecoder2.GetString(1580471775),StringDecoder2.GetString(1580593781));
		this.AddEntry(StringDecoder2.GetString(1580471429),StringDecoder2.GetString(1580596720));
		this.AddEntry(StringDecoder2.GetString(1580471805),StringDecoder2.GetString(1580593682));
		this.AddEntry(StringDecoder2.GetString(1580683476),StringDecoder2.GetString(1580593727));
		this.AddEntry(StringDecoder2.GetString(1580687131),StringDecoder2.GetString(1580597111));
		this.AddEntry(StringDecoder2.GetString(1580471689),StringDecoder2.GetString(1580593916));
		this.AddEntry(StringDecoder2.GetString(1580471727),StringDecoder2.GetString(1580579418));
		this.AddEntry(StringDecoder2.GetString(1580687263),StringDecoder2.GetString(1580596740));
		this.AddEntry(StringDecoder2.GetString(1580468901),StringDecoder2.GetString(1580595476));
		this.AddEntry(StringDecoder2.GetString(1580471701),StringDecoder2.GetString(1580595238));
		this.AddEntry(StringDecoder2.GetString(1580472161),StringDecoder2.GetString(1580596387));
		this.AddEntry(StringDecoder2.GetString(1580472175),StringDecoder2.GetString(1580596324));
		this.AddEntry(StringDecoder2.GetString(1581130017),StringDecoder2.GetString(1580596896));
		this.AddEntry(StringDecoder2.GetString(1581130005),StringDecoder2.GetString(1580595573));
		this.AddEntry(StringDecoder2.GetString(1580686898),StringDecoder2.GetString(1580595533));
		this.AddEntry(StringDecoder2.GetString(1580687072),StringDecoder2.GetString(1580595561));
		this.AddEntry(StringDecoder2.GetString(1581130091),StringDecoder2.GetString(1580595550));
		this.AddEntry(StringDecoder2.GetString(1580471485),StringDecoder2.GetString(1580596261));
		this.AddEntry(StringDecoder2.GetString(1580687170),StringDecoder2.GetString(1580597087));
		this.AddEntry(StringDecoder2.GetString(1580686370),StringDecoder2.GetString(1580596340));
		this.AddEntry(StringDecoder2.GetString(1580471441),StringDecoder2.GetString(1580596250));
		this.AddEntry(StringDecoder2.GetString(1580472187),StringDecoder2.GetString(1580596228));
		this.AddEntry(StringDecoder2.GetString(1580639964),StringDecoder2.GetString(1580597069));
		this.AddEntry(StringDecoder2.GetString(1580684840),StringDecoder2.GetString(1580594041));
		this.AddEntry(StringDecoder2.GetString(1580684241),StringDecoder2.GetString(1580672223));
		this.AddEntry(StringDecoder2.GetString(1580471739),StringDecoder2.GetString(1580593904));
		this.AddEntry(StringDecoder2.GetString(1580471367),StringDecoder2.GetString(1580565723));
		this.AddEntry(StringDecoder2.GetString(1580639688),StringDecoder2.GetString(1580565739));
		this.AddEntry(StringDecoder2.GetString(1581130213),StringDecoder2.GetString(1580595307));
		this.AddEntry(StringDecoder2.GetString(1581130239),StringDecoder2.GetString(1580595317));
		this.AddEntry(StringDecoder2.GetString(1580685675),StringDecoder2.GetString(1580595206));
		this.AddEntry(StringDecoder2.GetString(1581130147),StringDecoder2.GetString(1580596091));
		this.AddEntry(StringDecoder2.GetString(1581129807),StringDecoder2.GetString(1580595972));
		this.AddEntry(StringDecoder2.GetString(1580685703),StringDecoder2.GetString(1580595984));
		this.AddEntry(StringDecoder2.GetString(1581130225),StringDecoder2.GetString(1580595216));
		this.AddEntry(StringDecoder2.GetString(1580471385),StringDecoder2.GetString(1580565938));
		this.AddEntry(StringDecoder2.GetString(1580471379),StringDecoder2.GetString(1580565612));
		this.AddEntry(StringDecoder2.GetString(1580471591),StringDecoder2.GetString(1580595623));
		this.AddEntry(StringDecoder2.GetString(1580685661),StringDecoder2.GetString(1580595635));
		this.AddEntry(StringDecoder2.GetString(1580472193),StringDecoder2.GetString(1580595295));
		this.AddEntry(StringDecoder2.GetString(1580472219),StringDecoder2.GetString(1580595386));
		this.AddEntry(StringDecoder2.GetString(1580685786),StringDecoder2.GetString(1580596033));
		this.AddEntry(StringDecoder2.GetString(1580472131),StringDecoder2.GetString(1580596076));
		this.AddEntry(StringDecoder2.GetString(1580471423),StringDecoder2.GetString(1580566404));
		this.AddEntry(StringDecoder2.GetString(1580471889),StringDecoder2.GetString(1580597096));
		this.AddEntry(StringDecoder2.GetString(1580471409),StringDecoder2.GetString(1580647822));
		this.AddEntry(StringDecoder2.GetString(1580687165),StringDecoder2.GetString(1580597051));
		this.AddEntry(StringDecoder2.GetString(1580472285),StringDecoder2.GetString(1580597190));
		this.AddEntry(StringDecoder2.GetString(1580471841),StringDecoder2.GetString(1580596661));
		this.AddEntry(StringDecoder2.GetString(1580683564),StringDecoder2.GetString(1580565835));
		this.AddEntry(StringDecoder2.GetString(1580471337),StringDecoder2.GetString(1580579390));
		this.AddEntry(StringDecoder2.GetString(1580683341),StringDecoder2.GetString(1580593930));
		this.AddEntry(StringDecoder2.GetString(1580472207),StringDecoder2.GetString(1580595505));
		this.AddEntry(StringDecoder2.GetString(1581129837),StringDecoder2.GetString(1580596789));
		this.AddEntry(StringDecoder2.GetString(1580686577),StringDecoder2.GetString(1580564480));
		this.AddEntry(StringDecoder2.GetString(1580638896),StringDecoder2.GetString(1580593797));
		this.AddEntry(StringDecoder2.GetString(1580686364),StringDecoder2.GetString(1580596302));
		this.AddEntry(StringDecoder2.GetString(1580693460),StringDecoder2.GetString(1580564605));
		this.AddEntry(StringDecoder2.GetString(1581130189),StringDecoder2.GetString(1580596979));
		this.AddEntry(StringDecoder2.GetString(1580683525),StringDecoder2.GetString(1580579490));
		this.AddEntry(StringDecoder2.GetString(1580687349),StringDecoder2.GetString(1580596839));
		this.AddEntry(StringDecoder2.GetString(1580471533),StringDecoder2.GetString(1580566122));
		this.AddEntry(StringDecoder2.GetString(1580471397),StringDecoder2.GetString(1580597201));
		this.AddEntry(StringDecoder2.GetString(1580471515),StringDecoder2.GetString(1580593817));
		this.AddEntry(StringDecoder2.GetString(1580471545),StringDecoder2.GetString(1580565856));
		this.AddEntry(StringDecoder2.GetString(1580471817),StringDecoder2.GetString(1580596369));
		this.AddEntry(StringDecoder2.GetString(1580472077),StringDecoder2.GetString(1580593827));
		// The entries are added one per line with no branching, and the flag is used only in the
		// base constructor call. So every instance receives the same sequence of AddEntry calls
		// whatever the flag is, and only BaseMap's own handling of the flag can make instances
		// differ.
		this.AddEntry(StringDecoder2.GetString(1580471539),StringDecoder2.GetString(1580579714));
		this.AddEntry(StringDecoder2.GetString(1580684884),StringDecoder2.GetString(1580594014));
		this.AddEntry(StringDecoder2.GetString(1580471467),StringDecoder2.GetString(1580579459));
		this.AddEntry(StringDecoder2.GetString(1580686455),StringDecoder2.GetString(1580566337));
		this.AddEntry(StringDecoder2.GetString(1580684988),StringDecoder2.GetString(1580579470));
		this.AddEntry(StringDecoder2.GetString(1580471479),StringDecoder2.GetString(1580565694));
		this.AddEntry(StringDecoder2.GetString(1580472137),StringDecoder2.GetString(1580593839));
		this.AddEntry(StringDecoder2.GetString(1581130109),StringDecoder2.GetString(1580596760));
		this.AddEntry(StringDecoder2.GetString(1580683739),StringDecoder2.GetString(1580565876));
		this.AddEntry(StringDecoder2.GetString(1580471331),StringDecoder2.GetString(1580596440));
		this.AddEntry(StringDecoder2.GetString(1580471829),StringDecoder2.GetString(1580596316));
		this.AddEntry(StringDecoder2.GetString(1580471971),StringDecoder2.GetString(1580596644));
		this.AddEntry(StringDecoder2.GetString(1581131393),StringDecoder2.GetString(1580595249));
		this.AddEntry(StringDecoder2.GetString(1581131283),StringDecoder2.GetString(1580595398));
		this.AddEntry(StringDecoder2.GetString(1580685607),StringDecoder2.GetString(1580595409));
		this.AddEntry(StringDecoder2.GetString(1580471489),StringDecoder2.GetString(1580595424));
		this.AddEntry(StringDecoder2.GetString(1580471503),StringDecoder2.GetString(1580597222));
		this.AddEntry(StringDecoder2.GetString(1580472083),StringDecoder2.GetString(1580593845));
		this.AddEntry(StringDecoder2.GetString(1580472101),StringDecoder2.GetString(1580596547));
		this.AddEntry(StringDecoder2.GetString(1580472127),StringDecoder2.GetString(1580596567));
		this.AddEntry(StringDecoder2.GetString(1580683570),StringDecoder2.GetString(1580565871));
		this.AddEntry(StringDecoder2.GetString(1580472019),StringDecoder2.GetString(1580596628));
		this.AddEntry(StringDecoder2.GetString(1581130135),StringDecoder2.GetString(1580596865));
		this.AddEntry(StringDecoder2.GetString(1581131443),StringDecoder2.GetString(1580564877));
		this.AddEntry(StringDecoder2.GetString(1580686848),StringDecoder2.GetString(1580596880));
		this.AddEntry(StringDecoder2.GetString(1580686987),StringDecoder2.GetString(1580595462));
		this.AddEntry(StringDecoder2.GetString(1580472089),StringDecoder2.GetString(1580564688));
		this.AddEntry(StringDecoder2.GetString(1580686447),StringDecoder2.GetString(1580596609));
		this.AddEntry(StringDecoder2.GetString(1580472267),StringDecoder2.GetString(1580564892));
		this.AddEntry(StringDecoder2.GetString(1580472249),StringDecoder2.GetString(1580564734));
		this.AddEntry(StringDecoder2.GetString(1580472279),StringDecoder2.GetString(1580579510));
		this.AddEntry(StringDecoder2.GetString(1580471307),StringDecoder2.GetString(1580596853));
		this.AddEntry(StringDecoder2.GetString(1580471933),StringDecoder2.GetString(1580596352));
		this.AddEntry(StringDecoder2.GetString(1580471325),StringDecoder2.GetString(1580597177));
		this.AddEntry(StringDecoder2.GetString(1580684143),StringDecoder2.GetString(1580596586));
		this.AddEntry(StringDecoder2.GetString(1580472297),StringDecoder2.GetString(1580579750));
		this.AddEntry(StringDecoder2.GetString(1580471959),StringDecoder2.GetString(1580596680));
		this.AddEntry(StringDecoder2.GetString(1580684070),StringDecoder2.GetString(1580596533));
		this.AddEntry(StringDecoder2.GetString(1580472291),StringDecoder2.GetString(1580596605));
		this.AddEntry(StringDecoder2.GetString(1580472309),StringDecoder2.GetString(1580579566));
		this.AddEntry(StringDecoder2.GetString(1580684801),StringDecoder2.GetString(1580579445));
		this.AddEntry(StringDecoder2.GetString(1580685267),StringDecoder2.GetString(1580579333));
		this.AddEntry(StringDecoder2.GetString(1581130031),StringDecoder2.GetString(1580595705));
		this.AddEntry(StringDecoder2.GetString(1581130183),StringDecoder2.GetString(1580595595));
		this.AddEntry(StringDecoder2.GetString(1580471553),StringDecoder2.GetString(1580595605));
		this.AddEntry(StringDecoder2.GetString(1581129993),StringDecoder2.GetString(1580595443));
		this.AddEntry(StringDecoder2.GetString(1581130103),StringDecoder2.GetString(1580595356));
		this.AddEntry(StringDecoder2.GetString(1580472113),StringDecoder2.GetString(1580595369));
		this.AddEntry(StringDecoder2.GetString(1580686495),StringDecoder2.GetString(1580596470));
		this.AddEntry(StringDecoder2.GetString(1580472231),StringDecoder2.GetString(1580579396));
		this.AddEntry(StringDecoder2.GetString(1580685016),StringDecoder2.GetString(1580579378));
		this.AddEntry(StringDecoder2.GetString(1580683509),StringDecoder2.GetString(1580593856));
		this.AddEntry(StringDecoder2.GetString(1580471455),StringDecoder2.GetString(1580659227));
		this.AddEntry(StringDecoder2.GetString(1580684097),StringDecoder2.GetString(1580596558));
		this.AddEntry(StringDecoder2.GetString(1580472237),StringDecoder2.GetString(1580608891));
		this.AddEntry(StringDecoder2.GetString(1580472243),StringDecoder2.GetString(1580579365));
		this.AddEntry(StringDecoder2.GetString(1580471527),StringDecoder2.GetString(1580596277));
		this.AddEntry(StringDecoder2.GetString(1581129831),StringDecoder2.GetString(1580596975));
		this.AddEntry(StringDecoder2.GetString(1581130195),StringDecoder2.GetString(1580596809));
		this.AddEntry(StringDecoder2.GetString(1581131327),StringDecoder2.GetString(1580597127));
		this.AddEntry(StringDecoder2.GetString(1581129793),StringDecoder2.GetString(1580596453));
		this.AddEntry(StringDecoder2.GetString(1580471977),StringDecoder2.GetString(1580596695));
		this.AddEntry(StringDecoder2.GetString(1580471903),StringDecoder2.GetString(1580565770));
		this.AddEntry(StringDecoder2.GetString(1581130065),StringDecoder2.GetString(1580596989));
		this.AddEntry(StringDecoder2.GetString(1580683436),StringDecoder2.GetString(1580593900));
		this.AddEntry(StringDecoder2.GetString(1580472071),StringDecoder2.GetString(1580596826));
		this.AddEntry(StringDecoder2.GetString(1580687342),StringDecoder2.GetString(1580597138));
		this.AddEntry(StringDecoder2.GetString(1581130043),StringDecoder2.GetString(1580595492));
		this.AddEntry(StringDecoder2.GetString(1581129819),StringDecoder2.GetString(1580596777));
		this.AddEntry(StringDecoder2.GetString(1580684046),StringDecoder2.GetString(1580596487));
		this.AddEntry(StringDecoder2.GetString(1580683935),StringDecoder2.GetString(1580596421));
		this.AddEntry(StringDecoder2.GetString(1580471867),StringDecoder2.GetString(1580565855));
		this.AddEntry(StringDecoder2.GetString(1580472013),StringDecoder2.GetString(1580579502));
		this.AddEntry(StringDecoder2.GetString(1580471855),StringDecoder2.GetString(1580596505));
		this.AddEntry(StringDecoder2.GetString(1580471761),StringDecoder2.GetString(1580593675));
		this.AddEntry(StringDecoder2.GetString(1580471713),StringDecoder2.GetString(1580596706));
		this.AddEntry(StringDecoder2.GetString(1580472007),StringDecoder2.GetString(1580579476));
		this.AddEntry(StringDecoder2.GetString(1580472025),StringDecoder2.GetString(1580579521));
		this.AddEntry(StringDecoder2.GetString(1580685227),StringDecoder2.GetString(1580719199));
		this.AddEntry(StringDecoder2.GetString(1580471927),StringDecoder2.GetString(1580596304));
		this.AddEntry(StringDecoder2.GetString(1580471811),StringDecoder2.GetString(1580594024));
		this.AddEntry(StringDecoder2.GetString(1581129987),StringDecoder2.GetString(1580595689));
		this.AddEntry(StringDecoder2.GetString(1580472037),StringDecoder2.GetString(1580596525));
		this.AddEntry(StringDecoder2.GetString(1580471373),StringDecoder2.GetString(1580593712));
		this.AddEntry(StringDecoder2.GetString(1580471877),StringDecoder2.GetString(1580596595));
		this.AddEntry(StringDecoder2.GetString(1580684848),StringDecoder2.GetString(1580594160));
		this.AddEntry(StringDecoder2.GetString(1580472063),StringDecoder2.GetString(1580579578));
		this.AddEntry(StringDecoder2.GetString(1580687021),StringDecoder2.GetString(1580595677));
		this.AddEntry(StringDecoder2.GetString(1580686927),StringDecoder2.GetString(1580596928));
		this.AddEntry(StringDecoder2.GetString(1580472049),StringDecoder2.GetString(1580579552));
		this.AddEntry(StringDecoder2.GetString(1580471965),StringDecoder2.GetString(1580671735));
		this.AddEntry(StringDecoder2.GetString(1580471349),StringDecoder2.GetString(1580597235));
		this.AddEntry(StringDecoder2.GetString(1580471915),StringDecoder2.GetString(1580593998));
		this.AddEntry(StringDecoder2.GetString(1580471947),StringDecoder2.GetString(1580596519));
		this.AddEntry(StringDecoder2.GetString(1580471319),StringDecoder2.GetString(1580597033));
		this.AddEntry(StringDecoder2.GetString(1580684233),StringDecoder2.GetString(1580596700));
		this.AddEntry(StringDecoder2.GetString(1580684951),StringDecoder2.GetString(1580579541));
		// This is the last of the 189 entries, and the constructor ends here. A caller that gets
		// the instance therefore sees the table with every pair added. If any AddEntry or
		// GetString call throws, construction fails and the caller gets no instance at all.
		this.AddEntry(StringDecoder2.GetString(1580471989),StringDecoder2.GetString(1580596713));
	}

	/// <summary>
	/// SpecialNameAttribute sets the special-name flag in this method's metadata; it does not
	/// change what the override returns.
	/// </summary>
	[SpecialName]
	internal override ImageFormat2 DefaultState() {
		// Casting an integer to an enum in C# does no range check, so 11 is returned as the
		// ImageFormat2 underlying value whether or not a named member has that value. The result
		// is the same on every call and depends neither on the table's contents nor on the
		// constructor flag.
		return (ImageFormat2) 11;
	}
}
