/// <summary>
/// Fills a resource with 229 string pairs when it is constructed. Each call resolves a first and a
/// second string through KeyLookup.GetString by integer key and passes both to AddMapping, in
/// source order. Nothing here runs after construction, and no state is kept beyond what AddMapping
/// records. The first key -1479838086 recurs in 80 of the calls, each time with a different second
/// key, so many pairs share one first string. How those pairs coexist is decided by AddMapping, so
/// their relative order should be kept when editing.
/// </summary>
internal sealed class KeyMapTable : ResourceBase {
    /// <summary>
    /// Every construction repeats all 458 lookups, two per call. This constructor keeps no cache of
    /// its own, so each new instance costs the same work.
    /// </summary>
    public KeyMapTable() {
        // A key here selects which string is looked up. Keep the first and second key of a call
        // together when editing, because swapping or splitting them changes the pair that reaches
        // AddMapping.
        AddMapping(KeyLookup.GetString(-1479939562), KeyLookup.GetString(-1479927370));
        AddMapping(KeyLookup.GetString(-1479939584), KeyLookup.GetString(-1480040747));
        // First use of the shared first key -1479838086. This call and the five after it all pass
        // that key, so six pairs in a row begin with the same string.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040447));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040436));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040386));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040402));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040227));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040247));
        // The run of the shared key ends here. The next two calls pass their own first keys before
        // the shared key returns once more.
        AddMapping(KeyLookup.GetString(-1479939574), KeyLookup.GetString(-1479927425));
        AddMapping(KeyLookup.GetString(-1479939532), KeyLookup.GetString(-1480041752));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040204));
        AddMapping(KeyLookup.GetString(-1479885396), KeyLookup.GetString(-1479921526));
        AddMapping(KeyLookup.GetString(-1479939522), KeyLookup.GetString(-1480041840));
        // Second six-call run of the shared first key. Each second key in the run is different, so
        // the six pairs differ only in their second string.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040219));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040304));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040318));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040270));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040187));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480055132));
        // From here the calls alternate between single distinct first keys and short runs of the
        // shared one. Since every pair goes to AddMapping in order, inserting a pair anywhere
        // changes the position of every pair after it.
        AddMapping(KeyLookup.GetString(-1479939544), KeyLookup.GetString(-1480041832));
        AddMapping(KeyLookup.GetString(-1479939374), KeyLookup.GetString(-1480041856));
        AddMapping(KeyLookup.GetString(-1479939364), KeyLookup.GetString(-1480041848));
        AddMapping(KeyLookup.GetString(-1479939386), KeyLookup.GetString(-1479928148));
        // Four consecutive calls with the shared first key.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040287));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040276));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039586));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039602));
        AddMapping(KeyLookup.GetString(-1479889015), KeyLookup.GetString(-1480041808));
        AddMapping(KeyLookup.GetString(-1479939344), KeyLookup.GetString(-1480041800));
        AddMapping(KeyLookup.GetString(-1479939334), KeyLookup.GetString(-1480041824));
        AddMapping(KeyLookup.GetString(-1479939356), KeyLookup.GetString(-1480040754));
        AddMapping(KeyLookup.GetString(-1479939346), KeyLookup.GetString(-1480041816));
        AddMapping(KeyLookup.GetString(-1479888392), KeyLookup.GetString(-1480041136));
        // A single shared-key call sits between two distinct first keys.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039555));
        AddMapping(KeyLookup.GetString(-1479939432), KeyLookup.GetString(-1480041128));
        AddMapping(KeyLookup.GetString(-1479887302), KeyLookup.GetString(-1480040728));
        // Four shared-key calls, then one distinct key, then the shared key once more.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039576));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039657));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039671));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039623));
        AddMapping(KeyLookup.GetString(-1479939454), KeyLookup.GetString(-1480040707));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039644));
        AddMapping(KeyLookup.GetString(-1479888493), KeyLookup.GetString(-1479927433));
        AddMapping(KeyLookup.GetString(-1479939444), KeyLookup.GetString(-1480041152));
        AddMapping(KeyLookup.GetString(-1479939402), KeyLookup.GetString(-1479873787));
        AddMapping(KeyLookup.GetString(-1479939424), KeyLookup.GetString(-1480041144));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039469));
        AddMapping(KeyLookup.GetString(-1479888504), KeyLookup.GetString(-1480041104));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040148));
        AddMapping(KeyLookup.GetString(-1479939414), KeyLookup.GetString(-1480041096));
        // Another four-call run of the shared first key, following two lone shared-key calls two
        // lines apart.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039458));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039475));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039425));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039441));
        AddMapping(KeyLookup.GetString(-1479938732), KeyLookup.GetString(-1480041120));
        AddMapping(KeyLookup.GetString(-1479938722), KeyLookup.GetString(-1480041112));
        AddMapping(KeyLookup.GetString(-1479938744), KeyLookup.GetString(-1480041200));
        AddMapping(KeyLookup.GetString(-1479938702), KeyLookup.GetString(-1480041192));
        // Two shared-key calls back to back.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039526));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039543));
        AddMapping(KeyLookup.GetString(-1479888475), KeyLookup.GetString(-1480041216));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039495));
        AddMapping(KeyLookup.GetString(-1479938692), KeyLookup.GetString(-1480040991));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039516));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039853));
        AddMapping(KeyLookup.GetString(-1479938714), KeyLookup.GetString(-1480040576));
        // For a stretch the shared key appears on every other call. Each distinct-key pair here
        // sits between two pairs that share one first string.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039867));
        AddMapping(KeyLookup.GetString(-1479938800), KeyLookup.GetString(-1479852400));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039819));
        AddMapping(KeyLookup.GetString(-1479938790), KeyLookup.GetString(-1480041696));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039840));
        AddMapping(KeyLookup.GetString(-1479888830), KeyLookup.GetString(-1480040993));
        AddMapping(KeyLookup.GetString(-1479938812), KeyLookup.GetString(-1480041408));
        AddMapping(KeyLookup.GetString(-1479889007), KeyLookup.GetString(-1480041502));
        AddMapping(KeyLookup.GetString(-1479888630), KeyLookup.GetString(-1480041759));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039828));
        AddMapping(KeyLookup.GetString(-1479938802), KeyLookup.GetString(-1479910057));
        AddMapping(KeyLookup.GetString(-1479938760), KeyLookup.GetString(-1480041158));
        AddMapping(KeyLookup.GetString(-1479888730), KeyLookup.GetString(-1479884760));
        AddMapping(KeyLookup.GetString(-1479938782), KeyLookup.GetString(-1480041055));
        AddMapping(KeyLookup.GetString(-1479886159), KeyLookup.GetString(-1480041391));
        AddMapping(KeyLookup.GetString(-1479938772), KeyLookup.GetString(-1480041208));
        AddMapping(KeyLookup.GetString(-1479938602), KeyLookup.GetString(-1480041174));
        AddMapping(KeyLookup.GetString(-1479938624), KeyLookup.GetString(-1480040874));
        // From here the shared key appears only now and then, separated by several calls with
        // their own first keys.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039946));
        AddMapping(KeyLookup.GetString(-1479938614), KeyLookup.GetString(-1480040606));
        AddMapping(KeyLookup.GetString(-1479938572), KeyLookup.GetString(-1479872943));
        AddMapping(KeyLookup.GetString(-1479938562), KeyLookup.GetString(-1480040902));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039909));
        AddMapping(KeyLookup.GetString(-1479938584), KeyLookup.GetString(-1480040852));
        AddMapping(KeyLookup.GetString(-1479887572), KeyLookup.GetString(-1480041374));
        AddMapping(KeyLookup.GetString(-1479938670), KeyLookup.GetString(-1480040564));
        AddMapping(KeyLookup.GetString(-1479889171), KeyLookup.GetString(-1480041935));
        AddMapping(KeyLookup.GetString(-1479938660), KeyLookup.GetString(-1480041572));
        // Lone shared-key call among distinct first keys.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040431));
        AddMapping(KeyLookup.GetString(-1479887363), KeyLookup.GetString(-1480041438));
        AddMapping(KeyLookup.GetString(-1479851511), KeyLookup.GetString(-1480040983));
        AddMapping(KeyLookup.GetString(-1479888260), KeyLookup.GetString(-1480041312));
        AddMapping(KeyLookup.GetString(-1479938682), KeyLookup.GetString(-1480041297));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039962));
        AddMapping(KeyLookup.GetString(-1479938640), KeyLookup.GetString(-1480040846));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039989));
        AddMapping(KeyLookup.GetString(-1479889115), KeyLookup.GetString(-1480041721));
        AddMapping(KeyLookup.GetString(-1479938630), KeyLookup.GetString(-1480040894));
        AddMapping(KeyLookup.GetString(-1479938652), KeyLookup.GetString(-1480040828));
        AddMapping(KeyLookup.GetString(-1479938642), KeyLookup.GetString(-1480041071));
        // Four shared-key calls in a row, the longest run in this part of the table.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039928));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039881));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039895));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039719));
        AddMapping(KeyLookup.GetString(-1479889166), KeyLookup.GetString(-1480041960));
        AddMapping(KeyLookup.GetString(-1479938984), KeyLookup.GetString(-1480040512));
        AddMapping(KeyLookup.GetString(-1479886980), KeyLookup.GetString(-1480040922));
        AddMapping(KeyLookup.GetString(-1479939006), KeyLookup.GetString(-1480041291));
        AddMapping(KeyLookup.GetString(-1479938996), KeyLookup.GetString(-1480041770));
        // Single shared-key call. After it, twenty-one calls in a row pass first keys other than
        // the shared one.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040382));
        AddMapping(KeyLookup.GetString(-1479938954), KeyLookup.GetString(-1480041608));
        AddMapping(KeyLookup.GetString(-1479938976), KeyLookup.GetString(-1480041357));
        AddMapping(KeyLookup.GetString(-1479938966), KeyLookup.GetString(-1480041063));
        AddMapping(KeyLookup.GetString(-1479939052), KeyLookup.GetString(-1479910905));
        AddMapping(KeyLookup.GetString(-1479939042), KeyLookup.GetString(-1480041863));
        AddMapping(KeyLookup.GetString(-1479939064), KeyLookup.GetString(-1479910870));
        AddMapping(KeyLookup.GetString(-1479887420), KeyLookup.GetString(-1480041417));
        AddMapping(KeyLookup.GetString(-1479889379), KeyLookup.GetString(-1480041908));
        AddMapping(KeyLookup.GetString(-1479939022), KeyLookup.GetString(-1480041444));
        AddMapping(KeyLookup.GetString(-1479939012), KeyLookup.GetString(-1479914540));
        AddMapping(KeyLookup.GetString(-1479939034), KeyLookup.GetString(-1480040106));
        AddMapping(KeyLookup.GetString(-1479938864), KeyLookup.GetString(-1480040556));
        AddMapping(KeyLookup.GetString(-1479889248), KeyLookup.GetString(-1480041790));
        AddMapping(KeyLookup.GetString(-1479938854), KeyLookup.GetString(-1480041226));
        AddMapping(KeyLookup.GetString(-1479938876), KeyLookup.GetString(-1480040659));
        AddMapping(KeyLookup.GetString(-1479887461), KeyLookup.GetString(-1480041238));
        AddMapping(KeyLookup.GetString(-1479938866), KeyLookup.GetString(-1480041314));
        AddMapping(KeyLookup.GetString(-1479938824), KeyLookup.GetString(-1479919087));
        AddMapping(KeyLookup.GetString(-1479938846), KeyLookup.GetString(-1480040934));
        AddMapping(KeyLookup.GetString(-1479938836), KeyLookup.GetString(-1479883037));
        AddMapping(KeyLookup.GetString(-1479938922), KeyLookup.GetString(-1479882379));
        // Another four-call run of the shared first key.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039740));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039693));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039707));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039787));
        AddMapping(KeyLookup.GetString(-1479888842), KeyLookup.GetString(-1480041087));
        AddMapping(KeyLookup.GetString(-1479938944), KeyLookup.GetString(-1479911006));
        AddMapping(KeyLookup.GetString(-1479938934), KeyLookup.GetString(-1479872599));
        AddMapping(KeyLookup.GetString(-1479889269), KeyLookup.GetString(-1480041939));
        // Lone shared-key call, followed three calls later by a run of three.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040069));
        AddMapping(KeyLookup.GetString(-1479938892), KeyLookup.GetString(-1480040779));
        AddMapping(KeyLookup.GetString(-1479938882), KeyLookup.GetString(-1479910049));
        AddMapping(KeyLookup.GetString(-1479938904), KeyLookup.GetString(-1480040533));
        // First of three three-call runs of the shared key. The others come shortly after,
        // separated by a few distinct first keys.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040362));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040086));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040372));
        AddMapping(KeyLookup.GetString(-1479888852), KeyLookup.GetString(-1479910066));
        AddMapping(KeyLookup.GetString(-1479938222), KeyLookup.GetString(-1480041980));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039808));
        AddMapping(KeyLookup.GetString(-1479938212), KeyLookup.GetString(-1480041708));
        AddMapping(KeyLookup.GetString(-1479938234), KeyLookup.GetString(-1479920725));
        // Second three-call run of the shared first key.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039793));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039750));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039764));
        AddMapping(KeyLookup.GetString(-1479887197), KeyLookup.GetString(-1480040785));
        AddMapping(KeyLookup.GetString(-1479887038), KeyLookup.GetString(-1480040945));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039076));
        AddMapping(KeyLookup.GetString(-1479938192), KeyLookup.GetString(-1480041556));
        // Third three-call run of the shared first key.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040177));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039976));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040119));
        AddMapping(KeyLookup.GetString(-1479938182), KeyLookup.GetString(-1480040740));
        AddMapping(KeyLookup.GetString(-1479938204), KeyLookup.GetString(-1480040813));
        AddMapping(KeyLookup.GetString(-1479938194), KeyLookup.GetString(-1480040800));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039093));
        AddMapping(KeyLookup.GetString(-1479938280), KeyLookup.GetString(-1479920144));
        AddMapping(KeyLookup.GetString(-1479887748), KeyLookup.GetString(-1480040590));
        AddMapping(KeyLookup.GetString(-1479888906), KeyLookup.GetString(-1480041533));
        AddMapping(KeyLookup.GetString(-1479889752), KeyLookup.GetString(-1480041485));
        AddMapping(KeyLookup.GetString(-1479938302), KeyLookup.GetString(-1480041678));
        AddMapping(KeyLookup.GetString(-1479888991), KeyLookup.GetString(-1480041592));
        AddMapping(KeyLookup.GetString(-1479938292), KeyLookup.GetString(-1480040609));
        AddMapping(KeyLookup.GetString(-1479884867), KeyLookup.GetString(-1480040463));
        AddMapping(KeyLookup.GetString(-1479938250), KeyLookup.GetString(-1480041581));
        // Single shared-key call. Its second key differs from every other second key paired with
        // the shared first key.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480059472));
        AddMapping(KeyLookup.GetString(-1479938272), KeyLookup.GetString(-1480041079));
        AddMapping(KeyLookup.GetString(-1479938262), KeyLookup.GetString(-1480041744));
        AddMapping(KeyLookup.GetString(-1479938092), KeyLookup.GetString(-1480040477));
        AddMapping(KeyLookup.GetString(-1479938082), KeyLookup.GetString(-1480041625));
        AddMapping(KeyLookup.GetString(-1479938104), KeyLookup.GetString(-1480040700));
        AddMapping(KeyLookup.GetString(-1479938062), KeyLookup.GetString(-1480041275));
        AddMapping(KeyLookup.GetString(-1479938052), KeyLookup.GetString(-1480040647));
        AddMapping(KeyLookup.GetString(-1479888787), KeyLookup.GetString(-1480040975));
        AddMapping(KeyLookup.GetString(-1479938074), KeyLookup.GetString(-1480041520));
        AddMapping(KeyLookup.GetString(-1479897947), KeyLookup.GetString(-1480040687));
        AddMapping(KeyLookup.GetString(-1479938160), KeyLookup.GetString(-1480041261));
        AddMapping(KeyLookup.GetString(-1479888689), KeyLookup.GetString(-1479920711));
        // From here the shared key returns every few calls until the end of the table.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040025));
        AddMapping(KeyLookup.GetString(-1479887697), KeyLookup.GetString(-1480040861));
        AddMapping(KeyLookup.GetString(-1479938150), KeyLookup.GetString(-1480041039));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039050));
        AddMapping(KeyLookup.GetString(-1479938172), KeyLookup.GetString(-1479920239));
        AddMapping(KeyLookup.GetString(-1479938162), KeyLookup.GetString(-1480041923));
        AddMapping(KeyLookup.GetString(-1479938120), KeyLookup.GetString(-1480041876));
        AddMapping(KeyLookup.GetString(-1479938142), KeyLookup.GetString(-1480041886));
        AddMapping(KeyLookup.GetString(-1479938132), KeyLookup.GetString(-1480041545));
        AddMapping(KeyLookup.GetString(-1479889136), KeyLookup.GetString(-1479919192));
        AddMapping(KeyLookup.GetString(-1479938474), KeyLookup.GetString(-1480041361));
        AddMapping(KeyLookup.GetString(-1479938496), KeyLookup.GetString(-1479917577));
        // Shared-key calls now come singly or in pairs between distinct first keys.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040043));
        AddMapping(KeyLookup.GetString(-1479938486), KeyLookup.GetString(-1480041920));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040063));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040323));
        AddMapping(KeyLookup.GetString(-1479887718), KeyLookup.GetString(-1480040513));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040171));
        AddMapping(KeyLookup.GetString(-1479938444), KeyLookup.GetString(-1480041898));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480040011));
        AddMapping(KeyLookup.GetString(-1479938434), KeyLookup.GetString(-1479882313));
        // Last four-call run of the shared first key before distinct pairs resume.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039067));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039152));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039166));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039118));
        AddMapping(KeyLookup.GetString(-1479938456), KeyLookup.GetString(-1479883024));
        AddMapping(KeyLookup.GetString(-1479888745), KeyLookup.GetString(-1479921039));
        AddMapping(KeyLookup.GetString(-1479938542), KeyLookup.GetString(-1479919492));
        AddMapping(KeyLookup.GetString(-1479888754), KeyLookup.GetString(-1479918888));
        AddMapping(KeyLookup.GetString(-1479938532), KeyLookup.GetString(-1479918897));
        // Two shared-key calls in a row. Together with the one two calls later, the table's last
        // three shared-key pairs fall within its final six calls.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039135));
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480039124));
        AddMapping(KeyLookup.GetString(-1479938554), KeyLookup.GetString(-1480041459));
        AddMapping(KeyLookup.GetString(-1479938512), KeyLookup.GetString(-1480041031));
        // Last of the 80 calls that use the shared first key.
        AddMapping(KeyLookup.GetString(-1479838086), KeyLookup.GetString(-1480038948));
        // Final pair. It is the last value AddMapping receives before the constructor returns.
        AddMapping(KeyLookup.GetString(-1479889308), KeyLookup.GetString(-1480041565));
    }
}
