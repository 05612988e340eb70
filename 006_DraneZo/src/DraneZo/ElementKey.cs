/*
 * Describes a clickable area: its bounds plus a named destination, a page jump, or an alignment
 * kind with an optional page number. Only destinationName can change after construction, through
 * SetDestinationName. Equality compares all six fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace DraneZo;

[TypeConverter(typeof(ExpandableObjectConverter))]
internal sealed class ElementKey
{
	private readonly RectangleF bounds = RectangleF.Empty;

	private readonly bool isNamed;

	private string destinationName;

	private readonly AlignmentKind3 kind;

	private readonly PageJumpKind jump;

	private readonly int pageNumber;

	/// <summary>
	/// When HasFragmentPrefix accepts the destination, its first character is dropped and the key
	/// is marked as named.
	/// </summary>
	public ElementKey(RectangleF bounds, string destination)
	{
		this.bounds = bounds;
		isNamed = PathUtil.HasFragmentPrefix(destination);
		destinationName = (isNamed ? destination.Substring(1) : destination);
		kind = AlignmentKind3.Destination;
		jump = PageJumpKind.NoJump;
		pageNumber = -1;
	}

	public ElementKey(RectangleF bounds, PageJumpKind jump)
	{
		kind = AlignmentKind3.Action;
		this.jump = jump;
		this.bounds = bounds;
		isNamed = true;
		pageNumber = -1;
	}

	/// <summary>
	/// The page is also stored as text in destinationName, so page 5 gives "5".
	/// </summary>
	public ElementKey(RectangleF bounds, int page)
	{
		kind = AlignmentKind3.Action;
		jump = PageJumpKind.PageNum;
		this.bounds = bounds;
		isNamed = true;
		pageNumber = page;
		destinationName = page.ToString();
	}

	public ElementKey(RectangleF bounds, AlignmentKind3 kind)
	{
		this.kind = kind;
		jump = PageJumpKind.NoJump;
		this.bounds = bounds;
		isNamed = true;
		pageNumber = -1;
	}

	/// <summary>
	/// Unlike the page-only constructor, this one leaves destinationName null.
	/// </summary>
	public ElementKey(RectangleF bounds, AlignmentKind3 kind, int page)
	{
		this.kind = kind;
		jump = PageJumpKind.PageNum;
		this.bounds = bounds;
		isNamed = true;
		pageNumber = page;
	}

	/// <summary>
	/// Copies every field from the source except bounds, which comes from the argument.
	/// </summary>
	internal ElementKey(ElementKey source, RectangleF bounds)
	{
		this.bounds = bounds;
		kind = source.kind;
		jump = source.jump;
		pageNumber = source.pageNumber;
		destinationName = source.destinationName;
		isNamed = source.isNamed;
	}

	public void SetDestinationName(string name)
	{
		destinationName = (PathUtil.HasFragmentPrefix(name) ? name.Substring(1) : name);
	}

	public RectangleF GetBounds()
	{
		return bounds;
	}

	public bool IsNamedDestination()
	{
		return isNamed;
	}

	public string GetDestinationName()
	{
		return destinationName;
	}

	public AlignmentKind3 GetKind()
	{
		return kind;
	}

	public PageJumpKind GetJump()
	{
		return jump;
	}

	public int GetPageNumber()
	{
		return pageNumber;
	}

	protected bool IsSameAs(ElementKey other)
	{
		if (bounds.Equals(other.bounds) && isNamed.Equals(other.isNamed) && string.Equals(destinationName, other.destinationName) && kind == other.kind && jump == other.jump)
		{
			return pageNumber == other.pageNumber;
		}
		return false;
	}

	/// <summary>
	/// Two nulls count as equal, and one null against a non-null does not; otherwise field-by-field
	/// comparison decides.
	/// </summary>
	public static bool AreEqual(ElementKey left, ElementKey right)
	{
		if ((object)left == right)
		{
			return true;
		}
		if (left == null != (right == null))
		{
			return false;
		}
		if (right == null)
		{
			return true;
		}
		return left.IsSameAs(right);
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if ((object)this == obj)
		{
			return true;
		}
		// Requires the exact runtime type, so only ElementKey instances can compare equal.
		if (obj.GetType() != GetType())
		{
			return false;
		}
		return IsSameAs((ElementKey)obj);
	}
}
