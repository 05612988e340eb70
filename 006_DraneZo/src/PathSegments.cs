using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// Holds an ordered list of awt segments together with a style key and an optional paint set. The
/// lookups scan the list from front to back and return the first match, or null or -1 when nothing
/// matches. Append, Replace and RemoveAt test bit 1 of flags and throw InvalidOperationException
/// when it is set, and Clone carries that bit over. Equality and hashing depend only on the
/// segments and their order; style and paint are ignored.
/// </summary>
internal sealed class PathSegments : ElementBase9, IEquatable<PathSegments>
{
	public static readonly PathSegments Empty = new PathSegments(new List<awt>());

	private readonly List<awt> segments;

	/// <summary>
	/// IsSealed tests the bit with value 1, and Clone copies the field; no other member reads it.
	/// </summary>
	private volatile int flags;

	private NameSet2 paint = null;

	private AttributeKey3 style = AttributeKey3.coar;

	public static LookupResult<PathSegments> Create(List<awt> segmentList, SourceSpan2 span)
	{
		return span.buub(segmentList);
	}

	/// <summary>
	/// Wraps the given list without copying it, so later changes the caller makes to that list show
	/// up here.
	/// </summary>
	public static PathSegments Create(List<awt> segmentList)
	{
		return new PathSegments(segmentList);
	}

	public void SetStyle(AttributeKey3 value)
	{
		style = value;
	}

	public AttributeKey3 GetStyle()
	{
		return this.style;
	}

	/// <summary>
	/// Style starts as AttributeKey3.coar; this returns true when AttributeKey3.cobm returns false
	/// for the current style.
	/// </summary>
	public bool HasNonDefaultStyle()
	{
		return !AttributeKey3.cobm(this.style);
	}

	public void SetPaint(NameSet2 value)
	{
		paint = value;
	}

	public NameSet2 GetPaint()
	{
		return this.paint;
	}

	/// <summary>
	/// Returns false when paint is null or when its bfbs() returns zero.
	/// </summary>
	public bool HasPaint()
	{
		if (this.paint != null)
		{
			return this.paint.bfbs() != 0;
		}
		return false;
	}

	public int GetCount()
	{
		return this.segments.Count;
	}

	public bool HasSegments()
	{
		return this.segments.Count != 0;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public awt GetSegment(int index)
	{
		return this.segments[index];
	}

	/// <summary>
	/// Returns the first segment whose amtt accepts the key, or null, so a duplicate match later in
	/// the list is never reached.
	/// </summary>
	public awt FindByKey(AttributeKey3 key)
	{
		int count = this.segments.Count;
		for (int i = 0; i < count; i++)
		{
			awt segment = this.segments[i];
			if (segment.amtt(key))
			{
				return segment;
			}
		}
		return null;
	}

	public awt FindByKind(AttributeKey3 kind)
	{
		int count = this.segments.Count;
		for (int i = 0; i < count; i++)
		{
			awt segment = this.segments[i];
			if (segment.amto().Equals(kind))
			{
				return segment;
			}
		}
		return null;
	}

	public awt FindByTarget(ElementContext2 target)
	{
		int count = this.segments.Count;
		for (int i = 0; i < count; i++)
		{
			awt segment = this.segments[i];
			if (segment.amts().Equals(target))
			{
				return segment;
			}
		}
		return null;
	}

	public int IndexOfKey(AttributeKey3 key)
	{
		int count = this.segments.Count;
		for (int i = 0; i < count; i++)
		{
			if (this.segments[i].amtt(key))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// The first parameter is matched against amtp() and the second against amto(), so swapping the
	/// arguments gives a different lookup.
	/// </summary>
	public awt FindByPair(AttributeKey3 second, AttributeKey3 first)
	{
		int count = this.segments.Count;
		for (int i = 0; i < count; i++)
		{
			awt segment = this.segments[i];
			if (segment.amto().Equals(first) && segment.amtp().Equals(second))
			{
				return segment;
			}
		}
		return null;
	}

	/// <summary>
	/// Uses the same matching rule and argument order as FindByPair, but returns the position or
	/// -1.
	/// </summary>
	public int IndexOfPair(AttributeKey3 second, AttributeKey3 first)
	{
		int count = this.segments.Count;
		for (int i = 0; i < count; i++)
		{
			awt segment = this.segments[i];
			if (segment.amto().Equals(first) && segment.amtp().Equals(second))
			{
				return i;
			}
		}
		return -1;
	}

	public awt Append(awt segment)
	{
		if (this.IsSealed())
		{
			throw new InvalidOperationException();
		}
		this.segments.Add(segment);
		return segment;
	}

	public void Replace(int index, awt segment)
	{
		if (this.IsSealed())
		{
			throw new InvalidOperationException();
		}
		this.segments[index] = segment;
	}

	public void RemoveAt(int index)
	{
		if (this.IsSealed())
		{
			throw new InvalidOperationException();
		}
		this.segments.RemoveAt(index);
	}

	public PathSegments Seal()
	{
		return this;
	}

	/// <summary>
	/// Makes a shallow copy: a new list holding the same segment objects, with style, paint and
	/// flags copied, so a clone of a blocked instance is blocked too.
	/// </summary>
	public PathSegments Clone()
	{
		PathSegments copy = new PathSegments(new List<awt>(this.segments));
		copy.style = this.style;
		copy.paint = this.paint;
		copy.flags = this.flags;
		return copy;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private bool IsSealed()
	{
		return (this.flags & 1) != 0;
	}

	public bool Equals(PathSegments other)
	{
		if (other == null)
		{
			return false;
		}
		if ((object)this == other)
		{
			return true;
		}
		if ((object)segments == other.segments)
		{
			return true;
		}
		// Reached only when the two lists are different objects; it compares them element by
		// element.
		return SequenceEquals(this, other.segments);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool SequenceEquals(PathSegments left, IList<awt> right)
	{
		if (left == null)
		{
			return false;
		}
		List<awt> list = left.segments;
		if (list.Count != right.Count)
		{
			return false;
		}
		int count = list.Count;
		for (int i = 0; i < count; i++)
		{
			if (!list[i].Equals(right[i]))
			{
				return false;
			}
		}
		return true;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (this == obj)
		{
			return true;
		}
		PathSegments other = obj as PathSegments;
		if (other == null)
		{
			return false;
		}
		return SequenceEquals(this, other.segments);
	}

	/// <summary>
	/// Zero segments give 0; otherwise each segment goes to HashCombiner2.bidt in order, and bidu
	/// produces the result.
	/// </summary>
	public override int GetHashCode()
	{
		int count = segments.Count;
		if (count == 0)
		{
			return 0;
		}
		HashCombiner2 hash = default(HashCombiner2);
		for (int i = 0; i < count; i++)
		{
			hash.bidt(segments[i]);
		}
		return hash.bidu();
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static int HashOf(IList<awt> segmentList)
	{
		if (segmentList.Count == 0)
		{
			return 0;
		}
		int count = segmentList.Count;
		HashCombiner2 hash = default(HashCombiner2);
		for (int i = 0; i < count; i++)
		{
			hash.bidt(segmentList[i].GetHashCode());
		}
		return hash.bidu();
	}

	/// <summary>
	/// Stores the caller's list reference as it is, so the list is shared with the caller.
	/// </summary>
	private PathSegments(List<awt> segmentList)
	{
		segments = segmentList;
	}
}
