/*
 * Small static helpers for comparing floats, finding a rectangle's centre, sorting with an index
 * permutation, drawing a box outline, comparing colours, ordering integers in descending order and
 * classifying characters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using static System.Math;

internal sealed class GeometryUtils
{

        internal static float Min(float val1, float val2)
        {
            // The comparison is done in double, and val1 is returned when the values are equal.
            return val1 > (double)val2 ? val2 : val1;
        }

        internal static float Max(float val1, float val2)
        {
            return val1 < (double)val2 ? val2 : val1;
        }

        internal static PointF Center(RectangleF rect)
        {
            if (!rect.IsEmpty)
                return new PointF(rect.Location.X + rect.Width / 2f, rect.Location.Y + rect.Height / 2f);
            // A rectangle with zero or negative width or height counts as empty and throws instead
            // of producing a centre.
            throw new ArgumentNullException(StringDecoder2.GetString(1580687827));
        }

        internal static int[] SortIndices(float[] d)
        {
            int[] keys = new int[d.Length];
            for (int i = 0; i < d.Length; i++)
                keys[i] = i;
            // The sort reorders d in place and moves keys the same way. For example, d = [3, 1, 2]
            // becomes [1, 2, 3] and returns keys [1, 2, 0].
            Array.Sort(d, (Array)keys, 0, d.Length);
            return keys;
        }

        internal static void DrawBox(Graphics gr, Pen p, RectangleF rect)
        {
            gr.DrawRectangle(p, rect.X, rect.Y, rect.Width, rect.Height);
        }

        internal static bool SameColor(Color color1, Color color2)
        {
            // The channels are integers, so a difference below 1 means exact equality. Alpha is
            // not compared.
            return Abs(color1.R - color2.R) < 1 && Abs(color1.G - color2.G) < 1 && Abs(color1.B - color2.B) < 1;
        }

        internal static IComparer<int> CreateDescendingComparer()
        {
            return (IComparer<int>)new GeometryUtils.DescendingIntComparer();
        }

        internal static bool IsCombiningMark(char c)
        {
            switch (CharUnicodeInfo.GetUnicodeCategory(c))
            {
                // Non-spacing marks and private-use characters both count.
                case UnicodeCategory.NonSpacingMark:
                case UnicodeCategory.PrivateUse:
                    return true;
                default:
                    return false;
            }
        }

        private sealed class DescendingIntComparer : IComparer<int>
        {

            public int Compare(int xIndex, int yIndex)
            {
                // Larger values sort first; for example, Compare(5, 2) returns −1 and Compare(2,
                // 5) returns 1.
                return xIndex <= yIndex ? (xIndex >= yIndex ? 0 : 1) : -1;
            }
        }
}
