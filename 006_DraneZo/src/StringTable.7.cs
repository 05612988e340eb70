/// <summary>
/// Builds a fixed lookup table of string pairs once, taking every key and value from
/// StringTable2.Decode applied to an integer id, and then answers read-only queries against it. The
/// static constructor fills the shared Hashtable before any static member of the class can run, so
/// HasEntry and GetEntryOrEmpty always see all 237 pairs. Nothing shown here adds or removes
/// entries afterwards. Callers use HasEntry to learn whether a key is present and GetEntryOrEmpty
/// to fetch its value, which turns a missing key into the empty string. Echo does not touch the
/// table and returns its argument as given.
/// </summary>
internal sealed class StringTable
{
    /// <summary>
    /// Shared by all callers and written only inside the static constructor. A Hashtable is typed
    /// as object to object, so values have to be cast back to string on the way out, as
    /// GetEntryOrEmpty does. Hashtable supports many concurrent readers while nothing is writing,
    /// and the shown members only read after construction.
    /// </summary>
    private static System.Collections.Hashtable entries;

    /// <summary>
    /// The runtime runs this exactly once, before the first use of any static member, and blocks
    /// other threads until it finishes. If any statement here throws, the type stays unusable, and
    /// every later call to HasEntry, GetEntryOrEmpty or Echo throws TypeInitializationException
    /// instead of returning. The constructor throws if a Decode call throws, if a decoded key is
    /// null, or if two ids decode to equal keys.
    /// </summary>
    static StringTable()
    {

        // The table is created empty with default capacity and grows as the adds below push it
        // past its load factor. The final size is fixed by the number of Add calls that follow.
        entries = new System.Collections.Hashtable();
        // In each Add the key argument is evaluated before the value argument, because C#
        // evaluates arguments left to right, so Decode is called twice per pair in key-then-value
        // order. Hashtable.Add, unlike the indexer setter, rejects a key already present. For
        // example, if the id on this line and a later id decoded to the same string, that later
        // Add would throw ArgumentException and abort the whole constructor.
        entries.Add((object)StringTable2.Decode(734892211), (object)StringTable2.Decode(734825327));
        entries.Add((object)StringTable2.Decode(734892222), (object)StringTable2.Decode(734837517));
        entries.Add((object)StringTable2.Decode(734791523), (object)StringTable2.Decode(734835614));
        entries.Add((object)StringTable2.Decode(734791535), (object)StringTable2.Decode(734836007));
        entries.Add((object)StringTable2.Decode(734791448), (object)StringTable2.Decode(734836015));
        // The value stored here is the empty string rather than a decoded one. For this key
        // GetEntryOrEmpty returns the same result as for a key that is absent, and only HasEntry
        // can tell the two cases apart.
        entries.Add((object)StringTable2.Decode(734850286), (object)string.Empty);
        entries.Add((object)StringTable2.Decode(734892205), (object)StringTable2.Decode(734892123));
        entries.Add((object)StringTable2.Decode(734892099), (object)StringTable2.Decode(734892110));
        entries.Add((object)StringTable2.Decode(734892150), (object)StringTable2.Decode(734892132));
        entries.Add((object)StringTable2.Decode(734892140), (object)StringTable2.Decode(734892061));
        entries.Add((object)StringTable2.Decode(734892037), (object)StringTable2.Decode(734892081));
        entries.Add((object)StringTable2.Decode(734892089), (object)StringTable2.Decode(734892070));
        entries.Add((object)StringTable2.Decode(734892078), (object)StringTable2.Decode(734892509));
        entries.Add((object)StringTable2.Decode(734892485), (object)StringTable2.Decode(734892529));
        entries.Add((object)StringTable2.Decode(734892537), (object)StringTable2.Decode(734892516));
        entries.Add((object)StringTable2.Decode(734892524), (object)StringTable2.Decode(734892443));
        entries.Add((object)StringTable2.Decode(734892419), (object)StringTable2.Decode(734892465));
        entries.Add((object)StringTable2.Decode(734892473), (object)StringTable2.Decode(734892453));
        // This is the second pair whose value is the literal empty string. Like the one above, its
        // key makes HasEntry return true while GetEntryOrEmpty returns "", the same result a
        // missing key gives.
        entries.Add((object)StringTable2.Decode(734892461), (object)string.Empty);
        entries.Add((object)StringTable2.Decode(734892377), (object)StringTable2.Decode(734892357));
        entries.Add((object)StringTable2.Decode(734892365), (object)StringTable2.Decode(734892408));
        entries.Add((object)StringTable2.Decode(734892384), (object)StringTable2.Decode(734892396));
        entries.Add((object)StringTable2.Decode(734892308), (object)StringTable2.Decode(734892293));
        entries.Add((object)StringTable2.Decode(734892301), (object)StringTable2.Decode(734892344));
        entries.Add((object)StringTable2.Decode(734892320), (object)StringTable2.Decode(734892335));
        entries.Add((object)StringTable2.Decode(734893783), (object)StringTable2.Decode(734893765));
        entries.Add((object)StringTable2.Decode(734893773), (object)StringTable2.Decode(734893819));
        entries.Add((object)StringTable2.Decode(734893795), (object)StringTable2.Decode(734893806));
        entries.Add((object)StringTable2.Decode(734893718), (object)StringTable2.Decode(734893703));
        entries.Add((object)StringTable2.Decode(734893711), (object)StringTable2.Decode(734893757));
        entries.Add((object)StringTable2.Decode(734893733), (object)StringTable2.Decode(734893648));
        entries.Add((object)StringTable2.Decode(734893656), (object)StringTable2.Decode(734893639));
        entries.Add((object)StringTable2.Decode(734893647), (object)StringTable2.Decode(734893693));
        entries.Add((object)StringTable2.Decode(734893669), (object)StringTable2.Decode(734893586));
        entries.Add((object)StringTable2.Decode(734893594), (object)StringTable2.Decode(734893579));
        entries.Add((object)StringTable2.Decode(734893619), (object)StringTable2.Decode(734893600));
        entries.Add((object)StringTable2.Decode(734893608), (object)StringTable2.Decode(734894041));
        entries.Add((object)StringTable2.Decode(734894017), (object)StringTable2.Decode(734894031));
        entries.Add((object)StringTable2.Decode(734894071), (object)StringTable2.Decode(734894052));
        entries.Add((object)StringTable2.Decode(734894060), (object)StringTable2.Decode(734893981));
        entries.Add((object)StringTable2.Decode(734893957), (object)StringTable2.Decode(734894002));
        entries.Add((object)StringTable2.Decode(734894010), (object)StringTable2.Decode(734893992));
        entries.Add((object)StringTable2.Decode(734893904), (object)StringTable2.Decode(734893889));
        entries.Add((object)StringTable2.Decode(734893897), (object)StringTable2.Decode(734893940));
        entries.Add((object)StringTable2.Decode(734893948), (object)StringTable2.Decode(734893930));
        entries.Add((object)StringTable2.Decode(734893842), (object)StringTable2.Decode(734893824));
        entries.Add((object)StringTable2.Decode(734893832), (object)StringTable2.Decode(734893881));
        entries.Add((object)StringTable2.Decode(734893857), (object)StringTable2.Decode(734893870));
        entries.Add((object)StringTable2.Decode(734893270), (object)StringTable2.Decode(734893255));
        entries.Add((object)StringTable2.Decode(734893263), (object)StringTable2.Decode(734893309));
        entries.Add((object)StringTable2.Decode(734893285), (object)StringTable2.Decode(734893200));
        entries.Add((object)StringTable2.Decode(734893208), (object)StringTable2.Decode(734893193));
        entries.Add((object)StringTable2.Decode(734893233), (object)StringTable2.Decode(734893246));
        entries.Add((object)StringTable2.Decode(734893222), (object)StringTable2.Decode(734893140));
        entries.Add((object)StringTable2.Decode(734893148), (object)StringTable2.Decode(734893131));
        entries.Add((object)StringTable2.Decode(734893171), (object)StringTable2.Decode(734893183));
        entries.Add((object)StringTable2.Decode(734893159), (object)StringTable2.Decode(734893076));
        entries.Add((object)StringTable2.Decode(734893084), (object)StringTable2.Decode(734893069));
        entries.Add((object)StringTable2.Decode(734893109), (object)StringTable2.Decode(734893090));
        entries.Add((object)StringTable2.Decode(734893098), (object)StringTable2.Decode(734893528));
        entries.Add((object)StringTable2.Decode(734893504), (object)StringTable2.Decode(734893553));
        entries.Add((object)StringTable2.Decode(734893561), (object)StringTable2.Decode(734893540));
        entries.Add((object)StringTable2.Decode(734893548), (object)StringTable2.Decode(734893469));
        entries.Add((object)StringTable2.Decode(734893445), (object)StringTable2.Decode(734893490));
        entries.Add((object)StringTable2.Decode(734893498), (object)StringTable2.Decode(734893483));
        entries.Add((object)StringTable2.Decode(734893395), (object)StringTable2.Decode(734893377));
        entries.Add((object)StringTable2.Decode(734893385), (object)StringTable2.Decode(734893428));
        entries.Add((object)StringTable2.Decode(734893436), (object)StringTable2.Decode(734893421));
        entries.Add((object)StringTable2.Decode(734893333), (object)StringTable2.Decode(734893315));
        entries.Add((object)StringTable2.Decode(734893323), (object)StringTable2.Decode(734893369));
        entries.Add((object)StringTable2.Decode(734893345), (object)StringTable2.Decode(734893358));
        entries.Add((object)StringTable2.Decode(734890710), (object)StringTable2.Decode(734890695));
        entries.Add((object)StringTable2.Decode(734890703), (object)StringTable2.Decode(734890749));
        entries.Add((object)StringTable2.Decode(734890725), (object)StringTable2.Decode(734890642));
        entries.Add((object)StringTable2.Decode(734890650), (object)StringTable2.Decode(734890633));
        entries.Add((object)StringTable2.Decode(734890673), (object)StringTable2.Decode(734890687));
        entries.Add((object)StringTable2.Decode(734890663), (object)StringTable2.Decode(734890581));
        entries.Add((object)StringTable2.Decode(734890589), (object)StringTable2.Decode(734890570));
        entries.Add((object)StringTable2.Decode(734890610), (object)StringTable2.Decode(734890595));
        entries.Add((object)StringTable2.Decode(734890603), (object)StringTable2.Decode(734890520));
        entries.Add((object)StringTable2.Decode(734890496), (object)StringTable2.Decode(734890510));
        entries.Add((object)StringTable2.Decode(734890550), (object)StringTable2.Decode(734890533));
        entries.Add((object)StringTable2.Decode(734890541), (object)StringTable2.Decode(734890970));
        entries.Add((object)StringTable2.Decode(734890946), (object)StringTable2.Decode(734890995));
        entries.Add((object)StringTable2.Decode(734891003), (object)StringTable2.Decode(734890985));
        entries.Add((object)StringTable2.Decode(734890897), (object)StringTable2.Decode(734890908));
        entries.Add((object)StringTable2.Decode(734890884), (object)StringTable2.Decode(734890928));
        entries.Add((object)StringTable2.Decode(734890936), (object)StringTable2.Decode(734890921));
        entries.Add((object)StringTable2.Decode(734890833), (object)StringTable2.Decode(734890846));
        entries.Add((object)StringTable2.Decode(734890822), (object)StringTable2.Decode(734890871));
        // The pairs keep the same shape all the way down. The order of the calls does not affect
        // lookups, since Hashtable does not keep insertion order, but it does decide which Add
        // throws first if a duplicate key ever appears.
        entries.Add((object)StringTable2.Decode(734890879), (object)StringTable2.Decode(734890861));
        entries.Add((object)StringTable2.Decode(734890773), (object)StringTable2.Decode(734890754));
        entries.Add((object)StringTable2.Decode(734890762), (object)StringTable2.Decode(734890809));
        entries.Add((object)StringTable2.Decode(734890785), (object)StringTable2.Decode(734890798));
        entries.Add((object)StringTable2.Decode(734890198), (object)StringTable2.Decode(734890183));
        entries.Add((object)StringTable2.Decode(734890191), (object)StringTable2.Decode(734890236));
        entries.Add((object)StringTable2.Decode(734890212), (object)StringTable2.Decode(734890130));
        entries.Add((object)StringTable2.Decode(734890138), (object)StringTable2.Decode(734890121));
        entries.Add((object)StringTable2.Decode(734890161), (object)StringTable2.Decode(734890174));
        entries.Add((object)StringTable2.Decode(734890150), (object)StringTable2.Decode(734890068));
        entries.Add((object)StringTable2.Decode(734890076), (object)StringTable2.Decode(734890059));
        entries.Add((object)StringTable2.Decode(734890099), (object)StringTable2.Decode(734890080));
        entries.Add((object)StringTable2.Decode(734890091), (object)StringTable2.Decode(734890006));
        entries.Add((object)StringTable2.Decode(734889985), (object)StringTable2.Decode(734889999));
        entries.Add((object)StringTable2.Decode(734890038), (object)StringTable2.Decode(734890020));
        entries.Add((object)StringTable2.Decode(734890031), (object)StringTable2.Decode(734890461));
        entries.Add((object)StringTable2.Decode(734890436), (object)StringTable2.Decode(734890483));
        entries.Add((object)StringTable2.Decode(734890490), (object)StringTable2.Decode(734890472));
        entries.Add((object)StringTable2.Decode(734890387), (object)StringTable2.Decode(734890396));
        entries.Add((object)StringTable2.Decode(734890375), (object)StringTable2.Decode(734890418));
        entries.Add((object)StringTable2.Decode(734890429), (object)StringTable2.Decode(734890409));
        entries.Add((object)StringTable2.Decode(734890320), (object)StringTable2.Decode(734890334));
        entries.Add((object)StringTable2.Decode(734890313), (object)StringTable2.Decode(734890358));
        entries.Add((object)StringTable2.Decode(734890337), (object)StringTable2.Decode(734890351));
        entries.Add((object)StringTable2.Decode(734890262), (object)StringTable2.Decode(734890245));
        entries.Add((object)StringTable2.Decode(734890252), (object)StringTable2.Decode(734890298));
        entries.Add((object)StringTable2.Decode(734890277), (object)StringTable2.Decode(734891729));
        entries.Add((object)StringTable2.Decode(734891736), (object)StringTable2.Decode(734891716));
        entries.Add((object)StringTable2.Decode(734891727), (object)StringTable2.Decode(734891768));
        entries.Add((object)StringTable2.Decode(734891747), (object)StringTable2.Decode(734891759));
        entries.Add((object)StringTable2.Decode(734891670), (object)StringTable2.Decode(734891650));
        entries.Add((object)StringTable2.Decode(734891661), (object)StringTable2.Decode(734891705));
        entries.Add((object)StringTable2.Decode(734891680), (object)StringTable2.Decode(734891601));
        entries.Add((object)StringTable2.Decode(734891608), (object)StringTable2.Decode(734891588));
        entries.Add((object)StringTable2.Decode(734891599), (object)StringTable2.Decode(734891642));
        entries.Add((object)StringTable2.Decode(734891621), (object)StringTable2.Decode(734891539));
        entries.Add((object)StringTable2.Decode(734891546), (object)StringTable2.Decode(734891527));
        entries.Add((object)StringTable2.Decode(734891534), (object)StringTable2.Decode(734891580));
        entries.Add((object)StringTable2.Decode(734891559), (object)StringTable2.Decode(734891984));
        entries.Add((object)StringTable2.Decode(734891995), (object)StringTable2.Decode(734891972));
        entries.Add((object)StringTable2.Decode(734891983), (object)StringTable2.Decode(734892027));
        entries.Add((object)StringTable2.Decode(734892002), (object)StringTable2.Decode(734892014));
        entries.Add((object)StringTable2.Decode(734891929), (object)StringTable2.Decode(734891908));
        entries.Add((object)StringTable2.Decode(734891919), (object)StringTable2.Decode(734891962));
        entries.Add((object)StringTable2.Decode(734891941), (object)StringTable2.Decode(734891856));
        entries.Add((object)StringTable2.Decode(734891867), (object)StringTable2.Decode(734891849));
        entries.Add((object)StringTable2.Decode(734891888), (object)StringTable2.Decode(734891873));
        entries.Add((object)StringTable2.Decode(734891880), (object)StringTable2.Decode(734891799));
        entries.Add((object)StringTable2.Decode(734891806), (object)StringTable2.Decode(734891789));
        entries.Add((object)StringTable2.Decode(734891828), (object)StringTable2.Decode(734891810));
        entries.Add((object)StringTable2.Decode(734891821), (object)StringTable2.Decode(734891224));
        entries.Add((object)StringTable2.Decode(734891203), (object)StringTable2.Decode(734891249));
        entries.Add((object)StringTable2.Decode(734891256), (object)StringTable2.Decode(734891238));
        entries.Add((object)StringTable2.Decode(734891153), (object)StringTable2.Decode(734891137));
        entries.Add((object)StringTable2.Decode(734891144), (object)StringTable2.Decode(734891191));
        entries.Add((object)StringTable2.Decode(734891198), (object)StringTable2.Decode(734891178));
        entries.Add((object)StringTable2.Decode(734891093), (object)StringTable2.Decode(734891075));
        entries.Add((object)StringTable2.Decode(734891082), (object)StringTable2.Decode(734891129));
        entries.Add((object)StringTable2.Decode(734891104), (object)StringTable2.Decode(734891118));
        entries.Add((object)StringTable2.Decode(734891033), (object)StringTable2.Decode(734891014));
        entries.Add((object)StringTable2.Decode(734891057), (object)StringTable2.Decode(734891066));
        entries.Add((object)StringTable2.Decode(734891045), (object)StringTable2.Decode(734891054));
        entries.Add((object)StringTable2.Decode(734891481), (object)StringTable2.Decode(734891458));
        entries.Add((object)StringTable2.Decode(734891469), (object)StringTable2.Decode(734891517));
        entries.Add((object)StringTable2.Decode(734891492), (object)StringTable2.Decode(734891409));
        entries.Add((object)StringTable2.Decode(734891416), (object)StringTable2.Decode(734891396));
        entries.Add((object)StringTable2.Decode(734891407), (object)StringTable2.Decode(734891453));
        entries.Add((object)StringTable2.Decode(734891428), (object)StringTable2.Decode(734891344));
        entries.Add((object)StringTable2.Decode(734891355), (object)StringTable2.Decode(734891339));
        entries.Add((object)StringTable2.Decode(734891378), (object)StringTable2.Decode(734891390));
        entries.Add((object)StringTable2.Decode(734891369), (object)StringTable2.Decode(734891285));
        entries.Add((object)StringTable2.Decode(734891292), (object)StringTable2.Decode(734891272));
        entries.Add((object)StringTable2.Decode(734891315), (object)StringTable2.Decode(734891297));
        entries.Add((object)StringTable2.Decode(734891304), (object)StringTable2.Decode(734888662));
        entries.Add((object)StringTable2.Decode(734888641), (object)StringTable2.Decode(734888652));
        entries.Add((object)StringTable2.Decode(734888695), (object)StringTable2.Decode(734888677));
        entries.Add((object)StringTable2.Decode(734888684), (object)StringTable2.Decode(734888602));
        entries.Add((object)StringTable2.Decode(734888581), (object)StringTable2.Decode(734888629));
        entries.Add((object)StringTable2.Decode(734888636), (object)StringTable2.Decode(734888619));
        entries.Add((object)StringTable2.Decode(734888530), (object)StringTable2.Decode(734888542));
        entries.Add((object)StringTable2.Decode(734888521), (object)StringTable2.Decode(734888567));
        entries.Add((object)StringTable2.Decode(734888574), (object)StringTable2.Decode(734888557));
        entries.Add((object)StringTable2.Decode(734888468), (object)StringTable2.Decode(734888450));
        entries.Add((object)StringTable2.Decode(734888461), (object)StringTable2.Decode(734888506));
        entries.Add((object)StringTable2.Decode(734888485), (object)StringTable2.Decode(734888494));
        entries.Add((object)StringTable2.Decode(734888921), (object)StringTable2.Decode(734888898));
        entries.Add((object)StringTable2.Decode(734888909), (object)StringTable2.Decode(734888950));
        entries.Add((object)StringTable2.Decode(734888929), (object)StringTable2.Decode(734888849));
        entries.Add((object)StringTable2.Decode(734888856), (object)StringTable2.Decode(734888837));
        entries.Add((object)StringTable2.Decode(734888844), (object)StringTable2.Decode(734888888));
        entries.Add((object)StringTable2.Decode(734888867), (object)StringTable2.Decode(734888784));
        entries.Add((object)StringTable2.Decode(734888795), (object)StringTable2.Decode(734888777));
        entries.Add((object)StringTable2.Decode(734888816), (object)StringTable2.Decode(734888828));
        entries.Add((object)StringTable2.Decode(734888807), (object)StringTable2.Decode(734888727));
        entries.Add((object)StringTable2.Decode(734888734), (object)StringTable2.Decode(734888714));
        entries.Add((object)StringTable2.Decode(734888757), (object)StringTable2.Decode(734888737));
        entries.Add((object)StringTable2.Decode(734888744), (object)StringTable2.Decode(734888148));
        entries.Add((object)StringTable2.Decode(734888159), (object)StringTable2.Decode(734888141));
        entries.Add((object)StringTable2.Decode(734888180), (object)StringTable2.Decode(734888167));
        entries.Add((object)StringTable2.Decode(734888174), (object)StringTable2.Decode(734888092));
        entries.Add((object)StringTable2.Decode(734888071), (object)StringTable2.Decode(734888115));
        entries.Add((object)StringTable2.Decode(734888122), (object)StringTable2.Decode(734888104));
        entries.Add((object)StringTable2.Decode(734888019), (object)StringTable2.Decode(734888001));
        entries.Add((object)StringTable2.Decode(734888008), (object)StringTable2.Decode(734888057));
        entries.Add((object)StringTable2.Decode(734888032), (object)StringTable2.Decode(734887953));
        entries.Add((object)StringTable2.Decode(734887960), (object)StringTable2.Decode(734887943));
        entries.Add((object)StringTable2.Decode(734887950), (object)StringTable2.Decode(734887997));
        entries.Add((object)StringTable2.Decode(734887972), (object)StringTable2.Decode(734888403));
        entries.Add((object)StringTable2.Decode(734888410), (object)StringTable2.Decode(734888392));
        entries.Add((object)StringTable2.Decode(734888435), (object)StringTable2.Decode(734888446));
        entries.Add((object)StringTable2.Decode(734888425), (object)StringTable2.Decode(734888340));
        entries.Add((object)StringTable2.Decode(734888351), (object)StringTable2.Decode(734888332));
        entries.Add((object)StringTable2.Decode(734888375), (object)StringTable2.Decode(734888354));
        entries.Add((object)StringTable2.Decode(734888365), (object)StringTable2.Decode(734888281));
        entries.Add((object)StringTable2.Decode(734888256), (object)StringTable2.Decode(734888268));
        entries.Add((object)StringTable2.Decode(734888311), (object)StringTable2.Decode(734888291));
        entries.Add((object)StringTable2.Decode(734888298), (object)StringTable2.Decode(734888216));
        entries.Add((object)StringTable2.Decode(734888195), (object)StringTable2.Decode(734888241));
        entries.Add((object)StringTable2.Decode(734888248), (object)StringTable2.Decode(734888230));
        entries.Add((object)StringTable2.Decode(734889681), (object)StringTable2.Decode(734889695));
        entries.Add((object)StringTable2.Decode(734889670), (object)StringTable2.Decode(734889716));
        entries.Add((object)StringTable2.Decode(734889727), (object)StringTable2.Decode(734889709));
        entries.Add((object)StringTable2.Decode(734889620), (object)StringTable2.Decode(734889602));
        entries.Add((object)StringTable2.Decode(734889613), (object)StringTable2.Decode(734889659));
        entries.Add((object)StringTable2.Decode(734889634), (object)StringTable2.Decode(734889555));
        entries.Add((object)StringTable2.Decode(734889562), (object)StringTable2.Decode(734889547));
        entries.Add((object)StringTable2.Decode(734889586), (object)StringTable2.Decode(734889569));
        entries.Add((object)StringTable2.Decode(734889576), (object)StringTable2.Decode(734889497));
        entries.Add((object)StringTable2.Decode(734889472), (object)StringTable2.Decode(734889521));
        entries.Add((object)StringTable2.Decode(734889528), (object)StringTable2.Decode(734889510));
        entries.Add((object)StringTable2.Decode(734889937), (object)StringTable2.Decode(734889951));
        entries.Add((object)StringTable2.Decode(734889926), (object)StringTable2.Decode(734889975));
        entries.Add((object)StringTable2.Decode(734889982), (object)StringTable2.Decode(734889967));
        entries.Add((object)StringTable2.Decode(734889878), (object)StringTable2.Decode(734889860));
        entries.Add((object)StringTable2.Decode(734889871), (object)StringTable2.Decode(734889914));
        entries.Add((object)StringTable2.Decode(734889893), (object)StringTable2.Decode(734889811));
        entries.Add((object)StringTable2.Decode(734889818), (object)StringTable2.Decode(734889801));
        entries.Add((object)StringTable2.Decode(734889840), (object)StringTable2.Decode(734889855));
        entries.Add((object)StringTable2.Decode(734889830), (object)StringTable2.Decode(734889749));
        entries.Add((object)StringTable2.Decode(734889756), (object)StringTable2.Decode(734889739));
        entries.Add((object)StringTable2.Decode(734889778), (object)StringTable2.Decode(734889761));
        entries.Add((object)StringTable2.Decode(734889768), (object)StringTable2.Decode(734889174));
        entries.Add((object)StringTable2.Decode(734889153), (object)StringTable2.Decode(734889165));
        entries.Add((object)StringTable2.Decode(734889204), (object)StringTable2.Decode(734889189));
        entries.Add((object)StringTable2.Decode(734889196), (object)StringTable2.Decode(734889114));
        entries.Add((object)StringTable2.Decode(734889093), (object)StringTable2.Decode(734889138));
        // This is the last of the 237 Add calls. Once it returns, the constructor ends and the
        // table holds its complete, unchanging contents for the rest of the run.
        entries.Add((object)StringTable2.Decode(734889149), (object)StringTable2.Decode(734889131));
    }

