/*
 * Translates attribute strings of Office Open XML drawing markup to drawing, chart and 3-D enums
 * and back, and parses percentage attributes. Each FromString method is a case-sensitive string
 * switch whose default absorbs unknown and null strings. Each StringFrom method returns a fixed
 * string for unlisted values, so none of these pairs throws. ParsePercentageTo100000ths is the one
 * member that parses free text and can throw. ImpShapeFormat calls several of the readers while
 * parsing fills, pictures, 3-D settings and effects.
 */
using System;
using System.Globalization;
using Aspose.Cells.Xml;
using Aspose.Cells.Drawing;


namespace Aspose.Cells.OpenXML
{
    using System;
    using Aspose.Cells.Xml;
    using Aspose.Cells.Drawing;

    /// <summary>
    /// Static conversions only. Reader and writer defaults do not always match, so a value without
    /// its own case may come back as a different value after a write and a read.
    /// </summary>
    class OpenXMLUtil
    {
        /// <summary>
        /// "x", "y" and "xy" give Horizontal, Vertical and Both. "none" and any other string give
        /// None.
        /// </summary>
        internal static MirrorType MirrorTypeFromString(string value0)
        {
            switch (value0)
            {
                case "x":
                    return MirrorType.Horizontal;
                case "y":
                    return MirrorType.Vertical;
                case "xy":
                    return MirrorType.Both;
                default:
                    return MirrorType.None;
            }
        }

        /// <summary>
        /// None and any unlisted value write "none".
        /// </summary>
        internal static string StringFromMirrorType(MirrorType mirrorType)
        {
            switch (mirrorType)
            {
                case MirrorType.Horizontal:
                    return "x";
                case MirrorType.Vertical:
                    return "y";
                case MirrorType.Both:
                    return "xy";
                default:
                    return "none";
            }
        }

        /// <summary>
        /// Nine names map to positions. Any other string, null included, gives Mixed.
        /// ImpShapeFormat uses this for tile, reflection and shadow alignment.
        /// </summary>
        internal static RectangleAlignmentType RectAlignmentTypeFromString(string value0)
        {
            switch (value0)
            {
                case "ctr":
                    return RectangleAlignmentType.Center;
                case "t":
                    return RectangleAlignmentType.Top;
                case "tl":
                    return RectangleAlignmentType.TopLeft;
                case "tr":
                    return RectangleAlignmentType.TopRight;
                case "bl":
                    return RectangleAlignmentType.BottomLeft;
                case "b":
                    return RectangleAlignmentType.Bottom;
                case "br":
                    return RectangleAlignmentType.BottomRight;
                case "l":
                    return RectangleAlignmentType.Left;
                case "r":
                    return RectangleAlignmentType.Right;
                default:
                    return RectangleAlignmentType.Mixed;
            }
        }

        /// <summary>
        /// Values without a case, Mixed and Bottom alike, write "b". So Mixed read back from that
        /// string becomes Bottom.
        /// </summary>
        internal static string StringFromRectAlignmentType(RectangleAlignmentType aType)
        {
            switch (aType)
            {
                case RectangleAlignmentType.BottomLeft:
                    return "bl";
                case RectangleAlignmentType.BottomRight:
                    return "br";
                case RectangleAlignmentType.Left:
                    return "l";
                case RectangleAlignmentType.Right:
                    return "r";
                case RectangleAlignmentType.Top:
                    return "t";
                case RectangleAlignmentType.TopLeft:
                    return "tl";
                case RectangleAlignmentType.TopRight:
                    return "tr";
                case RectangleAlignmentType.Center:
                    return "ctr";
                default:
                    return "b";
            }
        }

