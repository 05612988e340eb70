/*
 * Maps integer color values to name strings and converts between sparkline and sparkline-axis enum
 * values and their text forms, with every string coming from StringTable.xjd looked up by a fixed
 * integer key. ColorName is a one-way lookup from an exact integer to a name. The sparkline
 * methods come in Parse/Format pairs that share the same keys, so text produced by a Format method
 * parses back to the same enum value. Each method needs no shared state or call order: input that
 * matches nothing gets a fixed default instead of an exception.
 */
using Aspose.Cells.Charts;

internal sealed partial class EnumStringConverter
{
    /// <summary>
    /// Returns a name string for an exact integer value by matching it against a fixed set of case
    /// constants; it never computes anything from the bits of the value. A value that is close to a
    /// listed constant but not equal to it gets the default, not the nearest match.
    /// </summary>
    internal static string ColorName(int argb)
    {
        // The case constants are all negative, so as signed ints they all have the top bit set,
        // and they are listed in ascending order. A positive input can never hit a case and always
        // falls through to the default.
        switch (argb)
        {
            // This first case uses key -301283886, the same key the default branch uses. So asking
            // for -16777216 and asking for any unlisted value give the same string, and a caller
            // cannot tell the two apart from the result.
            case -16777216:
                return StringTable.xjd(-301283886);
            case -16777088:
                return StringTable.xjd(-301192223);
            case -16777077:
                return StringTable.xjd(-301202417);
            case -16777011:
                return StringTable.xjd(-301196698);
            case -16776961:
                return StringTable.xjd(-301284092);
            case -16751616:
                return StringTable.xjd(-301196608);
            case -16744448:
                return StringTable.xjd(-301283890);
            case -16744320:
                return StringTable.xjd(-301192226);
            case -16741493:
                return StringTable.xjd(-301202315);
            case -16728065:
                return StringTable.xjd(-301196356);
            case -16724271:
                return StringTable.xjd(-301196344);
            case -16713062:
                return StringTable.xjd(-301202116);
            case -16711936:
                return StringTable.xjd(-301192204);
            case -16711809:
                return StringTable.xjd(-301197128);
            case -16711681:
                return StringTable.xjd(-301192245);
            case -15132304:
                return StringTable.xjd(-301201414);
            case -14774017:
                return StringTable.xjd(-301201537);
            case -14634326:
                return StringTable.xjd(-301201571);
            case -14513374:
                return StringTable.xjd(-301196500);
            case -13726889:
                return StringTable.xjd(-301196550);
            case -13676721:
                return StringTable.xjd(-301196410);
            case -13447886:
                return StringTable.xjd(-301203148);
            case -12799119:
                return StringTable.xjd(-301196426);
            case -12525360:
                return StringTable.xjd(-301201916);
            case -12490271:
                return StringTable.xjd(-301203084);
            case -12156236:
                return StringTable.xjd(-301203180);
            case -12042869:
                return StringTable.xjd(-301196400);
            case -12004916:
                return StringTable.xjd(-301201504);
            case -11861886:
                return StringTable.xjd(-301201991);
            case -11179217:
                return StringTable.xjd(-301201831);
            case -10510688:
                return StringTable.xjd(-301202988);
            case -10185235:
                return StringTable.xjd(-301201975);
            case -10039894:
                return StringTable.xjd(-301197166);
            case -9868951:
                return StringTable.xjd(-301196586);
            case -9807155:
                return StringTable.xjd(-301201724);
            case -9728477:
                return StringTable.xjd(-301201884);
            case -9404272:
                return StringTable.xjd(-301201868);
            case -8943463:
                return StringTable.xjd(-301196300);
            case -8689426:
                return StringTable.xjd(-301201485);
            case -8586240:
                return StringTable.xjd(-301203116);
            case -8388864:
                return StringTable.xjd(-301201639);
            case -8388652:
                return StringTable.xjd(-301201605);
            case -8388608:
                return StringTable.xjd(-301192199);
            case -8388480:
                return StringTable.xjd(-301284077);
            case -8355840:
                return StringTable.xjd(-301192302);
            case -8355712:
                return StringTable.xjd(-301252822);
            case -7876885:
                return StringTable.xjd(-301196756);
            case -7876870:
                return StringTable.xjd(-301201772);
            case -7722014:
                return StringTable.xjd(-301201622);
            case -7667712:
                return StringTable.xjd(-301202224);
            case -7667573:
                return StringTable.xjd(-301203196);
            case -7650029:
                return StringTable.xjd(-301196470);
            case -7357301:
                return StringTable.xjd(-301201656);
            case -7278960:
                return StringTable.xjd(-301196678);
            case -7114533:
                return StringTable.xjd(-301201676);
            case -7077677:
                return StringTable.xjd(-301196625);
            case -6751336:
                return StringTable.xjd(-301203164);
            case -6737204:
                return StringTable.xjd(-301202077);
            case -6632142:
                return StringTable.xjd(-301196326);
            case -6270419:
                return StringTable.xjd(-301202035);
            case -5952982:
                return StringTable.xjd(-301202200);
            case -5658199:
                return StringTable.xjd(-301202349);
            case -5383962:
                return StringTable.xjd(-301202310);
            case -5374161:
                return StringTable.xjd(-301196526);
            case -5247250:
                return StringTable.xjd(-301197078);
            case -5192482:
                return StringTable.xjd(-301196544);
            case -5185306:
                return StringTable.xjd(-301202253);
            case -5103070:
                return StringTable.xjd(-301203004);
            case -4684277:
                return StringTable.xjd(-301196382);
            case -4565549:
                return StringTable.xjd(-301201788);
            case -4419697:
                return StringTable.xjd(-301201900);
            case -4343957:
                return StringTable.xjd(-301196750);
            case -4144960:
                return StringTable.xjd(-301192306);
            case -3730043:
                return StringTable.xjd(-301201515);
            case -3318692:
                return StringTable.xjd(-301201756);
            case -3308225:
                return StringTable.xjd(-301201436);
            case -2987746:
                return StringTable.xjd(-301203068);
            case -2968436:
                return StringTable.xjd(-301377548);
            case -2894893:
                return StringTable.xjd(-301202354);
            case -2572328:
                return StringTable.xjd(-301196734);
            case -2461482:
                return StringTable.xjd(-301202009);
            case -2448096:
                return StringTable.xjd(-301201740);
            case -2396013:
                return StringTable.xjd(-301197090);
            case -2354116:
                return StringTable.xjd(-301196572);
            case -2302756:
                return StringTable.xjd(-301203100);
            case -2252579:
                return StringTable.xjd(-301201455);
            case -2180985:
                return StringTable.xjd(-301202972);
            case -2031617:
                return StringTable.xjd(-301202336);
            case -1644806:
                return StringTable.xjd(-301196663);
            case -1468806:
                return StringTable.xjd(-301202084);
            case -1146130:
                return StringTable.xjd(-301201941);
            case -1120086:
                return StringTable.xjd(-301197178);
            case -1015680:
                return StringTable.xjd(-301196792);
            case -989556:
                return StringTable.xjd(-301202376);
            case -984833:
                return StringTable.xjd(-301203052);
            case -983056:
                return StringTable.xjd(-301196648);
            case -983041:
                return StringTable.xjd(-301202304);
            case -744352:
                return StringTable.xjd(-301202270);
            case -663885:
                return StringTable.xjd(-301202400);
            case -657956:
                return StringTable.xjd(-301202180);
            case -657931:
                return StringTable.xjd(-301202287);
            case -655366:
                return StringTable.xjd(-301201692);
            case -460545:
                return StringTable.xjd(-301201554);
            case -360334:
                return StringTable.xjd(-301202030);
            case -332841:
                return StringTable.xjd(-301201804);
            case -331546:
                return StringTable.xjd(-301202380);
            case -329096:
                return StringTable.xjd(-301197118);
            case -133658:
                return StringTable.xjd(-301196720);
            case -65536:
                return StringTable.xjd(-301284082);
            case -65281:
                return StringTable.xjd(-301192256);
            case -60269:
                return StringTable.xjd(-301202160);
            case -47872:
                return StringTable.xjd(-301203132);
            case -40121:
                return StringTable.xjd(-301201928);
            case -38476:
                return StringTable.xjd(-301196770);
            case -32944:
                return StringTable.xjd(-301202204);
            case -29696:
                return StringTable.xjd(-301202175);
            case -24454:
                return StringTable.xjd(-301202099);
            case -23296:
                return StringTable.xjd(-301284043);
            case -18751:
                return StringTable.xjd(-301201996);
            case -16181:
                return StringTable.xjd(-301283983);
            case -10496:
                return StringTable.xjd(-301283986);
            case -9543:
                return StringTable.xjd(-301202956);
            case -8531:
                return StringTable.xjd(-301196444);
            case -6987:
                return StringTable.xjd(-301202062);
            case -6972:
                return StringTable.xjd(-301202404);
            case -6943:
                return StringTable.xjd(-301201708);
            case -5171:
                return StringTable.xjd(-301201946);
            case -4139:
                return StringTable.xjd(-301201588);
            case -3851:
                return StringTable.xjd(-301197138);
            case -2578:
                return StringTable.xjd(-301196565);
            case -1828:
                return StringTable.xjd(-301202137);
            case -1331:
                return StringTable.xjd(-301201842);
            case -1296:
                return StringTable.xjd(-301196482);
            case -1286:
                return StringTable.xjd(-301201458);
            case -256:
                return StringTable.xjd(-301284064);
            case -32:
                return StringTable.xjd(-301196610);
            case -16:
                return StringTable.xjd(-301202228);
            // The largest constant is -1; any zero or positive argument skips every case above and
            // is handled by the default below.
            case -1:
                return StringTable.xjd(-301286133);
            // Unmatched values do not throw. They reuse the string of the first case, so the
            // method always returns a string for any int.
            default:
                return StringTable.xjd(-301283886);
        }
    }

