/*
 * Converts between the short attribute strings of line markup and the line enums, with one reader
 * and one writer per enum. The readers are plain string switches, so unknown or null strings fall
 * to a default: Solid, Center, Flat, Single, Short, None or Narrow. The writers give unlisted
 * values the default's string. Dash style alone also takes the line's cap type, which decides
 * between the round and square dot forms.
 */
using System;
using Aspose.Cells.Xml;
using Aspose.Cells.Drawing;


namespace Aspose.Cells.OpenXML
{
    using System;
    using Aspose.Cells.Drawing;
    
    using Aspose.Cells.Xml;

    /// <summary>
    /// Static conversion pairs only. ImpShapeFormat.ReadLn and ReadLineEnd call the readers while
    /// parsing an outline.
    /// </summary>
    class OpenXMLEnumUtil
    {
        /// <summary>
        /// The cap type matters only for sysDot. The other names map the same whatever the cap, and
        /// unknown names give Solid.
        /// </summary>
        internal static MsoLineDashStyle MsoLineDashStyleFromString(string value0, LineCapType capType)
        {
            switch (value0)
            {
                case "solid":
                    return MsoLineDashStyle.Solid;
                case "dash":
                    return MsoLineDashStyle.Dash;
                case "lgDash":
                    return MsoLineDashStyle.LongDash;
                case "dashDot":
                    return MsoLineDashStyle.DashDot;
                case "lgDashDot":
                    return MsoLineDashStyle.LongDashDot;
                case "lgDashDotDot":
                    return MsoLineDashStyle.LongDashDotDot;
                case "dot":
                    return MsoLineDashStyle.RoundDot;
                case "sysDot":
                    // With a Square cap, sysDot gives SquareDot; with any other cap it gives
                    // RoundDot, the same result as "dot".
                    return capType != LineCapType.Square ? MsoLineDashStyle.RoundDot : MsoLineDashStyle.SquareDot;
                case "sysDash":
                    return MsoLineDashStyle.SquareDash;
                case "sysDashDot":
                    return MsoLineDashStyle.SquareDashDot;
                case "sysDashDotDot":
                    return MsoLineDashStyle.SquareDashDotDot;
                default:
                    return MsoLineDashStyle.Solid;
            }
        }

        /// <summary>
        /// Writes the dash name. Values without a case, MsoLineDashStyle.Custom among them, give
        /// "solid".
        /// </summary>
        internal static string StringFromMsoLineDashStyle(MsoLineDashStyle dashStyle, LineCapType capType)
        {
            switch (dashStyle)
            {
                case MsoLineDashStyle.Solid:
                    return "solid";
                case MsoLineDashStyle.Dash:
                    return "dash";
                case MsoLineDashStyle.LongDash:
                    return "lgDash";
                case MsoLineDashStyle.DashDot:
                    return "dashDot";
                case MsoLineDashStyle.LongDashDot:
                    return "lgDashDot";
                case MsoLineDashStyle.LongDashDotDot:
                    return "lgDashDotDot";
                case MsoLineDashStyle.RoundDot:
                    // "dot" is written when capType is Round or has the underlying value 0, and
                    // "sysDot" otherwise. For example, RoundDot with a Round cap writes "dot".
                    return capType != 0 && capType != LineCapType.Round ? "sysDot" : "dot";
                case MsoLineDashStyle.SquareDot:
                    return "sysDot";
                case MsoLineDashStyle.SquareDash:
                    return "sysDash";
                case MsoLineDashStyle.SquareDashDot:
                    return "sysDashDot";
                case MsoLineDashStyle.SquareDashDotDot:
                    return "sysDashDotDot";
                default:
                    return "solid";
            }
        }

        /// <summary>
        /// Only "in" gives Inset. "ctr", null and any other string give Center.
        /// </summary>
        internal static PenAlignment PenAlignmentFromString(string value0)
        {
            switch (value0)
            {
                case "ctr":
                default:
                    return PenAlignment.Center;
                case "in":
                    return PenAlignment.Inset;
            }
        }

        /// <summary>
        /// Every value other than Inset writes "ctr".
        /// </summary>
        internal static string StringFromPenAlignment(PenAlignment penAlignmentValue)
        {
            if (penAlignmentValue != PenAlignment.Inset) {
                return "ctr";
            }
            return "in";
        }

