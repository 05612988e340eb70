/// <summary>
/// A fixed registry whose entries are all added in its own constructor. Being sealed, no subclass
/// can add to or change this list. Being internal, only code in the same assembly can create it.
/// </summary>
internal sealed class ConfigurationRegistry : RegistryBase {
    /// <summary>
    /// The base constructor receives option and, by C# rules, finishes before the first Register
    /// call below. Whatever RegistryBase sets up from option is therefore already in place when the
    /// entries arrive. Each new instance repeats the whole list: 165 Register calls and 330
    /// StringTable.GetString lookups, so creating one is not free. If GetString or Register throws
    /// at any entry, the exception leaves the constructor and the new expression yields no object,
    /// so callers never see a registry holding only part of the list.
    /// </summary>
    public ConfigurationRegistry(bool option) : base(option) {
        // Each line registers one pair. Both strings come from StringTable.GetString with an
        // integer id, and the ids carry no meaning of their own here; only the table knows the
        // text behind them. Changing an id changes which text is registered, and the compiler
        // cannot catch a wrong id. Keep the two ids of a pair on the same line so a pair cannot be
        // split by reordering. The first argument of every call is drawn from one group of ids and
        // the second from another, so take care not to swap them when adding an entry.
        Register(StringTable.GetString(-1695784797), StringTable.GetString(-1695634676));
        Register(StringTable.GetString(-1696215804), StringTable.GetString(-1695634445));
        Register(StringTable.GetString(-1696215682), StringTable.GetString(-1695634467));
        Register(StringTable.GetString(-1695600276), StringTable.GetString(-1695632619));
        Register(StringTable.GetString(-1695781561), StringTable.GetString(-1695634634));
        Register(StringTable.GetString(-1696215696), StringTable.GetString(-1695634559));
        Register(StringTable.GetString(-1695784286), StringTable.GetString(-1695634653));
        Register(StringTable.GetString(-1695599622), StringTable.GetString(-1695631678));
        Register(StringTable.GetString(-1696215702), StringTable.GetString(-1695634492));
        Register(StringTable.GetString(-1696215716), StringTable.GetString(-1695632327));
        Register(StringTable.GetString(-1695599676), StringTable.GetString(-1695631817));
        Register(StringTable.GetString(-1695600414), StringTable.GetString(-1695632342));
        Register(StringTable.GetString(-1696215722), StringTable.GetString(-1695634686));
        Register(StringTable.GetString(-1696215736), StringTable.GetString(-1695631958));
        Register(StringTable.GetString(-1695781004), StringTable.GetString(-1695631618));
        Register(StringTable.GetString(-1695599870), StringTable.GetString(-1695631836));
        Register(StringTable.GetString(-1695783997), StringTable.GetString(-1695632179));
        Register(StringTable.GetString(-1695783397), StringTable.GetString(-1695632357));
        Register(StringTable.GetString(-1695706447), StringTable.GetString(-1695631847));
        Register(StringTable.GetString(-1696215742), StringTable.GetString(-1695634600));
        Register(StringTable.GetString(-1696218444), StringTable.GetString(-1695634614));
        Register(StringTable.GetString(-1696218450), StringTable.GetString(-1695635279));
        Register(StringTable.GetString(-1696218464), StringTable.GetString(-1695634578));
        Register(StringTable.GetString(-1695600476), StringTable.GetString(-1695631858));
        Register(StringTable.GetString(-1695704306), StringTable.GetString(-1695635250));
        Register(StringTable.GetString(-1695600408), StringTable.GetString(-1695631869));
        Register(StringTable.GetString(-1695781043), StringTable.GetString(-1695631663));
        Register(StringTable.GetString(-1695600582), StringTable.GetString(-1695631760));
        Register(StringTable.GetString(-1695600514), StringTable.GetString(-1695631771));
        Register(StringTable.GetString(-1695600364), StringTable.GetString(-1695632402));
        Register(StringTable.GetString(-1695784236), StringTable.GetString(-1695635320));
        Register(StringTable.GetString(-1696218470), StringTable.GetString(-1695635206));
        Register(StringTable.GetString(-1696218484), StringTable.GetString(-1695635231));
        Register(StringTable.GetString(-1696218490), StringTable.GetString(-1695635298));
        Register(StringTable.GetString(-1695600548), StringTable.GetString(-1695631782));
        Register(StringTable.GetString(-1695781728), StringTable.GetString(-1695631793));
        Register(StringTable.GetString(-1695600554), StringTable.GetString(-1695631428));
        Register(StringTable.GetString(-1695599636), StringTable.GetString(-1695632249));
        Register(StringTable.GetString(-1695600568), StringTable.GetString(-1695631439));
        Register(StringTable.GetString(-1695783226), StringTable.GetString(-1695632384));
        // Pairs are passed to Register strictly in source order. If two lines ever resolve to the
        // same first string, the later line reaches Register after the earlier one, and the
        // outcome depends on how RegistryBase handles a repeated key.
        Register(StringTable.GetString(-1695600204), StringTable.GetString(-1695631450));
        Register(StringTable.GetString(-1695781746), StringTable.GetString(-1695631461));
        Register(StringTable.GetString(-1695784394), StringTable.GetString(-1695635395));
        Register(StringTable.GetString(-1695599756), StringTable.GetString(-1695635383));
        Register(StringTable.GetString(-1696218376), StringTable.GetString(-1695635431));
        Register(StringTable.GetString(-1695784337), StringTable.GetString(-1695635445));
        Register(StringTable.GetString(-1695784418), StringTable.GetString(-1695635364));
        Register(StringTable.GetString(-1696218382), StringTable.GetString(-1695632312));
        Register(StringTable.GetString(-1696218396), StringTable.GetString(-1695635409));
        Register(StringTable.GetString(-1695600350), StringTable.GetString(-1695635009));
        Register(StringTable.GetString(-1695600244), StringTable.GetString(-1695631480));
        Register(StringTable.GetString(-1695784442), StringTable.GetString(-1695635342));
        Register(StringTable.GetString(-1695600162), StringTable.GetString(-1695631363));
        Register(StringTable.GetString(-1695600330), StringTable.GetString(-1695631374));
        Register(StringTable.GetString(-1695600596), StringTable.GetString(-1695631942));
        Register(StringTable.GetString(-1695781649), StringTable.GetString(-1695631385));
        Register(StringTable.GetString(-1695600302), StringTable.GetString(-1695632143));
        Register(StringTable.GetString(-1695600296), StringTable.GetString(-1695631404));
        Register(StringTable.GetString(-1695600370), StringTable.GetString(-1695634997));
        Register(StringTable.GetString(-1695599662), StringTable.GetString(-1695632195));
        Register(StringTable.GetString(-1695598954), StringTable.GetString(-1695631415));
        Register(StringTable.GetString(-1695784031), StringTable.GetString(-1695635045));
        Register(StringTable.GetString(-1696218402), StringTable.GetString(-1695635067));
        Register(StringTable.GetString(-1696218416), StringTable.GetString(-1695634964));
        Register(StringTable.GetString(-1696218422), StringTable.GetString(-1695635031));
        Register(StringTable.GetString(-1695598860), StringTable.GetString(-1695631554));
        Register(StringTable.GetString(-1695781689), StringTable.GetString(-1695631565));
        Register(StringTable.GetString(-1695598880), StringTable.GetString(-1695631584));
        Register(StringTable.GetString(-1695781848), StringTable.GetString(-1695631595));
        Register(StringTable.GetString(-1695600182), StringTable.GetString(-1695634983));
        Register(StringTable.GetString(-1696218564), StringTable.GetString(-1695635148));
        Register(StringTable.GetString(-1695598886), StringTable.GetString(-1695631606));
        Register(StringTable.GetString(-1695704803), StringTable.GetString(-1695632157));
        Register(StringTable.GetString(-1695598906), StringTable.GetString(-1695631489));
        Register(StringTable.GetString(-1695599656), StringTable.GetString(-1695632600));
        Register(StringTable.GetString(-1696218570), StringTable.GetString(-1695633002));
        Register(StringTable.GetString(-1695600462), StringTable.GetString(-1695633018));
        Register(StringTable.GetString(-1695600282), StringTable.GetString(-1695634864));
        Register(StringTable.GetString(-1695600230), StringTable.GetString(-1695632236));
        Register(StringTable.GetString(-1696218584), StringTable.GetString(-1695632906));
        Register(StringTable.GetString(-1695781171), StringTable.GetString(-1695630678));
        Register(StringTable.GetString(-1695599824), StringTable.GetString(-1695631508));
        // The second id here stands apart from the group most values use. It is still read through
        // the same GetString call, so no special handling is needed when editing this line.
        Register(StringTable.GetString(-1695599782), StringTable.GetString(-1695644353));
        Register(StringTable.GetString(-1695781538), StringTable.GetString(-1695634539));
        Register(StringTable.GetString(-1695600574), StringTable.GetString(-1695633297));
        Register(StringTable.GetString(-1695784098), StringTable.GetString(-1695634877));
        Register(StringTable.GetString(-1695782507), StringTable.GetString(-1695632426));
        Register(StringTable.GetString(-1695600176), StringTable.GetString(-1695632445));
        Register(StringTable.GetString(-1695600142), StringTable.GetString(-1695632927));
        Register(StringTable.GetString(-1695598900), StringTable.GetString(-1695634823));
        Register(StringTable.GetString(-1695781148), StringTable.GetString(-1695633392));
        Register(StringTable.GetString(-1695600394), StringTable.GetString(-1695634757));
        Register(StringTable.GetString(-1695784628), StringTable.GetString(-1695632943));
        Register(StringTable.GetString(-1696218590), StringTable.GetString(-1695632210));
        Register(StringTable.GetString(-1695600388), StringTable.GetString(-1695632388));
        Register(StringTable.GetString(-1695599710), StringTable.GetString(-1695776363));
        Register(StringTable.GetString(-1695599744), StringTable.GetString(-1695633087));
        Register(StringTable.GetString(-1695781099), StringTable.GetString(-1695631685));
        Register(StringTable.GetString(-1695599724), StringTable.GetString(-1695776270));
        Register(StringTable.GetString(-1695784866), StringTable.GetString(-1695632270));
        Register(StringTable.GetString(-1695600008), StringTable.GetString(-1695631912));
        Register(StringTable.GetString(-1695784080), StringTable.GetString(-1695634896));
        Register(StringTable.GetString(-1695600428), StringTable.GetString(-1695633201));
        Register(StringTable.GetString(-1695784703), StringTable.GetString(-1695632014));
        Register(StringTable.GetString(-1695599730), StringTable.GetString(-1695776305));
        Register(StringTable.GetString(-1695784050), StringTable.GetString(-1695634747));
        Register(StringTable.GetString(-1695781187), StringTable.GetString(-1695633188));
        Register(StringTable.GetString(-1696218604), StringTable.GetString(-1695632121));
        Register(StringTable.GetString(-1695598934), StringTable.GetString(-1695631169));
        // This value id also lies outside the usual group, like the one a few lines above. Copy it
        // exactly when moving or duplicating the line, since a near-miss id can still resolve to
        // some other text without any error.
        Register(StringTable.GetString(-1695600534), StringTable.GetString(-1695802032));
        Register(StringTable.GetString(-1695598866), StringTable.GetString(-1695632285));
        Register(StringTable.GetString(-1696218610), StringTable.GetString(-1695631644));
        Register(StringTable.GetString(-1695600048), StringTable.GetString(-1695632959));
        Register(StringTable.GetString(-1695599642), StringTable.GetString(-1695633103));
        Register(StringTable.GetString(-1696218624), StringTable.GetString(-1695633119));
        Register(StringTable.GetString(-1695600622), StringTable.GetString(-1695634843));
        Register(StringTable.GetString(-1695600224), StringTable.GetString(-1695633284));
        Register(StringTable.GetString(-1695599914), StringTable.GetString(-1695634777));
        Register(StringTable.GetString(-1696218502), StringTable.GetString(-1695633135));
        Register(StringTable.GetString(-1695600324), StringTable.GetString(-1695633220));
        Register(StringTable.GetString(-1695782607), StringTable.GetString(-1695631875));
        Register(StringTable.GetString(-1695781872), StringTable.GetString(-1695631528));
        Register(StringTable.GetString(-1695600102), StringTable.GetString(-1695629384));
        Register(StringTable.GetString(-1695600602), StringTable.GetString(-1695634691));
        Register(StringTable.GetString(-1695600250), StringTable.GetString(-1695633260));
        Register(StringTable.GetString(-1695600096), StringTable.GetString(-1695629421));
        Register(StringTable.GetString(-1695784479), StringTable.GetString(-1695629822));
        Register(StringTable.GetString(-1695780894), StringTable.GetString(-1695632075));
        Register(StringTable.GetString(-1695600434), StringTable.GetString(-1695633151));
        Register(StringTable.GetString(-1695599830), StringTable.GetString(-1695631699));
        Register(StringTable.GetString(-1695782432), StringTable.GetString(-1695632634));
        Register(StringTable.GetString(-1695599844), StringTable.GetString(-1695631723));
        Register(StringTable.GetString(-1695782894), StringTable.GetString(-1695632530));
        Register(StringTable.GetString(-1695782631), StringTable.GetString(-1695644365));
        Register(StringTable.GetString(-1695599796), StringTable.GetString(-1695634520));
        Register(StringTable.GetString(-1695600156), StringTable.GetString(-1695632963));
        Register(StringTable.GetString(-1695784742), StringTable.GetString(-1695631979));
        Register(StringTable.GetString(-1695600344), StringTable.GetString(-1695632982));
        Register(StringTable.GetString(-1696218516), StringTable.GetString(-1695633039));
        Register(StringTable.GetString(-1695704535), StringTable.GetString(-1695631544));
        Register(StringTable.GetString(-1695600316), StringTable.GetString(-1695630690));
        Register(StringTable.GetString(-1695600028), StringTable.GetString(-1695631926));
        Register(StringTable.GetString(-1695783946), StringTable.GetString(-1695634931));
        Register(StringTable.GetString(-1695598914), StringTable.GetString(-1695633372));
        Register(StringTable.GetString(-1695784598), StringTable.GetString(-1695632049));
        Register(StringTable.GetString(-1695600448), StringTable.GetString(-1695634909));
        Register(StringTable.GetString(-1695598928), StringTable.GetString(-1695633350));
        Register(StringTable.GetString(-1696218522), StringTable.GetString(-1695632035));
        Register(StringTable.GetString(-1695782838), StringTable.GetString(-1695751281));
        Register(StringTable.GetString(-1695783268), StringTable.GetString(-1695633055));
        Register(StringTable.GetString(-1695600122), StringTable.GetString(-1695631891));
        Register(StringTable.GetString(-1695598948), StringTable.GetString(-1695634727));
        Register(StringTable.GetString(-1695598968), StringTable.GetString(-1695633168));
        Register(StringTable.GetString(-1695600116), StringTable.GetString(-1695629366));
        Register(StringTable.GetString(-1695600502), StringTable.GetString(-1695633317));
        Register(StringTable.GetString(-1695784653), StringTable.GetString(-1695629458));
        Register(StringTable.GetString(-1696218536), StringTable.GetString(-1695633071));
        Register(StringTable.GetString(-1695782455), StringTable.GetString(-1695632553));
        Register(StringTable.GetString(-1695600384), StringTable.GetString(-1695634705));
        Register(StringTable.GetString(-1695598974), StringTable.GetString(-1695633274));
        Register(StringTable.GetString(-1696218542), StringTable.GetString(-1695629514));
        Register(StringTable.GetString(-1695600034), StringTable.GetString(-1695632092));
        Register(StringTable.GetString(-1695600482), StringTable.GetString(-1695634798));
        Register(StringTable.GetString(-1695782570), StringTable.GetString(-1695633239));
        // This is the last of the 165 pairs. New entries go after it, each as its own Register
        // call with both strings taken from StringTable.
        Register(StringTable.GetString(-1696218556), StringTable.GetString(-1695632108));
    }
}