        internal static PresetCameraType PresetCameraTypeFromString(string psctString)
        {
            switch (psctString)
            {
                case "isometricBottomDown":
                    return PresetCameraType.IsometricBottomDown;
                case "isometricBottomUp":
                    return PresetCameraType.IsometricBottomUp;
                case "isometricLeftDown":
                    return PresetCameraType.IsometricLeftDown;
                case "isometricLeftUp":
                    return PresetCameraType.IsometricLeftUp;
                case "isometricOffAxis1Left":
                    return PresetCameraType.IsometricOffAxis1Left;
                case "isometricOffAxis1Right":
                    return PresetCameraType.IsometricOffAxis1Right;
                case "isometricOffAxis1Top":
                    return PresetCameraType.IsometricOffAxis1Top;
                case "isometricOffAxis2Left":
                    return PresetCameraType.IsometricOffAxis2Left;
                case "isometricOffAxis2Right":
                    return PresetCameraType.IsometricOffAxis2Right;
                case "isometricOffAxis2Top":
                    return PresetCameraType.IsometricOffAxis2Top;
                case "isometricOffAxis3Bottom":
                    return PresetCameraType.IsometricOffAxis3Bottom;
                case "isometricOffAxis3Left":
                    return PresetCameraType.IsometricOffAxis3Left;
                case "isometricOffAxis3Right":
                    return PresetCameraType.IsometricOffAxis3Right;
                case "isometricOffAxis4Bottom":
                    return PresetCameraType.IsometricOffAxis4Bottom;
                case "isometricOffAxis4Right":
                    return PresetCameraType.IsometricOffAxis4Right;
                case "isometricOffAxis4Top":
                    return PresetCameraType.IsometricOffAxis4Top;
                case "isometricRightDown":
                    return PresetCameraType.IsometricRightDown;
                case "isometricRightUp":
                    return PresetCameraType.IsometricRightUp;
                case "isometricTopDown":
                    return PresetCameraType.IsometricTopDown;
                case "isometricTopUp":
                    return PresetCameraType.IsometricTopUp;
                case "legacyObliqueBottom":
                    return PresetCameraType.LegacyObliqueBottom;
                case "legacyObliqueBottomLeft":
                    return PresetCameraType.LegacyObliqueBottomLeft;
                case "legacyObliqueBottomRight":
                    return PresetCameraType.LegacyObliqueBottomRight;
                case "legacyObliqueFront":
                    return PresetCameraType.LegacyObliqueFront;
                case "legacyObliqueLeft":
                    return PresetCameraType.LegacyObliqueLeft;
                case "legacyObliqueRight":
                    return PresetCameraType.LegacyObliqueRight;
                case "legacyObliqueTop":
                    return PresetCameraType.LegacyObliqueTop;
                case "legacyObliqueTopLeft":
                    return PresetCameraType.LegacyObliqueTopLeft;
                case "legacyObliqueTopRight":
                    return PresetCameraType.LegacyObliqueTopRight;
                case "legacyPerspectiveBottom":
                    return PresetCameraType.LegacyPerspectiveBottom;
                case "legacyPerspectiveBottomLeft":
                    return PresetCameraType.LegacyPerspectiveBottomLeft;
                case "legacyPerspectiveBottomRight":
                    return PresetCameraType.LegacyPerspectiveBottomRight;
                case "legacyPerspectiveFront":
                    return PresetCameraType.LegacyPerspectiveFront;
                case "legacyPerspectiveLeft":
                    return PresetCameraType.LegacyPerspectiveLeft;
                case "legacyPerspectiveRight":
                    return PresetCameraType.LegacyPerspectiveRight;
                case "legacyPerspectiveTop":
                    return PresetCameraType.LegacyPerspectiveTop;
                case "legacyPerspectiveTopLeft":
                    return PresetCameraType.LegacyPerspectiveTopLeft;
                case "legacyPerspectiveTopRight":
                    return PresetCameraType.LegacyPerspectiveTopRight;
                default:
                    return PresetCameraType.OrthographicFront;
            }
        }

