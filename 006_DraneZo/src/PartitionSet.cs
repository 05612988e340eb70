using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Splits Width into segmentCount equal segments with spacing between each pair.
/// </summary>
internal sealed class PartitionSet : LayoutBox7
{
    private System.Collections.Generic.List<SizeAccumulator> segments;
    private int segmentCount;
    private int spacing;
    private int segmentSize;
    private int currentIndex;

    /// <summary>
    /// Creates a set of equally sized segments sharing the given width.
    /// </summary>
    public PartitionSet(int recordCount, int blockSize, int recordSize):base()
    {
        SetProperty(TypeRegistry5.Slot31, true);
        this.segmentCount = recordCount;
        this.spacing = blockSize;
        this.Width = recordSize;
        this.currentIndex = 0;

        this.BuildSegments();
    }

    /// <summary>
    /// Builds the segments.
	/// </summary>
    private void BuildSegments()
    {
        this.segments = new System.Collections.Generic.List<SizeAccumulator>(this.segmentCount);
        // Example: width 100, 3 segments and spacing 5 gives (100 - 10) / 3 = 30. The remainder is
        // dropped, and a segmentCount of zero throws DivideByZeroException.
        this.segmentSize = (Width - ((segmentCount - 1) * this.spacing)) / this.segmentCount;

        for (int i = 0; i < this.segmentCount; i++)
        {
            SizeAccumulator tr = new SizeAccumulator(this.segmentSize);
            this.segments.Add(tr);
        }
    }
    /// <summary>
    /// Gets the number of segments.
    /// </summary>
    public int GetSegmentCount()
    {
        return this.segmentCount;
    }

    /// <summary>
    /// Gets the size of each segment.
    /// </summary>
    public int GetSegmentSize()
    {
        return this.segmentSize;
    }

    /// <summary>
    /// Gets the height of the set.
    /// </summary>
    public int GetCapacity()
    {
        return this.GetHeight();
    }

    /// <summary>
    /// Returns the segment at the given index.
    /// </summary>
    public SizeAccumulator GetSegment(int index)
    {
        // Every index lookup is checked against segmentCount, and the message reports the valid
        // upper bound.
        if (index < 0 || index >= this.segmentCount)
            throw new System.ArgumentException(StringDecoder2.GetString(1579567461)
                + index + StringDecoder2.GetString(1579567368) + (segmentCount - 1) + StringDecoder2.GetString(1579567378));

        return this.segments[index];
    }


    /// <summary>
    /// Returns the current segment.
    /// </summary>
    public SizeAccumulator GetCurrentSegment()
    {
        return this.GetSegment(this.currentIndex);
    }


    /// <summary>
    /// Returns the index of the current segment.
    /// </summary>
    public int GetCurrentIndex()
    {
        return this.currentIndex;
    }

    /// <summary>
    /// Moves to and returns the next segment.
    /// </summary>
    public SizeAccumulator AdvanceSegment()
    {
        // The index never moves past the last segment; there is no way to move it back.
        if (!this.HasNextSegment())
            throw new System.InvalidOperationException(StringDecoder2.GetString(1579567420));

        this.currentIndex++;
        return this.GetSegment(this.currentIndex);
    }

    /// <summary>
    /// Gets a value that determines whether there is a next segment to move to.
    /// </summary>
    public bool HasNextSegment()
    {
        return this.currentIndex < this.segmentCount - 1;
    }

    public void UpdateMaxValue()
    {
        // With no segments the height stays int.MinValue.
        int size = int.MinValue;
        for (int i = 0; i < segmentCount; i++)
        {
            size = System.Math.Max(size, this.GetSegment(i).ComputeTotalHeight());
        }
        Height = size;
    }

    /// <summary>
    /// Gets a value that indicates whether no segment holds any children.
    /// </summary>
    public bool AllSegmentsEmpty()
    {
        // Null segments and segments with null child lists count as empty.
        int count = 0;
        for (int i = 0; i < this.GetSegmentCount(); i++)
        {
            SizeAccumulator segment = this.GetSegment(i);
            if (segment != null && segment.GetChildren() != null)
            {
                count += segment.GetChildren().Count;
            }
        }
        return count == 0;
    }

    public override void OnRender(ILayoutSource seek)
    {
        // Kind 202 at the top of the source sets order 1 on this set and every segment; any other
        // kind resets them all.
        if (seek.GetTop().GetKind() == 202)
        {
            SetOrder(1);
            foreach (var tci in segments)
            {
                tci.SetOrder(1);
            }
        }
        else
        {
            ResetOrder();
            foreach (var tci in segments)
            {
                tci.ResetOrder();
            }
        }

    }
    /// <summary>
    /// Returns the string value of this set.
    /// </summary>
    public override System.String ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(base.ToString());
        // Segment details are added only when there is more than one segment.
        if (this.segmentCount > 1)
        {
            builder.Append(StringDecoder2.GetString(1579567592)).Append(this.segmentCount);
            builder.Append(StringDecoder2.GetString(1579567610)).Append(this.segmentSize);
            builder.Append(StringDecoder2.GetString(1579567492)).Append(this.currentIndex);
            builder.Append('}');
        }
        return builder.ToString();
    }
}
