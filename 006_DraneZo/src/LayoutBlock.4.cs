/*
 * Lays out a block as a run of segments cut from a surface at stored offsets. GetSegments builds
 * the segments lazily from the offsets list. Lengths and cursor results are then summed across the
 * segments in order.
 */
using System;
using System.IO;

internal sealed class LayoutBlock : LayoutBase
{
    internal sealed class LayoutBlockItems : LayoutBase.LayoutItem
    {
        private System.Collections.Generic.List<Segment> segments;

        private System.Collections.Generic.List<int> offsets;

        /// <summary>
        /// Returns boundaries starting at 0, followed by each running total; for example, lengths 3
        /// and 5 give [0, 3, 8]. With no segments it returns [0, 0], so the result always has at
        /// least two entries.
        /// </summary>
        public System.Collections.Generic.List<int> ComputeOffsets()
        {
            var result = new System.Collections.Generic.List<int>(GetSegments().Count);
            result.Add(0);
            if (GetSegments().Count == 0)
            {
                result.Add(0);
            }
            else
            {
                int total = 0;
                int length;
                foreach (Segment segment in GetSegments())
                {
                    length = segment.ComputeLength();
                    result.Add(total + length);
                    total += length;
                }
            }

            return result;
        }

        /// <summary>
        /// Cuts consecutive bounds into segments of start and length, so [0, 3, 8] becomes (0, 3)
        /// and (3, 5). A null surface leaves the list empty without reading bounds.
        /// </summary>
        private void BuildSegments(Surface surface, System.Collections.Generic.List<int> bounds)
        {
            segments = new System.Collections.Generic.List<Segment>();
            if (surface != null)
            {
                int start = bounds[0];
                for (var index = 1; index < bounds.Count; index++)
                {
                    int end = bounds[index];
                    segments.Add(Segment.Create(this, surface, start, end - start));
                    start = end;
                }
            }
        }

        private System.Collections.Generic.List<Segment> GetSegments()
        {
            if (segments == null)
            {
                // A surface without offsets cannot be split, so this throws. Once built, the
                // segments are cached, and MarkLoaded runs only on that first build.
                if (GetSurface() != null && offsets == null)
                {
                    throw new System.InvalidOperationException(ResourceLookup.GetString(488190836));
                }

                BuildSegments(GetSurface(), offsets);
                MarkLoaded();
            }

            return segments;
        }

        internal override int ComputeLength()
        {
            // Reads the field directly rather than calling GetSegments, so it returns 0 before the
            // segments are built. Otherwise it sums absolute lengths, and a negative sign flags
            // any segment of length 0 or less: 4 and -2 give -6.
            if (segments == null || segments.Count == 0)
            {
                return 0;
            }

            int total;
            bool hasNonPositive = false;
            total = 0;
            int length;
            foreach (Segment segment in segments)
            {
                length = segment.ComputeLength();
                total += System.Math.Abs(length);
                hasNonPositive |= length <= 0;
            }

            if (!hasNonPositive)
            {
                return total;
            }

            return -total;
        }

        internal override int ApplyCursor(LayoutCursor cursor)
        {
            Segment current;
            int offset = 0;
            foreach (Segment segment in GetSegments())
            {
                current = segment;
                // Each segment sees the cursor shifted by the total already returned by earlier
                // segments.
                offset += current.ApplyCursor((LayoutCursor)cursor.Offset(offset));
            }

            return offset;
        }
    }
}