        /// <summary>
        /// OrthographicFront has no case of its own and is written through the default as
        /// "orthographicFront", as is any other unlisted value.
        /// </summary>
        internal static string StringFromPresetCameraType(PresetCameraType presetCameraType)
        {
            switch (presetCameraType)
            {
                case PresetCameraType.IsometricBottomDown:
                    return "isometricBottomDown";
                case PresetCameraType.IsometricBottomUp:
                    return "isometricBottomUp";
                case PresetCameraType.IsometricLeftDown:
                    return "isometricLeftDown";
                case PresetCameraType.IsometricLeftUp:
                    return "isometricLeftUp";
                case PresetCameraType.IsometricOffAxis1Left:
                    return "isometricOffAxis1Left";
                case PresetCameraType.IsometricOffAxis1Right:
                    return "isometricOffAxis1Right";
                case PresetCameraType.IsometricOffAxis1Top:
                    return "isometricOffAxis1Top";
                case PresetCameraType.IsometricOffAxis2Left:
                    return "isometricOffAxis2Left";
                case PresetCameraType.IsometricOffAxis2Right:
                    return "isometricOffAxis2Right";
                case PresetCameraType.IsometricOffAxis2Top:
                    return "isometricOffAxis2Top";
                case PresetCameraType.IsometricOffAxis3Bottom:
                    return "isometricOffAxis3Bottom";
                case PresetCameraType.IsometricOffAxis3Left:
                    return "isometricOffAxis3Left";
                case PresetCameraType.IsometricOffAxis3Right:
                    return "isometricOffAxis3Right";
                case PresetCameraType.IsometricOffAxis4Bottom:
                    return "isometricOffAxis4Bottom";
                case PresetCameraType.IsometricOffAxis4Right:
                    return "isometricOffAxis4Right";
                case PresetCameraType.IsometricOffAxis4Top:
                    return "isometricOffAxis4Top";
                case PresetCameraType.IsometricRightDown:
                    return "isometricRightDown";
                case PresetCameraType.IsometricRightUp:
                    return "isometricRightUp";
                case PresetCameraType.IsometricTopDown:
                    return "isometricTopDown";
                case PresetCameraType.IsometricTopUp:
                    return "isometricTopUp";
                case PresetCameraType.LegacyObliqueBottom:
                    return "legacyObliqueBottom";
                case PresetCameraType.LegacyObliqueBottomLeft:
                    return "legacyObliqueBottomLeft";
                case PresetCameraType.LegacyObliqueBottomRight:
                    return "legacyObliqueBottomRight";
                case PresetCameraType.LegacyObliqueFront:
                    return "legacyObliqueFront";
                case PresetCameraType.LegacyObliqueLeft:
                    return "legacyObliqueLeft";
                case PresetCameraType.LegacyObliqueRight:
                    return "legacyObliqueRight";
                case PresetCameraType.LegacyObliqueTop:
                    return "legacyObliqueTop";
                case PresetCameraType.LegacyObliqueTopLeft:
                    return "legacyObliqueTopLeft";
                case PresetCameraType.LegacyObliqueTopRight:
                    return "legacyObliqueTopRight";
                case PresetCameraType.LegacyPerspectiveBottom:
                    return "legacyPerspectiveBottom";
                case PresetCameraType.LegacyPerspectiveBottomLeft:
                    return "legacyPerspectiveBottomLeft";
                case PresetCameraType.LegacyPerspectiveBottomRight:
                    return "legacyPerspectiveBottomRight";
                case PresetCameraType.LegacyPerspectiveFront:
                    return "legacyPerspectiveFront";
                case PresetCameraType.LegacyPerspectiveLeft:
                    return "legacyPerspectiveLeft";
                case PresetCameraType.LegacyPerspectiveRight:
                    return "legacyPerspectiveRight";
                case PresetCameraType.LegacyPerspectiveTop:
                    return "legacyPerspectiveTop";
                case PresetCameraType.LegacyPerspectiveTopLeft:
                    return "legacyPerspectiveTopLeft";
                case PresetCameraType.LegacyPerspectiveTopRight:
                    return "legacyPerspectiveTopRight";
                default:
                    return "orthographicFront";
            }
        }

