/// <summary>
/// Lookup tables indexed by single-byte character codes.
/// </summary>
internal sealed class StringTables
{
    /// <summary>
    /// First table of 256 entries; null marks an unmapped code.
    /// </summary>
    public static readonly string[] FirstTable = new string[] {
            null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null,
            StringTable5.Lookup(-844727106), StringTable5.Lookup(-844882323), StringTable5.Lookup(-844868311), StringTable5.Lookup(-844882431), StringTable5.Lookup(-844868295), StringTable5.Lookup(-844882397), StringTable5.Lookup(-844882379), StringTable5.Lookup(-844868137),
            StringTable5.Lookup(-844882220), StringTable5.Lookup(-844882204), StringTable5.Lookup(-844868136), StringTable5.Lookup(-844882300), StringTable5.Lookup(-844882295), StringTable5.Lookup(-844880561), StringTable5.Lookup(-844882275), StringTable5.Lookup(-844882272),
            StringTable5.Lookup(-844882252), StringTable5.Lookup(-844882247), StringTable5.Lookup(-844882097), StringTable5.Lookup(-844882091), StringTable5.Lookup(-844882087), StringTable5.Lookup(-844882066), StringTable5.Lookup(-844882061), StringTable5.Lookup(-844882055),
            StringTable5.Lookup(-844882163), StringTable5.Lookup(-844882159), StringTable5.Lookup(-844882138), StringTable5.Lookup(-844882134), StringTable5.Lookup(-844882118), StringTable5.Lookup(-844881969), StringTable5.Lookup(-844881965), StringTable5.Lookup(-844881947),
            StringTable5.Lookup(-844868107), StringTable5.Lookup(-844868219), StringTable5.Lookup(-844868215), StringTable5.Lookup(-844868194), StringTable5.Lookup(-844868188), StringTable5.Lookup(-844868184), StringTable5.Lookup(-844868166), StringTable5.Lookup(-844868032),
            StringTable5.Lookup(-844868012), StringTable5.Lookup(-844868006), StringTable5.Lookup(-844867985), StringTable5.Lookup(-844867982), StringTable5.Lookup(-844868090), StringTable5.Lookup(-844868087), StringTable5.Lookup(-844868080), StringTable5.Lookup(-844868057),
            StringTable5.Lookup(-844868055), StringTable5.Lookup(-844868048), StringTable5.Lookup(-844867900), StringTable5.Lookup(-844867894), StringTable5.Lookup(-844867874), StringTable5.Lookup(-844867868), StringTable5.Lookup(-844867850), StringTable5.Lookup(-844867847),
            StringTable5.Lookup(-844867955), StringTable5.Lookup(-844867948), StringTable5.Lookup(-844867942), StringTable5.Lookup(-844883939), StringTable5.Lookup(-844867921), StringTable5.Lookup(-844883909), StringTable5.Lookup(-844867905), StringTable5.Lookup(-844725274),
            StringTable5.Lookup(-844867765), StringTable5.Lookup(-844867749), StringTable5.Lookup(-844867729), StringTable5.Lookup(-844670887), StringTable5.Lookup(-844867724), StringTable5.Lookup(-844867720), StringTable5.Lookup(-844671242), StringTable5.Lookup(-844867830),
            StringTable5.Lookup(-844867810), StringTable5.Lookup(-844867804), StringTable5.Lookup(-844867799), StringTable5.Lookup(-844867778), StringTable5.Lookup(-844867646), StringTable5.Lookup(-844880773), StringTable5.Lookup(-844867627), StringTable5.Lookup(-844867620),
            StringTable5.Lookup(-844658730), StringTable5.Lookup(-844867602), StringTable5.Lookup(-844867598), StringTable5.Lookup(-844867592), StringTable5.Lookup(-844867700), StringTable5.Lookup(-844867694), StringTable5.Lookup(-844867676), StringTable5.Lookup(-844867657),
            StringTable5.Lookup(-844867653), StringTable5.Lookup(-844869566), StringTable5.Lookup(-844869560), StringTable5.Lookup(-844883786), StringTable5.Lookup(-844724930), StringTable5.Lookup(-844883642), StringTable5.Lookup(-844869539), null,
            null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null,
            null, StringTable5.Lookup(-844869521), StringTable5.Lookup(-844869520), StringTable5.Lookup(-844869629), StringTable5.Lookup(-844883703), StringTable5.Lookup(-844869613), StringTable5.Lookup(-844883680), StringTable5.Lookup(-844869596),
            StringTable5.Lookup(-844869591), StringTable5.Lookup(-844869573), StringTable5.Lookup(-844869425), StringTable5.Lookup(-844869421), StringTable5.Lookup(-844869405), StringTable5.Lookup(-844869389), StringTable5.Lookup(-844869499), StringTable5.Lookup(-844869484),
            StringTable5.Lookup(-844880641), StringTable5.Lookup(-844869468), StringTable5.Lookup(-844869452), StringTable5.Lookup(-844869305), StringTable5.Lookup(-844880551), StringTable5.Lookup(-844869292), StringTable5.Lookup(-844869279), StringTable5.Lookup(-844883341),
            StringTable5.Lookup(-844880676), StringTable5.Lookup(-844869249), StringTable5.Lookup(-844869376), StringTable5.Lookup(-844869346), StringTable5.Lookup(-844883243), StringTable5.Lookup(-844869332), StringTable5.Lookup(-844869318), StringTable5.Lookup(-844869161),
            StringTable5.Lookup(-844869150), StringTable5.Lookup(-844869130), StringTable5.Lookup(-844869241), StringTable5.Lookup(-844869240), StringTable5.Lookup(-844869210), StringTable5.Lookup(-844869199), StringTable5.Lookup(-844869056), StringTable5.Lookup(-844869039),
            StringTable5.Lookup(-844869010), StringTable5.Lookup(-844869006), StringTable5.Lookup(-844869107), StringTable5.Lookup(-844869096), StringTable5.Lookup(-844869080), StringTable5.Lookup(-844868923), StringTable5.Lookup(-844868910), StringTable5.Lookup(-844868892),
            StringTable5.Lookup(-844868877), StringTable5.Lookup(-844868985), StringTable5.Lookup(-844868984), StringTable5.Lookup(-844868956), StringTable5.Lookup(-844868929), StringTable5.Lookup(-844868790), StringTable5.Lookup(-844868772), StringTable5.Lookup(-844868754),
            StringTable5.Lookup(-844880788), StringTable5.Lookup(-844868752), StringTable5.Lookup(-844868849), StringTable5.Lookup(-844868833), StringTable5.Lookup(-844868820), StringTable5.Lookup(-844868807), StringTable5.Lookup(-844868664), StringTable5.Lookup(-844868636),
            StringTable5.Lookup(-844868623), StringTable5.Lookup(-844868733), StringTable5.Lookup(-844868717), StringTable5.Lookup(-844868704), StringTable5.Lookup(-844868676), StringTable5.Lookup(-844866488), StringTable5.Lookup(-844866472), StringTable5.Lookup(-844866442),
            StringTable5.Lookup(-844866556), StringTable5.Lookup(-844866542), StringTable5.Lookup(-844866514), StringTable5.Lookup(-844866502), StringTable5.Lookup(-844866346), StringTable5.Lookup(-844866332), StringTable5.Lookup(-844866319), StringTable5.Lookup(-844866417),
            null, StringTable5.Lookup(-844866415), StringTable5.Lookup(-844866400), StringTable5.Lookup(-844866383), StringTable5.Lookup(-844866240), StringTable5.Lookup(-844866209), StringTable5.Lookup(-844866194), StringTable5.Lookup(-844866181),
            StringTable5.Lookup(-844866296), StringTable5.Lookup(-844866267), StringTable5.Lookup(-844866256), StringTable5.Lookup(-844866101), StringTable5.Lookup(-844866074), StringTable5.Lookup(-844866061), StringTable5.Lookup(-844866161), null
    };

