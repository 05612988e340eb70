/*
 * Converts content from a segment provider into one converted value.
 */
using System;

interface IMarkupConverter {
    ConvertedValue Convert(ISegmentProvider provider);
}