        /// <summary>
        /// Unknown names and null give ThreePoints, the same value as "threePt".
        /// </summary>
        internal static LightRigType LightRigTypeFromString(string rigString)
        {
            switch (rigString)
            {
                case "balanced":
                    return LightRigType.Balanced;
                case "brightRoom":
                    return LightRigType.BrightRoom;
                case "chilly":
                    return LightRigType.Chilly;
                case "contrasting":
                    return LightRigType.Contrasting;
                case "flat":
                    return LightRigType.Flat;
                case "flood":
                    return LightRigType.Flood;
                case "freezing":
                    return LightRigType.Freezing;
                case "glow":
                    return LightRigType.Glow;
                case "harsh":
                    return LightRigType.Harsh;
                case "legacyFlat1":
                    return LightRigType.LegacyFlat1;
                case "legacyFlat2":
                    return LightRigType.LegacyFlat2;
                case "legacyFlat3":
                    return LightRigType.LegacyFlat3;
                case "legacyFlat4":
                    return LightRigType.LegacyFlat4;
                case "legacyHarsh1":
                    return LightRigType.LegacyHarsh1;
                case "legacyHarsh2":
                    return LightRigType.LegacyHarsh2;
                case "legacyHarsh3":
                    return LightRigType.LegacyHarsh3;
                case "legacyHarsh4":
                    return LightRigType.LegacyHarsh4;
                case "legacyNormal1":
                    return LightRigType.LegacyNormal1;
                case "legacyNormal2":
                    return LightRigType.LegacyNormal2;
                case "legacyNormal3":
                    return LightRigType.LegacyNormal3;
                case "legacyNormal4":
                    return LightRigType.LegacyNormal4;
                case "morning":
                    return LightRigType.Morning;
                case "soft":
                    return LightRigType.Soft;
                case "sunrise":
                    return LightRigType.Sunrise;
                case "sunset":
                    return LightRigType.Sunset;
                case "threePt":
                    // Short names pair with longer enum names here: "threePt", "twoPt" and
                    // "twoPtNoShdw" give ThreePoints, TwoPoints and TwoPointsWithoutShadow.
                    return LightRigType.ThreePoints;
                case "twoPt":
                    return LightRigType.TwoPoints;
                case "twoPtNoShdw":
                    return LightRigType.TwoPointsWithoutShadow;
                case "warm":
                    return LightRigType.Warm;
                default:
                    return LightRigType.ThreePoints;
            }
        }

        /// <summary>
        /// Values without a case write "balanced", whereas the reader's fallback for unknown names
        /// is ThreePoints.
        /// </summary>
        internal static string StringFromLightRigType(LightRigType type)
        {
            switch (type)
            {
                case LightRigType.Balanced:
                    return "balanced";
                case LightRigType.BrightRoom:
                    return "brightRoom";
                case LightRigType.Chilly:
                    return "chilly";
                case LightRigType.Contrasting:
                    return "contrasting";
                case LightRigType.Flat:
                    return "flat";
                case LightRigType.Flood:
                    return "flood";
                case LightRigType.Freezing:
                    return "freezing";
                case LightRigType.Glow:
                    return "glow";
                case LightRigType.Harsh:
                    return "harsh";
                case LightRigType.LegacyFlat1:
                    return "legacyFlat1";
                case LightRigType.LegacyFlat2:
                    return "legacyFlat2";
                case LightRigType.LegacyFlat3:
                    return "legacyFlat3";
                case LightRigType.LegacyFlat4:
                    return "legacyFlat4";
                case LightRigType.LegacyHarsh1:
                    return "legacyHarsh1";
                case LightRigType.LegacyHarsh2:
                    return "legacyHarsh2";
                case LightRigType.LegacyHarsh3:
                    return "legacyHarsh3";
                case LightRigType.LegacyHarsh4:
                    return "legacyHarsh4";
                case LightRigType.LegacyNormal1:
                    return "legacyNormal1";
                case LightRigType.LegacyNormal2:
                    return "legacyNormal2";
                case LightRigType.LegacyNormal3:
                    return "legacyNormal3";
                case LightRigType.LegacyNormal4:
                    return "legacyNormal4";
                case LightRigType.Morning:
                    return "morning";
                case LightRigType.Soft:
                    return "soft";
                case LightRigType.Sunrise:
                    return "sunrise";
                case LightRigType.Sunset:
                    return "sunset";
                case LightRigType.ThreePoints:
                    return "threePt";
                case LightRigType.TwoPoints:
                    return "twoPt";
                case LightRigType.TwoPointsWithoutShadow:
                    return "twoPtNoShdw";
                case LightRigType.Warm:
                    return "warm";
                default:
                    return "balanced";
            }
        }