    /// <summary>
    /// Second table of 256 entries; null marks an unmapped code.
    /// </summary>
    public static readonly string[] SecondTable = new string[] {
            null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null,
            StringTable5.Lookup(-844727106), StringTable5.Lookup(-844866148), StringTable5.Lookup(-844866141), StringTable5.Lookup(-844866134), StringTable5.Lookup(-844866113), StringTable5.Lookup(-844865978), StringTable5.Lookup(-844865971), StringTable5.Lookup(-844865964),
            StringTable5.Lookup(-844865959), StringTable5.Lookup(-844865938), StringTable5.Lookup(-844865933), StringTable5.Lookup(-844865927), StringTable5.Lookup(-844866033), StringTable5.Lookup(-844866027), StringTable5.Lookup(-844866021), StringTable5.Lookup(-844866015),
            StringTable5.Lookup(-844865993), StringTable5.Lookup(-844865988), StringTable5.Lookup(-844865854), StringTable5.Lookup(-844865848), StringTable5.Lookup(-844865826), StringTable5.Lookup(-844865820), StringTable5.Lookup(-844865814), StringTable5.Lookup(-844865808),
            StringTable5.Lookup(-844865914), StringTable5.Lookup(-844865908), StringTable5.Lookup(-844865902), StringTable5.Lookup(-844865896), StringTable5.Lookup(-844865874), StringTable5.Lookup(-844865868), StringTable5.Lookup(-844865861), StringTable5.Lookup(-844865726),
            StringTable5.Lookup(-844865719), StringTable5.Lookup(-844865712), StringTable5.Lookup(-844865690), StringTable5.Lookup(-844865684), StringTable5.Lookup(-844865678), StringTable5.Lookup(-844865672), StringTable5.Lookup(-844865778), StringTable5.Lookup(-844865772),
            StringTable5.Lookup(-844865766), StringTable5.Lookup(-844865760), StringTable5.Lookup(-844865738), StringTable5.Lookup(-844865732), StringTable5.Lookup(-844865598), StringTable5.Lookup(-844865592), StringTable5.Lookup(-844865570), StringTable5.Lookup(-844865564),
            StringTable5.Lookup(-844865558), StringTable5.Lookup(-844865552), StringTable5.Lookup(-844865658), StringTable5.Lookup(-844865652), StringTable5.Lookup(-844865646), StringTable5.Lookup(-844865640), StringTable5.Lookup(-844865618), StringTable5.Lookup(-844865612),
            StringTable5.Lookup(-844865606), StringTable5.Lookup(-844867520), StringTable5.Lookup(-844867498), StringTable5.Lookup(-844867492), StringTable5.Lookup(-844867486), StringTable5.Lookup(-844867480), StringTable5.Lookup(-844867458), StringTable5.Lookup(-844867580),
            StringTable5.Lookup(-844867574), StringTable5.Lookup(-844867568), StringTable5.Lookup(-844867546), StringTable5.Lookup(-844867540), StringTable5.Lookup(-844867534), StringTable5.Lookup(-844867528), StringTable5.Lookup(-844867378), StringTable5.Lookup(-844867372),
            StringTable5.Lookup(-844867366), StringTable5.Lookup(-844867360), StringTable5.Lookup(-844867338), StringTable5.Lookup(-844867332), StringTable5.Lookup(-844867454), StringTable5.Lookup(-844867448), StringTable5.Lookup(-844867426), StringTable5.Lookup(-844867420),
            StringTable5.Lookup(-844867414), StringTable5.Lookup(-844867393), StringTable5.Lookup(-844867259), StringTable5.Lookup(-844867254), StringTable5.Lookup(-844867248), StringTable5.Lookup(-844867226), StringTable5.Lookup(-844867220), StringTable5.Lookup(-844867214),
            StringTable5.Lookup(-844867208), StringTable5.Lookup(-844867314), StringTable5.Lookup(-844867308), StringTable5.Lookup(-844867302), StringTable5.Lookup(-844867296), StringTable5.Lookup(-844867274), StringTable5.Lookup(-844867268), null,
            null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null,
            null, StringTable5.Lookup(-844867135), StringTable5.Lookup(-844867114), StringTable5.Lookup(-844867109), StringTable5.Lookup(-844867104), StringTable5.Lookup(-844867083), StringTable5.Lookup(-844867078), StringTable5.Lookup(-844867185),
            StringTable5.Lookup(-844867180), StringTable5.Lookup(-844867175), StringTable5.Lookup(-844867154), StringTable5.Lookup(-844867149), StringTable5.Lookup(-844867144), StringTable5.Lookup(-844866995), StringTable5.Lookup(-844866990), StringTable5.Lookup(-844866969),
            StringTable5.Lookup(-844866964), StringTable5.Lookup(-844866959), StringTable5.Lookup(-844867066), StringTable5.Lookup(-844867061), StringTable5.Lookup(-844867056), StringTable5.Lookup(-844867035), StringTable5.Lookup(-844867030), StringTable5.Lookup(-844867009),
            StringTable5.Lookup(-844866876), StringTable5.Lookup(-844866871), StringTable5.Lookup(-844866850), StringTable5.Lookup(-844866845), StringTable5.Lookup(-844866840), StringTable5.Lookup(-844866819), StringTable5.Lookup(-844866942), StringTable5.Lookup(-844866921),
            StringTable5.Lookup(-844866916), StringTable5.Lookup(-844866911), StringTable5.Lookup(-844866890), StringTable5.Lookup(-844866885), StringTable5.Lookup(-844866752), StringTable5.Lookup(-844866731), StringTable5.Lookup(-844866726), StringTable5.Lookup(-844866705),
            StringTable5.Lookup(-844866700), StringTable5.Lookup(-844866695), StringTable5.Lookup(-844866802), StringTable5.Lookup(-844866797), StringTable5.Lookup(-844866792), StringTable5.Lookup(-844866771), StringTable5.Lookup(-844866766), StringTable5.Lookup(-844866617),
            StringTable5.Lookup(-844866612), StringTable5.Lookup(-844866607), StringTable5.Lookup(-844866586), StringTable5.Lookup(-844866581), StringTable5.Lookup(-844866576), StringTable5.Lookup(-844866683), StringTable5.Lookup(-844866678), StringTable5.Lookup(-844866657),
            StringTable5.Lookup(-844866652), StringTable5.Lookup(-844866647), StringTable5.Lookup(-844866626), StringTable5.Lookup(-844864445), StringTable5.Lookup(-844864440), StringTable5.Lookup(-844864419), StringTable5.Lookup(-844864414), StringTable5.Lookup(-844864393),
            StringTable5.Lookup(-844864388), StringTable5.Lookup(-844864511), StringTable5.Lookup(-844864490), StringTable5.Lookup(-844864485), StringTable5.Lookup(-844864480), StringTable5.Lookup(-844864459), StringTable5.Lookup(-844864454), StringTable5.Lookup(-844864305),
            StringTable5.Lookup(-844864300), StringTable5.Lookup(-844864295), StringTable5.Lookup(-844864274), StringTable5.Lookup(-844864269), StringTable5.Lookup(-844864264), StringTable5.Lookup(-844864371), StringTable5.Lookup(-844864366), StringTable5.Lookup(-844864345),
            null, StringTable5.Lookup(-844864340), StringTable5.Lookup(-844864335), StringTable5.Lookup(-844864186), StringTable5.Lookup(-844864181), StringTable5.Lookup(-844864176), StringTable5.Lookup(-844864155), StringTable5.Lookup(-844864150),
            StringTable5.Lookup(-844864129), StringTable5.Lookup(-844864252), StringTable5.Lookup(-844864247), StringTable5.Lookup(-844864226), StringTable5.Lookup(-844864221), StringTable5.Lookup(-844864216), StringTable5.Lookup(-844864195), null
    };
}
