/*
 * Holds a table of index ranges, each tied to a value, and resolves an index to the value of the
 * range that contains it; Duplicate builds a new table from copies of the range, kind and value
 * arrays. TextResources holds two EndpointAddress instances built from strings returned by
 * StringDecoder2.GetString.
 */
using System;

[Serializable]
internal sealed class SegmentTable
{
	/// <summary>
	/// StartIndex and EndIndex are parallel: segment k covers StartIndex[k] through EndIndex[k],
	/// both ends included.
	/// </summary>
	internal int[] StartIndex;
	internal int[] EndIndex;
	internal int[] Kinds;
	internal int[] Counts;
	internal object[] Values;
	internal PayloadNode2 Source;
	/// <summary>
	/// Returns the value of the segment that holds the given index, or null.
	/// </summary>
	/// <param name="_Stack"> index </param>
	/// <param name="_TabSize">  </param>
	/// <returns> </returns>
	internal object ValueAt(int _Stack, int _TabSize)
	{
		int counter = 0;
		// Segments are scanned in order, so the first one that matches decides the result; an
		// index outside every range gives null.
		while (counter < this.StartIndex.Length)
		{
			if (_Stack >= this.StartIndex[counter] && _Stack <= this.EndIndex[counter])
			{
				if (this.Kinds[counter] == 1)
				{
					// Kind 1 returns the stored value as is, whatever the offset inside the range.
					return this.Values[counter];
				}
				if (this.Values[counter] is int)
				{
					// An int value is the base for the range, so start 10 with value 100 maps
					// index 13 to 103.
					return (int)this.Values[counter] + (_Stack - this.StartIndex[counter]);
				}
				if (this.Values[counter] is ArrayNode)
				{
					ArrayNode bType = (ArrayNode)this.Values[counter];
					// If the offset inside the range is at or past the array's Count, the result
					// is null.
					if (_Stack - this.StartIndex[counter] >= bType.Count())
					{
						return null;
					}
					return bType.GetText(_Stack - this.StartIndex[counter]);
				}
			}
			// A matching segment whose value is neither an int nor an ArrayNode, and whose kind is
			// not 1, does not stop the scan.
			counter++;
		}
		return null;
	}

	/// <summary>
	/// Return a copy of the table.
	/// </summary>
	/// <returns>  </returns>
	public SegmentTable Duplicate()
	{
		SegmentTable groupWe = new SegmentTable();
		// StartIndex and EndIndex are copied together, and only when StartIndex is non-null and
		// non-empty; otherwise both stay null in the copy.
		if (this.StartIndex != null && this.StartIndex.Length != 0)
		{
			groupWe.StartIndex = new int[this.StartIndex.Length];
			Array.Copy(this.StartIndex, 0, groupWe.StartIndex, 0, this.StartIndex.Length);
			groupWe.EndIndex = new int[this.EndIndex.Length];
			Array.Copy(this.EndIndex, 0, groupWe.EndIndex, 0, this.EndIndex.Length);
		}
		if (this.Kinds != null && this.Kinds.Length != 0)
		{
			groupWe.Kinds = new int[this.Kinds.Length];
			Array.Copy(this.Kinds, 0, groupWe.Kinds, 0, this.Kinds.Length);
		}
		if (this.Values != null && this.Values.Length != 0)
		{
			groupWe.Values = new object[this.Values.Length];
			// Array.Copy copies references, so the copy shares the same value objects.
			Array.Copy(this.Values, 0, groupWe.Values, 0, this.Values.Length);
		}
		SegmentTable results = groupWe;
		return results;
	}
}

internal class TextResources
{
	internal EndpointAddress PrimaryText = new EndpointAddress(StringDecoder2.GetString(1580375901), StringDecoder2.GetString(1580712225), StringDecoder2.GetString(1580719199));
	internal EndpointAddress SecondaryText = new EndpointAddress(StringDecoder2.GetString(1580467876), StringDecoder2.GetString(1580467856), StringDecoder2.GetString(1580670134));
}
