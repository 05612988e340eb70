/*
 * Groups an optional list and three optional IntTriple values, with a routine to copy them and a
 * routine to compare their contents. Any member may be null, and both routines treat null as
 * absent.
 */
using System;
using System.Collections;

/// <summary>
/// Summary description for ValueSet.
/// </summary>
internal sealed class ValueSet
{
	#region field ValueSet.items

	internal ArrayList items = null;

	#endregion

	#region field ValueSet.first

	internal IntTriple first = null;

	#endregion

	#region field ValueSet.second

	internal IntTriple second = null;

	#endregion

	#region field ValueSet.third

	internal IntTriple third = null;

	#endregion

	#region constructor ValueSet.ValueSet

	public ValueSet()
	{
	}

	#endregion

	#region method ValueSet.CopyFrom

	internal void CopyFrom(ValueSet source)
	{
		if (source.items != null)
		{
			// Copies the list but not its elements, so both lists refer to the same objects.
			// Fields that are null in source are left unchanged here, not cleared.
			this.items = new ArrayList();
			this.items.AddRange(source.items);
		}
		if (source.first != null)
		{
			this.first = new IntTriple();
			this.first.CopyFrom(source.first);
		}
		if (source.second != null)
		{
			this.second = new IntTriple();
			this.second.CopyFrom(source.second);
		}
		if (source.third != null)
		{
			this.third = new IntTriple();
			this.third.CopyFrom(source.third);
		}
	}

	#endregion

	#region method ValueSet.ContentEquals

	internal bool ContentEquals(ValueSet other)
	{
		// Lists are compared by count only, so [a, b] and [c, d] count as equal. A list present on
		// only one side makes the sets differ.
		if (this.items != null || other.items != null)
		{
			if (((this.items != null) && (other.items != null)))
			{
				if (this.items.Count != other.items.Count)
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		// Each triple follows the same rule: two nulls match, a single null does not, and two
		// present triples are compared with IsEqualTo.
		if (this.first != null || other.first != null)
		{
			if (((this.first != null) && (other.first != null)))
			{
				if (this.first.IsEqualTo(other.first) == false)
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		if (this.second != null || other.second != null)
		{
			if (((this.second != null) && (other.second != null)))
			{
				if (this.second.IsEqualTo(other.second) == false)
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		if (this.third != null || other.third != null)
		{
			if (((this.third != null) && (other.third != null)))
			{
				if (this.third.IsEqualTo(other.third) == false)
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		return true;
	}

	#endregion

}//ValueSet
