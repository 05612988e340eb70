/*
 * Fills a two-way name registry when the object is built, using only the constructor and members
 * inherited from RegistryBase. It first makes 231 Register calls, each passing two strings that
 * StringTable3.Get looks up by integer key. Then a loop walks every code from 32 to 255 and gives
 * each code that is not yet in codeToName one shared fallback string. The order matters: the loop
 * runs last and checks codeToName before each call, so codes already present when the loop starts
 * are left as they are. How the pairs are stored, and what a repeated key does, is decided by
 * Register.
 */
using System.Drawing.Drawing2D;
using System.Security.Cryptography.X509Certificates;
using System.Numerics;

/// <summary>
/// Sealed and internal, so the only way to change its contents is to edit the constructor below.
/// All storage, including codeToName, comes from RegistryBase. This class adds no fields and no
/// methods of its own.
/// </summary>
internal sealed class SymbolNameTable : RegistryBase
{
    /// <summary>
    /// Does all the work in one pass, with no arguments and no later setup step. Once it returns,
    /// every code from 32 to 255 is in codeToName, either from an earlier registration or from the
    /// fallback loop. Codes below 32 and above 255 are not touched by the loop.
    /// </summary>
    public SymbolNameTable()
    {
        // Each line makes two StringTable3.Get lookups and passes the results to the two-string
        // overload of Register. Only the integer keys appear here, so the text of an entry can
        // only be found through StringTable3. To add or change an entry, edit the key pair. Do not
        // reorder lines without first checking how Register treats keys that were seen before.
        Register(StringTable3.Get(-1479939562), StringTable3.Get(-1479927370));
        Register(StringTable3.Get(-1479938624), StringTable3.Get(-1480040747));
        Register(StringTable3.Get(-1479938864), StringTable3.Get(-1480040447));
        Register(StringTable3.Get(-1479938714), StringTable3.Get(-1480040436));
        Register(StringTable3.Get(-1479887718), StringTable3.Get(-1480040386));
        Register(StringTable3.Get(-1479887648), StringTable3.Get(-1480040402));
        Register(StringTable3.Get(-1479938904), StringTable3.Get(-1480040227));
        Register(StringTable3.Get(-1479938670), StringTable3.Get(-1480040247));
        Register(StringTable3.Get(-1479939574), StringTable3.Get(-1479927425));
        Register(StringTable3.Get(-1479939532), StringTable3.Get(-1480041752));
        Register(StringTable3.Get(-1479938630), StringTable3.Get(-1480040204));
        Register(StringTable3.Get(-1479885396), StringTable3.Get(-1479921526));
        Register(StringTable3.Get(-1479939522), StringTable3.Get(-1480041840));
        Register(StringTable3.Get(-1480384704), StringTable3.Get(-1480040219));
        Register(StringTable3.Get(-1479887697), StringTable3.Get(-1480040304));
        Register(StringTable3.Get(-1479938584), StringTable3.Get(-1480040318));
        Register(StringTable3.Get(-1479938640), StringTable3.Get(-1480040270));
        Register(StringTable3.Get(-1479886980), StringTable3.Get(-1480040187));
        // The first key here differs from its neighbours in its higher digits. That has no effect
        // in this constructor, because each key is simply handed to StringTable3.Get. Any meaning
        // a key carries is resolved inside that lookup.
        Register(StringTable3.Get(-1480384926), StringTable3.Get(-1480055132));
        Register(StringTable3.Get(-1479939544), StringTable3.Get(-1480041832));
        Register(StringTable3.Get(-1479939374), StringTable3.Get(-1480041856));
        Register(StringTable3.Get(-1479939364), StringTable3.Get(-1480041848));
        Register(StringTable3.Get(-1479939386), StringTable3.Get(-1479928148));
        Register(StringTable3.Get(-1479938846), StringTable3.Get(-1480040287));
        Register(StringTable3.Get(-1479887038), StringTable3.Get(-1480040276));
        Register(StringTable3.Get(-1479938562), StringTable3.Get(-1480039586));
        Register(StringTable3.Get(-1480384916), StringTable3.Get(-1480039602));
        Register(StringTable3.Get(-1479889015), StringTable3.Get(-1480041808));
        Register(StringTable3.Get(-1479939344), StringTable3.Get(-1480041800));
        Register(StringTable3.Get(-1479939334), StringTable3.Get(-1480041824));
        Register(StringTable3.Get(-1479838086), StringTable3.Get(-1480040754));
        Register(StringTable3.Get(-1479939346), StringTable3.Get(-1480041816));
        Register(StringTable3.Get(-1479888392), StringTable3.Get(-1480041136));
        Register(StringTable3.Get(-1480384610), StringTable3.Get(-1480039555));
        Register(StringTable3.Get(-1479939432), StringTable3.Get(-1480041128));
        Register(StringTable3.Get(-1479888328), StringTable3.Get(-1480040728));
        Register(StringTable3.Get(-1480384786), StringTable3.Get(-1480039576));
        Register(StringTable3.Get(-1479887092), StringTable3.Get(-1480039657));
        Register(StringTable3.Get(-1480384534), StringTable3.Get(-1480039671));
        Register(StringTable3.Get(-1480384796), StringTable3.Get(-1480039623));
        Register(StringTable3.Get(-1480384564), StringTable3.Get(-1480040707));
        Register(StringTable3.Get(-1480384872), StringTable3.Get(-1480039644));
        Register(StringTable3.Get(-1479888493), StringTable3.Get(-1479927433));
        Register(StringTable3.Get(-1479939444), StringTable3.Get(-1480041152));
        Register(StringTable3.Get(-1479939402), StringTable3.Get(-1479873787));
        Register(StringTable3.Get(-1479939424), StringTable3.Get(-1480041144));
        Register(StringTable3.Get(-1479888361), StringTable3.Get(-1480039469));
        Register(StringTable3.Get(-1479888504), StringTable3.Get(-1480041104));
        Register(StringTable3.Get(-1479887271), StringTable3.Get(-1480040148));
        Register(StringTable3.Get(-1479939414), StringTable3.Get(-1480041096));
        Register(StringTable3.Get(-1479886855), StringTable3.Get(-1480039458));
        Register(StringTable3.Get(-1480384934), StringTable3.Get(-1480039475));
        Register(StringTable3.Get(-1479886965), StringTable3.Get(-1480039425));
        Register(StringTable3.Get(-1480384984), StringTable3.Get(-1480039441));
        Register(StringTable3.Get(-1479938732), StringTable3.Get(-1480041120));
        Register(StringTable3.Get(-1479938722), StringTable3.Get(-1480041112));
        Register(StringTable3.Get(-1479938744), StringTable3.Get(-1480041200));
        Register(StringTable3.Get(-1479938702), StringTable3.Get(-1480041192));
        Register(StringTable3.Get(-1480384620), StringTable3.Get(-1480039526));
        Register(StringTable3.Get(-1480384552), StringTable3.Get(-1480039543));
        Register(StringTable3.Get(-1479888475), StringTable3.Get(-1480041216));
        Register(StringTable3.Get(-1480384694), StringTable3.Get(-1480039495));
        Register(StringTable3.Get(-1479938692), StringTable3.Get(-1480040991));
        Register(StringTable3.Get(-1479939584), StringTable3.Get(-1480039516));
        Register(StringTable3.Get(-1480384956), StringTable3.Get(-1480039853));
        Register(StringTable3.Get(-1479938292), StringTable3.Get(-1480040576));
        Register(StringTable3.Get(-1479887254), StringTable3.Get(-1480039867));
        Register(StringTable3.Get(-1480384944), StringTable3.Get(-1479852400));
        Register(StringTable3.Get(-1479887248), StringTable3.Get(-1480039819));
        Register(StringTable3.Get(-1479938790), StringTable3.Get(-1480041696));
        Register(StringTable3.Get(-1480384580), StringTable3.Get(-1480039840));
        Register(StringTable3.Get(-1479888830), StringTable3.Get(-1480040993));
        Register(StringTable3.Get(-1479938812), StringTable3.Get(-1480041408));
        Register(StringTable3.Get(-1479889007), StringTable3.Get(-1480041502));
        Register(StringTable3.Get(-1479888630), StringTable3.Get(-1480041759));
        Register(StringTable3.Get(-1479938182), StringTable3.Get(-1480039828));
        Register(StringTable3.Get(-1479938802), StringTable3.Get(-1479910057));
        Register(StringTable3.Get(-1479938760), StringTable3.Get(-1480041158));
        Register(StringTable3.Get(-1479888730), StringTable3.Get(-1479884760));
        Register(StringTable3.Get(-1479938782), StringTable3.Get(-1480041055));
        Register(StringTable3.Get(-1479886159), StringTable3.Get(-1480041391));
        Register(StringTable3.Get(-1479938772), StringTable3.Get(-1480041208));
        Register(StringTable3.Get(-1479938602), StringTable3.Get(-1480041174));
        Register(StringTable3.Get(-1479838086), StringTable3.Get(-1480040874));
        Register(StringTable3.Get(-1479887420), StringTable3.Get(-1480039946));
        // The second key here, -1480040606, is the same one the fallback loop at the end passes
        // for every unfilled code. Text registered here therefore matches the text given to those
        // fallback codes. Changing this key changes this entry only, not the fallback.
        Register(StringTable3.Get(-1480384740), StringTable3.Get(-1480040606));
        Register(StringTable3.Get(-1479938572), StringTable3.Get(-1479872943));
        Register(StringTable3.Get(-1479838086), StringTable3.Get(-1480040902));
        Register(StringTable3.Get(-1480384904), StringTable3.Get(-1480039909));
        Register(StringTable3.Get(-1479897947), StringTable3.Get(-1480040852));
        Register(StringTable3.Get(-1479887572), StringTable3.Get(-1480041374));
        Register(StringTable3.Get(-1480385352), StringTable3.Get(-1480040564));
        Register(StringTable3.Get(-1479889171), StringTable3.Get(-1480041935));
        Register(StringTable3.Get(-1479938660), StringTable3.Get(-1480041572));
        Register(StringTable3.Get(-1479938160), StringTable3.Get(-1480040431));
        Register(StringTable3.Get(-1479939022), StringTable3.Get(-1480041438));
        Register(StringTable3.Get(-1479851511), StringTable3.Get(-1480040983));
        Register(StringTable3.Get(-1480384962), StringTable3.Get(-1480041312));
        Register(StringTable3.Get(-1480385404), StringTable3.Get(-1480041297));
        Register(StringTable3.Get(-1479887802), StringTable3.Get(-1480039962));
        Register(StringTable3.Get(-1479887363), StringTable3.Get(-1480040846));
        Register(StringTable3.Get(-1480384632), StringTable3.Get(-1480039989));
        Register(StringTable3.Get(-1479889115), StringTable3.Get(-1480041721));
        Register(StringTable3.Get(-1479838086), StringTable3.Get(-1480040894));
        Register(StringTable3.Get(-1479838086), StringTable3.Get(-1480040828));
        Register(StringTable3.Get(-1479938642), StringTable3.Get(-1480041071));
        Register(StringTable3.Get(-1479939454), StringTable3.Get(-1480039928));
        Register(StringTable3.Get(-1479887302), StringTable3.Get(-1480039881));
        Register(StringTable3.Get(-1479938204), StringTable3.Get(-1480039895));
        Register(StringTable3.Get(-1479939356), StringTable3.Get(-1480039719));
        Register(StringTable3.Get(-1479889166), StringTable3.Get(-1480041960));
        Register(StringTable3.Get(-1480384972), StringTable3.Get(-1480040512));
        Register(StringTable3.Get(-1480384720), StringTable3.Get(-1480040922));
        Register(StringTable3.Get(-1479888252), StringTable3.Get(-1480041291));
        Register(StringTable3.Get(-1479938996), StringTable3.Get(-1480041770));
        Register(StringTable3.Get(-1479887158), StringTable3.Get(-1480040382));
        Register(StringTable3.Get(-1479938954), StringTable3.Get(-1480041608));
        Register(StringTable3.Get(-1479938976), StringTable3.Get(-1480041357));
        Register(StringTable3.Get(-1479938966), StringTable3.Get(-1480041063));
        // The repeated first key appears again here, and again two lines later, with different
        // second keys. As with the earlier repeats, the order of these lines matters if Register
        // keeps only the latest value.
        Register(StringTable3.Get(-1479838086), StringTable3.Get(-1479910905));
        Register(StringTable3.Get(-1479939042), StringTable3.Get(-1480041863));
        Register(StringTable3.Get(-1479838086), StringTable3.Get(-1479910870));
        Register(StringTable3.Get(-1479887955), StringTable3.Get(-1480041417));
        Register(StringTable3.Get(-1479889379), StringTable3.Get(-1480041908));
        Register(StringTable3.Get(-1479838086), StringTable3.Get(-1480041444));
        Register(StringTable3.Get(-1479939012), StringTable3.Get(-1479914540));
        Register(StringTable3.Get(-1480384602), StringTable3.Get(-1480040106));
        Register(StringTable3.Get(-1479888787), StringTable3.Get(-1480040556));
        Register(StringTable3.Get(-1479889248), StringTable3.Get(-1480041790));
        Register(StringTable3.Get(-1479938854), StringTable3.Get(-1480041226));
        Register(StringTable3.Get(-1479938876), StringTable3.Get(-1480040659));
        Register(StringTable3.Get(-1480385374), StringTable3.Get(-1480041238));
        Register(StringTable3.Get(-1479887532), StringTable3.Get(-1480041314));
        Register(StringTable3.Get(-1479938824), StringTable3.Get(-1479919087));
        Register(StringTable3.Get(-1479838086), StringTable3.Get(-1480040934));
        Register(StringTable3.Get(-1479938836), StringTable3.Get(-1479883037));
        Register(StringTable3.Get(-1479938922), StringTable3.Get(-1479882379));
        Register(StringTable3.Get(-1480385024), StringTable3.Get(-1480039740));
        Register(StringTable3.Get(-1479887152), StringTable3.Get(-1480039693));
        Register(StringTable3.Get(-1480385014), StringTable3.Get(-1480039707));
        Register(StringTable3.Get(-1480385002), StringTable3.Get(-1480039787));
        Register(StringTable3.Get(-1479888842), StringTable3.Get(-1480041087));
        Register(StringTable3.Get(-1479938944), StringTable3.Get(-1479911006));
        Register(StringTable3.Get(-1479938934), StringTable3.Get(-1479872599));
        Register(StringTable3.Get(-1479889269), StringTable3.Get(-1480041939));
        Register(StringTable3.Get(-1479887461), StringTable3.Get(-1480040069));
        Register(StringTable3.Get(-1479838086), StringTable3.Get(-1480040779));
        Register(StringTable3.Get(-1479938882), StringTable3.Get(-1479910049));
        Register(StringTable3.Get(-1479939064), StringTable3.Get(-1480040533));
        Register(StringTable3.Get(-1479838086), StringTable3.Get(-1480040362));
        Register(StringTable3.Get(-1480384774), StringTable3.Get(-1480040086));
        Register(StringTable3.Get(-1480384946), StringTable3.Get(-1480040372));
        Register(StringTable3.Get(-1479888852), StringTable3.Get(-1479910066));
        Register(StringTable3.Get(-1479938222), StringTable3.Get(-1480041980));
        Register(StringTable3.Get(-1479938800), StringTable3.Get(-1480039808));
        Register(StringTable3.Get(-1479938212), StringTable3.Get(-1480041708));
        Register(StringTable3.Get(-1479938234), StringTable3.Get(-1479920725));
        Register(StringTable3.Get(-1480385364), StringTable3.Get(-1480039793));
        Register(StringTable3.Get(-1479887212), StringTable3.Get(-1480039750));
        Register(StringTable3.Get(-1480384590), StringTable3.Get(-1480039764));
        Register(StringTable3.Get(-1479887559), StringTable3.Get(-1480040785));
        Register(StringTable3.Get(-1479838086), StringTable3.Get(-1480040945));
        Register(StringTable3.Get(-1480384710), StringTable3.Get(-1480039076));
        Register(StringTable3.Get(-1479938192), StringTable3.Get(-1480041556));
        Register(StringTable3.Get(-1479884867), StringTable3.Get(-1480040177));
        Register(StringTable3.Get(-1479938984), StringTable3.Get(-1480039976));
        Register(StringTable3.Get(-1479938104), StringTable3.Get(-1480040119));
        Register(StringTable3.Get(-1479938062), StringTable3.Get(-1480040740));
        Register(StringTable3.Get(-1479938052), StringTable3.Get(-1480040813));
        Register(StringTable3.Get(-1479938892), StringTable3.Get(-1480040800));
        Register(StringTable3.Get(-1479938652), StringTable3.Get(-1480039093));
        Register(StringTable3.Get(-1479938280), StringTable3.Get(-1479920144));
        Register(StringTable3.Get(-1479887748), StringTable3.Get(-1480040590));
        Register(StringTable3.Get(-1479888906), StringTable3.Get(-1480041533));
        Register(StringTable3.Get(-1479889752), StringTable3.Get(-1480041485));
        Register(StringTable3.Get(-1479938302), StringTable3.Get(-1480041678));
        Register(StringTable3.Get(-1479888991), StringTable3.Get(-1480041592));
        Register(StringTable3.Get(-1479938614), StringTable3.Get(-1480040609));
        Register(StringTable3.Get(-1480385394), StringTable3.Get(-1480040463));
        Register(StringTable3.Get(-1479938250), StringTable3.Get(-1480041581));
        // Nothing special happens at this position. Every pair call, like this one, fetches its
        // strings when the constructor runs, so each object made pays for all 462 lookups.
        Register(StringTable3.Get(-1479939006), StringTable3.Get(-1480059472));
        Register(StringTable3.Get(-1479938272), StringTable3.Get(-1480041079));
        Register(StringTable3.Get(-1479938262), StringTable3.Get(-1480041744));
        Register(StringTable3.Get(-1479938092), StringTable3.Get(-1480040477));
        Register(StringTable3.Get(-1479938082), StringTable3.Get(-1480041625));
        Register(StringTable3.Get(-1479889332), StringTable3.Get(-1480040700));
        Register(StringTable3.Get(-1480384762), StringTable3.Get(-1480041275));
        Register(StringTable3.Get(-1480384750), StringTable3.Get(-1480040647));
        Register(StringTable3.Get(-1480384642), StringTable3.Get(-1480040975));
        Register(StringTable3.Get(-1479888158), StringTable3.Get(-1480041520));
        Register(StringTable3.Get(-1480384544), StringTable3.Get(-1480040687));
        Register(StringTable3.Get(-1479938074), StringTable3.Get(-1480041261));
        Register(StringTable3.Get(-1479888689), StringTable3.Get(-1479920711));
        Register(StringTable3.Get(-1479939052), StringTable3.Get(-1480040025));
        Register(StringTable3.Get(-1479838086), StringTable3.Get(-1480040861));
        Register(StringTable3.Get(-1479938150), StringTable3.Get(-1480041039));
        Register(StringTable3.Get(-1479888196), StringTable3.Get(-1480039050));
        Register(StringTable3.Get(-1479938172), StringTable3.Get(-1479920239));
        Register(StringTable3.Get(-1479938162), StringTable3.Get(-1480041923));
        Register(StringTable3.Get(-1479938120), StringTable3.Get(-1480041876));
        Register(StringTable3.Get(-1479938142), StringTable3.Get(-1480041886));
        Register(StringTable3.Get(-1479938132), StringTable3.Get(-1480041545));
        Register(StringTable3.Get(-1479938474), StringTable3.Get(-1480041361));
        Register(StringTable3.Get(-1479938496), StringTable3.Get(-1479917577));
        Register(StringTable3.Get(-1479886476), StringTable3.Get(-1480040043));
        Register(StringTable3.Get(-1479938486), StringTable3.Get(-1480041920));
        Register(StringTable3.Get(-1479887813), StringTable3.Get(-1480040063));
        Register(StringTable3.Get(-1479938682), StringTable3.Get(-1480040323));
        Register(StringTable3.Get(-1480384732), StringTable3.Get(-1480040513));
        Register(StringTable3.Get(-1479887537), StringTable3.Get(-1480040171));
        Register(StringTable3.Get(-1479938444), StringTable3.Get(-1480041898));
        Register(StringTable3.Get(-1479888260), StringTable3.Get(-1480040011));
        Register(StringTable3.Get(-1479938434), StringTable3.Get(-1479882313));
        Register(StringTable3.Get(-1479887197), StringTable3.Get(-1480039067));
        Register(StringTable3.Get(-1479939034), StringTable3.Get(-1480039152));
        Register(StringTable3.Get(-1480384804), StringTable3.Get(-1480039166));
        Register(StringTable3.Get(-1479938194), StringTable3.Get(-1480039118));
        Register(StringTable3.Get(-1479938456), StringTable3.Get(-1479883024));
        Register(StringTable3.Get(-1479888745), StringTable3.Get(-1479921039));
        Register(StringTable3.Get(-1479938542), StringTable3.Get(-1479919492));
        Register(StringTable3.Get(-1479888754), StringTable3.Get(-1479918888));
        Register(StringTable3.Get(-1479938532), StringTable3.Get(-1479918897));
        Register(StringTable3.Get(-1480384784), StringTable3.Get(-1480039135));
        Register(StringTable3.Get(-1480384814), StringTable3.Get(-1480039124));
        Register(StringTable3.Get(-1479938554), StringTable3.Get(-1480041459));
        Register(StringTable3.Get(-1479938512), StringTable3.Get(-1480041031));
        Register(StringTable3.Get(-1480384722), StringTable3.Get(-1480038948));
        Register(StringTable3.Get(-1479889308), StringTable3.Get(-1480041565));
        // This line and the next both use -1479919192 as their second key, with different first
        // keys. It is another case of two first strings sharing the same second string.
        Register(StringTable3.Get(-1480384826), StringTable3.Get(-1479919192));
        Register(StringTable3.Get(-1479889136), StringTable3.Get(-1479919192));
        // This is the last pair registration. It must stay before the fallback loop: the loop only
        // fills codes missing from codeToName at that moment, so pairs that fill codes must
        // already be in place.
        Register(StringTable3.Get(-1479938866), StringTable3.Get(-1479883037));
        // Runs i from 32 up to 255, because 256 is excluded. That covers 224 codes. The upper
        // bound 256 keeps every code within one byte, and codes 0 to 31 are left out on purpose by
        // starting at 32.
        for (int i = 32; i < 256; i++)
        {
            // Only codes that are still missing get a fallback. For example, if 65 is already a
            // key when the loop reaches i = 65, the call is skipped and the earlier entry stays.
            // If 200 is missing, it is registered with the fallback text. The check runs on each
            // pass, so an entry added on one pass is seen by later ones.
            if (!codeToName.ContainsKey(i))
            {
                Register(i, StringTable3.Get(-1480040606));
            }
        }
    }
}