        /// <summary>
        /// Eight names map to directions. Anything else gives Top, the same as "t".
        /// </summary>
        internal static LightRigDirectionType LightRigDirectionTypeFromString(string direction)
        {
            switch (direction)
            {
                case "b":
                    return LightRigDirectionType.Bottom;
                case "bl":
                    return LightRigDirectionType.BottomLeft;
                case "br":
                    return LightRigDirectionType.BottomRight;
                case "l":
                    return LightRigDirectionType.Left;
                case "r":
                    return LightRigDirectionType.Right;
                case "t":
                    return LightRigDirectionType.Top;
                case "tl":
                    return LightRigDirectionType.TopLeft;
                case "tr":
                    return LightRigDirectionType.TopRight;
                default:
                    return LightRigDirectionType.Top;
            }
        }

        /// <summary>
        /// Top has its own case and is also the default, so every unlisted value writes "t".
        /// </summary>
        internal static string StringFromLightRigDirectionType(LightRigDirectionType direction)
        {
            switch (direction)
            {
                case LightRigDirectionType.Top:
                    return "t";
                case LightRigDirectionType.Bottom:
                    return "b";
                case LightRigDirectionType.BottomLeft:
                    return "bl";
                case LightRigDirectionType.BottomRight:
                    return "br";
                case LightRigDirectionType.Left:
                    return "l";
                case LightRigDirectionType.Right:
                    return "r";
                case LightRigDirectionType.TopLeft:
                    return "tl";
                case LightRigDirectionType.TopRight:
                    return "tr";
                default:
                    return "t";
            }
        }

        /// <summary>
        /// Case-sensitive as elsewhere: "softmetal" is matched with a lower-case m, so "softMetal"
        /// gives the default WarmMatte. Unknown names and null also give WarmMatte.
        /// </summary>
        internal static PresetMaterialType PresetMaterialTypeFromString(string psmmString)
        {
            switch (psmmString)
            {
                case "clear":
                    return PresetMaterialType.Clear;
                case "dkEdge":
                    return PresetMaterialType.DarkEdge;
                case "flat":
                    return PresetMaterialType.Flat;
                case "matte":
                    return PresetMaterialType.Matte;
                case "metal":
                    return PresetMaterialType.Metal;
                case "plastic":
                    return PresetMaterialType.Plastic;
                case "powder":
                    return PresetMaterialType.Powder;
                case "translucentPowder":
                    return PresetMaterialType.TranslucentPowder;
                case "softEdge":
                    return PresetMaterialType.SoftEdge;
                case "softmetal":
                    return PresetMaterialType.Softmetal;
                case "warmMatte":
                    return PresetMaterialType.WarmMatte;
                case "legacyWireframe":
                    return PresetMaterialType.LegacyWireframe;
                case "legacyPlastic":
                    return PresetMaterialType.LegacyPlastic;
                case "legacyMatte":
                    return PresetMaterialType.LegacyMatte;
                case "legacyMetal":
                    return PresetMaterialType.LegacyMetal;
                default:
                    return PresetMaterialType.WarmMatte;
            }
        }

