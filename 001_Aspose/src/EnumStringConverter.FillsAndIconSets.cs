internal sealed partial class EnumStringConverter
{
    /// <summary>
    /// Maps a 3D bar shape to its stored text by fetching one StringTable entry per member. The id
    /// used for each member must stay the same as the id TextToBar3DShape compares against, or a
    /// value written here will not be read back as itself.
    /// </summary>
    internal static string Bar3DShapeToText(Aspose.Cells.Charts.Bar3DShapeType c)
    {
        switch (c)
        {
            case Aspose.Cells.Charts.Bar3DShapeType.Box:
                return StringTable.GetString(-301378473);

            case Aspose.Cells.Charts.Bar3DShapeType.ConeToMax:
                return StringTable.GetString(-301187609);

            case Aspose.Cells.Charts.Bar3DShapeType.ConeToPoint:
                return StringTable.GetString(-301328989);

            case Aspose.Cells.Charts.Bar3DShapeType.Cylinder:
                return StringTable.GetString(-301329000);

            case Aspose.Cells.Charts.Bar3DShapeType.PyramidToMax:
                return StringTable.GetString(-301187643);

            case Aspose.Cells.Charts.Bar3DShapeType.PyramidToPoint:
                return StringTable.GetString(-301329015);
        }
        // A value outside the six listed members produces null rather than a fallback string.
        // Callers that write the result must handle that null; TextToBar3DShape turns it back into
        // Box.
        return null;
    }

    /// <summary>
    /// Reverses Bar3DShapeToText by comparing the input with each table string in turn and
    /// returning the member of the first match. Each comparison uses C# string equality, which is
    /// ordinal and case-sensitive, so text that differs only in letter case does not match.
    /// </summary>
    internal static Aspose.Cells.Charts.Bar3DShapeType TextToBar3DShape(string c)
    {
        // The comparisons run in the same order as the switch above. Keeping the same id for a
        // member in both methods is what makes a round trip such as Cylinder to text and back to
        // Cylinder work.
        if (c == StringTable.GetString(-301378473))
            return Aspose.Cells.Charts.Bar3DShapeType.Box;
        if (c == StringTable.GetString(-301187609))
            return Aspose.Cells.Charts.Bar3DShapeType.ConeToMax;
        if (c == StringTable.GetString(-301328989))
            return Aspose.Cells.Charts.Bar3DShapeType.ConeToPoint;
        if (c == StringTable.GetString(-301329000))
            return Aspose.Cells.Charts.Bar3DShapeType.Cylinder;
        if (c == StringTable.GetString(-301187643))
            return Aspose.Cells.Charts.Bar3DShapeType.PyramidToMax;
        if (c == StringTable.GetString(-301329015))
            return Aspose.Cells.Charts.Bar3DShapeType.PyramidToPoint;
        // Any text that matches none of the six strings, including null or an empty string, is
        // read as Box. Box is therefore also what a null from Bar3DShapeToText turns into when it
        // is read back.
        return Aspose.Cells.Charts.Bar3DShapeType.Box;
    }

    /// <summary>
    /// Converts a fill pattern to its stored text through a switch that pairs each listed member
    /// with one StringTable id. TextToFillPattern uses exactly the same ids, so a change to one id
    /// must be made in both methods.
    /// </summary>
    internal static string FillPatternToText(Aspose.Cells.Drawing.FillPattern c)
    {
        switch (c)
        {
            case Aspose.Cells.Drawing.FillPattern.DashedDownwardDiagonal:
                return StringTable.GetString(-301190148);

            case Aspose.Cells.Drawing.FillPattern.DashedHorizontal:
                return StringTable.GetString(-301190173);

            case Aspose.Cells.Drawing.FillPattern.DashedUpwardDiagonal:
                return StringTable.GetString(-301190180);

            case Aspose.Cells.Drawing.FillPattern.DashedVertical:
                return StringTable.GetString(-301190205);

            case Aspose.Cells.Drawing.FillPattern.DiagonalBrick:
                return StringTable.GetString(-301190340);

            case Aspose.Cells.Drawing.FillPattern.Divot:
                return StringTable.GetString(-301190356);

            case Aspose.Cells.Drawing.FillPattern.DarkDownwardDiagonal:
                return StringTable.GetString(-301190376);

            case Aspose.Cells.Drawing.FillPattern.DarkHorizontal:
                return StringTable.GetString(-301190391);

            case Aspose.Cells.Drawing.FillPattern.DarkUpwardDiagonal:
                return StringTable.GetString(-301190396);

            case Aspose.Cells.Drawing.FillPattern.DarkVertical:
                return StringTable.GetString(-301190283);

            case Aspose.Cells.Drawing.FillPattern.DottedDiamond:
                return StringTable.GetString(-301190304);

            case Aspose.Cells.Drawing.FillPattern.DottedGrid:
                return StringTable.GetString(-301190318);

            case Aspose.Cells.Drawing.FillPattern.HorizontalBrick:
                return StringTable.GetString(-301190324);

            case Aspose.Cells.Drawing.FillPattern.LargeCheckerBoard:
                return StringTable.GetString(-301190980);

            case Aspose.Cells.Drawing.FillPattern.LargeConfetti:
                return StringTable.GetString(-301190994);

            case Aspose.Cells.Drawing.FillPattern.LargeGrid:
                return StringTable.GetString(-301191011);

            case Aspose.Cells.Drawing.FillPattern.LightDownwardDiagonal:
                return StringTable.GetString(-301191032);

            case Aspose.Cells.Drawing.FillPattern.LightHorizontal:
                return StringTable.GetString(-301190919);

            case Aspose.Cells.Drawing.FillPattern.LightUpwardDiagonal:
                return StringTable.GetString(-301190924);

            case Aspose.Cells.Drawing.FillPattern.LightVertical:
                return StringTable.GetString(-301190939);

            case Aspose.Cells.Drawing.FillPattern.NarrowHorizontal:
                return StringTable.GetString(-301190960);

            case Aspose.Cells.Drawing.FillPattern.NarrowVertical:
                return StringTable.GetString(-301190974);

            // Gray10's id also serves as the default at the end of this method. Changing it here
            // without changing the final return would make unlisted patterns and Gray10 write
            // different text.
            case Aspose.Cells.Drawing.FillPattern.Gray10:
                return StringTable.GetString(-301191108);

            case Aspose.Cells.Drawing.FillPattern.Gray20:
                return StringTable.GetString(-301191128);

            case Aspose.Cells.Drawing.FillPattern.Gray25:
                return StringTable.GetString(-301131246);

            case Aspose.Cells.Drawing.FillPattern.Gray30:
                return StringTable.GetString(-301191132);

            case Aspose.Cells.Drawing.FillPattern.Gray40:
                return StringTable.GetString(-301191152);

            case Aspose.Cells.Drawing.FillPattern.Gray5:
                return StringTable.GetString(-301191156);

            case Aspose.Cells.Drawing.FillPattern.Gray50:
                return StringTable.GetString(-301131250);

            case Aspose.Cells.Drawing.FillPattern.Gray60:
                return StringTable.GetString(-301191047);

            case Aspose.Cells.Drawing.FillPattern.Gray70:
                return StringTable.GetString(-301191051);

            case Aspose.Cells.Drawing.FillPattern.Gray75:
                return StringTable.GetString(-301131142);

            case Aspose.Cells.Drawing.FillPattern.Gray80:
                return StringTable.GetString(-301191071);

            case Aspose.Cells.Drawing.FillPattern.Gray90:
                return StringTable.GetString(-301191075);

            case Aspose.Cells.Drawing.FillPattern.Plaid:
                return StringTable.GetString(-301191095);

            case Aspose.Cells.Drawing.FillPattern.Shingle:
                return StringTable.GetString(-301191099);

            case Aspose.Cells.Drawing.FillPattern.SmallCheckerBoard:
                return StringTable.GetString(-301190729);

            case Aspose.Cells.Drawing.FillPattern.SmallConfetti:
                return StringTable.GetString(-301190751);

            case Aspose.Cells.Drawing.FillPattern.SmallGrid:
                return StringTable.GetString(-301190768);

            case Aspose.Cells.Drawing.FillPattern.SolidDiamond:
                return StringTable.GetString(-301190781);

            case Aspose.Cells.Drawing.FillPattern.Sphere:
                return StringTable.GetString(-301190669);

            case Aspose.Cells.Drawing.FillPattern.Trellis:
                return StringTable.GetString(-301190674);

            case Aspose.Cells.Drawing.FillPattern.Wave:
                return StringTable.GetString(-301190696);

            case Aspose.Cells.Drawing.FillPattern.WideDownwardDiagonal:
                return StringTable.GetString(-301190699);

            case Aspose.Cells.Drawing.FillPattern.WideUpwardDiagonal:
                return StringTable.GetString(-301190714);

            case Aspose.Cells.Drawing.FillPattern.Weave:
                return StringTable.GetString(-301190857);

            case Aspose.Cells.Drawing.FillPattern.ZigZag:
                return StringTable.GetString(-301190877);

            case Aspose.Cells.Drawing.FillPattern.OutlinedDiamond:
                return StringTable.GetString(-301190882);
        }
        // Unlike the other ...ToText methods in this class, an unlisted pattern does not give
        // null. It gets the same text as Gray10, so after writing and reading back it becomes
        // Gray10.
        return StringTable.GetString(-301191108);
    }

    /// <summary>
    /// Parses a fill pattern by testing the text against each pattern's table string in turn. The
    /// first equal string decides the result, so the order of the tests only matters if two ids
    /// ever yield the same text.
    /// </summary>
    internal static Aspose.Cells.Drawing.FillPattern TextToFillPattern(string c)
    {
        if (c == StringTable.GetString(-301190148))
            return Aspose.Cells.Drawing.FillPattern.DashedDownwardDiagonal;
        if (c == StringTable.GetString(-301190173))
            return Aspose.Cells.Drawing.FillPattern.DashedHorizontal;
        if (c == StringTable.GetString(-301190180))
            return Aspose.Cells.Drawing.FillPattern.DashedUpwardDiagonal;
        if (c == StringTable.GetString(-301190205))
            return Aspose.Cells.Drawing.FillPattern.DashedVertical;
        if (c == StringTable.GetString(-301190340))
            return Aspose.Cells.Drawing.FillPattern.DiagonalBrick;
        if (c == StringTable.GetString(-301190356))
            return Aspose.Cells.Drawing.FillPattern.Divot;
        if (c == StringTable.GetString(-301190376))
            return Aspose.Cells.Drawing.FillPattern.DarkDownwardDiagonal;
        if (c == StringTable.GetString(-301190391))
            return Aspose.Cells.Drawing.FillPattern.DarkHorizontal;
        if (c == StringTable.GetString(-301190396))
            return Aspose.Cells.Drawing.FillPattern.DarkUpwardDiagonal;
        if (c == StringTable.GetString(-301190283))
            return Aspose.Cells.Drawing.FillPattern.DarkVertical;
        if (c == StringTable.GetString(-301190304))
            return Aspose.Cells.Drawing.FillPattern.DottedDiamond;
        if (c == StringTable.GetString(-301190318))
            return Aspose.Cells.Drawing.FillPattern.DottedGrid;
        if (c == StringTable.GetString(-301190324))
            return Aspose.Cells.Drawing.FillPattern.HorizontalBrick;
        if (c == StringTable.GetString(-301190980))
            return Aspose.Cells.Drawing.FillPattern.LargeCheckerBoard;
        if (c == StringTable.GetString(-301190994))
            return Aspose.Cells.Drawing.FillPattern.LargeConfetti;
        if (c == StringTable.GetString(-301191011))
            return Aspose.Cells.Drawing.FillPattern.LargeGrid;
        if (c == StringTable.GetString(-301191032))
            return Aspose.Cells.Drawing.FillPattern.LightDownwardDiagonal;
        if (c == StringTable.GetString(-301190919))
            return Aspose.Cells.Drawing.FillPattern.LightHorizontal;
        if (c == StringTable.GetString(-301190924))
            return Aspose.Cells.Drawing.FillPattern.LightUpwardDiagonal;
        if (c == StringTable.GetString(-301190939))
            return Aspose.Cells.Drawing.FillPattern.LightVertical;
        if (c == StringTable.GetString(-301190960))
            return Aspose.Cells.Drawing.FillPattern.NarrowHorizontal;
        if (c == StringTable.GetString(-301190974))
            return Aspose.Cells.Drawing.FillPattern.NarrowVertical;
        // This test uses the same id as the default text in FillPatternToText. That pairing is why
        // an unknown pattern that was written out comes back as Gray10 instead of falling through
        // to the final return.
        if (c == StringTable.GetString(-301191108))
            return Aspose.Cells.Drawing.FillPattern.Gray10;
        if (c == StringTable.GetString(-301191128))
            return Aspose.Cells.Drawing.FillPattern.Gray20;
        if (c == StringTable.GetString(-301131246))
            return Aspose.Cells.Drawing.FillPattern.Gray25;
        if (c == StringTable.GetString(-301191132))
            return Aspose.Cells.Drawing.FillPattern.Gray30;
        if (c == StringTable.GetString(-301191152))
            return Aspose.Cells.Drawing.FillPattern.Gray40;
        if (c == StringTable.GetString(-301191156))
            return Aspose.Cells.Drawing.FillPattern.Gray5;
        if (c == StringTable.GetString(-301131250))
            return Aspose.Cells.Drawing.FillPattern.Gray50;
        if (c == StringTable.GetString(-301191047))
            return Aspose.Cells.Drawing.FillPattern.Gray60;
        if (c == StringTable.GetString(-301191051))
            return Aspose.Cells.Drawing.FillPattern.Gray70;
        if (c == StringTable.GetString(-301131142))
            return Aspose.Cells.Drawing.FillPattern.Gray75;
        if (c == StringTable.GetString(-301191071))
            return Aspose.Cells.Drawing.FillPattern.Gray80;
        if (c == StringTable.GetString(-301191075))
            return Aspose.Cells.Drawing.FillPattern.Gray90;
        if (c == StringTable.GetString(-301191095))
            return Aspose.Cells.Drawing.FillPattern.Plaid;
        if (c == StringTable.GetString(-301191099))
            return Aspose.Cells.Drawing.FillPattern.Shingle;
        if (c == StringTable.GetString(-301190729))
            return Aspose.Cells.Drawing.FillPattern.SmallCheckerBoard;
        if (c == StringTable.GetString(-301190751))
            return Aspose.Cells.Drawing.FillPattern.SmallConfetti;
        if (c == StringTable.GetString(-301190768))
            return Aspose.Cells.Drawing.FillPattern.SmallGrid;
        if (c == StringTable.GetString(-301190781))
            return Aspose.Cells.Drawing.FillPattern.SolidDiamond;
        if (c == StringTable.GetString(-301190669))
            return Aspose.Cells.Drawing.FillPattern.Sphere;
        if (c == StringTable.GetString(-301190674))
            return Aspose.Cells.Drawing.FillPattern.Trellis;
        if (c == StringTable.GetString(-301190696))
            return Aspose.Cells.Drawing.FillPattern.Wave;
        if (c == StringTable.GetString(-301190699))
            return Aspose.Cells.Drawing.FillPattern.WideDownwardDiagonal;
        if (c == StringTable.GetString(-301190714))
            return Aspose.Cells.Drawing.FillPattern.WideUpwardDiagonal;
        if (c == StringTable.GetString(-301190857))
            return Aspose.Cells.Drawing.FillPattern.Weave;
        if (c == StringTable.GetString(-301190877))
            return Aspose.Cells.Drawing.FillPattern.ZigZag;
        if (c == StringTable.GetString(-301190882))
            return Aspose.Cells.Drawing.FillPattern.OutlinedDiamond;
        // Text that matches no entry, including null, becomes Gray10. This mirrors the write side,
        // so both unknown input text and unknown enum values settle on the same pattern.
        return Aspose.Cells.Drawing.FillPattern.Gray10;
    }

    /// <summary>
    /// Maps an icon-set type to its stored text through one switch case per listed member.
    /// TextToIconSet recognises a string only if it has the length and the character at the
    /// position that its dispatch expects for that member.
    /// </summary>
    internal static string IconSetToText(Aspose.Cells.IconSetType c)
    {
        switch (c)
        {
            case Aspose.Cells.IconSetType.Arrows3:
                return StringTable.GetString(-301362841);

            case Aspose.Cells.IconSetType.Arrows4:
                return StringTable.GetString(-301362863);

            case Aspose.Cells.IconSetType.Arrows5:
                return StringTable.GetString(-301361475);

            case Aspose.Cells.IconSetType.ArrowsGray3:
                return StringTable.GetString(-301361511);

            case Aspose.Cells.IconSetType.ArrowsGray4:
                return StringTable.GetString(-301361521);

            case Aspose.Cells.IconSetType.ArrowsGray5:
                return StringTable.GetString(-301361437);

            case Aspose.Cells.IconSetType.Flags3:
                return StringTable.GetString(-301361455);

            case Aspose.Cells.IconSetType.Quarters5:
                return StringTable.GetString(-301361582);

            case Aspose.Cells.IconSetType.Rating4:
                return StringTable.GetString(-301362877);

            case Aspose.Cells.IconSetType.Rating5:
                return StringTable.GetString(-301361489);

            case Aspose.Cells.IconSetType.RedToBlack4:
                return StringTable.GetString(-301361411);

            case Aspose.Cells.IconSetType.Signs3:
                return StringTable.GetString(-301361460);

            case Aspose.Cells.IconSetType.Symbols3:
                return StringTable.GetString(-301361551);

            case Aspose.Cells.IconSetType.Symbols32:
                return StringTable.GetString(-301361566);

            case Aspose.Cells.IconSetType.TrafficLights31:
                return StringTable.GetString(-301361627);

            case Aspose.Cells.IconSetType.TrafficLights32:
                return StringTable.GetString(-301361649);

            case Aspose.Cells.IconSetType.TrafficLights4:
                return StringTable.GetString(-301361598);

            case Aspose.Cells.IconSetType.Stars3:
                return StringTable.GetString(-301361622);

            case Aspose.Cells.IconSetType.Boxes5:
                return StringTable.GetString(-301361601);

            case Aspose.Cells.IconSetType.Triangles3:
                return StringTable.GetString(-301361227);

            case Aspose.Cells.IconSetType.None:
                return StringTable.GetString(-301190897);

            case Aspose.Cells.IconSetType.Smilies3:
                return StringTable.GetString(-301190791);

            case Aspose.Cells.IconSetType.ColorSmilies3:
                return StringTable.GetString(-301190806);
        }
        // A member with no case here yields null. When that null is read back, TextToIconSet's
        // null check sends it straight to None.
        return null;
    }

    /// <summary>
    /// Parses icon-set text in two stages. First it switches on the string's length, then on one
    /// chosen character, which narrows the candidates to one or two table strings before any full
    /// comparison. Only the full equality test decides the result. The length and character tests
    /// only skip comparisons that could not succeed.
    /// </summary>
    internal static Aspose.Cells.IconSetType TextToIconSet(string c)
    {
        // The null check comes before any use of Length or an indexer. A null input therefore
        // skips the whole dispatch and returns None instead of throwing.
        if (c != null)
        {
            int
            length = c.Length;
            // The dispatch depends on each member's table string having the length of the branch
            // it sits under. For example, Arrows3's string has to be 7 characters long with '3'
            // first, or it will never reach its comparison and will parse as None.
            switch (length)
            {
                // In the 7-character group the first character separates the candidates. Text
                // starting with '4' is compared with both the Arrows4 and Rating4 strings, and
                // text starting with '5' with Arrows5 and Rating5. 'N' leads only to the None
                // string.
                case 7:
                    switch (c[0])
                    {
                        case '3':
                            if (c == StringTable.GetString(-301362841))
                                return Aspose.Cells.IconSetType.Arrows3;
                            break;

                        // Two members share this length and first character. Both comparisons are
                        // needed here, and each is tried in turn before falling out through the
                        // breaks.
                        case '4':
                            if (c == StringTable.GetString(-301362863))
                                return Aspose.Cells.IconSetType.Arrows4;
                            if (c == StringTable.GetString(-301362877))
                                return Aspose.Cells.IconSetType.Rating4;
                            break;

                        case '5':
                            if (c == StringTable.GetString(-301361475))
                                return Aspose.Cells.IconSetType.Arrows5;
                            if (c == StringTable.GetString(-301361489))
                                return Aspose.Cells.IconSetType.Rating5;
                            break;

                        case 'N':
                            if (c == StringTable.GetString(-301190897))
                                return Aspose.Cells.IconSetType.None;
                            break;
                    }
                    break;

                // An 11-character string is also sorted by its first character. '4' again carries
                // two candidates, ArrowsGray4 and RedToBlack4, while '3' and '5' each carry one.
                case 11:
                    switch (c[0])
                    {
                        case '3':
                            if (c == StringTable.GetString(-301361511))
                                return Aspose.Cells.IconSetType.ArrowsGray3;
                            break;

                        case '4':
                            if (c == StringTable.GetString(-301361521))
                                return Aspose.Cells.IconSetType.ArrowsGray4;
                            if (c == StringTable.GetString(-301361411))
                                return Aspose.Cells.IconSetType.RedToBlack4;
                            break;

                        case '5':
                            if (c == StringTable.GetString(-301361437))
                                return Aspose.Cells.IconSetType.ArrowsGray5;
                            break;
                    }
                    break;

                // For 6-character strings the first character does not tell the candidates apart,
                // so the third character (index 2) is used. The length test has already guaranteed
                // that index 2 exists.
                case 6:
                    switch (c[2])
                    {
                        case 'l':
                            if (c == StringTable.GetString(-301361455))
                                return Aspose.Cells.IconSetType.Flags3;
                            break;

                        case 'i':
                            if (c == StringTable.GetString(-301361460))
                                return Aspose.Cells.IconSetType.Signs3;
                            break;

                        case 't':
                            if (c == StringTable.GetString(-301361622))
                                return Aspose.Cells.IconSetType.Stars3;
                            break;

                        case 'o':
                            if (c == StringTable.GetString(-301361601))
                                return Aspose.Cells.IconSetType.Boxes5;
                            break;
                    }
                    break;

                // The two 9-character candidates differ in their first character: '5' leads to
                // Quarters5 and '3' to Symbols32.
                case 9:
                    switch (c[0])
                    {
                        case '5':
                            if (c == StringTable.GetString(-301361582))
                                return Aspose.Cells.IconSetType.Quarters5;
                            break;

                        case '3':
                            if (c == StringTable.GetString(-301361566))
                                return Aspose.Cells.IconSetType.Symbols32;
                            break;
                    }
                    break;

                // The two 8-character candidates are told apart by the character at index 2: 'y'
                // for Symbols3 and 'm' for Smilies3.
                case 8:
                    switch (c[2])
                    {
                        case 'y':
                            if (c == StringTable.GetString(-301361551))
                                return Aspose.Cells.IconSetType.Symbols3;
                            break;

                        case 'm':
                            if (c == StringTable.GetString(-301190791))
                                return Aspose.Cells.IconSetType.Smilies3;
                            break;
                    }
                    break;

                // The two 15-character candidates differ only in their last character, index 14,
                // which is always in range for this length. '1' selects TrafficLights31 and '2'
                // selects TrafficLights32.
                case 15:
                    switch (c[14])
                    {
                        case '1':
                            if (c == StringTable.GetString(-301361627))
                                return Aspose.Cells.IconSetType.TrafficLights31;
                            break;

                        case '2':
                            if (c == StringTable.GetString(-301361649))
                                return Aspose.Cells.IconSetType.TrafficLights32;
                            break;
                    }
                    break;

                // Lengths 14, 10 and 13 each have only one candidate, so a single full comparison
                // follows with no character test.
                case 14:
                    if (c == StringTable.GetString(-301361598))
                        return Aspose.Cells.IconSetType.TrafficLights4;
                    break;

                case 10:
                    if (c == StringTable.GetString(-301361227))
                        return Aspose.Cells.IconSetType.Triangles3;
                    break;

                case 13:
                    if (c == StringTable.GetString(-301190806))
                        return Aspose.Cells.IconSetType.ColorSmilies3;
                    break;
            }
        }
        // A length or character that no branch covers, a failed final comparison, and null input
        // all end here as None. A new icon-set member therefore needs both a switch case in
        // IconSetToText and a matching branch in this method.
        return Aspose.Cells.IconSetType.None;
    }

    /// <summary>
    /// Converts a conditional-format value type to its stored text through a switch from each
    /// member to one StringTable id.
    /// </summary>
    internal static string FormatConditionValueToText(Aspose.Cells.FormatConditionValueType c)
    {
        switch (c)
        {
            case Aspose.Cells.FormatConditionValueType.Formula:
                return StringTable.GetString(-301334521);

            case Aspose.Cells.FormatConditionValueType.Max:
                return StringTable.GetString(-301377626);

            case Aspose.Cells.FormatConditionValueType.Min:
                return StringTable.GetString(-301377636);

            case Aspose.Cells.FormatConditionValueType.Number:
                return StringTable.GetString(-301416986);

            case Aspose.Cells.FormatConditionValueType.Percent:
                return StringTable.GetString(-301252847);

            case Aspose.Cells.FormatConditionValueType.Percentile:
                return StringTable.GetString(-301303484);

            case Aspose.Cells.FormatConditionValueType.AutomaticMax:
                return StringTable.GetString(-301190818);

            case Aspose.Cells.FormatConditionValueType.AutomaticMin:
                return StringTable.GetString(-301190840);
        }
        // Members with no case, and values cast from integers outside the enum, return null
        // instead of a default string. Callers must be ready to receive it.
        return null;
    }

    /// <summary>
    /// Parses a text direction by comparing the input with the two stored strings. They are the
    /// same ids that TextDirectionToText writes.
    /// </summary>
    internal static Aspose.Cells.TextDirectionType TextToTextDirection(string c)
    {
        if (c == StringTable.GetString(-301189446))
            return Aspose.Cells.TextDirectionType.LeftToRight;
        if (c == StringTable.GetString(-301145504))
            return Aspose.Cells.TextDirectionType.RightToLeft;
        // Any other text, null included, is read as Context. This is also how Context comes back
        // after TextDirectionToText has written it as null.
        return Aspose.Cells.TextDirectionType.Context;
    }

    /// <summary>
    /// Only LeftToRight and RightToLeft have stored text. Context falls to the null return, so
    /// Context gives null, and reading that null with TextToTextDirection gives Context again.
    /// </summary>
    internal static string TextDirectionToText(Aspose.Cells.TextDirectionType c)
    {
        switch (c)
        {
            case Aspose.Cells.TextDirectionType.LeftToRight:
                return StringTable.GetString(-301189446);

            case Aspose.Cells.TextDirectionType.RightToLeft:
                return StringTable.GetString(-301145504);
        }
        // Returning null here rather than a string is what allows the Context default in
        // TextToTextDirection to close the round trip.
        return null;
    }

    /// <summary>
    /// Parses a data-bar axis position by comparing the input with the stored None and Midpoint
    /// strings, in that order.
    /// </summary>
    internal static Aspose.Cells.DataBarAxisPosition TextToDataBarAxisPosition(string c)
    {
        if (c == StringTable.GetString(-301365065))
            return Aspose.Cells.DataBarAxisPosition.None;
        if (c == StringTable.GetString(-301253055))
            return Aspose.Cells.DataBarAxisPosition.Midpoint;
        // Text that is neither stored string, including null, is read as Automatic. This matches
        // DataBarAxisPositionToText, which writes Automatic as null.
        return Aspose.Cells.DataBarAxisPosition.Automatic;
    }

    /// <summary>
    /// Writes only the two positions that have stored text. The order of the cases differs from the
    /// parse method, which has no effect because each case returns at once.
    /// </summary>
    internal static string DataBarAxisPositionToText(Aspose.Cells.DataBarAxisPosition c)
    {
        switch (c)
        {
            case Aspose.Cells.DataBarAxisPosition.Midpoint:
                return StringTable.GetString(-301253055);

            case Aspose.Cells.DataBarAxisPosition.None:
                return StringTable.GetString(-301365065);
        }
        // Automatic, and any unlisted value, returns null. TextToDataBarAxisPosition maps null
        // back to Automatic, so Automatic survives a write and read cycle.
        return null;
    }
}
