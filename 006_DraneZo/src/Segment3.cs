/*
 * Collection of geometry items keyed by insertion index that can be split at a height into an
 * inside collection and an outside collection. Split asks each geometry to divide itself, sending
 * pieces from the second group inside and pieces from the first group outside. The resulting pair
 * keeps a side only if that side has items.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal class Segment3
{
	/// <summary>
	/// Holds the two halves of a split; a null or empty half is stored as null, so callers must
	/// check each side.
	/// </summary>
	internal sealed class SplitPair
	{
		internal readonly Segment3 inside;

		internal readonly Segment3 outside;

		public SplitPair(Segment3 first, Segment3 second)
		{
			if (first != null && first.GetCount() > 0)
			{
				inside = first;
			}
			else
			{
				inside = null;
			}
			if (second != null && second.GetCount() > 0)
			{
				outside = second;
			}
			else
			{
				outside = null;
			}
		}

		public Segment3 GetInside()
		{
			SplitPair reference = this;
			
			return reference.inside;
		}

		public Segment3 GetOutside()
		{
			SplitPair reference = this;
			
			return reference.outside;
		}
	}

	internal Dictionary<int, object> items = new Dictionary<int, object>();

	public Segment3()
	{
	}

	public Segment3(GraphicsPath path)
	{
		// The path takes key 0, since the dictionary is still empty at this point.
		items.Add(items.Count, path);
	}

	public virtual RectangleF GetBounds()
	{
		IEnumerator<KeyValuePair<int, object>> enumerator = GetItems();
		if (!enumerator.MoveNext())
		{
			return default(RectangleF);
		}
		RectangleF value = default(RectangleF);
		while (enumerator.MoveNext())
		{
			CurveMath curve = (CurveMath)enumerator.Current.Value;
			RectangleF empty = default(RectangleF);
			empty.Inflate(value.Width, value.Height);
		}
		return value;
	}

	/// <summary>
	/// Keys follow the current count, so items get 0, 1, 2 and so on. If keys ever fell out of step
	/// with the count, Dictionary.Add would throw on the duplicate key.
	/// </summary>
	public virtual void Add(GeometryBase geometry)
	{
		Segment3 segment = this;
		
		Dictionary<int, object> dictionary = segment.items;
		
		Segment3 segment2 = this;
		
		int count = segment2.items.Count;
		
		GeometryBase value = geometry;
		
		dictionary.Add(count, value);
	}

	public virtual SplitPair Split(float height)
	{
		IEnumerator<KeyValuePair<int, object>> enumerator = items.GetEnumerator();
		Segment3 inside = new Segment3();
		Segment3 outside = new Segment3();
		while (enumerator.MoveNext())
		{
			// Items that are not GeometryBase, such as a path stored by the constructor, become
			// null here.
			GeometryBase geometry = enumerator.Current.Value as GeometryBase;
			ElementGroups groups = geometry.__n1d9238cc93a84a53bd9c5f59(height);
			if (groups == null)
			{
				RectangleF bounds = default(RectangleF);
				if (bounds.Y > height)
				{
					outside.Add(geometry);
				}
				else if (bounds.Y == height)
				{
					if (bounds.Height != 0f)
					{
						outside.Add(geometry);
					}
					else
					{
						inside.Add(geometry);
					}
				}
				continue;
			}
			GeometryBase[] array = groups.GetSecond();
			for (int i = 0; i < array.Length; i++)
			{
				inside.Add(array[i]);
			}
			GeometryBase[] array2 = groups.GetFirst();
			for (int j = 0; j < array2.Length; j++)
			{
				outside.Add(array2[j]);
			}
		}
		return new SplitPair(inside, outside);
	}

	public virtual IEnumerator<KeyValuePair<int, object>> GetItems()
	{
		Segment3 segment = this;
		
		return segment.items.GetEnumerator();
	}

	public virtual int GetCount()
	{
		Segment3 segment = this;
		
		return segment.items.Count;
	}
}
