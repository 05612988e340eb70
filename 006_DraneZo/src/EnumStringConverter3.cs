/*
 * Converts between ExternalReference.AccessModifier members and their text names without holding
 * any name text in this class: each name is fetched from StringDecoder2.GetString by an integer
 * key at the moment it is needed. ToName maps a member to its decoded name through one flat
 * switch. It returns null for Value191 and throws for any value outside the listed members.
 * TryParse and TryParseIgnoreCase work in the other direction. They switch first on the input's
 * length, then on one character at a fixed index chosen per length, and only then compare the
 * whole input with one to four decoded candidates. The class holds no fields, so no method depends
 * on another having run first.
 */
using System;

/// <summary>
/// Static and internal, with no fields. Every result is computed from the argument and
/// StringDecoder2 at call time, so a given member or name gives the same answer on each call as
/// long as StringDecoder2 returns the same text for the same key. Keys act as opaque handles here:
/// the class never inspects or combines them, it only passes them to GetString and compares or
/// returns what comes back.
/// </summary>
internal static class EnumStringConverter3 {
    /// <summary>
    /// Looks the member up in a switch and returns the decoded string for its key, so a call costs
    /// one jump plus one GetString call. A value outside the named members, such as an integer cast
    /// to the enum type that equals none of them, reaches the default case and throws
    /// ArgumentException rather than returning null. Null is left for Value191 alone. To turn names
    /// back into members, use TryParse, whose comparisons use these same keys for most members. For
    /// example, Value0's key here is the one TryParse compares under its three-character 'n'
    /// branch.
    /// </summary>
    public static string ToName(ExternalReference.AccessModifier value) {
        ExternalReference.AccessModifier key = value;
        // Cases are listed in member-number order, not key order. That order has no effect on the
        // result, because a switch on enum constants jumps straight to the matching label. A new
        // member needs a case of its own here, or ToName throws for it from the default case. It
        // also needs a matching comparison in both parse methods, placed under the right length
        // and dispatch character, or it can be formatted but not parsed.
        switch (key) {
            // Value0's key is the one the three-character 'n' branch of both parse methods
            // compares against. Value1's key appears under the four-character 'n' branch, so
            // formatting either member and parsing the result back lands in those branches.
            case ExternalReference.AccessModifier.Value0: return StringDecoder2.GetString(1580711277);
            case ExternalReference.AccessModifier.Value1: return StringDecoder2.GetString(1580699529);
            case ExternalReference.AccessModifier.Value2: return StringDecoder2.GetString(1580273738);
            case ExternalReference.AccessModifier.Value3: return StringDecoder2.GetString(1580679174);
            // Value4 and Value5 both have keys that TryParse checks under its six-character
            // branch, at index 3 labels 'b' and 't' respectively. Their names therefore have six
            // characters, with those letters in the fourth position.
            case ExternalReference.AccessModifier.Value4: return StringDecoder2.GetString(1580722396);
            case ExternalReference.AccessModifier.Value5: return StringDecoder2.GetString(1580722214);
            case ExternalReference.AccessModifier.Value6: return StringDecoder2.GetString(1580722229);
            // Value7's key is compared in TryParse's seven-character 'h' branch.
            // TryParseIgnoreCase compares Value7 against a different key, 1580296123, so the
            // case-sensitive and case-insensitive paths decode different strings for this member.
            case ExternalReference.AccessModifier.Value7: return StringDecoder2.GetString(1580274463);
            case ExternalReference.AccessModifier.Value8: return StringDecoder2.GetString(1580274477);
            case ExternalReference.AccessModifier.Value9: return StringDecoder2.GetString(1580274492);
            case ExternalReference.AccessModifier.Value10: return StringDecoder2.GetString(1580274483);
            case ExternalReference.AccessModifier.Value11: return StringDecoder2.GetString(1580274651);
            case ExternalReference.AccessModifier.Value12: return StringDecoder2.GetString(1580274659);
            case ExternalReference.AccessModifier.Value13: return StringDecoder2.GetString(1580274567);
            case ExternalReference.AccessModifier.Value14: return StringDecoder2.GetString(1580274606);
            // Value15 is the only member whose key appears in TryParse's 22-character branch. That
            // branch has no inner character switch, because one candidate needs no narrowing.
            case ExternalReference.AccessModifier.Value15: return StringDecoder2.GetString(1580274609);
            case ExternalReference.AccessModifier.Value16: return StringDecoder2.GetString(1580274260);
            case ExternalReference.AccessModifier.Value17: return StringDecoder2.GetString(1580274300);
            case ExternalReference.AccessModifier.Value18: return StringDecoder2.GetString(1580274180);
            case ExternalReference.AccessModifier.Value19: return StringDecoder2.GetString(1580274216);
            case ExternalReference.AccessModifier.Value20: return StringDecoder2.GetString(1580274237);
            case ExternalReference.AccessModifier.Value21: return StringDecoder2.GetString(1580274380);
            case ExternalReference.AccessModifier.Value22: return StringDecoder2.GetString(1580274393);
            case ExternalReference.AccessModifier.Value23: return StringDecoder2.GetString(1580274404);
            case ExternalReference.AccessModifier.Value24: return StringDecoder2.GetString(1580274417);
            case ExternalReference.AccessModifier.Value25: return StringDecoder2.GetString(1580722426);
            case ExternalReference.AccessModifier.Value26: return StringDecoder2.GetString(1580722406);
            case ExternalReference.AccessModifier.Value27: return StringDecoder2.GetString(1580274333);
            case ExternalReference.AccessModifier.Value28: return StringDecoder2.GetString(1580274320);
            case ExternalReference.AccessModifier.Value29: return StringDecoder2.GetString(1580274367);
            case ExternalReference.AccessModifier.Value30: return StringDecoder2.GetString(1580277064);
            case ExternalReference.AccessModifier.Value31: return StringDecoder2.GetString(1580277083);
            case ExternalReference.AccessModifier.Value32: return StringDecoder2.GetString(1580277089);
            case ExternalReference.AccessModifier.Value33: return StringDecoder2.GetString(1580277004);
            case ExternalReference.AccessModifier.Value34: return StringDecoder2.GetString(1580277013);
            case ExternalReference.AccessModifier.Value35: return StringDecoder2.GetString(1580277024);
            case ExternalReference.AccessModifier.Value36: return StringDecoder2.GetString(1580277192);
            case ExternalReference.AccessModifier.Value37: return StringDecoder2.GetString(1580277207);
            case ExternalReference.AccessModifier.Value38: return StringDecoder2.GetString(1580277244);
            case ExternalReference.AccessModifier.Value39: return StringDecoder2.GetString(1580277131);
            case ExternalReference.AccessModifier.Value40: return StringDecoder2.GetString(1580277139);
            case ExternalReference.AccessModifier.Value41: return StringDecoder2.GetString(1580277177);
            case ExternalReference.AccessModifier.Value42: return StringDecoder2.GetString(1580276806);
            case ExternalReference.AccessModifier.Value43: return StringDecoder2.GetString(1580276847);
            case ExternalReference.AccessModifier.Value44: return StringDecoder2.GetString(1580276832);
            case ExternalReference.AccessModifier.Value45: return StringDecoder2.GetString(1580276852);
            case ExternalReference.AccessModifier.Value46: return StringDecoder2.GetString(1580276742);
            case ExternalReference.AccessModifier.Value47: return StringDecoder2.GetString(1580276757);
            case ExternalReference.AccessModifier.Value48: return StringDecoder2.GetString(1580276773);
            case ExternalReference.AccessModifier.Value49: return StringDecoder2.GetString(1580276789);
            case ExternalReference.AccessModifier.Value50: return StringDecoder2.GetString(1580276928);
            case ExternalReference.AccessModifier.Value51: return StringDecoder2.GetString(1580276968);
            case ExternalReference.AccessModifier.Value52: return StringDecoder2.GetString(1580276984);
            case ExternalReference.AccessModifier.Value53: return StringDecoder2.GetString(1580276870);
            case ExternalReference.AccessModifier.Value54: return StringDecoder2.GetString(1580276908);
            case ExternalReference.AccessModifier.Value55: return StringDecoder2.GetString(1580276922);
            case ExternalReference.AccessModifier.Value56: return StringDecoder2.GetString(1580277578);
            case ExternalReference.AccessModifier.Value57: return StringDecoder2.GetString(1580277590);
            case ExternalReference.AccessModifier.Value58: return StringDecoder2.GetString(1580277603);
            case ExternalReference.AccessModifier.Value59: return StringDecoder2.GetString(1580277515);
            case ExternalReference.AccessModifier.Value60: return StringDecoder2.GetString(1580277527);
            // Value61's key, 1580581612, is reused unchanged by both parse methods in their
            // seven-character 's' groups. Whatever that string decodes to is therefore matched the
            // same way with or without case folding, provided lowering leaves it unchanged.
            case ExternalReference.AccessModifier.Value61: return StringDecoder2.GetString(1580581612);
            case ExternalReference.AccessModifier.Value62: return StringDecoder2.GetString(1580277546);
            case ExternalReference.AccessModifier.Value63: return StringDecoder2.GetString(1580277563);
            case ExternalReference.AccessModifier.Value64: return StringDecoder2.GetString(1580277703);
            case ExternalReference.AccessModifier.Value65: return StringDecoder2.GetString(1580277741);
            case ExternalReference.AccessModifier.Value66: return StringDecoder2.GetString(1580277749);
            case ExternalReference.AccessModifier.Value67: return StringDecoder2.GetString(1580277633);
            case ExternalReference.AccessModifier.Value68: return StringDecoder2.GetString(1580277679);
            case ExternalReference.AccessModifier.Value69: return StringDecoder2.GetString(1580277686);
            case ExternalReference.AccessModifier.Value70: return StringDecoder2.GetString(1580277343);
            case ExternalReference.AccessModifier.Value71: return StringDecoder2.GetString(1580277359);
            case ExternalReference.AccessModifier.Value72: return StringDecoder2.GetString(1580277366);
            case ExternalReference.AccessModifier.Value73: return StringDecoder2.GetString(1580277250);
            case ExternalReference.AccessModifier.Value74: return StringDecoder2.GetString(1580277291);
            case ExternalReference.AccessModifier.Value75: return StringDecoder2.GetString(1580277296);
            // Value76's key is one of the three keys checked for three-character inputs, under the
            // first-character label 'c' in both parse methods.
            case ExternalReference.AccessModifier.Value76: return StringDecoder2.GetString(1580277442);
            case ExternalReference.AccessModifier.Value77: return StringDecoder2.GetString(1580277460);
            case ExternalReference.AccessModifier.Value78: return StringDecoder2.GetString(1580277477);
            case ExternalReference.AccessModifier.Value79: return StringDecoder2.GetString(1580277489);
            case ExternalReference.AccessModifier.Value80: return StringDecoder2.GetString(1580277376);
            case ExternalReference.AccessModifier.Value81: return StringDecoder2.GetString(1580277421);
            case ExternalReference.AccessModifier.Value82: return StringDecoder2.GetString(1580277411);
            case ExternalReference.AccessModifier.Value83: return StringDecoder2.GetString(1580276046);
            case ExternalReference.AccessModifier.Value84: return StringDecoder2.GetString(1580276061);
            case ExternalReference.AccessModifier.Value85: return StringDecoder2.GetString(1580276048);
            case ExternalReference.AccessModifier.Value86: return StringDecoder2.GetString(1580276088);
            case ExternalReference.AccessModifier.Value87: return StringDecoder2.GetString(1580275968);
            case ExternalReference.AccessModifier.Value88: return StringDecoder2.GetString(1580275984);
            case ExternalReference.AccessModifier.Value89: return StringDecoder2.GetString(1580276005);
            case ExternalReference.AccessModifier.Value90: return StringDecoder2.GetString(1580276030);
            case ExternalReference.AccessModifier.Value91: return StringDecoder2.GetString(1580276171);
            case ExternalReference.AccessModifier.Value92: return StringDecoder2.GetString(1580276179);
            case ExternalReference.AccessModifier.Value93: return StringDecoder2.GetString(1580276222);
            case ExternalReference.AccessModifier.Value94: return StringDecoder2.GetString(1580276101);
            case ExternalReference.AccessModifier.Value95: return StringDecoder2.GetString(1580276112);
            case ExternalReference.AccessModifier.Value96: return StringDecoder2.GetString(1580276157);
            case ExternalReference.AccessModifier.Value97: return StringDecoder2.GetString(1580275784);
            case ExternalReference.AccessModifier.Value98: return StringDecoder2.GetString(1580275797);
            case ExternalReference.AccessModifier.Value99: return StringDecoder2.GetString(1580275809);
            case ExternalReference.AccessModifier.Value100: return StringDecoder2.GetString(1580275827);
            case ExternalReference.AccessModifier.Value101: return StringDecoder2.GetString(1580275716);
            case ExternalReference.AccessModifier.Value102: return StringDecoder2.GetString(1580596760);
            case ExternalReference.AccessModifier.Value103: return StringDecoder2.GetString(1580275731);
            case ExternalReference.AccessModifier.Value104: return StringDecoder2.GetString(1580275747);
            case ExternalReference.AccessModifier.Value105: return StringDecoder2.GetString(1580275763);
            case ExternalReference.AccessModifier.Value106: return StringDecoder2.GetString(1580275932);
            case ExternalReference.AccessModifier.Value107: return StringDecoder2.GetString(1580275948);
            case ExternalReference.AccessModifier.Value108: return StringDecoder2.GetString(1580275939);
            case ExternalReference.AccessModifier.Value109: return StringDecoder2.GetString(1580275855);
            case ExternalReference.AccessModifier.Value110: return StringDecoder2.GetString(1580275843);
            case ExternalReference.AccessModifier.Value111: return StringDecoder2.GetString(1580275858);
            case ExternalReference.AccessModifier.Value112: return StringDecoder2.GetString(1580275875);
            case ExternalReference.AccessModifier.Value113: return StringDecoder2.GetString(1580276559);
            case ExternalReference.AccessModifier.Value114: return StringDecoder2.GetString(1580276575);
            case ExternalReference.AccessModifier.Value115: return StringDecoder2.GetString(1580276590);
            case ExternalReference.AccessModifier.Value116: return StringDecoder2.GetString(1580276601);
            case ExternalReference.AccessModifier.Value117: return StringDecoder2.GetString(1580276495);
            case ExternalReference.AccessModifier.Value118: return StringDecoder2.GetString(1580276511);
            case ExternalReference.AccessModifier.Value119: return StringDecoder2.GetString(1580374304);
            case ExternalReference.AccessModifier.Value120: return StringDecoder2.GetString(1580276520);
            case ExternalReference.AccessModifier.Value121: return StringDecoder2.GetString(1580276535);
            case ExternalReference.AccessModifier.Value122: return StringDecoder2.GetString(1580276683);
            case ExternalReference.AccessModifier.Value123: return StringDecoder2.GetString(1580276702);
            case ExternalReference.AccessModifier.Value124: return StringDecoder2.GetString(1580276713);
            case ExternalReference.AccessModifier.Value125: return StringDecoder2.GetString(1580276729);
            case ExternalReference.AccessModifier.Value126: return StringDecoder2.GetString(1580276621);
            case ExternalReference.AccessModifier.Value127: return StringDecoder2.GetString(1580276610);
            case ExternalReference.AccessModifier.Value128: return StringDecoder2.GetString(1580276653);
            case ExternalReference.AccessModifier.Value129: return StringDecoder2.GetString(1580276668);
            case ExternalReference.AccessModifier.Value130: return StringDecoder2.GetString(1580276303);
            case ExternalReference.AccessModifier.Value131: return StringDecoder2.GetString(1580276317);
            case ExternalReference.AccessModifier.Value132: return StringDecoder2.GetString(1580276332);
            case ExternalReference.AccessModifier.Value133: return StringDecoder2.GetString(1580276351);
            case ExternalReference.AccessModifier.Value134: return StringDecoder2.GetString(1580276237);
            case ExternalReference.AccessModifier.Value135: return StringDecoder2.GetString(1580276224);
            case ExternalReference.AccessModifier.Value136: return StringDecoder2.GetString(1580276269);
            case ExternalReference.AccessModifier.Value137: return StringDecoder2.GetString(1580276284);
            case ExternalReference.AccessModifier.Value138: return StringDecoder2.GetString(1580276430);
            case ExternalReference.AccessModifier.Value139: return StringDecoder2.GetString(1580276443);
            case ExternalReference.AccessModifier.Value140: return StringDecoder2.GetString(1580276456);
            case ExternalReference.AccessModifier.Value141: return StringDecoder2.GetString(1580276469);
            case ExternalReference.AccessModifier.Value142: return StringDecoder2.GetString(1580276358);
            case ExternalReference.AccessModifier.Value143: return StringDecoder2.GetString(1580276375);
            case ExternalReference.AccessModifier.Value144: return StringDecoder2.GetString(1580276387);
            case ExternalReference.AccessModifier.Value145: return StringDecoder2.GetString(1580276403);
            case ExternalReference.AccessModifier.Value146: return StringDecoder2.GetString(1580295495);
            case ExternalReference.AccessModifier.Value147: return StringDecoder2.GetString(1580295514);
            case ExternalReference.AccessModifier.Value148: return StringDecoder2.GetString(1580295531);
            case ExternalReference.AccessModifier.Value149: return StringDecoder2.GetString(1580295540);
            case ExternalReference.AccessModifier.Value150: return StringDecoder2.GetString(1580295428);
            case ExternalReference.AccessModifier.Value151: return StringDecoder2.GetString(1580295450);
            case ExternalReference.AccessModifier.Value152: return StringDecoder2.GetString(1580295456);
            case ExternalReference.AccessModifier.Value153: return StringDecoder2.GetString(1580295474);
            case ExternalReference.AccessModifier.Value154: return StringDecoder2.GetString(1580295640);
            case ExternalReference.AccessModifier.Value155: return StringDecoder2.GetString(1580295656);
            case ExternalReference.AccessModifier.Value156: return StringDecoder2.GetString(1580295671);
            case ExternalReference.AccessModifier.Value157: return StringDecoder2.GetString(1580295558);
            case ExternalReference.AccessModifier.Value158: return StringDecoder2.GetString(1580295575);
            case ExternalReference.AccessModifier.Value159: return StringDecoder2.GetString(1580295591);
            case ExternalReference.AccessModifier.Value160: return StringDecoder2.GetString(1580295611);
            case ExternalReference.AccessModifier.Value161: return StringDecoder2.GetString(1580295240);
            case ExternalReference.AccessModifier.Value162: return StringDecoder2.GetString(1580295262);
            case ExternalReference.AccessModifier.Value163: return StringDecoder2.GetString(1580295273);
            // Value164's key, 1580653454, is checked under the three-character 's' branch in both
            // parse methods, so this member has one of the three shortest names handled.
            case ExternalReference.AccessModifier.Value164: return StringDecoder2.GetString(1580653454);
            case ExternalReference.AccessModifier.Value165: return StringDecoder2.GetString(1580295285);
            case ExternalReference.AccessModifier.Value166: return StringDecoder2.GetString(1580295173);
            case ExternalReference.AccessModifier.Value167: return StringDecoder2.GetString(1580295189);
            case ExternalReference.AccessModifier.Value168: return StringDecoder2.GetString(1580295200);
            case ExternalReference.AccessModifier.Value169: return StringDecoder2.GetString(1580295220);
            case ExternalReference.AccessModifier.Value170: return StringDecoder2.GetString(1580295360);
            case ExternalReference.AccessModifier.Value171: return StringDecoder2.GetString(1580295376);
            case ExternalReference.AccessModifier.Value172: return StringDecoder2.GetString(1580295398);
            case ExternalReference.AccessModifier.Value173: return StringDecoder2.GetString(1580295412);
            case ExternalReference.AccessModifier.Value174: return StringDecoder2.GetString(1580295306);
            case ExternalReference.AccessModifier.Value175: return StringDecoder2.GetString(1580295320);
            case ExternalReference.AccessModifier.Value176: return StringDecoder2.GetString(1580295342);
            case ExternalReference.AccessModifier.Value177: return StringDecoder2.GetString(1580295356);
            case ExternalReference.AccessModifier.Value178: return StringDecoder2.GetString(1580296008);
            case ExternalReference.AccessModifier.Value179: return StringDecoder2.GetString(1580296020);
            case ExternalReference.AccessModifier.Value180: return StringDecoder2.GetString(1580296041);
            case ExternalReference.AccessModifier.Value181: return StringDecoder2.GetString(1580296062);
            case ExternalReference.AccessModifier.Value182: return StringDecoder2.GetString(1580295946);
            case ExternalReference.AccessModifier.Value183: return StringDecoder2.GetString(1580295959);
            case ExternalReference.AccessModifier.Value184: return StringDecoder2.GetString(1580295971);
            case ExternalReference.AccessModifier.Value185: return StringDecoder2.GetString(1580296143);
            case ExternalReference.AccessModifier.Value186: return StringDecoder2.GetString(1580296152);
            case ExternalReference.AccessModifier.Value187: return StringDecoder2.GetString(1580296169);
            case ExternalReference.AccessModifier.Value188: return StringDecoder2.GetString(1580296184);
            // Value189's key is matched in TryParse only when index 3 of a six-character input is
            // uppercase 'Z'. TryParseIgnoreCase uses the lowercase 'z' label with a separate key,
            // 1580296100, for the same member.
            case ExternalReference.AccessModifier.Value189: return StringDecoder2.GetString(1580296068);
            // Value190 is the last member that ToName gives a name. Its key is compared in
            // TryParse's twelve-character 't' branch, and TryParseIgnoreCase uses a different key
            // for it in the same length and label.
            case ExternalReference.AccessModifier.Value190: return StringDecoder2.GetString(1580296091);
            // Value191 is the only listed member with no name: ToName returns null for it instead
            // of throwing, so callers must test for null before using the result. Both parse
            // methods still map the string from key 1580666726 to Value191 in their ten-character
            // 'l' branch. No ToName case returns that key, so Value191 turned into a name by this
            // method and parsed back does not come back as Value191.
            case ExternalReference.AccessModifier.Value191: return null;
            // Reached for any underlying value that matches none of the case labels above, for
            // example an integer cast to the enum type that names no member. The message text
            // comes from key 1580446610 and is decoded only on this path, so normal calls never
            // pay for it.
            default: throw new System.ArgumentException(StringDecoder2.GetString(1580446610));
        }
    }

