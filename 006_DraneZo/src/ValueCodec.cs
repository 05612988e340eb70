/*
 * Converts between ItemKind3 values and their text forms. Every string is fetched at run time from
 * StringDecoder2.GetString by an integer id, and no literal text appears in the code. ToText maps
 * a value to its text. TryParse does the reverse with exact comparisons against the same ids in
 * the same order. TryParseIgnoreCase lowercases its input first and compares it against its own
 * list of ids. No state is kept between calls, so each call decodes its strings afresh and the
 * three methods can be called in any order.
 */
using System;

/// <summary>
/// Has no fields and no setup. Each method works only from its argument and the literal ids, so an
/// id that is changed in one method must also be changed in the paired case of the other methods.
/// </summary>
internal static class ValueCodec
{
    /// <summary>
    /// Each named kind from Kind0 to Kind60 gets its own id, and the id used for each kind is the
    /// same one TryParse tests for that kind. This makes TryParse(ToText(k)) give back k, as long
    /// as no earlier case decodes to the same string. Kind61 is different: it returns null rather
    /// than text, so callers must handle a null result. A value outside the named members, for
    /// example one made by casting an arbitrary integer to ItemKind3, reaches the discard arm and
    /// throws ArgumentException. That exception's message is also fetched from GetString.
    /// </summary>
    public static string ToText(ItemKind3 value) => value switch
    {
        ItemKind3.Kind0 => StringDecoder2.GetString(1580449328),
        ItemKind3.Kind1 => StringDecoder2.GetString(1580296732),
        ItemKind3.Kind2 => StringDecoder2.GetString(1580296751),
        ItemKind3.Kind3 => StringDecoder2.GetString(1580296766),
        ItemKind3.Kind4 => StringDecoder2.GetString(1580296904),
        ItemKind3.Kind5 => StringDecoder2.GetString(1580410489),
        ItemKind3.Kind6 => StringDecoder2.GetString(1580296922),
        ItemKind3.Kind7 => StringDecoder2.GetString(1580296935),
        ItemKind3.Kind8 => StringDecoder2.GetString(1580296945),
        ItemKind3.Kind9 => StringDecoder2.GetString(1580296843),
        ItemKind3.Kind10 => StringDecoder2.GetString(1580296857),
        ItemKind3.Kind11 => StringDecoder2.GetString(1580296870),
        ItemKind3.Kind12 => StringDecoder2.GetString(1580299599),
        ItemKind3.Kind13 => StringDecoder2.GetString(1580299587),
        ItemKind3.Kind14 => StringDecoder2.GetString(1580299607),
        ItemKind3.Kind15 => StringDecoder2.GetString(1580299644),
        ItemKind3.Kind16 => StringDecoder2.GetString(1580299525),
        ItemKind3.Kind17 => StringDecoder2.GetString(1580299537),
        ItemKind3.Kind18 => StringDecoder2.GetString(1580299568),
        ItemKind3.Kind19 => StringDecoder2.GetString(1580299732),
        ItemKind3.Kind20 => StringDecoder2.GetString(1580299772),
        ItemKind3.Kind21 => StringDecoder2.GetString(1580299659),
        ItemKind3.Kind22 => StringDecoder2.GetString(1580299670),
        ItemKind3.Kind23 => StringDecoder2.GetString(1580566404),
        ItemKind3.Kind24 => StringDecoder2.GetString(1580299680),
        ItemKind3.Kind25 => StringDecoder2.GetString(1580299703),
        ItemKind3.Kind26 => StringDecoder2.GetString(1580299333),
        ItemKind3.Kind27 => StringDecoder2.GetString(1580299371),
        ItemKind3.Kind28 => StringDecoder2.GetString(1580299276),
        ItemKind3.Kind29 => StringDecoder2.GetString(1580299305),
        ItemKind3.Kind30 => StringDecoder2.GetString(1580299471),
        ItemKind3.Kind31 => StringDecoder2.GetString(1580299472),
        ItemKind3.Kind32 => StringDecoder2.GetString(1580299518),
        ItemKind3.Kind33 => StringDecoder2.GetString(1580299417),
        ItemKind3.Kind34 => StringDecoder2.GetString(1580299425),
        ItemKind3.Kind35 => StringDecoder2.GetString(1580300097),
        ItemKind3.Kind36 => StringDecoder2.GetString(1580300129),
        ItemKind3.Kind37 => StringDecoder2.GetString(1580300046),
        ItemKind3.Kind38 => StringDecoder2.GetString(1580300052),
        ItemKind3.Kind39 => StringDecoder2.GetString(1580300091),
        ItemKind3.Kind40 => StringDecoder2.GetString(1580300249),
        ItemKind3.Kind41 => StringDecoder2.GetString(1580300260),
        ItemKind3.Kind42 => StringDecoder2.GetString(1580300272),
        ItemKind3.Kind43 => StringDecoder2.GetString(1580300191),
        ItemKind3.Kind44 => StringDecoder2.GetString(1580300201),
        ItemKind3.Kind45 => StringDecoder2.GetString(1580300212),
        ItemKind3.Kind46 => StringDecoder2.GetString(1580299871),
        ItemKind3.Kind47 => StringDecoder2.GetString(1580299880),
        ItemKind3.Kind48 => StringDecoder2.GetString(1580699529),
        ItemKind3.Kind49 => StringDecoder2.GetString(1580299893),
        ItemKind3.Kind50 => StringDecoder2.GetString(1580299782),
        ItemKind3.Kind51 => StringDecoder2.GetString(1580299796),
        ItemKind3.Kind52 => StringDecoder2.GetString(1580299818),
        ItemKind3.Kind53 => StringDecoder2.GetString(1580299828),
        ItemKind3.Kind54 => StringDecoder2.GetString(1580299974),
        ItemKind3.Kind55 => StringDecoder2.GetString(1580299984),
        ItemKind3.Kind56 => StringDecoder2.GetString(1580300030),
        ItemKind3.Kind57 => StringDecoder2.GetString(1580299915),
        ItemKind3.Kind58 => StringDecoder2.GetString(1580299927),
        ItemKind3.Kind59 => StringDecoder2.GetString(1580299937),
        ItemKind3.Kind60 => StringDecoder2.GetString(1580299955),
        ItemKind3.Kind61 => null,
        _ => throw new ArgumentException(
            StringDecoder2.GetString(1580446610)),
    };

