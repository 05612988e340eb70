/*
 * Returns text segments as a read-only list.
 */
using System.Collections.Generic;

interface ISegmentSource {
    IReadOnlyList<TextSegment2> GetSegments();
}