    /// <summary>
    /// Turns text into a SparklineType by comparing it with two strings from the table. C# string
    /// == is an ordinal, case-sensitive comparison that returns false rather than throwing when
    /// text is null.
    /// </summary>
    internal static SparklineType ParseSparklineType(string text)
    {
        // Uses the same key, -301261820, that FormatSparklineType writes for Column. Changing the
        // key in only one of the two methods would break the round trip.
        if (text == StringTable.xjd(-301261820))
        {
            return SparklineType.Column;
        }
        // Uses key -301328096, which is also the key FormatSparklineType returns for Stacked.
        if (text == StringTable.xjd(-301328096))
        {
            return SparklineType.Stacked;
        }
        // Any text that matches neither string becomes Line, including null, the empty string or a
        // different letter case. For example, text equal to xjd(-301321901), which
        // FormatSparklineType writes for Line, matches neither check and comes back as Line.
        return SparklineType.Line;
    }

    /// <summary>
    /// Inverse of ParseSparklineType for the two named cases: Column and Stacked map to the same
    /// keys the parser checks.
    /// </summary>
    internal static string FormatSparklineType(SparklineType type)
    {
        switch (type)
        {
            case SparklineType.Column:
                return StringTable.xjd(-301261820);

            case SparklineType.Stacked:
                return StringTable.xjd(-301328096);

            // Covers Line and any other value, including an integer cast to SparklineType that is
            // not a defined member. All of them get the key -301321901, which the parser reads as
            // Line.
            default:
                return StringTable.xjd(-301321901);
        }
    }