    /// <summary>
    /// Matches text exactly against each kind's string. On success it sets kind and returns true.
    /// On failure it returns false and leaves kind at Kind0.
    /// </summary>
    public static bool TryParse(string text, out ItemKind3 kind)
    {
        // Every case is a discard pattern with a when guard, so the switch works as an if/else
        // chain tested top to bottom, and the first guard that holds wins. The comparisons use
        // string ==, which is ordinal and case-sensitive, so text that differs only in letter case
        // does not match here.
        switch (text)
        {
        // Each guard calls GetString again when it is reached, and nothing is cached between
        // calls. Text that matches no case therefore costs all 62 decode calls, Kind0 through
        // Kind61. Text that matches Kind5 costs 6 calls.
        case var _ when text == StringDecoder2.GetString(1580449328):
            // A hit on the first case stops the chain, so no later ids are decoded.
            kind = ItemKind3.Kind0;
            return true;
        case var _ when text == StringDecoder2.GetString(1580296732):
            kind = ItemKind3.Kind1;
            return true;
        case var _ when text == StringDecoder2.GetString(1580296751):
            kind = ItemKind3.Kind2;
            return true;
        case var _ when text == StringDecoder2.GetString(1580296766):
            kind = ItemKind3.Kind3;
            return true;
        case var _ when text == StringDecoder2.GetString(1580296904):
            kind = ItemKind3.Kind4;
            return true;
        case var _ when text == StringDecoder2.GetString(1580410489):
            kind = ItemKind3.Kind5;
            return true;
        case var _ when text == StringDecoder2.GetString(1580296922):
            kind = ItemKind3.Kind6;
            return true;
        case var _ when text == StringDecoder2.GetString(1580296935):
            kind = ItemKind3.Kind7;
            return true;
        case var _ when text == StringDecoder2.GetString(1580296945):
            kind = ItemKind3.Kind8;
            return true;
        case var _ when text == StringDecoder2.GetString(1580296843):
            kind = ItemKind3.Kind9;
            return true;
        case var _ when text == StringDecoder2.GetString(1580296857):
            kind = ItemKind3.Kind10;
            return true;
        case var _ when text == StringDecoder2.GetString(1580296870):
            kind = ItemKind3.Kind11;
            return true;
        // Kind12 and Kind13 are tested in enum order. If their two ids ever decoded to the same
        // string, the input would always resolve to Kind12, because the earlier case wins.
        case var _ when text == StringDecoder2.GetString(1580299599):
            kind = ItemKind3.Kind12;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299587):
            kind = ItemKind3.Kind13;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299607):
            kind = ItemKind3.Kind14;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299644):
            kind = ItemKind3.Kind15;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299525):
            kind = ItemKind3.Kind16;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299537):
            kind = ItemKind3.Kind17;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299568):
            kind = ItemKind3.Kind18;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299732):
            kind = ItemKind3.Kind19;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299772):
            kind = ItemKind3.Kind20;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299659):
            kind = ItemKind3.Kind21;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299670):
            kind = ItemKind3.Kind22;
            return true;
        case var _ when text == StringDecoder2.GetString(1580566404):
            kind = ItemKind3.Kind23;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299680):
            kind = ItemKind3.Kind24;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299703):
            kind = ItemKind3.Kind25;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299333):
            kind = ItemKind3.Kind26;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299371):
            kind = ItemKind3.Kind27;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299276):
            kind = ItemKind3.Kind28;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299305):
            kind = ItemKind3.Kind29;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299471):
            kind = ItemKind3.Kind30;
            return true;
        // These two ids differ by only one, but they are separate lookups and are compared on
        // their own. Neither case depends on the other.
        case var _ when text == StringDecoder2.GetString(1580299472):
            kind = ItemKind3.Kind31;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299518):
            kind = ItemKind3.Kind32;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299417):
            kind = ItemKind3.Kind33;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299425):
            kind = ItemKind3.Kind34;
            return true;
        case var _ when text == StringDecoder2.GetString(1580300097):
            kind = ItemKind3.Kind35;
            return true;
        case var _ when text == StringDecoder2.GetString(1580300129):
            kind = ItemKind3.Kind36;
            return true;
        case var _ when text == StringDecoder2.GetString(1580300046):
            kind = ItemKind3.Kind37;
            return true;
        case var _ when text == StringDecoder2.GetString(1580300052):
            kind = ItemKind3.Kind38;
            return true;
        case var _ when text == StringDecoder2.GetString(1580300091):
            kind = ItemKind3.Kind39;
            return true;
        case var _ when text == StringDecoder2.GetString(1580300249):
            kind = ItemKind3.Kind40;
            return true;
        case var _ when text == StringDecoder2.GetString(1580300260):
            kind = ItemKind3.Kind41;
            return true;
        case var _ when text == StringDecoder2.GetString(1580300272):
            kind = ItemKind3.Kind42;
            return true;
        case var _ when text == StringDecoder2.GetString(1580300191):
            kind = ItemKind3.Kind43;
            return true;
        case var _ when text == StringDecoder2.GetString(1580300201):
            kind = ItemKind3.Kind44;
            return true;
        case var _ when text == StringDecoder2.GetString(1580300212):
            kind = ItemKind3.Kind45;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299871):
            kind = ItemKind3.Kind46;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299880):
            kind = ItemKind3.Kind47;
            return true;
        case var _ when text == StringDecoder2.GetString(1580699529):
            kind = ItemKind3.Kind48;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299893):
            kind = ItemKind3.Kind49;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299782):
            kind = ItemKind3.Kind50;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299796):
            kind = ItemKind3.Kind51;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299818):
            kind = ItemKind3.Kind52;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299828):
            kind = ItemKind3.Kind53;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299974):
            kind = ItemKind3.Kind54;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299984):
            kind = ItemKind3.Kind55;
            return true;
        case var _ when text == StringDecoder2.GetString(1580300030):
            kind = ItemKind3.Kind56;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299915):
            kind = ItemKind3.Kind57;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299927):
            kind = ItemKind3.Kind58;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299937):
            kind = ItemKind3.Kind59;
            return true;
        case var _ when text == StringDecoder2.GetString(1580299955):
            // Kind60 is the last kind whose id also appears in ToText. Every case above this one
            // pairs with a ToText arm.
            kind = ItemKind3.Kind60;
            return true;
        // Id 1580666726 appears in neither ToText arm, because ToText returns null for Kind61. So
        // the only text that parses to Kind61 is the string decoded from this id, and that string
        // is never produced by ToText.
        case var _ when text == StringDecoder2.GetString(1580666726):
            kind = ItemKind3.Kind61;
            return true;
        // Reached when no guard holds. This includes null text, because string == with a null left
        // side is true only when the decoded string is null as well.
        default:
            // An out parameter must be assigned on every path, so Kind0 is written here even
            // though nothing matched. Kind0 is also a real result when the first case matches,
            // which means callers must check the returned bool and not the value of kind.
            kind = ItemKind3.Kind0;
            // Returning false with kind set to Kind0 lets a caller use the usual if
            // (TryParse(...)) pattern without an exception.
            return false;
        }
    }

    /// <summary>
    /// Same contract as TryParse, but letter case in the input is ignored by lowering it before any
    /// comparison.
    /// </summary>
    public static bool TryParseIgnoreCase(string text, out ItemKind3 kind)
    {
        // ToLowerInvariant does not depend on the current culture, so text such as "AbC" becomes
        // "abc" on every machine. Null text throws NullReferenceException here, before any
        // comparison, whereas TryParse would return false for it.
        string lowered = text.ToLowerInvariant();
        // The same top-to-bottom guarded chain as in TryParse, but it tests the lowered copy. The
        // original text is not consulted again.
        switch (lowered)
        {
        // Thirteen kinds share their id with TryParse: Kind0, Kind5, Kind8, Kind9, Kind12, Kind13,
        // Kind23, Kind24, Kind25, Kind48, Kind50, Kind51 and Kind61. The other 49 kinds use ids of
        // their own. Because the input has already been lowered, a case can only match if its
        // decoded string is unchanged by ToLowerInvariant.
        case var _ when lowered == StringDecoder2.GetString(1580449328):
            kind = ItemKind3.Kind0;
            return true;
        // Kind1's id here differs from the one ToText emits for Kind1. So the text from
        // ToText(Kind1) is accepted here only if it lowercases to the string decoded from this id.
        case var _ when lowered == StringDecoder2.GetString(1580298588):
            kind = ItemKind3.Kind1;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298607):
            kind = ItemKind3.Kind2;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298622):
            kind = ItemKind3.Kind3;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298504):
            kind = ItemKind3.Kind4;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580410489):
            kind = ItemKind3.Kind5;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298666):
            kind = ItemKind3.Kind6;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298522):
            kind = ItemKind3.Kind7;
            return true;
        // Kind8 and Kind9 reuse their TryParse ids. For these two kinds, the lowered input is
        // compared to the same decoded strings that ToText emits.
        case var _ when lowered == StringDecoder2.GetString(1580296945):
            kind = ItemKind3.Kind8;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580296843):
            kind = ItemKind3.Kind9;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298260):
            kind = ItemKind3.Kind10;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298301):
            kind = ItemKind3.Kind11;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299599):
            kind = ItemKind3.Kind12;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299587):
            kind = ItemKind3.Kind13;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298442):
            kind = ItemKind3.Kind14;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298451):
            kind = ItemKind3.Kind15;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298369):
            kind = ItemKind3.Kind16;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299077):
            kind = ItemKind3.Kind17;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299015):
            kind = ItemKind3.Kind18;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299051):
            kind = ItemKind3.Kind19;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299227):
            kind = ItemKind3.Kind20;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299238):
            kind = ItemKind3.Kind21;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298532):
            kind = ItemKind3.Kind22;
            return true;
        // Kind23, Kind24 and Kind25 also reuse their TryParse ids, so these three cases behave as
        // in TryParse once the input has been lowered.
        case var _ when lowered == StringDecoder2.GetString(1580566404):
            kind = ItemKind3.Kind23;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299680):
            kind = ItemKind3.Kind24;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299703):
            kind = ItemKind3.Kind25;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299186):
            kind = ItemKind3.Kind26;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298772):
            kind = ItemKind3.Kind27;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298946):
            kind = ItemKind3.Kind28;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298832):
            kind = ItemKind3.Kind29;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298809):
            kind = ItemKind3.Kind30;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299007):
            kind = ItemKind3.Kind31;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299108):
            kind = ItemKind3.Kind32;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299059):
            kind = ItemKind3.Kind33;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298937):
            kind = ItemKind3.Kind34;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580301657):
            kind = ItemKind3.Kind35;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298488):
            kind = ItemKind3.Kind36;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298885):
            kind = ItemKind3.Kind37;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580301689):
            kind = ItemKind3.Kind38;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298870):
            kind = ItemKind3.Kind39;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299149):
            kind = ItemKind3.Kind40;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298413):
            kind = ItemKind3.Kind41;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299160):
            kind = ItemKind3.Kind42;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298550):
            kind = ItemKind3.Kind43;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299175):
            kind = ItemKind3.Kind44;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580301596):
            kind = ItemKind3.Kind45;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298679):
            kind = ItemKind3.Kind46;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298304):
            kind = ItemKind3.Kind47;
            return true;
        // Kind48's id is shared with ToText and TryParse. Any of these three places that changes
        // this id must change the others as well.
        case var _ when lowered == StringDecoder2.GetString(1580699529):
            kind = ItemKind3.Kind48;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298349):
            kind = ItemKind3.Kind49;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299782):
            kind = ItemKind3.Kind50;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580299796):
            kind = ItemKind3.Kind51;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298688):
            kind = ItemKind3.Kind52;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298706):
            kind = ItemKind3.Kind53;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298748):
            kind = ItemKind3.Kind54;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298899):
            kind = ItemKind3.Kind55;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298366):
            kind = ItemKind3.Kind56;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298425):
            kind = ItemKind3.Kind57;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298638):
            kind = ItemKind3.Kind58;
            return true;
        case var _ when lowered == StringDecoder2.GetString(1580298648):
            kind = ItemKind3.Kind59;
            return true;
        // Kind60's id here is separate from the one ToText uses. As with Kind1, a round trip
        // through ToText depends on the two decoded strings agreeing after lowering.
        case var _ when lowered == StringDecoder2.GetString(1580298251):
            kind = ItemKind3.Kind60;
            return true;
        // Kind61 uses the same id in both parse methods, and neither of them can receive it from
        // ToText, which gives null for Kind61.
        case var _ when lowered == StringDecoder2.GetString(1580666726):
            kind = ItemKind3.Kind61;
            return true;
        // Reached when the lowered text matches no case. Since null text has already thrown on the
        // lowering step, this path only sees non-null input.
        default:
            // Kind0 is assigned only to satisfy the out rule, as in TryParse. Success is signalled
            // by the return value alone.
            kind = ItemKind3.Kind0;
            return false;
        }
    }
}
