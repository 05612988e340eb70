/*
 * A node with a parent link, a position and a fixed-size list of Segment items allocated by the
 * constructor. CopyItems moves a run of items between two lists. It uses Array.Copy when both are
 * Segment arrays, SegmentArray.cfnn when both are SegmentArray, and a forward element loop
 * otherwise.
 */
using System;
using System.Collections.Generic;

sealed class SegmentNode
{
    private SegmentNode parent;
    private IList<Segment> items;
    private int position;

    #region Constructors

    /// <summary>
    /// The list is an array of exactly capacity slots, each holding Segment's default value until
    /// written.
    /// </summary>
    public SegmentNode(int capacity) => SetItems(new Segment[capacity]);

    #endregion

    #region Properties

    internal SegmentNode GetParent() => this.parent;

    internal void SetParent(SegmentNode value) => parent = value;

    internal IList<Segment> GetItems() => this.items;

    private void SetItems(IList<Segment> value) => items = value;

    internal int GetPosition() => this.position;

    internal void SetPosition(int value) => position = value;

    #endregion

    #region Methods

    public static void CopyItems(IList<Segment> source, int sourceIndex, IList<Segment> destination, int destinationIndex, int count)
    {
        // Array.Copy handles overlapping ranges within the same array correctly.
        if(source is Segment[] && destination is Segment[]) Array.Copy((Segment[]) source, sourceIndex, (Segment[]) destination, destinationIndex, count);
        else
        if(source is SegmentArray && destination is SegmentArray) SegmentArray.cfnn((SegmentArray) source, sourceIndex, (SegmentArray) destination, destinationIndex, count);
        else while(count-- > 0) destination[destinationIndex++] = source[sourceIndex++];
    }

    #endregion
}