        /// <summary>
        /// "sq" and "rnd" give Square and Round. "flat", null and anything else give Flat.
        /// </summary>
        internal static LineCapType LineCapTypeFromString(string value0)
        {
            switch (value0)
            {
                case "sq":
                    return LineCapType.Square;
                case "rnd":
                    return LineCapType.Round;
                case "flat":
                default:
                    return LineCapType.Flat;
            }
        }

        internal static string StringFromLineCapType(LineCapType endCap)
        {
            switch (endCap)
            {
                case LineCapType.Round:
                    return "rnd";
                case LineCapType.Square:
                    return "sq";
                default:
                    return "flat";
            }
        }

        /// <summary>
        /// "dbl" pairs with ThickBetweenThin. Unknown strings give Single, like "sng".
        /// </summary>
        internal static MsoLineStyle MsoLineStyleFromString(string value0)
        {
            switch (value0)
            {
                case "sng":
                default:
                    return MsoLineStyle.Single;
                case "dbl":
                    return MsoLineStyle.ThickBetweenThin;
                case "thickThin":
                    return MsoLineStyle.ThickThin;
                case "thinThick":
                    return MsoLineStyle.ThinThick;
                case "tri":
                    return MsoLineStyle.Triple;
            }
        }

        internal static string StringFromMsoLineStyle(MsoLineStyle outlineStyle)
        {
            switch (outlineStyle)
            {
                case MsoLineStyle.ThickBetweenThin:
                    return "dbl";
                case MsoLineStyle.ThickThin:
                    return "thickThin";
                case MsoLineStyle.ThinThick:
                    return "thinThick";
                case MsoLineStyle.Triple:
                    return "tri";
                default:
                    return "sng";
            }
        }
        
        /// <summary>
        /// "sm" has no case of its own but reaches Short through the default, as does any other
        /// string.
        /// </summary>
        internal static MsoArrowheadLength MsoArrowheadLengthFromString(string value0)
        {
            switch (value0)
            {
                case "lg":
                    return MsoArrowheadLength.Long;
                case "md":
                    return MsoArrowheadLength.Medium;
                default:
                    return MsoArrowheadLength.Short;
            }
        }

        internal static string StringFromMsoArrowheadLength(MsoArrowheadLength msoArrowheadLength)
        {
            switch (msoArrowheadLength)
            {
                case MsoArrowheadLength.Long:
                    return "lg";
                case MsoArrowheadLength.Medium:
                    return "md";
                default:
                    return "sm";
            }
        }

        /// <summary>
        /// "arrow" pairs with Open. "none" and unknown strings give None.
        /// </summary>
        internal static MsoArrowheadStyle MsoArrowheadStyleFromString(string value0)
        {
            switch (value0)
            {
                case "triangle":
                    return MsoArrowheadStyle.Triangle;
                case "stealth":
                    return MsoArrowheadStyle.Stealth;
                case "diamond":
                    return MsoArrowheadStyle.Diamond;
                case "oval":
                    return MsoArrowheadStyle.Oval;
                case "arrow":
                    return MsoArrowheadStyle.Open;
                default:
                    return MsoArrowheadStyle.None;
            }
        }

        internal static string StringFromMsoArrowheadStyle(MsoArrowheadStyle arrowStyle)
        {
            switch (arrowStyle)
            {
                case MsoArrowheadStyle.Triangle:
                    return "triangle";
                case MsoArrowheadStyle.Stealth:
                    return "stealth";
                case MsoArrowheadStyle.Diamond:
                    return "diamond";
                case MsoArrowheadStyle.Oval:
                    return "oval";
                case MsoArrowheadStyle.Open:
                    return "arrow";
                default:
                    return "none";
            }
        }

        /// <summary>
        /// "lg" pairs with Wide and "md" with Medium. "sm" and unknown strings give Narrow.
        /// </summary>
        internal static MsoArrowheadWidth MsoArrowheadWidthFromString(string value0)
        {
            switch (value0)
            {
                case "lg":
                    return MsoArrowheadWidth.Wide;
                case "md":
                    return MsoArrowheadWidth.Medium;
                default:
                    return MsoArrowheadWidth.Narrow;
            }
        }

        internal static string StringFromMsoArrowheadWidth(MsoArrowheadWidth arrowWidth)
        {
            switch (arrowWidth)
            {
                case MsoArrowheadWidth.Wide:
                    return "lg";
                case MsoArrowheadWidth.Medium:
                    return "md";
                default:
                    return "sm";
            }
        }
    }
}