        /// <summary>
        /// WarmMatte has no case and reaches "warmMatte" through the default, as does any other
        /// unlisted value.
        /// </summary>
        internal static string StringFromPresetMaterialType(PresetMaterialType presetMaterialType)
        {
            switch (presetMaterialType)
            {
                case PresetMaterialType.Clear:
                    return "clear";
                case PresetMaterialType.DarkEdge:
                    return "dkEdge";
                case PresetMaterialType.Flat:
                    return "flat";
                case PresetMaterialType.Matte:
                    return "matte";
                case PresetMaterialType.Metal:
                    return "metal";
                case PresetMaterialType.Plastic:
                    return "plastic";
                case PresetMaterialType.Powder:
                    return "powder";
                case PresetMaterialType.TranslucentPowder:
                    return "translucentPowder";
                case PresetMaterialType.SoftEdge:
                    return "softEdge";
                case PresetMaterialType.Softmetal:
                    return "softmetal";
                case PresetMaterialType.LegacyWireframe:
                    return "legacyWireframe";
                case PresetMaterialType.LegacyPlastic:
                    return "legacyPlastic";
                case PresetMaterialType.LegacyMatte:
                    return "legacyMatte";
                case PresetMaterialType.LegacyMetal:
                    return "legacyMetal";
                default:
                    return "warmMatte";
            }
        }

        /// <summary>
        /// Unknown names give Circle, which is also what ImpShapeFormat's ReadBevel readers use
        /// when prst is missing.
        /// </summary>
        internal static BevelType BevelPresetTypeFromString(string beString)
        {
            switch (beString)
            {
                case "angle":
                    return BevelType.Angle;
                case "artDeco":
                    return BevelType.ArtDeco;
                case "circle":
                    return BevelType.Circle;
                case "convex":
                    return BevelType.Convex;
                case "coolSlant":
                    return BevelType.CoolSlant;
                case "cross":
                    return BevelType.Cross;
                case "divot":
                    return BevelType.Divot;
                case "hardEdge":
                    return BevelType.HardEdge;
                case "relaxedInset":
                    return BevelType.RelaxedInset;
                case "riblet":
                    return BevelType.Riblet;
                case "slope":
                    return BevelType.Slope;
                case "softRound":
                    return BevelType.SoftRound;
                default:
                    return BevelType.Circle;
            }
        }

        /// <summary>
        /// Circle has its own case and is also the default string, so unlisted values write
        /// "circle".
        /// </summary>
        internal static string StringFromBevelType(BevelType beType)
        {
            switch (beType)
            {
                case BevelType.Angle:
                    return "angle";
                case BevelType.ArtDeco:
                    return "artDeco";
                case BevelType.Circle:
                    return "circle";
                case BevelType.Convex:
                    return "convex";
                case BevelType.CoolSlant:
                    return "coolSlant";
                case BevelType.Cross:
                    return "cross";
                case BevelType.Divot:
                    return "divot";
                case BevelType.HardEdge:
                    return "hardEdge";
                case BevelType.RelaxedInset:
                    return "relaxedInset";
                case BevelType.Riblet:
                    return "riblet";
                case BevelType.Slope:
                    return "slope";
                case BevelType.SoftRound:
                    return "softRound";
                default:
                    return "circle";
            }
        }

        /// <summary>
        /// "shape" and every unknown name give Shape. Only "circle" and "rect" give other values.
        /// </summary>
        internal static PathShadeType PathShadeTypeFromString(string psttString)
        {
            switch (psttString)
            {
                case "circle":
                    return PathShadeType.Circle;
                case "rect":
                    return PathShadeType.Rectangle;
                case "shape":
                    return PathShadeType.Shape;
                default:
                    return PathShadeType.Shape;
            }
        }

        /// <summary>
        /// Maps text orientation names. "vert270" gives Rotate270, "eaVert" gives
        /// EastAsianVertical, and any other string gives Mixed.
        /// </summary>
        internal static ChartTextValueConstants TextOrientTypeFromString(string psttString)
        {
            switch (psttString)
            {
                case "horz":
                    return ChartTextValueConstants.Horizontal;
                case "vert":
                    return ChartTextValueConstants.Vertical;
                case "vert270":
                    return ChartTextValueConstants.Rotate270;
                case "wordArtVert":
                    return ChartTextValueConstants.WordArtVertical;
                case "eaVert":
                    return ChartTextValueConstants.EastAsianVertical;
                case "mongolianVert":
                    return ChartTextValueConstants.MongolianVertical;
                case "wordArtVertRtl":
                    return ChartTextValueConstants.WordArtRightToLeftVertical;
                default:
                    return ChartTextValueConstants.Mixed;
            }
        }

