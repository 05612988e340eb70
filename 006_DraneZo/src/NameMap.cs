/*
 * NameMap is a fixed, read-only lookup from one set of strings to another, filled once from
 * StringTable.bcuv codes. The static constructor adds every pair to a shared Hashtable before any
 * member can run. After that, IsKnownName and ResolveName only read the table. Identity returns
 * its argument and never touches the table. Callers that must tell "known key mapped to an empty
 * value" apart from "unknown key" need IsKnownName, because ResolveName returns string.Empty in
 * both cases.
 */
using System.Collections;

internal sealed class NameMap
{
    /// <summary>
    /// The runtime runs this constructor once, before the first use of any NameMap member. The
    /// field initializer for __publicIdTable runs before this body even though it is written below
    /// it, so the table already exists here. If any Add below throws, for example on a duplicate
    /// key, later uses of NameMap fail with TypeInitializationException.
    /// </summary>
    static NameMap()
    {
        // Each line adds one pair: the first bcuv result is the lookup key and the second is what
        // ResolveName returns for it. Hashtable.Add throws ArgumentException if a key is already
        // present, so every key in this list must differ from all the others. A new entry needs a
        // key code that no other line yields.
        __publicIdTable.Add(StringTable.bcuv(515943004), StringTable.bcuv(516013636));
        __publicIdTable.Add(StringTable.bcuv(515943087), StringTable.bcuv(516001503));
        __publicIdTable.Add(StringTable.bcuv(515977755), StringTable.bcuv(515999249));
        __publicIdTable.Add(StringTable.bcuv(515977839), StringTable.bcuv(515997946));
        __publicIdTable.Add(StringTable.bcuv(515977844), StringTable.bcuv(515997890));
        // This key maps to string.Empty. ResolveName gives the same result for this key as for a
        // key that was never added, and only IsKnownName returns true for it.
        __publicIdTable.Add(StringTable.bcuv(516020931), string.Empty);
        __publicIdTable.Add(StringTable.bcuv(515943090), StringTable.bcuv(515943044));
        __publicIdTable.Add(StringTable.bcuv(515943052), StringTable.bcuv(515943071));
        __publicIdTable.Add(StringTable.bcuv(515943143), StringTable.bcuv(515943145));
        __publicIdTable.Add(StringTable.bcuv(515943153), StringTable.bcuv(515943106));
        __publicIdTable.Add(StringTable.bcuv(515943114), StringTable.bcuv(515943134));
        __publicIdTable.Add(StringTable.bcuv(515942694), StringTable.bcuv(515942711));
        __publicIdTable.Add(StringTable.bcuv(515942719), StringTable.bcuv(515942658));
        __publicIdTable.Add(StringTable.bcuv(515942666), StringTable.bcuv(515942686));
        __publicIdTable.Add(StringTable.bcuv(515942758), StringTable.bcuv(515942761));
        __publicIdTable.Add(StringTable.bcuv(515942769), StringTable.bcuv(515942724));
        __publicIdTable.Add(StringTable.bcuv(515942732), StringTable.bcuv(515942750));
        __publicIdTable.Add(StringTable.bcuv(515942822), StringTable.bcuv(515942826));
        // Like the entry that maps to string.Empty above: the key is present, so IsKnownName is
        // true, but ResolveName cannot be told apart from a miss.
        __publicIdTable.Add(StringTable.bcuv(515942834), string.Empty);
        __publicIdTable.Add(StringTable.bcuv(515942790), StringTable.bcuv(515942794));
        __publicIdTable.Add(StringTable.bcuv(515942802), StringTable.bcuv(515942885));
        __publicIdTable.Add(StringTable.bcuv(515942893), StringTable.bcuv(515942897));
        __publicIdTable.Add(StringTable.bcuv(515942905), StringTable.bcuv(515942858));
        __publicIdTable.Add(StringTable.bcuv(515942866), StringTable.bcuv(515942437));
        __publicIdTable.Add(StringTable.bcuv(515942445), StringTable.bcuv(515942448));
        __publicIdTable.Add(StringTable.bcuv(515942456), StringTable.bcuv(515942410));
        __publicIdTable.Add(StringTable.bcuv(515942418), StringTable.bcuv(515942500));
        __publicIdTable.Add(StringTable.bcuv(515942508), StringTable.bcuv(515942527));
        __publicIdTable.Add(StringTable.bcuv(515942471), StringTable.bcuv(515942472));
        __publicIdTable.Add(StringTable.bcuv(515942480), StringTable.bcuv(515942562));
        __publicIdTable.Add(StringTable.bcuv(515942570), StringTable.bcuv(515942589));
        __publicIdTable.Add(StringTable.bcuv(515942533), StringTable.bcuv(515942536));
        __publicIdTable.Add(StringTable.bcuv(515942544), StringTable.bcuv(515942626));
        __publicIdTable.Add(StringTable.bcuv(515942634), StringTable.bcuv(515942651));
        __publicIdTable.Add(StringTable.bcuv(515942595), StringTable.bcuv(515942612));
        __publicIdTable.Add(StringTable.bcuv(515942620), StringTable.bcuv(515942189));
        __publicIdTable.Add(StringTable.bcuv(515942197), StringTable.bcuv(515942150));
        __publicIdTable.Add(StringTable.bcuv(515942158), StringTable.bcuv(515942160));
        __publicIdTable.Add(StringTable.bcuv(515942168), StringTable.bcuv(515942249));
        __publicIdTable.Add(StringTable.bcuv(515942257), StringTable.bcuv(515942210));
        __publicIdTable.Add(StringTable.bcuv(515942218), StringTable.bcuv(515942235));
        __publicIdTable.Add(StringTable.bcuv(515942307), StringTable.bcuv(515942325));
        __publicIdTable.Add(StringTable.bcuv(515942333), StringTable.bcuv(515942286));
        __publicIdTable.Add(StringTable.bcuv(515942294), StringTable.bcuv(515942297));
        __publicIdTable.Add(StringTable.bcuv(515942369), StringTable.bcuv(515942387));
        __publicIdTable.Add(StringTable.bcuv(515942395), StringTable.bcuv(515942349));
        __publicIdTable.Add(StringTable.bcuv(515942357), StringTable.bcuv(515941926));
        __publicIdTable.Add(StringTable.bcuv(515941934), StringTable.bcuv(515941951));
        __publicIdTable.Add(StringTable.bcuv(515941895), StringTable.bcuv(515941896));
        __publicIdTable.Add(StringTable.bcuv(515941904), StringTable.bcuv(515941986));
        __publicIdTable.Add(StringTable.bcuv(515941994), StringTable.bcuv(515942013));
        __publicIdTable.Add(StringTable.bcuv(515941957), StringTable.bcuv(515941974));
        __publicIdTable.Add(StringTable.bcuv(515941982), StringTable.bcuv(515942063));
        __publicIdTable.Add(StringTable.bcuv(515942071), StringTable.bcuv(515942073));
        __publicIdTable.Add(StringTable.bcuv(515942017), StringTable.bcuv(515942036));
        __publicIdTable.Add(StringTable.bcuv(515942044), StringTable.bcuv(515942112));
        __publicIdTable.Add(StringTable.bcuv(515942120), StringTable.bcuv(515942137));
        __publicIdTable.Add(StringTable.bcuv(515942081), StringTable.bcuv(515942098));
        __publicIdTable.Add(StringTable.bcuv(515942106), StringTable.bcuv(515941675));
        __publicIdTable.Add(StringTable.bcuv(515941683), StringTable.bcuv(515941637));
        __publicIdTable.Add(StringTable.bcuv(515941645), StringTable.bcuv(515941662));
        __publicIdTable.Add(StringTable.bcuv(515941734), StringTable.bcuv(515941737));
        __publicIdTable.Add(StringTable.bcuv(515941745), StringTable.bcuv(515941698));
        __publicIdTable.Add(StringTable.bcuv(515941706), StringTable.bcuv(515941723));
        __publicIdTable.Add(StringTable.bcuv(515941795), StringTable.bcuv(515941812));
        __publicIdTable.Add(StringTable.bcuv(515941820), StringTable.bcuv(515941774));
        __publicIdTable.Add(StringTable.bcuv(515941782), StringTable.bcuv(515941785));
        __publicIdTable.Add(StringTable.bcuv(515941857), StringTable.bcuv(515941874));
        __publicIdTable.Add(StringTable.bcuv(515941882), StringTable.bcuv(515941836));
        __publicIdTable.Add(StringTable.bcuv(515941844), StringTable.bcuv(515941414));
        __publicIdTable.Add(StringTable.bcuv(515941422), StringTable.bcuv(515941439));
        __publicIdTable.Add(StringTable.bcuv(515941383), StringTable.bcuv(515941384));
        __publicIdTable.Add(StringTable.bcuv(515941392), StringTable.bcuv(515941474));
        __publicIdTable.Add(StringTable.bcuv(515941482), StringTable.bcuv(515941499));
        __publicIdTable.Add(StringTable.bcuv(515941443), StringTable.bcuv(515941462));
        __publicIdTable.Add(StringTable.bcuv(515941470), StringTable.bcuv(515941536));
        __publicIdTable.Add(StringTable.bcuv(515941544), StringTable.bcuv(515941562));
        __publicIdTable.Add(StringTable.bcuv(515941506), StringTable.bcuv(515941523));
        __publicIdTable.Add(StringTable.bcuv(515941531), StringTable.bcuv(515941612));
        __publicIdTable.Add(StringTable.bcuv(515941620), StringTable.bcuv(515941573));
        __publicIdTable.Add(StringTable.bcuv(515941581), StringTable.bcuv(515941599));
        __publicIdTable.Add(StringTable.bcuv(515941159), StringTable.bcuv(515941162));
        __publicIdTable.Add(StringTable.bcuv(515941170), StringTable.bcuv(515941123));
        __publicIdTable.Add(StringTable.bcuv(515941131), StringTable.bcuv(515941148));
        __publicIdTable.Add(StringTable.bcuv(515941220), StringTable.bcuv(515941238));
        __publicIdTable.Add(StringTable.bcuv(515941246), StringTable.bcuv(515941185));
        __publicIdTable.Add(StringTable.bcuv(515941193), StringTable.bcuv(515941213));
        __publicIdTable.Add(StringTable.bcuv(515941285), StringTable.bcuv(515941302));
        __publicIdTable.Add(StringTable.bcuv(515941310), StringTable.bcuv(515941263));
        __publicIdTable.Add(StringTable.bcuv(515941271), StringTable.bcuv(515941272));
        __publicIdTable.Add(StringTable.bcuv(515941344), StringTable.bcuv(515941362));
        __publicIdTable.Add(StringTable.bcuv(515941370), StringTable.bcuv(515941323));
        __publicIdTable.Add(StringTable.bcuv(515941331), StringTable.bcuv(515940902));
        __publicIdTable.Add(StringTable.bcuv(515940910), StringTable.bcuv(515940927));
        __publicIdTable.Add(StringTable.bcuv(515940871), StringTable.bcuv(515940872));
        __publicIdTable.Add(StringTable.bcuv(515940880), StringTable.bcuv(515940961));
        __publicIdTable.Add(StringTable.bcuv(515940969), StringTable.bcuv(515940987));
        __publicIdTable.Add(StringTable.bcuv(515940931), StringTable.bcuv(515940950));
        __publicIdTable.Add(StringTable.bcuv(515940958), StringTable.bcuv(515941039));
        __publicIdTable.Add(StringTable.bcuv(515941047), StringTable.bcuv(515941049));
        __publicIdTable.Add(StringTable.bcuv(515940993), StringTable.bcuv(515941012));
        __publicIdTable.Add(StringTable.bcuv(515941020), StringTable.bcuv(515941101));
        __publicIdTable.Add(StringTable.bcuv(515941108), StringTable.bcuv(515941063));
        __publicIdTable.Add(StringTable.bcuv(515941070), StringTable.bcuv(515941072));
        __publicIdTable.Add(StringTable.bcuv(515940647), StringTable.bcuv(515940649));
        __publicIdTable.Add(StringTable.bcuv(515940656), StringTable.bcuv(515940610));
        __publicIdTable.Add(StringTable.bcuv(515940617), StringTable.bcuv(515940636));
        __publicIdTable.Add(StringTable.bcuv(515940707), StringTable.bcuv(515940725));
        __publicIdTable.Add(StringTable.bcuv(515940732), StringTable.bcuv(515940673));
        __publicIdTable.Add(StringTable.bcuv(515940680), StringTable.bcuv(515940699));
        __publicIdTable.Add(StringTable.bcuv(515940770), StringTable.bcuv(515940790));
        __publicIdTable.Add(StringTable.bcuv(515940797), StringTable.bcuv(515940751));
        __publicIdTable.Add(StringTable.bcuv(515940758), StringTable.bcuv(515940839));
        __publicIdTable.Add(StringTable.bcuv(515940846), StringTable.bcuv(515940848));
        __publicIdTable.Add(StringTable.bcuv(515940807), StringTable.bcuv(515940810));
        __publicIdTable.Add(StringTable.bcuv(515940817), StringTable.bcuv(515940387));
        __publicIdTable.Add(StringTable.bcuv(515940394), StringTable.bcuv(515940414));
        __publicIdTable.Add(StringTable.bcuv(515940357), StringTable.bcuv(515940361));
        __publicIdTable.Add(StringTable.bcuv(515940368), StringTable.bcuv(515940453));
        __publicIdTable.Add(StringTable.bcuv(515940460), StringTable.bcuv(515940464));
        __publicIdTable.Add(StringTable.bcuv(515940423), StringTable.bcuv(515940427));
        __publicIdTable.Add(StringTable.bcuv(515940434), StringTable.bcuv(515940518));
        __publicIdTable.Add(StringTable.bcuv(515940525), StringTable.bcuv(515940542));
        __publicIdTable.Add(StringTable.bcuv(515940485), StringTable.bcuv(515940489));
        __publicIdTable.Add(StringTable.bcuv(515940496), StringTable.bcuv(515940579));
        __publicIdTable.Add(StringTable.bcuv(515940586), StringTable.bcuv(515940604));
        __publicIdTable.Add(StringTable.bcuv(515940547), StringTable.bcuv(515940552));
        // The order of the Add calls does not affect lookups, because a Hashtable keeps no order.
        // Only key uniqueness and the key-to-value pairing matter.
        __publicIdTable.Add(StringTable.bcuv(515940575), StringTable.bcuv(515948321));
        __publicIdTable.Add(StringTable.bcuv(515948328), StringTable.bcuv(515948349));
        __publicIdTable.Add(StringTable.bcuv(515948292), StringTable.bcuv(515948297));
        __publicIdTable.Add(StringTable.bcuv(515948304), StringTable.bcuv(515948388));
        __publicIdTable.Add(StringTable.bcuv(515948395), StringTable.bcuv(515948415));
        __publicIdTable.Add(StringTable.bcuv(515948358), StringTable.bcuv(515948361));
        __publicIdTable.Add(StringTable.bcuv(515948368), StringTable.bcuv(515948451));
        __publicIdTable.Add(StringTable.bcuv(515948458), StringTable.bcuv(515948477));
        __publicIdTable.Add(StringTable.bcuv(515948420), StringTable.bcuv(515948438));
        __publicIdTable.Add(StringTable.bcuv(515948445), StringTable.bcuv(515948526));
        __publicIdTable.Add(StringTable.bcuv(515948533), StringTable.bcuv(515948536));
        __publicIdTable.Add(StringTable.bcuv(515948495), StringTable.bcuv(515948498));
        __publicIdTable.Add(StringTable.bcuv(515948505), StringTable.bcuv(515948075));
        __publicIdTable.Add(StringTable.bcuv(515948082), StringTable.bcuv(515948037));
        __publicIdTable.Add(StringTable.bcuv(515948044), StringTable.bcuv(515948062));
        __publicIdTable.Add(StringTable.bcuv(515948133), StringTable.bcuv(515948151));
        __publicIdTable.Add(StringTable.bcuv(515948158), StringTable.bcuv(515948110));
        __publicIdTable.Add(StringTable.bcuv(515948117), StringTable.bcuv(515948120));
        __publicIdTable.Add(StringTable.bcuv(515948207), StringTable.bcuv(515948211));
        __publicIdTable.Add(StringTable.bcuv(515948218), StringTable.bcuv(515948172));
        __publicIdTable.Add(StringTable.bcuv(515948179), StringTable.bcuv(515948262));
        __publicIdTable.Add(StringTable.bcuv(515948269), StringTable.bcuv(515948287));
        __publicIdTable.Add(StringTable.bcuv(515948230), StringTable.bcuv(515948247));
        __publicIdTable.Add(StringTable.bcuv(515948254), StringTable.bcuv(515947811));
        __publicIdTable.Add(StringTable.bcuv(515947818), StringTable.bcuv(515947839));
        __publicIdTable.Add(StringTable.bcuv(515947782), StringTable.bcuv(515947787));
        __publicIdTable.Add(StringTable.bcuv(515947794), StringTable.bcuv(515947874));
        __publicIdTable.Add(StringTable.bcuv(515947881), StringTable.bcuv(515947902));
        __publicIdTable.Add(StringTable.bcuv(515947845), StringTable.bcuv(515947849));
        __publicIdTable.Add(StringTable.bcuv(515947856), StringTable.bcuv(515947938));
        __publicIdTable.Add(StringTable.bcuv(515947945), StringTable.bcuv(515947965));
        __publicIdTable.Add(StringTable.bcuv(515947908), StringTable.bcuv(515947924));
        __publicIdTable.Add(StringTable.bcuv(515947931), StringTable.bcuv(515948015));
        __publicIdTable.Add(StringTable.bcuv(515948022), StringTable.bcuv(515948026));
        __publicIdTable.Add(StringTable.bcuv(515947969), StringTable.bcuv(515947989));
        __publicIdTable.Add(StringTable.bcuv(515947996), StringTable.bcuv(515947566));
        __publicIdTable.Add(StringTable.bcuv(515947573), StringTable.bcuv(515947527));
        __publicIdTable.Add(StringTable.bcuv(515947534), StringTable.bcuv(515947537));
        __publicIdTable.Add(StringTable.bcuv(515947544), StringTable.bcuv(515947626));
        __publicIdTable.Add(StringTable.bcuv(515947633), StringTable.bcuv(515947587));
        __publicIdTable.Add(StringTable.bcuv(515947594), StringTable.bcuv(515947610));
        __publicIdTable.Add(StringTable.bcuv(515947681), StringTable.bcuv(515947700));
        __publicIdTable.Add(StringTable.bcuv(515947707), StringTable.bcuv(515947663));
        __publicIdTable.Add(StringTable.bcuv(515947670), StringTable.bcuv(515947672));
        __publicIdTable.Add(StringTable.bcuv(515947759), StringTable.bcuv(515947762));
        __publicIdTable.Add(StringTable.bcuv(515947769), StringTable.bcuv(515947723));
        __publicIdTable.Add(StringTable.bcuv(515947730), StringTable.bcuv(515947299));
        __publicIdTable.Add(StringTable.bcuv(515947306), StringTable.bcuv(515947327));
        __publicIdTable.Add(StringTable.bcuv(515947270), StringTable.bcuv(515947275));
        __publicIdTable.Add(StringTable.bcuv(515947282), StringTable.bcuv(515947367));
        __publicIdTable.Add(StringTable.bcuv(515947374), StringTable.bcuv(515947390));
        __publicIdTable.Add(StringTable.bcuv(515947333), StringTable.bcuv(515947338));
        __publicIdTable.Add(StringTable.bcuv(515947345), StringTable.bcuv(515947429));
        __publicIdTable.Add(StringTable.bcuv(515947436), StringTable.bcuv(515947453));
        __publicIdTable.Add(StringTable.bcuv(515947396), StringTable.bcuv(515947414));
        __publicIdTable.Add(StringTable.bcuv(515947421), StringTable.bcuv(515947489));
        __publicIdTable.Add(StringTable.bcuv(515947496), StringTable.bcuv(515947512));
        __publicIdTable.Add(StringTable.bcuv(515947471), StringTable.bcuv(515947475));
        __publicIdTable.Add(StringTable.bcuv(515947482), StringTable.bcuv(515947054));
        __publicIdTable.Add(StringTable.bcuv(515947061), StringTable.bcuv(515947065));
        __publicIdTable.Add(StringTable.bcuv(515947008), StringTable.bcuv(515947026));
        __publicIdTable.Add(StringTable.bcuv(515947033), StringTable.bcuv(515947112));
        __publicIdTable.Add(StringTable.bcuv(515947135), StringTable.bcuv(515947073));
        __publicIdTable.Add(StringTable.bcuv(515947080), StringTable.bcuv(515947100));
        __publicIdTable.Add(StringTable.bcuv(515947171), StringTable.bcuv(515947189));
        __publicIdTable.Add(StringTable.bcuv(515947196), StringTable.bcuv(515947150));
        __publicIdTable.Add(StringTable.bcuv(515947157), StringTable.bcuv(515947238));
        __publicIdTable.Add(StringTable.bcuv(515947245), StringTable.bcuv(515947262));
        __publicIdTable.Add(StringTable.bcuv(515947205), StringTable.bcuv(515947208));
        __publicIdTable.Add(StringTable.bcuv(515947231), StringTable.bcuv(515946786));
        __publicIdTable.Add(StringTable.bcuv(515946793), StringTable.bcuv(515946812));
        __publicIdTable.Add(StringTable.bcuv(515946755), StringTable.bcuv(515946773));
        __publicIdTable.Add(StringTable.bcuv(515946780), StringTable.bcuv(515946863));
        __publicIdTable.Add(StringTable.bcuv(515946870), StringTable.bcuv(515946873));
        __publicIdTable.Add(StringTable.bcuv(515946816), StringTable.bcuv(515946833));
        __publicIdTable.Add(StringTable.bcuv(515946840), StringTable.bcuv(515946923));
        __publicIdTable.Add(StringTable.bcuv(515946930), StringTable.bcuv(515946886));
        __publicIdTable.Add(StringTable.bcuv(515946893), StringTable.bcuv(515946897));
        __publicIdTable.Add(StringTable.bcuv(515946904), StringTable.bcuv(515946988));
        __publicIdTable.Add(StringTable.bcuv(515946995), StringTable.bcuv(515946949));
        __publicIdTable.Add(StringTable.bcuv(515946956), StringTable.bcuv(515946974));
        __publicIdTable.Add(StringTable.bcuv(515946533), StringTable.bcuv(515946551));
        __publicIdTable.Add(StringTable.bcuv(515946558), StringTable.bcuv(515946496));
        __publicIdTable.Add(StringTable.bcuv(515946519), StringTable.bcuv(515946521));
        __publicIdTable.Add(StringTable.bcuv(515946592), StringTable.bcuv(515946610));
        __publicIdTable.Add(StringTable.bcuv(515946617), StringTable.bcuv(515946571));
        __publicIdTable.Add(StringTable.bcuv(515946578), StringTable.bcuv(515946660));
        __publicIdTable.Add(StringTable.bcuv(515946667), StringTable.bcuv(515946684));
        __publicIdTable.Add(StringTable.bcuv(515946627), StringTable.bcuv(515946644));
        __publicIdTable.Add(StringTable.bcuv(515946651), StringTable.bcuv(515946734));
        __publicIdTable.Add(StringTable.bcuv(515946741), StringTable.bcuv(515946694));
        __publicIdTable.Add(StringTable.bcuv(515946701), StringTable.bcuv(515946718));
        __publicIdTable.Add(StringTable.bcuv(515946277), StringTable.bcuv(515946295));
        __publicIdTable.Add(StringTable.bcuv(515946302), StringTable.bcuv(515946240));
        __publicIdTable.Add(StringTable.bcuv(515946263), StringTable.bcuv(515946264));
        __publicIdTable.Add(StringTable.bcuv(515946351), StringTable.bcuv(515946352));
        __publicIdTable.Add(StringTable.bcuv(515946311), StringTable.bcuv(515946313));
        __publicIdTable.Add(StringTable.bcuv(515946320), StringTable.bcuv(515946403));
        __publicIdTable.Add(StringTable.bcuv(515946410), StringTable.bcuv(515946428));
        __publicIdTable.Add(StringTable.bcuv(515946371), StringTable.bcuv(515946390));
        __publicIdTable.Add(StringTable.bcuv(515946397), StringTable.bcuv(515946464));
        __publicIdTable.Add(StringTable.bcuv(515946487), StringTable.bcuv(515946490));
        __publicIdTable.Add(StringTable.bcuv(515946433), StringTable.bcuv(515946452));
        __publicIdTable.Add(StringTable.bcuv(515946459), StringTable.bcuv(515946030));
        __publicIdTable.Add(StringTable.bcuv(515946037), StringTable.bcuv(515945991));
        __publicIdTable.Add(StringTable.bcuv(515945998), StringTable.bcuv(515946002));
        __publicIdTable.Add(StringTable.bcuv(515946009), StringTable.bcuv(515946090));
        __publicIdTable.Add(StringTable.bcuv(515946097), StringTable.bcuv(515946051));
        __publicIdTable.Add(StringTable.bcuv(515946058), StringTable.bcuv(515946075));
        // Last pair. When the constructor ends, the table holds every key added above, and no
        // other NameMap code adds, changes or removes entries.
        __publicIdTable.Add(StringTable.bcuv(515946146), StringTable.bcuv(515946164));
    }

