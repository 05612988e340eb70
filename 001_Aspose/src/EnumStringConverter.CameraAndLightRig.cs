internal sealed partial class EnumStringConverter {
    internal static Aspose.Cells.Drawing.PresetCameraType ParseCameraPreset(string c) {
        if (c == null) {
            return Aspose.Cells.Drawing.PresetCameraType.OrthographicFront;
        }
        if (c == StringTable.xjd(-301111316)) return Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueTopLeft;
        if (c == StringTable.xjd(-301201299)) return Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueTop;
        if (c == StringTable.xjd(-301200948)) return Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueTopRight;
        if (c == StringTable.xjd(-301199708)) return Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueLeft;
        if (c == StringTable.xjd(-301199828)) return Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueFront;
        if (c == StringTable.xjd(-301111708)) return Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueRight;
        if (c == StringTable.xjd(-301199808)) return Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueBottomLeft;
        if (c == StringTable.xjd(-301199416)) return Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueBottom;
        if (c == StringTable.xjd(-301199588)) return Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueBottomRight;
        if (c == StringTable.xjd(-301111421)) return Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveTopLeft;
        if (c == StringTable.xjd(-301201346)) return Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveTop;
        if (c == StringTable.xjd(-301199491)) return Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveTopRight;
        if (c == StringTable.xjd(-301201112)) return Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveLeft;
        if (c == StringTable.xjd(-301111392)) return Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveFront;
        if (c == StringTable.xjd(-301199523)) return Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveRight;
        if (c == StringTable.xjd(-301200180)) return Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveBottomLeft;
        if (c == StringTable.xjd(-301199454)) return Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveBottom;
        if (c == StringTable.xjd(-301111741)) return Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveBottomRight;
        if (c == StringTable.xjd(-301199732)) return Aspose.Cells.Drawing.PresetCameraType.OrthographicFront;
        if (c == StringTable.xjd(-301199976)) return Aspose.Cells.Drawing.PresetCameraType.IsometricTopUp;
        if (c == StringTable.xjd(-301201322)) return Aspose.Cells.Drawing.PresetCameraType.IsometricTopDown;
        if (c == StringTable.xjd(-301199628)) return Aspose.Cells.Drawing.PresetCameraType.IsometricBottomUp;
        if (c == StringTable.xjd(-301199562)) return Aspose.Cells.Drawing.PresetCameraType.IsometricBottomDown;
        if (c == StringTable.xjd(-301199882)) return Aspose.Cells.Drawing.PresetCameraType.IsometricLeftUp;
        if (c == StringTable.xjd(-301199652)) return Aspose.Cells.Drawing.PresetCameraType.IsometricLeftDown;
        if (c == StringTable.xjd(-301200961)) return Aspose.Cells.Drawing.PresetCameraType.IsometricRightUp;
        if (c == StringTable.xjd(-301199861)) return Aspose.Cells.Drawing.PresetCameraType.IsometricRightDown;
        if (c == StringTable.xjd(-301201132)) return Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis1Left;
        if (c == StringTable.xjd(-301200200)) return Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis1Right;
        if (c == StringTable.xjd(-301201381)) return Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis1Top;
        if (c == StringTable.xjd(-301201040)) return Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis2Left;
        if (c == StringTable.xjd(-301200229)) return Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis2Right;
        if (c == StringTable.xjd(-301201408)) return Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis2Top;
        if (c == StringTable.xjd(-301201060)) return Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis3Left;
        if (c == StringTable.xjd(-301200250)) return Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis3Right;
        if (c == StringTable.xjd(-301199476)) return Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis3Bottom;
        if (c == StringTable.xjd(-301199688)) return Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis4Left;
        if (c == StringTable.xjd(-301200159)) return Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis4Right;
        if (c == StringTable.xjd(-301199378)) return Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis4Bottom;
        if (c == StringTable.xjd(-301199997)) return Aspose.Cells.Drawing.PresetCameraType.ObliqueTopLeft;
        if (c == StringTable.xjd(-301200076)) return Aspose.Cells.Drawing.PresetCameraType.ObliqueTop;
        if (c == StringTable.xjd(-301199912)) return Aspose.Cells.Drawing.PresetCameraType.ObliqueTopRight;
        if (c == StringTable.xjd(-301200101)) return Aspose.Cells.Drawing.PresetCameraType.ObliqueLeft;
        if (c == StringTable.xjd(-301200119)) return Aspose.Cells.Drawing.PresetCameraType.ObliqueRight;
        if (c == StringTable.xjd(-301199676)) return Aspose.Cells.Drawing.PresetCameraType.ObliqueBottomLeft;
        if (c == StringTable.xjd(-301200002)) return Aspose.Cells.Drawing.PresetCameraType.ObliqueBottom;
        if (c == StringTable.xjd(-301199758)) return Aspose.Cells.Drawing.PresetCameraType.ObliqueBottomRight;
        if (c == StringTable.xjd(-301200992)) return Aspose.Cells.Drawing.PresetCameraType.PerspectiveFront;
        if (c == StringTable.xjd(-301199934)) return Aspose.Cells.Drawing.PresetCameraType.PerspectiveLeft;
        if (c == StringTable.xjd(-301201015)) return Aspose.Cells.Drawing.PresetCameraType.PerspectiveRight;
        if (c == StringTable.xjd(-301200910)) return Aspose.Cells.Drawing.PresetCameraType.PerspectiveAbove;
        if (c == StringTable.xjd(-301200933)) return Aspose.Cells.Drawing.PresetCameraType.PerspectiveBelow;
        if (c == StringTable.xjd(-301200030)) return Aspose.Cells.Drawing.PresetCameraType.PerspectiveAboveLeftFacing;
        if (c == StringTable.xjd(-301200350)) return Aspose.Cells.Drawing.PresetCameraType.PerspectiveAboveRightFacing;
        if (c == StringTable.xjd(-301200063)) return Aspose.Cells.Drawing.PresetCameraType.PerspectiveContrastingLeftFacing;
        if (c == StringTable.xjd(-301202790)) return Aspose.Cells.Drawing.PresetCameraType.PerspectiveContrastingRightFacing;
        if (c == StringTable.xjd(-301200384)) return Aspose.Cells.Drawing.PresetCameraType.PerspectiveHeroicLeftFacing;
        if (c == StringTable.xjd(-301200282)) return Aspose.Cells.Drawing.PresetCameraType.PerspectiveHeroicRightFacing;
        if (c == StringTable.xjd(-301202702)) return Aspose.Cells.Drawing.PresetCameraType.PerspectiveHeroicExtremeLeftFacing;
        if (c == StringTable.xjd(-301202743)) return Aspose.Cells.Drawing.PresetCameraType.PerspectiveHeroicExtremeRightFacing;
        if (c == StringTable.xjd(-301199783)) return Aspose.Cells.Drawing.PresetCameraType.PerspectiveRelaxed;
        if (c == StringTable.xjd(-301199941)) return Aspose.Cells.Drawing.PresetCameraType.PerspectiveRelaxedModerately;
        return Aspose.Cells.Drawing.PresetCameraType.OrthographicFront;
    }
    /// <summary>
    /// Turns a PresetCameraType back into a string. For each named value it looks up the same
    /// StringTable key that ParseCameraPreset compares against for that value. For example,
    /// PerspectiveHeroicExtremeLeftFacing returns xjd(-301202702). Passing that string to
    /// ParseCameraPreset reaches the line that tests key -301202702 and gives
    /// PerspectiveHeroicExtremeLeftFacing back, provided no earlier line's string is equal to it.
    /// </summary>
    internal static string FormatCameraPreset(Aspose.Cells.Drawing.PresetCameraType c) {
        // The switch has 62 named cases, one for each comparison in ParseCameraPreset and in the
        // same order. A value added to, moved in or removed from one list should get the matching
        // change in the other, or the round trip breaks for that value.
        switch (c) {
        case Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueTopLeft:
            return StringTable.xjd(-301111316);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueTop:
            return StringTable.xjd(-301201299);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueTopRight:
            return StringTable.xjd(-301200948);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueLeft:
            return StringTable.xjd(-301199708);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueFront:
            return StringTable.xjd(-301199828);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueRight:
            return StringTable.xjd(-301111708);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueBottomLeft:
            return StringTable.xjd(-301199808);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueBottom:
            return StringTable.xjd(-301199416);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyObliqueBottomRight:
            return StringTable.xjd(-301199588);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveTopLeft:
            return StringTable.xjd(-301111421);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveTop:
            return StringTable.xjd(-301201346);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveTopRight:
            return StringTable.xjd(-301199491);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveLeft:
            return StringTable.xjd(-301201112);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveFront:
            return StringTable.xjd(-301111392);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveRight:
            return StringTable.xjd(-301199523);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveBottomLeft:
            return StringTable.xjd(-301200180);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveBottom:
            return StringTable.xjd(-301199454);
        case Aspose.Cells.Drawing.PresetCameraType.LegacyPerspectiveBottomRight:
            return StringTable.xjd(-301111741);
        // This case and the default branch return the same key, -301199732. An out-of-range value
        // therefore formats exactly like OrthographicFront, and nothing in the output tells the
        // two apart.
        case Aspose.Cells.Drawing.PresetCameraType.OrthographicFront:
            return StringTable.xjd(-301199732);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricTopUp:
            return StringTable.xjd(-301199976);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricTopDown:
            return StringTable.xjd(-301201322);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricBottomUp:
            return StringTable.xjd(-301199628);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricBottomDown:
            return StringTable.xjd(-301199562);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricLeftUp:
            return StringTable.xjd(-301199882);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricLeftDown:
            return StringTable.xjd(-301199652);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricRightUp:
            return StringTable.xjd(-301200961);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricRightDown:
            return StringTable.xjd(-301199861);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis1Left:
            return StringTable.xjd(-301201132);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis1Right:
            return StringTable.xjd(-301200200);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis1Top:
            return StringTable.xjd(-301201381);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis2Left:
            return StringTable.xjd(-301201040);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis2Right:
            return StringTable.xjd(-301200229);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis2Top:
            return StringTable.xjd(-301201408);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis3Left:
            return StringTable.xjd(-301201060);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis3Right:
            return StringTable.xjd(-301200250);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis3Bottom:
            return StringTable.xjd(-301199476);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis4Left:
            return StringTable.xjd(-301199688);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis4Right:
            return StringTable.xjd(-301200159);
        case Aspose.Cells.Drawing.PresetCameraType.IsometricOffAxis4Bottom:
            return StringTable.xjd(-301199378);
        case Aspose.Cells.Drawing.PresetCameraType.ObliqueTopLeft:
            return StringTable.xjd(-301199997);
        case Aspose.Cells.Drawing.PresetCameraType.ObliqueTop:
            return StringTable.xjd(-301200076);
        case Aspose.Cells.Drawing.PresetCameraType.ObliqueTopRight:
            return StringTable.xjd(-301199912);
        case Aspose.Cells.Drawing.PresetCameraType.ObliqueLeft:
            return StringTable.xjd(-301200101);
        case Aspose.Cells.Drawing.PresetCameraType.ObliqueRight:
            return StringTable.xjd(-301200119);
        case Aspose.Cells.Drawing.PresetCameraType.ObliqueBottomLeft:
            return StringTable.xjd(-301199676);
        case Aspose.Cells.Drawing.PresetCameraType.ObliqueBottom:
            return StringTable.xjd(-301200002);
        case Aspose.Cells.Drawing.PresetCameraType.ObliqueBottomRight:
            return StringTable.xjd(-301199758);
        case Aspose.Cells.Drawing.PresetCameraType.PerspectiveFront:
            return StringTable.xjd(-301200992);
        case Aspose.Cells.Drawing.PresetCameraType.PerspectiveLeft:
            return StringTable.xjd(-301199934);
        case Aspose.Cells.Drawing.PresetCameraType.PerspectiveRight:
            return StringTable.xjd(-301201015);
        case Aspose.Cells.Drawing.PresetCameraType.PerspectiveAbove:
            return StringTable.xjd(-301200910);
        case Aspose.Cells.Drawing.PresetCameraType.PerspectiveBelow:
            return StringTable.xjd(-301200933);
        case Aspose.Cells.Drawing.PresetCameraType.PerspectiveAboveLeftFacing:
            return StringTable.xjd(-301200030);
        case Aspose.Cells.Drawing.PresetCameraType.PerspectiveAboveRightFacing:
            return StringTable.xjd(-301200350);
        case Aspose.Cells.Drawing.PresetCameraType.PerspectiveContrastingLeftFacing:
            return StringTable.xjd(-301200063);
        case Aspose.Cells.Drawing.PresetCameraType.PerspectiveContrastingRightFacing:
            return StringTable.xjd(-301202790);
        case Aspose.Cells.Drawing.PresetCameraType.PerspectiveHeroicLeftFacing:
            return StringTable.xjd(-301200384);
        case Aspose.Cells.Drawing.PresetCameraType.PerspectiveHeroicRightFacing:
            return StringTable.xjd(-301200282);
        case Aspose.Cells.Drawing.PresetCameraType.PerspectiveHeroicExtremeLeftFacing:
            return StringTable.xjd(-301202702);
        case Aspose.Cells.Drawing.PresetCameraType.PerspectiveHeroicExtremeRightFacing:
            return StringTable.xjd(-301202743);
        case Aspose.Cells.Drawing.PresetCameraType.PerspectiveRelaxed:
            return StringTable.xjd(-301199783);
        case Aspose.Cells.Drawing.PresetCameraType.PerspectiveRelaxedModerately:
            return StringTable.xjd(-301199941);
        // Reached for any enum value that has no case here, for example an integer cast to
        // PresetCameraType that names no listed member. It returns the OrthographicFront string
        // instead of throwing, so such a value parses back as OrthographicFront.
        default:
            return StringTable.xjd(-301199732);
        }
    }
    /// <summary>
    /// Uses the same first-match comparison chain as ParseCameraPreset, but for LightRigType, with
    /// its own 27 StringTable keys. None of these keys is also used by the camera chain. Null, and
    /// any string equal to none of the looked-up values, both give ThreePoint. For example, an
    /// input equal to xjd(-301202628) fails the 13 comparisons above that line and returns Balanced
    /// at the 14th.
    /// </summary>
    internal static Aspose.Cells.Drawing.LightRigType ParseLightRig(string c) {
        // Null returns ThreePoint before any xjd call. The == comparisons below would simply be
        // false for null rather than throw, so this check only saves the 27 lookups and makes the
        // default explicit.
        if (c == null) {
            return Aspose.Cells.Drawing.LightRigType.ThreePoint;
        }
        // As in the camera chain, matching is exact ordinal equality, and the first equal line
        // decides the result. Every line calls xjd again, so an input that matches nothing
        // performs all 27 lookups in order. The lines are independent, so changing one mapping
        // does not affect the others unless two keys produce the same string.
        if (c == StringTable.xjd(-301202905)) return Aspose.Cells.Drawing.LightRigType.LegacyFlat1;
        if (c == StringTable.xjd(-301202923)) return Aspose.Cells.Drawing.LightRigType.LegacyFlat2;
        if (c == StringTable.xjd(-301202821)) return Aspose.Cells.Drawing.LightRigType.LegacyFlat3;
        if (c == StringTable.xjd(-301202839)) return Aspose.Cells.Drawing.LightRigType.LegacyFlat4;
        if (c == StringTable.xjd(-301202867)) return Aspose.Cells.Drawing.LightRigType.LegacyNormal1;
        if (c == StringTable.xjd(-301202511)) return Aspose.Cells.Drawing.LightRigType.LegacyNormal2;
        if (c == StringTable.xjd(-301111429)) return Aspose.Cells.Drawing.LightRigType.LegacyNormal3;
        if (c == StringTable.xjd(-301202523)) return Aspose.Cells.Drawing.LightRigType.LegacyNormal4;
        if (c == StringTable.xjd(-301202551)) return Aspose.Cells.Drawing.LightRigType.LegacyHarsh1;
        if (c == StringTable.xjd(-301202434)) return Aspose.Cells.Drawing.LightRigType.LegacyHarsh2;
        if (c == StringTable.xjd(-301111530)) return Aspose.Cells.Drawing.LightRigType.LegacyHarsh3;
        if (c == StringTable.xjd(-301202461)) return Aspose.Cells.Drawing.LightRigType.LegacyHarsh4;
        // ThreePoint can be reached in three ways: by this key, by a null input, or by the final
        // fallback. Callers that need to know whether the text was recognized cannot learn that
        // from the returned value.
        if (c == StringTable.xjd(-301160448)) return Aspose.Cells.Drawing.LightRigType.ThreePoint;
        if (c == StringTable.xjd(-301202628)) return Aspose.Cells.Drawing.LightRigType.Balanced;
        if (c == StringTable.xjd(-301202658)) return Aspose.Cells.Drawing.LightRigType.Soft;
        if (c == StringTable.xjd(-301202677)) return Aspose.Cells.Drawing.LightRigType.Harsh;
        if (c == StringTable.xjd(-301202681)) return Aspose.Cells.Drawing.LightRigType.Flood;
        if (c == StringTable.xjd(-301202849)) return Aspose.Cells.Drawing.LightRigType.Contrasting;
        if (c == StringTable.xjd(-301202480)) return Aspose.Cells.Drawing.LightRigType.Morning;
        if (c == StringTable.xjd(-301202494)) return Aspose.Cells.Drawing.LightRigType.Sunrise;
        if (c == StringTable.xjd(-301202577)) return Aspose.Cells.Drawing.LightRigType.Sunset;
        if (c == StringTable.xjd(-301202598)) return Aspose.Cells.Drawing.LightRigType.Chilly;
        if (c == StringTable.xjd(-301202643)) return Aspose.Cells.Drawing.LightRigType.Freezing;
        // Flat is matched by its own key and is distinct from the four LegacyFlat members above.
        // Likewise Harsh and the LegacyHarsh members, and so on, each have a separate comparison,
        // so a legacy string and a plain one map to different enum members.
        if (c == StringTable.xjd(-301306943)) return Aspose.Cells.Drawing.LightRigType.Flat;
        if (c == StringTable.xjd(-301202573)) return Aspose.Cells.Drawing.LightRigType.TwoPoint;
        if (c == StringTable.xjd(-301147025)) return Aspose.Cells.Drawing.LightRigType.Glow;
        if (c == StringTable.xjd(-301202603)) return Aspose.Cells.Drawing.LightRigType.BrightRoom;
        // Unrecognized text is handled the same way as in ParseCameraPreset: a default member is
        // returned instead of raising an error. A misspelled or differently cased light rig name
        // therefore becomes ThreePoint without any signal, and a caller that must reject bad input
        // has to check the string itself.
        return Aspose.Cells.Drawing.LightRigType.ThreePoint;
    }
}
