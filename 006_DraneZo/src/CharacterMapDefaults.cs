/// <summary>
/// Fills a lookup with fixed entries as soon as an instance is built. A long run of eyaj calls each
/// passes one string from ResourceStrings.gjzz as the first argument and another as the second. A
/// loop then walks codes 32 through 255 and gives each code that eyad does not yet contain one
/// shared fallback string. The constructor is the only code in the class, so the whole table exists
/// before any caller can use the object, and nothing here changes it afterwards. Order matters: the
/// explicit pairs go in first so the loop only fills gaps, and some first arguments repeat, so
/// eyaj's handling of an existing entry decides which second argument remains.
/// </summary>
internal sealed class CharacterMapDefaults : MappingBase2
{
    /// <summary>
    /// Each construction repeats all 231 explicit gjzz lookups and eyaj calls plus up to 224 fill
    /// calls, so creating instances repeatedly repeats all of that work.
    /// </summary>
    public CharacterMapDefaults()
    {
        // Each call resolves two integers through ResourceStrings.gjzz and passes the results in
        // order; the first result takes the slot that the fill loop below gives an int code, and
        // the second takes the slot it gives the fallback string.
        this.eyaj(ResourceStrings.gjzz(1336672537), ResourceStrings.gjzz(1336931286));
        this.eyaj(ResourceStrings.gjzz(1336674255), ResourceStrings.gjzz(1336774366));
        this.eyaj(ResourceStrings.gjzz(1336673503), ResourceStrings.gjzz(1336774402));
        this.eyaj(ResourceStrings.gjzz(1336673897), ResourceStrings.gjzz(1336774455));
        this.eyaj(ResourceStrings.gjzz(1336889481), ResourceStrings.gjzz(1336774437));
        this.eyaj(ResourceStrings.gjzz(1336889491), ResourceStrings.gjzz(1336773845));
        this.eyaj(ResourceStrings.gjzz(1336673367), ResourceStrings.gjzz(1336773830));
        this.eyaj(ResourceStrings.gjzz(1336674205), ResourceStrings.gjzz(1336773834));
        this.eyaj(ResourceStrings.gjzz(1336672565), ResourceStrings.gjzz(1336930961));
        this.eyaj(ResourceStrings.gjzz(1336672571), ResourceStrings.gjzz(1336773275));
        this.eyaj(ResourceStrings.gjzz(1336674213), ResourceStrings.gjzz(1336773887));
        this.eyaj(ResourceStrings.gjzz(1336847175), ResourceStrings.gjzz(1336924962));
        this.eyaj(ResourceStrings.gjzz(1336672545), ResourceStrings.gjzz(1336773251));
        this.eyaj(ResourceStrings.gjzz(1336335998), ResourceStrings.gjzz(1336773870));
        this.eyaj(ResourceStrings.gjzz(1336889412), ResourceStrings.gjzz(1336773779));
        this.eyaj(ResourceStrings.gjzz(1336674199), ResourceStrings.gjzz(1336773761));
        this.eyaj(ResourceStrings.gjzz(1336674239), ResourceStrings.gjzz(1336773809));
        this.eyaj(ResourceStrings.gjzz(1336889367), ResourceStrings.gjzz(1336774158));
        this.eyaj(ResourceStrings.gjzz(1336336156), ResourceStrings.gjzz(1336788588));
        this.eyaj(ResourceStrings.gjzz(1336674007), ResourceStrings.gjzz(1336773259));
        this.eyaj(ResourceStrings.gjzz(1336674013), ResourceStrings.gjzz(1336773299));
        this.eyaj(ResourceStrings.gjzz(1336673987), ResourceStrings.gjzz(1336773307));
        this.eyaj(ResourceStrings.gjzz(1336673993), ResourceStrings.gjzz(1336931008));
        this.eyaj(ResourceStrings.gjzz(1336673517), ResourceStrings.gjzz(1336773794));
        this.eyaj(ResourceStrings.gjzz(1336889457), ResourceStrings.gjzz(1336773719));
        this.eyaj(ResourceStrings.gjzz(1336674273), ResourceStrings.gjzz(1336773701));
        this.eyaj(ResourceStrings.gjzz(1336336130), ResourceStrings.gjzz(1336773749));
        this.eyaj(ResourceStrings.gjzz(1336891834), ResourceStrings.gjzz(1336773283));
        this.eyaj(ResourceStrings.gjzz(1336674047), ResourceStrings.gjzz(1336773291));
        this.eyaj(ResourceStrings.gjzz(1336674021), ResourceStrings.gjzz(1336773203));
        // This first argument recurs in twelve later calls, each with a different second argument,
        // so the value that remains after construction depends on eyaj; if eyaj rejects an
        // existing entry, construction fails at the second of these calls.
        this.eyaj(ResourceStrings.gjzz(1336840553), ResourceStrings.gjzz(1336774389));
        this.eyaj(ResourceStrings.gjzz(1336673937), ResourceStrings.gjzz(1336773211));
        this.eyaj(ResourceStrings.gjzz(1336893419), ResourceStrings.gjzz(1336773187));
        this.eyaj(ResourceStrings.gjzz(1336336304), ResourceStrings.gjzz(1336773734));
        this.eyaj(ResourceStrings.gjzz(1336673927), ResourceStrings.gjzz(1336773195));
        this.eyaj(ResourceStrings.gjzz(1336892715), ResourceStrings.gjzz(1336774379));
        this.eyaj(ResourceStrings.gjzz(1336335488), ResourceStrings.gjzz(1336773739));
        this.eyaj(ResourceStrings.gjzz(1336889383), ResourceStrings.gjzz(1336773660));
        this.eyaj(ResourceStrings.gjzz(1336336260), ResourceStrings.gjzz(1336773642));
        this.eyaj(ResourceStrings.gjzz(1336335514), ResourceStrings.gjzz(1336773690));
        this.eyaj(ResourceStrings.gjzz(1336336354), ResourceStrings.gjzz(1336774374));
        this.eyaj(ResourceStrings.gjzz(1336335542), ResourceStrings.gjzz(1336773679));
        this.eyaj(ResourceStrings.gjzz(1336893312), ResourceStrings.gjzz(1336931049));
        this.eyaj(ResourceStrings.gjzz(1336673971), ResourceStrings.gjzz(1336773235));
        this.eyaj(ResourceStrings.gjzz(1336673977), ResourceStrings.gjzz(1336869051));
        this.eyaj(ResourceStrings.gjzz(1336673967), ResourceStrings.gjzz(1336773243));
        this.eyaj(ResourceStrings.gjzz(1336892684), ResourceStrings.gjzz(1336774096));
        this.eyaj(ResourceStrings.gjzz(1336893371), ResourceStrings.gjzz(1336773219));
        this.eyaj(ResourceStrings.gjzz(1336889674), ResourceStrings.gjzz(1336774615));
        this.eyaj(ResourceStrings.gjzz(1336673877), ResourceStrings.gjzz(1336773227));
        this.eyaj(ResourceStrings.gjzz(1336889834), ResourceStrings.gjzz(1336774085));
        this.eyaj(ResourceStrings.gjzz(1336336244), ResourceStrings.gjzz(1336774134));
        this.eyaj(ResourceStrings.gjzz(1336889784), ResourceStrings.gjzz(1336774116));
        this.eyaj(ResourceStrings.gjzz(1336335558), ResourceStrings.gjzz(1336774036));
        this.eyaj(ResourceStrings.gjzz(1336673883), ResourceStrings.gjzz(1336773139));
        this.eyaj(ResourceStrings.gjzz(1336673857), ResourceStrings.gjzz(1336773147));
        this.eyaj(ResourceStrings.gjzz(1336673911), ResourceStrings.gjzz(1336773123));
        this.eyaj(ResourceStrings.gjzz(1336673917), ResourceStrings.gjzz(1336773131));
        this.eyaj(ResourceStrings.gjzz(1336336266), ResourceStrings.gjzz(1336774041));
        this.eyaj(ResourceStrings.gjzz(1336336374), ResourceStrings.gjzz(1336774026));
        this.eyaj(ResourceStrings.gjzz(1336893278), ResourceStrings.gjzz(1336773171));
        this.eyaj(ResourceStrings.gjzz(1336335972), ResourceStrings.gjzz(1336774074));
        this.eyaj(ResourceStrings.gjzz(1336673891), ResourceStrings.gjzz(1336773522));
        this.eyaj(ResourceStrings.gjzz(1336672527), ResourceStrings.gjzz(1336774063));
        this.eyaj(ResourceStrings.gjzz(1336336250), ResourceStrings.gjzz(1336773968));
        this.eyaj(ResourceStrings.gjzz(1336673331), ResourceStrings.gjzz(1336772995));
        this.eyaj(ResourceStrings.gjzz(1336889625), ResourceStrings.gjzz(1336773966));
        this.eyaj(ResourceStrings.gjzz(1336336206), ResourceStrings.gjzz(1336815235));
        this.eyaj(ResourceStrings.gjzz(1336889699), ResourceStrings.gjzz(1336774014));
        this.eyaj(ResourceStrings.gjzz(1336673797), ResourceStrings.gjzz(1336784339));
        this.eyaj(ResourceStrings.gjzz(1336336210), ResourceStrings.gjzz(1336773987));
        this.eyaj(ResourceStrings.gjzz(1336893297), ResourceStrings.gjzz(1336773620));
        this.eyaj(ResourceStrings.gjzz(1336673803), ResourceStrings.gjzz(1336773491));
        this.eyaj(ResourceStrings.gjzz(1336891778), ResourceStrings.gjzz(1336784273));
        this.eyaj(ResourceStrings.gjzz(1336892985), ResourceStrings.gjzz(1336773266));
        this.eyaj(ResourceStrings.gjzz(1336673381), ResourceStrings.gjzz(1336773911));
        this.eyaj(ResourceStrings.gjzz(1336673841), ResourceStrings.gjzz(1336914227));
        this.eyaj(ResourceStrings.gjzz(1336673831), ResourceStrings.gjzz(1336773161));
        this.eyaj(ResourceStrings.gjzz(1336892509), ResourceStrings.gjzz(1336879940));
        this.eyaj(ResourceStrings.gjzz(1336673837), ResourceStrings.gjzz(1336773458));
        this.eyaj(ResourceStrings.gjzz(1336847010), ResourceStrings.gjzz(1336773442));
        this.eyaj(ResourceStrings.gjzz(1336674259), ResourceStrings.gjzz(1336773179));
        this.eyaj(ResourceStrings.gjzz(1336674265), ResourceStrings.gjzz(1336773593));
        // Second use of the repeated first argument; if eyaj overwrites, this value replaces the
        // earlier one and later repeats replace it in turn, so reordering these calls changes
        // which value survives.
        this.eyaj(ResourceStrings.gjzz(1336840553), ResourceStrings.gjzz(1336772957));
        this.eyaj(ResourceStrings.gjzz(1336890367), ResourceStrings.gjzz(1336774653));
        // The second argument here is the same one the fill loop assigns to every missing code in
        // 32 to 255, so this entry gets the fallback string explicitly.
        this.eyaj(ResourceStrings.gjzz(1336335922), ResourceStrings.gjzz(1336772705));
        this.eyaj(ResourceStrings.gjzz(1336674299), ResourceStrings.gjzz(1336870370));
        this.eyaj(ResourceStrings.gjzz(1336840553), ResourceStrings.gjzz(1336772921));
        this.eyaj(ResourceStrings.gjzz(1336336150), ResourceStrings.gjzz(1336773912));
        this.eyaj(ResourceStrings.gjzz(1336899678), ResourceStrings.gjzz(1336772887));
        this.eyaj(ResourceStrings.gjzz(1336890311), ResourceStrings.gjzz(1336773393));
        this.eyaj(ResourceStrings.gjzz(1336335958), ResourceStrings.gjzz(1336773047));
        this.eyaj(ResourceStrings.gjzz(1336893062), ResourceStrings.gjzz(1336784162));
        this.eyaj(ResourceStrings.gjzz(1336674179), ResourceStrings.gjzz(1336784311));
        this.eyaj(ResourceStrings.gjzz(1336673695), ResourceStrings.gjzz(1336774418));
        this.eyaj(ResourceStrings.gjzz(1336674109), ResourceStrings.gjzz(1336772817));
        this.eyaj(ResourceStrings.gjzz(1336847674), ResourceStrings.gjzz(1336773530));
        this.eyaj(ResourceStrings.gjzz(1336335568), ResourceStrings.gjzz(1336772691));
        this.eyaj(ResourceStrings.gjzz(1336336058), ResourceStrings.gjzz(1336772676));
        this.eyaj(ResourceStrings.gjzz(1336890237), ResourceStrings.gjzz(1336774637));
        this.eyaj(ResourceStrings.gjzz(1336890262), ResourceStrings.gjzz(1336772977));
        this.eyaj(ResourceStrings.gjzz(1336336294), ResourceStrings.gjzz(1336774600));
        this.eyaj(ResourceStrings.gjzz(1336891870), ResourceStrings.gjzz(1336783932));
        // Two consecutive calls with the same first argument; if eyaj overwrites, the call below
        // supersedes this one at once.
        this.eyaj(ResourceStrings.gjzz(1336840553), ResourceStrings.gjzz(1336772929));
        this.eyaj(ResourceStrings.gjzz(1336840553), ResourceStrings.gjzz(1336774287));
        this.eyaj(ResourceStrings.gjzz(1336674129), ResourceStrings.gjzz(1336773506));
        this.eyaj(ResourceStrings.gjzz(1336673933), ResourceStrings.gjzz(1336773899));
        this.eyaj(ResourceStrings.gjzz(1336889641), ResourceStrings.gjzz(1336773948));
        this.eyaj(ResourceStrings.gjzz(1336673387), ResourceStrings.gjzz(1336773930));
        this.eyaj(ResourceStrings.gjzz(1336674027), ResourceStrings.gjzz(1336771290));
        this.eyaj(ResourceStrings.gjzz(1336893153), ResourceStrings.gjzz(1336784139));
        this.eyaj(ResourceStrings.gjzz(1336336170), ResourceStrings.gjzz(1336773059));
        this.eyaj(ResourceStrings.gjzz(1336335918), ResourceStrings.gjzz(1336772909));
        this.eyaj(ResourceStrings.gjzz(1336890047), ResourceStrings.gjzz(1336772782));
        this.eyaj(ResourceStrings.gjzz(1336674163), ResourceStrings.gjzz(1336773325));
        this.eyaj(ResourceStrings.gjzz(1336891129), ResourceStrings.gjzz(1336774465));
        this.eyaj(ResourceStrings.gjzz(1336674169), ResourceStrings.gjzz(1336783979));
        this.eyaj(ResourceStrings.gjzz(1336674159), ResourceStrings.gjzz(1336773472));
        this.eyaj(ResourceStrings.gjzz(1336674069), ResourceStrings.gjzz(1336773514));
        this.eyaj(ResourceStrings.gjzz(1336840553), ResourceStrings.gjzz(1336914403));
        this.eyaj(ResourceStrings.gjzz(1336674049), ResourceStrings.gjzz(1336784234));
        this.eyaj(ResourceStrings.gjzz(1336840553), ResourceStrings.gjzz(1336914316));
        this.eyaj(ResourceStrings.gjzz(1336892742), ResourceStrings.gjzz(1336773420));
        this.eyaj(ResourceStrings.gjzz(1336891702), ResourceStrings.gjzz(1336784231));
        this.eyaj(ResourceStrings.gjzz(1336840553), ResourceStrings.gjzz(1336773431));
        this.eyaj(ResourceStrings.gjzz(1336674083), ResourceStrings.gjzz(1336910002));
        this.eyaj(ResourceStrings.gjzz(1336336216), ResourceStrings.gjzz(1336774237));
        this.eyaj(ResourceStrings.gjzz(1336893190), ResourceStrings.gjzz(1336773023));
        this.eyaj(ResourceStrings.gjzz(1336893011), ResourceStrings.gjzz(1336773361));
        this.eyaj(ResourceStrings.gjzz(1336673477), ResourceStrings.gjzz(1336772845));
        this.eyaj(ResourceStrings.gjzz(1336673483), ResourceStrings.gjzz(1336773078));
        this.eyaj(ResourceStrings.gjzz(1336335964), ResourceStrings.gjzz(1336772761));
        this.eyaj(ResourceStrings.gjzz(1336889935), ResourceStrings.gjzz(1336772789));
        this.eyaj(ResourceStrings.gjzz(1336673511), ResourceStrings.gjzz(1336922511));
        this.eyaj(ResourceStrings.gjzz(1336840553), ResourceStrings.gjzz(1336772889));
        // Shares its second argument with the last explicit call, so two different first arguments
        // map to one string.
        this.eyaj(ResourceStrings.gjzz(1336673427), ResourceStrings.gjzz(1336880413));
        this.eyaj(ResourceStrings.gjzz(1336673433), ResourceStrings.gjzz(1336877803));
        this.eyaj(ResourceStrings.gjzz(1336336190), ResourceStrings.gjzz(1336771279));
        this.eyaj(ResourceStrings.gjzz(1336891075), ResourceStrings.gjzz(1336771312));
        this.eyaj(ResourceStrings.gjzz(1336336164), ResourceStrings.gjzz(1336771310));
        this.eyaj(ResourceStrings.gjzz(1336336136), ResourceStrings.gjzz(1336771230));
        this.eyaj(ResourceStrings.gjzz(1336893229), ResourceStrings.gjzz(1336773554));
        this.eyaj(ResourceStrings.gjzz(1336673423), ResourceStrings.gjzz(1336914436));
        this.eyaj(ResourceStrings.gjzz(1336673461), ResourceStrings.gjzz(1336870394));
        this.eyaj(ResourceStrings.gjzz(1336893112), ResourceStrings.gjzz(1336773318));
        this.eyaj(ResourceStrings.gjzz(1336890248), ResourceStrings.gjzz(1336774264));
        this.eyaj(ResourceStrings.gjzz(1336840553), ResourceStrings.gjzz(1336774334));
        this.eyaj(ResourceStrings.gjzz(1336673441), ResourceStrings.gjzz(1336914235));
        this.eyaj(ResourceStrings.gjzz(1336674103), ResourceStrings.gjzz(1336773032));
        this.eyaj(ResourceStrings.gjzz(1336840553), ResourceStrings.gjzz(1336774493));
        this.eyaj(ResourceStrings.gjzz(1336335508), ResourceStrings.gjzz(1336774249));
        this.eyaj(ResourceStrings.gjzz(1336336224), ResourceStrings.gjzz(1336774519));
        this.eyaj(ResourceStrings.gjzz(1336892615), ResourceStrings.gjzz(1336914216));
        this.eyaj(ResourceStrings.gjzz(1336673373), ResourceStrings.gjzz(1336784191));
        this.eyaj(ResourceStrings.gjzz(1336673823), ResourceStrings.gjzz(1336771203));
        this.eyaj(ResourceStrings.gjzz(1336673347), ResourceStrings.gjzz(1336783887));
        this.eyaj(ResourceStrings.gjzz(1336673353), ResourceStrings.gjzz(1336924613));
        this.eyaj(ResourceStrings.gjzz(1336335938), ResourceStrings.gjzz(1336771252));
        this.eyaj(ResourceStrings.gjzz(1336891023), ResourceStrings.gjzz(1336771257));
        this.eyaj(ResourceStrings.gjzz(1336336300), ResourceStrings.gjzz(1336771159));
        this.eyaj(ResourceStrings.gjzz(1336889898), ResourceStrings.gjzz(1336774228));
        this.eyaj(ResourceStrings.gjzz(1336840553), ResourceStrings.gjzz(1336772916));
        this.eyaj(ResourceStrings.gjzz(1336336340), ResourceStrings.gjzz(1336771143));
        this.eyaj(ResourceStrings.gjzz(1336673407), ResourceStrings.gjzz(1336784199));
        this.eyaj(ResourceStrings.gjzz(1336846678), ResourceStrings.gjzz(1336774196));
        this.eyaj(ResourceStrings.gjzz(1336674119), ResourceStrings.gjzz(1336774619));
        this.eyaj(ResourceStrings.gjzz(1336673783), ResourceStrings.gjzz(1336774218));
        this.eyaj(ResourceStrings.gjzz(1336673789), ResourceStrings.gjzz(1336774343));
        this.eyaj(ResourceStrings.gjzz(1336673763), ResourceStrings.gjzz(1336774288));
        this.eyaj(ResourceStrings.gjzz(1336673467), ResourceStrings.gjzz(1336774307));
        this.eyaj(ResourceStrings.gjzz(1336674219), ResourceStrings.gjzz(1336771144));
        this.eyaj(ResourceStrings.gjzz(1336673287), ResourceStrings.gjzz(1336925804));
        this.eyaj(ResourceStrings.gjzz(1336890135), ResourceStrings.gjzz(1336896301));
        this.eyaj(ResourceStrings.gjzz(1336891885), ResourceStrings.gjzz(1336784368));
        this.eyaj(ResourceStrings.gjzz(1336891483), ResourceStrings.gjzz(1336784352));
        this.eyaj(ResourceStrings.gjzz(1336673293), ResourceStrings.gjzz(1336783905));
        this.eyaj(ResourceStrings.gjzz(1336891730), ResourceStrings.gjzz(1336784315));
        this.eyaj(ResourceStrings.gjzz(1336674293), ResourceStrings.gjzz(1336772724));
        this.eyaj(ResourceStrings.gjzz(1336336032), ResourceStrings.gjzz(1336773106));
        this.eyaj(ResourceStrings.gjzz(1336673337), ResourceStrings.gjzz(1336784256));
        this.eyaj(ResourceStrings.gjzz(1336674125), ResourceStrings.gjzz(1336800112));
        this.eyaj(ResourceStrings.gjzz(1336673327), ResourceStrings.gjzz(1336773562));
        this.eyaj(ResourceStrings.gjzz(1336673749), ResourceStrings.gjzz(1336773347));
        this.eyaj(ResourceStrings.gjzz(1336673755), ResourceStrings.gjzz(1336773088));
        this.eyaj(ResourceStrings.gjzz(1336673729), ResourceStrings.gjzz(1336783900));
        this.eyaj(ResourceStrings.gjzz(1336891751), ResourceStrings.gjzz(1336772623));
        this.eyaj(ResourceStrings.gjzz(1336335928), ResourceStrings.gjzz(1336772862));
        this.eyaj(ResourceStrings.gjzz(1336335884), ResourceStrings.gjzz(1336772666));
        this.eyaj(ResourceStrings.gjzz(1336335888), ResourceStrings.gjzz(1336773602));
        this.eyaj(ResourceStrings.gjzz(1336890001), ResourceStrings.gjzz(1336784323));
        this.eyaj(ResourceStrings.gjzz(1336336286), ResourceStrings.gjzz(1336772626));
        this.eyaj(ResourceStrings.gjzz(1336673769), ResourceStrings.gjzz(1336772800));
        this.eyaj(ResourceStrings.gjzz(1336892644), ResourceStrings.gjzz(1336924631));
        this.eyaj(ResourceStrings.gjzz(1336674075), ResourceStrings.gjzz(1336774572));
        // Last of the thirteen calls with the repeated first argument; if eyaj overwrites, this
        // second argument is the one left in place.
        this.eyaj(ResourceStrings.gjzz(1336840553), ResourceStrings.gjzz(1336772960));
        this.eyaj(ResourceStrings.gjzz(1336673669), ResourceStrings.gjzz(1336773538));
        this.eyaj(ResourceStrings.gjzz(1336889943), ResourceStrings.gjzz(1336771197));
        this.eyaj(ResourceStrings.gjzz(1336673675), ResourceStrings.gjzz(1336925711));
        this.eyaj(ResourceStrings.gjzz(1336673713), ResourceStrings.gjzz(1336773334));
        this.eyaj(ResourceStrings.gjzz(1336673703), ResourceStrings.gjzz(1336784135));
        this.eyaj(ResourceStrings.gjzz(1336673709), ResourceStrings.gjzz(1336784145));
        this.eyaj(ResourceStrings.gjzz(1336673619), ResourceStrings.gjzz(1336784300));
        this.eyaj(ResourceStrings.gjzz(1336673625), ResourceStrings.gjzz(1336773380));
        this.eyaj(ResourceStrings.gjzz(1336673615), ResourceStrings.gjzz(1336923241));
        this.eyaj(ResourceStrings.gjzz(1336890991), ResourceStrings.gjzz(1336774558));
        this.eyaj(ResourceStrings.gjzz(1336673653), ResourceStrings.gjzz(1336784243));
        this.eyaj(ResourceStrings.gjzz(1336890152), ResourceStrings.gjzz(1336774530));
        this.eyaj(ResourceStrings.gjzz(1336674185), ResourceStrings.gjzz(1336774502));
        this.eyaj(ResourceStrings.gjzz(1336336346), ResourceStrings.gjzz(1336773028));
        this.eyaj(ResourceStrings.gjzz(1336889956), ResourceStrings.gjzz(1336774174));
        this.eyaj(ResourceStrings.gjzz(1336673659), ResourceStrings.gjzz(1336784205));
        this.eyaj(ResourceStrings.gjzz(1336892695), ResourceStrings.gjzz(1336774590));
        this.eyaj(ResourceStrings.gjzz(1336673633), ResourceStrings.gjzz(1336877609));
        this.eyaj(ResourceStrings.gjzz(1336890960), ResourceStrings.gjzz(1336771182));
        this.eyaj(ResourceStrings.gjzz(1336674089), ResourceStrings.gjzz(1336771091));
        this.eyaj(ResourceStrings.gjzz(1336335602), ResourceStrings.gjzz(1336771073));
        this.eyaj(ResourceStrings.gjzz(1336673297), ResourceStrings.gjzz(1336771121));
        this.eyaj(ResourceStrings.gjzz(1336673559), ResourceStrings.gjzz(1336880492));
        this.eyaj(ResourceStrings.gjzz(1336892556), ResourceStrings.gjzz(1336924655));
        this.eyaj(ResourceStrings.gjzz(1336673565), ResourceStrings.gjzz(1336923024));
        this.eyaj(ResourceStrings.gjzz(1336892581), ResourceStrings.gjzz(1336922484));
        this.eyaj(ResourceStrings.gjzz(1336673539), ResourceStrings.gjzz(1336922465));
        this.eyaj(ResourceStrings.gjzz(1336335598), ResourceStrings.gjzz(1336771106));
        this.eyaj(ResourceStrings.gjzz(1336335564), ResourceStrings.gjzz(1336771543));
        this.eyaj(ResourceStrings.gjzz(1336673545), ResourceStrings.gjzz(1336773414));
        this.eyaj(ResourceStrings.gjzz(1336673599), ResourceStrings.gjzz(1336773546));
        this.eyaj(ResourceStrings.gjzz(1336336320), ResourceStrings.gjzz(1336771527));
        this.eyaj(ResourceStrings.gjzz(1336891679), ResourceStrings.gjzz(1336784208));
        // This call and the next pass the same second argument with different first arguments, so
        // both map to one string.
        this.eyaj(ResourceStrings.gjzz(1336335608), ResourceStrings.gjzz(1336923076));
        this.eyaj(ResourceStrings.gjzz(1336891395), ResourceStrings.gjzz(1336923076));
        // Last explicit pair; it has to stay ahead of the loop so that any code it places in eyad
        // is seen as present there and is not given the fallback.
        this.eyaj(ResourceStrings.gjzz(1336673521), ResourceStrings.gjzz(1336880413));
        // Walks 224 codes, 32 up to and including 255; codes below 32 and from 256 up get no
        // fallback here, so they hold an entry only if something else put them in eyad.
        for (int i = 32; i < 256; i++)
        {
            // Only codes that eyad lacks are filled, which keeps earlier entries intact; for
            // example, if 65 is already a key, i = 65 is skipped, while a missing 200 gets the
            // fallback. Whether the calls above count as present depends on how eyaj records them
            // in eyad.
            if (!eyad.ContainsKey(i))
            {
                // Every gap receives the same string, resolved from gjzz again on each pass, and
                // the int code itself is the first argument here instead of a gjzz result.
                this.eyaj(i, ResourceStrings.gjzz(1336772705));
            }
        }
    }
}
