/// <summary>
/// Builds a fixed table of string pairs when it is constructed. The constructor makes 231
/// AddMapping calls. Each call pairs two strings that ResourceStrings.GetString returns for integer
/// ids: the first argument comes from one id and the second from another. The class declares
/// nothing besides this constructor, so all it contributes is this sequence of calls, run in source
/// order for each new instance. One first-argument id recurs many times, and a few second-argument
/// ids are shared by different first ids, so the pairs do not form a one-to-one map.
/// </summary>
internal class LookupTable : MappingBase2
{
    /// <summary>
    /// All the work happens eagerly here, and nothing is cached in this class: each new LookupTable
    /// makes all 462 GetString calls and all 231 AddMapping calls again. If any GetString or
    /// AddMapping call throws, the exception leaves the constructor, the new expression yields no
    /// object, and the caller never sees a partly filled instance.
    /// </summary>
    public LookupTable() {
        // C# evaluates arguments left to right, so the first-argument string is fetched before the
        // second-argument string in every call. That order only matters if GetString has side
        // effects. To add an entry, append another AddMapping call with two ids that GetString
        // accepts.
        AddMapping(ResourceStrings.GetString(1336672537), ResourceStrings.GetString(1336931286));
        AddMapping(ResourceStrings.GetString(1336674075), ResourceStrings.GetString(1336774366));
        AddMapping(ResourceStrings.GetString(1336336150), ResourceStrings.GetString(1336774402));
        AddMapping(ResourceStrings.GetString(1336336210), ResourceStrings.GetString(1336774455));
        AddMapping(ResourceStrings.GetString(1336336156), ResourceStrings.GetString(1336774437));
        AddMapping(ResourceStrings.GetString(1336674199), ResourceStrings.GetString(1336773845));
        AddMapping(ResourceStrings.GetString(1336336360), ResourceStrings.GetString(1336773830));
        AddMapping(ResourceStrings.GetString(1336336130), ResourceStrings.GetString(1336773834));
        AddMapping(ResourceStrings.GetString(1336672565), ResourceStrings.GetString(1336930961));
        AddMapping(ResourceStrings.GetString(1336672571), ResourceStrings.GetString(1336773275));
        AddMapping(ResourceStrings.GetString(1336336286), ResourceStrings.GetString(1336773887));
        AddMapping(ResourceStrings.GetString(1336847175), ResourceStrings.GetString(1336924962));
        AddMapping(ResourceStrings.GetString(1336672545), ResourceStrings.GetString(1336773251));
        AddMapping(ResourceStrings.GetString(1336892742), ResourceStrings.GetString(1336773870));
        AddMapping(ResourceStrings.GetString(1336336206), ResourceStrings.GetString(1336773779));
        AddMapping(ResourceStrings.GetString(1336674027), ResourceStrings.GetString(1336773761));
        AddMapping(ResourceStrings.GetString(1336673933), ResourceStrings.GetString(1336773809));
        // This is the first of 22 calls in this constructor that pass id 1336840553 as the first
        // argument, each time with a different second id. Whether all 22 pairs are kept, or later
        // ones replace earlier ones, depends on how AddMapping handles a first argument it has
        // already seen. Check that before moving, removing or deduplicating any of these calls.
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774158));
        // This call immediately repeats the first-argument id of the call above with a different
        // second id. If AddMapping keeps only one pair per first argument, the order of these two
        // calls decides which second string remains.
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336788588));
        AddMapping(ResourceStrings.GetString(1336674007), ResourceStrings.GetString(1336773259));
        AddMapping(ResourceStrings.GetString(1336674013), ResourceStrings.GetString(1336773299));
        AddMapping(ResourceStrings.GetString(1336673987), ResourceStrings.GetString(1336773307));
        AddMapping(ResourceStrings.GetString(1336673993), ResourceStrings.GetString(1336931008));
        AddMapping(ResourceStrings.GetString(1336889641), ResourceStrings.GetString(1336773794));
        AddMapping(ResourceStrings.GetString(1336673387), ResourceStrings.GetString(1336773719));
        AddMapping(ResourceStrings.GetString(1336336136), ResourceStrings.GetString(1336773701));
        AddMapping(ResourceStrings.GetString(1336336190), ResourceStrings.GetString(1336773749));
        AddMapping(ResourceStrings.GetString(1336891834), ResourceStrings.GetString(1336773283));
        AddMapping(ResourceStrings.GetString(1336674047), ResourceStrings.GetString(1336773291));
        AddMapping(ResourceStrings.GetString(1336674021), ResourceStrings.GetString(1336773203));
        // This is the third use of id 1336840553 as the first argument. Its uses are spread
        // through the list rather than grouped together, so search the whole constructor for that
        // id when changing any of them.
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774389));
        AddMapping(ResourceStrings.GetString(1336673937), ResourceStrings.GetString(1336773211));
        AddMapping(ResourceStrings.GetString(1336893419), ResourceStrings.GetString(1336773187));
        AddMapping(ResourceStrings.GetString(1336891751), ResourceStrings.GetString(1336773734));
        AddMapping(ResourceStrings.GetString(1336673927), ResourceStrings.GetString(1336773195));
        AddMapping(ResourceStrings.GetString(1336889457), ResourceStrings.GetString(1336774379));
        AddMapping(ResourceStrings.GetString(1336891075), ResourceStrings.GetString(1336773739));
        AddMapping(ResourceStrings.GetString(1336336164), ResourceStrings.GetString(1336773660));
        AddMapping(ResourceStrings.GetString(1336336170), ResourceStrings.GetString(1336773642));
        AddMapping(ResourceStrings.GetString(1336673823), ResourceStrings.GetString(1336773690));
        AddMapping(ResourceStrings.GetString(1336674103), ResourceStrings.GetString(1336774374));
        AddMapping(ResourceStrings.GetString(1336673517), ResourceStrings.GetString(1336773679));
        AddMapping(ResourceStrings.GetString(1336893312), ResourceStrings.GetString(1336931049));
        AddMapping(ResourceStrings.GetString(1336673971), ResourceStrings.GetString(1336773235));
        AddMapping(ResourceStrings.GetString(1336673977), ResourceStrings.GetString(1336869051));
        AddMapping(ResourceStrings.GetString(1336673967), ResourceStrings.GetString(1336773243));
        // Id 1336840553 appears again here as the first argument, and once more two calls below.
        // Each of those calls pairs it with a second id of its own.
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774096));
        AddMapping(ResourceStrings.GetString(1336893371), ResourceStrings.GetString(1336773219));
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774615));
        AddMapping(ResourceStrings.GetString(1336673877), ResourceStrings.GetString(1336773227));
        AddMapping(ResourceStrings.GetString(1336336340), ResourceStrings.GetString(1336774085));
        AddMapping(ResourceStrings.GetString(1336335938), ResourceStrings.GetString(1336774134));
        AddMapping(ResourceStrings.GetString(1336335568), ResourceStrings.GetString(1336774116));
        AddMapping(ResourceStrings.GetString(1336891023), ResourceStrings.GetString(1336774036));
        AddMapping(ResourceStrings.GetString(1336673883), ResourceStrings.GetString(1336773139));
        AddMapping(ResourceStrings.GetString(1336673857), ResourceStrings.GetString(1336773147));
        AddMapping(ResourceStrings.GetString(1336673911), ResourceStrings.GetString(1336773123));
        AddMapping(ResourceStrings.GetString(1336673917), ResourceStrings.GetString(1336773131));
        // Id 1336840553 is the first argument here and again three calls further on, each time
        // with a distinct second id.
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774041));
        AddMapping(ResourceStrings.GetString(1336335558), ResourceStrings.GetString(1336774026));
        AddMapping(ResourceStrings.GetString(1336893278), ResourceStrings.GetString(1336773171));
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774074));
        AddMapping(ResourceStrings.GetString(1336673891), ResourceStrings.GetString(1336773522));
        AddMapping(ResourceStrings.GetString(1336336058), ResourceStrings.GetString(1336774063));
        AddMapping(ResourceStrings.GetString(1336336032), ResourceStrings.GetString(1336773968));
        AddMapping(ResourceStrings.GetString(1336673477), ResourceStrings.GetString(1336772995));
        AddMapping(ResourceStrings.GetString(1336892684), ResourceStrings.GetString(1336773966));
        AddMapping(ResourceStrings.GetString(1336890152), ResourceStrings.GetString(1336815235));
        AddMapping(ResourceStrings.GetString(1336335958), ResourceStrings.GetString(1336774014));
        AddMapping(ResourceStrings.GetString(1336673797), ResourceStrings.GetString(1336784339));
        AddMapping(ResourceStrings.GetString(1336892715), ResourceStrings.GetString(1336773987));
        AddMapping(ResourceStrings.GetString(1336893297), ResourceStrings.GetString(1336773620));
        AddMapping(ResourceStrings.GetString(1336673803), ResourceStrings.GetString(1336773491));
        AddMapping(ResourceStrings.GetString(1336891778), ResourceStrings.GetString(1336784273));
        AddMapping(ResourceStrings.GetString(1336892985), ResourceStrings.GetString(1336773266));
        AddMapping(ResourceStrings.GetString(1336335964), ResourceStrings.GetString(1336773911));
        AddMapping(ResourceStrings.GetString(1336673841), ResourceStrings.GetString(1336914227));
        AddMapping(ResourceStrings.GetString(1336673831), ResourceStrings.GetString(1336773161));
        AddMapping(ResourceStrings.GetString(1336892509), ResourceStrings.GetString(1336879940));
        AddMapping(ResourceStrings.GetString(1336673837), ResourceStrings.GetString(1336773458));
        AddMapping(ResourceStrings.GetString(1336847010), ResourceStrings.GetString(1336773442));
        AddMapping(ResourceStrings.GetString(1336674259), ResourceStrings.GetString(1336773179));
        AddMapping(ResourceStrings.GetString(1336674265), ResourceStrings.GetString(1336773593));
        AddMapping(ResourceStrings.GetString(1336673297), ResourceStrings.GetString(1336772957));
        // This call is another use of id 1336840553 as the first argument, paired with second id
        // 1336774653.
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774653));
        AddMapping(ResourceStrings.GetString(1336673545), ResourceStrings.GetString(1336772705));
        AddMapping(ResourceStrings.GetString(1336674299), ResourceStrings.GetString(1336870370));
        AddMapping(ResourceStrings.GetString(1336335564), ResourceStrings.GetString(1336772921));
        AddMapping(ResourceStrings.GetString(1336335944), ResourceStrings.GetString(1336773912));
        AddMapping(ResourceStrings.GetString(1336335602), ResourceStrings.GetString(1336772887));
        AddMapping(ResourceStrings.GetString(1336890311), ResourceStrings.GetString(1336773393));
        AddMapping(ResourceStrings.GetString(1336336300), ResourceStrings.GetString(1336773047));
        AddMapping(ResourceStrings.GetString(1336893062), ResourceStrings.GetString(1336784162));
        AddMapping(ResourceStrings.GetString(1336674179), ResourceStrings.GetString(1336784311));
        AddMapping(ResourceStrings.GetString(1336673695), ResourceStrings.GetString(1336774418));
        // Most calls, like this one, use a first-argument id that appears nowhere else in the
        // list. Moving these calls around only changes the order in which AddMapping receives
        // them, and the shown code does not make that order significant.
        AddMapping(ResourceStrings.GetString(1336336244), ResourceStrings.GetString(1336772817));
        AddMapping(ResourceStrings.GetString(1336847674), ResourceStrings.GetString(1336773530));
        AddMapping(ResourceStrings.GetString(1336335608), ResourceStrings.GetString(1336772691));
        AddMapping(ResourceStrings.GetString(1336889699), ResourceStrings.GetString(1336772676));
        AddMapping(ResourceStrings.GetString(1336674159), ResourceStrings.GetString(1336774637));
        AddMapping(ResourceStrings.GetString(1336890248), ResourceStrings.GetString(1336772977));
        AddMapping(ResourceStrings.GetString(1336336260), ResourceStrings.GetString(1336774600));
        AddMapping(ResourceStrings.GetString(1336891870), ResourceStrings.GetString(1336783932));
        AddMapping(ResourceStrings.GetString(1336890960), ResourceStrings.GetString(1336772929));
        AddMapping(ResourceStrings.GetString(1336674219), ResourceStrings.GetString(1336774287));
        AddMapping(ResourceStrings.GetString(1336674129), ResourceStrings.GetString(1336773506));
        AddMapping(ResourceStrings.GetString(1336335972), ResourceStrings.GetString(1336773899));
        AddMapping(ResourceStrings.GetString(1336335978), ResourceStrings.GetString(1336773948));
        AddMapping(ResourceStrings.GetString(1336335888), ResourceStrings.GetString(1336773930));
        AddMapping(ResourceStrings.GetString(1336335878), ResourceStrings.GetString(1336771290));
        AddMapping(ResourceStrings.GetString(1336893153), ResourceStrings.GetString(1336784139));
        AddMapping(ResourceStrings.GetString(1336335998), ResourceStrings.GetString(1336773059));
        AddMapping(ResourceStrings.GetString(1336336304), ResourceStrings.GetString(1336772909));
        AddMapping(ResourceStrings.GetString(1336889367), ResourceStrings.GetString(1336772782));
        AddMapping(ResourceStrings.GetString(1336674163), ResourceStrings.GetString(1336773325));
        // Id 1336840553 is passed as the first argument again, here with second id 1336774465.
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774465));
        AddMapping(ResourceStrings.GetString(1336674169), ResourceStrings.GetString(1336783979));
        AddMapping(ResourceStrings.GetString(1336673503), ResourceStrings.GetString(1336773472));
        AddMapping(ResourceStrings.GetString(1336674069), ResourceStrings.GetString(1336773514));
        AddMapping(ResourceStrings.GetString(1336889674), ResourceStrings.GetString(1336914403));
        AddMapping(ResourceStrings.GetString(1336674049), ResourceStrings.GetString(1336784234));
        AddMapping(ResourceStrings.GetString(1336336216), ResourceStrings.GetString(1336914316));
        AddMapping(ResourceStrings.GetString(1336889481), ResourceStrings.GetString(1336773420));
        AddMapping(ResourceStrings.GetString(1336891702), ResourceStrings.GetString(1336784231));
        AddMapping(ResourceStrings.GetString(1336889834), ResourceStrings.GetString(1336773431));
        // If an entry is edited by changing only one id, the other id in the same call stays as it
        // is. Each call's two ids are independent literals and are not tied to neighbouring calls.
        AddMapping(ResourceStrings.GetString(1336674083), ResourceStrings.GetString(1336910002));
        AddMapping(ResourceStrings.GetString(1336673675), ResourceStrings.GetString(1336774237));
        AddMapping(ResourceStrings.GetString(1336893190), ResourceStrings.GetString(1336773023));
        AddMapping(ResourceStrings.GetString(1336893011), ResourceStrings.GetString(1336773361));
        AddMapping(ResourceStrings.GetString(1336674213), ResourceStrings.GetString(1336772845));
        AddMapping(ResourceStrings.GetString(1336674239), ResourceStrings.GetString(1336773078));
        AddMapping(ResourceStrings.GetString(1336889784), ResourceStrings.GetString(1336772761));
        AddMapping(ResourceStrings.GetString(1336336266), ResourceStrings.GetString(1336772789));
        AddMapping(ResourceStrings.GetString(1336673511), ResourceStrings.GetString(1336922511));
        AddMapping(ResourceStrings.GetString(1336335598), ResourceStrings.GetString(1336772889));
        AddMapping(ResourceStrings.GetString(1336673433), ResourceStrings.GetString(1336877803));
        AddMapping(ResourceStrings.GetString(1336890001), ResourceStrings.GetString(1336771279));
        AddMapping(ResourceStrings.GetString(1336335884), ResourceStrings.GetString(1336771312));
        AddMapping(ResourceStrings.GetString(1336335922), ResourceStrings.GetString(1336771310));
        AddMapping(ResourceStrings.GetString(1336335928), ResourceStrings.GetString(1336771230));
        AddMapping(ResourceStrings.GetString(1336893229), ResourceStrings.GetString(1336773554));
        AddMapping(ResourceStrings.GetString(1336673423), ResourceStrings.GetString(1336914436));
        AddMapping(ResourceStrings.GetString(1336673461), ResourceStrings.GetString(1336870394));
        AddMapping(ResourceStrings.GetString(1336893112), ResourceStrings.GetString(1336773318));
        AddMapping(ResourceStrings.GetString(1336673897), ResourceStrings.GetString(1336774264));
        // Three of the next six calls use id 1336840553 as the first argument: this one and two a
        // few calls below. Each has a different second id.
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774334));
        AddMapping(ResourceStrings.GetString(1336673441), ResourceStrings.GetString(1336914235));
        AddMapping(ResourceStrings.GetString(1336673467), ResourceStrings.GetString(1336773032));
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774493));
        AddMapping(ResourceStrings.GetString(1336335508), ResourceStrings.GetString(1336774249));
        // This is the last of that cluster of three uses of id 1336840553.
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774519));
        AddMapping(ResourceStrings.GetString(1336892615), ResourceStrings.GetString(1336914216));
        AddMapping(ResourceStrings.GetString(1336673373), ResourceStrings.GetString(1336784191));
        AddMapping(ResourceStrings.GetString(1336890047), ResourceStrings.GetString(1336771203));
        AddMapping(ResourceStrings.GetString(1336673347), ResourceStrings.GetString(1336783887));
        AddMapping(ResourceStrings.GetString(1336673353), ResourceStrings.GetString(1336924613));
        AddMapping(ResourceStrings.GetString(1336335918), ResourceStrings.GetString(1336771252));
        AddMapping(ResourceStrings.GetString(1336889956), ResourceStrings.GetString(1336771257));
        AddMapping(ResourceStrings.GetString(1336889943), ResourceStrings.GetString(1336771159));
        AddMapping(ResourceStrings.GetString(1336674273), ResourceStrings.GetString(1336774228));
        AddMapping(ResourceStrings.GetString(1336890991), ResourceStrings.GetString(1336772916));
        AddMapping(ResourceStrings.GetString(1336336346), ResourceStrings.GetString(1336771143));
        AddMapping(ResourceStrings.GetString(1336673407), ResourceStrings.GetString(1336784199));
        // This call and the next two pass id 1336840553 as the first argument in a row, with three
        // different second ids. If AddMapping lets a later pair override an earlier one for the
        // same first argument, only the last of this run would remain for that key.
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774196));
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774619));
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774218));
        AddMapping(ResourceStrings.GetString(1336673483), ResourceStrings.GetString(1336774343));
        AddMapping(ResourceStrings.GetString(1336674119), ResourceStrings.GetString(1336774288));
        AddMapping(ResourceStrings.GetString(1336673755), ResourceStrings.GetString(1336774307));
        AddMapping(ResourceStrings.GetString(1336889935), ResourceStrings.GetString(1336771144));
        AddMapping(ResourceStrings.GetString(1336673287), ResourceStrings.GetString(1336925804));
        AddMapping(ResourceStrings.GetString(1336890367), ResourceStrings.GetString(1336896301));
        AddMapping(ResourceStrings.GetString(1336891885), ResourceStrings.GetString(1336784368));
        AddMapping(ResourceStrings.GetString(1336891483), ResourceStrings.GetString(1336784352));
        AddMapping(ResourceStrings.GetString(1336673293), ResourceStrings.GetString(1336783905));
        AddMapping(ResourceStrings.GetString(1336891730), ResourceStrings.GetString(1336784315));
        AddMapping(ResourceStrings.GetString(1336672527), ResourceStrings.GetString(1336772724));
        AddMapping(ResourceStrings.GetString(1336889625), ResourceStrings.GetString(1336773106));
        AddMapping(ResourceStrings.GetString(1336673337), ResourceStrings.GetString(1336784256));
        AddMapping(ResourceStrings.GetString(1336674125), ResourceStrings.GetString(1336800112));
        AddMapping(ResourceStrings.GetString(1336673327), ResourceStrings.GetString(1336773562));
        AddMapping(ResourceStrings.GetString(1336673749), ResourceStrings.GetString(1336773347));
        AddMapping(ResourceStrings.GetString(1336889491), ResourceStrings.GetString(1336773088));
        AddMapping(ResourceStrings.GetString(1336673729), ResourceStrings.GetString(1336783900));
        AddMapping(ResourceStrings.GetString(1336673381), ResourceStrings.GetString(1336772623));
        AddMapping(ResourceStrings.GetString(1336335514), ResourceStrings.GetString(1336772862));
        AddMapping(ResourceStrings.GetString(1336335488), ResourceStrings.GetString(1336772666));
        AddMapping(ResourceStrings.GetString(1336889383), ResourceStrings.GetString(1336773602));
        AddMapping(ResourceStrings.GetString(1336335542), ResourceStrings.GetString(1336784323));
        AddMapping(ResourceStrings.GetString(1336336250), ResourceStrings.GetString(1336772626));
        AddMapping(ResourceStrings.GetString(1336673769), ResourceStrings.GetString(1336772800));
        AddMapping(ResourceStrings.GetString(1336892644), ResourceStrings.GetString(1336924631));
        AddMapping(ResourceStrings.GetString(1336890262), ResourceStrings.GetString(1336774572));
        AddMapping(ResourceStrings.GetString(1336674089), ResourceStrings.GetString(1336772960));
        AddMapping(ResourceStrings.GetString(1336673669), ResourceStrings.GetString(1336773538));
        // Id 1336840553 recurs as the first argument, here paired with second id 1336771197.
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336771197));
        AddMapping(ResourceStrings.GetString(1336674109), ResourceStrings.GetString(1336925711));
        AddMapping(ResourceStrings.GetString(1336673713), ResourceStrings.GetString(1336773334));
        AddMapping(ResourceStrings.GetString(1336673703), ResourceStrings.GetString(1336784135));
        AddMapping(ResourceStrings.GetString(1336673709), ResourceStrings.GetString(1336784145));
        AddMapping(ResourceStrings.GetString(1336673619), ResourceStrings.GetString(1336784300));
        AddMapping(ResourceStrings.GetString(1336673625), ResourceStrings.GetString(1336773380));
        AddMapping(ResourceStrings.GetString(1336673615), ResourceStrings.GetString(1336923241));
        // This starts a stretch where id 1336840553 is the first argument in five of the eight
        // calls, at this call and two, three and seven calls below.
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774558));
        AddMapping(ResourceStrings.GetString(1336673653), ResourceStrings.GetString(1336784243));
        // This call and the next both pass id 1336840553 as the first argument, with second ids
        // 1336774530 and 1336774502.
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774530));
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774502));
        AddMapping(ResourceStrings.GetString(1336336294), ResourceStrings.GetString(1336773028));
        AddMapping(ResourceStrings.GetString(1336673789), ResourceStrings.GetString(1336774174));
        AddMapping(ResourceStrings.GetString(1336673659), ResourceStrings.GetString(1336784205));
        // This call is another use of id 1336840553 as the first argument within that stretch.
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336774590));
        AddMapping(ResourceStrings.GetString(1336673633), ResourceStrings.GetString(1336877609));
        AddMapping(ResourceStrings.GetString(1336889898), ResourceStrings.GetString(1336771182));
        AddMapping(ResourceStrings.GetString(1336336320), ResourceStrings.GetString(1336771091));
        AddMapping(ResourceStrings.GetString(1336336374), ResourceStrings.GetString(1336771073));
        AddMapping(ResourceStrings.GetString(1336336380), ResourceStrings.GetString(1336771121));
        AddMapping(ResourceStrings.GetString(1336673559), ResourceStrings.GetString(1336880492));
        AddMapping(ResourceStrings.GetString(1336892556), ResourceStrings.GetString(1336924655));
        AddMapping(ResourceStrings.GetString(1336673565), ResourceStrings.GetString(1336923024));
        AddMapping(ResourceStrings.GetString(1336892581), ResourceStrings.GetString(1336922484));
        AddMapping(ResourceStrings.GetString(1336673539), ResourceStrings.GetString(1336922465));
        // This is the second-to-last use of id 1336840553 as the first argument.
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336771106));
        AddMapping(ResourceStrings.GetString(1336336354), ResourceStrings.GetString(1336771543));
        AddMapping(ResourceStrings.GetString(1336673331), ResourceStrings.GetString(1336773414));
        AddMapping(ResourceStrings.GetString(1336673599), ResourceStrings.GetString(1336773546));
        // This is the 22nd and last use of id 1336840553 as the first argument. Any rule that
        // picks one pair per first argument by position would pick this call or the first one,
        // depending on AddMapping.
        AddMapping(ResourceStrings.GetString(1336840553), ResourceStrings.GetString(1336771527));
        AddMapping(ResourceStrings.GetString(1336891679), ResourceStrings.GetString(1336784208));
        // This call and the next share second id 1336880413 but have different first ids. Looking
        // up either first string gives the same second string, so a reverse lookup from that
        // second string would have two candidates. GetString is still called separately for the
        // shared id in each call.
        AddMapping(ResourceStrings.GetString(1336673521), ResourceStrings.GetString(1336880413));
        AddMapping(ResourceStrings.GetString(1336673427), ResourceStrings.GetString(1336880413));
        // Like the pair above, this call and the last one share second id 1336923076 under two
        // different first ids. This is the second many-to-one case at the end of the list.
        AddMapping(ResourceStrings.GetString(1336889412), ResourceStrings.GetString(1336923076));
        // This is the final call. Construction ends once it returns, so anything appended after it
        // runs last, which can matter if AddMapping gives later pairs priority for a repeated
        // first argument.
        AddMapping(ResourceStrings.GetString(1336891395), ResourceStrings.GetString(1336923076));
    }
}
