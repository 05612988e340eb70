using System;
using System.Security.Cryptography;

/// <summary>
/// The four sides are kept in top, right, bottom, left order. The setters are private, so the sides
/// are fixed once the value is constructed.
/// </summary>
internal sealed class CssBoxValue : CssValueBase
{
	public CssBoxSide Top
	{
		get
		{
			return top;
		}
		private set
		{
			top = value;
		}
	}
	private CssBoxSide top;

	public CssBoxSide Right
	{
		get
		{
			return right;
		}
		private set
		{
			right = value;
		}
	}
	private CssBoxSide right;

	public CssBoxSide Bottom
	{
		get
		{
			return bottom;
		}
		private set
		{
			bottom = value;
		}
	}
	private CssBoxSide bottom;

	public CssBoxSide Left
	{
		get
		{
			return left;
		}
		private set
		{
			left = value;
		}
	}
	private CssBoxSide left;

	///
	/// Initializes a new instance.
	///
	/// <param name="top">The top value.</param>
	/// <param name="right">The right value.</param>
	/// <param name="bottom">The bottom value.</param>
	/// <param name="left">The left value.</param>
	internal CssBoxValue(CssBoxSide top, CssBoxSide right, CssBoxSide bottom, CssBoxSide left)
		: base(CssValueType.Box)
	{
		Top = top;
		Right = right;
		Bottom = bottom;
		Left = left;
	}

	///
	/// Gets the CSS representation of this instance.
	///
	public override string CSSText
	{
		// Sides are written in top, right, bottom, left order, with the same separator between
		// each pair.
		get { return StringTable.aeqn(-566274492) + Top.CSSText + StringTable.aeqn(-566603665) + Right.CSSText + StringTable.aeqn(-566603665) + Bottom.CSSText + StringTable.aeqn(-566603665) + Left.CSSText + StringTable.aeqn(-566603648); }
		// The setter never changes the sides, so the text is always rebuilt from them.
		set { CssWriteGuard.cxir(); }
	}

	///
	/// Returns a duplicate of this value.
	///
	///A copy of the current value.
	public override CssBoxSnapshot __n8f7e2bf593ceee0bad8d680b()
	{
		return new CssBoxSnapshot(this.Top, this.Right, this.Bottom, this.Left);
	}

	///
	/// Determines whether this instance is equal to the given object.
	///
	///True if the object is equal to this instance.
	///The value to compare against.
	protected override bool EqualsValue(CssValueOperand obj)
	{
		var other = obj as CssBoxValue;

		// Null or a value of another type is never equal.
		if (other == null)
			return false;
		else if (this == other)
			return true;

		// Equality needs the same value type and all four sides equal.
		return CSSValueType.Equals(other.CSSValueType) &&
			Top.Equals(other.Top) && Left.Equals(other.Left) &&
			Right.Equals(other.Right) && Bottom.Equals(other.Bottom);
	}
}