    /// <summary>
    /// Returns the parameter unchanged, with no lookup and no copy of the string. A null argument
    /// comes back as null. A call still triggers the static constructor first, so it can throw
    /// TypeInitializationException if building the table failed.
    /// </summary>
    public static string Echo(string a)
    {
        // The reference passes through a local and is returned as is, so the result is the same
        // object the caller passed in.
        var result = a;
        return result;
    }

    /// <summary>
    /// Reports whether a is one of the decoded keys, and says nothing about the stored value. This
    /// is the only way to tell a present key with an empty value, from the pairs added with
    /// string.Empty, apart from a key that is missing. Passing null makes ContainsKey throw
    /// ArgumentNullException rather than return false.
    /// </summary>
    public static bool HasEntry(string a)
    {
        // Hashtable matches by the key's hash code and then by Equals. For string keys that
        // comparison is ordinal and case-sensitive, so a value differing only in letter case
        // returns false.
        if (entries.ContainsKey(a)) return true;
        else return false;
    }

    /// <summary>
    /// Looks up a and returns its stored value, or the empty string when the key is absent. The
    /// result is never a reason to conclude the key exists: a missing key and a key stored with an
    /// empty value both yield "", so pair it with HasEntry when that difference matters. A null a
    /// throws ArgumentNullException from ContainsKey.
    /// </summary>
    public static string GetEntryOrEmpty(string a)
    {
        // The check runs before indexing because the Hashtable indexer returns null for a missing
        // key. Testing first lets the method substitute the empty string instead of handing back
        // null. Because the indexer lookup repeats the hashing, each hit costs two lookups.
        if (entries.ContainsKey(a))
        return entries[a] as string;
        // This line is reached only when the key is absent, so every lookup of an unknown key, for
        // example one with different casing, gives the same "" as the pairs stored with
        // string.Empty.
        return string.Empty;
    }
}