    /// <summary>
    /// Matches the input exactly. C# string == is ordinal, so the comparison is case-sensitive and
    /// does not depend on culture. The length switch and the inner character switch only pick which
    /// few decoded candidates to compare. An input whose length or dispatch character has no case
    /// costs no GetString call, and a full match costs at most four. On success, result is set and
    /// true is returned at once. Every failing path ends at the shared exit at the bottom of the
    /// method.
    /// </summary>
    public static bool TryParse(string name, out ExternalReference.AccessModifier result) {
        // The if has no braces, so it guards the whole switch that follows. A null name skips the
        // switch and goes straight to the exit that sets result to the default value and returns
        // false, so null never throws here. Without this check, reading name.Length would throw
        // NullReferenceException.
        if (name != null)
        switch (name.Length) {
            // Three-character inputs are split by their first character. For example, an input
            // starting with 'n' is compared only with the key ToName returns for Value0. An input
            // starting with a letter other than c, n or s leaves the inner switch with no
            // comparison and fails.
            case 3:
                switch (name[0]) {
                    // Compared against the same key ToName uses for Value76. The break after a
                    // failed comparison leaves only the character switch. The break that follows
                    // it then leaves the length switch, so a miss always reaches the shared
                    // failure exit rather than falling into another length's case.
                    case 'c': if (name == StringDecoder2.GetString(1580277442)) { result = ExternalReference.AccessModifier.Value76; return true; }
                              break;
                    // Value0 is matched only by a three-character input starting with lowercase
                    // 'n'. With this exact method, an input that starts with uppercase 'N' fails
                    // at the inner switch.
                    case 'n': if (name == StringDecoder2.GetString(1580711277)) { result = ExternalReference.AccessModifier.Value0; return true; }
                              break;
                    case 's': if (name == StringDecoder2.GetString(1580653454)) { result = ExternalReference.AccessModifier.Value164; return true; }
                              break;
                }
                break;
            // Four-character inputs are also split by first character. Six letters have
            // candidates, and 'f' is the only letter with two.
            case 4:
                switch (name[0]) {
                    case 'b': if (name == StringDecoder2.GetString(1580276847)) { result = ExternalReference.AccessModifier.Value43; return true; }
                              break;
                    // Both 'f' candidates are tried in order, Value88 then Value89, and the first
                    // equal one wins. The second GetString call happens only when the first
                    // comparison fails.
                    case 'f': if (name == StringDecoder2.GetString(1580275984)) { result = ExternalReference.AccessModifier.Value88; return true; }
                              if (name == StringDecoder2.GetString(1580276005)) { result = ExternalReference.AccessModifier.Value89; return true; }
                              break;
                    case 'g': if (name == StringDecoder2.GetString(1580275827)) { result = ExternalReference.AccessModifier.Value100; return true; }
                              break;
                    case 'n': if (name == StringDecoder2.GetString(1580699529)) { result = ExternalReference.AccessModifier.Value1; return true; }
                              break;
                    case 'v': if (name == StringDecoder2.GetString(1580296020)) { result = ExternalReference.AccessModifier.Value179; return true; }
                              break;
                    case 'w': if (name == StringDecoder2.GetString(1580274216)) { result = ExternalReference.AccessModifier.Value19; return true; }
                              break;
                }
                break;
            // Six-character inputs are split by the fourth character, index 3, not the first. The
            // index chosen per length is a rule the data depends on. A member listed under a label
            // can only be matched if its decoded name has that label's character at that index. If
            // it does not, any input equal to the name is routed to a different label and never
            // compared.
            case 6:
                switch (name[3]) {
                    // The label is uppercase 'Z', so in this exact-match method only inputs with
                    // an uppercase Z at index 3 can reach Value189. TryParseIgnoreCase keeps the
                    // same member under lowercase 'z' with a different key.
                    case 'Z': if (name == StringDecoder2.GetString(1580296068)) { result = ExternalReference.AccessModifier.Value189; return true; }
                              break;
                    // Two six-character members share 'a' at index 3, Value122 and Value146, and
                    // are compared in that order.
                    case 'a': if (name == StringDecoder2.GetString(1580276683)) { result = ExternalReference.AccessModifier.Value122; return true; }
                              if (name == StringDecoder2.GetString(1580295495)) { result = ExternalReference.AccessModifier.Value146; return true; }
                              break;
                    case 'b': if (name == StringDecoder2.GetString(1580722396)) { result = ExternalReference.AccessModifier.Value4; return true; }
                              break;
                    case 'c': if (name == StringDecoder2.GetString(1580277527)) { result = ExternalReference.AccessModifier.Value60; return true; }
                              break;
                    case 'g': if (name == StringDecoder2.GetString(1580273738)) { result = ExternalReference.AccessModifier.Value2; return true; }
                              break;
                    case 'h': if (name == StringDecoder2.GetString(1580722229)) { result = ExternalReference.AccessModifier.Value6; return true; }
                              break;
                    case 'i': if (name == StringDecoder2.GetString(1580276742)) { result = ExternalReference.AccessModifier.Value46; return true; }
                              break;
                    case 'l': if (name == StringDecoder2.GetString(1580274333)) { result = ExternalReference.AccessModifier.Value27; return true; }
                              break;
                    // Value9 and Value134 share 'p' at index 3. A six-character input with 'p'
                    // there that matches neither costs two GetString calls.
                    case 'p': if (name == StringDecoder2.GetString(1580274492)) { result = ExternalReference.AccessModifier.Value9; return true; }
                              if (name == StringDecoder2.GetString(1580276237)) { result = ExternalReference.AccessModifier.Value134; return true; }
                              break;
                    case 'r': if (name == StringDecoder2.GetString(1580275948)) { result = ExternalReference.AccessModifier.Value107; return true; }
                              break;
                    case 's': if (name == StringDecoder2.GetString(1580722426)) { result = ExternalReference.AccessModifier.Value25; return true; }
                              break;
                    // Three members share 't' at index 3: Value5, Value83 and Value84. They are
                    // compared one after another, so an input of this shape that matches none
                    // costs three GetString calls before failing.
                    case 't': if (name == StringDecoder2.GetString(1580722214)) { result = ExternalReference.AccessModifier.Value5; return true; }
                              if (name == StringDecoder2.GetString(1580276046)) { result = ExternalReference.AccessModifier.Value83; return true; }
                              if (name == StringDecoder2.GetString(1580276061)) { result = ExternalReference.AccessModifier.Value84; return true; }
                              break;
                }
                break;
            // Five-character inputs go back to first-character dispatch. The length cases are not
            // in ascending order in the source, and that order has no effect, because the switch
            // jumps directly to the label equal to name.Length.
            case 5:
                switch (name[0]) {
                    case 'b': if (name == StringDecoder2.GetString(1580276832)) { result = ExternalReference.AccessModifier.Value44; return true; }
                              break;
                    case 'h': if (name == StringDecoder2.GetString(1580275855)) { result = ExternalReference.AccessModifier.Value109; return true; }
                              break;
                    case 'i': if (name == StringDecoder2.GetString(1580722406)) { result = ExternalReference.AccessModifier.Value26; return true; }
                              break;
                    case 'm': if (name == StringDecoder2.GetString(1580276535)) { result = ExternalReference.AccessModifier.Value121; return true; }
                              break;
                    case 'o': if (name == StringDecoder2.GetString(1580276729)) { result = ExternalReference.AccessModifier.Value125; return true; }
                              break;
                    case 'r': if (name == StringDecoder2.GetString(1580276403)) { result = ExternalReference.AccessModifier.Value145; return true; }
                              break;
                    case 's': if (name == StringDecoder2.GetString(1580295591)) { result = ExternalReference.AccessModifier.Value159; return true; }
                              break;
                    // Value3 and Value168 share the first letter 't' among five-character names.
                    // Value3's key is the one ToName uses, so formatting Value3 and parsing the
                    // result lands here.
                    case 't': if (name == StringDecoder2.GetString(1580679174)) { result = ExternalReference.AccessModifier.Value3; return true; }
                              if (name == StringDecoder2.GetString(1580295200)) { result = ExternalReference.AccessModifier.Value168; return true; }
                              break;
                }
                break;
            // Seven-character inputs are split by their last character, index 6. The digits 1
            // through 6 each select a single member, Value171 to Value176 in that order, so these
            // six members are told apart by the final character before any string is decoded.
            case 7:
                switch (name[6]) {
                    case '1': if (name == StringDecoder2.GetString(1580295376)) { result = ExternalReference.AccessModifier.Value171; return true; }
                              break;
                    case '2': if (name == StringDecoder2.GetString(1580295398)) { result = ExternalReference.AccessModifier.Value172; return true; }
                              break;
                    case '3': if (name == StringDecoder2.GetString(1580295412)) { result = ExternalReference.AccessModifier.Value173; return true; }
                              break;
                    case '4': if (name == StringDecoder2.GetString(1580295306)) { result = ExternalReference.AccessModifier.Value174; return true; }
                              break;
                    case '5': if (name == StringDecoder2.GetString(1580295320)) { result = ExternalReference.AccessModifier.Value175; return true; }
                              break;
                    case '6': if (name == StringDecoder2.GetString(1580295342)) { result = ExternalReference.AccessModifier.Value176; return true; }
                              break;
                    // Uppercase 'D' at index 6 leads to Value81, and the lowercase 'd' case below
                    // leads to Value161. Letter case already decides the branch at dispatch time
                    // here.
                    case 'D': if (name == StringDecoder2.GetString(1580277421)) { result = ExternalReference.AccessModifier.Value81; return true; }
                              break;
                    case 'd': if (name == StringDecoder2.GetString(1580295240)) { result = ExternalReference.AccessModifier.Value161; return true; }
                              break;
                    // Value119 and Value150 share 'e' at index 6. Value119's key, 1580374304, is
                    // reused by TryParseIgnoreCase in the same position.
                    case 'e': if (name == StringDecoder2.GetString(1580374304)) { result = ExternalReference.AccessModifier.Value119; return true; }
                              if (name == StringDecoder2.GetString(1580295428)) { result = ExternalReference.AccessModifier.Value150; return true; }
                              break;
                    case 'h': if (name == StringDecoder2.GetString(1580274463)) { result = ExternalReference.AccessModifier.Value7; return true; }
                              break;
                    // Four candidates share 's' at index 6: Value61, Value116, Value130 and
                    // Value133. This is one of the largest groups in the method, alongside the 'd'
                    // and 'r' groups of the nine-character branch. An input of this shape that
                    // matches none costs four GetString calls.
                    case 's': if (name == StringDecoder2.GetString(1580581612)) { result = ExternalReference.AccessModifier.Value61; return true; }
                              if (name == StringDecoder2.GetString(1580276601)) { result = ExternalReference.AccessModifier.Value116; return true; }
                              if (name == StringDecoder2.GetString(1580276303)) { result = ExternalReference.AccessModifier.Value130; return true; }
                              if (name == StringDecoder2.GetString(1580276351)) { result = ExternalReference.AccessModifier.Value133; return true; }
                              break;
                }
                break;
            // Ten-character inputs are split by index 3. This branch is the only place where
            // TryParse can produce Value191.
            case 10:
                switch (name[3]) {
                    case 'D': if (name == StringDecoder2.GetString(1580274477)) { result = ExternalReference.AccessModifier.Value8; return true; }
                              break;
                    case 'b': if (name == StringDecoder2.GetString(1580274237)) { result = ExternalReference.AccessModifier.Value20; return true; }
                              break;
                    case 'e': if (name == StringDecoder2.GetString(1580276668)) { result = ExternalReference.AccessModifier.Value129; return true; }
                              break;
                    // Value114 and Value115 share 'h' at index 3. Both keys are reused unchanged
                    // by TryParseIgnoreCase, one of the few ten-character groups where that holds.
                    case 'h': if (name == StringDecoder2.GetString(1580276575)) { result = ExternalReference.AccessModifier.Value114; return true; }
                              if (name == StringDecoder2.GetString(1580276590)) { result = ExternalReference.AccessModifier.Value115; return true; }
                              break;
                    case 'i': if (name == StringDecoder2.GetString(1580276702)) { result = ExternalReference.AccessModifier.Value123; return true; }
                              break;
                    case 'l': if (name == StringDecoder2.GetString(1580296169)) { result = ExternalReference.AccessModifier.Value187; return true; }
                              // Value191 is returned for the string from key 1580666726, which is
                              // not among ToName's keys. Because ToName returns null for Value191,
                              // this parse result can only come from text obtained some other way.
                              if (name == StringDecoder2.GetString(1580666726)) { result = ExternalReference.AccessModifier.Value191; return true; }
                              break;
                    // Value127 and Value128 share 'm' at index 3 and are compared in that order.
                    case 'm': if (name == StringDecoder2.GetString(1580276610)) { result = ExternalReference.AccessModifier.Value127; return true; }
                              if (name == StringDecoder2.GetString(1580276653)) { result = ExternalReference.AccessModifier.Value128; return true; }
                              break;
                    case 'o': if (name == StringDecoder2.GetString(1580277489)) { result = ExternalReference.AccessModifier.Value79; return true; }
                              break;
                    case 'p': if (name == StringDecoder2.GetString(1580276269)) { result = ExternalReference.AccessModifier.Value136; return true; }
                              break;
                    case 'r': if (name == StringDecoder2.GetString(1580295262)) { result = ExternalReference.AccessModifier.Value162; return true; }
                              break;
                    case 's': if (name == StringDecoder2.GetString(1580275843)) { result = ExternalReference.AccessModifier.Value110; return true; }
                              break;
                    case 't': if (name == StringDecoder2.GetString(1580276317)) { result = ExternalReference.AccessModifier.Value131; return true; }
                              if (name == StringDecoder2.GetString(1580276332)) { result = ExternalReference.AccessModifier.Value132; return true; }
                              break;
                    case 'w': if (name == StringDecoder2.GetString(1580295671)) { result = ExternalReference.AccessModifier.Value156; return true; }
                              break;
                    // A ten-character input reaches Value30 only with 'y' at index 3.
                    // TryParseIgnoreCase uses the same label but a different key for this member.
                    case 'y': if (name == StringDecoder2.GetString(1580277064)) { result = ExternalReference.AccessModifier.Value30; return true; }
                              break;
                }
                break;
            // Seventeen-character inputs are split by index 5. TryParseIgnoreCase splits the same
            // length by index 8, so the members are grouped differently in the two methods.
            case 17:
                switch (name[5]) {
                    case 'B': if (name == StringDecoder2.GetString(1580277024)) { result = ExternalReference.AccessModifier.Value35; return true; }
                              break;
                    // Value11 and Value17 share uppercase 'T' at index 5. In TryParseIgnoreCase
                    // they share 'n' at index 8 instead, so the pairing is kept while the dispatch
                    // position changes.
                    case 'T': if (name == StringDecoder2.GetString(1580274651)) { result = ExternalReference.AccessModifier.Value11; return true; }
                              if (name == StringDecoder2.GetString(1580274300)) { result = ExternalReference.AccessModifier.Value17; return true; }
                              break;
                    case 'W': if (name == StringDecoder2.GetString(1580277131)) { result = ExternalReference.AccessModifier.Value39; return true; }
                              break;
                    case 'e': if (name == StringDecoder2.GetString(1580277603)) { result = ExternalReference.AccessModifier.Value58; return true; }
                              break;
                    case 'f': if (name == StringDecoder2.GetString(1580276928)) { result = ExternalReference.AccessModifier.Value50; return true; }
                              break;
                    // Value10 and Value16 share 'h' at index 5, and TryParseIgnoreCase pairs them
                    // again under 'k' at index 8.
                    case 'h': if (name == StringDecoder2.GetString(1580274483)) { result = ExternalReference.AccessModifier.Value10; return true; }
                              if (name == StringDecoder2.GetString(1580274260)) { result = ExternalReference.AccessModifier.Value16; return true; }
                              break;
                    case 'r': if (name == StringDecoder2.GetString(1580276171)) { result = ExternalReference.AccessModifier.Value91; return true; }
                              break;
                    // Value85 and Value86 share 's' at index 5. Ordering within a group only
                    // affects how many strings are decoded before a match, not which member is
                    // returned, unless two keys decode to equal text.
                    case 's': if (name == StringDecoder2.GetString(1580276048)) { result = ExternalReference.AccessModifier.Value85; return true; }
                              if (name == StringDecoder2.GetString(1580276088)) { result = ExternalReference.AccessModifier.Value86; return true; }
                              break;
                    case 't': if (name == StringDecoder2.GetString(1580277741)) { result = ExternalReference.AccessModifier.Value65; return true; }
                              break;
                }
                break;
            // Only two members have 21-character names, told apart by index 13 being uppercase 'L'
            // or 'S'. TryParseIgnoreCase uses the lowercase labels and different keys for both.
            case 21:
                switch (name[13]) {
                    case 'L': if (name == StringDecoder2.GetString(1580274180)) { result = ExternalReference.AccessModifier.Value18; return true; }
                              break;
                    case 'S': if (name == StringDecoder2.GetString(1580274659)) { result = ExternalReference.AccessModifier.Value12; return true; }
                              break;
                }
                break;
            // Eighteen-character inputs are split by index 3, and each of the four labels holds
            // exactly one member, so a matching input costs a single GetString call.
            case 18:
                switch (name[3]) {
                    case 'a': if (name == StringDecoder2.GetString(1580277359)) { result = ExternalReference.AccessModifier.Value71; return true; }
                              break;
                    case 'c': if (name == StringDecoder2.GetString(1580274606)) { result = ExternalReference.AccessModifier.Value14; return true; }
                              break;
                    case 'n': if (name == StringDecoder2.GetString(1580274567)) { result = ExternalReference.AccessModifier.Value13; return true; }
                              break;
                    case 'p': if (name == StringDecoder2.GetString(1580277679)) { result = ExternalReference.AccessModifier.Value68; return true; }
                              break;
                }
                break;
            // Twelve-character inputs are split by index 7. The uppercase labels B, L, N, P, R and
            // S are kept apart from the lowercase ones. For example, Value57 under 'L' and Value21
            // under 'l' are in different groups here but share one group in TryParseIgnoreCase.
            case 12:
                switch (name[7]) {
                    case 'B': if (name == StringDecoder2.GetString(1580295946)) { result = ExternalReference.AccessModifier.Value182; return true; }
                              break;
                    case 'L': if (name == StringDecoder2.GetString(1580277590)) { result = ExternalReference.AccessModifier.Value57; return true; }
                              break;
                    // Value140 and Value141 share uppercase 'N' at index 7, and TryParseIgnoreCase
                    // groups them under lowercase 'n'.
                    case 'N': if (name == StringDecoder2.GetString(1580276456)) { result = ExternalReference.AccessModifier.Value140; return true; }
                              if (name == StringDecoder2.GetString(1580276469)) { result = ExternalReference.AccessModifier.Value141; return true; }
                              break;
                    case 'P': if (name == StringDecoder2.GetString(1580276112)) { result = ExternalReference.AccessModifier.Value95; return true; }
                              break;
                    case 'R': if (name == StringDecoder2.GetString(1580275784)) { result = ExternalReference.AccessModifier.Value97; return true; }
                              break;
                    case 'S': if (name == StringDecoder2.GetString(1580276430)) { result = ExternalReference.AccessModifier.Value138; return true; }
                              break;
                    case 'a': if (name == StringDecoder2.GetString(1580276224)) { result = ExternalReference.AccessModifier.Value135; return true; }
                              break;
                    case 'c': if (name == StringDecoder2.GetString(1580276030)) { result = ExternalReference.AccessModifier.Value90; return true; }
                              break;
                    case 'f': if (name == StringDecoder2.GetString(1580276511)) { result = ExternalReference.AccessModifier.Value118; return true; }
                              break;
                    case 'h': if (name == StringDecoder2.GetString(1580295531)) { result = ExternalReference.AccessModifier.Value148; return true; }
                              break;
                    case 'i': if (name == StringDecoder2.GetString(1580274367)) { result = ExternalReference.AccessModifier.Value29; return true; }
                              break;
                    // Value21 and Value105 share lowercase 'l' at index 7. The case-insensitive
                    // method adds Value57 to this group because lowering merges its 'L' into 'l'.
                    case 'l': if (name == StringDecoder2.GetString(1580274380)) { result = ExternalReference.AccessModifier.Value21; return true; }
                              if (name == StringDecoder2.GetString(1580275763)) { result = ExternalReference.AccessModifier.Value105; return true; }
                              break;
                    case 'm': if (name == StringDecoder2.GetString(1580274404)) { result = ExternalReference.AccessModifier.Value23; return true; }
                              break;
                    case 'o': if (name == StringDecoder2.GetString(1580296143)) { result = ExternalReference.AccessModifier.Value185; return true; }
                              break;
                    case 's': if (name == StringDecoder2.GetString(1580277376)) { result = ExternalReference.AccessModifier.Value80; return true; }
                              break;
                    case 't': if (name == StringDecoder2.GetString(1580296091)) { result = ExternalReference.AccessModifier.Value190; return true; }
                              break;
                }
                break;
            // Fourteen-character inputs are split by index 7 here and by index 9 in
            // TryParseIgnoreCase, so none of the groupings below carry over directly.
            case 14:
                switch (name[7]) {
                    case 'D': if (name == StringDecoder2.GetString(1580276179)) { result = ExternalReference.AccessModifier.Value92; return true; }
                              break;
                    // Value93 and Value94 share uppercase 'M' at index 7. In TryParseIgnoreCase
                    // they sit together with Value96 under 'd' at index 9.
                    case 'M': if (name == StringDecoder2.GetString(1580276222)) { result = ExternalReference.AccessModifier.Value93; return true; }
                              if (name == StringDecoder2.GetString(1580276101)) { result = ExternalReference.AccessModifier.Value94; return true; }
                              break;
                    case 'R': if (name == StringDecoder2.GetString(1580276157)) { result = ExternalReference.AccessModifier.Value96; return true; }
                              break;
                    case 'S': if (name == StringDecoder2.GetString(1580274393)) { result = ExternalReference.AccessModifier.Value22; return true; }
                              break;
                    case 'T': if (name == StringDecoder2.GetString(1580276520)) { result = ExternalReference.AccessModifier.Value120; return true; }
                              break;
                    case 'a': if (name == StringDecoder2.GetString(1580277013)) { result = ExternalReference.AccessModifier.Value34; return true; }
                              break;
                    case 'c': if (name == StringDecoder2.GetString(1580274320)) { result = ExternalReference.AccessModifier.Value28; return true; }
                              break;
                    case 'e': if (name == StringDecoder2.GetString(1580295189)) { result = ExternalReference.AccessModifier.Value167; return true; }
                              break;
                    // Three members share 'i' at index 7: Value36, Value38 and Value82. Each is
                    // compared in turn, so a miss here costs three decodes.
                    case 'i': if (name == StringDecoder2.GetString(1580277192)) { result = ExternalReference.AccessModifier.Value36; return true; }
                              if (name == StringDecoder2.GetString(1580277244)) { result = ExternalReference.AccessModifier.Value38; return true; }
                              if (name == StringDecoder2.GetString(1580277411)) { result = ExternalReference.AccessModifier.Value82; return true; }
                              break;
                    case 'k': if (name == StringDecoder2.GetString(1580295656)) { result = ExternalReference.AccessModifier.Value155; return true; }
                              break;
                    case 'n': if (name == StringDecoder2.GetString(1580276789)) { result = ExternalReference.AccessModifier.Value49; return true; }
                              break;
                    case 'r': if (name == StringDecoder2.GetString(1580275716)) { result = ExternalReference.AccessModifier.Value101; return true; }
                              break;
                    case 's': if (name == StringDecoder2.GetString(1580277089)) { result = ExternalReference.AccessModifier.Value32; return true; }
                              break;
                }
                break;
            // Thirteen-character inputs are split by index 6. Uppercase 'E' and 'J' each hold one
            // member, and TryParseIgnoreCase moves those members to the lowercase labels.
            case 13:
                switch (name[6]) {
                    case 'E': if (name == StringDecoder2.GetString(1580274417)) { result = ExternalReference.AccessModifier.Value24; return true; }
                              break;
                    case 'J': if (name == StringDecoder2.GetString(1580275939)) { result = ExternalReference.AccessModifier.Value108; return true; }
                              break;
                    case 'a': if (name == StringDecoder2.GetString(1580275875)) { result = ExternalReference.AccessModifier.Value112; return true; }
                              break;
                    // Value59 and Value78 share 'c' at index 6 and are compared in that order.
                    case 'c': if (name == StringDecoder2.GetString(1580277515)) { result = ExternalReference.AccessModifier.Value59; return true; }
                              if (name == StringDecoder2.GetString(1580277477)) { result = ExternalReference.AccessModifier.Value78; return true; }
                              break;
                    // Three members share 'd' at index 6: Value143, Value177 and Value178.
                    // TryParseIgnoreCase keeps the same group but uses different keys for all
                    // three.
                    case 'd': if (name == StringDecoder2.GetString(1580276375)) { result = ExternalReference.AccessModifier.Value143; return true; }
                              if (name == StringDecoder2.GetString(1580295356)) { result = ExternalReference.AccessModifier.Value177; return true; }
                              if (name == StringDecoder2.GetString(1580296008)) { result = ExternalReference.AccessModifier.Value178; return true; }
                              break;
                    // Three members share 'g' at index 6: Value181, Value183 and Value184,
                    // compared in that order.
                    case 'g': if (name == StringDecoder2.GetString(1580296062)) { result = ExternalReference.AccessModifier.Value181; return true; }
                              if (name == StringDecoder2.GetString(1580295959)) { result = ExternalReference.AccessModifier.Value183; return true; }
                              if (name == StringDecoder2.GetString(1580295971)) { result = ExternalReference.AccessModifier.Value184; return true; }
                              break;
                    case 'h': if (name == StringDecoder2.GetString(1580295273)) { result = ExternalReference.AccessModifier.Value163; return true; }
                              break;
                    case 'i': if (name == StringDecoder2.GetString(1580296184)) { result = ExternalReference.AccessModifier.Value188; return true; }
                              break;
                    case 'l': if (name == StringDecoder2.GetString(1580295220)) { result = ExternalReference.AccessModifier.Value169; return true; }
                              break;
                    case 'm': if (name == StringDecoder2.GetString(1580277578)) { result = ExternalReference.AccessModifier.Value56; return true; }
                              break;
                    case 'r': if (name == StringDecoder2.GetString(1580277366)) { result = ExternalReference.AccessModifier.Value72; return true; }
                              break;
                    case 's': if (name == StringDecoder2.GetString(1580275797)) { result = ExternalReference.AccessModifier.Value98; return true; }
                              break;
                    // Value63 and Value66 share 't' at index 6. This is the last label of the
                    // thirteen-character branch. An input with any unlisted character at index 6
                    // fails without decoding.
                    case 't': if (name == StringDecoder2.GetString(1580277563)) { result = ExternalReference.AccessModifier.Value63; return true; }
                              if (name == StringDecoder2.GetString(1580277749)) { result = ExternalReference.AccessModifier.Value66; return true; }
                              break;
                }
                break;
            // Fifteen-character inputs are split by index 3. Only 'c' holds two members, Value53
            // and Value54. Every other label holds one.
            case 15:
                switch (name[3]) {
                    case 'c': if (name == StringDecoder2.GetString(1580276870)) { result = ExternalReference.AccessModifier.Value53; return true; }
                              if (name == StringDecoder2.GetString(1580276908)) { result = ExternalReference.AccessModifier.Value54; return true; }
                              break;
                    case 'd': if (name == StringDecoder2.GetString(1580295450)) { result = ExternalReference.AccessModifier.Value151; return true; }
                              break;
                    case 'f': if (name == StringDecoder2.GetString(1580277703)) { result = ExternalReference.AccessModifier.Value64; return true; }
                              break;
                    case 'i': if (name == StringDecoder2.GetString(1580277139)) { result = ExternalReference.AccessModifier.Value40; return true; }
                              break;
                    case 'l': if (name == StringDecoder2.GetString(1580277083)) { result = ExternalReference.AccessModifier.Value31; return true; }
                              break;
                    case 'm': if (name == StringDecoder2.GetString(1580276984)) { result = ExternalReference.AccessModifier.Value52; return true; }
                              break;
                    case 'n': if (name == StringDecoder2.GetString(1580277633)) { result = ExternalReference.AccessModifier.Value67; return true; }
                              break;
                    case 'r': if (name == StringDecoder2.GetString(1580295474)) { result = ExternalReference.AccessModifier.Value153; return true; }
                              break;
                }
                break;
            // Sixteen-character inputs are split by index 9. Uppercase I, L, M and O are separate
            // labels here, and in TryParseIgnoreCase lowering merges 'O' with 'o', putting Value42
            // and Value69 in one group.
            case 16:
                switch (name[9]) {
                    case 'I': if (name == StringDecoder2.GetString(1580277250)) { result = ExternalReference.AccessModifier.Value73; return true; }
                              break;
                    case 'L': if (name == StringDecoder2.GetString(1580277291)) { result = ExternalReference.AccessModifier.Value74; return true; }
                              break;
                    case 'M': if (name == StringDecoder2.GetString(1580277177)) { result = ExternalReference.AccessModifier.Value41; return true; }
                              break;
                    // Value42 is matched only with uppercase 'O' at index 9, while Value69 needs
                    // lowercase 'o' at that position. This exact method keeps them apart at
                    // dispatch.
                    case 'O': if (name == StringDecoder2.GetString(1580276806)) { result = ExternalReference.AccessModifier.Value42; return true; }
                              break;
                    case 'e': if (name == StringDecoder2.GetString(1580277207)) { result = ExternalReference.AccessModifier.Value37; return true; }
                              break;
                    case 'k': if (name == StringDecoder2.GetString(1580277004)) { result = ExternalReference.AccessModifier.Value33; return true; }
                              break;
                    case 'o': if (name == StringDecoder2.GetString(1580277686)) { result = ExternalReference.AccessModifier.Value69; return true; }
                              break;
                }
                break;
            // Eleven-character inputs return to first-character dispatch. Five letters have
            // candidates, with one member each.
            case 11:
                switch (name[0]) {
                    case 'b': if (name == StringDecoder2.GetString(1580276852)) { result = ExternalReference.AccessModifier.Value45; return true; }
                              break;
                    case 'c': if (name == StringDecoder2.GetString(1580277296)) { result = ExternalReference.AccessModifier.Value75; return true; }
                              break;
                    case 'f': if (name == StringDecoder2.GetString(1580275809)) { result = ExternalReference.AccessModifier.Value99; return true; }
                              break;
                    case 'p': if (name == StringDecoder2.GetString(1580276284)) { result = ExternalReference.AccessModifier.Value137; return true; }
                              break;
                    case 's': if (name == StringDecoder2.GetString(1580295456)) { result = ExternalReference.AccessModifier.Value152; return true; }
                              break;
                }
                break;
            // Nine-character inputs are split by index 3. The 'd' and 'r' labels hold four
            // candidates each, so those two groups cost the most decoding work on a miss.
            case 9:
                switch (name[3]) {
                    case 'a': if (name == StringDecoder2.GetString(1580295360)) { result = ExternalReference.AccessModifier.Value170; return true; }
                              break;
                    case 'c': if (name == StringDecoder2.GetString(1580276922)) { result = ExternalReference.AccessModifier.Value55; return true; }
                              break;
                    // Value48, Value103, Value104 and Value144 share 'd' at index 3.
                    // TryParseIgnoreCase reuses the last three keys and compares Value48 against a
                    // different one.
                    case 'd': if (name == StringDecoder2.GetString(1580276773)) { result = ExternalReference.AccessModifier.Value48; return true; }
                              if (name == StringDecoder2.GetString(1580275731)) { result = ExternalReference.AccessModifier.Value103; return true; }
                              if (name == StringDecoder2.GetString(1580275747)) { result = ExternalReference.AccessModifier.Value104; return true; }
                              if (name == StringDecoder2.GetString(1580276387)) { result = ExternalReference.AccessModifier.Value144; return true; }
                              break;
                    case 'e': if (name == StringDecoder2.GetString(1580276757)) { result = ExternalReference.AccessModifier.Value47; return true; }
                              break;
                    case 'h': if (name == StringDecoder2.GetString(1580276559)) { result = ExternalReference.AccessModifier.Value113; return true; }
                              break;
                    case 'i': if (name == StringDecoder2.GetString(1580276968)) { result = ExternalReference.AccessModifier.Value51; return true; }
                              break;
                    case 'l': if (name == StringDecoder2.GetString(1580276495)) { result = ExternalReference.AccessModifier.Value117; return true; }
                              break;
                    case 'n': if (name == StringDecoder2.GetString(1580295173)) { result = ExternalReference.AccessModifier.Value166; return true; }
                              break;
                    // Value106, Value149, Value154 and Value165 share 'r' at index 3. The
                    // case-insensitive method reuses the keys of Value154 and Value165 but not
                    // those of the first two.
                    case 'r': if (name == StringDecoder2.GetString(1580275932)) { result = ExternalReference.AccessModifier.Value106; return true; }
                              if (name == StringDecoder2.GetString(1580295540)) { result = ExternalReference.AccessModifier.Value149; return true; }
                              if (name == StringDecoder2.GetString(1580295640)) { result = ExternalReference.AccessModifier.Value154; return true; }
                              if (name == StringDecoder2.GetString(1580295285)) { result = ExternalReference.AccessModifier.Value165; return true; }
                              break;
                    case 's': if (name == StringDecoder2.GetString(1580275968)) { result = ExternalReference.AccessModifier.Value87; return true; }
                              break;
                    // Value124 and Value158 share 't' at index 3. Both keys are reused unchanged
                    // by TryParseIgnoreCase.
                    case 't': if (name == StringDecoder2.GetString(1580276713)) { result = ExternalReference.AccessModifier.Value124; return true; }
                              if (name == StringDecoder2.GetString(1580295575)) { result = ExternalReference.AccessModifier.Value158; return true; }
                              break;
                    case 'z': if (name == StringDecoder2.GetString(1580277343)) { result = ExternalReference.AccessModifier.Value70; return true; }
                              break;
                }
                break;
            // Eight-character inputs are split by index 3. Only 'd' holds two members, Value102
            // and Value186. Every other label holds one.
            case 8:
                switch (name[3]) {
                    case 'a': if (name == StringDecoder2.GetString(1580276358)) { result = ExternalReference.AccessModifier.Value142; return true; }
                              break;
                    case 'b': if (name == StringDecoder2.GetString(1580295558)) { result = ExternalReference.AccessModifier.Value157; return true; }
                              break;
                    // Value102's key, 1580596760, is the same one ToName returns for Value102 and
                    // is reused by TryParseIgnoreCase. Formatting that member and parsing the
                    // result lands here in both methods.
                    case 'd': if (name == StringDecoder2.GetString(1580596760)) { result = ExternalReference.AccessModifier.Value102; return true; }
                              if (name == StringDecoder2.GetString(1580296152)) { result = ExternalReference.AccessModifier.Value186; return true; }
                              break;
                    case 'e': if (name == StringDecoder2.GetString(1580296041)) { result = ExternalReference.AccessModifier.Value180; return true; }
                              break;
                    case 'f': if (name == StringDecoder2.GetString(1580277546)) { result = ExternalReference.AccessModifier.Value62; return true; }
                              break;
                    case 'k': if (name == StringDecoder2.GetString(1580276621)) { result = ExternalReference.AccessModifier.Value126; return true; }
                              break;
                    case 'n': if (name == StringDecoder2.GetString(1580275858)) { result = ExternalReference.AccessModifier.Value111; return true; }
                              break;
                    case 'o': if (name == StringDecoder2.GetString(1580277460)) { result = ExternalReference.AccessModifier.Value77; return true; }
                              break;
                    case 'p': if (name == StringDecoder2.GetString(1580276443)) { result = ExternalReference.AccessModifier.Value139; return true; }
                              break;
                    case 'r': if (name == StringDecoder2.GetString(1580295611)) { result = ExternalReference.AccessModifier.Value160; return true; }
                              break;
                    case 't': if (name == StringDecoder2.GetString(1580295514)) { result = ExternalReference.AccessModifier.Value147; return true; }
                              break;
                }
                break;
            // Only one member has a 22-character name, so there is no inner switch. The input is
            // compared directly with Value15's key, the same key ToName returns for Value15.
            case 22:
                if (name == StringDecoder2.GetString(1580274609)) { result = ExternalReference.AccessModifier.Value15; return true; }
                break;
        }
        // Shared failure exit for a null input, an unhandled length, an unmatched dispatch
        // character, or a failed comparison. An out parameter must be assigned on every path, so
        // result gets default(AccessModifier), the enum's zero value. Callers should rely on the
        // false return, not on result, because that zero value may also be a named member.
        result = default(ExternalReference.AccessModifier);
        return false;
    }

