/// <summary>
/// Holds a fixed map from decoded keys to decoded values, filled once by the static constructor and
/// then only read. HasEntry tests whether a key is present, and Lookup returns its value or an
/// empty string. PassThrough returns its argument unchanged.
/// </summary>
internal sealed class StringTable2
{
    /// <summary>
    /// Only the static constructor writes to this table, and the class offers no way to add or
    /// remove entries, so its contents are fixed once the type is initialized. The non-generic
    /// Hashtable holds keys and values as object, which is why Lookup casts the value back to
    /// string.
    /// </summary>
    private static System.Collections.Hashtable entries;

    /// <summary>
    /// Because this is an explicit static constructor, it runs once, on the first use of any member
    /// of the class, PassThrough included. Hashtable.Add throws ArgumentException when a key is
    /// already present and ArgumentNullException when a key is null. Either exception surfaces as
    /// TypeInitializationException, and after that every member of the class fails for the rest of
    /// the process. Any pair added here therefore needs a non-null key that differs from all the
    /// others.
    /// </summary>
    static StringTable2()
    {
        entries = new System.Collections.Hashtable();
        entries.Add(StringDecoder2.DecodeString(1580633887), StringDecoder2.DecodeString(1580700880));
        entries.Add(StringDecoder2.DecodeString(1580633874), StringDecoder2.DecodeString(1580704890));
        entries.Add(StringDecoder2.DecodeString(1580669167), StringDecoder2.DecodeString(1580707030));
        entries.Add(StringDecoder2.DecodeString(1580669155), StringDecoder2.DecodeString(1580706448));
        entries.Add(StringDecoder2.DecodeString(1580669172), StringDecoder2.DecodeString(1580706472));
        // This key is stored with string.Empty as its value, so Lookup returns the same result for
        // it as for a key that is absent. Only HasEntry tells the two cases apart.
        entries.Add(StringDecoder2.DecodeString(1580725075), string.Empty);
        entries.Add(StringDecoder2.DecodeString(1580633889), StringDecoder2.DecodeString(1580633911));
        entries.Add(StringDecoder2.DecodeString(1580634063), StringDecoder2.DecodeString(1580634050));
        entries.Add(StringDecoder2.DecodeString(1580634074), StringDecoder2.DecodeString(1580634088));
        entries.Add(StringDecoder2.DecodeString(1580634080), StringDecoder2.DecodeString(1580634097));
        entries.Add(StringDecoder2.DecodeString(1580633993), StringDecoder2.DecodeString(1580634013));
        entries.Add(StringDecoder2.DecodeString(1580634005), StringDecoder2.DecodeString(1580634026));
        entries.Add(StringDecoder2.DecodeString(1580634018), StringDecoder2.DecodeString(1580634033));
        entries.Add(StringDecoder2.DecodeString(1580633673), StringDecoder2.DecodeString(1580633693));
        entries.Add(StringDecoder2.DecodeString(1580633685), StringDecoder2.DecodeString(1580633704));
        entries.Add(StringDecoder2.DecodeString(1580633696), StringDecoder2.DecodeString(1580633719));
        entries.Add(StringDecoder2.DecodeString(1580633615), StringDecoder2.DecodeString(1580633629));
        entries.Add(StringDecoder2.DecodeString(1580633621), StringDecoder2.DecodeString(1580633641));
        // Another entry whose value is string.Empty; as with the one above, Lookup cannot tell it
        // apart from a missing key, but HasEntry returns true.
        entries.Add(StringDecoder2.DecodeString(1580633633), string.Empty);
        entries.Add(StringDecoder2.DecodeString(1580633653), StringDecoder2.DecodeString(1580633801));
        entries.Add(StringDecoder2.DecodeString(1580633793), StringDecoder2.DecodeString(1580633812));
        entries.Add(StringDecoder2.DecodeString(1580633836), StringDecoder2.DecodeString(1580633824));
        entries.Add(StringDecoder2.DecodeString(1580633848), StringDecoder2.DecodeString(1580633737));
        entries.Add(StringDecoder2.DecodeString(1580633729), StringDecoder2.DecodeString(1580633748));
        entries.Add(StringDecoder2.DecodeString(1580633772), StringDecoder2.DecodeString(1580633763));
        entries.Add(StringDecoder2.DecodeString(1580633787), StringDecoder2.DecodeString(1580632393));
        entries.Add(StringDecoder2.DecodeString(1580632385), StringDecoder2.DecodeString(1580632407));
        entries.Add(StringDecoder2.DecodeString(1580632431), StringDecoder2.DecodeString(1580632418));
        entries.Add(StringDecoder2.DecodeString(1580632442), StringDecoder2.DecodeString(1580632331));
        entries.Add(StringDecoder2.DecodeString(1580632323), StringDecoder2.DecodeString(1580632337));
        entries.Add(StringDecoder2.DecodeString(1580632361), StringDecoder2.DecodeString(1580632380));
        entries.Add(StringDecoder2.DecodeString(1580632372), StringDecoder2.DecodeString(1580632523));
        entries.Add(StringDecoder2.DecodeString(1580632515), StringDecoder2.DecodeString(1580632529));
        entries.Add(StringDecoder2.DecodeString(1580632553), StringDecoder2.DecodeString(1580632574));
        entries.Add(StringDecoder2.DecodeString(1580632566), StringDecoder2.DecodeString(1580632455));
        entries.Add(StringDecoder2.DecodeString(1580632479), StringDecoder2.DecodeString(1580632492));
        entries.Add(StringDecoder2.DecodeString(1580632484), StringDecoder2.DecodeString(1580632501));
        entries.Add(StringDecoder2.DecodeString(1580632141), StringDecoder2.DecodeString(1580632131));
        entries.Add(StringDecoder2.DecodeString(1580632155), StringDecoder2.DecodeString(1580632168));
        entries.Add(StringDecoder2.DecodeString(1580632160), StringDecoder2.DecodeString(1580632177));
        entries.Add(StringDecoder2.DecodeString(1580632073), StringDecoder2.DecodeString(1580632094));
        entries.Add(StringDecoder2.DecodeString(1580632086), StringDecoder2.DecodeString(1580632100));
        entries.Add(StringDecoder2.DecodeString(1580632124), StringDecoder2.DecodeString(1580632269));
        entries.Add(StringDecoder2.DecodeString(1580632261), StringDecoder2.DecodeString(1580632280));
        entries.Add(StringDecoder2.DecodeString(1580632272), StringDecoder2.DecodeString(1580632294));
        entries.Add(StringDecoder2.DecodeString(1580632318), StringDecoder2.DecodeString(1580632204));
        entries.Add(StringDecoder2.DecodeString(1580632196), StringDecoder2.DecodeString(1580632213));
        entries.Add(StringDecoder2.DecodeString(1580632237), StringDecoder2.DecodeString(1580632226));
        entries.Add(StringDecoder2.DecodeString(1580632250), StringDecoder2.DecodeString(1580632907));
        entries.Add(StringDecoder2.DecodeString(1580632899), StringDecoder2.DecodeString(1580632913));
        entries.Add(StringDecoder2.DecodeString(1580632937), StringDecoder2.DecodeString(1580632956));
        entries.Add(StringDecoder2.DecodeString(1580632948), StringDecoder2.DecodeString(1580632837));
        entries.Add(StringDecoder2.DecodeString(1580632861), StringDecoder2.DecodeString(1580632850));
        entries.Add(StringDecoder2.DecodeString(1580632874), StringDecoder2.DecodeString(1580632888));
        entries.Add(StringDecoder2.DecodeString(1580632880), StringDecoder2.DecodeString(1580633031));
        entries.Add(StringDecoder2.DecodeString(1580633055), StringDecoder2.DecodeString(1580633043));
        entries.Add(StringDecoder2.DecodeString(1580633067), StringDecoder2.DecodeString(1580633080));
        entries.Add(StringDecoder2.DecodeString(1580633072), StringDecoder2.DecodeString(1580632961));
        entries.Add(StringDecoder2.DecodeString(1580632985), StringDecoder2.DecodeString(1580633006));
        entries.Add(StringDecoder2.DecodeString(1580632998), StringDecoder2.DecodeString(1580633012));
        entries.Add(StringDecoder2.DecodeString(1580632652), StringDecoder2.DecodeString(1580632669));
        entries.Add(StringDecoder2.DecodeString(1580632661), StringDecoder2.DecodeString(1580632680));
        entries.Add(StringDecoder2.DecodeString(1580632672), StringDecoder2.DecodeString(1580632689));
        entries.Add(StringDecoder2.DecodeString(1580632585), StringDecoder2.DecodeString(1580632606));
        entries.Add(StringDecoder2.DecodeString(1580632598), StringDecoder2.DecodeString(1580632615));
        entries.Add(StringDecoder2.DecodeString(1580632639), StringDecoder2.DecodeString(1580632781));
        entries.Add(StringDecoder2.DecodeString(1580632773), StringDecoder2.DecodeString(1580632792));
        entries.Add(StringDecoder2.DecodeString(1580632784), StringDecoder2.DecodeString(1580632801));
        entries.Add(StringDecoder2.DecodeString(1580632825), StringDecoder2.DecodeString(1580632719));
        entries.Add(StringDecoder2.DecodeString(1580632711), StringDecoder2.DecodeString(1580632725));
        entries.Add(StringDecoder2.DecodeString(1580632749), StringDecoder2.DecodeString(1580632738));
        entries.Add(StringDecoder2.DecodeString(1580632762), StringDecoder2.DecodeString(1580635467));
        entries.Add(StringDecoder2.DecodeString(1580635459), StringDecoder2.DecodeString(1580635473));
        entries.Add(StringDecoder2.DecodeString(1580635497), StringDecoder2.DecodeString(1580635518));
        entries.Add(StringDecoder2.DecodeString(1580635510), StringDecoder2.DecodeString(1580635397));
        entries.Add(StringDecoder2.DecodeString(1580635421), StringDecoder2.DecodeString(1580635411));
        entries.Add(StringDecoder2.DecodeString(1580635435), StringDecoder2.DecodeString(1580635449));
        entries.Add(StringDecoder2.DecodeString(1580635441), StringDecoder2.DecodeString(1580635590));
        entries.Add(StringDecoder2.DecodeString(1580635614), StringDecoder2.DecodeString(1580635631));
        entries.Add(StringDecoder2.DecodeString(1580635623), StringDecoder2.DecodeString(1580635636));
        entries.Add(StringDecoder2.DecodeString(1580635532), StringDecoder2.DecodeString(1580635522));
        entries.Add(StringDecoder2.DecodeString(1580635546), StringDecoder2.DecodeString(1580635561));
        entries.Add(StringDecoder2.DecodeString(1580635553), StringDecoder2.DecodeString(1580635574));
        entries.Add(StringDecoder2.DecodeString(1580635214), StringDecoder2.DecodeString(1580635231));
        entries.Add(StringDecoder2.DecodeString(1580635223), StringDecoder2.DecodeString(1580635237));
        entries.Add(StringDecoder2.DecodeString(1580635261), StringDecoder2.DecodeString(1580635248));
        entries.Add(StringDecoder2.DecodeString(1580635144), StringDecoder2.DecodeString(1580635164));
        entries.Add(StringDecoder2.DecodeString(1580635156), StringDecoder2.DecodeString(1580635173));
        entries.Add(StringDecoder2.DecodeString(1580635197), StringDecoder2.DecodeString(1580635186));
        entries.Add(StringDecoder2.DecodeString(1580635338), StringDecoder2.DecodeString(1580635355));
        entries.Add(StringDecoder2.DecodeString(1580635347), StringDecoder2.DecodeString(1580635361));
        entries.Add(StringDecoder2.DecodeString(1580635385), StringDecoder2.DecodeString(1580635278));
        entries.Add(StringDecoder2.DecodeString(1580635270), StringDecoder2.DecodeString(1580635285));
        entries.Add(StringDecoder2.DecodeString(1580635309), StringDecoder2.DecodeString(1580635298));
        entries.Add(StringDecoder2.DecodeString(1580635322), StringDecoder2.DecodeString(1580635979));
        entries.Add(StringDecoder2.DecodeString(1580635971), StringDecoder2.DecodeString(1580635984));
        entries.Add(StringDecoder2.DecodeString(1580636008), StringDecoder2.DecodeString(1580636030));
        entries.Add(StringDecoder2.DecodeString(1580636022), StringDecoder2.DecodeString(1580635909));
        entries.Add(StringDecoder2.DecodeString(1580635933), StringDecoder2.DecodeString(1580635922));
        entries.Add(StringDecoder2.DecodeString(1580635946), StringDecoder2.DecodeString(1580635960));
        entries.Add(StringDecoder2.DecodeString(1580635952), StringDecoder2.DecodeString(1580636103));
        entries.Add(StringDecoder2.DecodeString(1580636127), StringDecoder2.DecodeString(1580636140));
        entries.Add(StringDecoder2.DecodeString(1580636135), StringDecoder2.DecodeString(1580636154));
        entries.Add(StringDecoder2.DecodeString(1580636045), StringDecoder2.DecodeString(1580636035));
        entries.Add(StringDecoder2.DecodeString(1580636058), StringDecoder2.DecodeString(1580636072));
        entries.Add(StringDecoder2.DecodeString(1580636067), StringDecoder2.DecodeString(1580636081));
        entries.Add(StringDecoder2.DecodeString(1580635720), StringDecoder2.DecodeString(1580635743));
        entries.Add(StringDecoder2.DecodeString(1580635734), StringDecoder2.DecodeString(1580635748));
        entries.Add(StringDecoder2.DecodeString(1580635775), StringDecoder2.DecodeString(1580635760));
        entries.Add(StringDecoder2.DecodeString(1580635659), StringDecoder2.DecodeString(1580635678));
        entries.Add(StringDecoder2.DecodeString(1580635665), StringDecoder2.DecodeString(1580635685));
        entries.Add(StringDecoder2.DecodeString(1580635708), StringDecoder2.DecodeString(1580635698));
        entries.Add(StringDecoder2.DecodeString(1580635845), StringDecoder2.DecodeString(1580635866));
        entries.Add(StringDecoder2.DecodeString(1580635885), StringDecoder2.DecodeString(1580635875));
        entries.Add(StringDecoder2.DecodeString(1580635898), StringDecoder2.DecodeString(1580635785));
        entries.Add(StringDecoder2.DecodeString(1580635776), StringDecoder2.DecodeString(1580635798));
        entries.Add(StringDecoder2.DecodeString(1580635817), StringDecoder2.DecodeString(1580635837));
        entries.Add(StringDecoder2.DecodeString(1580635828), StringDecoder2.DecodeString(1580634440));
        entries.Add(StringDecoder2.DecodeString(1580634435), StringDecoder2.DecodeString(1580634452));
        entries.Add(StringDecoder2.DecodeString(1580634479), StringDecoder2.DecodeString(1580634467));
        entries.Add(StringDecoder2.DecodeString(1580634490), StringDecoder2.DecodeString(1580634382));
        entries.Add(StringDecoder2.DecodeString(1580634369), StringDecoder2.DecodeString(1580634389));
        entries.Add(StringDecoder2.DecodeString(1580634412), StringDecoder2.DecodeString(1580634429));
        entries.Add(StringDecoder2.DecodeString(1580634420), StringDecoder2.DecodeString(1580634568));
        entries.Add(StringDecoder2.DecodeString(1580634563), StringDecoder2.DecodeString(1580634582));
        entries.Add(StringDecoder2.DecodeString(1580634601), StringDecoder2.DecodeString(1580634623));
        entries.Add(StringDecoder2.DecodeString(1580634614), StringDecoder2.DecodeString(1580634507));
        entries.Add(StringDecoder2.DecodeString(1580634498), StringDecoder2.DecodeString(1580634512));
        entries.Add(StringDecoder2.DecodeString(1580634539), StringDecoder2.DecodeString(1580634556));
        entries.Add(StringDecoder2.DecodeString(1580634551), StringDecoder2.DecodeString(1580634184));
        entries.Add(StringDecoder2.DecodeString(1580634179), StringDecoder2.DecodeString(1580634199));
        entries.Add(StringDecoder2.DecodeString(1580634222), StringDecoder2.DecodeString(1580634210));
        entries.Add(StringDecoder2.DecodeString(1580634229), StringDecoder2.DecodeString(1580634120));
        entries.Add(StringDecoder2.DecodeString(1580634115), StringDecoder2.DecodeString(1580634134));
        entries.Add(StringDecoder2.DecodeString(1580634153), StringDecoder2.DecodeString(1580634172));
        entries.Add(StringDecoder2.DecodeString(1580634167), StringDecoder2.DecodeString(1580634309));
        entries.Add(StringDecoder2.DecodeString(1580634332), StringDecoder2.DecodeString(1580634349));
        entries.Add(StringDecoder2.DecodeString(1580634340), StringDecoder2.DecodeString(1580634363));
        entries.Add(StringDecoder2.DecodeString(1580634354), StringDecoder2.DecodeString(1580634241));
        entries.Add(StringDecoder2.DecodeString(1580634264), StringDecoder2.DecodeString(1580634286));
        entries.Add(StringDecoder2.DecodeString(1580634273), StringDecoder2.DecodeString(1580634292));
        entries.Add(StringDecoder2.DecodeString(1580634959), StringDecoder2.DecodeString(1580634973));
        entries.Add(StringDecoder2.DecodeString(1580634964), StringDecoder2.DecodeString(1580634986));
        entries.Add(StringDecoder2.DecodeString(1580635005), StringDecoder2.DecodeString(1580634893));
        entries.Add(StringDecoder2.DecodeString(1580634884), StringDecoder2.DecodeString(1580634907));
        entries.Add(StringDecoder2.DecodeString(1580634898), StringDecoder2.DecodeString(1580634918));
        entries.Add(StringDecoder2.DecodeString(1580634937), StringDecoder2.DecodeString(1580635087));
        entries.Add(StringDecoder2.DecodeString(1580635078), StringDecoder2.DecodeString(1580635093));
        entries.Add(StringDecoder2.DecodeString(1580635116), StringDecoder2.DecodeString(1580635106));
        entries.Add(StringDecoder2.DecodeString(1580635125), StringDecoder2.DecodeString(1580635018));
        entries.Add(StringDecoder2.DecodeString(1580635037), StringDecoder2.DecodeString(1580635030));
        entries.Add(StringDecoder2.DecodeString(1580635049), StringDecoder2.DecodeString(1580635042));
        entries.Add(StringDecoder2.DecodeString(1580635061), StringDecoder2.DecodeString(1580634702));
        entries.Add(StringDecoder2.DecodeString(1580634689), StringDecoder2.DecodeString(1580634705));
        entries.Add(StringDecoder2.DecodeString(1580634728), StringDecoder2.DecodeString(1580634749));
        entries.Add(StringDecoder2.DecodeString(1580634740), StringDecoder2.DecodeString(1580634632));
        entries.Add(StringDecoder2.DecodeString(1580634627), StringDecoder2.DecodeString(1580634641));
        entries.Add(StringDecoder2.DecodeString(1580634664), StringDecoder2.DecodeString(1580634684));
        entries.Add(StringDecoder2.DecodeString(1580634679), StringDecoder2.DecodeString(1580634823));
        entries.Add(StringDecoder2.DecodeString(1580634846), StringDecoder2.DecodeString(1580634834));
        entries.Add(StringDecoder2.DecodeString(1580634853), StringDecoder2.DecodeString(1580634873));
        entries.Add(StringDecoder2.DecodeString(1580634864), StringDecoder2.DecodeString(1580634756));
        entries.Add(StringDecoder2.DecodeString(1580634783), StringDecoder2.DecodeString(1580634797));
        entries.Add(StringDecoder2.DecodeString(1580634788), StringDecoder2.DecodeString(1580634810));
        entries.Add(StringDecoder2.DecodeString(1580637517), StringDecoder2.DecodeString(1580637504));
        entries.Add(StringDecoder2.DecodeString(1580637531), StringDecoder2.DecodeString(1580637545));
        entries.Add(StringDecoder2.DecodeString(1580637536), StringDecoder2.DecodeString(1580637558));
        entries.Add(StringDecoder2.DecodeString(1580637449), StringDecoder2.DecodeString(1580637465));
        entries.Add(StringDecoder2.DecodeString(1580637456), StringDecoder2.DecodeString(1580637479));
        entries.Add(StringDecoder2.DecodeString(1580637502), StringDecoder2.DecodeString(1580637490));
        entries.Add(StringDecoder2.DecodeString(1580637637), StringDecoder2.DecodeString(1580637659));
        entries.Add(StringDecoder2.DecodeString(1580637650), StringDecoder2.DecodeString(1580637665));
        entries.Add(StringDecoder2.DecodeString(1580637688), StringDecoder2.DecodeString(1580637582));
        entries.Add(StringDecoder2.DecodeString(1580637569), StringDecoder2.DecodeString(1580637590));
        entries.Add(StringDecoder2.DecodeString(1580637609), StringDecoder2.DecodeString(1580637602));
        entries.Add(StringDecoder2.DecodeString(1580637621), StringDecoder2.DecodeString(1580637262));
        entries.Add(StringDecoder2.DecodeString(1580637249), StringDecoder2.DecodeString(1580637274));
        entries.Add(StringDecoder2.DecodeString(1580637293), StringDecoder2.DecodeString(1580637309));
        entries.Add(StringDecoder2.DecodeString(1580637300), StringDecoder2.DecodeString(1580637193));
        entries.Add(StringDecoder2.DecodeString(1580637184), StringDecoder2.DecodeString(1580637204));
        entries.Add(StringDecoder2.DecodeString(1580637231), StringDecoder2.DecodeString(1580637244));
        entries.Add(StringDecoder2.DecodeString(1580637239), StringDecoder2.DecodeString(1580637381));
        entries.Add(StringDecoder2.DecodeString(1580637404), StringDecoder2.DecodeString(1580637392));
        entries.Add(StringDecoder2.DecodeString(1580637419), StringDecoder2.DecodeString(1580637435));
        entries.Add(StringDecoder2.DecodeString(1580637426), StringDecoder2.DecodeString(1580637318));
        entries.Add(StringDecoder2.DecodeString(1580637337), StringDecoder2.DecodeString(1580637357));
        entries.Add(StringDecoder2.DecodeString(1580637348), StringDecoder2.DecodeString(1580637368));
        entries.Add(StringDecoder2.DecodeString(1580637363), StringDecoder2.DecodeString(1580638017));
        entries.Add(StringDecoder2.DecodeString(1580638040), StringDecoder2.DecodeString(1580638059));
        entries.Add(StringDecoder2.DecodeString(1580638050), StringDecoder2.DecodeString(1580638064));
        entries.Add(StringDecoder2.DecodeString(1580637963), StringDecoder2.DecodeString(1580637983));
        entries.Add(StringDecoder2.DecodeString(1580637974), StringDecoder2.DecodeString(1580637988));
        entries.Add(StringDecoder2.DecodeString(1580638015), StringDecoder2.DecodeString(1580638157));
        entries.Add(StringDecoder2.DecodeString(1580638148), StringDecoder2.DecodeString(1580638165));
        entries.Add(StringDecoder2.DecodeString(1580638188), StringDecoder2.DecodeString(1580638205));
        entries.Add(StringDecoder2.DecodeString(1580638196), StringDecoder2.DecodeString(1580638091));
        entries.Add(StringDecoder2.DecodeString(1580638082), StringDecoder2.DecodeString(1580638097));
        entries.Add(StringDecoder2.DecodeString(1580638120), StringDecoder2.DecodeString(1580638143));
        entries.Add(StringDecoder2.DecodeString(1580638134), StringDecoder2.DecodeString(1580637764));
        entries.Add(StringDecoder2.DecodeString(1580637791), StringDecoder2.DecodeString(1580637778));
        entries.Add(StringDecoder2.DecodeString(1580637797), StringDecoder2.DecodeString(1580637816));
        entries.Add(StringDecoder2.DecodeString(1580637811), StringDecoder2.DecodeString(1580637696));
        entries.Add(StringDecoder2.DecodeString(1580637723), StringDecoder2.DecodeString(1580637742));
        entries.Add(StringDecoder2.DecodeString(1580637729), StringDecoder2.DecodeString(1580637749));
        entries.Add(StringDecoder2.DecodeString(1580637900), StringDecoder2.DecodeString(1580637888));
        entries.Add(StringDecoder2.DecodeString(1580637915), StringDecoder2.DecodeString(1580637935));
        entries.Add(StringDecoder2.DecodeString(1580637926), StringDecoder2.DecodeString(1580637940));
        entries.Add(StringDecoder2.DecodeString(1580637839), StringDecoder2.DecodeString(1580637853));
        entries.Add(StringDecoder2.DecodeString(1580637844), StringDecoder2.DecodeString(1580637866));
        entries.Add(StringDecoder2.DecodeString(1580637885), StringDecoder2.DecodeString(1580637875));
        entries.Add(StringDecoder2.DecodeString(1580636490), StringDecoder2.DecodeString(1580636504));
        entries.Add(StringDecoder2.DecodeString(1580636499), StringDecoder2.DecodeString(1580636513));
        entries.Add(StringDecoder2.DecodeString(1580636536), StringDecoder2.DecodeString(1580636430));
        entries.Add(StringDecoder2.DecodeString(1580636417), StringDecoder2.DecodeString(1580636439));
        entries.Add(StringDecoder2.DecodeString(1580636462), StringDecoder2.DecodeString(1580636479));
        entries.Add(StringDecoder2.DecodeString(1580636470), StringDecoder2.DecodeString(1580636615));
        entries.Add(StringDecoder2.DecodeString(1580636638), StringDecoder2.DecodeString(1580636653));
        entries.Add(StringDecoder2.DecodeString(1580636644), StringDecoder2.DecodeString(1580636661));
        entries.Add(StringDecoder2.DecodeString(1580636556), StringDecoder2.DecodeString(1580636573));
        entries.Add(StringDecoder2.DecodeString(1580636564), StringDecoder2.DecodeString(1580636586));
        entries.Add(StringDecoder2.DecodeString(1580636605), StringDecoder2.DecodeString(1580636595));
        entries.Add(StringDecoder2.DecodeString(1580636234), StringDecoder2.DecodeString(1580636251));
        entries.Add(StringDecoder2.DecodeString(1580636242), StringDecoder2.DecodeString(1580636259));
        entries.Add(StringDecoder2.DecodeString(1580636282), StringDecoder2.DecodeString(1580636168));
        entries.Add(StringDecoder2.DecodeString(1580636163), StringDecoder2.DecodeString(1580636182));
        entries.Add(StringDecoder2.DecodeString(1580636201), StringDecoder2.DecodeString(1580636223));
        entries.Add(StringDecoder2.DecodeString(1580636214), StringDecoder2.DecodeString(1580636357));
        entries.Add(StringDecoder2.DecodeString(1580636380), StringDecoder2.DecodeString(1580636371));
        entries.Add(StringDecoder2.DecodeString(1580636394), StringDecoder2.DecodeString(1580636409));
        entries.Add(StringDecoder2.DecodeString(1580636400), StringDecoder2.DecodeString(1580636295));
        entries.Add(StringDecoder2.DecodeString(1580636318), StringDecoder2.DecodeString(1580636333));
        entries.Add(StringDecoder2.DecodeString(1580636324), StringDecoder2.DecodeString(1580636346));
        entries.Add(StringDecoder2.DecodeString(1580637005), StringDecoder2.DecodeString(1580636993));
        entries.Add(StringDecoder2.DecodeString(1580637016), StringDecoder2.DecodeString(1580637033));
        entries.Add(StringDecoder2.DecodeString(1580637024), StringDecoder2.DecodeString(1580637046));
        entries.Add(StringDecoder2.DecodeString(1580636937), StringDecoder2.DecodeString(1580636958));
        // This is the last Add call. No check of the filled table follows, so whatever the decoder
        // returned is stored exactly as it is.
        entries.Add(StringDecoder2.DecodeString(1580636945), StringDecoder2.DecodeString(1580636967));
    }

    /// <summary>
    /// Returns the argument exactly as given, null included, and never reads the table. Calling it
    /// still starts the static constructor if the type has not been initialized yet.
    /// </summary>
    public static string PassThrough(string value)
    {
        return value;
    }

    /// <summary>
    /// Returns true for every stored key, including the two whose values are empty.
    /// Hashtable.ContainsKey throws ArgumentNullException when the key is null.
    /// </summary>
    public static bool HasEntry(string key)
    {
        return entries.ContainsKey(key);
    }

    /// <summary>
    /// Returns the stored value, or string.Empty when the key is absent. For example, looking up
    /// any key not added above returns an empty string rather than null. A null key throws from
    /// ContainsKey.
    /// </summary>
    public static string Lookup(string key)
    {
        // The presence check turns an absent key into string.Empty. Without it, the Hashtable
        // indexer would return null for a missing key.
        if (entries.ContainsKey(key))
        {
            // The as-cast would give null for a non-string value, but every value added above is
            // either a decoded string or string.Empty.
            return entries[key] as string;
        }

        return string.Empty;
    }
}