    /// <summary>
    /// Returns search unchanged, null included. It never consults __publicIdTable, so it gives the
    /// same answer for known and unknown names.
    /// </summary>
    public static string Identity(string search)
    {
        return search;
    }
    
    /// <summary>
    /// The key match uses string equality, so it is ordinal and case-sensitive. A name that differs
    /// from a stored key only in letter case is not known. Hashtable.ContainsKey throws
    /// ArgumentNullException for a null search.
    /// </summary>
    public static bool IsKnownName(string search)
    {
        return __publicIdTable.ContainsKey(search);
    }
    
    /// <summary>
    /// Maps a stored key to its value and any other string to string.Empty, so a missing name never
    /// produces null. A null search throws ArgumentNullException from ContainsKey.
    /// </summary>
    public static string ResolveName(string search)
    {
        // The presence check comes first because the Hashtable indexer would return null for a
        // missing key, and this method returns string.Empty for misses instead.
        if (__publicIdTable.ContainsKey(search) == true)
        {
            // The "as string" cast returns the stored value for a found key. For the key added
            // with string.Empty this is string.Empty as well.
            return __publicIdTable[search] as string;
        }
        else
        {
            // Reached for any key the constructor did not add, including empty or different-case
            // spellings of stored keys.
            return string.Empty;
        }
    }
    
    /// <summary>
    /// This is the one shared store behind IsKnownName and ResolveName. Only the static constructor
    /// writes to it, so after type initialization every call only reads it.
    /// </summary>
    private static Hashtable __publicIdTable = new Hashtable();

}
