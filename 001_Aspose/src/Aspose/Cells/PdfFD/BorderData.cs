/*
 * Decides which of two competing borders should be drawn on a shared edge. A static table ranks
 * each CellBorderType from None (0) up to Double (13). A new border replaces an old one when its
 * rank is higher, or when ranks tie, the colors differ and the new color is darker by weighted
 * luminance. Instances are read-only pairs of line type and color.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.PdfFD
{
    internal class BorderData
    {
        #region "BorderData priority comparation"

        /// <summary>
        /// Keyed by CellBorderType; a type that was never added has no rank, and any comparison
        /// involving it returns false.
        /// </summary>
        private static readonly Hashtable gBorderPriorityTable = new Hashtable();

        /// <summary>
        /// Higher rank wins, so Thin (6) beats Dashed (5) but loses to Medium (11).
        /// </summary>
        static BorderData()
        {
            gBorderPriorityTable.Add(CellBorderType.None, 0);
            gBorderPriorityTable.Add(CellBorderType.Hair, 1);
            gBorderPriorityTable.Add(CellBorderType.DashDotDot, 2);
            gBorderPriorityTable.Add(CellBorderType.DashDot, 3);
            gBorderPriorityTable.Add(CellBorderType.Dotted, 4);
            gBorderPriorityTable.Add(CellBorderType.Dashed, 5);
            gBorderPriorityTable.Add(CellBorderType.Thin, 6);
            gBorderPriorityTable.Add(CellBorderType.MediumDashDotDot, 7);
            gBorderPriorityTable.Add(CellBorderType.SlantedDashDot, 8);
            gBorderPriorityTable.Add(CellBorderType.MediumDashDot, 9);
            gBorderPriorityTable.Add(CellBorderType.MediumDashed, 10);
            gBorderPriorityTable.Add(CellBorderType.Medium, 11);
            gBorderPriorityTable.Add(CellBorderType.Thick, 12);
            gBorderPriorityTable.Add(CellBorderType.Double, 13);
        }

        #endregion

        private CellBorderType mType;
        private Color mColor;

        internal BorderData(CellBorderType type, Color color)
        {
            mType = type;
            mColor = color;
        }

        internal CellBorderType Type
        {
            get { return mType; }
        }

        internal Color Color
        {
            get { return mColor; }
        }

        /// <summary>
        /// The argument plays the old border and this instance plays the new one.
        /// </summary>
        internal bool IsPriorTo(BorderData border)
        {
            return IsBorderNeedReplace(border, this);
        }

        /// <summary>
        /// Example: old Thin (6) and new Medium (11) give true; the reverse gives false; two Thin
        /// borders fall through to the color test.
        /// </summary>
        internal static bool IsBorderNeedReplace(BorderData oldBorder, BorderData newBorder)
        {
            object newPriority = gBorderPriorityTable[newBorder.Type];
            object oldPriority = gBorderPriorityTable[oldBorder.Type];
            if (newPriority == null || oldPriority == null)
            {
                return false;
            }

            if ((int)newPriority < (int)oldPriority)
            {
                return false;
            }

            if ((int)newPriority == (int)oldPriority)
            {
                return IsBorderColorNeedReplace(oldBorder.Color, newBorder.Color);
            }

            return true;
        }

        /// <summary>
        /// Alpha is ignored. Equal RGB keeps the old border; otherwise the darker color wins, so
        /// black replaces red at equal rank.
        /// </summary>
        private static bool IsBorderColorNeedReplace(Color oldColor, Color newColor)
        {
            if (oldColor.R == newColor.R && oldColor.G == newColor.G && oldColor.B == newColor.B)
            {
                return false;
            }

            return (GetColorLuminance(oldColor) > GetColorLuminance(newColor));
        }

        /// <summary>
        /// Each weighted channel is squared, so pure red gives sqrt(0.299·65025) ≈ 139.4, black
        /// gives 0 and white gives 255.
        /// </summary>
        private static double GetColorLuminance(Color color)
        {
            return Math.Sqrt(color.R * color.R * 0.299 + color.G * color.G * 0.587 + color.B * color.B * 0.114);
        }
    }
}