    /// <summary>
    /// Turns text into a SparklineAxisMinMaxType using the same pattern as ParseSparklineType.
    /// There are two exact ordinal matches, and everything else, including null, gets a default.
    /// </summary>
    internal static SparklineAxisMinMaxType ParseAxisMinMaxType(string text)
    {
        // Key -301284201 is also returned by FormatAxisMinMaxType for Group, so these two lines
        // must change together.
        if (text == StringTable.xjd(-301284201))
        {
            return SparklineAxisMinMaxType.Group;
        }
        // Key -301254948 pairs with the Custom branch of FormatAxisMinMaxType.
        if (text == StringTable.xjd(-301254948))
        {
            return SparklineAxisMinMaxType.Custom;
        }
        // Unrecognized text, null or differently cased input becomes AutoIndividual rather than
        // raising an error. Callers cannot detect a bad value from the result alone.
        return SparklineAxisMinMaxType.AutoIndividual;
    }

    /// <summary>
    /// Writes the text for an axis min/max type. Group and Custom use the keys the parser checks,
    /// so Format followed by Parse returns the original value for those two.
    /// </summary>
    internal static string FormatAxisMinMaxType(SparklineAxisMinMaxType type)
    {
        switch (type)
        {
            case SparklineAxisMinMaxType.Group:
                return StringTable.xjd(-301284201);

            case SparklineAxisMinMaxType.Custom:
                return StringTable.xjd(-301254948);

            // Covers AutoIndividual and any value with no case above. Key -301317925 matches
            // neither parser string, so parsing it yields AutoIndividual, and that value also
            // survives a round trip.
            default:
                return StringTable.xjd(-301317925);
        }
    }
}
