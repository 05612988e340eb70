/*
 * Value type pairing an int array of bounds with a long length; copies of the struct share the
 * same array.
 */
using System;
struct SegmentInfo
{
    public global::System.Int32[] Bounds;
    public global::System.Int64 Length;
}