    /// <summary>
    /// Parses a name regardless of letter case. The input is lowered once, using the invariant
    /// culture's ToLower rules, and then compared against decoded names. A null name stays null
    /// through the ?. operator and fails without throwing. The success and failure results follow
    /// the same rules as TryParse.
    /// </summary>
    public static bool TryParseIgnoreCase(string name, out ExternalReference.AccessModifier result) {string lower=name?.ToLowerInvariant();
        // Lowering before the null test leaves one null check for the whole method. Using the
        // invariant culture means the lowered form does not depend on the calling thread's
        // culture, so the same input always reaches the same branch. The caller's string is not
        // changed: lower is a separate string, and every branch below reads lower only.
        if (lower != null)
        switch (lower.Length) {
            // Three-character inputs are dispatched exactly as in TryParse and reuse the same
            // three keys. For example, an input starting with 'N' is lowered to start with 'n' and
            // is then compared with Value0's key. A key reused from TryParse can only match if the
            // text it decodes to is unchanged by ToLowerInvariant.
            case 3:
                switch (lower[0]) {
                    case 'c': if (lower == StringDecoder2.GetString(1580277442)) { result = ExternalReference.AccessModifier.Value76; return true; }
                              break;
                    case 'n': if (lower == StringDecoder2.GetString(1580711277)) { result = ExternalReference.AccessModifier.Value0; return true; }
                              break;
                    case 's': if (lower == StringDecoder2.GetString(1580653454)) { result = ExternalReference.AccessModifier.Value164; return true; }
                              break;
                }
                break;
            // Four-character inputs reuse TryParse's keys and labels unchanged, including the two
            // 'f' candidates checked in the same order. Any capitalisation of a four-character
            // name therefore resolves to the same member as its lowercase form.
            case 4:
                switch (lower[0]) {
                    case 'b': if (lower == StringDecoder2.GetString(1580276847)) { result = ExternalReference.AccessModifier.Value43; return true; }
                              break;
                    case 'f': if (lower == StringDecoder2.GetString(1580275984)) { result = ExternalReference.AccessModifier.Value88; return true; }
                              if (lower == StringDecoder2.GetString(1580276005)) { result = ExternalReference.AccessModifier.Value89; return true; }
                              break;
                    case 'g': if (lower == StringDecoder2.GetString(1580275827)) { result = ExternalReference.AccessModifier.Value100; return true; }
                              break;
                    case 'n': if (lower == StringDecoder2.GetString(1580699529)) { result = ExternalReference.AccessModifier.Value1; return true; }
                              break;
                    case 'v': if (lower == StringDecoder2.GetString(1580296020)) { result = ExternalReference.AccessModifier.Value179; return true; }
                              break;
                    case 'w': if (lower == StringDecoder2.GetString(1580274216)) { result = ExternalReference.AccessModifier.Value19; return true; }
                              break;
                }
                break;
            // Six-character inputs are split by index 3 as in TryParse. Only Value189 moves, from
            // the uppercase 'Z' label to lowercase 'z'. The other keys in this branch are the same
            // as in TryParse.
            case 6:
                switch (lower[3]) {
                    case 'a': if (lower == StringDecoder2.GetString(1580276683)) { result = ExternalReference.AccessModifier.Value122; return true; }
                              if (lower == StringDecoder2.GetString(1580295495)) { result = ExternalReference.AccessModifier.Value146; return true; }
                              break;
                    case 'b': if (lower == StringDecoder2.GetString(1580722396)) { result = ExternalReference.AccessModifier.Value4; return true; }
                              break;
                    case 'c': if (lower == StringDecoder2.GetString(1580277527)) { result = ExternalReference.AccessModifier.Value60; return true; }
                              break;
                    case 'g': if (lower == StringDecoder2.GetString(1580273738)) { result = ExternalReference.AccessModifier.Value2; return true; }
                              break;
                    case 'h': if (lower == StringDecoder2.GetString(1580722229)) { result = ExternalReference.AccessModifier.Value6; return true; }
                              break;
                    case 'i': if (lower == StringDecoder2.GetString(1580276742)) { result = ExternalReference.AccessModifier.Value46; return true; }
                              break;
                    case 'l': if (lower == StringDecoder2.GetString(1580274333)) { result = ExternalReference.AccessModifier.Value27; return true; }
                              break;
                    case 'p': if (lower == StringDecoder2.GetString(1580274492)) { result = ExternalReference.AccessModifier.Value9; return true; }
                              if (lower == StringDecoder2.GetString(1580276237)) { result = ExternalReference.AccessModifier.Value134; return true; }
                              break;
                    case 'r': if (lower == StringDecoder2.GetString(1580275948)) { result = ExternalReference.AccessModifier.Value107; return true; }
                              break;
                    case 's': if (lower == StringDecoder2.GetString(1580722426)) { result = ExternalReference.AccessModifier.Value25; return true; }
                              break;
                    case 't': if (lower == StringDecoder2.GetString(1580722214)) { result = ExternalReference.AccessModifier.Value5; return true; }
                              if (lower == StringDecoder2.GetString(1580276046)) { result = ExternalReference.AccessModifier.Value83; return true; }
                              if (lower == StringDecoder2.GetString(1580276061)) { result = ExternalReference.AccessModifier.Value84; return true; }
                              break;
                    // Value189 is compared here against key 1580296100 rather than TryParse's
                    // 1580296068. The case-sensitive and case-insensitive routes to this member
                    // decode different strings, and only this one can be reached by lowered input.
                    case 'z': if (lower == StringDecoder2.GetString(1580296100)) { result = ExternalReference.AccessModifier.Value189; return true; }
                              break;
                }
                break;
            // Five-character inputs reuse TryParse's labels and keys unchanged, with Value3 and
            // Value168 again sharing 't'.
            case 5:
                switch (lower[0]) {
                    case 'b': if (lower == StringDecoder2.GetString(1580276832)) { result = ExternalReference.AccessModifier.Value44; return true; }
                              break;
                    case 'h': if (lower == StringDecoder2.GetString(1580275855)) { result = ExternalReference.AccessModifier.Value109; return true; }
                              break;
                    case 'i': if (lower == StringDecoder2.GetString(1580722406)) { result = ExternalReference.AccessModifier.Value26; return true; }
                              break;
                    case 'm': if (lower == StringDecoder2.GetString(1580276535)) { result = ExternalReference.AccessModifier.Value121; return true; }
                              break;
                    case 'o': if (lower == StringDecoder2.GetString(1580276729)) { result = ExternalReference.AccessModifier.Value125; return true; }
                              break;
                    case 'r': if (lower == StringDecoder2.GetString(1580276403)) { result = ExternalReference.AccessModifier.Value145; return true; }
                              break;
                    case 's': if (lower == StringDecoder2.GetString(1580295591)) { result = ExternalReference.AccessModifier.Value159; return true; }
                              break;
                    case 't': if (lower == StringDecoder2.GetString(1580679174)) { result = ExternalReference.AccessModifier.Value3; return true; }
                              if (lower == StringDecoder2.GetString(1580295200)) { result = ExternalReference.AccessModifier.Value168; return true; }
                              break;
                }
                break;
            // Seven-character inputs are split by index 6 as in TryParse. Digits are unchanged by
            // lowering, so the six digit branches keep their keys and still select Value171 to
            // Value176.
            case 7:
                switch (lower[6]) {
                    case '1': if (lower == StringDecoder2.GetString(1580295376)) { result = ExternalReference.AccessModifier.Value171; return true; }
                              break;
                    case '2': if (lower == StringDecoder2.GetString(1580295398)) { result = ExternalReference.AccessModifier.Value172; return true; }
                              break;
                    case '3': if (lower == StringDecoder2.GetString(1580295412)) { result = ExternalReference.AccessModifier.Value173; return true; }
                              break;
                    case '4': if (lower == StringDecoder2.GetString(1580295306)) { result = ExternalReference.AccessModifier.Value174; return true; }
                              break;
                    case '5': if (lower == StringDecoder2.GetString(1580295320)) { result = ExternalReference.AccessModifier.Value175; return true; }
                              break;
                    case '6': if (lower == StringDecoder2.GetString(1580295342)) { result = ExternalReference.AccessModifier.Value176; return true; }
                              break;
                    // Lowering merges TryParse's separate 'D' and 'd' labels, so Value81 and
                    // Value161 share one group here. Value81 is compared against key 1580295775
                    // instead of the one ToName returns, while Value161 keeps its key.
                    case 'd': if (lower == StringDecoder2.GetString(1580295775)) { result = ExternalReference.AccessModifier.Value81; return true; }
                              if (lower == StringDecoder2.GetString(1580295240)) { result = ExternalReference.AccessModifier.Value161; return true; }
                              break;
                    case 'e': if (lower == StringDecoder2.GetString(1580374304)) { result = ExternalReference.AccessModifier.Value119; return true; }
                              if (lower == StringDecoder2.GetString(1580295428)) { result = ExternalReference.AccessModifier.Value150; return true; }
                              break;
                    // Value7 is compared against key 1580296123, not the key ToName and TryParse
                    // use for it. Parsing ignoring case relies on this separate key to match the
                    // lowered input.
                    case 'h': if (lower == StringDecoder2.GetString(1580296123)) { result = ExternalReference.AccessModifier.Value7; return true; }
                              break;
                    case 's': if (lower == StringDecoder2.GetString(1580581612)) { result = ExternalReference.AccessModifier.Value61; return true; }
                              // Value61, Value130 and Value133 keep their TryParse keys. Value116
                              // is compared against 1580295753 instead, so this group mixes reused
                              // and separate keys.
                              if (lower == StringDecoder2.GetString(1580295753)) { result = ExternalReference.AccessModifier.Value116; return true; }
                              if (lower == StringDecoder2.GetString(1580276303)) { result = ExternalReference.AccessModifier.Value130; return true; }
                              if (lower == StringDecoder2.GetString(1580276351)) { result = ExternalReference.AccessModifier.Value133; return true; }
                              break;
                }
                break;
            // Ten-character inputs are split by index 3. Only four keys are shared with TryParse:
            // those of Value114, Value115, Value156 and Value191. The rest use separate keys. 'd'
            // replaces TryParse's uppercase 'D' for Value8.
            case 10:
                switch (lower[3]) {
                    // The 'b' label comes before 'd' in source order, while TryParse lists 'D'
                    // first. Source order of labels has no effect on which branch runs.
                    case 'b': if (lower == StringDecoder2.GetString(1580295804)) { result = ExternalReference.AccessModifier.Value20; return true; }
                              break;
                    case 'd': if (lower == StringDecoder2.GetString(1580295789)) { result = ExternalReference.AccessModifier.Value8; return true; }
                              break;
                    case 'e': if (lower == StringDecoder2.GetString(1580295909)) { result = ExternalReference.AccessModifier.Value129; return true; }
                              break;
                    case 'h': if (lower == StringDecoder2.GetString(1580276575)) { result = ExternalReference.AccessModifier.Value114; return true; }
                              if (lower == StringDecoder2.GetString(1580276590)) { result = ExternalReference.AccessModifier.Value115; return true; }
                              break;
                    case 'i': if (lower == StringDecoder2.GetString(1580295736)) { result = ExternalReference.AccessModifier.Value123; return true; }
                              break;
                    // Value187 uses key 1580295856 here instead of its TryParse key. Value191
                    // keeps key 1580666726, so that string is accepted by both parse methods,
                    // while ToName still returns null for Value191.
                    case 'l': if (lower == StringDecoder2.GetString(1580295856)) { result = ExternalReference.AccessModifier.Value187; return true; }
                              if (lower == StringDecoder2.GetString(1580666726)) { result = ExternalReference.AccessModifier.Value191; return true; }
                              break;
                    case 'm': if (lower == StringDecoder2.GetString(1580295883)) { result = ExternalReference.AccessModifier.Value127; return true; }
                              if (lower == StringDecoder2.GetString(1580295898)) { result = ExternalReference.AccessModifier.Value128; return true; }
                              break;
                    case 'o': if (lower == StringDecoder2.GetString(1580295710)) { result = ExternalReference.AccessModifier.Value79; return true; }
                              break;
                    case 'p': if (lower == StringDecoder2.GetString(1580295830)) { result = ExternalReference.AccessModifier.Value136; return true; }
                              break;
                    case 'r': if (lower == StringDecoder2.GetString(1580295841)) { result = ExternalReference.AccessModifier.Value162; return true; }
                              break;
                    case 's': if (lower == StringDecoder2.GetString(1580295721)) { result = ExternalReference.AccessModifier.Value110; return true; }
                              break;
                    case 't': if (lower == StringDecoder2.GetString(1580295924)) { result = ExternalReference.AccessModifier.Value131; return true; }
                              if (lower == StringDecoder2.GetString(1580295815)) { result = ExternalReference.AccessModifier.Value132; return true; }
                              break;
                    case 'w': if (lower == StringDecoder2.GetString(1580295671)) { result = ExternalReference.AccessModifier.Value156; return true; }
                              break;
                    case 'y': if (lower == StringDecoder2.GetString(1580295695)) { result = ExternalReference.AccessModifier.Value30; return true; }
                              break;
                }
                break;
            // Seventeen-character inputs are split by index 8 instead of TryParse's index 5. None
            // of the twelve keys below is shared with TryParse, so every member of this length has
            // a separate case-insensitive key.
            case 17:
                switch (lower[8]) {
                    case 'a': if (lower == StringDecoder2.GetString(1580294611)) { result = ExternalReference.AccessModifier.Value50; return true; }
                              break;
                    case 'c': if (lower == StringDecoder2.GetString(1580294435)) { result = ExternalReference.AccessModifier.Value35; return true; }
                              break;
                    case 'e': if (lower == StringDecoder2.GetString(1580294651)) { result = ExternalReference.AccessModifier.Value58; return true; }
                              break;
                    // Value85 and Value86 share 'g' at index 8, the same pairing they had under
                    // 's' at index 5 in TryParse.
                    case 'g': if (lower == StringDecoder2.GetString(1580294571)) { result = ExternalReference.AccessModifier.Value85; return true; }
                              if (lower == StringDecoder2.GetString(1580294579)) { result = ExternalReference.AccessModifier.Value86; return true; }
                              break;
                    case 'k': if (lower == StringDecoder2.GetString(1580294467)) { result = ExternalReference.AccessModifier.Value10; return true; }
                              if (lower == StringDecoder2.GetString(1580294507)) { result = ExternalReference.AccessModifier.Value16; return true; }
                              break;
                    case 'l': if (lower == StringDecoder2.GetString(1580294235)) { result = ExternalReference.AccessModifier.Value91; return true; }
                              break;
                    // Value11 and Value17 are paired again, this time under 'n' at index 8. The
                    // order of comparison is unchanged from TryParse.
                    case 'n': if (lower == StringDecoder2.GetString(1580294515)) { result = ExternalReference.AccessModifier.Value11; return true; }
                              if (lower == StringDecoder2.GetString(1580294427)) { result = ExternalReference.AccessModifier.Value17; return true; }
                              break;
                    case 's': if (lower == StringDecoder2.GetString(1580294531)) { result = ExternalReference.AccessModifier.Value65; return true; }
                              break;
                    case 't': if (lower == StringDecoder2.GetString(1580294603)) { result = ExternalReference.AccessModifier.Value39; return true; }
                              break;
                }
                break;
            // The two 21-character members are split by index 13 as in TryParse, with lowercase
            // labels. Both are compared against keys that TryParse does not use.
            case 21:
                switch (lower[13]) {
                    case 'l': if (lower == StringDecoder2.GetString(1580294151)) { result = ExternalReference.AccessModifier.Value18; return true; }
                              break;
                    case 's': if (lower == StringDecoder2.GetString(1580294243)) { result = ExternalReference.AccessModifier.Value12; return true; }
                              break;
                }
                break;
            // Eighteen-character inputs are split by index 3 with the same four labels as
            // TryParse. All four keys differ from TryParse's.
            case 18:
                switch (lower[3]) {
                    case 'a': if (lower == StringDecoder2.GetString(1580294396)) { result = ExternalReference.AccessModifier.Value71; return true; }
                              break;
                    case 'c': if (lower == StringDecoder2.GetString(1580294194)) { result = ExternalReference.AccessModifier.Value14; return true; }
                              break;
                    case 'n': if (lower == StringDecoder2.GetString(1580294187)) { result = ExternalReference.AccessModifier.Value13; return true; }
                              break;
                    case 'p': if (lower == StringDecoder2.GetString(1580294357)) { result = ExternalReference.AccessModifier.Value68; return true; }
                              break;
                }
                break;
            // Twelve-character inputs are split by index 7 as in TryParse. Lowering merges each
            // uppercase label into its lowercase one. Only Value90 keeps its TryParse key; every
            // other member here is compared against a separate key.
            case 12:
                switch (lower[7]) {
                    case 'a': if (lower == StringDecoder2.GetString(1580295144)) { result = ExternalReference.AccessModifier.Value135; return true; }
                              break;
                    case 'b': if (lower == StringDecoder2.GetString(1580295100)) { result = ExternalReference.AccessModifier.Value182; return true; }
                              break;
                    case 'c': if (lower == StringDecoder2.GetString(1580276030)) { result = ExternalReference.AccessModifier.Value90; return true; }
                              break;
                    case 'f': if (lower == StringDecoder2.GetString(1580295135)) { result = ExternalReference.AccessModifier.Value118; return true; }
                              break;
                    case 'h': if (lower == StringDecoder2.GetString(1580295059)) { result = ExternalReference.AccessModifier.Value148; return true; }
                              break;
                    case 'i': if (lower == StringDecoder2.GetString(1580295038)) { result = ExternalReference.AccessModifier.Value29; return true; }
                              break;
                    // Three members share 'l' at index 7: Value21, Value57 and Value105. Value57
                    // was under uppercase 'L' in TryParse, and lowering is what brings it into
                    // this group.
                    case 'l': if (lower == StringDecoder2.GetString(1580294314)) { result = ExternalReference.AccessModifier.Value21; return true; }
                              if (lower == StringDecoder2.GetString(1580294327)) { result = ExternalReference.AccessModifier.Value57; return true; }
                              if (lower == StringDecoder2.GetString(1580294976)) { result = ExternalReference.AccessModifier.Value105; return true; }
                              break;
                    case 'm': if (lower == StringDecoder2.GetString(1580295021)) { result = ExternalReference.AccessModifier.Value23; return true; }
                              break;
                    case 'n': if (lower == StringDecoder2.GetString(1580295157)) { result = ExternalReference.AccessModifier.Value140; return true; }
                              if (lower == StringDecoder2.GetString(1580295046)) { result = ExternalReference.AccessModifier.Value141; return true; }
                              break;
                    case 'o': if (lower == StringDecoder2.GetString(1580294729)) { result = ExternalReference.AccessModifier.Value185; return true; }
                              break;
                    case 'p': if (lower == StringDecoder2.GetString(1580294945)) { result = ExternalReference.AccessModifier.Value95; return true; }
                              break;
                    case 'r': if (lower == StringDecoder2.GetString(1580294962)) { result = ExternalReference.AccessModifier.Value97; return true; }
                              break;
                    // Value80 and Value138 share 's' here, after lowering merges TryParse's
                    // separate 's' and 'S' labels.
                    case 's': if (lower == StringDecoder2.GetString(1580294923)) { result = ExternalReference.AccessModifier.Value80; return true; }
                              if (lower == StringDecoder2.GetString(1580294932)) { result = ExternalReference.AccessModifier.Value138; return true; }
                              break;
                    case 't': if (lower == StringDecoder2.GetString(1580294746)) { result = ExternalReference.AccessModifier.Value190; return true; }
                              break;
                }
                break;
            // Fourteen-character inputs are split by index 9 instead of TryParse's index 7, so the
            // groups differ. None of the sixteen keys is shared with TryParse. The 'd' label holds
            // three members, Value93, Value94 and Value96.
            case 14:
                switch (lower[9]) {
                    case 'a': if (lower == StringDecoder2.GetString(1580297590)) { result = ExternalReference.AccessModifier.Value101; return true; }
                              break;
                    case 'b': if (lower == StringDecoder2.GetString(1580297512)) { result = ExternalReference.AccessModifier.Value167; return true; }
                              break;
                    case 'd': if (lower == StringDecoder2.GetString(1580294833)) { result = ExternalReference.AccessModifier.Value93; return true; }
                              if (lower == StringDecoder2.GetString(1580297564)) { result = ExternalReference.AccessModifier.Value94; return true; }
                              if (lower == StringDecoder2.GetString(1580297579)) { result = ExternalReference.AccessModifier.Value96; return true; }
                              break;
                    case 'e': if (lower == StringDecoder2.GetString(1580294885)) { result = ExternalReference.AccessModifier.Value38; return true; }
                              break;
                    case 'f': if (lower == StringDecoder2.GetString(1580297501)) { result = ExternalReference.AccessModifier.Value155; return true; }
                              break;
                    case 'i': if (lower == StringDecoder2.GetString(1580294826)) { result = ExternalReference.AccessModifier.Value92; return true; }
                              break;
                    case 'k': if (lower == StringDecoder2.GetString(1580294878)) { result = ExternalReference.AccessModifier.Value34; return true; }
                              break;
                    // Value28 and Value36 share 'l' at index 9. In TryParse they sat under 'c' and
                    // 'i' at index 7.
                    case 'l': if (lower == StringDecoder2.GetString(1580294770)) { result = ExternalReference.AccessModifier.Value28; return true; }
                              if (lower == StringDecoder2.GetString(1580294681)) { result = ExternalReference.AccessModifier.Value36; return true; }
                              break;
                    case 'm': if (lower == StringDecoder2.GetString(1580294815)) { result = ExternalReference.AccessModifier.Value82; return true; }
                              break;
                    // Value32 and Value120 share 'o' at index 9 and are compared in that order.
                    case 'o': if (lower == StringDecoder2.GetString(1580294692)) { result = ExternalReference.AccessModifier.Value32; return true; }
                              if (lower == StringDecoder2.GetString(1580294707)) { result = ExternalReference.AccessModifier.Value120; return true; }
                              break;
                    case 'r': if (lower == StringDecoder2.GetString(1580294759)) { result = ExternalReference.AccessModifier.Value22; return true; }
                              break;
                    case 't': if (lower == StringDecoder2.GetString(1580294896)) { result = ExternalReference.AccessModifier.Value49; return true; }
                              break;
                }
                break;
            // Thirteen-character inputs are split by index 6 as in TryParse. 'e' and 'j' replace
            // the uppercase labels for Value24 and Value108. Every key here differs from
            // TryParse's.
            case 13:
                switch (lower[6]) {
                    case 'a': if (lower == StringDecoder2.GetString(1580297315)) { result = ExternalReference.AccessModifier.Value112; return true; }
                              break;
                    case 'c': if (lower == StringDecoder2.GetString(1580297711)) { result = ExternalReference.AccessModifier.Value59; return true; }
                              if (lower == StringDecoder2.GetString(1580297723)) { result = ExternalReference.AccessModifier.Value78; return true; }
                              break;
                    case 'd': if (lower == StringDecoder2.GetString(1580297231)) { result = ExternalReference.AccessModifier.Value143; return true; }
                              if (lower == StringDecoder2.GetString(1580297243)) { result = ExternalReference.AccessModifier.Value177; return true; }
                              if (lower == StringDecoder2.GetString(1580297255)) { result = ExternalReference.AccessModifier.Value178; return true; }
                              break;
                    case 'e': if (lower == StringDecoder2.GetString(1580297527)) { result = ExternalReference.AccessModifier.Value24; return true; }
                              break;
                    // Value181, Value183 and Value184 keep their shared 'g' label and order but
                    // use separate keys, so a miss still costs three decodes.
                    case 'g': if (lower == StringDecoder2.GetString(1580297451)) { result = ExternalReference.AccessModifier.Value181; return true; }
                              if (lower == StringDecoder2.GetString(1580297463)) { result = ExternalReference.AccessModifier.Value183; return true; }
                              if (lower == StringDecoder2.GetString(1580297347)) { result = ExternalReference.AccessModifier.Value184; return true; }
                              break;
                    case 'h': if (lower == StringDecoder2.GetString(1580297267)) { result = ExternalReference.AccessModifier.Value163; return true; }
                              break;
                    case 'i': if (lower == StringDecoder2.GetString(1580297391)) { result = ExternalReference.AccessModifier.Value188; return true; }
                              break;
                    case 'j': if (lower == StringDecoder2.GetString(1580297303)) { result = ExternalReference.AccessModifier.Value108; return true; }
                              break;
                    case 'l': if (lower == StringDecoder2.GetString(1580297439)) { result = ExternalReference.AccessModifier.Value169; return true; }
                              break;
                    case 'm': if (lower == StringDecoder2.GetString(1580297667)) { result = ExternalReference.AccessModifier.Value56; return true; }
                              break;
                    case 'r': if (lower == StringDecoder2.GetString(1580297663)) { result = ExternalReference.AccessModifier.Value72; return true; }
                              break;
                    case 's': if (lower == StringDecoder2.GetString(1580297291)) { result = ExternalReference.AccessModifier.Value98; return true; }
                              break;
                    case 't': if (lower == StringDecoder2.GetString(1580297607)) { result = ExternalReference.AccessModifier.Value63; return true; }
                              if (lower == StringDecoder2.GetString(1580297619)) { result = ExternalReference.AccessModifier.Value66; return true; }
                              break;
                }
                break;
            // Fifteen-character inputs use index 3 and the same labels as TryParse, including the
            // Value53 and Value54 pair under 'c'. All keys differ from TryParse's.
            case 15:
                switch (lower[3]) {
                    case 'c': if (lower == StringDecoder2.GetString(1580298101)) { result = ExternalReference.AccessModifier.Value53; return true; }
                              if (lower == StringDecoder2.GetString(1580297987)) { result = ExternalReference.AccessModifier.Value54; return true; }
                              break;
                    case 'd': if (lower == StringDecoder2.GetString(1580298205)) { result = ExternalReference.AccessModifier.Value151; return true; }
                              break;
                    case 'f': if (lower == StringDecoder2.GetString(1580298025)) { result = ExternalReference.AccessModifier.Value64; return true; }
                              break;
                    case 'i': if (lower == StringDecoder2.GetString(1580298049)) { result = ExternalReference.AccessModifier.Value40; return true; }
                              break;
                    case 'l': if (lower == StringDecoder2.GetString(1580297403)) { result = ExternalReference.AccessModifier.Value31; return true; }
                              break;
                    case 'm': if (lower == StringDecoder2.GetString(1580298095)) { result = ExternalReference.AccessModifier.Value52; return true; }
                              break;
                    case 'n': if (lower == StringDecoder2.GetString(1580298039)) { result = ExternalReference.AccessModifier.Value67; return true; }
                              break;
                    case 'r': if (lower == StringDecoder2.GetString(1580298219)) { result = ExternalReference.AccessModifier.Value153; return true; }
                              break;
                }
                break;
            // Sixteen-character inputs are split by index 9 as in TryParse. Lowering merges 'O'
            // and 'o', so Value42 and Value69 share one group here. All keys are separate from
            // TryParse's.
            case 16:
                switch (lower[9]) {
                    case 'e': if (lower == StringDecoder2.GetString(1580298142)) { result = ExternalReference.AccessModifier.Value37; return true; }
                              break;
                    case 'i': if (lower == StringDecoder2.GetString(1580297826)) { result = ExternalReference.AccessModifier.Value73; return true; }
                              break;
                    case 'k': if (lower == StringDecoder2.GetString(1580298225)) { result = ExternalReference.AccessModifier.Value33; return true; }
                              break;
                    case 'l': if (lower == StringDecoder2.GetString(1580297739)) { result = ExternalReference.AccessModifier.Value74; return true; }
                              break;
                    case 'm': if (lower == StringDecoder2.GetString(1580298151)) { result = ExternalReference.AccessModifier.Value41; return true; }
                              break;
                    // Value42 is tried before Value69. When neither matches, two GetString calls
                    // are made before the method fails.
                    case 'o': if (lower == StringDecoder2.GetString(1580297804)) { result = ExternalReference.AccessModifier.Value42; return true; }
                              if (lower == StringDecoder2.GetString(1580297813)) { result = ExternalReference.AccessModifier.Value69; return true; }
                              break;
                }
                break;
            // Eleven-character inputs are split by first character. Only Value137 keeps its
            // TryParse key; the other four use separate keys.
            case 11:
                switch (lower[0]) {
                    case 'b': if (lower == StringDecoder2.GetString(1580297744)) { result = ExternalReference.AccessModifier.Value45; return true; }
                              break;
                    case 'c': if (lower == StringDecoder2.GetString(1580297762)) { result = ExternalReference.AccessModifier.Value75; return true; }
                              break;
                    case 'f': if (lower == StringDecoder2.GetString(1580297932)) { result = ExternalReference.AccessModifier.Value99; return true; }
                              break;
                    case 'p': if (lower == StringDecoder2.GetString(1580276284)) { result = ExternalReference.AccessModifier.Value137; return true; }
                              break;
                    case 's': if (lower == StringDecoder2.GetString(1580297950)) { result = ExternalReference.AccessModifier.Value152; return true; }
                              break;
                }
                break;
            // Nine-character inputs use index 3 and TryParse's labels. Some keys are reused and
            // some are not. For example, in the 'd' group Value48 has a separate key while
            // Value103, Value104 and Value144 keep theirs.
            case 9:
                switch (lower[3]) {
                    case 'a': if (lower == StringDecoder2.GetString(1580295360)) { result = ExternalReference.AccessModifier.Value170; return true; }
                              break;
                    case 'c': if (lower == StringDecoder2.GetString(1580276922)) { result = ExternalReference.AccessModifier.Value55; return true; }
                              break;
                    case 'd': if (lower == StringDecoder2.GetString(1580297976)) { result = ExternalReference.AccessModifier.Value48; return true; }
                              if (lower == StringDecoder2.GetString(1580275731)) { result = ExternalReference.AccessModifier.Value103; return true; }
                              if (lower == StringDecoder2.GetString(1580275747)) { result = ExternalReference.AccessModifier.Value104; return true; }
                              if (lower == StringDecoder2.GetString(1580276387)) { result = ExternalReference.AccessModifier.Value144; return true; }
                              break;
                    case 'e': if (lower == StringDecoder2.GetString(1580297960)) { result = ExternalReference.AccessModifier.Value47; return true; }
                              break;
                    case 'h': if (lower == StringDecoder2.GetString(1580296536)) { result = ExternalReference.AccessModifier.Value113; return true; }
                              break;
                    case 'i': if (lower == StringDecoder2.GetString(1580297864)) { result = ExternalReference.AccessModifier.Value51; return true; }
                              break;
                    case 'l': if (lower == StringDecoder2.GetString(1580296552)) { result = ExternalReference.AccessModifier.Value117; return true; }
                              break;
                    case 'n': if (lower == StringDecoder2.GetString(1580296568)) { result = ExternalReference.AccessModifier.Value166; return true; }
                              break;
                    // Value106 and Value149 use separate keys here, while Value154 and Value165
                    // keep their TryParse keys. A miss still costs four decodes.
                    case 'r': if (lower == StringDecoder2.GetString(1580297912)) { result = ExternalReference.AccessModifier.Value106; return true; }
                              if (lower == StringDecoder2.GetString(1580296520)) { result = ExternalReference.AccessModifier.Value149; return true; }
                              if (lower == StringDecoder2.GetString(1580295640)) { result = ExternalReference.AccessModifier.Value154; return true; }
                              if (lower == StringDecoder2.GetString(1580295285)) { result = ExternalReference.AccessModifier.Value165; return true; }
                              break;
                    case 's': if (lower == StringDecoder2.GetString(1580297896)) { result = ExternalReference.AccessModifier.Value87; return true; }
                              break;
                    case 't': if (lower == StringDecoder2.GetString(1580276713)) { result = ExternalReference.AccessModifier.Value124; return true; }
                              if (lower == StringDecoder2.GetString(1580295575)) { result = ExternalReference.AccessModifier.Value158; return true; }
                              break;
                    case 'z': if (lower == StringDecoder2.GetString(1580297880)) { result = ExternalReference.AccessModifier.Value70; return true; }
                              break;
                }
                break;
            // Eight-character inputs use index 3 and TryParse's labels. All keys match TryParse
            // except Value77 and Value160, which are compared against separate keys.
            case 8:
                switch (lower[3]) {
                    case 'a': if (lower == StringDecoder2.GetString(1580276358)) { result = ExternalReference.AccessModifier.Value142; return true; }
                              break;
                    case 'b': if (lower == StringDecoder2.GetString(1580295558)) { result = ExternalReference.AccessModifier.Value157; return true; }
                              break;
                    case 'd': if (lower == StringDecoder2.GetString(1580596760)) { result = ExternalReference.AccessModifier.Value102; return true; }
                              if (lower == StringDecoder2.GetString(1580296152)) { result = ExternalReference.AccessModifier.Value186; return true; }
                              break;
                    case 'e': if (lower == StringDecoder2.GetString(1580296041)) { result = ExternalReference.AccessModifier.Value180; return true; }
                              break;
                    case 'f': if (lower == StringDecoder2.GetString(1580277546)) { result = ExternalReference.AccessModifier.Value62; return true; }
                              break;
                    case 'k': if (lower == StringDecoder2.GetString(1580276621)) { result = ExternalReference.AccessModifier.Value126; return true; }
                              break;
                    case 'n': if (lower == StringDecoder2.GetString(1580275858)) { result = ExternalReference.AccessModifier.Value111; return true; }
                              break;
                    case 'o': if (lower == StringDecoder2.GetString(1580296456)) { result = ExternalReference.AccessModifier.Value77; return true; }
                              break;
                    case 'p': if (lower == StringDecoder2.GetString(1580276443)) { result = ExternalReference.AccessModifier.Value139; return true; }
                              break;
                    case 'r': if (lower == StringDecoder2.GetString(1580296473)) { result = ExternalReference.AccessModifier.Value160; return true; }
                              break;
                    case 't': if (lower == StringDecoder2.GetString(1580295514)) { result = ExternalReference.AccessModifier.Value147; return true; }
                              break;
                }
                break;
            // The single 22-character member, Value15, is compared against key 1580294279 here,
            // not the key ToName returns for it.
            case 22:
                if (lower == StringDecoder2.GetString(1580294279)) { result = ExternalReference.AccessModifier.Value15; return true; }
                break;
        }
        // Same failure contract as TryParse. Result gets the enum's zero value and false is
        // returned, whether the input was null or had an unhandled length, an unmatched dispatch
        // character or no equal candidate.
        result = default(ExternalReference.AccessModifier);
        return false;
    }
}
