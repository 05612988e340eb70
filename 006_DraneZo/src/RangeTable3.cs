/*
 * Maps positions in 0..65535 to values through a sorted set of non-overlapping inclusive ranges,
 * each carrying a replacement length. The constructor validates LineRange objects and copies them
 * into three parallel arrays. GetValue(pos) binary-searches the starts to find the range holding
 * pos and hands it to the abstract GetValue(position, start, replaceLength) that subclasses
 * implement. GetChildren rebuilds the ranges, and GetCount2 derives a size from the widest range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

internal abstract class RangeTable3 : ParserBase
{
	private int[] startPositions;
	private int[] finishPositions;
	private int[] replaceLengths;

	public abstract int GetValue(int position, int start, int replaceLength);

    /// <summary>
    /// Stays -1 for an empty list, so GetCount2 then returns 0.
    /// </summary>
    private int length = -1;

	public RangeTable3(List<object> searchResults)
	{
		Init(searchResults);
	}

	public override int GetLevel()
	{
		return ParserBase.RangeLevel;
	}

	public override List<object> GetChildren()
	{
		List<object> res = new List<object>();

		if (startPositions != null)
		{
			for (int i = 0, n = startPositions.Length; i < n; i++)
			{
				res.Add((object)new ParserBase.LineRange
				(
					startPositions[i],
					finishPositions[i],
					replaceLengths[i]
				));
			}
		}

		return res;
	}

	public override int GetCount2()
	{
		return length + 1;
	}

	public override int GetValue(int pos)
	{
		// Search in ranges using BinarySearch
		int index = System.Array.BinarySearch<int>(startPositions, pos);
		int n;
		if (index < 0)
		{
			// A miss returns the bitwise complement of the insertion point, so n counts the starts
			// below pos. With starts [10,20] and finishes [14,25], pos 12 gives index -2 and n 1,
			// so range 0 is used. Pos 16 fails the finish test and pos 5 gives n 0, and both
			// return -1.
			n = -(index + 1);
			if (n == 0)
				return -1;
			// Check interval (n - 1)
			n = n - 1;
			if (pos > finishPositions[n])
				return -1;
			return GetValue(pos, startPositions[n], replaceLengths[n]);
		}
		else
		{
			return GetValue(pos, startPositions[index], replaceLengths[index]);	
		}
	}

	private void Init(List<object> list)
	{
		int len = -1;
		int start;
		int finish;
		int previousFinish = -1;

		int n = list.Count;
		
		int[] _startPositions = new int[n];
		int[] _finishPositions = new int[n];
		int[] _replaceLengths = new int[n];
			
		IEnumerator en = list.GetEnumerator();
		int ind = 0;
		while (en.MoveNext())
		{
			object o = en.Current;
			// Every entry must be a LineRange, and any other object, null included, throws. Ranges
			// must arrive in ascending order because nothing sorts them. The fields are assigned
			// only at the end, so a failed list leaves them unset.
			if(o is ParserBase.LineRange)
			{
				ParserBase.LineRange span = (ParserBase.LineRange)o;
				start = span.GetStart();
				finish = span.GetEnd();
				int replace = span.GetDepth();
				if(start < 0 || start > 65535)
				{
					throw new Exception("Position must be between 0 and 65535. Occurred values :"+start.ToString()+", "+finish.ToString()+" .");
				}
				if(finish < 0 || finish > 65535)
				{
					throw new Exception("Position must be between 0 and 65535. Occurred values :"+start.ToString()+", "+finish.ToString()+" .");
				}
				if(start > finish)
				{
					throw new Exception("Start must be less than finish. Occurred values :"+start.ToString()+", "+finish.ToString()+" .");
				}
				// A start must lie after the previous finish, so no two ranges share a
				// boundary position.
				if(start <= previousFinish)
				{
					throw new Exception("Ranges can't intersect. Occurred values :"+start.ToString()+", "+finish.ToString()+" .");
				}
				if(replace < 0)
				{
					throw new Exception("Replacement length must be positive. Occurred value : "+replace.ToString());
				}

				// Initialize arrays
				_startPositions[ind] = start;
				_finishPositions[ind] = previousFinish = finish;
				_replaceLengths[ind] = replace;

				int _end;
				// The size candidate is replace plus the span. Range 10-14 with replace 3 gives 7,
				// and GetCount2 reports 8 when that is the largest.
				if( ( _end = replace + (finish - start) ) > len)
						len = _end;

				ind++;
			}
			else
			{
				throw new Exception("Illegal type of object in the list :"+((o == null) ? null : o.ToString()));
			}
		}
		
		startPositions = _startPositions;
		finishPositions = _finishPositions;
		replaceLengths = _replaceLengths;
		
		length = len;
	}

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append('{');
		for (int i = 0, n = startPositions.Length; i < n; i++)
		{
			if (i > 0)
			{
				sb.Append(',');
			}
			sb.Append('[');
			sb.Append(startPositions[i].ToString());
			// Start and finish are separated by a hyphen.
			sb.Append('-');
			sb.Append(finishPositions[i].ToString());
			sb.Append("]:=");
			sb.Append(replaceLengths[i].ToString());
		}
		sb.Append('}');
		return sb.ToString();
	}
}