        /// <summary>
        /// Circle, and any value without a case, writes "circle". The reader's fallback for unknown
        /// names is Shape.
        /// </summary>
        internal static string StringFromPathShadeType(PathShadeType pathShadeType)
        {
            switch (pathShadeType)
            {
                case PathShadeType.Rectangle:
                    return "rect";
                case PathShadeType.Shape:
                    return "shape";
                default:
                    return "circle";
            }
        }

        /// <summary>
        /// The lightweight diagonal names map crosswise, "ltUpDiag" to Down and "ltDnDiag" to Up,
        /// while the dark and wide diagonals keep their direction. Any name without a case,
        /// "solidDmnd" included, gives SolidDiamond.
        /// </summary>
        internal static ChartFillPattern ChartFillPatternFromString(string cfpString)
        {
            switch (cfpString)
            {
                case "ltUpDiag":
                    // Example: pattFill prst="ltUpDiag" sets PatternFill.Pattern to Down, and
                    // StringFromChartFillPattern writes Down back as "ltUpDiag".
                    return ChartFillPattern.Down;
                case "ltVert":
                    return ChartFillPattern.Vertical;
                case "ltDnDiag":
                    return ChartFillPattern.Up;
                case "smGrid":
                    return ChartFillPattern.Grid;
                case "dkUpDiag":
                    return ChartFillPattern.DarkUp;
                case "wave":
                    return ChartFillPattern.SmallWave;
                case "narHorz":
                    return ChartFillPattern.NarrowHorizontal;
                case "dkVert":
                    return ChartFillPattern.DarkVertical;
                case "narVert":
                    return ChartFillPattern.NarrowVertical;
                case "dkDnDiag":
                    return ChartFillPattern.DarkDown;
                case "narDnDiag":
                    return ChartFillPattern.NarrowDown;
                case "zigZag":
                    return ChartFillPattern.LargeZigzag;
                case "dkHorz":
                    return ChartFillPattern.DarkHorizontal;
                case "dashHorz":
                    return ChartFillPattern.DashedHorizontal;
                case "wdUpDiag":
                    return ChartFillPattern.WideUp;
                case "weave":
                    return ChartFillPattern.LargeWeave;
                case "cross":
                    return ChartFillPattern.Cross;
                case "openDmnd":
                    return ChartFillPattern.Diamonds;
                case "dkGrid":
                    return ChartFillPattern.DarkGrid;
                case "shingle":
                    return ChartFillPattern.IsolatedShingle;
                case "pct5":
                    return ChartFillPattern.Fivepercent;
                case "wideDnDiag":
                    return ChartFillPattern.WideDown;
                case "pct10":
                    return ChartFillPattern.Tenpercent;
                case "diagBrick":
                    return ChartFillPattern.DiagonalBrick;
                case "pct25":
                    return ChartFillPattern.Twentyfivepercent;
                case "diagCross":
                    return ChartFillPattern.DiagonalCross;
                case "pct30":
                    return ChartFillPattern.Thirtypercent;
                case "plaid":
                    return ChartFillPattern.SmallGrid;
                case "pct40":
                    return ChartFillPattern.Fortypercent;
                case "horzBrick":
                    return ChartFillPattern.HorizontalBrick;
                case "pct20":
                    return ChartFillPattern.Twentypercent;
                case "trellis":
                    return ChartFillPattern.Trellis;
                case "pct75":
                    return ChartFillPattern.Seventyfivepercent;
                case "largeCheck":
                    return ChartFillPattern.LargeCheckerBoard;
                default:
                    return ChartFillPattern.SolidDiamond;
            }
        }

