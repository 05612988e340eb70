/// <summary>
/// Maps integer keys to strings, and its own indexer returns null for a missing key instead of
/// throwing. AddOctalEntry lets keys be given as base-8 text, which is parsed into the integer key
/// before it is stored. A new table starts empty; LoadDefaults fills it by passing decoded key and
/// value strings to AddOctalEntry. Every write here goes through the indexer setter, so a repeated
/// key replaces the earlier value instead of raising the duplicate-key error that Dictionary.Add
/// would. After loading, callers look values up by the parsed integer.
/// </summary>
internal sealed class OctalKeyTable : System.Collections.Generic.Dictionary<int, string>
{
    /// <summary>
    /// Sets element with key and value
    /// </summary>
    /// <param name="key">Key value</param>
    /// <param name="value">Element value</param>
    public void SetEntry(int key, string value) { this[key] = value; }

    /// <summary>
    /// Gets or sets value of the element with key specified
    /// </summary>
    /// <param name="key">Key value</param>
    /// <returns>Element with specified key</returns>
    [System.Runtime.CompilerServices.IndexerName("Entry")]
    public string this[int key]
    {
        // The key is checked first, so a missing key gives null and no KeyNotFoundException is
        // raised. A stored null value also gives null, so a null result cannot tell an absent key
        // from a null entry. This indexer hides the base one. Code that holds the table as a plain
        // Dictionary<int, string> reaches the base indexer, which still throws for a missing key.
        get { return this.ContainsKey(key) ? base[key] : null; }
        // This adds the key or overwrites its value, so SetEntry and AddOctalEntry both replace
        // earlier values silently.
        set { base[key] = value; }
    }

