/// <summary>
/// Turns a string key into a newly built handler. ResolveHandler hashes the key with
/// KeyHasher.ComputeHash and uses the 32-bit result to pick one section of a large switch. Inside
/// that section it confirms the key with an exact string comparison against one StringTable entry
/// before constructing the matching handler type. Every keyed handler gets the name and content
/// arguments unchanged, while a key that matches no section, or whose hash matches but whose text
/// differs, ends in a new FallbackHandler built without them. The class has no fields, so calls
/// share no state, need no set-up call first and each return a fresh object.
/// </summary>
internal sealed class HandlerFactory {
    /// <summary>
    /// The concrete type returned depends only on key; name and content are never read or checked
    /// here, only forwarded to the chosen constructor. There are 289 sections, and each call does
    /// one hash computation and at most one StringTable lookup and comparison, because only the
    /// single section whose constant equals the hash runs its test. Exceptions thrown by KeyHasher,
    /// StringTable or a handler constructor are not caught here and reach the caller unchanged.
    /// </summary>
    public HandlerBase ResolveHandler(string key, string name, ContentBase2 content) {
        // The hash is only a pre-filter: different strings can share a hash, so each section
        // re-checks the full text before building anything. C# requires case labels to be unique,
        // so a new key that hashed to an existing constant would need a second comparison inside
        // that same section rather than a label of its own. Sections appear in handler order, not
        // hash order, and their order has no effect on which one runs.
        switch (KeyHasher.ComputeHash(key)) {
            // Example: a key whose hash is 1613962768 and whose text equals StringTable entry
            // -702321769 yields KeyedHandler001 built from name and content. A different key that
            // also happens to hash to 1613962768 fails the comparison below, reaches break and
            // ends as FallbackHandler.
            case 1613962768u:
                // The == operator on strings compares characters ordinally, so the match is
                // case-sensitive and culture-independent. A key that differs from the entry only
                // in letter case or surrounding spaces can never pass here, whichever section its
                // own hash selects, and so resolves to FallbackHandler.
                if (key == StringTable.GetString(-702321769)) {
                    // Returning from inside the if ends the method at once, so the following break
                    // runs only when the hash matched but the text did not. A successful match
                    // never reaches it.
                    return new KeyedHandler001(name, content);
                }
                // C# switch sections cannot fall through, so break leaves the whole switch instead
                // of trying later sections. The next statement reached is the FallbackHandler
                // return at the end of the method.
                break;
            // The case constant and the StringTable argument are tied together: the constant must
            // equal KeyHasher.ComputeHash of the text that GetString returns for -702356366. If
            // either the hasher or that entry changes, the constant must be recomputed. Otherwise
            // the genuine key hashes elsewhere and quietly resolves to FallbackHandler, with no
            // error raised.
            case 899947259u:
                if (key == StringTable.GetString(-702356366)) {
                    return new KeyedHandler002(name, content);
                }
                break;
            // A key whose hash equals none of the 289 constants never reaches any comparison.
            // Control goes from the switch header straight to the FallbackHandler return, and
            // StringTable is not consulted at all for that call.
            case 203035418u:
                if (key == StringTable.GetString(-702319135)) {
                    return new KeyedHandler003(name, content);
                }
                break;
            // Each StringTable entry should back only one section. If two sections compared
            // against the same text, only the one whose constant equals that text's hash could
            // ever match, and the other would be unreachable.
            case 3516728838u:
                if (key == StringTable.GetString(-702319231)) {
                    return new KeyedHandler004(name, content);
                }
                break;
            // Example: key text equal to entry -702332809 hashes to 307892966, so this section
            // runs, the comparison succeeds and a KeyedHandler005 is returned. The other 288
            // sections are skipped entirely.
            case 307892966u:
                if (key == StringTable.GetString(-702332809)) {
                    return new KeyedHandler005(name, content);
                }
                break;
            case 600767381u:
                if (key == StringTable.GetString(-702332838)) {
                    return new KeyedHandler006(name, content);
                }
                break;
            // Hash constants cover the whole unsigned 32-bit range, as 4270534965 here shows. Only
            // the exact value matters, not its size or sign. Example: a key hashing to 4270534965
            // with text equal to entry -702356387 yields KeyedHandler007.
            case 4270534965u:
                if (key == StringTable.GetString(-702356387)) {
                    return new KeyedHandler007(name, content);
                }
                break;
            case 3052895671u:
                if (key == StringTable.GetString(-702332602)) {
                    return new KeyedHandler008(name, content);
                }
                break;
            // If key were null, this comparison would yield false rather than throw. However,
            // KeyHasher.ComputeHash receives the key first, and its handling of null decides
            // whether the call gets this far at all.
            case 1269553309u:
                if (key == StringTable.GetString(-702356440)) {
                    return new KeyedHandler009(name, content);
                }
                break;
            case 3961180909u:
                if (key == StringTable.GetString(-702332612)) {
                    return new KeyedHandler010(name, content);
                }
                break;
            // To add a handler, compute KeyHasher.ComputeHash of its key text, confirm that value
            // is not already a label, and add a section shaped like this one: label, comparison
            // with the table entry, return of the new type, then break. Leaving out the comparison
            // would let any colliding string build the new type.
            case 3328355879u:
                if (key == StringTable.GetString(-702287541)) {
                    return new KeyedHandler011(name, content);
                }
                break;
            case 2980770829u:
                if (key == StringTable.GetString(-702287534)) {
                    return new KeyedHandler012(name, content);
                }
                break;
            case 2361821363u:
                if (key == StringTable.GetString(-702332672)) {
                    return new KeyedHandler013(name, content);
                }
                break;
            // Removing a section does not make its key an error. That key simply stops matching
            // and from then on produces a FallbackHandler, so callers see a different handler type
            // rather than an exception.
            case 645643062u:
                if (key == StringTable.GetString(-702332257)) {
                    return new KeyedHandler014(name, content);
                }
                break;
            case 1003732640u:
                if (key == StringTable.GetString(-702332322)) {
                    return new KeyedHandler015(name, content);
                }
                break;
            // This section builds PatternResolver rather than a KeyedHandler type, yet it is
            // reached exactly like its neighbours: hash 2000487999 selects it and the key must
            // equal entry -702332588. It receives the same name and content pair, and the object
            // must be usable as a HandlerBase for this return to hold.
            case 2000487999u:
                if (key == StringTable.GetString(-702332588)) {
                    return new PatternResolver(name, content);
                }
                break;
            case 3785632623u:
                if (key == StringTable.GetString(-702339578)) {
                    return new KeyedHandler017(name, content);
                }
                break;
            case 2796410118u:
                if (key == StringTable.GetString(-702318340)) {
                    return new KeyedHandler018(name, content);
                }
                break;
            case 125853681u:
                if (key == StringTable.GetString(-702317331)) {
                    return new KeyedHandler019(name, content);
                }
                break;
            // name and content go to the constructor positionally and untouched. The factory
            // performs no null check or validation on either, so whatever the caller supplies,
            // null included, is what KeyedHandler020 receives.
            case 2628364783u:
                if (key == StringTable.GetString(-702332160)) {
                    return new KeyedHandler020(name, content);
                }
                break;
            case 95128378u:
                if (key == StringTable.GetString(-702331654)) {
                    return new KeyedHandler021(name, content);
                }
                break;
            case 749268905u:
                if (key == StringTable.GetString(-702332114)) {
                    return new KeyedHandler022(name, content);
                }
                break;
            case 525480503u:
                if (key == StringTable.GetString(-702317800)) {
                    return new KeyedHandler023(name, content);
                }
                break;
            case 705180522u:
                if (key == StringTable.GetString(-702319247)) {
                    return new KeyedHandler024(name, content);
                }
                break;
            case 2602412643u:
                if (key == StringTable.GetString(-702356423)) {
                    return new KeyedHandler025(name, content);
                }
                break;
            // Example of a collision being rejected: suppose some unrelated string also hashed to
            // 2138312204. Its hash selects this section, but the comparison against entry
            // -702318962 fails, break runs, and the caller gets FallbackHandler instead of
            // KeyedHandler026.
            case 2138312204u:
                if (key == StringTable.GetString(-702318962)) {
                    return new KeyedHandler026(name, content);
                }
                break;
            case 4063324301u:
                if (key == StringTable.GetString(-702318645)) {
                    return new KeyedHandler027(name, content);
                }
                break;
            case 3983036563u:
                if (key == StringTable.GetString(-702319270)) {
                    return new KeyedHandler028(name, content);
                }
                break;
            case 155649824u:
                if (key == StringTable.GetString(-702356449)) {
                    return new KeyedHandler029(name, content);
                }
                break;
            // Every successful match executes new, so two calls with the same key return two
            // distinct KeyedHandler030 objects. A caller that needs one shared instance per key
            // has to keep the result itself.
            case 1247329441u:
                if (key == StringTable.GetString(-702318953)) {
                    return new KeyedHandler030(name, content);
                }
                break;
            case 608407928u:
                if (key == StringTable.GetString(-702318676)) {
                    return new KeyedHandler031(name, content);
                }
                break;
            case 946671509u:
                if (key == StringTable.GetString(-702287196)) {
                    return new KeyedHandler032(name, content);
                }
                break;
            case 2560944639u:
                if (key == StringTable.GetString(-702319300)) {
                    return new KeyedHandler033(name, content);
                }
                break;
            case 1422898045u:
                if (key == StringTable.GetString(-702318983)) {
                    return new KeyedHandler034(name, content);
                }
                break;
            case 805531780u:
                if (key == StringTable.GetString(-702318666)) {
                    return new KeyedHandler035(name, content);
                }
                break;
            case 4130385793u:
                if (key == StringTable.GetString(-702287559)) {
                    return new KeyedHandler036(name, content);
                }
                break;
            case 2649052369u:
                if (key == StringTable.GetString(-702287609)) {
                    return new KeyedHandler037(name, content);
                }
                break;
            case 530702213u:
                if (key == StringTable.GetString(-702319354)) {
                    return new KeyedHandler038(name, content);
                }
                break;
            case 910581990u:
                if (key == StringTable.GetString(-702355970)) {
                    return new KeyedHandler039(name, content);
                }
                break;
            // Because constants are not in ascending order, the way to find the section for a
            // known key is to compute its hash and search for that literal. Example: a key hashing
            // to 3677397239 whose text matches entry -702319037 lands here and yields
            // KeyedHandler040.
            case 3677397239u:
                if (key == StringTable.GetString(-702319037)) {
                    return new KeyedHandler040(name, content);
                }
                break;
            case 3969587278u:
                if (key == StringTable.GetString(-702318696)) {
                    return new KeyedHandler041(name, content);
                }
                break;
            case 1326443451u:
                if (key == StringTable.GetString(-702287184)) {
                    return new KeyedHandler042(name, content);
                }
                break;
            case 2930062261u:
                if (key == StringTable.GetString(-702318867)) {
                    return new KeyedHandler043(name, content);
                }
                break;
            case 3659658663u:
                if (key == StringTable.GetString(-702319062)) {
                    return new KeyedHandler044(name, content);
                }
                break;
            case 2679686814u:
                if (key == StringTable.GetString(-702318745)) {
                    return new KeyedHandler045(name, content);
                }
                break;
            case 4001223300u:
                if (key == StringTable.GetString(-702287143)) {
                    return new KeyedHandler046(name, content);
                }
                break;
            case 2039958762u:
                if (key == StringTable.GetString(-702318859)) {
                    return new KeyedHandler047(name, content);
                }
                break;
            case 3473090444u:
                if (key == StringTable.GetString(-702319054)) {
                    return new KeyedHandler048(name, content);
                }
                break;
            case 1103135245u:
                if (key == StringTable.GetString(-702318769)) {
                    return new KeyedHandler049(name, content);
                }
                break;
            // Sections are independent of one another. Editing the comparison or the constructed
            // type here changes only the keys that hash to 368851162, and leaves the resolution of
            // every other key as it was.
            case 368851162u:
                if (key == StringTable.GetString(-702331532)) {
                    return new KeyedHandler050(name, content);
                }
                break;
            case 2683585427u:
                if (key == StringTable.GetString(-702331556)) {
                    return new KeyedHandler051(name, content);
                }
                break;
            case 2814634252u:
                if (key == StringTable.GetString(-702318882)) {
                    return new KeyedHandler052(name, content);
                }
                break;
            case 2733085761u:
                if (key == StringTable.GetString(-702356030)) {
                    return new KeyedHandler053(name, content);
                }
                break;
            case 1221074042u:
                if (key == StringTable.GetString(-702319077)) {
                    return new KeyedHandler054(name, content);
                }
                break;
            case 1357297763u:
                if (key == StringTable.GetString(-702318768)) {
                    return new KeyedHandler055(name, content);
                }
                break;
            case 3857624035u:
                if (key == StringTable.GetString(-702287598)) {
                    return new KeyedHandler056(name, content);
                }
                break;
            case 2290173017u:
                if (key == StringTable.GetString(-702287160)) {
                    return new KeyedHandler057(name, content);
                }
                break;
            case 3504398499u:
                if (key == StringTable.GetString(-702318937)) {
                    return new KeyedHandler058(name, content);
                }
                break;
            case 3928017457u:
                if (key == StringTable.GetString(-702318596)) {
                    return new KeyedHandler059(name, content);
                }
                break;
            // Example: a key with hash 3860607080 and text equal to entry -702318791 returns
            // KeyedHandler060. The same text with one extra trailing space would most likely hash
            // to another value, and in any case fails every comparison, so it would end as
            // FallbackHandler.
            case 3860607080u:
                if (key == StringTable.GetString(-702318791)) {
                    return new KeyedHandler060(name, content);
                }
                break;
            case 3309482346u:
                if (key == StringTable.GetString(-702287107)) {
                    return new KeyedHandler061(name, content);
                }
                break;
            case 1319594794u:
                if (key == StringTable.GetString(-702293335)) {
                    return new KeyedHandler062(name, content);
                }
                break;
            case 3046975111u:
                if (key == StringTable.GetString(-702331184)) {
                    return new KeyedHandler063(name, content);
                }
                break;
            case 1409495512u:
                if (key == StringTable.GetString(-702340375)) {
                    return new KeyedHandler064(name, content);
                }
                break;
            case 1052057779u:
                if (key == StringTable.GetString(-702317683)) {
                    return new KeyedHandler065(name, content);
                }
                break;
            case 1410005391u:
                if (key == StringTable.GetString(-702356064)) {
                    return new KeyedHandler066(name, content);
                }
                break;
            case 1802708130u:
                if (key == StringTable.GetString(-702356048)) {
                    return new KeyedHandler067(name, content);
                }
                break;
            case 1127020624u:
                if (key == StringTable.GetString(-702356095)) {
                    return new KeyedHandler068(name, content);
                }
                break;
            case 1832877679u:
                if (key == StringTable.GetString(-702331314)) {
                    return new KeyedHandler069(name, content);
                }
                break;
            // Each GetString call happens only after its section has been selected, so a
            // StringTable entry for a key that is never requested is never read by this method.
            case 2362257579u:
                if (key == StringTable.GetString(-702331334)) {
                    return new KeyedHandler070(name, content);
                }
                break;
            case 1187629263u:
                if (key == StringTable.GetString(-702356120)) {
                    return new KeyedHandler071(name, content);
                }
                break;
            case 950933805u:
                if (key == StringTable.GetString(-702356109)) {
                    return new KeyedHandler072(name, content);
                }
                break;
            case 460122260u:
                if (key == StringTable.GetString(-702330936)) {
                    return new KeyedHandler073(name, content);
                }
                break;
            case 2335876880u:
                if (key == StringTable.GetString(-702317233)) {
                    return new KeyedHandler074(name, content);
                }
                break;
            case 1550717474u:
                if (key == StringTable.GetString(-702293546)) {
                    return new KeyedHandler075(name, content);
                }
                break;
            case 1393659643u:
                if (key == StringTable.GetString(-702287230)) {
                    return new KeyedHandler076(name, content);
                }
                break;
            case 1031692888u:
                if (key == StringTable.GetString(-702316250)) {
                    return new KeyedHandler077(name, content);
                }
                break;
            case 326678740u:
                if (key == StringTable.GetString(-702331020)) {
                    return new KeyedHandler078(name, content);
                }
                break;
            case 3093296413u:
                if (key == StringTable.GetString(-702293615)) {
                    return new KeyedHandler079(name, content);
                }
                break;
            case 4163858138u:
                if (key == StringTable.GetString(-702293636)) {
                    return new KeyedHandler080(name, content);
                }
                break;
            case 1970159179u:
                if (key == StringTable.GetString(-702293232)) {
                    return new KeyedHandler081(name, content);
                }
                break;
            // Like PatternResolver earlier, PercentValueCell replaces a KeyedHandler type at this
            // position but follows the same steps: hash 1584624922 chooses the section and the key
            // must equal entry -702292740. It gets the same name and content, and its result must
            // be usable as a HandlerBase for this return to hold.
            case 1584624922u:
                if (key == StringTable.GetString(-702292740)) {
                    return new PercentValueCell(name, content);
                }
                break;
            case 1340784522u:
                if (key == StringTable.GetString(-702340086)) {
                    return new KeyedHandler083(name, content);
                }
                break;
            case 4244048277u:
                if (key == StringTable.GetString(-702312007)) {
                    return new KeyedHandler084(name, content);
                }
                break;
            case 2180996999u:
                if (key == StringTable.GetString(-702340034)) {
                    return new KeyedHandler085(name, content);
                }
                break;
            case 2777748945u:
                if (key == StringTable.GetString(-702356134)) {
                    return new KeyedHandler086(name, content);
                }
                break;
            case 3847623424u:
                if (key == StringTable.GetString(-702356184)) {
                    return new KeyedHandler087(name, content);
                }
                break;
            case 2224286143u:
                if (key == StringTable.GetString(-702356190)) {
                    return new KeyedHandler088(name, content);
                }
                break;
            case 1818620976u:
                if (key == StringTable.GetString(-702356174)) {
                    return new KeyedHandler089(name, content);
                }
                break;
            // Example: a key hashing to 4119229439 whose text equals entry -702356221 produces
            // KeyedHandler090. If the hash matches and the text does not, the result is
            // FallbackHandler, never a neighbouring handler type.
            case 4119229439u:
                if (key == StringTable.GetString(-702356221)) {
                    return new KeyedHandler090(name, content);
                }
                break;
            case 3748513642u:
                if (key == StringTable.GetString(-702287254)) {
                    return new KeyedHandler091(name, content);
                }
                break;
            case 154498453u:
                if (key == StringTable.GetString(-702294281)) {
                    return new KeyedHandler092(name, content);
                }
                break;
            case 1283297819u:
                if (key == StringTable.GetString(-702379531)) {
                    return new KeyedHandler093(name, content);
                }
                break;
            case 2378736196u:
                if (key == StringTable.GetString(-702379750)) {
                    return new KeyedHandler094(name, content);
                }
                break;
            case 1706478630u:
                if (key == StringTable.GetString(-702379280)) {
                    return new KeyedHandler095(name, content);
                }
                break;
            case 732521339u:
                if (key == StringTable.GetString(-702292519)) {
                    return new KeyedHandler096(name, content);
                }
                break;
            case 107203118u:
                if (key == StringTable.GetString(-702317114)) {
                    return new KeyedHandler097(name, content);
                }
                break;
            case 2591907865u:
                if (key == StringTable.GetString(-702294737)) {
                    return new KeyedHandler098(name, content);
                }
                break;
            case 3708969055u:
                if (key == StringTable.GetString(-702331751)) {
                    return new KeyedHandler099(name, content);
                }
                break;
            // The method never returns null on any path, because every exit is a new expression. A
            // matching key always yields its keyed type, and anything else yields FallbackHandler.
            case 2797886853u:
                if (key == StringTable.GetString(-702317977)) {
                    return new KeyedHandler100(name, content);
                }
                break;
            case 2454833954u:
                if (key == StringTable.GetString(-702318311)) {
                    return new KeyedHandler101(name, content);
                }
                break;
            case 4236521830u:
                if (key == StringTable.GetString(-702318303)) {
                    return new KeyedHandler102(name, content);
                }
                break;
            case 267276875u:
                if (key == StringTable.GetString(-702294168)) {
                    return new KeyedHandler103(name, content);
                }
                break;
            case 955616807u:
                if (key == StringTable.GetString(-702317873)) {
                    return new KeyedHandler104(name, content);
                }
                break;
            case 659427984u:
                if (key == StringTable.GetString(-702315568)) {
                    return new KeyedHandler105(name, content);
                }
                break;
            case 549768767u:
                if (key == StringTable.GetString(-702287267)) {
                    return new KeyedHandler106(name, content);
                }
                break;
            case 2492700003u:
                if (key == StringTable.GetString(-702355714)) {
                    return new KeyedHandler107(name, content);
                }
                break;
            case 4284404126u:
                if (key == StringTable.GetString(-702287313)) {
                    return new KeyedHandler108(name, content);
                }
                break;
            case 554684378u:
                if (key == StringTable.GetString(-702319254)) {
                    return new KeyedHandler109(name, content);
                }
                break;
            case 3958883620u:
                if (key == StringTable.GetString(-702355748)) {
                    return new KeyedHandler110(name, content);
                }
                break;
            case 252494808u:
                if (key == StringTable.GetString(-702287297)) {
                    return new KeyedHandler111(name, content);
                }
                break;
            case 219030440u:
                if (key == StringTable.GetString(-702287352)) {
                    return new KeyedHandler112(name, content);
                }
                break;
            case 3247228931u:
                if (key == StringTable.GetString(-702287333)) {
                    return new KeyedHandler113(name, content);
                }
                break;
            case 2678663022u:
                if (key == StringTable.GetString(-702355793)) {
                    return new KeyedHandler114(name, content);
                }
                break;
            case 3114108242u:
                if (key == StringTable.GetString(-702294117)) {
                    return new KeyedHandler115(name, content);
                }
                break;
            case 4059566081u:
                if (key == StringTable.GetString(-702355786)) {
                    return new KeyedHandler116(name, content);
                }
                break;
            case 81975555u:
                if (key == StringTable.GetString(-702355823)) {
                    return new KeyedHandler117(name, content);
                }
                break;
            case 273915262u:
                if (key == StringTable.GetString(-702355854)) {
                    return new KeyedHandler118(name, content);
                }
                break;
            case 3159058002u:
                if (key == StringTable.GetString(-702355877)) {
                    return new KeyedHandler119(name, content);
                }
                break;
            // Example: a key hashing to 3585981250 and equal to entry -702286875 yields
            // KeyedHandler120. A section is chosen by one hash value and guarded by one string, so
            // each key string maps to at most one handler type.
            case 3585981250u:
                if (key == StringTable.GetString(-702286875)) {
                    return new KeyedHandler120(name, content);
                }
                break;
            case 3649187291u:
                if (key == StringTable.GetString(-702355929)) {
                    return new KeyedHandler121(name, content);
                }
                break;
            case 3592775152u:
                if (key == StringTable.GetString(-702357020)) {
                    return new KeyedHandler122(name, content);
                }
                break;
            case 1484657832u:
                if (key == StringTable.GetString(-702355913)) {
                    return new KeyedHandler123(name, content);
                }
                break;
            case 3707516755u:
                if (key == StringTable.GetString(-702355938)) {
                    return new KeyedHandler124(name, content);
                }
                break;
            case 3643849909u:
                if (key == StringTable.GetString(-702357420)) {
                    return new KeyedHandler125(name, content);
                }
                break;
            case 1677788725u:
                if (key == StringTable.GetString(-702357453)) {
                    return new KeyedHandler126(name, content);
                }
                break;
            case 926444256u:
                if (key == StringTable.GetString(-702295486)) {
                    return new KeyedHandler127(name, content);
                }
                break;
            case 3959037154u:
                if (key == StringTable.GetString(-702355459)) {
                    return new KeyedHandler128(name, content);
                }
                break;
            case 1492745177u:
                if (key == StringTable.GetString(-702355505)) {
                    return new KeyedHandler129(name, content);
                }
                break;
            case 1350505131u:
                if (key == StringTable.GetString(-702355489)) {
                    return new KeyedHandler130(name, content);
                }
                break;
            case 2115482277u:
                if (key == StringTable.GetString(-702355550)) {
                    return new KeyedHandler131(name, content);
                }
                break;
            case 2908277915u:
                if (key == StringTable.GetString(-702317957)) {
                    return new KeyedHandler132(name, content);
                }
                break;
            case 2985620881u:
                if (key == StringTable.GetString(-702355580)) {
                    return new KeyedHandler133(name, content);
                }
                break;
            case 1859705916u:
                if (key == StringTable.GetString(-702355585)) {
                    return new KeyedHandler134(name, content);
                }
                break;
            case 1480392903u:
                if (key == StringTable.GetString(-702355630)) {
                    return new KeyedHandler135(name, content);
                }
                break;
            case 2860688845u:
                if (key == StringTable.GetString(-702339183)) {
                    return new KeyedHandler136(name, content);
                }
                break;
            case 1226656623u:
                if (key == StringTable.GetString(-702355707)) {
                    return new KeyedHandler137(name, content);
                }
                break;
            case 1333179994u:
                if (key == StringTable.GetString(-702355223)) {
                    return new KeyedHandler138(name, content);
                }
                break;
            case 542604909u:
                if (key == StringTable.GetString(-702317348)) {
                    return new KeyedHandler139(name, content);
                }
                break;
            // A handler type appears in exactly one section, so renaming or replacing
            // KeyedHandler140 means editing only this return. Keys for other sections cannot
            // produce it.
            case 2463011635u:
                if (key == StringTable.GetString(-702317400)) {
                    return new KeyedHandler140(name, content);
                }
                break;
            case 4140728147u:
                if (key == StringTable.GetString(-702317387)) {
                    return new KeyedHandler141(name, content);
                }
                break;
            case 3119462523u:
                if (key == StringTable.GetString(-702339565)) {
                    return new KeyedHandler142(name, content);
                }
                break;
            case 2251650999u:
                if (key == StringTable.GetString(-702355214)) {
                    return new KeyedHandler143(name, content);
                }
                break;
            case 3815769476u:
                if (key == StringTable.GetString(-702355243)) {
                    return new KeyedHandler144(name, content);
                }
                break;
            case 3497308387u:
                if (key == StringTable.GetString(-702293914)) {
                    return new KeyedHandler145(name, content);
                }
                break;
            case 148008489u:
                if (key == StringTable.GetString(-702355268)) {
                    return new KeyedHandler146(name, content);
                }
                break;
            case 2852774676u:
                if (key == StringTable.GetString(-702316623)) {
                    return new KeyedHandler147(name, content);
                }
                break;
            case 3966004175u:
                if (key == StringTable.GetString(-702355328)) {
                    return new KeyedHandler148(name, content);
                }
                break;
            case 209028307u:
                if (key == StringTable.GetString(-702293851)) {
                    return new KeyedHandler149(name, content);
                }
                break;
            case 334234278u:
                if (key == StringTable.GetString(-702355356)) {
                    return new KeyedHandler150(name, content);
                }
                break;
            case 306900080u:
                if (key == StringTable.GetString(-702286854)) {
                    return new KeyedHandler151(name, content);
                }
                break;
            case 2425137969u:
                if (key == StringTable.GetString(-702286348)) {
                    return new KeyedHandler152(name, content);
                }
                break;
            case 1071079425u:
                if (key == StringTable.GetString(-702355377)) {
                    return new KeyedHandler153(name, content);
                }
                break;
            case 1247877842u:
                if (key == StringTable.GetString(-702316944)) {
                    return new KeyedHandler154(name, content);
                }
                break;
            case 3769371381u:
                if (key == StringTable.GetString(-702286899)) {
                    return new KeyedHandler155(name, content);
                }
                break;
            case 2451117840u:
                if (key == StringTable.GetString(-702355366)) {
                    return new KeyedHandler156(name, content);
                }
                break;
            case 2030565676u:
                if (key == StringTable.GetString(-702355403)) {
                    return new KeyedHandler157(name, content);
                }
                break;
            case 3614522491u:
                if (key == StringTable.GetString(-702286964)) {
                    return new KeyedHandler158(name, content);
                }
                break;
            case 2416839281u:
                if (key == StringTable.GetString(-702286975)) {
                    return new KeyedHandler159(name, content);
                }
                break;
            // Example: hash 1306599407 together with text equal to entry -702286995 produces
            // KeyedHandler160. Any other text with that hash falls to FallbackHandler through the
            // break below.
            case 1306599407u:
                if (key == StringTable.GetString(-702286995)) {
                    return new KeyedHandler160(name, content);
                }
                break;
            case 1177978080u:
                if (key == StringTable.GetString(-702286977)) {
                    return new KeyedHandler161(name, content);
                }
                break;
            case 823368261u:
                if (key == StringTable.GetString(-702287030)) {
                    return new KeyedHandler162(name, content);
                }
                break;
            case 725314354u:
                if (key == StringTable.GetString(-702346497)) {
                    return new KeyedHandler163(name, content);
                }
                break;
            case 148971457u:
                if (key == StringTable.GetString(-702294621)) {
                    return new KeyedHandler164(name, content);
                }
                break;
            case 2858775631u:
                if (key == StringTable.GetString(-702294465)) {
                    return new KeyedHandler165(name, content);
                }
                break;
            case 863171135u:
                if (key == StringTable.GetString(-702355430)) {
                    return new KeyedHandler166(name, content);
                }
                break;
            case 2061052792u:
                if (key == StringTable.GetString(-702320871)) {
                    return new KeyedHandler167(name, content);
                }
                break;
            case 3133968552u:
                if (key == StringTable.GetString(-702287013)) {
                    return new KeyedHandler168(name, content);
                }
                break;
            case 2506791029u:
                if (key == StringTable.GetString(-702354965)) {
                    return new KeyedHandler169(name, content);
                }
                break;
            case 1135704940u:
                if (key == StringTable.GetString(-702354955)) {
                    return new KeyedHandler170(name, content);
                }
                break;
            case 4217129302u:
                if (key == StringTable.GetString(-702355029)) {
                    return new KeyedHandler171(name, content);
                }
                break;
            case 901321448u:
                if (key == StringTable.GetString(-702355046)) {
                    return new KeyedHandler172(name, content);
                }
                break;
            case 3435279781u:
                if (key == StringTable.GetString(-702355082)) {
                    return new KeyedHandler173(name, content);
                }
                break;
            case 2941675018u:
                if (key == StringTable.GetString(-702355129)) {
                    return new KeyedHandler174(name, content);
                }
                break;
            case 492953459u:
                if (key == StringTable.GetString(-702355113)) {
                    return new KeyedHandler175(name, content);
                }
                break;
            case 1359394732u:
                if (key == StringTable.GetString(-702347481)) {
                    return new KeyedHandler176(name, content);
                }
                break;
            case 2657269932u:
                if (key == StringTable.GetString(-702347516)) {
                    return new KeyedHandler177(name, content);
                }
                break;
            case 3474881315u:
                if (key == StringTable.GetString(-702294064)) {
                    return new KeyedHandler178(name, content);
                }
                break;
            case 3923808616u:
                if (key == StringTable.GetString(-702340752)) {
                    return new KeyedHandler179(name, content);
                }
                break;
            // Callers can tell an unknown key from a known one only by the returned type. An
            // unmatched key raises no exception and returns no null from this method's own code,
            // just a FallbackHandler.
            case 3017653616u:
                if (key == StringTable.GetString(-702355147)) {
                    return new KeyedHandler180(name, content);
                }
                break;
            case 2157316278u:
                if (key == StringTable.GetString(-702287084)) {
                    return new KeyedHandler181(name, content);
                }
                break;
            case 1555623813u:
                if (key == StringTable.GetString(-702355196)) {
                    return new KeyedHandler182(name, content);
                }
                break;
            case 3551435658u:
                if (key == StringTable.GetString(-702355184)) {
                    return new KeyedHandler183(name, content);
                }
                break;
            case 3975754638u:
                if (key == StringTable.GetString(-702286614)) {
                    return new KeyedHandler184(name, content);
                }
                break;
            case 317295078u:
                if (key == StringTable.GetString(-702354691)) {
                    return new KeyedHandler185(name, content);
                }
                break;
            case 2876783500u:
                if (key == StringTable.GetString(-702286601)) {
                    return new KeyedHandler186(name, content);
                }
                break;
            case 3391345689u:
                if (key == StringTable.GetString(-702286654)) {
                    return new KeyedHandler187(name, content);
                }
                break;
            case 1930946483u:
                if (key == StringTable.GetString(-702354737)) {
                    return new KeyedHandler188(name, content);
                }
                break;
            case 1466694928u:
                if (key == StringTable.GetString(-702286674)) {
                    return new KeyedHandler189(name, content);
                }
                break;
            case 932645411u:
                if (key == StringTable.GetString(-702354725)) {
                    return new KeyedHandler190(name, content);
                }
                break;
            case 3027848916u:
                if (key == StringTable.GetString(-702354782)) {
                    return new KeyedHandler191(name, content);
                }
                break;
            case 2393169011u:
                if (key == StringTable.GetString(-702354806)) {
                    return new KeyedHandler192(name, content);
                }
                break;
            case 1165722346u:
                if (key == StringTable.GetString(-702354798)) {
                    return new KeyedHandler193(name, content);
                }
                break;
            case 948046534u:
                if (key == StringTable.GetString(-702340022)) {
                    return new KeyedHandler194(name, content);
                }
                break;
            case 2138492413u:
                if (key == StringTable.GetString(-702354825)) {
                    return new KeyedHandler195(name, content);
                }
                break;
            case 406140934u:
                if (key == StringTable.GetString(-702318395)) {
                    return new KeyedHandler196(name, content);
                }
                break;
            case 2756086891u:
                if (key == StringTable.GetString(-702339975)) {
                    return new KeyedHandler197(name, content);
                }
                break;
            case 1887753101u:
                if (key == StringTable.GetString(-702354853)) {
                    return new KeyedHandler198(name, content);
                }
                break;
            case 2310863738u:
                if (key == StringTable.GetString(-702354897)) {
                    return new KeyedHandler199(name, content);
                }
                break;
            // Example: a key with hash 495842171 and text matching entry -702354887 yields
            // KeyedHandler200. The comparison is a full string equality, not a prefix or pattern
            // test, so longer keys that begin with the same text do not match.
            case 495842171u:
                if (key == StringTable.GetString(-702354887)) {
                    return new KeyedHandler200(name, content);
                }
                break;
            case 3174189745u:
                if (key == StringTable.GetString(-702293021)) {
                    return new KeyedHandler201(name, content);
                }
                break;
            case 3892907833u:
                if (key == StringTable.GetString(-702354940)) {
                    return new KeyedHandler202(name, content);
                }
                break;
            case 2168030451u:
                if (key == StringTable.GetString(-702354922)) {
                    return new KeyedHandler203(name, content);
                }
                break;
            case 2471448074u:
                if (key == StringTable.GetString(-702286715)) {
                    return new KeyedHandler204(name, content);
                }
                break;
            case 3820403181u:
                if (key == StringTable.GetString(-702354464)) {
                    return new KeyedHandler205(name, content);
                }
                break;
            case 1752005876u:
                if (key == StringTable.GetString(-702354447)) {
                    return new KeyedHandler206(name, content);
                }
                break;
            case 2410903929u:
                if (key == StringTable.GetString(-702354517)) {
                    return new KeyedHandler207(name, content);
                }
                break;
            case 3963006193u:
                if (key == StringTable.GetString(-702347276)) {
                    return new KeyedHandler208(name, content);
                }
                break;
            case 3208954952u:
                if (key == StringTable.GetString(-702339143)) {
                    return new KeyedHandler209(name, content);
                }
                break;
            case 1966713825u:
                if (key == StringTable.GetString(-702354554)) {
                    return new KeyedHandler210(name, content);
                }
                break;
            case 3433336435u:
                if (key == StringTable.GetString(-702294667)) {
                    return new KeyedHandler211(name, content);
                }
                break;
            case 3924485135u:
                if (key == StringTable.GetString(-702317949)) {
                    return new KeyedHandler212(name, content);
                }
                break;
            case 708094685u:
                if (key == StringTable.GetString(-702354542)) {
                    return new KeyedHandler213(name, content);
                }
                break;
            case 3606555187u:
                if (key == StringTable.GetString(-702354561)) {
                    return new KeyedHandler214(name, content);
                }
                break;
            case 3630296576u:
                if (key == StringTable.GetString(-702354617)) {
                    return new KeyedHandler215(name, content);
                }
                break;
            case 2279214210u:
                if (key == StringTable.GetString(-702294256)) {
                    return new KeyedHandler216(name, content);
                }
                break;
            case 2270283895u:
                if (key == StringTable.GetString(-702354642)) {
                    return new KeyedHandler217(name, content);
                }
                break;
            case 1541930496u:
                if (key == StringTable.GetString(-702294202)) {
                    return new KeyedHandler218(name, content);
                }
                break;
            case 1354172335u:
                if (key == StringTable.GetString(-702294232)) {
                    return new KeyedHandler219(name, content);
                }
                break;
            // Example: a key hashing to 3669891332 and equal to entry -702354677 returns
            // KeyedHandler220. The handler gets the caller's name argument, not the key, so the
            // key string itself is not handed on to the handler.
            case 3669891332u:
                if (key == StringTable.GetString(-702354677)) {
                    return new KeyedHandler220(name, content);
                }
                break;
            case 2571796248u:
                if (key == StringTable.GetString(-702354208)) {
                    return new KeyedHandler221(name, content);
                }
                break;
            case 2028154341u:
                if (key == StringTable.GetString(-702293314)) {
                    return new KeyedHandler222(name, content);
                }
                break;
            case 268382745u:
                if (key == StringTable.GetString(-702342580)) {
                    return new KeyedHandler223(name, content);
                }
                break;
            case 2446352719u:
                if (key == StringTable.GetString(-702293946)) {
                    return new KeyedHandler224(name, content);
                }
                break;
            case 329283364u:
                if (key == StringTable.GetString(-702293883)) {
                    return new KeyedHandler225(name, content);
                }
                break;
            case 4284084733u:
                if (key == StringTable.GetString(-702354185)) {
                    return new KeyedHandler226(name, content);
                }
                break;
            case 2687402434u:
                if (key == StringTable.GetString(-702374258)) {
                    return new KeyedHandler227(name, content);
                }
                break;
            case 1229476984u:
                if (key == StringTable.GetString(-702354238)) {
                    return new KeyedHandler228(name, content);
                }
                break;
            case 3305035399u:
                if (key == StringTable.GetString(-702354257)) {
                    return new KeyedHandler229(name, content);
                }
                break;
            case 540962730u:
                if (key == StringTable.GetString(-702354246)) {
                    return new KeyedHandler230(name, content);
                }
                break;
            case 188903673u:
                if (key == StringTable.GetString(-702354289)) {
                    return new KeyedHandler231(name, content);
                }
                break;
            case 597743964u:
                if (key == StringTable.GetString(-702295554)) {
                    return new KeyedHandler232(name, content);
                }
                break;
            case 525892986u:
                if (key == StringTable.GetString(-702354282)) {
                    return new KeyedHandler233(name, content);
                }
                break;
            case 2165716418u:
                if (key == StringTable.GetString(-702338059)) {
                    return new KeyedHandler234(name, content);
                }
                break;
            case 2550477024u:
                if (key == StringTable.GetString(-702338105)) {
                    return new KeyedHandler235(name, content);
                }
                break;
            case 3762413813u:
                if (key == StringTable.GetString(-702319713)) {
                    return new KeyedHandler236(name, content);
                }
                break;
            case 2521208490u:
                if (key == StringTable.GetString(-702332062)) {
                    return new KeyedHandler237(name, content);
                }
                break;
            case 2759912352u:
                if (key == StringTable.GetString(-702332092)) {
                    return new KeyedHandler238(name, content);
                }
                break;
            case 4107331715u:
                if (key == StringTable.GetString(-702338522)) {
                    return new KeyedHandler239(name, content);
                }
                break;
            // Example: hash 237178867 with text equal to entry -702338511 returns KeyedHandler240.
            // As in every section, a mismatch here does not retry other entries; break goes
            // straight to the fallback.
            case 237178867u:
                if (key == StringTable.GetString(-702338511)) {
                    return new KeyedHandler240(name, content);
                }
                break;
            case 1808779572u:
                if (key == StringTable.GetString(-702319775)) {
                    return new KeyedHandler241(name, content);
                }
                break;
            case 3985917679u:
                if (key == StringTable.GetString(-702331980)) {
                    return new KeyedHandler242(name, content);
                }
                break;
            case 633956169u:
                if (key == StringTable.GetString(-702332001)) {
                    return new KeyedHandler243(name, content);
                }
                break;
            case 4169882269u:
                if (key == StringTable.GetString(-702319786)) {
                    return new KeyedHandler244(name, content);
                }
                break;
            case 2551242756u:
                if (key == StringTable.GetString(-702319804)) {
                    return new KeyedHandler245(name, content);
                }
                break;
            case 687964865u:
                if (key == StringTable.GetString(-702316767)) {
                    return new KeyedHandler246(name, content);
                }
                break;
            case 2725776009u:
                if (key == StringTable.GetString(-702354308)) {
                    return new KeyedHandler247(name, content);
                }
                break;
            case 1088932025u:
                if (key == StringTable.GetString(-702354320)) {
                    return new KeyedHandler248(name, content);
                }
                break;
            case 657121830u:
                if (key == StringTable.GetString(-702354365)) {
                    return new KeyedHandler249(name, content);
                }
                break;
            case 1918389196u:
                if (key == StringTable.GetString(-702354385)) {
                    return new KeyedHandler250(name, content);
                }
                break;
            case 1773307532u:
                if (key == StringTable.GetString(-702354377)) {
                    return new KeyedHandler251(name, content);
                }
                break;
            case 3543982537u:
                if (key == StringTable.GetString(-702295067)) {
                    return new KeyedHandler252(name, content);
                }
                break;
            case 4119427620u:
                if (key == StringTable.GetString(-702292530)) {
                    return new KeyedHandler253(name, content);
                }
                break;
            // Numerically close constants, such as 27291521 here and 28234001 in the next section,
            // are unrelated keys. Nearness of hash values says nothing about how similar the key
            // strings are.
            case 27291521u:
                if (key == StringTable.GetString(-702354431)) {
                    return new KeyedHandler254(name, content);
                }
                break;
            case 28234001u:
                if (key == StringTable.GetString(-702317067)) {
                    return new KeyedHandler255(name, content);
                }
                break;
            case 1771179877u:
                if (key == StringTable.GetString(-702353938)) {
                    return new KeyedHandler256(name, content);
                }
                break;
            case 2024235403u:
                if (key == StringTable.GetString(-702353949)) {
                    return new KeyedHandler257(name, content);
                }
                break;
            case 546301725u:
                if (key == StringTable.GetString(-702353984)) {
                    return new KeyedHandler258(name, content);
                }
                break;
            case 3855511152u:
                if (key == StringTable.GetString(-702353968)) {
                    return new KeyedHandler259(name, content);
                }
                break;
            // Example: a key hashing to 316221203 whose text equals entry -702354013 yields
            // KeyedHandler260. The same key with different letter case fails the ordinal
            // comparison and ends as FallbackHandler.
            case 316221203u:
                if (key == StringTable.GetString(-702354013)) {
                    return new KeyedHandler260(name, content);
                }
                break;
            case 450102617u:
                if (key == StringTable.GetString(-702354020)) {
                    return new KeyedHandler261(name, content);
                }
                break;
            case 3948737961u:
                if (key == StringTable.GetString(-702354051)) {
                    return new KeyedHandler262(name, content);
                }
                break;
            case 1726133626u:
                if (key == StringTable.GetString(-702354081)) {
                    return new KeyedHandler263(name, content);
                }
                break;
            case 1535303043u:
                if (key == StringTable.GetString(-702354113)) {
                    return new KeyedHandler264(name, content);
                }
                break;
            case 127652482u:
                if (key == StringTable.GetString(-702286700)) {
                    return new KeyedHandler265(name, content);
                }
                break;
            case 99919169u:
                if (key == StringTable.GetString(-702292704)) {
                    return new KeyedHandler266(name, content);
                }
                break;
            case 596351755u:
                if (key == StringTable.GetString(-702354169)) {
                    return new KeyedHandler267(name, content);
                }
                break;
            case 2041122471u:
                if (key == StringTable.GetString(-702286747)) {
                    return new KeyedHandler268(name, content);
                }
                break;
            case 425970638u:
                if (key == StringTable.GetString(-702354157)) {
                    return new KeyedHandler269(name, content);
                }
                break;
            case 883380135u:
                if (key == StringTable.GetString(-702292566)) {
                    return new KeyedHandler270(name, content);
                }
                break;
            case 2876269101u:
                if (key == StringTable.GetString(-702353668)) {
                    return new KeyedHandler271(name, content);
                }
                break;
            case 2789833231u:
                if (key == StringTable.GetString(-702339496)) {
                    return new KeyedHandler272(name, content);
                }
                break;
            case 2802900028u:
                if (key == StringTable.GetString(-702313333)) {
                    return new KeyedHandler273(name, content);
                }
                break;
            case 2653096150u:
                if (key == StringTable.GetString(-702353714)) {
                    return new KeyedHandler274(name, content);
                }
                break;
            case 2159630385u:
                if (key == StringTable.GetString(-702353712)) {
                    return new KeyedHandler275(name, content);
                }
                break;
            case 742030163u:
                if (key == StringTable.GetString(-702286753)) {
                    return new KeyedHandler276(name, content);
                }
                break;
            case 2134373861u:
                if (key == StringTable.GetString(-702286812)) {
                    return new KeyedHandler277(name, content);
                }
                break;
            case 3459197220u:
                if (key == StringTable.GetString(-702353757)) {
                    return new KeyedHandler278(name, content);
                }
                break;
            case 786459023u:
                if (key == StringTable.GetString(-702353778)) {
                    return new KeyedHandler279(name, content);
                }
                break;
            // Example: hash 2502958641 with text equal to entry -702286839 returns
            // KeyedHandler280. A key with that hash but other text reaches break and then the
            // fallback, like in every other section.
            case 2502958641u:
                if (key == StringTable.GetString(-702286839)) {
                    return new KeyedHandler280(name, content);
                }
                break;
            case 4184975451u:
                if (key == StringTable.GetString(-702347001)) {
                    return new KeyedHandler281(name, content);
                }
                break;
            case 501918024u:
                if (key == StringTable.GetString(-702316555)) {
                    return new KeyedHandler282(name, content);
                }
                break;
            case 1008097718u:
                if (key == StringTable.GetString(-702340794)) {
                    return new KeyedHandler283(name, content);
                }
                break;
            case 2508680735u:
                if (key == StringTable.GetString(-702286795)) {
                    return new KeyedHandler284(name, content);
                }
                break;
            case 787794385u:
                if (key == StringTable.GetString(-702286359)) {
                    return new KeyedHandler285(name, content);
                }
                break;
            case 2922416369u:
                if (key == StringTable.GetString(-702353789)) {
                    return new KeyedHandler286(name, content);
                }
                break;
            case 1449133453u:
                if (key == StringTable.GetString(-702353811)) {
                    return new KeyedHandler287(name, content);
                }
                break;
            case 824710200u:
                if (key == StringTable.GetString(-702342200)) {
                    return new KeyedHandler288(name, content);
                }
                break;
            // Last section: hash 2148321084 with text equal to entry -702286821 yields
            // KeyedHandler289. A mismatch here also takes break, leaves the switch and reaches the
            // fallback, which is the only code after the switch.
            case 2148321084u:
                if (key == StringTable.GetString(-702286821)) {
                    return new KeyedHandler289(name, content);
                }
                break;
        }
        // Reached when no section's constant equals the hash, or when the selected section's
        // comparison failed. FallbackHandler is built with no arguments, so the caller's name and
        // content are dropped on this path. A new instance is returned on every call.
        return new FallbackHandler();
    }
}