        /// <summary>
        /// Reverse of ChartFillPatternFromString. Unlisted values write "solidDmnd", which the
        /// reader maps back through its default to SolidDiamond.
        /// </summary>
        internal static string StringFromChartFillPattern(ChartFillPattern pattern)
        {
            switch (pattern)
            {
                case ChartFillPattern.Down:
                    return "ltUpDiag";
                case ChartFillPattern.Fivepercent:
                    return "pct5";
                case ChartFillPattern.Vertical:
                    return "ltVert";
                case ChartFillPattern.Up:
                    return "ltDnDiag";
                case ChartFillPattern.Grid:
                    return "smGrid";
                case ChartFillPattern.DarkUp:
                    return "dkUpDiag";
                case ChartFillPattern.SmallWave:
                    return "wave";
                case ChartFillPattern.NarrowHorizontal:
                    return "narHorz";
                case ChartFillPattern.DarkVertical:
                    return "dkVert";
                case ChartFillPattern.NarrowVertical:
                    return "narVert";
                case ChartFillPattern.DarkDown:
                    return "dkDnDiag";
                case ChartFillPattern.NarrowDown:
                    return "narDnDiag";
                case ChartFillPattern.LargeZigzag:
                    return "zigZag";
                case ChartFillPattern.DarkHorizontal:
                    return "dkHorz";
                case ChartFillPattern.DashedHorizontal:
                    return "dashHorz";
                case ChartFillPattern.WideUp:
                    return "wdUpDiag";
                case ChartFillPattern.LargeWeave:
                    return "weave";
                case ChartFillPattern.Cross:
                    return "cross";
                case ChartFillPattern.Diamonds:
                    return "openDmnd";
                // DarkDownward shares "dkDnDiag" with DarkDown, and reading that string gives
                // DarkDown.
                case ChartFillPattern.DarkDownward:
                    return "dkDnDiag";
                case ChartFillPattern.DarkGrid:
                    return "dkGrid";
                case ChartFillPattern.IsolatedShingle:
                    return "shingle";
                case ChartFillPattern.Tenpercent:
                    return "pct10";
                case ChartFillPattern.WideDown:
                    return "wideDnDiag";
                case ChartFillPattern.Twentyfivepercent:
                    return "pct25";
                case ChartFillPattern.DiagonalBrick:
                    return "diagBrick";
                case ChartFillPattern.Thirtypercent:
                    return "pct30";
                case ChartFillPattern.DiagonalCross:
                    return "diagCross";
                case ChartFillPattern.Twentypercent:
                    return "pct20";
                case ChartFillPattern.SmallGrid:
                    return "plaid";
                case ChartFillPattern.Seventyfivepercent:
                    return "pct75";
                case ChartFillPattern.Fortypercent:
                    return "pct40";
                case ChartFillPattern.HorizontalBrick:
                    return "horzBrick";
                case ChartFillPattern.Trellis:
                    return "trellis";
                case ChartFillPattern.LargeCheckerBoard:
                    return "largeCheck";
                default:
                    return "solidDmnd";
            }
        }

        /// <summary>
        /// Parses a number written plain or with a trailing percent sign and rounds it to a whole
        /// value in 100000ths. A number with the sign is a percentage and is scaled by 1000, and
        /// callers divide as they need. Examples: "50000" gives 50000, "12.5%" gives 12500, and
        /// "13.5" gives 14, because Math.Round sends halves to the even neighbour. A null argument
        /// throws at IndexOf.
        /// </summary>
        internal static double ParsePercentageTo100000ths(string value0)
        {
            double scale = 1;
            // The suffix test needs the first '%' to be the last character. For "5%%" the test
            // fails and double.Parse then throws. An empty string passes, since IndexOf and Length
            // - 1 are both -1, and Substring then throws.
            if (value0.IndexOf('%') == value0.Length - 1) {
                value0 = value0.Substring(0, value0.Length - 1);
                scale = 1000;
            }
            // NumberStyles.Any with the invariant culture accepts '.' as the decimal point, ',' as
            // a group separator, exponents and signs, whatever the thread's culture. For example,
            // "1,000" gives 1000 and "-5%" gives -5000.
            return Math.Round(double.Parse(value0, NumberStyles.Any, CultureInfo.InvariantCulture) * scale);
        }
    }
}