    /// <summary>
    /// Fills the table with its default entries
    /// </summary>
    public void LoadDefaults()
    {
        // The constructor does not call this method, so the table stays empty until it is called.
        // Each call decodes its key and value strings when it runs, and there are 149 calls in
        // all. The entries are added in order. If a key text has a digit outside 0 to 7,
        // Convert.ToInt32 throws a FormatException and loading stops at that line, leaving only
        // the earlier entries in the table. Calling the method twice does not fail; the second
        // pass rewrites the same keys with the same values.
        AddOctalEntry(StringDecoder2.GetString(1580468883), StringDecoder2.GetString(1580727373));
        AddOctalEntry(StringDecoder2.GetString(1580468901), StringDecoder2.GetString(1580564823));
        AddOctalEntry(StringDecoder2.GetString(1580468927), StringDecoder2.GetString(1580727562));
        AddOctalEntry(StringDecoder2.GetString(1580468913), StringDecoder2.GetString(1580565778));
        AddOctalEntry(StringDecoder2.GetString(1580639471), StringDecoder2.GetString(1580717241));
        AddOctalEntry(StringDecoder2.GetString(1580471627), StringDecoder2.GetString(1580565802));
        AddOctalEntry(StringDecoder2.GetString(1580471645), StringDecoder2.GetString(1580565794));
        AddOctalEntry(StringDecoder2.GetString(1580471639), StringDecoder2.GetString(1580565818));
        AddOctalEntry(StringDecoder2.GetString(1580471657), StringDecoder2.GetString(1580565810));
        AddOctalEntry(StringDecoder2.GetString(1580471651), StringDecoder2.GetString(1580727643));
        AddOctalEntry(StringDecoder2.GetString(1580684848), StringDecoder2.GetString(1580565962));
        AddOctalEntry(StringDecoder2.GetString(1580471669), StringDecoder2.GetString(1580565954));
        AddOctalEntry(StringDecoder2.GetString(1580471567), StringDecoder2.GetString(1580565978));
        AddOctalEntry(StringDecoder2.GetString(1580471553), StringDecoder2.GetString(1580564856));
        AddOctalEntry(StringDecoder2.GetString(1580471579), StringDecoder2.GetString(1580565970));
        AddOctalEntry(StringDecoder2.GetString(1580683267), StringDecoder2.GetString(1580565994));
        AddOctalEntry(StringDecoder2.GetString(1580471597), StringDecoder2.GetString(1580565986));
        AddOctalEntry(StringDecoder2.GetString(1580685661), StringDecoder2.GetString(1580564738));
        AddOctalEntry(StringDecoder2.GetString(1580471591), StringDecoder2.GetString(1580564751));
        AddOctalEntry(StringDecoder2.GetString(1580683306), StringDecoder2.GetString(1580727666));
        AddOctalEntry(StringDecoder2.GetString(1580471609), StringDecoder2.GetString(1580566010));
        AddOctalEntry(StringDecoder2.GetString(1580471603), StringDecoder2.GetString(1580666656));
        AddOctalEntry(StringDecoder2.GetString(1580471749), StringDecoder2.GetString(1580566002));
        AddOctalEntry(StringDecoder2.GetString(1580683315), StringDecoder2.GetString(1580565898));
        AddOctalEntry(StringDecoder2.GetString(1580471775), StringDecoder2.GetString(1580565890));
        AddOctalEntry(StringDecoder2.GetString(1580471761), StringDecoder2.GetString(1580565914));
        AddOctalEntry(StringDecoder2.GetString(1580471787), StringDecoder2.GetString(1580565906));
        AddOctalEntry(StringDecoder2.GetString(1580471805), StringDecoder2.GetString(1580565930));
        AddOctalEntry(StringDecoder2.GetString(1580471799), StringDecoder2.GetString(1580565922));
        AddOctalEntry(StringDecoder2.GetString(1580683476), StringDecoder2.GetString(1580565946));
        AddOctalEntry(StringDecoder2.GetString(1580471689), StringDecoder2.GetString(1580565531));
        AddOctalEntry(StringDecoder2.GetString(1580471683), StringDecoder2.GetString(1580566058));
        AddOctalEntry(StringDecoder2.GetString(1580471701), StringDecoder2.GetString(1580605739));
        AddOctalEntry(StringDecoder2.GetString(1580471727), StringDecoder2.GetString(1580579418));
        AddOctalEntry(StringDecoder2.GetString(1580683509), StringDecoder2.GetString(1580565625));
        AddOctalEntry(StringDecoder2.GetString(1580471713), StringDecoder2.GetString(1580565754));
        AddOctalEntry(StringDecoder2.GetString(1580684840), StringDecoder2.GetString(1580579348));
        AddOctalEntry(StringDecoder2.GetString(1580683341), StringDecoder2.GetString(1580565787));
        AddOctalEntry(StringDecoder2.GetString(1580471739), StringDecoder2.GetString(1580711592));
        AddOctalEntry(StringDecoder2.GetString(1580471373), StringDecoder2.GetString(1580565596));
        AddOctalEntry(StringDecoder2.GetString(1580684241), StringDecoder2.GetString(1580672223));
        AddOctalEntry(StringDecoder2.GetString(1580471367), StringDecoder2.GetString(1580565723));
        AddOctalEntry(StringDecoder2.GetString(1580639688), StringDecoder2.GetString(1580565739));
        AddOctalEntry(StringDecoder2.GetString(1580471385), StringDecoder2.GetString(1580565938));
        AddOctalEntry(StringDecoder2.GetString(1580471379), StringDecoder2.GetString(1580565612));
        AddOctalEntry(StringDecoder2.GetString(1580471397), StringDecoder2.GetString(1580566224));
        AddOctalEntry(StringDecoder2.GetString(1580471423), StringDecoder2.GetString(1580566404));
        AddOctalEntry(StringDecoder2.GetString(1580471409), StringDecoder2.GetString(1580665465));
        AddOctalEntry(StringDecoder2.GetString(1580471307), StringDecoder2.GetString(1580564812));
        AddOctalEntry(StringDecoder2.GetString(1580471325), StringDecoder2.GetString(1580566174));
        AddOctalEntry(StringDecoder2.GetString(1580686447), StringDecoder2.GetString(1580565652));
        AddOctalEntry(StringDecoder2.GetString(1580471319), StringDecoder2.GetString(1580566078));
        AddOctalEntry(StringDecoder2.GetString(1580683564), StringDecoder2.GetString(1580565835));
        AddOctalEntry(StringDecoder2.GetString(1580471337), StringDecoder2.GetString(1580579390));
        AddOctalEntry(StringDecoder2.GetString(1580686364), StringDecoder2.GetString(1580566356));
        AddOctalEntry(StringDecoder2.GetString(1580638896), StringDecoder2.GetString(1580565523));
        AddOctalEntry(StringDecoder2.GetString(1580683935), StringDecoder2.GetString(1580566490));
        AddOctalEntry(StringDecoder2.GetString(1580471331), StringDecoder2.GetString(1580566505));
        AddOctalEntry(StringDecoder2.GetString(1580471349), StringDecoder2.GetString(1580566260));
        AddOctalEntry(StringDecoder2.GetString(1580684884), StringDecoder2.GetString(1580579761));
        AddOctalEntry(StringDecoder2.GetString(1580471503), StringDecoder2.GetString(1580566244));
        AddOctalEntry(StringDecoder2.GetString(1580471489), StringDecoder2.GetString(1580564774));
        AddOctalEntry(StringDecoder2.GetString(1580471515), StringDecoder2.GetString(1580565547));
        AddOctalEntry(StringDecoder2.GetString(1580683525), StringDecoder2.GetString(1580579490));
        AddOctalEntry(StringDecoder2.GetString(1580471533), StringDecoder2.GetString(1580566122));
        AddOctalEntry(StringDecoder2.GetString(1580687263), StringDecoder2.GetString(1580564800));
        AddOctalEntry(StringDecoder2.GetString(1580471527), StringDecoder2.GetString(1580566471));
        AddOctalEntry(StringDecoder2.GetString(1580471545), StringDecoder2.GetString(1580565856));
        AddOctalEntry(StringDecoder2.GetString(1580471539), StringDecoder2.GetString(1580579714));
        AddOctalEntry(StringDecoder2.GetString(1580471429), StringDecoder2.GetString(1580565637));
        AddOctalEntry(StringDecoder2.GetString(1580471455), StringDecoder2.GetString(1580565539));
        AddOctalEntry(StringDecoder2.GetString(1580471441), StringDecoder2.GetString(1580711544));
        AddOctalEntry(StringDecoder2.GetString(1580471467), StringDecoder2.GetString(1580579459));
        // Order only matters when two key texts parse to the same integer. The later call wins,
        // because the indexer setter overwrites. This also applies to texts with leading zeros:
        // "017" and "17" both parse to 15 and fill one slot.
        AddOctalEntry(StringDecoder2.GetString(1580471485), StringDecoder2.GetString(1580711447));
        AddOctalEntry(StringDecoder2.GetString(1580686455), StringDecoder2.GetString(1580566337));
        AddOctalEntry(StringDecoder2.GetString(1580684988), StringDecoder2.GetString(1580579470));
        AddOctalEntry(StringDecoder2.GetString(1580471479), StringDecoder2.GetString(1580565694));
        AddOctalEntry(StringDecoder2.GetString(1580472137), StringDecoder2.GetString(1580707625));
        AddOctalEntry(StringDecoder2.GetString(1580472131), StringDecoder2.GetString(1580564944));
        AddOctalEntry(StringDecoder2.GetString(1580472149), StringDecoder2.GetString(1580566038));
        AddOctalEntry(StringDecoder2.GetString(1580683739), StringDecoder2.GetString(1580565876));
        AddOctalEntry(StringDecoder2.GetString(1580472175), StringDecoder2.GetString(1580566272));
        AddOctalEntry(StringDecoder2.GetString(1580472161), StringDecoder2.GetString(1580566111));
        AddOctalEntry(StringDecoder2.GetString(1580686370), StringDecoder2.GetString(1580566316));
        AddOctalEntry(StringDecoder2.GetString(1580472187), StringDecoder2.GetString(1580566328));
        AddOctalEntry(StringDecoder2.GetString(1580472077), StringDecoder2.GetString(1580719636));
        AddOctalEntry(StringDecoder2.GetString(1580472071), StringDecoder2.GetString(1580566188));
        AddOctalEntry(StringDecoder2.GetString(1580472089), StringDecoder2.GetString(1580671622));
        AddOctalEntry(StringDecoder2.GetString(1580472083), StringDecoder2.GetString(1580674416));
        AddOctalEntry(StringDecoder2.GetString(1580684097), StringDecoder2.GetString(1580565563));
        AddOctalEntry(StringDecoder2.GetString(1580472101), StringDecoder2.GetString(1580711327));
        AddOctalEntry(StringDecoder2.GetString(1580472127), StringDecoder2.GetString(1580665441));
        AddOctalEntry(StringDecoder2.GetString(1580683570), StringDecoder2.GetString(1580565871));
        AddOctalEntry(StringDecoder2.GetString(1580472113), StringDecoder2.GetString(1580564791));
        AddOctalEntry(StringDecoder2.GetString(1580472267), StringDecoder2.GetString(1580711584));
        AddOctalEntry(StringDecoder2.GetString(1580472285), StringDecoder2.GetString(1580566237));
        AddOctalEntry(StringDecoder2.GetString(1580684143), StringDecoder2.GetString(1580711603));
        AddOctalEntry(StringDecoder2.GetString(1580472279), StringDecoder2.GetString(1580579510));
        AddOctalEntry(StringDecoder2.GetString(1580472297), StringDecoder2.GetString(1580579750));
        AddOctalEntry(StringDecoder2.GetString(1580472291), StringDecoder2.GetString(1580717662));
        AddOctalEntry(StringDecoder2.GetString(1580685786), StringDecoder2.GetString(1580564953));
        AddOctalEntry(StringDecoder2.GetString(1580687349), StringDecoder2.GetString(1580566201));
        AddOctalEntry(StringDecoder2.GetString(1580472309), StringDecoder2.GetString(1580579566));
        AddOctalEntry(StringDecoder2.GetString(1580472207), StringDecoder2.GetString(1580564846));
        AddOctalEntry(StringDecoder2.GetString(1580472193), StringDecoder2.GetString(1580564757));
        AddOctalEntry(StringDecoder2.GetString(1580472219), StringDecoder2.GetString(1580564938));
        AddOctalEntry(StringDecoder2.GetString(1580472237), StringDecoder2.GetString(1580716535));
        AddOctalEntry(StringDecoder2.GetString(1580686495), StringDecoder2.GetString(1580689217));
        AddOctalEntry(StringDecoder2.GetString(1580684801), StringDecoder2.GetString(1580579445));
        AddOctalEntry(StringDecoder2.GetString(1580685267), StringDecoder2.GetString(1580579333));
        AddOctalEntry(StringDecoder2.GetString(1580472231), StringDecoder2.GetString(1580579396));
        AddOctalEntry(StringDecoder2.GetString(1580685016), StringDecoder2.GetString(1580579378));
        AddOctalEntry(StringDecoder2.GetString(1580472249), StringDecoder2.GetString(1580566521));
        AddOctalEntry(StringDecoder2.GetString(1580639964), StringDecoder2.GetString(1580566139));
        AddOctalEntry(StringDecoder2.GetString(1580472243), StringDecoder2.GetString(1580579365));
        AddOctalEntry(StringDecoder2.GetString(1580471877), StringDecoder2.GetString(1580565555));
        AddOctalEntry(StringDecoder2.GetString(1580471903), StringDecoder2.GetString(1580565770));
        AddOctalEntry(StringDecoder2.GetString(1580471889), StringDecoder2.GetString(1580566021));
        AddOctalEntry(StringDecoder2.GetString(1580471915), StringDecoder2.GetString(1580579729));
        AddOctalEntry(StringDecoder2.GetString(1580471933), StringDecoder2.GetString(1580566438));
        AddOctalEntry(StringDecoder2.GetString(1580471927), StringDecoder2.GetString(1580566391));
        AddOctalEntry(StringDecoder2.GetString(1580471817), StringDecoder2.GetString(1580566451));
        AddOctalEntry(StringDecoder2.GetString(1580683436), StringDecoder2.GetString(1580565515));
        AddOctalEntry(StringDecoder2.GetString(1580471811), StringDecoder2.GetString(1580579434));
        AddOctalEntry(StringDecoder2.GetString(1580693460), StringDecoder2.GetString(1580566427));
        AddOctalEntry(StringDecoder2.GetString(1580471829), StringDecoder2.GetString(1580566373));
        AddOctalEntry(StringDecoder2.GetString(1580684046), StringDecoder2.GetString(1580717644));
        AddOctalEntry(StringDecoder2.GetString(1580687342), StringDecoder2.GetString(1580566149));
        AddOctalEntry(StringDecoder2.GetString(1580471855), StringDecoder2.GetString(1580565707));
        AddOctalEntry(StringDecoder2.GetString(1580471841), StringDecoder2.GetString(1580716436));
        AddOctalEntry(StringDecoder2.GetString(1580471867), StringDecoder2.GetString(1580565855));
        AddOctalEntry(StringDecoder2.GetString(1580472013), StringDecoder2.GetString(1580579502));
        AddOctalEntry(StringDecoder2.GetString(1580472007), StringDecoder2.GetString(1580579476));
        AddOctalEntry(StringDecoder2.GetString(1580472025), StringDecoder2.GetString(1580579521));
        AddOctalEntry(StringDecoder2.GetString(1580685227), StringDecoder2.GetString(1580719199));
        AddOctalEntry(StringDecoder2.GetString(1580472019), StringDecoder2.GetString(1580565673));
        AddOctalEntry(StringDecoder2.GetString(1580472037), StringDecoder2.GetString(1580719090));
        AddOctalEntry(StringDecoder2.GetString(1580472063), StringDecoder2.GetString(1580579578));
        AddOctalEntry(StringDecoder2.GetString(1580687165), StringDecoder2.GetString(1580566217));
        AddOctalEntry(StringDecoder2.GetString(1580472049), StringDecoder2.GetString(1580579552));
        AddOctalEntry(StringDecoder2.GetString(1580471947), StringDecoder2.GetString(1580674482));
        AddOctalEntry(StringDecoder2.GetString(1580471965), StringDecoder2.GetString(1580671735));
        AddOctalEntry(StringDecoder2.GetString(1580684070), StringDecoder2.GetString(1580717684));
        AddOctalEntry(StringDecoder2.GetString(1580471959), StringDecoder2.GetString(1580719115));
        AddOctalEntry(StringDecoder2.GetString(1580684233), StringDecoder2.GetString(1580719855));
        AddOctalEntry(StringDecoder2.GetString(1580471977), StringDecoder2.GetString(1580719866));
        AddOctalEntry(StringDecoder2.GetString(1580471971), StringDecoder2.GetString(1580566351));
        AddOctalEntry(StringDecoder2.GetString(1580471989), StringDecoder2.GetString(1580565699));
        // After the last call, the number of entries is at most 149 and fewer if any keys collide.
        // Lookups then go through the integer indexer, which gives null for any key not loaded
        // here. Entries added later through SetEntry or AddOctalEntry can replace these defaults.
        // A later LoadDefaults call puts the default values back for these keys but leaves other
        // keys in place.
        AddOctalEntry(StringDecoder2.GetString(1580684951), StringDecoder2.GetString(1580579541));
    }

    /// <summary>
    /// Adds element with an octal key and value
    /// </summary>
    /// <param name="strKey">Key value in octal notation</param>
    /// <param name="strValue">Element value</param>
    protected void AddOctalEntry(string strKey, string strValue)
    {
        // Convert.ToInt32 reads the text in base 8, so "101" becomes 1*64 + 0*8 + 1 = 65 and "17"
        // becomes 15. A null key text gives 0. An eleven-digit text with the top bit set is read
        // as two's complement, so "37777777777" becomes -1.
        int key = System.Convert.ToInt32(strKey, 8);
        this[key] = strValue;
    }
}
